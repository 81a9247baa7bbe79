/*
 * Describes the check box's event source as a dispatch interface, and each of its methods matches
 * one delegate in DCheckBoxEvents.cs parameter for parameter. Because the interface is
 * dispatch-only, calls are matched by DispId rather than by declaration order. Members can
 * therefore be reordered, but their DispIds must stay equal to the control's. The key, mouse and
 * click events use the standard stock DispIds from -600 to -607.
 */
namespace XtremeSuiteControls
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), ComImport(), Guid("C0DE1920-08CC-4B3D-82EA-3B7BE0CF1117"),TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DCheckBoxEvents
    {
        [DispId(301)]
        void OLEDragDrop([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        [DispId(-604)]
        void KeyUp(ref short KeyCode, short Shift);
        
        [DispId(-605)]
        void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        
        /// <summary>
        /// OLEDragOver takes the same arguments as OLEDragDrop, plus a trailing state value.
        /// </summary>
        [DispId(300)]
        void OLEDragOver([MarshalAs(UnmanagedType.Interface)] DataObject Data, 
                         ref int Effect, 
                         short Button, short Shift, 
                         [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, short state);
        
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
