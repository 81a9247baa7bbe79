/*
 * Declares the dispatch-only event interface a push button control calls into; the runtime
 * supplies every method body, and each call arrives through IDispatch keyed by its dispatch id.
 * The negative ids are the stock event ids reserved by OLE, while DropDown, the drag pair and
 * ReCreated use control-specific ids. The delegate types of matching name in this namespace share
 * these signatures parameter for parameter. A change to a parameter here must therefore be made in
 * the matching delegate too, or the two stop lining up.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

/// <summary>
/// ComImport identifies the interface by this Guid, so it has to stay equal to the id in the
/// control's type library, or the binding fails.
/// </summary>
[ComImport]
[Guid("C0DE1920-F943-48EE-AE76-B8A124D9B701")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _DPushButtonEvents
{
    /// <summary>
    /// The dispatch id, not the method name, selects which method a call reaches. PreserveSig keeps
    /// the runtime from turning a returned HRESULT into an exception.
    /// </summary>
    [DispId(-600)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void Click();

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
    /// KeyCode is in/out, so a handler may overwrite it and the new value is handed back to the
    /// control that raised the event.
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
    /// DropDown's id of 1 is specific to this interface; the scroll bar and slider event interfaces
    /// use 1 for other events.
    /// </summary>
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void DropDown();

    /// <summary>
    /// Effect is in/out like KeyCode, and state is the one parameter the drop event lacks; Data is
    /// marshalled as an interface pointer.
    /// </summary>
    [DispId(300)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void OLEDragOver([MarshalAs(UnmanagedType.Interface)] [In] DataObject Data, [In] [Out] ref int Effect, short Button, short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, short state);

    [DispId(301)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void OLEDragDrop([MarshalAs(UnmanagedType.Interface)] [In] DataObject Data, [In] [Out] ref int Effect, short Button, short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    /// <summary>
    /// ReCreated uses id 10001000 here and in every other event interface in this namespace shown,
    /// so one id serves the same event across all of them.
    /// </summary>
    [DispId(10001000)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void ReCreated();
}
