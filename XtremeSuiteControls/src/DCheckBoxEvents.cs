/*
 * Declares the handler delegate types for the check box control's events. There is one delegate
 * for each member of the _DCheckBoxEvents dispatch interface, with the same parameters.
 * ComVisible(false) keeps every delegate out of the COM type library, and the ComAliasName marks
 * record that x and y are OLE pixel coordinates.
 */
namespace XtremeSuiteControls
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Data arrives as a COM interface. Effect is passed by reference, so a value the handler
    /// assigns to it flows back to the caller.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    /// <summary>
    /// KeyCode is passed by reference, so a handler's change to it reaches the caller, while Shift
    /// is only passed in.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_KeyUpEventHandler(ref short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_MouseDownEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_OLEDragOverEventHandler([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, short state);

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_MouseUpEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_ClickEventHandler();

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_ReCreatedEventHandler();

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_KeyDownEventHandler(ref short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_KeyPressEventHandler(ref short KeyAscii);

    [ComVisible(false)]
    public delegate void _DCheckBoxEvents_MouseMoveEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
}
