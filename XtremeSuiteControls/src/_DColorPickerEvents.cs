/*
 * Describes the color picker's event source as a dispatch interface that matches the delegates in
 * DColorPickerEvents.cs one for one. Unlike the check box events it has no OLE drag events. The
 * other events use the same DispIds as in the check box interface, including 10001000 for
 * ReCreated.
 */
namespace XtremeSuiteControls
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), ComImport(), Guid("C0DE1920-D2C0-4C36-A3C5-9739EA1B7831"),TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DColorPickerEvents
    {
        [DispId(-604)]
        void KeyUp(ref short KeyCode, short Shift);
        
        [DispId(-605)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        [DispId(-607)]
        void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        [DispId(-600)]
        void Click();
        
        [DispId(10001000)]
        void ReCreated();
        
        [DispId(-602)]
        void KeyDown(ref short KeyCode, short Shift);
        
        [DispId(-603)]
        void KeyPress(ref short KeyAscii);
        
        [DispId(-606)]
        void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    }
}
