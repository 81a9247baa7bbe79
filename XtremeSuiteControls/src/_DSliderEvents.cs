/*
 * Declares the dispatch-only event interface a slider control calls into; each body comes from the
 * runtime, and IDispatch routes each call by dispatch id. The mouse events and Click use stock
 * negative ids. Scroll and Change are 1 and 2, the reverse of the scroll bar's pairing. The
 * _DSliderEvents delegates share these signatures.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComImport]
[Guid("C0DE1920-2797-45D9-B88D-A14E501CDB71")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _DSliderEvents
{
    /// <summary>
    /// Button and Shift are 16-bit values, while x and y are ints tagged with the stdole
    /// pixel-position aliases.
    /// </summary>
    [DispId(-605)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void MouseDown(short Button, short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [DispId(-606)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void MouseMove(short Button, short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [DispId(-607)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void MouseUp(short Button, short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [DispId(-600)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void Click();

    /// <summary>
    /// Scroll is id 1 and Change id 2 here, while the scroll bar interface assigns them the other
    /// way round.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void Scroll();

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void Change();

    [DispId(10001000)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void ReCreated();
}
