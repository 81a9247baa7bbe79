/*
 * Declares the hidden dispatch interface of a scroll bar control, listing only AboutBox.
 * DefaultMember names _Value as the member late-bound callers reach without a name.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComImport]
[Guid("C0DE1920-EC4A-4D21-90B9-E63C79E049EB")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
[DefaultMember("_Value")]
public interface _DScrollBar
{
    [DispId(-552)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void AboutBox();
}
