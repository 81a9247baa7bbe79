/*
 * Declares a dispatch interface hidden from type browsers. Its single method returns a
 * PropExchange, the type IImageManagerIcons.DoPropExchange accepts.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	[Guid("C0DE1920-AF44-4604-8BD9-FAC9722A4C93")]
	public interface ISuiteControlsGlobalSettings
	{
		[DispId(107)]
		[return: MarshalAs(UnmanagedType.Interface)]
		PropExchange CreatePropExchange();
	}
}
