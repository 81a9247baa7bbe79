/*
 * Declares the COM control's dispatch properties as extern accessors on AnimClass, each tagged
 * with the DispId that the dispatch call uses. The runtime supplies every accessor body
 * (InternalCall) and forwards each get or set to the COM object. This part holds no fields, so
 * each read or write is a call into the control. Names, DispIds and types match the members of
 * _DAnim one for one, and Anim extends _DAnim, so a call made through either reaches the same
 * control member. The ids run from 1 to 57, plus two negative ids.
 */
namespace ANIMLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The _DAnim properties, bound by DispId like the methods.
    /// </summary>
    public partial class AnimClass
    {
        /// <summary>
        /// Negative ids are the range OLE Automation reserves for standard properties. -518 is the
        /// stock caption id and -515 (hWnd) the stock window-handle id, so a host that asks for
        /// those standard properties reaches these two.
        /// </summary>
        [DispId(-518)]
        public virtual extern string Caption { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Each accessor is a separate call into the control. Reading ComputeFPS and then setting
        /// it takes two calls, and nothing is cached between them.
        /// </summary>
        [DispId(1)]
        public virtual extern bool ComputeFPS { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Typed object, so whatever the caller assigns is passed on as a VARIANT. Which kinds of
        /// value are accepted is decided by the control, not by this declaration.
        /// </summary>
        [DispId(2)]
        public virtual extern object Geometry { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// A 32-bit int, unlike the 16-bit short properties further down. The caller must use the
        /// declared type, because the value goes to the control in that width.
        /// </summary>
        [DispId(3)]
        public virtual extern int Height { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(4)]
        public virtual extern bool IsRunning { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(5)]
        public virtual extern int Left { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(6)]
        public virtual extern object Measurements { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Mode and Mode2 (id 35) are separate members with different ids, both typed object.
        /// Setting one does not touch the other on this side.
        /// </summary>
        [DispId(7)]
        public virtual extern object Mode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(8)]
        public virtual extern bool ReDraw { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(9)]
        public virtual extern int Top { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(10)]
        public virtual extern bool Visible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(11)]
        public virtual extern int Width { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Declared out of id order, between 11 and 12. Binding goes only by the DispId, so the
        /// position in the source does not matter, but the id must stay -515.
        /// </summary>
        [DispId(-515)]
        public virtual extern int hWnd { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(12)]
        public virtual extern bool Drop { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(13)]
        public virtual extern bool Border { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// A short is 16 bits, so a value outside -32768..32767 needs an explicit cast. For
        /// example, an unchecked (short)40000 wraps to -25536 before the control sees it.
        /// </summary>
        [DispId(14)]
        public virtual extern short Style { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(15)]
        public virtual extern bool Axis { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(16)]
        public virtual extern bool Solid { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(17)]
        public virtual extern bool Slave { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(18)]
        public virtual extern bool Trace { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(19)]
        public virtual extern bool Undeformed { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(20)]
        public virtual extern bool AutoScale { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(21)]
        public virtual extern bool Centered { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(22)]
        public virtual extern bool ShowNodes { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Amplitude, Frames, AutoRotate, Distance, Azimuth, Declination, Horizontal and Vertical
        /// (ids 23 to 31, except AlwaysAnimate at 26) are all 16-bit. Each carries the same range
        /// limit as Style.
        /// </summary>
        [DispId(23)]
        public virtual extern short Amplitude { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(24)]
        public virtual extern short Frames { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(25)]
        public virtual extern short AutoRotate { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(26)]
        public virtual extern bool AlwaysAnimate { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(27)]
        public virtual extern short Distance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(28)]
        public virtual extern short Azimuth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(29)]
        public virtual extern short Declination { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(30)]
        public virtual extern short Horizontal { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(31)]
        public virtual extern short Vertical { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// A string goes to the control as a COM string. The text is handed over as it is, with no
        /// checks on this side.
        /// </summary>
        [DispId(32)]
        public virtual extern string Legend { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(33)]
        public virtual extern bool ShowLines { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(34)]
        public virtual extern short Picking { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(35)]
        public virtual extern object Mode2 { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(36)]
        public virtual extern short PrintFrame { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(37)]
        public virtual extern bool UsePrintFrame { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(38)]
        public virtual extern short PointAndClick { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(39)]
        public virtual extern bool ShowRotation { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(40)]
        public virtual extern bool SaveData { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// TimePosition, TimeStart, TimeLength and TimeStep are consecutive ids 41 to 44, all
        /// 32-bit ints. TimeMode (id 55), by contrast, is a short.
        /// </summary>
        [DispId(41)]
        public virtual extern int TimePosition { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(42)]
        public virtual extern int TimeStart { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(43)]
        public virtual extern int TimeLength { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(44)]
        public virtual extern int TimeStep { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(45)]
        public virtual extern bool RunMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(46)]
        public virtual extern bool IntensityLegend { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(47)]
        public virtual extern bool IntensityMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Single precision: 0.1f is held as about 0.100000001, and a double assigned here needs a
        /// cast that drops the digits past about seven. IntensityMax (id 49) behaves the same way.
        /// </summary>
        [DispId(48)]
        public virtual extern float IntensityMin { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(49)]
        public virtual extern float IntensityMax { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(50)]
        public virtual extern bool AnimationLines { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(51)]
        public virtual extern short Twist { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(52)]
        public virtual extern bool CopyDataEnabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(53)]
        public virtual extern bool IntensityAnimated { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(54)]
        public virtual extern bool IntensityMoving { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(55)]
        public virtual extern short TimeMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// An int, not a short, unlike the other numeric properties between ids 23 and 55.
        /// </summary>
        [DispId(56)]
        public virtual extern int Behavior { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The last id. A new property must use the id the control itself defines, and it needs the
        /// same name, id and type added to _DAnim. Otherwise the two declarations no longer match.
        /// </summary>
        [DispId(57)]
        public virtual extern bool SlaveUnmeasuredOnly { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
}
