/*
 * Defines integer codes for arming, averaging, axis layout, call level, coupling and input mode.
 * Most of these enums carry ComVisible and a fixed Guid, so COM clients see each one under a
 * stable type identity.
 */
namespace ELSAVIO.Common.Enums {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("F28A3B86-078F-417C-BAC9-4A951C542760")]
    public enum ArmMode
    {
        /// <summary>
        /// The codes run 430 to 437 with no 435. No member is 0, so default(ArmMode) holds an
        /// unnamed value.
        /// </summary>
        MANUAL_ARM = 430,
        AUTO_ARM = 431,
        ARM_RPM_RUNUP = 432,
        ARM_RPM_RUNDOWN = 433,
        ARM_RPM_DELTA = 434,
        ARM_TIME = 436,
        ARM_TIME_OR_RPM = 437
    }

    [ComVisible(true)]
    [Guid("90F2899B-9627-4601-B753-2B6B7FA1AC19")]
    public enum AverageType
    {
        AVG_UNKNOWN = 1200,
        AVG_LINEAR = 1201,
        AVG_EXPONENTIAL = 1202,
        AVG_PEAK_LEVEL_HOLD = 1203,
        AVG_PEAK_CHAN_HOLD = 1204,
        AVG_STABLE = 1205,
        AVG_SCOPE = 1206,
        AVG_PEAK_HOLD = 1207
    }

    public enum AxisFormat
    {
        /// <summary>
        /// The codes run 301 to 315 without gaps.
        /// </summary>
        Amplitude = 301,
        Log = 302,
        dB = 303,
        Phase = 304,
        Real = 305,
        Imaginary = 306,
        Nyquist = 307,
        Linear = 308,
        Octave = 309,
        Decades = 310,
        RealImag = 311,
        AmplPhase = 312,
        LogPhase = 313,
        BPhase = 314,
        Polar = 315
    }

    [ComVisible(true)]
    [Guid("B46F157F-0909-41BE-9156-5D190FD615C2")]
    public enum AxisType
    {
        /// <summary>
        /// -1 marks the unknown axis apart from the 1100 to 1105 range. default(AxisType) is 0,
        /// which names no member.
        /// </summary>
        AXIS_UNKNWON = -1,
        AXIS_EQUIDISTANT = 1100,
        AXIS_LOGARITHMIC = 1101,
        AXIS_CATEGORIES = 1102,
        AXIS_OCTAVES = 1103,
        AXIS_ARBITRARY = 1104,
        AXIS_TIME_SAMPLE_NUMBER = 1105
    }

    public enum CallLevel
    {
        CLTYPE_VOID = 2000,
        CLTYPE_UPADTE = 2001,
        CLTYPE_INITIAL = 2002,
    }

    [ComVisible(true)]
    [Guid("87E4DD46-7AD4-4F49-B8F6-4AAFD5445926")]
    public enum Coupling
    {
        /// <summary>
        /// COUPLING_UNKNOWN is 0, so an unset Coupling field reads as unknown.
        /// </summary>
        COUPLING_UNKNOWN = 0,
        COUPLING_AC = 100,
        COUPLING_DC = 101,
        COUPLING_AC2 = 102,
    }

    [ComVisible(true)]
    [Guid("AD35A58A-61BE-428C-B825-6B369D768D8F")]
    public enum Differential
    {
        /// <summary>
        /// No member is 0, so default(Differential) is neither mode.
        /// </summary>
        ACQ_DIFFERENTIAL = 121,
        ACQ_SINGLE_ENDED = 122,
    }
}
