/*
 * Declares the hidden, dispatch-only interface of a radio button control, listing only AboutBox at
 * the stock about-box id. DefaultMember names Value as the member late-bound callers reach when
 * they give no name.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

/// <summary>
/// FHidden keeps type-library browsers from listing the interface; FDispatchable marks it as
/// reached through IDispatch.
/// </summary>
[ComImport]
[Guid("C0DE1920-20FB-4390-8152-48E50DD2E00D")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[DefaultMember("Value")]
[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
public interface _DRadioButton
{
    /// <summary>
    /// Calls go out through IDispatch with id -552, so the id rather than the name must match the
    /// control's.
    /// </summary>
    [DispId(-552)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void AboutBox();
}
