namespace MEASGRAPHLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The control's properties, as AxMeasGraph reads and writes them; DispIds as the wrapper gives them.
    /// </summary>
    public partial interface _DMeasGraph
    {
        /// <summary>
        /// Only the id and type matter to late-bound callers. Each id and type here must stay equal
        /// to the same member on MeasGraphClass, or calls through this interface and through the
        /// class diverge.
        /// </summary>
        [DispId(-525)]
        int ReadyState { get; }

        /// <summary>
        /// Positive ids 1 to 85 run in declaration order. A new member needs an id that is not used
        /// yet, not a renumbering.
        /// </summary>
        [DispId(1)]
        int AlignText { get; set; }

        /// <summary>
        /// Object-typed members map to VARIANT, so the caller casts after reading.
        /// </summary>
        [DispId(2)]
        System.Object PrimaryAxis { get; set; }

        [DispId(3)]
        System.Object SecondaryAxis { get; set; }

        [DispId(4)]
        System.Object Measurements { get; set; }

        [DispId(5)]
        int ActiveCursor { get; set; }

        [DispId(-520)]
        short Appearance { get; set; }

        [DispId(6)]
        System.Object Cursors { get; set; }

        [DispId(7)]
        bool DrawAnnotations { get; set; }

        [DispId(8)]
        bool DropEnabled { get; set; }

        [DispId(-512)]
        stdole.StdFont Font { get; set; }

        [DispId(-501)]
        uint BackColor { get; set; }

        [DispId(-513)]
        uint ForeColor { get; set; }

        [DispId(9)]
        int ItemSpacing { get; set; }

        [DispId(10)]
        int LeftOffset { get; set; }

        [DispId(11)]
        System.Object Picture { get; set; }

        [DispId(12)]
        bool Redraw { get; set; }

        [DispId(13)]
        uint ThreeDLightColor { get; set; }

        [DispId(14)]
        uint ThreeDShadowColor { get; set; }

        [DispId(15)]
        System.Object TraceAttribs { get; set; }

        /// <summary>
        /// The negative ids (-501, -512, -513, -515, -520, -525) are the OLE stock property ids.
        /// They carry fixed meanings for containers and must not be moved to custom ids.
        /// </summary>
        [DispId(-515)]
        int hWnd { get; set; }

        /// <summary>
        /// Id 0 marks the default member.
        /// </summary>
        [DispId(0)]
        int _hWnd { get; set; }

        [DispId(16)]
        System.String Title { get; set; }

        [DispId(17)]
        System.String Identification { get; set; }

        [DispId(18)]
        bool Y2Enabled { get; set; }

        [DispId(19)]
        bool AutoFormatEnabled { get; set; }

        [DispId(20)]
        bool TraceGroupEnable { get; set; }

        [DispId(21)]
        int TraceGroupCount { get; set; }

        [DispId(22)]
        int TraceGroupOffset { get; set; }

        [DispId(23)]
        int TraceGroupIncrement { get; set; }

        [DispId(24)]
        bool ChartBorder { get; set; }

        [DispId(25)]
        bool HysteresisEnabled { get; set; }

        [DispId(26)]
        bool SymbolsEnabled { get; set; }

        [DispId(27)]
        float LegendPosX { get; set; }

        [DispId(28)]
        float LegendPosY { get; set; }

        [DispId(29)]
        int LegendApplyCode { get; set; }

        [DispId(30)]
        System.Object Legend { get; set; }

        [DispId(31)]
        bool LegendClipped { get; set; }

        [DispId(32)]
        bool ShowXLabel { get; set; }

        [DispId(33)]
        System.Object Markers { get; set; }

        [DispId(34)]
        bool SaveData { get; set; }

        [DispId(35)]
        bool UnCompletedFlag { get; set; }

        [DispId(36)]
        bool DrawTraces { get; set; }

        [DispId(37)]
        bool CatchEvents { get; set; }

        [DispId(38)]
        bool Online { get; set; }

        [DispId(39)]
        bool DrawLegendFrame { get; set; }

        [DispId(40)]
        bool RevX { get; set; }

        [DispId(41)]
        bool SRSDiagonals { get; set; }

        [DispId(42)]
        bool Scalar { get; set; }

        [DispId(43)]
        int Calc { get; set; }

        [DispId(44)]
        bool Modified { get; set; }

        [DispId(45)]
        bool DisableRevX { get; set; }

        [DispId(46)]
        bool CopyDataEnabled { get; set; }

        [DispId(47)]
        System.Object HCursors { get; set; }

        [DispId(48)]
        bool ZoomEnabled { get; set; }

        [DispId(49)]
        bool OptimizeEnabled { get; set; }

        [DispId(50)]
        System.Object Label { get; set; }

        [DispId(51)]
        short SpectrumScale { get; set; }

        [DispId(52)]
        int ZoomRect { get; set; }

        [DispId(53)]
        System.Object MeasurementsSOT { get; set; }

        [DispId(54)]
        int ContainerHandle { get; set; }

        [DispId(55)]
        bool EnableContextMenu { get; set; }

        [DispId(56)]
        System.String DrawingLockingId { get; set; }

        [DispId(57)]
        bool CopyCursorValuesEnabled { get; set; }

        [DispId(58)]
        System.Object FixedMeasurements { get; set; }

        [DispId(59)]
        bool FixedMeasurementsModified { get; set; }

        [DispId(60)]
        bool MeasGraphFormatEnabled { get; set; }

        [DispId(61)]
        bool LoadAllData { get; set; }

        [DispId(62)]
        bool MeasGraphClientMenuEnabled { get; set; }

        [DispId(63)]
        bool ShowYLabel { get; set; }

        [DispId(64)]
        bool Overwrite { get; set; }

        [DispId(65)]
        int FontLegendHeight { get; set; }

        [DispId(66)]
        int TickTimeType { get; set; }

        [DispId(67)]
        bool AutoApply { get; set; }

        [DispId(68)]
        bool SaveLabels { get; set; }

        [DispId(69)]
        bool SaveCursors { get; set; }

        [DispId(70)]
        bool CursorLink { get; set; }

        [DispId(71)]
        bool EscapeMode { get; set; }

        [DispId(72)]
        bool LockState { get; set; }

        [DispId(73)]
        bool LockDropAction { get; set; }

        [DispId(74)]
        bool DrawFixedTracesLegend { get; set; }

        [DispId(75)]
        int XValueDisplayType { get; set; }

        [DispId(76)]
        System.String XValueUserFormat { get; set; }

        [DispId(77)]
        int XValueDecimalsMode { get; set; }

        [DispId(78)]
        int XValueNumberDecimals { get; set; }

        [DispId(79)]
        int YValueDisplayType { get; set; }

        [DispId(80)]
        System.String YValueUserFormat { get; set; }

        [DispId(81)]
        int YValueDecimalsMode { get; set; }

        [DispId(82)]
        int YValueNumberDecimals { get; set; }

        [DispId(83)]
        int YValueDbNumberDecimals { get; set; }

        [DispId(84)]
        bool LockAddRemoveCursorAction { get; set; }

        [DispId(85)]
        bool RT60Mode { get; set; }
    }
}
