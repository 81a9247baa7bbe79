/*
 * Exposes the graph control's settings as properties of the managed class that stands for it. Each
 * property is extern with InternalCall accessors and no managed body, so the runtime forwards
 * every get and set to the COM object, matched by the property's DispId. Stock ids for ready
 * state, appearance, font, colors and window handle sit among the control's own ids. Those own ids
 * run from 1 to 85 with none skipped, and DispId 0 makes _hWnd the default member. Object-typed
 * properties hand back COM objects that callers cast to the interface they need.
 */
namespace MEASGRAPHLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The _DMeasGraph properties, bound by DispId like the methods.
    /// </summary>
    public partial class MeasGraphClass
    {
        /// <summary>
        /// Stock -525 with only a getter, so the ready state can be read but assigning it does not
        /// compile.
        /// </summary>
        [DispId(-525)]
        public virtual extern int ReadyState { [MethodImpl(MethodImplOptions.InternalCall)] get; }

        /// <summary>
        /// Id 1 is the first of the control's own ids; ids 1 to 5 come before the stock Appearance.
        /// </summary>
        [DispId(1)]
        public virtual extern int AlignText { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The axes are typed object, so a caller casts the result, and a cast to an interface the
        /// object does not implement throws InvalidCastException.
        /// </summary>
        [DispId(2)]
        public virtual extern System.Object PrimaryAxis { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(3)]
        public virtual extern System.Object SecondaryAxis { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Same name as the waterfall's Measurements but a different control and id, so a value
        /// meant for one is not set on the other.
        /// </summary>
        [DispId(4)]
        public virtual extern System.Object Measurements { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// ActiveCursor is an int at id 5, while the Cursors object sits at id 6; each is read and
        /// written through its own id.
        /// </summary>
        [DispId(5)]
        public virtual extern int ActiveCursor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Stock -520, the same id and short type as the waterfall's Appearance.
        /// </summary>
        [DispId(-520)]
        public virtual extern short Appearance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(6)]
        public virtual extern System.Object Cursors { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// bool properties cross the dispatch call as VARIANT_BOOL, -1 for true and 0 for false,
        /// and C# sees them as true and false.
        /// </summary>
        [DispId(7)]
        public virtual extern bool DrawAnnotations { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(8)]
        public virtual extern bool DropEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Stock -512 typed as the stdole.StdFont class rather than IFontDisp as in the waterfall,
        /// so the value assigned must be a StdFont instance.
        /// </summary>
        [DispId(-512)]
        public virtual extern stdole.StdFont Font { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Colors are uint: ColorTranslator.ToOle(Color.Red) gives 255, which is cast to uint
        /// before it is assigned.
        /// </summary>
        [DispId(-501)]
        public virtual extern uint BackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(-513)]
        public virtual extern uint ForeColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// ItemSpacing and LeftOffset are plain ints; this declaration fixes no unit or range for
        /// them.
        /// </summary>
        [DispId(9)]
        public virtual extern int ItemSpacing { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(10)]
        public virtual extern int LeftOffset { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Picture is typed object, like the other object-valued settings, and needs a cast after
        /// it is read.
        /// </summary>
        [DispId(11)]
        public virtual extern System.Object Picture { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Redraw is an ordinary bool setting; like all of them, it takes effect only through the
        /// COM object's own setter.
        /// </summary>
        [DispId(12)]
        public virtual extern bool Redraw { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Both 3D colors use the same uint color form as BackColor and ForeColor.
        /// </summary>
        [DispId(13)]
        public virtual extern uint ThreeDLightColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(14)]
        public virtual extern uint ThreeDShadowColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// TraceAttribs is object-typed and is cast by the caller like PrimaryAxis.
        /// </summary>
        [DispId(15)]
        public virtual extern System.Object TraceAttribs { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Stock -515, but unlike the waterfall's hWnd it also declares a setter.
        /// </summary>
        [DispId(-515)]
        public virtual extern int hWnd { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// DispId 0 is DISPID_VALUE, so a late-bound caller that reads the object's value without
        /// naming a member gets this property; C# reaches it only by name.
        /// </summary>
        [DispId(0)]
        public virtual extern int _hWnd { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Title and Identification are strings marshaled as BSTRs, and null passes as a null BSTR.
        /// </summary>
        [DispId(16)]
        public virtual extern System.String Title { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(17)]
        public virtual extern System.String Identification { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Y2Enabled, AutoFormatEnabled and the other bools here each have their own id and are set
        /// independently.
        /// </summary>
        [DispId(18)]
        public virtual extern bool Y2Enabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(19)]
        public virtual extern bool AutoFormatEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The four TraceGroup members take consecutive ids 20 to 23 and are separate calls, so
        /// setting one does not set the others through this class.
        /// </summary>
        [DispId(20)]
        public virtual extern bool TraceGroupEnable { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(21)]
        public virtual extern int TraceGroupCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(22)]
        public virtual extern int TraceGroupOffset { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(23)]
        public virtual extern int TraceGroupIncrement { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(24)]
        public virtual extern bool ChartBorder { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(25)]
        public virtual extern bool HysteresisEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(26)]
        public virtual extern bool SymbolsEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// LegendPosX and LegendPosY are single-precision, so a double needs an explicit cast.
        /// </summary>
        [DispId(27)]
        public virtual extern float LegendPosX { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(28)]
        public virtual extern float LegendPosY { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// LegendApplyCode is an int whose accepted values are not named here.
        /// </summary>
        [DispId(29)]
        public virtual extern int LegendApplyCode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(30)]
        public virtual extern System.Object Legend { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(31)]
        public virtual extern bool LegendClipped { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(32)]
        public virtual extern bool ShowXLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(33)]
        public virtual extern System.Object Markers { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(34)]
        public virtual extern bool SaveData { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// UnCompletedFlag, DrawTraces and CatchEvents are plain bools at ids 35 to 37.
        /// </summary>
        [DispId(35)]
        public virtual extern bool UnCompletedFlag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(36)]
        public virtual extern bool DrawTraces { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(37)]
        public virtual extern bool CatchEvents { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(38)]
        public virtual extern bool Online { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(39)]
        public virtual extern bool DrawLegendFrame { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(40)]
        public virtual extern bool RevX { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(41)]
        public virtual extern bool SRSDiagonals { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(42)]
        public virtual extern bool Scalar { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Calc is an int, although most switches around it are bool, so callers pass an integer.
        /// </summary>
        [DispId(43)]
        public virtual extern int Calc { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(44)]
        public virtual extern bool Modified { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(45)]
        public virtual extern bool DisableRevX { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(46)]
        public virtual extern bool CopyDataEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// HCursors has its own id, 47, separate from Cursors at 6, and both are object-typed.
        /// </summary>
        [DispId(47)]
        public virtual extern System.Object HCursors { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(48)]
        public virtual extern bool ZoomEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(49)]
        public virtual extern bool OptimizeEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(50)]
        public virtual extern System.Object Label { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(51)]
        public virtual extern short SpectrumScale { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// ZoomRect is carried as a single int, not as a rectangle structure.
        /// </summary>
        [DispId(52)]
        public virtual extern int ZoomRect { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// MeasurementsSOT, like Measurements and FixedMeasurements, is object-typed and is cast by
        /// the caller.
        /// </summary>
        [DispId(53)]
        public virtual extern System.Object MeasurementsSOT { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// ContainerHandle is a 32-bit int, like both hWnd properties.
        /// </summary>
        [DispId(54)]
        public virtual extern int ContainerHandle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(55)]
        public virtual extern bool EnableContextMenu { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// DrawingLockingId is a string marshaled as a BSTR.
        /// </summary>
        [DispId(56)]
        public virtual extern System.String DrawingLockingId { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(57)]
        public virtual extern bool CopyCursorValuesEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(58)]
        public virtual extern System.Object FixedMeasurements { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(59)]
        public virtual extern bool FixedMeasurementsModified { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(60)]
        public virtual extern bool MeasGraphFormatEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(61)]
        public virtual extern bool LoadAllData { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(62)]
        public virtual extern bool MeasGraphClientMenuEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(63)]
        public virtual extern bool ShowYLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(64)]
        public virtual extern bool Overwrite { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(65)]
        public virtual extern int FontLegendHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// TickTimeType is an int whose values are not named by this declaration.
        /// </summary>
        [DispId(66)]
        public virtual extern int TickTimeType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(67)]
        public virtual extern bool AutoApply { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(68)]
        public virtual extern bool SaveLabels { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(69)]
        public virtual extern bool SaveCursors { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(70)]
        public virtual extern bool CursorLink { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(71)]
        public virtual extern bool EscapeMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(72)]
        public virtual extern bool LockState { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(73)]
        public virtual extern bool LockDropAction { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(74)]
        public virtual extern bool DrawFixedTracesLegend { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The X value display settings hold ids 75 to 78; the Y group at 79 to 83 repeats them and
        /// adds YValueDbNumberDecimals.
        /// </summary>
        [DispId(75)]
        public virtual extern int XValueDisplayType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The user format is a string, so null passes as a null BSTR.
        /// </summary>
        [DispId(76)]
        public virtual extern System.String XValueUserFormat { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(77)]
        public virtual extern int XValueDecimalsMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(78)]
        public virtual extern int XValueNumberDecimals { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(79)]
        public virtual extern int YValueDisplayType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(80)]
        public virtual extern System.String YValueUserFormat { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(81)]
        public virtual extern int YValueDecimalsMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(82)]
        public virtual extern int YValueNumberDecimals { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// This property exists only for Y; there is no X counterpart among the ids.
        /// </summary>
        [DispId(83)]
        public virtual extern int YValueDbNumberDecimals { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Id 84 is a plain bool like the other Lock properties.
        /// </summary>
        [DispId(84)]
        public virtual extern bool LockAddRemoveCursorAction { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Id 85 is the highest one used; a property added after it needs the id the control itself
        /// defines for it, because the call is matched by that id alone.
        /// </summary>
        [DispId(85)]
        public virtual extern bool RT60Mode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
