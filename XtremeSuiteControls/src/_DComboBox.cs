/*
 * Declares the combo box's hidden dispatch interface for adding, removing, clearing and searching
 * items, and for per-item data and markup.
 */
namespace XtremeSuiteControls
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), ComImport(), Guid("C0DE1920-4B48-4867-A5CB-966532041492"),TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DComboBox
    {
        /// <summary>
        /// Index and Data are optional arguments marshaled as VARIANTs, so a caller may leave them
        /// out.
        /// </summary>
        [DispId(13)]
        void AddItem([MarshalAs(UnmanagedType.BStr)] string Item, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Index, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object Data);

        [DispId(14)]
        void Clear();

        [DispId(16)]
        void RemoveItem(int Index);

        /// <summary>
        /// get_ItemData and set_ItemData both use DispId 20, so they read and write the same
        /// indexed member for the item at Index; the MarkupList pair shares 28 in the same way.
        /// </summary>
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_ItemData(int Index);

        [DispId(20)]
        void set_ItemData(int Index, [In] [MarshalAs(UnmanagedType.Struct)] object p1);

        [DispId(21)]
        int FindItem(int IndexStart, [MarshalAs(UnmanagedType.BStr)] string String, bool Exact);

        [DispId(28)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MarkupList(int Index);
        
        [DispId(28)]
        void set_MarkupList(int Index, [MarshalAs(UnmanagedType.BStr)] string p1);
        
        [DispId(-552)]
        void AboutBox();
    }   
}
