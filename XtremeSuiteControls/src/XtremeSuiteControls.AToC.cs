/*
 * Declares the managed side of a set of COM controls: enumerations of style and flag values, COM
 * class wrappers whose extern methods are routed by dispatch ID to the underlying COM object, and
 * a helper that receives tag-cloud events and forwards them to delegates. The wrapper classes hold
 * no managed state, and each call goes straight to the COM object. The sink helper keeps one
 * delegate per event, and its callbacks do nothing until other code assigns those delegates.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace XtremeSuiteControls
{
    /// <summary>
    /// Implements the tag-cloud event interface by forwarding each incoming notification to the
    /// matching delegate field, passing the sender tag through unchanged.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DTagCloudEvents_SinkHelper : _DTagCloudEvents
    {
        /// <summary>
        /// Each delegate field stays null until other code assigns it, and the matching callback
        /// checks it first, so an event with no handler is silently dropped.
        /// </summary>
        public _DTagCloudEvents_RClickEventHandler m_RClickDelegate;

        public _DTagCloudEvents_DoubleClickEventHandler m_DoubleClickDelegate;

        public _DTagCloudEvents_SelectionChangedEventHandler m_SelectionChangedDelegate;

        /// <summary>
        /// A plain integer the helper never reads itself; it starts at 0 and is public so the code
        /// that creates the helper can store a value in it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The null check keeps a right-click that arrives before a handler is attached from
        /// throwing.
        /// </summary>
        public void RClick(TagCloudTag Sender)
        {
            if (this.m_RClickDelegate != null)
            {
                this.m_RClickDelegate(Sender);
            }
        }

        public void DoubleClick(TagCloudTag Sender)
        {
            if (this.m_DoubleClickDelegate != null)
            {
                this.m_DoubleClickDelegate(Sender);
            }
        }

        public void SelectionChanged(TagCloudTag Sender)
        {
            if (this.m_SelectionChangedDelegate != null)
            {
                this.m_SelectionChangedDelegate(Sender);
            }
        }

        /// <summary>
        /// The constructor is internal, so only this assembly can create sinks; it starts every
        /// delegate at null and the cookie at 0.
        /// </summary>
        internal _DTagCloudEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_RClickDelegate = null;
            this.m_DoubleClickDelegate = null;
            this.m_SelectionChangedDelegate = null;
        }
    }

    /// <summary>
    /// Values mix horizontal and vertical positions: Left 0, Right 1 and Center 2 come first, then
    /// Top 4 and Bottom 8 as separate bits.
    /// </summary>
    [Guid("C0DE1920-1E4E-4BBA-BA2B-4525D25C9A08")]
    public enum AlignmentStyle
    {
        xtpAlignLeft,
        xtpAlignRight,
        xtpAlignCenter = 2,
        /// <summary>
        /// Middle is explicitly 0, the same as Left, so a comparison against Middle also matches
        /// Left.
        /// </summary>
        xtpAlignMiddle = 0,
        xtpAlignTop = 4,
        xtpAlignBottom = 8
    }

    /// <summary>
    /// Values count up from Standard at 0, so Office2013 is 12.
    /// </summary>
    [Guid("C0DE1920-81F0-4D1F-AA00-B8F1FBD41388")]
    public enum AppearanceStyle
    {
        xtpAppearanceStandard,
        xtpAppearanceFlat,
        xtpAppearanceUltraFlat,
        xtpAppearanceOffice2000,
        xtpAppearanceOfficeXP,
        xtpAppearanceOffice2003,
        xtpAppearanceResource,
        xtpAppearanceOffice2007,
        xtpAppearanceNativeWinXP,
        xtpAppearanceVisualStudio2005,
        xtpAppearanceVisualStudio2008,
        xtpAppearanceVisualStudio2010,
        xtpAppearanceOffice2013,
        /// <summary>
        /// Office2016 is pinned to 12, sharing Office2013's value, so the members after it continue
        /// from 13: VisualStudio2012 13, Light 14, Dark 15, VisualStudio2015 16.
        /// </summary>
        xtpAppearanceOffice2016 = 12,
        xtpAppearanceVisualStudio2012,
        xtpAppearanceVisualStudio2012Light,
        xtpAppearanceVisualStudio2012Dark,
        xtpAppearanceVisualStudio2015
    }

    /// <summary>
    /// Methods are declared extern with InternalCall, so the runtime supplies their bodies and each
    /// call is dispatched to the COM object by the DispId given.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("C0DE1920-8AA3-49E1-875E-582467D570BE")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ButtonClass : _DButton, Button
    {
        /// <summary>
        /// -551 and -552 are the standard reserved dispatch IDs for DoClick and AboutBox.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-551)]
        public virtual extern void DoClick();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }

    [Guid("C0DE1920-1BB4-47F8-820E-47DE349EFE87")]
    public enum CheckAlignment
    {
        xtpCheckAlignLeft,
        xtpCheckAlignRight
    }

    /// <summary>
    /// ComSourceInterfaces exposes the COM event interface as .NET events through the _Event
    /// interface, and DefaultMember makes Value the member used when no name is given.
    /// </summary>
    [ComImport]
    [Guid("C0DE1920-F43F-4510-9EE7-94845C6675DF")]
    [ComSourceInterfaces(typeof(_DCheckBoxEvents))]
    [TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate)]
    [DefaultMember("Value")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CheckBoxClass : _DCheckBox, CheckBox, _DCheckBoxEvents_Event
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }

    /// <summary>
    /// Tri-state value: 0 unchecked, 1 checked, 2 grayed.
    /// </summary>
    [Guid("C0DE1920-9D63-46EB-B9FD-FB89DCCA9EE4")]
    public enum CheckBoxValue
    {
        xtpUnchecked,
        xtpChecked,
        xtpGrayed
    }

    [ComImport]
    [Guid("C0DE1920-F3FE-46E7-BB64-DB033F439F8B")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ColorManagerClass : IColorManager, ColorManager
    {
        /// <summary>
        /// The color travels as a 32-bit unsigned value marked with the OLE_COLOR alias.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetColor(XTPColorManagerColor Index, [ComAliasName("stdole.OLE_COLOR")] uint Color);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern XTPCurrentSystemTheme GetCurrentSystemTheme();
    }

    [ComImport]
    [ComSourceInterfaces(typeof(_DColorPickerEvents))]
    [TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C0DE1920-000D-4CB4-A924-D00A640A917D")]
    public class ColorPickerClass : _DColorPicker, ColorPicker, _DColorPickerEvents_Event
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(72)]
        public virtual extern void SetNoColor();

        /// <summary>
        /// Returns the selection as a 32-bit int, the COM Long type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(73)]
        public virtual extern int GetSelectedAsLong();
    }

    [ComImport]
    [Guid("C0DE1920-7279-4FEB-8673-6816B6C9FE24")]
    [ComSourceInterfaces(typeof(_DComboBoxEvents))]
    [TypeLibType(TypeLibTypeFlags.FControl | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComboBoxClass : _DComboBox, ComboBox, _DComboBoxEvents_Event
    {
        /// <summary>
        /// Index and Data are optional and marshalled as VARIANTs, so they may be omitted or passed
        /// as any object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern void AddItem([MarshalAs(UnmanagedType.BStr)] string Item, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Index, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Data);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern void Clear();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern void RemoveItem(int Index);

        /// <summary>
        /// The getter and the setter below share DispId 20, forming one indexed ItemData property
        /// with a get and a put under the same ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ItemData(int Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void set_ItemData(int Index, [In, MarshalAs(UnmanagedType.Struct)] object p1);

        /// <summary>
        /// Searches from IndexStart; Exact chooses between a whole-string match and a looser match.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern int FindItem(int IndexStart, [MarshalAs(UnmanagedType.BStr)] string String, bool Exact);

        /// <summary>
        /// Same pattern as ItemData: get and set share DispId 28 as an indexed MarkupList property.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_MarkupList(int Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern void set_MarkupList(int Index, [MarshalAs(UnmanagedType.BStr)] string p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }

    [Guid("C0DE1920-9772-4955-83D9-0B2A2A083EDA")]
    public enum ComboBoxStyle
    {
        xtpComboDropDown,
        xtpComboSimple,
        xtpComboDropDownList
    }

    /// <summary>
    /// Bit values meant to be combined with bitwise OR; each member except UseNewUI is a single
    /// bit.
    /// </summary>
    [Guid("C0DE1920-1F61-4863-A684-1CB55DDABBA7")]
    public enum CommonDialogBrowseFolderConstants
    {
        xtpBFReturnOnlyFSDirs = 0x0001,
        xtpBFDontGoBelowDomain = 0x0002,
        xtpBFStatusText = 0x0004,
        xtpBFReturnFSAncestors = 0x0008,
        xtpBFEditBox = 0x0010,
        xtpBFNewDialogStyle = 0x0040,
        xtpBFBrowseIncludeURL = 0x0080,
        /// <summary>
        /// 0x50 equals EditBox 0x10 combined with NewDialogStyle 0x40, so setting this sets both
        /// bits.
        /// </summary>
        xtpBFUseNewUI = 0x0050,
        xtpBFUAHint = 0x0100,
        xtpBFNoNewFolderButton = 0x0200,
        xtpBFNoTranslateTargets = 0x0400,
        xtpBFBrowseForComputer = 0x1000,
        xtpBFBrowseForPrinter = 0x2000,
        xtpBFBrowseIncludeFiles = 0x4000,
        xtpBFShareable = 0x00008000,
        xtpBFBrowseFileJunctions = 0x00010000
    }
}
