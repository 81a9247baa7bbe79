/*
 * Defines the integer enumerations used as property and argument values across the suite's
 * controls: themes, popup behavior, tab layout and colors, tooltips and text alignment. Each enum
 * carries a fixed Guid, which gives it a stable identity in the type library. Several enums give
 * one value more than one name, and some hold single-bit values that can be combined. Names that
 * share a value are interchangeable in code, but Enum.ToString on a shared value may return either
 * name.
 */
namespace XtremeSuiteControls {

[System.Runtime.InteropServices.Guid("c0de1920-f093-478a-a745-0be78b9cf98e")]
public enum XTPCurrentSystemTheme
{
    /// <summary>
    /// Zero is also the value of an uninitialized field of this type, so a default instance reads
    /// as Unknown.
    /// </summary>
    xtpSystemThemeUnknown = 0,
    xtpSystemThemeBlue = 1,
    xtpSystemThemeOlive = 2,
    xtpSystemThemeSilver = 3,
    xtpSystemThemeRoyale = 4,
    xtpSystemThemeAero = 5,
    xtpSystemThemeAuto = 6,
}

[System.Runtime.InteropServices.Guid("c0de1920-1672-4631-91ef-d74c059264db")]
public enum XTPFrameShadowManagerFlags
{
    /// <summary>
    /// Each member is a distinct bit. For example, Disabled together with NotResizeable is 0x01 |
    /// 0x04 = 0x05, and each flag can still be tested on its own with a bitwise AND.
    /// </summary>
    xtpFrameShadowsDisabled = 0x00000001,
    xtpFrameShadowsInvisible = 0x00000002,
    xtpFrameShadowsNotResizeable = 0x00000004,
    xtpFrameShadowsDisabledInTSS = 0x00000008,
    xtpFrameShadowsInvisibleInTSS = 0x00000010,
}

[System.Runtime.InteropServices.Guid("c0de1920-5da5-48e6-aa90-433df9926e69")]
public enum XTPImageState
{
    xtpImageNormal		    = 0,
    xtpImageDisabled	    = 1,
    xtpImageHot			    = 2,
    xtpImageChecked		    = 3,
    xtpImagePressed		    = 4,
}

[System.Runtime.InteropServices.Guid("c0de1920-81ec-4336-971e-1eb622c94953")]
public enum XTPItemAlignment
{
    /// <summary>
    /// The names and values follow the Win32 DrawText format flags. DT_TOP and DT_LEFT are both 0,
    /// so top-left is what remains when no alignment bit is set. Example: DT_CENTER | DT_VCENTER |
    /// DT_SINGLELINE = 0x25, which centers a single line both ways.
    /// </summary>
    DT_TOP = 0x00000000,
    DT_LEFT = 0x00000000,
    DT_CENTER = 0x00000001,
    DT_RIGHT = 0x00000002,
    DT_VCENTER = 0x00000004,
    DT_BOTTOM = 0x00000008,
    DT_WORDBREAK = 0x00000010,
    DT_SINGLELINE = 0x00000020,
    DT_END_ELLIPSIS = 0x00008000,
}

[System.Runtime.InteropServices.Guid("c0de1920-bc37-450f-90c8-7168c5216b2d")]
public enum XTPMarkupSmoothingMode
{
    xtpMarkupSmoothingDefault = 0,
    xtpMarkupSmoothingNone = 1,
    xtpMarkupSmoothingHighSpeed = 2,
    xtpMarkupSmoothingHighQuality = 3,
    xtpMarkupSmoothingAntiAlias = 4,
}

[System.Runtime.InteropServices.Guid("c0de1920-6c3a-4c0c-a523-48c6f976ef88")]
public enum XTPPopupAnimation
{
    xtpPopupAnimationNone = 0,
    xtpPopupAnimationFade = 1,
    xtpPopupAnimationSlide = 2,
    xtpPopupAnimationUnfold = 3,
}

[System.Runtime.InteropServices.Guid("c0de1920-0811-48d3-af0c-97e0961d5ed2")]
public enum XTPPopupItemIcon
{
    /// <summary>
    /// The values are single bits, so states can be OR-ed together, e.g. Normal | Pressed = 0x05.
    /// </summary>
    xtpPopupItemIconNormal = 0x00000001,
    xtpPopupItemIconSelected = 0x00000002,
    xtpPopupItemIconPressed = 0x00000004,
}

[System.Runtime.InteropServices.Guid("c0de1920-e5a4-4b80-b27d-918e915ce9cd")]
public enum XTPPopupLocation
{
    xtpPopupLocationNearTaskBar = 0,
    xtpPopupLocationBottomRight = 1,
    xtpPopupLocationCenter = 2,
}

[System.Runtime.InteropServices.Guid("c0de1920-6cb9-4296-8601-f71891deeb84")]
public enum XTPPopupPaintTheme
{
    xtpPopupThemeOffice2000 = 0,
    xtpPopupThemeOfficeXP = 1,
    xtpPopupThemeOffice2003 = 2,
    xtpPopupThemeMSN = 3,
    xtpPopupThemeResource = 4,
    xtpPopupThemeCustom = 5,
    /// <summary>
    /// Office2013 and Office2016 share the value 6, so they cannot be told apart once stored.
    /// </summary>
    xtpPopupThemeOffice2013 = 6,
    xtpPopupThemeOffice2016 = 6,
}

[System.Runtime.InteropServices.Guid("c0de1920-9827-4957-9b41-43f45239a0b8")]
public enum XTPPopupState
{
    xtpPopupStateClosed = 0,
    xtpPopupStateExpanding = 1,
    xtpPopupStateShow = 2,
    xtpPopupStateCollapsing = 3,
}

[System.Runtime.InteropServices.Guid("c0de1920-a6ac-46f6-a791-69522ec9f482")]
public enum XTPTabAppearanceStyle
{
    /// <summary>
    /// Members are not listed in value order, and the xtpTabTheme names alias the later
    /// xtpTabAppearance names. For example, xtpTabThemeVisualStudio2005 and
    /// xtpTabAppearanceVisualStudio2005 are both 9, and xtpTabAppearanceVisualStudio equals the
    /// 2003 value 5.
    /// </summary>
    xtpTabThemeVisualStudio2003 = 5,
    xtpTabThemeVisualStudio2005 = 9,
    xtpTabThemeVisualStudio2010 = 12,
    xtpTabThemeVisualStudio2012 = 13,
    xtpTabThemeVisualStudio2015 = 15,
    xtpTabThemeExcel2003 = 7,
    xtpTabAppearancePropertyPage = 0,
    xtpTabAppearancePropertyPageSelected = 1,
    xtpTabAppearancePropertyPageFlat = 2,
    xtpTabAppearancePropertyPage2003 = 3,
    xtpTabAppearanceStateButtons = 4,
    xtpTabAppearanceFlat = 6,
    xtpTabAppearanceVisio = 8,
    xtpTabAppearancePropertyPage2007 = 10,
    xtpTabAppearancePropertyPageAccess2007 = 11,
    /// <summary>
    /// Office2013 and Office2016 share 14.
    /// </summary>
    xtpTabThemeOffice2013 = 14,
    xtpTabThemeOffice2016 = 14,
    xtpTabAppearanceVisualStudio = 5,
    xtpTabAppearanceVisualStudio2003 = 5,
    xtpTabAppearanceVisualStudio2005 = 9,
    xtpTabAppearanceVisualStudio2010 = 12,
    xtpTabAppearanceVisualStudio2012 = 13,
    xtpTabAppearanceVisualStudio2015 = 15,
    xtpTabAppearanceExcel = 7,
}

[System.Runtime.InteropServices.Guid("c0de1920-c302-41ad-a8f4-e24584633f1a")]
public enum XTPTabClientFrame
{
    xtpTabFrameBorder = 0,
    xtpTabFrameSingleLine = 1,
    xtpTabFrameNone = 2,
}

[System.Runtime.InteropServices.Guid("c0de1920-7cef-4aa1-9a08-9a9824a7ad32")]
public enum XTPTabColorStyle
{
    /// <summary>
    /// Each style occupies one bit, but several names share a bit: WinXP and WinNative are 0x08,
    /// Whidbey and VisualStudio2005 are 0x10, Office2007 and Resource are 0x20, and Access2007 and
    /// Office2007Access are 0x80.
    /// </summary>
    xtpTabColorVisualStudio = 0x00000002,
    xtpTabColorWinXP = 0x00000008,
    xtpTabColorWhidbey = 0x00000010,
    xtpTabColorAccess2007 = 0x00000080,
    xtpTabColorDefault = 0x00000001,
    xtpTabColorOffice2003 = 0x00000004,
    xtpTabColorOffice2007 = 0x00000020,
    xtpTabColorWinNative = 0x00000008,
    xtpTabColorResource = 0x00000020,
    xtpTabColorVisualStudio2003 = 0x00000002,
    xtpTabColorVisualStudio2005 = 0x00000010,
    xtpTabColorVisualStudio2008 = 0x00000040,
    xtpTabColorVisualStudio2010 = 0x00000100,
    xtpTabColorVisualStudio2012 = 0x00000200,
    xtpTabColorVisualStudio2012Dark = 0x00000400,
    xtpTabColorOffice2013 = 0x00000800,
    xtpTabColorOffice2016 = 0x00000800,
    xtpTabColorVisualStudio2015 = 0x00001000,
    /// <summary>
    /// 0xFFFF sets all of the low 16 bits, which covers every bit used above; the highest is
    /// 0x1000, for VisualStudio2015.
    /// </summary>
    xtpTabColorAll = 0x0000FFFF,
    xtpTabColorOffice2007Access = 0x00000080,
}

[System.Runtime.InteropServices.Guid("c0de1920-5681-4b83-a834-c4551418d20a")]
public enum XTPTabDrawTextFormat
{
    /// <summary>
    /// Left is 0, and the other members have the same bit values as DT_CENTER, DT_RIGHT and
    /// DT_VCENTER in XTPItemAlignment, so Center | VCenter gives 0x05.
    /// </summary>
    xtpTabDrawTextLeft = 0,
    xtpTabDrawTextCenter = 0x00000001,
    xtpTabDrawTextRight = 0x00000002,
    xtpTabDrawTextVCenter = 0x00000004,
}

[System.Runtime.InteropServices.Guid("c0de1920-e456-4cec-a41e-69d6dd2bbae2")]
public enum XTPTabItemButtonFlags
{
    xtpTabItemButtonNone = 0,
    xtpTabItemButtonSelected = 1,
    xtpTabItemButtonAlways = 2,
}

[System.Runtime.InteropServices.Guid("c0de1920-4020-4d56-b2b9-2d9d9223a29a")]
public enum XTPTabLayoutStyle
{
    xtpTabLayoutAutoSize = 0,
    xtpTabLayoutSizeToFit = 1,
    xtpTabLayoutFixed = 2,
    xtpTabLayoutCompressed = 3,
    xtpTabLayoutMultiRow = 4,
    xtpTabLayoutRotated = 5,
}

[System.Runtime.InteropServices.Guid("c0de1920-4700-44d7-844a-8e77479a1ee0")]
public enum XTPTabNavigateButton
{
    xtpTabNavigateButtonLeft = 0,
    xtpTabNavigateButtonRight = 1,
    xtpTabNavigateButtonClose = 2,
}

[System.Runtime.InteropServices.Guid("c0de1920-6aba-4431-bacd-8a2067b80e58")]
public enum XTPTabNavigateButtonFlags
{
    xtpTabNavigateButtonNone = 0,
    xtpTabNavigateButtonAutomatic = 1,
    xtpTabNavigateButtonAlways = 2,
}

[System.Runtime.InteropServices.Guid("c0de1920-a6ac-4623-a691-69523ec9f428")]
public enum XTPTabOneNoteColor
{
    /// <summary>
    /// All colors share the high part 0x01000000 and differ only in the low byte, 0 through 7; for
    /// instance, Red is 0x01000000 + 3.
    /// </summary>
    xtpTabColorBlue = 0x01000000,
    xtpTabColorYellow = 0x01000001,
    xtpTabColorGreen = 0x01000002,
    xtpTabColorRed = 0x01000003,
    xtpTabColorPurple = 0x01000004,
    xtpTabColorCyan = 0x01000005,
    xtpTabColorOrange = 0x01000006,
    xtpTabColorMagenta = 0x01000007,
}

[System.Runtime.InteropServices.Guid("c0de1920-27b1-46b0-89dc-647642c7daa1")]
public enum XTPTabPosition
{
    xtpTabPositionTop = 0,
    xtpTabPositionLeft = 1,
    xtpTabPositionBottom = 2,
    xtpTabPositionRight = 3,
}

[System.Runtime.InteropServices.Guid("c0de1920-f776-4251-88b2-f2ecc87f1dad")]
public enum XTPTabToolTipBehaviour
{
    xtpTabToolTipNever = 0,
    xtpTabToolTipAlways = 1,
    xtpTabToolTipShrinkedOnly = 2,
}

[System.Runtime.InteropServices.Guid("c0de1920-ab3c-4d7a-8f21-e7e8407a7caa")]
public enum XTPTagCloudSort
{
    xtpTagCloudNone = 0,
    xtpTagCloudAlpha = 1,
    xtpTagCloudNumeric = 2,
}

[System.Runtime.InteropServices.Guid("c0de1920-efbf-4aff-b22d-be33e8082bd3")]
public enum XTPToolTipIcon
{
    xtpToolTipIconNone = 0,
    xtpToolTipIconInfo = 1,
    xtpToolTipIconWarning = 2,
    xtpToolTipIconError = 3,
}

[System.Runtime.InteropServices.Guid("c0de1920-b35e-475c-a137-d4f6eb712324")]
public enum XTPToolTipStyle
{
    xtpToolTipStandard = 0,
    xtpToolTipBalloon = 1,
    xtpToolTipOffice = 2,
    xtpToolTipRTF = 3,
    xtpToolTipLuna = 4,
    xtpToolTipResource = 5,
    xtpToolTipHTML = 6,
    xtpToolTipMarkup = 7,
    xtpToolTipOffice2013 = 8,
    /// <summary>
    /// Office2013 and Office2016 share 8, as they do in the popup and tab enums.
    /// </summary>
    xtpToolTipOffice2016 = 8,
}}
