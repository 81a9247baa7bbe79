/*
 * Declares the .NET bindings for COM types so managed code can create and call image-manager
 * objects and the label, list box and list view controls. Each class member is extern and marked
 * InternalCall, so its call goes through the runtime's COM interop layer to the native object
 * rather than to any managed body. The DispId on each member is the dispatch ID the native side
 * expects; it must match the type library, or the call reaches a different member or fails.
 * Interfaces marked InterfaceIsIDispatch are called late-bound through IDispatch. Enums supply the
 * integer values that cross the boundary.
 */
namespace XtremeSuiteControls
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Dispatch-only view of a single icon held by an image manager; the Guid is the interface ID
    /// that must match the type library for the cast from a returned COM object to succeed.
    /// </summary>
    [ComImport, Guid("C0DE1920-AE6D-46A8-BC77-CEE7D5CE9ED7"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ImageManagerIcon
    {
        /// <summary>
        /// Read-only properties are declared with a getter only, and the DispId is repeated on the
        /// accessor because the accessor is what the runtime actually dispatches.
        /// </summary>
        [DispId(3)]
        int Height { [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] get; }
        [DispId(1)]
        int Id { [DispId(1), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] get; }
        [DispId(5)]
        bool Alpha { [DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)] get; }
        /// <summary>
        /// The result crosses as an IDispatch pointer and surfaces here as a plain object, so
        /// callers must cast it to whatever picture interface they expect.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        object CreatePicture(XTPImageState state);
        /// <summary>
        /// Returns another icon object through its COM interface; the Width argument is the only
        /// size passed, and no height is given.
        /// </summary>
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ImageManagerIcon Scale(int Width);
        /// <summary>
        /// ComAliasName keeps the type library's OLE_HANDLE name for a value marshaled as a 32-bit
        /// int.
        /// </summary>
        [ComAliasName("stdole.OLE_HANDLE"), DispId(6)]
        int Handle { [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(6)][return: ComAliasName("stdole.OLE_HANDLE")] get; }
        [DispId(2)]
        int Width { [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)] get; }
        [DispId(4)]
        bool Scaled { [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)] get; }
        /// <summary>
        /// hDC is a device-context handle typed as a 32-bit OLE_HANDLE; x, y, cx and cy are passed
        /// through unchanged, and state selects which image state is drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(7)]
        void Draw([ComAliasName("stdole.OLE_HANDLE")] int hDC, int x, int y, int cx, int cy, XTPImageState state);
    }

    /// <summary>
    /// Set of icons exposed as an IEnumerable, so a foreach over it walks the icons through the COM
    /// enumerator.
    /// </summary>
    [ComImport, Guid("C0DE1920-374B-4AED-9306-0B7AC4343BCC"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ImageManagerIconSet : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, and FRestricted hides the member from scripting clients.
        /// The new keyword is needed because IEnumerable already declares GetEnumerator.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(1)]
        int Id { [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1)] get; }
        [DispId(2)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)] get; }
        /// <summary>
        /// Unlike the class-level GetImage, this version takes only a width, because the set is
        /// already bound to one Id.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0xd), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        ImageManagerIcon GetImage(int Width);
    }

    /// <summary>
    /// Creatable COM class for the icon collection; ClassInterface None means no class interface is
    /// generated, so callers reach members only through the listed interfaces.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-4290-47A7-8B05-90AC979F12D5")]
    public class ImageManagerIconsClass : IImageManagerIcons, ImageManagerIcons, IEnumerable
    {
        /// <summary>
        /// Commands is passed as a VARIANT (UnmanagedType.Struct), so it can carry a single value
        /// or an array, depending on what the native side accepts.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void LoadBitmap([MarshalAs(UnmanagedType.BStr)] string Path, [MarshalAs(UnmanagedType.Struct), In] object Commands, XTPImageState imageState);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void LoadIcon([MarshalAs(UnmanagedType.BStr)] string Path, int Command, XTPImageState imageState);
        /// <summary>
        /// Module is a 64-bit value here, while the icon interface exposes handles as 32-bit
        /// OLE_HANDLE ints; callers must pass the width each signature declares.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void LoadBitmapFromResource(long Module, int Resource, [MarshalAs(UnmanagedType.Struct), In] object Commands, XTPImageState imageState);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void AddIcon(long Handle, int Command, XTPImageState imageState);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x10)]
        public virtual extern void LoadIconFromResource(long Module, int Resource, int Command, XTPImageState imageState);
        /// <summary>
        /// These vector loaders report their outcome through the bool return value rather than
        /// returning nothing as the bitmap and icon loaders do.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x13)]
        public virtual extern bool LoadVectorIconFromResource(long Module, [MarshalAs(UnmanagedType.BStr)] string ResourceType, int Resource, int nIDCommand, int nWidth, XTPImageState imageState);
        /// <summary>
        /// Same DISPID_NEWENUM enumerator as on the icon set, converted to a .NET IEnumerator by
        /// the custom marshaler.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")][TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        public virtual extern IEnumerator GetEnumerator();
        /// <summary>
        /// Icons is marshaled as a COM interface pointer to another collection of the same
        /// interface type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(7)]
        public virtual extern void AddIcons([MarshalAs(UnmanagedType.Interface)] ImageManagerIcons Icons);
        [DispId(0xd), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ImageManagerIcon GetImage(int Command, int Width);
        /// <summary>
        /// Receives a PropExchange interface pointer marked In; the call is routed to the native
        /// object like every other member of this class.
        /// </summary>
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void DoPropExchange([MarshalAs(UnmanagedType.Interface), In] PropExchange pPX);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void RefreshAll();
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern bool LoadVectorIconCode([MarshalAs(UnmanagedType.BStr)] string Code, int nIDCommand, int nWidth, XTPImageState imageState);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        public virtual extern void RemoveAll();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void AddBitmap(long Handle, [MarshalAs(UnmanagedType.Struct), In] object Commands, XTPImageState imageState, bool Alpha);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        public virtual extern void RemoveIcon(int Command);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x11)]
        public virtual extern bool LoadVectorIcon([MarshalAs(UnmanagedType.BStr)] string Path, int nIDCommand, int nWidth, XTPImageState imageState);
    }

    /// <summary>
    /// Licensed ActiveX control class; the type library flags mark it creatable, licensed and a
    /// control, so creation may need a license. ComSourceInterfaces names the event source
    /// interface as a null-separated, double-null-terminated list, and this is what lets .NET
    /// handlers attach to its events.
    /// </summary>
    [ComImport, Guid("C0DE1920-8422-4D30-85AC-FB0B655D400F"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl), ComSourceInterfaces("XtremeSuiteControls._DLabelEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class LabelClass : _DLabel, Label, _DLabelEvents_Event
    {
        /// <summary>
        /// DispId -552 is the standard DISPID_ABOUTBOX that containers call to show the control's
        /// About dialog.
        /// </summary>
        [DispId(-552), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void AboutBox();
    }

    [ComImport, Guid("C0DE1920-3417-4473-8683-60262B0C8485"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl), ComSourceInterfaces("XtremeSuiteControls._DListBoxEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class ListBoxClass : _DListBox, ListBox, _DListBoxEvents_Event
    {
        [DispId(-552), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void AboutBox();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x3e)]
        public virtual extern void OLEDrag();
        /// <summary>
        /// Index and Data are optional VARIANTs, so C# callers may omit them and let the control
        /// fill in its own defaults.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void AddItem([MarshalAs(UnmanagedType.BStr)] string Item, [MarshalAs(UnmanagedType.Struct), Optional, In] object Index, [MarshalAs(UnmanagedType.Struct), In, Optional] object Data);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(14)]
        public virtual extern void Clear();
        /// <summary>
        /// The SpecialName get_/set_ pair sharing DispId 20 stands for one indexed property, which
        /// C# cannot declare by name; the getter and setter map to the propget and propput halves
        /// of the same dispatch member.
        /// </summary>
        [DispId(20), SpecialName, MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)][return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ItemData(int Index);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), SpecialName, DispId(20)]
        public virtual extern void set_ItemData(int Index, [MarshalAs(UnmanagedType.Struct), In] object p1);
        /// <summary>
        /// Coordinates are passed as floats and the result is an int, unlike the list view's
        /// HitTest, which returns an item object.
        /// </summary>
        [DispId(0x3f), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern int HitTest(float x, float y);
        [DispId(16), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void RemoveItem(int Index);
        /// <summary>
        /// IndexStart, the search string and the Exact flag are passed straight to the native
        /// search, and the int result comes back unchanged.
        /// </summary>
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern int FindItem(int IndexStart, [MarshalAs(UnmanagedType.BStr)] string String, bool Exact);
        /// <summary>
        /// Selected, Checked and MarkupList follow the same pattern as ItemData: each pair shares
        /// one DispId and takes the item index as its first argument.
        /// </summary>
        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), SpecialName]
        public virtual extern bool get_Selected(int Index);
        [SpecialName, DispId(0x11), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void set_Selected(int Index, bool p1);
        [SpecialName, DispId(0x19), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern bool get_Checked(int Index);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x19)]
        public virtual extern void set_Checked(int Index, bool p1);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)][return: MarshalAs(UnmanagedType.BStr)][DispId(0x1c)]
        public virtual extern string get_MarkupList(int Index);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), SpecialName, DispId(0x1c)]
        public virtual extern void set_MarkupList(int Index, [MarshalAs(UnmanagedType.BStr)] string p1);
    }

    /// <summary>
    /// Integer values are what cross to COM; declaration order is irrelevant. A
    /// default(ListBoxMultiSelectStyle) is xtpListMultiSelectNone, because that member is 0.
    /// </summary>
    [Guid("C0DE1920-79D5-4579-B7BE-CA983C89B92C")]
    public enum ListBoxMultiSelectStyle
    {
        xtpListMultiSelectExtended = 2,
        xtpListMultiSelectNone = 0,
        xtpListMultiSelectSimple = 1,
    }

    /// <summary>
    /// Zero is xtpListStandard, so an unset ListBoxStyle field defaults to the standard style.
    /// </summary>
    [Guid("C0DE1920-3DF0-4226-BB0C-38EBB1A80547")]
    public enum ListBoxStyle
    {
        xtpListCheckbox = 1,
        xtpListStandard = 0,
    }

    /// <summary>
    /// xtpListViewArrangeNone is 0 and therefore the default value of an uninitialized field.
    /// </summary>
    [Guid("C0DE1920-0388-4A1D-8B3B-A57E623F5B2C")]
    public enum ListViewArrange
    {
        xtpListViewArrangeAutoLeft = 1,
        xtpListViewArrangeAutoTop = 2,
        xtpListViewArrangeNone = 0,
    }

    /// <summary>
    /// Licensed list view control class with its events exposed through _DListViewEvents, declared
    /// the same way as the label and list box classes.
    /// </summary>
    [ComImport, Guid("C0DE1920-31D2-4B4A-85B8-14C2465ADA30"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("XtremeSuiteControls._DListViewEvents\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    public class ListViewClass : _DListView, ListView, _DListViewEvents_Event
    {
        [DispId(-552), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void AboutBox();
        /// <summary>
        /// Takes a starting item as an int and returns an int, so selection is walked by index
        /// through repeated calls.
        /// </summary>
        [DispId(43), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern int GetNextSelectedItem(int FirstItem);
        [DispId(0x1b)][return: MarshalAs(UnmanagedType.Interface)][MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern ListViewItem HitTest(float x, float y);
        [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern void StartLabelEdit();
        /// <summary>
        /// All three trailing arguments are optional VARIANTs, so a call that supplies only sz
        /// leaves the rest to the control's defaults.
        /// </summary>
        [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ListViewItem FindItem([MarshalAs(UnmanagedType.BStr)] string sz, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Where, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Index, [Optional, MarshalAs(UnmanagedType.Struct), In] object fPartial);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x1f)]
        public virtual extern void SetIconSize(int cx, int cy);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x3e)]
        public virtual extern void OLEDrag();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x1a)][return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ListViewItem GetFirstVisible();
        /// <summary>
        /// Enable is marshaled as a bool marked In; it is passed to the control and nothing is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(0x48)]
        public virtual extern void EnableExplorerStyle([In] bool Enable);
    }

    /// <summary>
    /// Left is 0 and the default; Right is 1 and Center is 2, and only these values are declared.
    /// </summary>
    [Guid("C0DE1920-8505-4C44-A5B5-9E62D0733FEC")]
    public enum ListViewColumnAlignment
    {
        xtpListViewColumnCenter = 2,
        xtpListViewColumnLeft = 0,
        xtpListViewColumnRight = 1,
    }
}
