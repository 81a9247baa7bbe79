/*
 * Declares the dispatch-only event interface a radio button control calls into; the runtime
 * implements each method, and IDispatch routes every call by dispatch id. Compared with the push
 * button set, it has DblClick and no DropDown, and the shared events keep the same ids. The
 * delegates prefixed _DRadioButtonEvents share these signatures one for one. Each change must be
 * mirrored there.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

/// <summary>
/// ComImport binds by this Guid, so it must stay equal to the interface id in the control's type
/// library.
/// </summary>
[ComImport]
[Guid("C0DE1920-7963-418D-9F13-13D0862DF647")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _DRadioButtonEvents
{
    /// <summary>
    /// Click and DblClick take no arguments; they are told apart only by their ids, -600 and -601.
    /// </summary>
    [DispId(-600)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void Click();

    [DispId(-601)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void DblClick();

    /// <summary>
    /// Button and Shift are 16-bit values, and x and y are 32-bit ints carrying the stdole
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

    /// <summary>
    /// KeyCode is passed by reference in and out, so a handler may replace the key code before
    /// control returns to the caller.
    /// </summary>
    [DispId(-602)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void KeyDown(ref short KeyCode, short Shift);

    [DispId(-603)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void KeyPress(ref short KeyAscii);

    [DispId(-604)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void KeyUp(ref short KeyCode, short Shift);

    /// <summary>
    /// Effect goes in and out, so the value a handler leaves returns; state is the trailing 16-bit
    /// argument the drop event lacks.
    /// </summary>
    [DispId(300)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void OLEDragOver([MarshalAs(UnmanagedType.Interface)] [In] DataObject Data, [In] [Out] ref int Effect, short Button, short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, short state);

    [DispId(301)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void OLEDragDrop([MarshalAs(UnmanagedType.Interface)][In] DataObject Data, [In][Out] ref int Effect, short Button, short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    /// <summary>
    /// ReCreated shares id 10001000 with the other event interfaces here.
    /// </summary>
    [DispId(10001000)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void ReCreated();
}
