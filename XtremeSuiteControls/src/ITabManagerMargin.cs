/*
 * Declares one dispatch call that passes four edge values as separate ints rather than a struct.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("C0DE1920-B4E9-45C7-AAF6-EF340E785590")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ITabManagerMargin
	{
		[DispId(5)]
		void SetRect(int Left, int Top, int Right, int Bottom);
	}
}
