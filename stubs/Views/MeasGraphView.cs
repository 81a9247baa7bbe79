// Stand-in for the 2D graph ActiveX control (MEASGRAPHLib, class MeasGraphClass) behind
// AxMEASGRAPHLib.AxMeasGraph. The renderer cannot be had here; this view lists what it is handed:
// ShowMeasurements(name) reads the (database file, id) links that pelsaVio's
// MeasurementLinksSharedMemory publishes in the named memory-mapped file (a 4-byte length, then
// UTF-16 XML: <Measurements><Measurement><DatabaseFilename/><MeasurementId/></Measurement>... or
// <RecorderChannels><RecorderChannel><DatabaseFilename/><Id/>...) and shows each linked row's
// name and id read from that SQLite database. The other members of _DMeasGraph keep or return
// plain values.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using MEASGRAPHLib;

namespace AxMEASGRAPHLib
{
    public partial class AxHost
    {
        private partial object CreateView()
        {
            return new MeasGraphView(this);
        }

        private sealed partial class OleFont : stdole.StdFont
        {
        }
    }

    internal sealed class MeasGraphView : _DMeasGraph
    {
        /// <summary>
        /// The tables whose rows the links name: the root element of the published XML.
        /// </summary>
        private static readonly string[] linkTables = { "Measurements", "RecorderChannels" };

        private readonly Control host;
        private readonly List<string> shown = new List<string>();
        private bool redraw = true;

        public MeasGraphView(Control host)
        {
            this.host = host;
        }

        public uint BackColor { get; set; } = (uint)ColorTranslator.ToOle(SystemColors.Window);
        public uint ForeColor { get; set; } = (uint)ColorTranslator.ToOle(SystemColors.WindowText);

        public bool Redraw
        {
            get { return redraw; }
            set
            {
                redraw = value;
                if (value) host.Invalidate();
            }
        }

        public void ShowMeasurements(string XmlMeasurements)
        {
            shown.Clear();
            using (MemoryMappedFile map = MemoryMappedFile.OpenExisting(XmlMeasurements))
            using (MemoryMappedViewAccessor view = map.CreateViewAccessor())
            {
                byte[] text = new byte[view.ReadInt32(0)];
                view.ReadArray(4, text, 0, text.Length);
                XElement root = XElement.Parse(Encoding.Unicode.GetString(text).Trim('\uFEFF', '\0', '\r', '\n'));
                string table = linkTables.FirstOrDefault(t => t == root.Name.LocalName);
                foreach (XElement link in root.Elements())
                {
                    XElement[] values = link.Elements().ToArray();
                    shown.Add(Describe(table, values[0].Value, values[1].Value));
                }
            }
            if (redraw) host.Invalidate();
        }

        public void CleanMeasurements()
        {
            shown.Clear();
            if (redraw) host.Invalidate();
        }

        public void Refresh()
        {
            host.Invalidate();
        }

        /// <summary>
        /// The linked row's name and id, or why it could not be read.
        /// </summary>
        private static string Describe(string table, string database, string id)
        {
            if (table == null) return id + ": unknown link type";
            try
            {
                using (var connection = new SQLiteConnection("Data Source=" + database + ";Read Only=True;FailIfMissing=True"))
                using (var command = new SQLiteCommand("SELECT _Name FROM " + table + " WHERE _Id = @id", connection))
                {
                    connection.Open();
                    command.Parameters.AddWithValue("@id", id);
                    object name = command.ExecuteScalar();
                    return name == null ? id + ": not in " + database : name + "  [" + id + "]";
                }
            }
            catch (Exception e)
            {
                return id + ": " + e.Message;
            }
        }

        public override string ToString()
        {
            if (shown.Count == 0) return "2D graph: no measurements";
            return "2D graph: " + shown.Count + " measurement(s)" + Environment.NewLine + string.Join(Environment.NewLine, shown);
        }

