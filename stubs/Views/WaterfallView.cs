// Stand-in for the 3D waterfall ActiveX control (LanleMex, interface IWaterfallCtrl) behind
// AxLanleMex.AxWaterfallCtrl. The renderer cannot be had here; this view keeps and shows the state
// it is given: title, trace type, the selected Y axis type, the measurements object and the rows
// added, emptied by CleanMeasurements and RemoveAllRows and repainted by ReDraw. The other members
// of IWaterfallCtrl keep or return plain values.
using System;
using System.Drawing;
using System.Windows.Forms;
using LanleMex;

namespace AxLanleMex
{
    public partial class AxHost
    {
        private partial object CreateView()
        {
            return new WaterfallView(this);
        }

        private sealed partial class OleFont : stdole.IFontDisp
        {
        }
    }

    internal sealed class WaterfallView : IWaterfallCtrl
    {
        private readonly Control host;
        private short axisYTypeSelection;
        private int rows;

        public WaterfallView(Control host)
        {
            this.host = host;
        }

        public uint BackColor { get; set; } = (uint)ColorTranslator.ToOle(SystemColors.Window);
        public uint ForeColor { get; set; } = (uint)ColorTranslator.ToOle(SystemColors.WindowText);
        public bool Enabled { get; set; } = true;
        public string Text { get; set; } = string.Empty;
        public short wfTraceType { get; set; }
        public string Title { get; set; } = string.Empty;
        public object Measurements { get; set; }

        public short get_AxisYTypesEnumSelection(int bNotifyContainer)
        {
            return axisYTypeSelection;
        }

        public void set_AxisYTypesEnumSelection(int bNotifyContainer, short pVal)
        {
            axisYTypeSelection = pVal;
        }

        public void SetMeasurements(object newValue)
        {
            Measurements = newValue;
        }

        public void CleanMeasurements()
        {
            Measurements = null;
        }

        public void wfAddRow(ref float pX, ref float pY, int nCount, float z)
        {
            rows++;
        }

        public void RemoveAllRows()
        {
            rows = 0;
        }

        public void ReDraw()
        {
            host.Invalidate();
        }

        public override string ToString()
        {
            return "Waterfall " + Title + Environment.NewLine
                + "Trace type " + wfTraceType + ", Y axis type " + axisYTypeSelection + Environment.NewLine
                + "Measurements: " + (Measurements ?? "none") + ", " + rows + " rows";
        }

        public bool AutoSize { get; set; }
        public int BackStyle { get; set; }
        public uint BorderColor { get; set; }
        public int BorderStyle { get; set; }
        public int BorderWidth { get; set; }
        public int DrawMode { get; set; }
        public int DrawStyle { get; set; }
        public int DrawWidth { get; set; }
        public uint FillColor { get; set; }
        public int FillStyle { get; set; }
        public bool TabStop { get; set; }
        public string Caption { get; set; }
        public bool BorderVisible { get; set; }
        public short Appearance { get; set; }
        public int MousePointer { get; set; }
        public bool Valid { get; set; }
        public short TraceColorScheme { get; set; }
        public int HiddenLines { get; set; }
        public float AngleX { get; set; }
        public float AngleY { get; set; }
        public float AngleZ { get; set; }
        public float wfAzimuth { get; set; }
        public float wfDeclination { get; set; }
        public float wfDistance { get; set; }
        public float wfPerspective { get; set; }
        public stdole.IFontDisp wfTitleFont { get; set; }
        public stdole.IFontDisp wfCursorFont { get; set; }
        public short wfCursorLineStyle { get; set; }
        public float wfCursorWeight { get; set; }
        public short wfCursorLinesQuantity { get; set; }
        public short wfTraceLineStyle { get; set; }
        public float wfTraceLineWeight { get; set; }
        public uint wfBkgColor { get; set; }
        public int wfBkgHasBorder { get; set; }
        public uint wfTraceLineColor { get; set; }
        public int wfTraceHiddenLines { get; set; }
        public int wfShowReadout { get; set; }
        public int wfShowCursor { get; set; }
        public int wfShowIndicator { get; set; }
        public int wfShowValWithCursor { get; set; }
        public float wfLighting { get; set; }
        public uint wfGraphBkgColor { get; set; }
        public int wfHasYLegend { get; set; }
        public int wfAxisXOmitVal { get; set; }
        public int wfAxisXHasOmit { get; set; }
        public int wfHasZoomCtrls { get; set; }
        public int wfHasTitle { get; set; }
        public int wfHasLegend { get; set; }
        public float wfSkewX { get; set; }
        public float wfSkewY { get; set; }
        public float wfSkewZ { get; set; }
        public int wfHasSkew { get; set; }
        public int wfTraceTransparency { get; set; }
        public float ViewDeclination { get; set; }
        public float ViewAzimuth { get; set; }
        public float ViewDistance { get; set; }
        public short Rows { get; set; }
        public short RowsLimit { get; set; }
        public short RowSize { get; set; }
        public int wfHarmonicCursor { get; set; }
        public int wfOrderCursor { get; set; }
        public int wfCursorBound { get; set; }
        public int wfCursorEnabled { get; set; }
        public int wfCursorProjectionOn { get; set; }
        public uint TitleColor { get; set; }
        public uint wfCursorFontColor { get; set; }
        public uint wfPlotDigitsColor { get; set; }
        public short wfColorPlotMode { get; set; }
        public float XStart { get; set; }
        public float XStep { get; set; }
        public int wfControlUIActive { get; set; }
        public float wfCursorSnapVal { get; set; }
        public float wfCursorLockVal { get; set; }
        public short wfCursorStatus { get; set; }
        public float XFactor { get; set; }
        public float XOffset { get; set; }
        public short wfCursorViewType { get; set; }
        public short wfRpmSource { get; set; }
        public float wfOrderGridStart { get; set; }
        public short wfOrderGridCount { get; set; }
        public uint wfCursorEnabledColor { get; set; }
        public uint wfCursorDisabledColor { get; set; }
        public uint wfCursorStandardColor { get; set; }
        public LanleMex.IWaterfall API { get; set; }
        public string LegendAvailable { get; set; }
        public string LegendSelected { get; set; }
        public string Legend { get; set; }
        public stdole.IFontDisp wfLegendFont { get; set; }
        public uint LegendColor { get; set; }
        public int wfShadedBarContourOn { get; set; }
        public int HasTwoDatasets { get; set; }
        public int SaveData { get; set; }
        public int hWnd { get; set; }
        public int wfCopyDataEnabled { get; set; }
        public int wfPreserveAspectRatio { get; set; }
        public int wfRedrawOnDblClk { get; set; }
        public short wfNumTraces { get; set; }
        public int wfMeasurementsCount { get; set; }
        public string WorkspaceId { get; set; }
        public string WorkspaceName { get; set; }
        public string VirtualDatabaseName { get; set; }
        public int wfFunctionType { get; set; }

