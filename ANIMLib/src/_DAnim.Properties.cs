/*
 * Lists the COM control's dispatch properties, each with the DispId used to reach it. AnimClass
 * declares the same names with the same ids and types. Anim extends this interface, so code
 * holding an Anim reads and writes these members through the control's dispatch ids.
 */
namespace ANIMLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The control's properties, as AxAnim reads and writes them; DispIds as the wrapper gives them.
    /// </summary>
    public partial interface _DAnim
    {
        /// <summary>
        /// Must keep -518, the stock caption id, to stay in step with AnimClass. A differing id
        /// would send calls through the interface to another member or to none.
        /// </summary>
        [DispId(-518)]
        string Caption { get; set; }

        [DispId(1)]
        bool ComputeFPS { get; set; }

        /// <summary>
        /// Typed object, so any value is passed on as a VARIANT. The interface does not restrict
        /// the kinds of value allowed.
        /// </summary>
        [DispId(2)]
        object Geometry { get; set; }

        [DispId(3)]
        int Height { get; set; }

        [DispId(4)]
        bool IsRunning { get; set; }

        [DispId(5)]
        int Left { get; set; }

        [DispId(6)]
        object Measurements { get; set; }

        [DispId(7)]
        object Mode { get; set; }

        [DispId(8)]
        bool ReDraw { get; set; }

        [DispId(9)]
        int Top { get; set; }

        [DispId(10)]
        bool Visible { get; set; }

        [DispId(11)]
        int Width { get; set; }

        /// <summary>
        /// Declared out of numeric order with the stock id -515. Only the id decides which member
        /// is reached.
        /// </summary>
        [DispId(-515)]
        int hWnd { get; set; }

        [DispId(12)]
        bool Drop { get; set; }

        [DispId(13)]
        bool Border { get; set; }

        /// <summary>
        /// 16-bit, so values above 32767 must be cast and wrap around. For example, (short)40000
        /// arrives as -25536.
        /// </summary>
        [DispId(14)]
        short Style { get; set; }

        [DispId(15)]
        bool Axis { get; set; }

        [DispId(16)]
        bool Solid { get; set; }

        [DispId(17)]
        bool Slave { get; set; }

        [DispId(18)]
        bool Trace { get; set; }

        [DispId(19)]
        bool Undeformed { get; set; }

        [DispId(20)]
        bool AutoScale { get; set; }

        [DispId(21)]
        bool Centered { get; set; }

        [DispId(22)]
        bool ShowNodes { get; set; }

        [DispId(23)]
        short Amplitude { get; set; }

        [DispId(24)]
        short Frames { get; set; }

        [DispId(25)]
        short AutoRotate { get; set; }

        [DispId(26)]
        bool AlwaysAnimate { get; set; }

        [DispId(27)]
        short Distance { get; set; }

        [DispId(28)]
        short Azimuth { get; set; }

        [DispId(29)]
        short Declination { get; set; }

        [DispId(30)]
        short Horizontal { get; set; }

        [DispId(31)]
        short Vertical { get; set; }

        [DispId(32)]
        string Legend { get; set; }

        [DispId(33)]
        bool ShowLines { get; set; }

        [DispId(34)]
        short Picking { get; set; }

        [DispId(35)]
        object Mode2 { get; set; }

        [DispId(36)]
        short PrintFrame { get; set; }

        [DispId(37)]
        bool UsePrintFrame { get; set; }

        [DispId(38)]
        short PointAndClick { get; set; }

        [DispId(39)]
        bool ShowRotation { get; set; }

        [DispId(40)]
        bool SaveData { get; set; }

        [DispId(41)]
        int TimePosition { get; set; }

        [DispId(42)]
        int TimeStart { get; set; }

        [DispId(43)]
        int TimeLength { get; set; }

        [DispId(44)]
        int TimeStep { get; set; }

        [DispId(45)]
        bool RunMode { get; set; }

        [DispId(46)]
        bool IntensityLegend { get; set; }

        [DispId(47)]
        bool IntensityMode { get; set; }

        /// <summary>
        /// Single precision, as in AnimClass. A double has to be cast and keeps only about seven
        /// significant digits.
        /// </summary>
        [DispId(48)]
        float IntensityMin { get; set; }

        [DispId(49)]
        float IntensityMax { get; set; }

        [DispId(50)]
        bool AnimationLines { get; set; }

        [DispId(51)]
        short Twist { get; set; }

        [DispId(52)]
        bool CopyDataEnabled { get; set; }

        [DispId(53)]
        bool IntensityAnimated { get; set; }

        [DispId(54)]
        bool IntensityMoving { get; set; }

        [DispId(55)]
        short TimeMode { get; set; }

        [DispId(56)]
        int Behavior { get; set; }

        /// <summary>
        /// The highest id. Adding a member here means adding the same id and type to AnimClass, or
        /// the two declarations diverge.
        /// </summary>
        [DispId(57)]
        bool SlaveUnmeasuredOnly { get; set; }
    }
}
