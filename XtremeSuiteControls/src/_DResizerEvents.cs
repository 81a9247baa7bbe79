/*
 * Declares the dispatch-only event interface a resizer control calls into; the runtime supplies
 * each body, and IDispatch routes each call by id. Mouse and double-click events use the stock
 * negative ids. VScroll, HScroll and MouseWheel use ids 1 to 3, while ReCreated shares 10001000
 * with the other event sets. The matching _DResizerEvents delegates share these signatures, so
 * edits go to both.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComImport]
[Guid("C0DE1920-9731-436F-8D92-C949D200ADA1")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _DResizerEvents
{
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

    [DispId(-601)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void DblClick();

    /// <summary>
    /// VScroll and HScroll take no arguments; only ids 1 and 2 separate them.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void VScroll();

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void HScroll();

    /// <summary>
    /// zDelta arrives as a signed 16-bit value, so both directions of wheel travel fit.
    /// </summary>
    [DispId(3)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void MouseWheel(short zDelta);

    [DispId(10001000)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void ReCreated();
}
