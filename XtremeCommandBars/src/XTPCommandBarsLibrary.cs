/*
 * Declares the managed side of a COM type library for command-bar controls: dispatch-only
 * interfaces, event interfaces, delegates that match those events, and enums of integer constants.
 * Managed code calls the interfaces through IDispatch, and the runtime routes each call to the COM
 * object by its DispId. The COM object raises events by calling the event-interface methods on a
 * connected sink, and each delegate mirrors one of those methods' parameters. Enum values and Guid
 * attributes must match the library exactly, because they cross the boundary as raw numbers and
 * identifiers.
 */
namespace XtremeCommandBars
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// InterfaceType 2 makes this a dispatch-only interface, so calls go through IDispatch by
    /// DispId rather than through vtable slots. TypeLibType 0x1000 is the dispatchable flag.
    /// </summary>
    [ComImport, Guid("C0DE1920-8BC5-4677-9999-0A29B44F3B23"), TypeLibType((short) 0x1000), InterfaceType((short) 2)]
    public interface XtremePrintPreviewOptions
    {
        /// <summary>
        /// The getter and setter share DispId 1. IDispatch tells them apart by the property-get or
        /// property-put invoke flag, not by the id.
        /// </summary>
        [DispId(1)]
        string Title { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }
    }

    [ComImport, Guid("C0DE1920-ED8F-4CE1-9E36-403876BEE557"), InterfaceType((short) 2), TypeLibType((short) 0x1000)]
    public interface XtremePrinterInfo
    {
        /// <summary>
        /// BStr return marshaling turns the COM string into a managed string. With no setter
        /// declared, all three printer properties are read-only from managed code.
        /// </summary>
        [DispId(1)]
        string DeviceName { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(2)]
        string DriverName { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(3)]
        string PortName { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// TypeLibType 0x1010 adds the hidden flag to the dispatchable flag. Member order here does not
    /// matter, because every call binds by DispId.
    /// </summary>
    [DefaultMember("Value"), TypeLibType((short) 0x1010), InterfaceType((short) 2), ComImport, Guid("C0DE1920-7F27-46D2-91A1-0442FD6DA0DD")]
    public interface _DBackstageButton
    {
        /// <summary>
        /// DispId -552 is the standard about-box id that OLE hosts use for a control's about
        /// dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        void AboutBox();
        /// <summary>
        /// These are methods that take one int, not properties. Their DispIds 0x48 and 0x49 (72 and
        /// 73) must match the type library.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x48)]
        void VectorImageHeight([In] int Height);
        [DispId(0x49), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void VectorImageWidth([In] int Width);
    }

    /// <summary>
    /// Outgoing event interface. The control calls these methods on a sink, and the negative
    /// DispIds are the standard OLE ids for stock click, key and mouse events.
    /// </summary>
    [InterfaceType((short) 2), ComImport, TypeLibType((short) 0x1000), Guid("C0DE1920-8784-4B18-976D-F889C1F8B1E9")]
    public interface _DBackstageButtonEvents
    {
        /// <summary>
        /// DispId -600 is the stock click event.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-600)]
        void Click();
        /// <summary>
        /// DispIds -605, -606 and -607 are the stock mouse down, move and up events. The
        /// ComAliasName attributes mark x and y as pixel coordinates.
        /// </summary>
        [DispId(-605), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MouseDown([In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-606)]
        void MouseMove([In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        [DispId(-607), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MouseUp([In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        /// <summary>
        /// KeyCode is passed by reference in and out. A handler that assigns a new value therefore
        /// hands that value back to the control that raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-602)]
        void KeyDown([In, Out] ref short KeyCode, [In] short Shift);
        /// <summary>
        /// KeyAscii is written back to the control in the same way as KeyCode. DispId -603 is the
        /// stock key-press id.
        /// </summary>
        [DispId(-603), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void KeyPress([In, Out] ref short KeyAscii);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-604)]
        void KeyUp([In, Out] ref short KeyCode, [In] short Shift);
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DropDown();
        /// <summary>
        /// Effect is also in/out, so a handler writes back the drop effect it accepts. Only
        /// drag-over carries the extra state argument. DispIds 300 and 0x12d (301) are consecutive.
        /// </summary>
        [DispId(300), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OLEDragOver([In, MarshalAs(UnmanagedType.Interface)] DataObject Data, [In, Out] ref int Effect, [In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, [In] short state);
        [DispId(0x12d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OLEDragDrop([In, MarshalAs(UnmanagedType.Interface)] DataObject Data, [In, Out] ref int Effect, [In] short Button, [In] short Shift, [In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        /// <summary>
        /// ReCreated uses DispId 10001000, the same id as in the list-box and separator event
        /// interfaces below.
        /// </summary>
        [DispId(10001000), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ReCreated();
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of the exported COM type information. Each
    /// delegate's parameter list copies one event method, so a handler can be bound to that event.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_ClickEventHandler();
    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_DropDownEventHandler();

    /// <summary>
    /// The ref parameter preserves the in/out behavior of KeyDown, so a changed KeyCode flows back
    /// to the control.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_KeyDownEventHandler(ref short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_KeyPressEventHandler(ref short KeyAscii);

    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_KeyUpEventHandler(ref short KeyCode, short Shift);

    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    /// <summary>
    /// Data arrives as a COM interface pointer, marshaled as an interface, and Effect stays by
    /// reference for write-back.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_OLEDragOverEventHandler([MarshalAs(UnmanagedType.Interface)] DataObject Data, ref int Effect, short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y, short state);

    [ComVisible(false)]
    public delegate void _DBackstageButtonEvents_ReCreatedEventHandler();

    /// <summary>
    /// Hidden dispatch interface for the list-box control, bound by DispId in the same way as the
    /// button.
    /// </summary>
    [InterfaceType((short) 2), Guid("C0DE1920-0694-4EE0-870A-558EE7DE4BF3"), ComImport, TypeLibType((short) 0x1010)]
    public interface _DBackstageListBox
    {
        /// <summary>
        /// The RecentFileList argument is passed to the COM object as an interface pointer under
        /// DispId 15.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
        void CreateRecentFileListItems([In, MarshalAs(UnmanagedType.Interface)] RecentFileList RecentFileList);
        /// <summary>
        /// Returns the gallery item found at the pixel point (x, y) as a COM interface, under
        /// DispId 0x11 (17).
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarGalleryItem HitTest([In, ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In, ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
        [DispId(-552), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AboutBox();
    }

    [TypeLibType((short) 0x1000), InterfaceType((short) 2), ComImport, Guid("C0DE1920-B56F-4C5C-A7C1-BFD597BE6386")]
    public interface _DBackstageListBoxEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void ItemClick([In, MarshalAs(UnmanagedType.Interface)] CommandBarGalleryItem Item);
        /// <summary>
        /// The list-box mouse events reuse the stock DispIds -605 and -607. Unlike the button
        /// events, x and y carry no pixel alias here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-605)]
        void MouseDown([In] short Button, [In] short Shift, [In] int x, [In] int y);
        [DispId(-607), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void MouseUp([In] short Button, [In] short Shift, [In] int x, [In] int y);
        [DispId(10001000), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ReCreated();
    }

    /// <summary>
    /// Matches ItemClick. The clicked item arrives as a COM interface pointer.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DBackstageListBoxEvents_ItemClickEventHandler([MarshalAs(UnmanagedType.Interface)] CommandBarGalleryItem Item);
    [ComVisible(false)]
    public delegate void _DBackstageListBoxEvents_MouseDownEventHandler(short Button, short Shift, int x, int y);
    [ComVisible(false)]
    public delegate void _DBackstageListBoxEvents_MouseUpEventHandler(short Button, short Shift, int x, int y);
    [ComVisible(false)]
    public delegate void _DBackstageListBoxEvents_ReCreatedEventHandler();

    /// <summary>
    /// The separator's dispatch interface declares only the stock about-box method.
    /// </summary>
    [InterfaceType((short) 2), Guid("C0DE1920-E970-416D-838B-AFF30EDC1D51"), ComImport, TypeLibType((short) 0x1010)]
    public interface _DBackstageSeparator
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        void AboutBox();
    }

    /// <summary>
    /// The separator's event interface carries only the ReCreated notification.
    /// </summary>
    [InterfaceType((short) 2), Guid("C0DE1920-A9B6-458C-8DBE-71B544CD06B4"), ComImport, TypeLibType((short) 0x1000)]
    public interface _DBackstageSeparatorEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(10001000)]
        void ReCreated();
    }

    [ComVisible(false)]
    public delegate void _DBackstageSeparatorEvents_ReCreatedEventHandler();

    /// <summary>
    /// Declaration order differs from numeric order. The line and page steps take 0 to 3, thumb
    /// tracking takes 5, the two ends take 6 and 7, and end of scroll takes 8.
    /// </summary>
    [Guid("C0DE1920-4525-489C-AED8-0C7D3FCC497D")]
    public enum XTPSliderCommand
    {
        XTP_SB_LEFT = 6,
        XTP_SB_LINELEFT = 0,
        XTP_SB_LINERIGHT = 1,
        XTP_SB_PAGELEFT = 2,
        XTP_SB_PAGERIGHT = 3,
        XTP_SB_RIGHT = 7,
        XTP_SB_THUMBTRACK = 5,
        XTP_SB_ENDSCROLL = 8
    }

    /// <summary>
    /// Bit values meant to be combined. HideAll 3 equals HideArrows 1 plus HideClose 2, and
    /// HideArrowsAlways 9 includes the HideArrows bit. The enum has no Flags attribute, so ToString
    /// on an unnamed combination such as 5 prints the bare number.
    /// </summary>
    [Guid("C0DE1920-C848-4AF2-87AF-96A499E7EFA4")]
    public enum XTPWorkspaceButtons
    {
        xtpWorkspaceHideAll = 3,
        xtpWorkspaceHideArrows = 1,
        xtpWorkspaceHideArrowsAlways = 9,
        xtpWorkspaceHideClose = 2,
        xtpWorkspaceShowActiveFiles = 4,
        xtpWorkspaceShowCloseSelectedTab = 0x20,
        xtpWorkspaceShowCloseTab = 0x10
    }

    /// <summary>
    /// Four consecutive command ids from 0x23c3 to 0x23c6, which is 9155 to 9158.
    /// </summary>
    [Guid("C0DE1920-A3F1-440B-A8BB-2C4FC8DE131A")]
    public enum XTPWorkspaceCommand
    {
        XTP_ID_WORKSPACE_MOVENEXT = 0x23c4,
        XTP_ID_WORKSPACE_MOVEPREVIOUS = 0x23c3,
        XTP_ID_WORKSPACE_NEWHORIZONTAL = 0x23c5,
        XTP_ID_WORKSPACE_NEWVERTICAL = 0x23c6
    }

    /// <summary>
    /// RightMost is 0, so an unset or default value means the right-most position.
    /// </summary>
    [Guid("C0DE1920-71BD-4D16-8868-0CFFB67F643D")]
    public enum XTPWorkspaceNewTabPosition
    {
        xtpWorkspaceNewTabLeftMost = 1,
        xtpWorkspaceNewTabNextToActive = 2,
        xtpWorkspaceNewTabRightMost = 0
    }

    /// <summary>
    /// Style bits that can be ORed together. For example, SBPS_NOBORDERS with SBPS_STRETCH gives
    /// 0x8000100, while xtpStatusPaneNormal 0 sets no bits.
    /// </summary>
    [Guid("C0DE1920-D538-4EEA-9B0B-6784B4370048")]
    public enum XTPStatusPaneStyle
    {
        SBPS_DISABLED = 0x4000000,
        SBPS_NOBORDERS = 0x100,
        SBPS_STRETCH = 0x8000000,
        xtpStatusPaneNormal = 0
    }

    /// <summary>
    /// Plain values, not flags. Office2007Light (5) sits numerically below Office2007Dark (6).
    /// </summary>
    [Guid("C0DE1920-75F7-4CBB-A615-8CEFFD577EE4")]
    public enum XTPScrollBarStyle
    {
        xtpScrollStyleDefault = 0,
        xtpScrollStyleFlat = 2,
        xtpScrollStyleOffice = 4,
        xtpScrollStyleOffice2007Dark = 6,
        xtpScrollStyleOffice2007Light = 5,
        xtpScrollStyleSlider = 7,
        xtpScrollStyleStandard = 1,
        xtpScrollStyleSystem = 3
    }

    /// <summary>
    /// Composite values are unions of the single bits. All 7 is FileSystem 1, UrlHistory 2 and
    /// UrlMRU 4 together, and UrlAll 6 is the two URL bits. FileSysOnly 0x10 lies outside All.
    /// </summary>
    [Guid("C0DE1920-3D6A-4487-8090-B13EF99F4F66")]
    public enum XTPShellAutoCompleteFlags
    {
        xtpShellAutoCompleteAll = 7,
        xtpShellAutoCompleteFileSysOnly = 0x10,
        xtpShellAutoCompleteFileSystem = 1,
        xtpShellAutoCompleteUrlAll = 6,
        xtpShellAutoCompleteUrlHistory = 2,
        xtpShellAutoCompleteUrlMRU = 4
    }

    /// <summary>
    /// Left, Center and Right (0 to 2) are exclusive values, while VCenter 4 is a separate bit.
    /// Centering both ways is therefore Center or VCenter, which gives 5.
    /// </summary>
    [Guid("C0DE1920-5681-4B83-A834-C4551418D20A")]
    public enum XTPTabDrawTextFormat
    {
        xtpTabDrawTextCenter = 1,
        xtpTabDrawTextLeft = 0,
        xtpTabDrawTextRight = 2,
        xtpTabDrawTextVCenter = 4
    }

    /// <summary>
    /// The default value 0 selects the bordered frame.
    /// </summary>
    [Guid("C0DE1920-C302-41AD-A8F4-E24584633F1A")]
    public enum XTPTabClientFrame
    {
        xtpTabFrameBorder = 0,
        xtpTabFrameNone = 2,
        xtpTabFrameSingleLine = 1
    }

    /// <summary>
    /// Each color is the 0x1000000 bit plus an index from 0 to 7. For example, Red is 0x1000000
    /// plus 3.
    /// </summary>
    [Guid("C0DE1920-A6AC-4623-A691-69523EC9F428")]
    public enum XTPTabOneNoteColor
    {
        xtpTabColorBlue = 0x1000000,
        xtpTabColorCyan = 0x1000005,
        xtpTabColorGreen = 0x1000002,
        xtpTabColorMagenta = 0x1000007,
        xtpTabColorOrange = 0x1000006,
        xtpTabColorPurple = 0x1000004,
        xtpTabColorRed = 0x1000003,
        xtpTabColorYellow = 0x1000001
    }

    /// <summary>
    /// The default value 0 places tabs on top.
    /// </summary>
    [Guid("C0DE1920-27B1-46B0-89DC-647642C7DAA1")]
    public enum XTPTabPosition
    {
        xtpTabPositionBottom = 2,
        xtpTabPositionLeft = 1,
        xtpTabPositionRight = 3,
        xtpTabPositionTop = 0
    }

    [Guid("C0DE1920-A6AC-46F6-A791-FF522EC9F482")]
    public enum XTPTextAlignment
    {
        xtpAlignmentCenter = 1,
        xtpAlignmentLeft = 0,
        xtpAlignmentRight = 2
    }

    /// <summary>
    /// Office2013 and Office2016 share the value 8. Enum.ToString on 8 may return either name, so
    /// code should compare values, not names.
    /// </summary>
    [Guid("C0DE1920-B35E-475C-A137-D4F6EB712324")]
    public enum XTPToolTipStyle
    {
        xtpToolTipOffice = 2,
        xtpToolTipOffice2013 = 8,
        xtpToolTipOffice2016 = 8,
        xtpToolTipRTF = 3,
        xtpToolTipHTML = 6,
        xtpToolTipLuna = 4,
        xtpToolTipMarkup = 7,
        xtpToolTipResource = 5,
        xtpToolTipStandard = 0,
        xtpToolTipBalloon = 1
    }

    /// <summary>
    /// Bit flags for popup tracking. For example, TPM_RETURNCMD with TPM_RIGHTALIGN gives 0x108.
    /// </summary>
    [Guid("C0DE1920-34E4-40E2-B6F6-D5E1CC55209F")]
    public enum XTPTrackPopupFlags
    {
        TPM_RECURSE = 1,
        TPM_RETURNCMD = 0x100,
        TPM_RIGHTALIGN = 8,
        TPM_RIGHTBUTTON = 2
    }

    /// <summary>
    /// Office2013 and Office2016 both equal 12, so the two names select the same theme.
    /// </summary>
    [Guid("C0DE1920-5DA5-48E6-AA90-854969926E69")]
    public enum XTPVisualTheme
    {
        xtpThemeNativeWinXP = 3,
        xtpThemeOffice2000 = 0,
        xtpThemeOffice2003 = 2,
        xtpThemeOffice2013 = 12,
        xtpThemeOffice2016 = 12,
        xtpThemeOfficeXP = 1,
        xtpThemeOffice2007System = 11,
        xtpThemeResource = 5,
        xtpThemeRibbon = 6,
        xtpThemeVisualStudio2008 = 7,
        xtpThemeVisualStudio2010 = 9,
        xtpThemeVisualStudio6 = 8,
        xtpThemeVisualStudio2012 = 13,
        xtpThemeVisualStudio2012Dark = 15,
        xtpThemeVisualStudio2012Light = 14,
        xtpThemeVisualStudio2015 = 16,
        xtpThemeWhidbey = 4
    }

    /// <summary>
    /// The default value 0 never shows tab tooltips.
    /// </summary>
    [Guid("C0DE1920-F776-4251-88B2-F2ECC87F1DAD")]
    public enum  XTPTabToolTipBehaviour
    {
        xtpTabToolTipNever = 0,
        xtpTabToolTipAlways = 1,
        xtpTabToolTipShrinkedOnly = 2
    }

    /// <summary>
    /// AlignAny 15 is Top 1, Bottom 2, Left 4 and Right 8 together. The remaining flags use higher
    /// bits, so AlignAny with Floating gives 0x1F.
    /// </summary>
    [Guid("C0DE1920-1C23-4396-980D-5E0E58BFE0BA")]
    public enum XTPToolBarFlags
    {
        xtpFlagAlignAny = 15,
        xtpFlagAlignBottom = 2,
        xtpFlagAlignLeft = 4,
        xtpFlagAlignRight = 8,
        xtpFlagAlignTop = 1,
        xtpFlagFloating = 0x10,
        xtpFlagHideWrap = 0x20,
        xtpFlagSmartLayout = 0x200000,
        xtpFlagStretched = 0x40,
        xtpFlagStretchedShared = 0x100000
    }

    /// <summary>
    /// Numbers 0 to 3, with 0 meaning no icon.
    /// </summary>
    [Guid("C0DE1920-EFBF-4AFF-B22D-BE33E8082BD3")]
    public enum XTPToolTipIcon
    {
        xtpToolTipIconNone = 0,
        xtpToolTipIconInfo = 1,
        xtpToolTipIconWarning = 2,
        xtpToolTipIconError = 3
    }

    /// <summary>
    /// The later members are aliases that reuse earlier values, and Office2013 and Office2016 are
    /// both 14. Switch statements can therefore list only one name per value.
    /// </summary>
    [Guid("C0DE1920-A6AC-46F6-A791-69522EC9F482")]
    public enum XTPTabAppearanceStyle
    {
        xtpTabAppearanceFlat = 6,
        xtpTabAppearancePropertyPage = 0,
        xtpTabAppearancePropertyPage2003 = 3,
        xtpTabAppearancePropertyPage2007 = 10,
        xtpTabAppearancePropertyPageAccess2007 = 11,
        xtpTabAppearancePropertyPageFlat = 2,
        xtpTabAppearancePropertyPageSelected = 1,
        xtpTabAppearanceStateButtons = 4,
        xtpTabAppearanceVisio = 8,
        xtpTabThemeOffice2013 = 14,
        xtpTabThemeOffice2016 = 14,
        xtpTabThemeExcel2003 = 7,
        xtpTabThemeVisualStudio2003 = 5,
        xtpTabThemeVisualStudio2005 = 9,
        xtpTabThemeVisualStudio2010 = 12,
        xtpTabThemeVisualStudio2012 = 13,
        xtpTabThemeVisualStudio2015 = 15,
        xtpTabAppearanceExcel = xtpTabThemeExcel2003,
        xtpTabAppearanceVisualStudio = xtpTabThemeVisualStudio2003,
        xtpTabAppearanceVisualStudio2003 = xtpTabThemeVisualStudio2003,
        xtpTabAppearanceVisualStudio2005 = xtpTabThemeVisualStudio2005,
        xtpTabAppearanceVisualStudio2010 = xtpTabThemeVisualStudio2010,
        xtpTabAppearanceVisualStudio2012 = xtpTabThemeVisualStudio2012,
        xtpTabAppearanceVisualStudio2015 = xtpTabThemeVisualStudio2015
    }

    /// <summary>
    /// Plain layout values from 0 to 5; the trailing comma after the last member is legal C#.
    /// </summary>
    [Guid("C0DE1920-4020-4D56-B2B9-2D9D9223A29A")]
    public enum XTPTabLayoutStyle
    {
        xtpTabLayoutAutoSize = 0,
        xtpTabLayoutCompressed = 3,
        xtpTabLayoutFixed = 2,
        xtpTabLayoutMultiRow = 4,
        xtpTabLayoutRotated = 5,
        xtpTabLayoutSizeToFit = 1,
    }

    /// <summary>
    /// One bit per style, so styles can be combined. All 0xffff covers every named bit up to the
    /// highest, 0x1000. Office2007 and Resource share 0x20, and the four trailing names are
    /// aliases.
    /// </summary>
    [Guid("C0DE1920-7CEF-4AA1-9A08-9A9824A7AD32")]
    public enum XTPTabColorStyle
    {
        xtpTabColorAccess2007 = 0x80,
        xtpTabColorDefault = 1,
        xtpTabColorOffice2003 = 4,
        xtpTabColorOffice2007 = 0x20,
        xtpTabColorResource = 0x20,
        xtpTabColorVisualStudio2003 = 2,
        xtpTabColorVisualStudio2005 = 0x10,
        xtpTabColorVisualStudio2008 = 0x40,
        xtpTabColorOffice2013 = 0x800,
        xtpTabColorOffice2016 = 0x800,
        xtpTabColorVisualStudio2012Dark = 0x400,
        xtpTabColorVisualStudio2012 = 0x200,
        xtpTabColorVisualStudio2010 = 0x100,
        xtpTabColorVisualStudio2015 = 0x1000,
        xtpTabColorWinNative = 8,
        xtpTabColorAll = 0xffff,
        xtpTabColorVisualStudio = xtpTabColorVisualStudio2003,
        xtpTabColorWhidbey = xtpTabColorVisualStudio2005,
        xtpTabColorOffice2007Access = xtpTabColorAccess2007,
        xtpTabColorWinXP = xtpTabColorWinNative
    }
}
