/*
 * Declares the creatable COM progress bar class. Its members come from its interfaces, and its
 * events arrive through _DProgressBarEvents.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[Guid("C0DE1920-AD78-4FB6-8D96-1C764F04712C")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("XtremeSuiteControls._DProgressBarEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FNonExtensible)]
	public class ProgressBarClass : _DProgressBar, ProgressBar, _DProgressBarEvents_Event
	{
	}
}
