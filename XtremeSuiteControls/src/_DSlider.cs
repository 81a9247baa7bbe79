/*
 * Declares the hidden dispatch interface of a slider control, listing only AboutBox. DefaultMember
 * names Value as the member late-bound callers reach without a name.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComImport]
[Guid("C0DE1920-CF42-4D20-AA31-4A441110286D")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[DefaultMember("Value")]
[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
public interface _DSlider
{
    [DispId(-552)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void AboutBox();
}