        public void wfRemoveFirstTrace() { }
        public void SetWfCursorColors(uint activeColor, uint standardColor, uint DisabledColor) { }
        public float get_wfGridLinesWeight(short AxisNumber) { return default; }
        public void set_wfGridLinesWeight(short AxisNumber, float pVal) { }
        public float get_wfTicksWeight(short AxisNumber) { return default; }
        public void set_wfTicksWeight(short AxisNumber, float pVal) { }
        public uint get_wfGridLinesColor(short AxisNumber) { return default; }
        public void set_wfGridLinesColor(short AxisNumber, uint pVal) { }
        public uint get_wfTicksColor(short AxisNumber) { return default; }
        public void set_wfTicksColor(short AxisNumber, uint pVal) { }
        public int get_wfGridsMajorStyle(short AxisNumber) { return default; }
        public void set_wfGridsMajorStyle(short AxisNumber, int pVal) { }
        public int get_wfGridsMinorStyle(short AxisNumber) { return default; }
        public void set_wfGridsMinorStyle(short AxisNumber, int pVal) { }
        public void SetUnitLabels(string xLabel, string yLabel, string zLabel) { }
        public void KeyDown(int vKey, int nRepeat) { }
        public void KeyUp(int vKey, int nRepeat) { }
        public uint get_wfGridMinorLinesColor(short AxisNumber) { return default; }
        public void set_wfGridMinorLinesColor(short AxisNumber, uint pVal) { }
        public float get_wfGridMinorLinesWeight(short AxisNumber) { return default; }
        public void set_wfGridMinorLinesWeight(short AxisNumber, float pVal) { }
        public int get_wfGridMinorVisible(short AxisNumber) { return default; }
        public void set_wfGridMinorVisible(short AxisNumber, int pVal) { }
        public uint get_wfTicksMinorColor(short AxisNumber) { return default; }
        public void set_wfTicksMinorColor(short AxisNumber, uint pVal) { }
        public float get_wfTicksMinorWeight(short AxisNumber) { return default; }
        public void set_wfTicksMinorWeight(short AxisNumber, float pVal) { }
        public short get_wfAxesScale(short AxisNumber) { return default; }
        public void set_wfAxesScale(short AxisNumber, short pVal) { }
        public short get_wfAxesType(short AxisNumber) { return default; }
        public void set_wfAxesType(short AxisNumber, short pVal) { }
        public float get_wfAxesStartVal(short AxisNumber) { return default; }
        public void set_wfAxesStartVal(short AxisNumber, float pVal) { }
        public float get_wfAxesEndVal(short AxisNumber) { return default; }
        public void set_wfAxesEndVal(short AxisNumber, float pVal) { }
        public short get_wfAxesStartScalingType(short AxisNumber) { return default; }
        public void set_wfAxesStartScalingType(short AxisNumber, short pVal) { }
        public short get_wfAxesEndScalingType(short AxisNumber) { return default; }
        public void set_wfAxesEndScalingType(short AxisNumber, short pVal) { }
        public float get_wfAxesCustomIntervalValue(short AxisNumber) { return default; }
        public void set_wfAxesCustomIntervalValue(short AxisNumber, float pVal) { }
        public int get_wfAxesCustomInterval(short AxisNumber) { return default; }
        public void set_wfAxesCustomInterval(short AxisNumber, int pVal) { }
        public int get_wfAxesMajorTicks(short AxisNumber) { return default; }
        public void set_wfAxesMajorTicks(short AxisNumber, int pVal) { }
        public int get_wfAxesMinorTicks(short AxisNumber) { return default; }
        public void set_wfAxesMinorTicks(short AxisNumber, int pVal) { }
        public int get_wfAxesIntermediateVal(short AxisNumber) { return default; }
        public void set_wfAxesIntermediateVal(short AxisNumber, int pVal) { }
        public int get_wfAxesEdgeVal(short AxisNumber) { return default; }
        public void set_wfAxesEdgeVal(short AxisNumber, int pVal) { }
        public void ReDrawOpenGL() { }
        public void InvalidatePlot() { }
        public float get_Angle(string Axis) { return default; }
        public void set_Angle(string Axis, float pVal) { }
        public string get_wfAxesLabel(short AxisNumber) { return string.Empty; }
        public void set_wfAxesLabel(short AxisNumber, string pVal) { }
        public void wfAddRow2(ref float pX1, ref float pY1, int nCount1, ref float pX2, ref float pY2, int nCount2, float z) { }
        public void wfResetPropAxes() { }
        public void wfResetPropChart() { }
        public void wfResetPropCursor() { }
        public void wfResetPropGrid() { }
        public void wfResetPropLegend() { }
        public void wfResetPropPlotArea() { }
        public void wfResetPropTraces() { }
        public void wfAddRowRPM(ref float pX, ref float pY, int nCount, float z, float RPM) { }
        public void wfAddRowRPM2(ref float pX1, ref float pY1, int nCount1, ref float pX2, ref float pY2, int nCount2, float z, float RPM) { }
        public void SetAxisXTypesEnum(ref string pEnum, short nCount, short Selection) { }
        public void SetAxisYTypesEnum(ref string pEnum, short nCount, short Selection) { }
        public void SetAxisZTypesEnum(ref string pEnum, short nCount, short Selection) { }
        public void wfSelectAxisFormat(short AxisNumber, short FormatIndex, int bFromCustomList) { }
        public short get_AxisXTypesEnumSelection(int bNotifyContainer) { return default; }
        public void set_AxisXTypesEnumSelection(int bNotifyContainer, short pVal) { }
        public short get_AxisZTypesEnumSelection(int bNotifyContainer) { return default; }
        public void set_AxisZTypesEnumSelection(int bNotifyContainer, short pVal) { }
        public void wfFireEvent(ref int pInfo) { }
        public int get_wfAxesSecondary(short AxisNumber) { return default; }
        public void set_wfAxesSecondary(short AxisNumber, int pVal) { }
        public string get_wfAxesValuesFormat(short AxisNumber) { return string.Empty; }
        public void set_wfAxesValuesFormat(short AxisNumber, string pVal) { }
        public short get_wfAxesValuesPrecision(short AxisNumber) { return default; }
        public void set_wfAxesValuesPrecision(short AxisNumber, short pVal) { }
        public short get_wfAxesPrecisionType(short AxisNumber) { return default; }
        public void set_wfAxesPrecisionType(short AxisNumber, short pVal) { }
        public void wfAddRowX(float XStart, float XStep) { }
        public short get_AxisYScalingsEnumSelection(int bNotifyContainer) { return default; }
        public void set_AxisYScalingsEnumSelection(int bNotifyContainer, short pVal) { }
        public short get_wfAxesScaling(short AxisNumber) { return default; }
        public void set_wfAxesScaling(short AxisNumber, short pVal) { }
        public void CopyBitmapFile() { }
        public void CopyJpgFile() { }
        public void Optimize() { }
        public void InitViewerAPI() { }
        public string get_MeasurementId(int pos) { return string.Empty; }
        public void set_MeasurementId(int pos, string pVal) { }
        public bool DrawFromComputationAPI(string szFunctionType, int lResponse, int lReference, string ShmName, bool AppendMeasurements) { return false; }
        public void ReDrawZoomCtrls() { }
        public void ShowPoint(float fX, float fZ, int bCursor) { }
        public void GetWfCursorColors(ref uint activeColor, ref uint standardColor, ref uint DisabledColor) { }
        public void OptimizeAxis(LanleMex.wfAxes axe) { }
        public int get_wfGridVisible(short AxisNumber) { return default; }
        public void set_wfGridVisible(short AxisNumber, int pVal) { }
        public void wfGetAxisXFormatList(ref LanleMex._RemotableHandle hListWnd) { }
        public void wfGetAxisYFormatList(ref LanleMex._RemotableHandle hListWnd) { }
        public void wfGetAxisZFormatList(ref LanleMex._RemotableHandle hListWnd) { }
    }
}
