/*
 * Declares how managed code reads and writes the waterfall control's settings, each member bound
 * to a dispatch id so that a late-bound call reaches the control's matching member. The negative
 * ids from -500 to -525 are the standard OLE stock-property ids, and the positive ones are the
 * control's own. Colors travel as uint, fonts as stdole.IFontDisp, and many on/off settings as int
 * rather than bool. Grid visibility, which needs an axis number, becomes a get_/set_ method pair,
 * and the three format-list methods take a window handle by reference.
 */
namespace LanleMex
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The control's properties and the methods AxWaterfallCtrl calls that were not declared; DispIds
    /// of the properties as the wrapper gives them.
    /// </summary>
    public partial interface IWaterfallCtrl
    {
        /// <summary>
        /// AutoSize through BorderWidth hold the stock ids -500 to -505 in order, so the control
        /// answers them as its standard properties.
        /// </summary>
        [DispId(-500)]
        bool AutoSize { get; set; }

        /// <summary>
        /// Colors are unsigned 32-bit values, so a .NET Color must be converted first:
        /// ColorTranslator.ToOle(Color.Red) returns the int 255, which is then cast to uint.
        /// </summary>
        [DispId(-501)]
        uint BackColor { get; set; }

        [DispId(-502)]
        int BackStyle { get; set; }

        [DispId(-503)]
        uint BorderColor { get; set; }

        [DispId(-504)]
        int BorderStyle { get; set; }

        [DispId(-505)]
        int BorderWidth { get; set; }

        [DispId(-507)]
        int DrawMode { get; set; }

        [DispId(-508)]
        int DrawStyle { get; set; }

        [DispId(-509)]
        int DrawWidth { get; set; }

        [DispId(-510)]
        uint FillColor { get; set; }

        [DispId(-511)]
        int FillStyle { get; set; }

        [DispId(-513)]
        uint ForeColor { get; set; }

        /// <summary>
        /// Enabled and TabStop use stock -514 and -516; the window handle is not at stock -515 here
        /// but at hWnd further down.
        /// </summary>
        [DispId(-514)]
        bool Enabled { get; set; }

        [DispId(-516)]
        bool TabStop { get; set; }

        /// <summary>
        /// Strings are marshaled as BSTRs in dispatch calls, and a null string passes as a null
        /// BSTR.
        /// </summary>
        [DispId(-517)]
        string Text { get; set; }

        [DispId(-518)]
        string Caption { get; set; }

        [DispId(-519)]
        bool BorderVisible { get; set; }

        /// <summary>
        /// Appearance is a short (VT_I2), unlike the int style properties above, so an int argument
        /// needs a cast.
        /// </summary>
        [DispId(-520)]
        short Appearance { get; set; }

        [DispId(-521)]
        int MousePointer { get; set; }

        /// <summary>
        /// Valid at -524 is the last stock id; after it the control's own ids start at 6 and have
        /// gaps, for example 19 is not used.
        /// </summary>
        [DispId(-524)]
        bool Valid { get; set; }

        [DispId(6)]
        short TraceColorScheme { get; set; }

        [DispId(7)]
        int HiddenLines { get; set; }

        /// <summary>
        /// AngleX to AngleZ are single-precision, so a double value needs an explicit cast or an f
        /// suffix.
        /// </summary>
        [DispId(8)]
        float AngleX { get; set; }

        [DispId(9)]
        float AngleY { get; set; }

        [DispId(10)]
        float AngleZ { get; set; }

        /// <summary>
        /// The ids 11 to 13 and the View properties at 100 to 102 are separate members, each
        /// reached only by its own id.
        /// </summary>
        [DispId(11)]
        float wfAzimuth { get; set; }

        [DispId(12)]
        float wfDeclination { get; set; }

        [DispId(13)]
        float wfDistance { get; set; }

        [DispId(14)]
        float wfPerspective { get; set; }

        /// <summary>
        /// Font properties take the dispatch form of an OLE font, so a System.Drawing.Font has to
        /// be wrapped as an IFontDisp before it can be assigned.
        /// </summary>
        [DispId(15)]
        stdole.IFontDisp wfTitleFont { get; set; }

        [DispId(16)]
        stdole.IFontDisp wfCursorFont { get; set; }

        [DispId(17)]
        short wfCursorLineStyle { get; set; }

        [DispId(18)]
        float wfCursorWeight { get; set; }

        [DispId(20)]
        short wfCursorLinesQuantity { get; set; }

        [DispId(21)]
        short wfTraceType { get; set; }

        [DispId(22)]
        short wfTraceLineStyle { get; set; }

        [DispId(23)]
        float wfTraceLineWeight { get; set; }

        [DispId(34)]
        string Title { get; set; }

        [DispId(35)]
        uint wfBkgColor { get; set; }

        /// <summary>
        /// Flags such as this one are int, not bool; the declaration does not restrict which
        /// integers the control accepts.
        /// </summary>
        [DispId(36)]
        int wfBkgHasBorder { get; set; }

        [DispId(37)]
        uint wfTraceLineColor { get; set; }

        [DispId(38)]
        int wfTraceHiddenLines { get; set; }

        [DispId(39)]
        int wfShowReadout { get; set; }

        [DispId(40)]
        int wfShowCursor { get; set; }

        [DispId(41)]
        int wfShowIndicator { get; set; }

        [DispId(42)]
        int wfShowValWithCursor { get; set; }

        [DispId(46)]
        float wfLighting { get; set; }

        [DispId(62)]
        uint wfGraphBkgColor { get; set; }

        [DispId(67)]
        int wfHasYLegend { get; set; }

        [DispId(68)]
        int wfAxisXOmitVal { get; set; }

        [DispId(71)]
        int wfAxisXHasOmit { get; set; }

        [DispId(72)]
        int wfHasZoomCtrls { get; set; }

        [DispId(74)]
        int wfHasTitle { get; set; }

        [DispId(75)]
        int wfHasLegend { get; set; }

        [DispId(76)]
        float wfSkewX { get; set; }

        [DispId(77)]
        float wfSkewY { get; set; }

        [DispId(78)]
        float wfSkewZ { get; set; }

        [DispId(79)]
        int wfHasSkew { get; set; }

        [DispId(89)]
        int wfTraceTransparency { get; set; }

        [DispId(100)]
        float ViewDeclination { get; set; }

        [DispId(101)]
        float ViewAzimuth { get; set; }

        [DispId(102)]
        float ViewDistance { get; set; }

        [DispId(103)]
        short Rows { get; set; }

        [DispId(104)]
        short RowsLimit { get; set; }

        [DispId(105)]
        short RowSize { get; set; }

        [DispId(109)]
        int wfHarmonicCursor { get; set; }

        [DispId(110)]
        int wfOrderCursor { get; set; }

        [DispId(111)]
        int wfCursorBound { get; set; }

        [DispId(112)]
        int wfCursorEnabled { get; set; }

        [DispId(113)]
        int wfCursorProjectionOn { get; set; }

        [DispId(122)]
        uint TitleColor { get; set; }

        [DispId(123)]
        uint wfCursorFontColor { get; set; }

        [DispId(124)]
        uint wfPlotDigitsColor { get; set; }

        [DispId(125)]
        short wfColorPlotMode { get; set; }

        [DispId(126)]
        float XStart { get; set; }

        [DispId(127)]
        float XStep { get; set; }

        [DispId(128)]
        int wfControlUIActive { get; set; }

        [DispId(129)]
        float wfCursorSnapVal { get; set; }

        [DispId(130)]
        float wfCursorLockVal { get; set; }

        [DispId(131)]
        short wfCursorStatus { get; set; }

        [DispId(132)]
        float XFactor { get; set; }

        [DispId(133)]
        float XOffset { get; set; }

        [DispId(135)]
        short wfCursorViewType { get; set; }

        [DispId(139)]
        short wfRpmSource { get; set; }

        [DispId(140)]
        float wfOrderGridStart { get; set; }

        [DispId(141)]
        short wfOrderGridCount { get; set; }

        [DispId(142)]
        uint wfCursorEnabledColor { get; set; }

        [DispId(143)]
        uint wfCursorDisabledColor { get; set; }

        [DispId(144)]
        uint wfCursorStandardColor { get; set; }

        /// <summary>
        /// Read-only; it returns the same IWaterfall interface that the Waterfall coclass interface
        /// extends.
        /// </summary>
        [DispId(145)]
        LanleMex.IWaterfall API { get; }

        [DispId(146)]
        string LegendAvailable { get; set; }

        [DispId(147)]
        string LegendSelected { get; set; }

        [DispId(148)]
        string Legend { get; set; }

        [DispId(149)]
        stdole.IFontDisp wfLegendFont { get; set; }

        [DispId(150)]
        uint LegendColor { get; set; }

        [DispId(151)]
        int wfShadedBarContourOn { get; set; }

        /// <summary>
        /// HasTwoDatasets and hWnd have no setter, so assigning either one does not compile.
        /// </summary>
        [DispId(152)]
        int HasTwoDatasets { get; }

        [DispId(154)]
        int SaveData { get; set; }

        /// <summary>
        /// Bound to the control's own id 155 rather than stock -515, so only a call through 155
        /// reaches it.
        /// </summary>
        [DispId(155)]
        int hWnd { get; }

        [DispId(158)]
        int wfCopyDataEnabled { get; set; }

        [DispId(159)]
        int wfPreserveAspectRatio { get; set; }

        [DispId(163)]
        int wfRedrawOnDblClk { get; set; }

        [DispId(168)]
        short wfNumTraces { get; set; }

        [DispId(169)]
        int wfMeasurementsCount { get; set; }

        [DispId(170)]
        string WorkspaceId { get; set; }

        [DispId(171)]
        string WorkspaceName { get; set; }

        [DispId(172)]
        string VirtualDatabaseName { get; set; }

        [DispId(173)]
        int wfFunctionType { get; set; }

        /// <summary>
        /// Typed object, so the caller casts the result, and a cast to an interface the object
        /// lacks throws InvalidCastException.
        /// </summary>
        [DispId(175)]
        object Measurements { get; set; }

        /// <summary>
        /// wfAxes names no values, so a caller passes a cast integer such as (wfAxes)1.
        /// </summary>
        void OptimizeAxis(wfAxes axe);

        /// <summary>
        /// C# interfaces cannot declare a parameterized property other than an indexer, so the axis
        /// number travels as an argument.
        /// </summary>
        int get_wfGridVisible([In] short AxisNumber);

        /// <summary>
        /// The new value comes after the axis number, as pVal.
        /// </summary>
        void set_wfGridVisible([In] short AxisNumber, [In] int pVal);

        /// <summary>
        /// Passed by ref, so the struct is marshaled as a pointer, and the caller fills fContext
        /// and u before the call.
        /// </summary>
        void wfGetAxisXFormatList(ref _RemotableHandle hListWnd);

        void wfGetAxisYFormatList(ref _RemotableHandle hListWnd);

        void wfGetAxisZFormatList(ref _RemotableHandle hListWnd);
    }
}