        public int ReadyState { get; set; }
        public int AlignText { get; set; }
        public object PrimaryAxis { get; set; }
        public object SecondaryAxis { get; set; }
        public object Measurements { get; set; }
        public int ActiveCursor { get; set; }
        public short Appearance { get; set; }
        public object Cursors { get; set; }
        public bool DrawAnnotations { get; set; }
        public bool DropEnabled { get; set; }
        public stdole.StdFont Font { get; set; }
        public int ItemSpacing { get; set; }
        public int LeftOffset { get; set; }
        public object Picture { get; set; }
        public uint ThreeDLightColor { get; set; }
        public uint ThreeDShadowColor { get; set; }
        public object TraceAttribs { get; set; }
        public int hWnd { get; set; }
        public int _hWnd { get; set; }
        public string Title { get; set; }
        public string Identification { get; set; }
        public bool Y2Enabled { get; set; }
        public bool AutoFormatEnabled { get; set; }
        public bool TraceGroupEnable { get; set; }
        public int TraceGroupCount { get; set; }
        public int TraceGroupOffset { get; set; }
        public int TraceGroupIncrement { get; set; }
        public bool ChartBorder { get; set; }
        public bool HysteresisEnabled { get; set; }
        public bool SymbolsEnabled { get; set; }
        public float LegendPosX { get; set; }
        public float LegendPosY { get; set; }
        public int LegendApplyCode { get; set; }
        public object Legend { get; set; }
        public bool LegendClipped { get; set; }
        public bool ShowXLabel { get; set; }
        public object Markers { get; set; }
        public bool SaveData { get; set; }
        public bool UnCompletedFlag { get; set; }
        public bool DrawTraces { get; set; }
        public bool CatchEvents { get; set; }
        public bool Online { get; set; }
        public bool DrawLegendFrame { get; set; }
        public bool RevX { get; set; }
        public bool SRSDiagonals { get; set; }
        public bool Scalar { get; set; }
        public int Calc { get; set; }
        public bool Modified { get; set; }
        public bool DisableRevX { get; set; }
        public bool CopyDataEnabled { get; set; }
        public object HCursors { get; set; }
        public bool ZoomEnabled { get; set; }
        public bool OptimizeEnabled { get; set; }
        public object Label { get; set; }
        public short SpectrumScale { get; set; }
        public int ZoomRect { get; set; }
        public object MeasurementsSOT { get; set; }
        public int ContainerHandle { get; set; }
        public bool EnableContextMenu { get; set; }
        public string DrawingLockingId { get; set; }
        public bool CopyCursorValuesEnabled { get; set; }
        public object FixedMeasurements { get; set; }
        public bool FixedMeasurementsModified { get; set; }
        public bool MeasGraphFormatEnabled { get; set; }
        public bool LoadAllData { get; set; }
        public bool MeasGraphClientMenuEnabled { get; set; }
        public bool ShowYLabel { get; set; }
        public bool Overwrite { get; set; }
        public int FontLegendHeight { get; set; }
        public int TickTimeType { get; set; }
        public bool AutoApply { get; set; }
        public bool SaveLabels { get; set; }
        public bool SaveCursors { get; set; }
        public bool CursorLink { get; set; }
        public bool EscapeMode { get; set; }
        public bool LockState { get; set; }
        public bool LockDropAction { get; set; }
        public bool DrawFixedTracesLegend { get; set; }
        public int XValueDisplayType { get; set; }
        public string XValueUserFormat { get; set; }
        public int XValueDecimalsMode { get; set; }
        public int XValueNumberDecimals { get; set; }
        public int YValueDisplayType { get; set; }
        public string YValueUserFormat { get; set; }
        public int YValueDecimalsMode { get; set; }
        public int YValueNumberDecimals { get; set; }
        public int YValueDbNumberDecimals { get; set; }
        public bool LockAddRemoveCursorAction { get; set; }
        public bool RT60Mode { get; set; }

        public string ToString(int EnumValue) { return string.Empty; }
        public int FromString(string Text) { return default; }
        public void Properties() { }
        public void Copy() { }
        public void Deactivate() { }
        public void Activate() { }
        public void Update() { }
        public bool StateStore(string stateItem) { return false; }
        public bool StateRestore(string stateItem) { return false; }
        public int UnitX(ref string name, ref float factor, ref float offset, ref float dBreference, ref string phaseName, ref float phaseFactor, ref float phaseOffset) { return default; }
        public int UnitY1(ref string name, ref float factor, ref float offset, ref float dBreference, ref string phaseName, ref float phaseFactor, ref float phaseOffset) { return default; }
        public int UnitY2(ref string name, ref float factor, ref float offset, ref float dBreference, ref string phaseName, ref float phaseFactor, ref float phaseOffset) { return default; }
        public int RedrawMethod(int RedrawMethod) { return default; }
        public int PersistencyMethod(int PersistencyMethod) { return default; }
        public int EUdBReference(float dBreference) { return default; }
        public void ReplaceMeasurements(object newValue) { }
        public void ResetCalc() { }
        public bool AddLabel(float x, float y, string Text) { return false; }
        public bool RemoveAllLabels(short type) { return false; }
        public void IndexToDataX(int nTraceNum, float rIndex, ref float rDataX) { }
        public void IndexToDataY(int nTraceNum, float rIndex, ref float rDataYReal, ref float rDataYImag) { }
        public float DataXToIndex(int nTraceNum, float rData, ref int lCurIndex) { return default; }
        public void SaveBitmapFile() { }
        public void SaveJpgFile() { }
        public void SetMeasValues(int nZbIndex, int lNumSamples, int lOffset, ref float pfReal, ref float pfImag, ref float pfXData) { }
        public bool DrawFromShm(string szShmName) { return false; }
        public bool DoDraw() { return false; }
        public void ShowContextPopupMenu(int x, int y) { }
        public bool DrawFromComputation(string ShmId, int shmSize) { return false; }
        public bool DoDrop(object pdispXml, int dropEffect) { return false; }
        public bool DoCutChartArbitraryData(int lTrace, ref object Result) { return false; }
        public void ShowSrsLimits(bool Flag) { }
        public void ShowLegendName() { }
        public void SetCursorValuesCvFromChart(short cv, short action, bool bNewValue) { }
        public void ShowShockCaptureLimits(bool Flag) { }
        public void RefreshUserType(int format) { }
        public void ShockCaptureSelector(bool Flag) { }
        public void RemoveAllLegends() { }
        public void CopyEnhancedMetaFile() { }
        public void ApplyFixedMeasurements(string XmlMeasurements) { }
        public void CopyFixedMeasurements(int Flag, string copyId) { }
        public void AddLabelForXAndYValue(float x, float y, string Text, int color) { }
        public void IsSingleChart(bool Flag) { }
        public void LoadAutoFormatFromRegistry() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public string ToEnhancedMetaFile() { return string.Empty; }
        public void ShowSecondaryAxisArea(bool Flag) { }
        public void UndoCalc() { }
        public void UpdateRecorderLinkFilename(ref string oldFilename, ref string newFilename) { }
        public void SavePNGFile() { }
        public void CopyBitmapFileToClipboard() { }
        public void AboutBox() { }
    }
}
