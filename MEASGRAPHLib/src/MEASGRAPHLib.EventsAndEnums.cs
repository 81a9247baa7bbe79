#pragma warning disable CS8981

namespace MEASGRAPHLib;

using global::System.Runtime.InteropServices;
using global::System;

#nullable disable

/// <summary>
/// _DMeasGraphEvents
/// </summary>
[ComImport()]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
[Guid("8A94F827-D03F-469E-A854-B86312822FF8")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public partial interface _DMeasGraphEvents
{
    /// <summary>
    /// Members are bound by DispId, not by their order, because calls arrive through IDispatch.
    /// Changing a DispId stops that event from reaching its handler. The negative ids from -600 to
    /// -609 are the standard OLE stock-event DISPIDs: -609 is ReadyStateChange and -600 is Click.
    /// They must keep those values.
    /// </summary>
    [DispId(-609)]
    void ReadyStateChange();

    /// <summary>
    /// PrevCursor carries the cursor that was active before the change. The new active cursor is
    /// not passed as an argument.
    /// </summary>
    [DispId(1)]
    void ActiveCursorChange(int PrevCursor);

    /// <summary>
    /// Stock Click has DispId -600. It takes no arguments, so where the click happened has to come
    /// from MouseDown or MouseUp.
    /// </summary>
    [DispId(-600)]
    void Click();

    [DispId(2)]
    void CursorClick(int Cursor);

    [DispId(3)]
    void CursorDblClick(int Cursor);

    /// <summary>
    /// Button and Shift are shorts in the same form as the stock mouse events, and Cursor
    /// identifies which cursor was hit. CursorMove and CursorUp share this signature.
    /// </summary>
    [DispId(4)]
    void CursorDown(short Button, short Shift, int Cursor);

    [DispId(5)]
    void CursorMove(short Button, short Shift, int Cursor);

    [DispId(6)]
    void CursorUp(short Button, short Shift, int Cursor);

    /// <summary>
    /// Stock DblClick has DispId -601.
    /// </summary>
    [DispId(-601)]
    void DblClick();

    /// <summary>
    /// KeyCode is passed by reference, so a value the handler writes back is returned to the
    /// control over COM. Shift is passed by value and any change to it is not returned.
    /// </summary>
    [DispId(-602)]
    void KeyDown(ref short KeyCode, short Shift);

    /// <summary>
    /// KeyAscii is by reference, so the handler can replace the character by assigning to it.
    /// </summary>
    [DispId(-603)]
    void KeyPress(ref short KeyAscii);

    /// <summary>
    /// KeyUp uses the same by-reference KeyCode convention as KeyDown, with DispId -604.
    /// </summary>
    [DispId(-604)]
    void KeyUp(ref short KeyCode, short Shift);

    /// <summary>
    /// x and y carry the stdole OLE_XPOS_PIXELS and OLE_YPOS_PIXELS aliases, so they are pixel
    /// positions. They are not chart data values. MouseMove and MouseUp use the same convention.
    /// </summary>
    [DispId(-605)]
    void MouseDown(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [DispId(-606)]
    void MouseMove(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [DispId(-607)]
    void MouseUp(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

    [DispId(7)]
    void OperationsChanged();

    [DispId(8)]
    void ChangeBkColor();

    /// <summary>
    /// OldExtension and NewExtension are passed together, so a handler gets both the previous and
    /// the current value without storing state.
    /// </summary>
    [DispId(9)]
    void CursorDialogChange(int OldExtension, int NewExtension);

    [DispId(10)]
    void ActiveMarkerChange(int PrevMarker);

    [DispId(11)]
    void ScaleChanged();

    [DispId(12)]
    void CursorAdd();

    [DispId(13)]
    void CursorRemove();

    /// <summary>
    /// Pick reports each coordinate twice, once as the user-prefixed floats and once as the
    /// si-prefixed floats. It also reports the pane size in PaneWidth and PaneHeight. PickMove uses
    /// exactly the same parameter list, so one routine can handle both events.
    /// </summary>
    [DispId(14)]
    void Pick(int PaneS1L2U3, int PaneWidth, int PaneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si);

    [DispId(15)]
    void ReplaceData();

    [DispId(16)]
    void Optimize();

    [DispId(17)]
    void ScrollAxis();

    /// <summary>
    /// Measurements is marshalled as a raw IDispatch object and typed here only as object. Members
    /// on it have to be reached late-bound.
    /// </summary>
    [DispId(18)]
    void OnDrop([MarshalAs(UnmanagedType.IDispatch)] object Measurements, int dropEffect);

    [DispId(19)]
    void CopyData();

    [DispId(20)]
    void OnResetCursor();

    /// <summary>
    /// Value is a float passed next to the cursor index. HCursorUp passes Value without a Cursor
    /// argument, so that handler cannot tell from its arguments which cursor was released.
    /// </summary>
    [DispId(21)]
    void HCursorMove(short Button, short Shift, float Value, int Cursor);

    [DispId(22)]
    void HCursorUp(short Button, short Shift, float Value);

    [DispId(23)]
    void CopyCursorValues();

    [DispId(24)]
    void RangeScale();

    [DispId(25)]
    void Print();

    [DispId(26)]
    void PickMove(int PaneS1L2U3, int PaneWidth, int PaneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si);

    [DispId(27)]
    void ZoomRectDataChanged();

    [DispId(28)]
    void OnDropEnd();

    [DispId(29)]
    void XUnitChanged();

    [DispId(30)]
    void RemoveAllCursors();

    [DispId(31)]
    void FormatApplyToAll();

    [DispId(32)]
    void FormatLoad();

    [DispId(33)]
    void FormatSave();

    [DispId(34)]
    void FormatSaveAsDefault();

    [DispId(35)]
    void FormatResetDefault();

    [DispId(36)]
    void OpenClientWindow();

    /// <summary>
    /// xml is a by-reference BSTR, so a string assigned by the handler is returned to the control.
    /// </summary>
    [DispId(37)]
    void FixedMeasurementsDropped([MarshalAs(UnmanagedType.BStr)] ref string xml);

    [DispId(38)]
    void FormatLoadDefault();

    [DispId(39)]
    void PrintAll();

    [DispId(40)]
    void FormatAutoApply();

    /// <summary>
    /// ca is a plain int. Any link to the mgCursorValue or mgCursorValueAction enums is not
    /// enforced by the signature.
    /// </summary>
    [DispId(41)]
    void SetCalc(int ca);

    [DispId(42)]
    void HCursorAdd();

    /// <summary>
    /// HCursorRemove passes the removed cursor's index, but CursorRemove passes no argument.
    /// </summary>
    [DispId(43)]
    void HCursorRemove(int Cursor);

    [DispId(44)]
    void RemoveAllHCursors();

    [DispId(45)]
    void ActiveHCursorChange(int PrevCursor);

    [DispId(46)]
    void HCursorsDoubleState();

    [DispId(47)]
    void FormatSaveForReporting();

    [DispId(48)]
    void CursorLinkEvent();

    [DispId(49)]
    void OnCopyEnhancedMetafiles();

    [DispId(50)]
    void OnCopyBitmaps();
}

/// <summary>
/// mgAlignType
/// </summary>
public enum mgAlignType
{

    /// <summary>
    /// This member is 0, so default(mgAlignType) is mgAlignLeft.
    /// </summary>
    mgAlignLeft = 0,

    mgAlignCenter = 1,

    mgAlignRight = 2,
}

/// <summary>
/// mgAxis
/// </summary>
public enum mgAxis
{

    /// <summary>
    /// mgAxisOffset and mgPrimaryAxis share the value 201. ToString and Enum.GetName can return
    /// either name for 201. A switch statement cannot have separate case labels for both.
    /// </summary>
    mgAxisOffset = 201,

    /// <summary>
    /// The values 201 and 202 match mgPrimaryAxisType and mgSecondaryAxisType, so casting between
    /// mgAxis and mgAxisType through int keeps the meaning for these two.
    /// </summary>
    mgPrimaryAxis = 201,

    mgSecondaryAxis = 202,
}

/// <summary>
/// mgAxisFormat
/// </summary>
public enum mgAxisFormat
{

    /// <summary>
    /// Values run without gaps from 301 to 315. default(mgAxisFormat) is 0, which is not a named
    /// member, so an uninitialised field holds no valid format.
    /// </summary>
    mgAmplitude = 301,

    mgLog = 302,

    mgdB = 303,

    mgPhase = 304,

    mgReal = 305,

    mgImaginary = 306,

    mgNyquist = 307,

    mgLinear = 308,

    mgOctave = 309,

    mgDecades = 310,

    mgRealImag = 311,

    mgAmplPhase = 312,

    mgLogPhase = 313,

    mgdBPhase = 314,

    mgPolar = 315,
}

/// <summary>
/// mgAxisType
/// </summary>
public enum mgAxisType
{

    /// <summary>
    /// default(mgAxisType) is 0, not mgUnknownType. Code that tests for "unknown" should compare
    /// with 200 explicitly.
    /// </summary>
    mgUnknownType = 200,

    mgPrimaryAxisType = 201,

    mgSecondaryAxisType = 202,

    mgXAxisType = 203,
}

/// <summary>
/// mgCursorType
/// </summary>
public enum mgCursorType
{

    /// <summary>
    /// The cursor kinds are 401 to 404. A value of 0 is not a named member.
    /// </summary>
    mgVerticalCursor = 401,

    mgHorizontalCursor = 402,

    mgCrossCursor = 403,

    mgBoxCursor = 404,
}

/// <summary>
/// mgCursorValue
/// </summary>
public enum mgCursorValue
{

    /// <summary>
    /// Values run without gaps from 901 to 936, with cvAny last. A new member added after cvAny
    /// would move the end of that range.
    /// </summary>
    cvMax = 901,

    cvQFactor = 902,

    cvPeakHi = 903,

    cvPeakLo = 904,

    cvPeakPeak = 905,

    cvDeltaT = 906,

    cvDeltaV = 907,

    cvMean = 908,

    cvRmsBand = 909,

    cvTacho = 910,

    cvY = 911,

    cvDamping = 912,

    cvACRms = 913,

    cvL10 = 914,

    cvL50 = 915,

    cvL90 = 916,

    cvDeviation = 917,

    cvSkewness = 918,

    cvKurtosis = 919,

    cvVDV = 920,

    cvRmsPk = 921,

    cvRmsPkPk = 922,

    cvIntegral = 923,

    cvTonalityToneToNoise = 924,

    cvTonalityProminence = 925,

    cvPhase = 926,

    cvLx = 927,

    cvSharpness = 928,

    cvTHDF = 929,

    cvTHDR = 930,

    cvTHDFN = 931,

    cvTHDRN = 932,

    cvRmsOverall = 933,

    cvCrestFactor = 934,

    cvCrestPAPR = 935,

    cvAny = 936,
}

/// <summary>
/// mgCursorValueAction
/// </summary>
public enum mgCursorValueAction
{

    /// <summary>
    /// Each value is a single bit from 1 to 32, so members can be combined. For example, cvaCalc |
    /// cvaShow is 3. The enum has no [Flags] attribute, so ToString of a combined value such as 3
    /// prints the number, not the names.
    /// </summary>
    cvaCalc = 1,

    cvaShow = 2,

    cvaLegend = 4,

    cvaPopup = 8,

    cvaMetadata = 16,

    /// <summary>
    /// cvaAny is its own bit, 32, not the union of the bits below it. That union would be 31.
    /// </summary>
    cvaAny = 32,
}

/// <summary>
/// mgGridType
/// </summary>
public enum mgGridType
{

    /// <summary>
    /// The grid styles run from 501 to 504. default(mgGridType) is 0, which is not mgGridNone.
    /// </summary>
    mgGridNone = 501,

    mgGridLinesDashed = 502,

    mgGridLinesDotted = 503,

    mgGridLinesSolid = 504,
}

/// <summary>
/// mgLabelType
/// </summary>
public enum mgLabelType
{

    /// <summary>
    /// This member is 0, so default(mgLabelType) is lblAny.
    /// </summary>
    lblAny = 0,

    lblUser = 1,

    lblValue = 2,

    lblCursor = 3,
}

/// <summary>
/// mgScaleMode
/// </summary>
public enum mgScaleMode
{

    /// <summary>
    /// The values 601 to 603 do not overlap mgScaleMode2 (701 to 703), so the two scale enums can
    /// be told apart by value alone.
    /// </summary>
    mgScaleRounded = 601,

    mgScaleExtrema = 602,

    mgScaleUser = 603,
}

/// <summary>
/// mgScaleMode2
/// </summary>
public enum mgScaleMode2
{

    /// <summary>
    /// default(mgScaleMode2) is 0, which is not a named member.
    /// </summary>
    mgRms = 701,

    mgPeak = 702,

    mgPeakPeak = 703,
}

/// <summary>
/// Delegate for event _DMeasGraphEvents.ReadyStateChange
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ReadyStateChangeEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.ActiveCursorChange
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ActiveCursorChangeEventHandler(int PrevCursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.Click
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ClickEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorClick
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorClickEventHandler(int Cursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorDblClick
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorDblClickEventHandler(int Cursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorDown
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorDownEventHandler(short Button, short Shift, int Cursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorMove
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorMoveEventHandler(short Button, short Shift, int Cursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorUp
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorUpEventHandler(short Button, short Shift, int Cursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.DblClick
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_DblClickEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.KeyDown
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_KeyDownEventHandler(ref short KeyCode, short Shift);

/// <summary>
/// Delegate for event _DMeasGraphEvents.KeyPress
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_KeyPressEventHandler(ref short KeyAscii);

/// <summary>
/// Delegate for event _DMeasGraphEvents.KeyUp
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_KeyUpEventHandler(ref short KeyCode, short Shift);

/// <summary>
/// Delegate for event _DMeasGraphEvents.MouseDown
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_MouseDownEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

/// <summary>
/// Delegate for event _DMeasGraphEvents.MouseMove
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_MouseMoveEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

/// <summary>
/// Delegate for event _DMeasGraphEvents.MouseUp
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_MouseUpEventHandler(short Button, short Shift, [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);

/// <summary>
/// Delegate for event _DMeasGraphEvents.OperationsChanged
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OperationsChangedEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.ChangeBkColor
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ChangeBkColorEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorDialogChange
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorDialogChangeEventHandler(int OldExtension, int NewExtension);

/// <summary>
/// Delegate for event _DMeasGraphEvents.ActiveMarkerChange
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ActiveMarkerChangeEventHandler(int PrevMarker);

/// <summary>
/// Delegate for event _DMeasGraphEvents.ScaleChanged
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ScaleChangedEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorAdd
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorAddEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorRemove
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorRemoveEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.Pick
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_PickEventHandler(int PaneS1L2U3, int PaneWidth, int PaneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si);

/// <summary>
/// Delegate for event _DMeasGraphEvents.ReplaceData
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ReplaceDataEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.Optimize
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OptimizeEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.ScrollAxis
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ScrollAxisEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.OnDrop
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OnDropEventHandler([MarshalAs(UnmanagedType.IDispatch)] object Measurements, int dropEffect);

/// <summary>
/// Delegate for event _DMeasGraphEvents.CopyData
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CopyDataEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.OnResetCursor
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OnResetCursorEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.HCursorMove
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_HCursorMoveEventHandler(short Button, short Shift, float Value, int Cursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.HCursorUp
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_HCursorUpEventHandler(short Button, short Shift, float Value);

/// <summary>
/// Delegate for event _DMeasGraphEvents.CopyCursorValues
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CopyCursorValuesEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.RangeScale
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_RangeScaleEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.Print
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_PrintEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.PickMove
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_PickMoveEventHandler(int PaneS1L2U3, int PaneWidth, int PaneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si);

/// <summary>
/// Delegate for event _DMeasGraphEvents.ZoomRectDataChanged
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ZoomRectDataChangedEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.OnDropEnd
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OnDropEndEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.XUnitChanged
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_XUnitChangedEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.RemoveAllCursors
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_RemoveAllCursorsEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatApplyToAll
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatApplyToAllEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatLoad
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatLoadEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatSave
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatSaveEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatSaveAsDefault
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatSaveAsDefaultEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatResetDefault
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatResetDefaultEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.OpenClientWindow
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OpenClientWindowEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FixedMeasurementsDropped
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FixedMeasurementsDroppedEventHandler([MarshalAs(UnmanagedType.BStr)] ref string xml);

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatLoadDefault
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatLoadDefaultEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.PrintAll
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_PrintAllEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatAutoApply
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatAutoApplyEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.SetCalc
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_SetCalcEventHandler(int ca);

/// <summary>
/// Delegate for event _DMeasGraphEvents.HCursorAdd
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_HCursorAddEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.HCursorRemove
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_HCursorRemoveEventHandler(int Cursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.RemoveAllHCursors
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_RemoveAllHCursorsEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.ActiveHCursorChange
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_ActiveHCursorChangeEventHandler(int PrevCursor);

/// <summary>
/// Delegate for event _DMeasGraphEvents.HCursorsDoubleState
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_HCursorsDoubleStateEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.FormatSaveForReporting
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_FormatSaveForReportingEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.CursorLinkEvent
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_CursorLinkEventEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.OnCopyEnhancedMetafiles
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OnCopyEnhancedMetafilesEventHandler();

/// <summary>
/// Delegate for event _DMeasGraphEvents.OnCopyBitmaps
/// </summary>
[ComVisible(false)]
public delegate void _DMeasGraphEvents_OnCopyBitmapsEventHandler();
