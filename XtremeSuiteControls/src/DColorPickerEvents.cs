/*
 * Declares handler delegate types for the color picker's key, mouse, click and ReCreated events.
 * Each one matches a member of the _DColorPickerEvents dispatch interface parameter for parameter.
 * ComVisible(false) keeps them out of the COM type library, and the mouse handlers take x and y as
 * OLE pixel coordinates.
 */
namespace XtremeSuiteControls
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _DColorPickerEvents_KeyUpEventHandler(ref short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void _DColorPickerEvents_MouseDownEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void _DColorPickerEvents_MouseUpEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [ComVisible(false)]
    public delegate void _DColorPickerEvents_ClickEventHandler();

    [ComVisible(false)]
    public delegate void _DColorPickerEvents_ReCreatedEventHandler();

    [ComVisible(false)]
    public delegate void _DColorPickerEvents_KeyDownEventHandler(ref short KeyCode, short Shift);

    /// <summary>
    /// KeyAscii is passed by reference, so a value the handler assigns is returned to the caller.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DColorPickerEvents_KeyPressEventHandler(ref short KeyAscii);

    [ComVisible(false)]
    public delegate void _DColorPickerEvents_MouseMoveEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
}
