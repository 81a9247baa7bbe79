/*
 * Declares managed bindings to COM types: dispatch-only interfaces for a markup context, resource
 * images and property exchange, and creatable coclasses for the controls. The extern members have
 * no managed body; the runtime forwards each call to the COM object by the DispId shown. Each
 * control class pairs its default interface with an events interface named in ComSourceInterfaces,
 * so COM events surface as .NET events. A PropExchange is obtained from
 * SuiteControlsGlobalSettingsClass.CreatePropExchange and nests further through GetSection.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
    /// <summary>
    /// This is an IDispatch-only interface, so members are invoked by DispId rather than by vtable
    /// slot, and each DispId must match the one the COM object expects. TypeLibType 0x1000 is the
    /// FDispatchable flag. A property with both accessors uses one DispId for both, and the get and
    /// put are told apart by the invoke kind.
    /// </summary>
    [ComImport, Guid("C0DE1920-D073-4043-AA8C-62B5BD8E522D"), TypeLibType((short)0x1000), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MarkupContext
    {
        [DispId(7)]
        bool EnableGdiPlus { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] set; }
        [DispId(0x2b)]
        bool DpiAware { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2b)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2b)] set; }
        [DispId(40)]
        ImageManagerIcons Icons { [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(40)] set; }
        [DispId(0x2c)]
        XTPMarkupSmoothingMode DefaultSmoothingMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2c)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2c)] set; }
        [DispId(0x2d)]
        bool DefaultTextSmoothingEnabled { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x2d)] set; }
        /// <summary>
        /// SetMethod and SetHandler marshal the handler as an IDispatch pointer, so the object
        /// passed must be reachable through IDispatch. SetMethod also sends the method name as a
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void SetMethod([In, MarshalAs(UnmanagedType.IDispatch)] object Handler, [In, MarshalAs(UnmanagedType.BStr)] string Method);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SetHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Handler);
        /// <summary>
        /// The text goes out and the result comes back as BSTRs, and the validation itself happens
        /// entirely on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ValidateXML([MarshalAs(UnmanagedType.BStr)] string Text);
        /// <summary>
        /// This property is read-only. The getter hands back an interface pointer, which the
        /// runtime wraps as a managed object.
        /// </summary>
        [DispId(0x27)]
        ToolTipContext ToolTipContext { [DispId(0x27), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// FreezeUpdates and UnfreezeUpdates take no arguments and return nothing, so no freeze
        /// state is visible from the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x29)]
        void FreezeUpdates();
        [DispId(0x2a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void UnfreezeUpdates();
    }

    /// <summary>
    /// ClassInterfaceType.None means no automatic class interface is produced, so members are
    /// reached through _DMonthCalendar and MonthCalendar. ComSourceInterfaces holds a
    /// null-separated, double-null-terminated list of event interface names. Implementing
    /// _DMonthCalendarEvents_Event lets .NET handlers attach to those events through connection
    /// points. DefaultMember("Value") makes Value the default for late-bound access. TypeLibType
    /// 0x26 is FCanCreate (2) | FLicensed (4) | FControl (0x20).
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-CFE9-4705-8260-22CAD3AA4554"), ComSourceInterfaces("XtremeSuiteControls._DMonthCalendarEvents\0\0"), DefaultMember("Value"), ComImport, TypeLibType((short)0x26)]
    public class MonthCalendarClass : _DMonthCalendar, MonthCalendar, _DMonthCalendarEvents_Event
    {
        /// <summary>
        /// DispId -552 is the standard about-box dispatch ID, and the AboutBox on each control
        /// class here uses it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// This class follows the same coclass pattern as the other controls, but its default member is
    /// Item, so late-bound indexed access reaches the DispId 0 method Item.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-3F65-453D-91A6-AACCAAD134BF"), ComSourceInterfaces("XtremeSuiteControls._DPopupControlEvents\0\0"), DefaultMember("Item"), ComImport, TypeLibType((short)0x26)]
    public class PopupControlClass : _DPopupControl, PopupControl, _DPopupControlEvents_Event
    {
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetSize(int cx, int cy);
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Show();
        /// <summary>
        /// The rectangle travels as four ints and the caption as a BSTR. Both colors are marshaled
        /// as VARIANTs (UnmanagedType.Struct) and marked Optional, so callers may leave them out.
        /// The created item is returned as a PopupControlItem interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(12)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PopupControlItem AddItem(int Left, int Top, int Right, int Bottom, [MarshalAs(UnmanagedType.BStr)] string Caption, [MarshalAs(UnmanagedType.Struct), Optional, In] object BackgroundColor, [In, MarshalAs(UnmanagedType.Struct), Optional] object BorderColor);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(13)]
        public virtual extern void RemoveAllItems();
        [DispId(15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Close();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10)]
        public virtual extern void Hide();
        /// <summary>
        /// RemoveItem and Item take a plain int index; its valid range and base are decided by the
        /// COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x13)]
        public virtual extern void RemoveItem(int Index);
        /// <summary>
        /// DispId 0 is the dispatch default-value ID, which matches the class's
        /// DefaultMember("Item").
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PopupControlItem Item(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// This class implements the PopupControlItem interface that PopupControlClass.AddItem and Item
    /// return. It declares no events interface and no TypeLibType flags.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-B94D-4848-955C-1D0AFDD2862F"), ComImport]
    public class PopupControlItemClass : IPopupControlItem, PopupControlItem
    {
        /// <summary>
        /// The icon handle is an OLE_HANDLE carried as a 32-bit int and is passed through with the
        /// XTPPopupItemIcon value unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void SetIcon([ComAliasName("stdole.OLE_HANDLE")] int Handle, XTPPopupItemIcon itemIcon);
        /// <summary>
        /// TransparentColor is an OLE_COLOR held in a uint. For an RGB color it is laid out as
        /// 0x00BBGGRR, so pure red is 0x000000FF.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetIcons([ComAliasName("stdole.OLE_HANDLE")] int Handle, [ComAliasName("stdole.OLE_COLOR")] uint TransparentColor, XTPPopupItemIcon itemIcon);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void CenterIcon();
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void CalculateHeight();
        [DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void CalculateWidth();
    }

    /// <summary>
    /// RefreshBar is the only member this class declares beyond AboutBox; everything else comes
    /// through _DProgressBar and ProgressBar.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-F3BE-4610-92E7-E7BF40156859"), ComSourceInterfaces("XtremeSuiteControls._DProgressBarEvents\0\0"), DefaultMember("Value"), ComImport, TypeLibType((short)0x26)]
    public class ProgressBarClass : _DProgressBar, ProgressBar, _DProgressBarEvents_Event
    {
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RefreshBar();
    }

    [DefaultMember("Value"), ComImport, ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-589B-49D9-908F-E40E135F82C0"), ComSourceInterfaces("XtremeSuiteControls._DPushButtonEvents\0\0"), TypeLibType((short)0x26)]
    public class PushButtonClass : _DPushButton, PushButton, _DPushButtonEvents_Event
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void AboutBox();
    }

    [ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-6CF3-4E62-84E0-3A294384BEFC"), ComSourceInterfaces("XtremeSuiteControls._DRadioButtonEvents\0\0"), ComImport, TypeLibType((short)0x26), DefaultMember("Value")]
    public class RadioButtonClass : _DRadioButton, RadioButton, _DRadioButtonEvents_Event
    {
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// Unlike the other control classes here, this class has no DefaultMember, so late-bound code
    /// must name each member.
    /// </summary>
    [ComSourceInterfaces("XtremeSuiteControls._DResizerEvents\0\0"), ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-9C06-4328-AD29-2603CF893882"), TypeLibType((short)0x26), ComImport]
    public class ResizerClass : _DResizer, Resizer, _DResizerEvents_Event
    {
        /// <summary>
        /// The control is identified by its Name, sent as a BSTR, with its position and size passed
        /// as four ints.
        /// </summary>
        [DispId(0x10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddControl([MarshalAs(UnmanagedType.BStr)] string Name, int x, int y, int Width, int Height);
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// This is a dispatch-only interface. LoadFromFile takes a DLL path and an INI path and reports
    /// success as a bool, and the two file name properties are read-only.
    /// </summary>
    [Guid("C0DE1920-FDDA-45CE-BBFB-C5E3EE3C4E7B"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType((short)0x1000)]
    public interface ResourceImages
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        bool LoadFromFile([MarshalAs(UnmanagedType.BStr)] string DllFileName, [MarshalAs(UnmanagedType.BStr)] string IniFileName);
        [DispId(2)]
        string DllFileName { [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(3)]
        string IniFileName { [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// GetColor looks up a color by section and key name and returns it as an OLE_COLOR in a
        /// uint, in the same 0x00BBGGRR layout used for popup item colors.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: ComAliasName("stdole.OLE_COLOR")]
        uint GetColor([MarshalAs(UnmanagedType.BStr)] string Section, [MarshalAs(UnmanagedType.BStr)] string KeyName);
    }

    /// <summary>
    /// The default member here is _Value, not Value as on the other control classes.
    /// </summary>
    [DefaultMember("_Value"), ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-53A3-4B3E-BFF4-44DFFBA03997"), ComSourceInterfaces("XtremeSuiteControls._DScrollBarEvents\0\0"), TypeLibType((short)0x26), ComImport]
    public class ScrollBarClass : _DScrollBar, ScrollBar, _DScrollBarEvents_Event
    {
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
    }

    [DefaultMember("Value"), Guid("C0DE1920-6549-4F7F-BF37-CCE38B157FFB"), TypeLibType((short)0x26), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("XtremeSuiteControls._DSliderEvents\0\0"), ComImport]
    public class SliderClass : _DSlider, Slider, _DSliderEvents_Event
    {
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// TypeLibType 0xb is FAppObject (1) | FCanCreate (2) | FPreDeclId (8). The class declares no
    /// events interface. CreatePropExchange returns a new PropExchange interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), Guid("C0DE1920-FB64-432E-84AA-2F2902214402"), TypeLibType((short)0xb), ComImport]
    public class SuiteControlsGlobalSettingsClass : ISuiteControlsGlobalSettings, SuiteControlsGlobalSettings
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x6b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PropExchange CreatePropExchange();
    }

    /// <summary>
    /// Value at DispId 0 is the default member. Each CreateAs method takes a Loading flag plus a
    /// section or path and returns a bool. GetSection returns another PropExchange, so sections
    /// nest into a tree that is handled through this same interface.
    /// </summary>
    [TypeLibType((short)0x1000), DefaultMember("Value"), Guid("C0DE1920-1659-4A68-B826-DAFCAB16E824"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface PropExchange
    {
        [DispId(0)]
        object Value { [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0), MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(0xb)]
        string Encoding { [DispId(0xb), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0xb)] set; }
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        bool CreateAsXML(bool Loading, [MarshalAs(UnmanagedType.BStr)] string Section);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool CreateAsRegistry(bool Loading, [MarshalAs(UnmanagedType.BStr)] string Section);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        bool CreateAsBinaryFile(bool Loading, [MarshalAs(UnmanagedType.BStr)] string Path);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        bool LoadFromFile([MarshalAs(UnmanagedType.BStr)] string Path);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SaveToFile([MarshalAs(UnmanagedType.BStr)] string Path);
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PropExchange GetSection([MarshalAs(UnmanagedType.BStr)] string Section);
        /// <summary>
        /// ExchangeString and ExchangeInt pass Value by reference, so the COM side can both read
        /// the caller's value and write a new one back. DefaultValue is sent alongside, and all
        /// three strings in ExchangeString are BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void ExchangeString([MarshalAs(UnmanagedType.BStr)] string PropName, [MarshalAs(UnmanagedType.BStr)] ref string Value, [MarshalAs(UnmanagedType.BStr)] string DefaultValue);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
        void ExchangeInt([MarshalAs(UnmanagedType.BStr)] string PropName, ref int Value, int DefaultValue);
        /// <summary>
        /// Loading and Valid have getters only, so their values can be read but not set from
        /// managed code.
        /// </summary>
        [DispId(12)]
        bool Loading { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(12)] get; }
        [DispId(13)]
        bool Valid { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(13)] get; }
        [DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void EmptySection();
    }
}
