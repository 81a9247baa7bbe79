/*
 * Maps the numeric values of many acquisition and analysis enums to display labels and back again.
 * Each enum has a private Dictionary<long, string> keyed by the enum value cast to long.
 * GetDictionaryForType picks the table by exact System.Type match, and both Translate overloads go
 * through it. Looking up a value returns "unknown" when the type has no table or the value has no
 * entry, and looking up a label returns -1 when no label matches. Twenty-five tables are also
 * exposed through the Mapping properties, and the six CAN tables can be reached only through
 * Translate.
 */
using System.Collections.Generic;

namespace ELSAVIO.Common.Enums
{
    /// <summary>
    /// Every member is static, so the tables are built by the field initializers the first time the
    /// class is used and are shared by all callers.
    /// </summary>
    public static class EnumTranslate
    {
        /// <summary>
        /// Each Mapping property returns the table instance itself, not a copy, so adding, removing
        /// or changing an entry through it changes what Translate returns for that enum everywhere
        /// in the process.
        /// </summary>
        public static Dictionary<long, string> ModeTypeStringsMapping => ModeTypeStrings;
        public static Dictionary<long, string> ModeMethodStringsMapping => ModeMethodStrings;
        public static Dictionary<long, string> DirectionStringsMapping => DirectionStrings;
        public static Dictionary<long, string> CoordinateTypeMapping => CoordinateTypeStrings;
        public static Dictionary<long, string> DataModeMapping => DataModeStrings;
        public static Dictionary<long, string> DataSourceMapping => DataSourceStrings;
        public static Dictionary<long, string> SetupMasterMapping => SetupMasterStrings;
        public static Dictionary<long, string> FrfModeMapping => FrfModeStrings;
        public static Dictionary<long, string> WindowTypeMapping => WindowTypeStrings;
        public static Dictionary<long, string> AverageTypeMapping => AverageTypeStrings;
        public static Dictionary<long, string> InputWeightingMapping => InputWeightingStrings;
        public static Dictionary<long, string> AxisTypeMapping => AxisTypeStrings;
        public static Dictionary<long, string> RangeInfoMapping => RangeInfoStrings;
        public static Dictionary<long, string> InputUsageMapping => InputUsageStrings;
        public static Dictionary<long, string> FunctionTypeMapping => FunctionTypeStrings;
        public static Dictionary<long, string> OctaveTypeMapping => OctaveTypeStrings;
        public static Dictionary<long, string> FreqModeMapping => FreqModeStrings;
        public static Dictionary<long, string> TriggerSignalMapping => TriggerSignalStrings;
        public static Dictionary<long, string> RpmModeMapping => RpmModeStrings;
        public static Dictionary<long, string> ConditionsModeMapping => ConditionsModeStrings;
        public static Dictionary<long, string> RpmSaveModeMapping => RpmSaveModeStrings;
        public static Dictionary<long, string> RotateMethodMapping => RotateMethodStrings;
        public static Dictionary<long, string> ArmModeMapping => ArmModeStrings;
        public static Dictionary<long, string> TriggerModeMapping => TriggerModeStrings;
        public static Dictionary<long, string> DataFormatMapping => DataFormatStrings;



        /// <summary>
        /// MTYPE_UNKNOWN maps to "unknown", the same text Translate returns for an unmapped value,
        /// so a caller cannot tell the two cases apart. The residual labels have two words, so a
        /// reverse lookup needs "Upper residual" exactly, because the comparison is case-sensitive.
        /// </summary>
        private static Dictionary<long, string> ModeTypeStrings = new Dictionary<long, string>()
        {

            { (long)netModeType.MTYPE_UNKNOWN, "unknown" },
            { (long)netModeType.MTYPE_STRUCTURAL, "Structural" },
            { (long)netModeType.MTYPE_OPERATING, "Operating" },
            { (long)netModeType.MTYPE_FORCED, "Forced" },
            { (long)netModeType.MTYPE_INTENSITY, "Intensity" },
            { (long)netModeType.MTYPE_UPPER_RESIDUAL, "Upper residual" },
            { (long)netModeType.MTYPE_LOWER_RESIDUAL, "Lower residual" },
        };

        /// <summary>
        /// Several labels differ from the member names, for example MMETHOD_POLYREF shows as
        /// "PolyTime" and MMETHOD_OPTD as "PolyTime+". Translate("PolyTime", typeof(netModeMethod))
        /// therefore gives MMETHOD_POLYREF, because "PolyTime+" is a different string.
        /// </summary>
        private static Dictionary<long, string> ModeMethodStrings = new Dictionary<long, string>()
        {
            { (long)netModeMethod.MMETHOD_UNKNOWN, "unknown" },
            { (long)netModeMethod.MMETHOD_PEAK_PICKING, "Peak picking" },
            { (long)netModeMethod.MMETHOD_QUAD_CUT, "Quadrature cut" },
            { (long)netModeMethod.MMETHOD_AMPL_FIT, "Amplitude fit" },
            { (long)netModeMethod.MMETHOD_LEAST_SQUARES, "Least squares fit" },
            { (long)netModeMethod.MMETHOD_CIRCLE, "Circle fit" },
            { (long)netModeMethod.MMETHOD_LSCE, "Least squares complex exponential" },
            { (long)netModeMethod.MMETHOD_POLYREF, "PolyTime" },
            { (long)netModeMethod.MMETHOD_FDPI, "FDPI" },
            { (long)netModeMethod.MMETHOD_IBRAHIM, "Ibrahim time domain method" },
            { (long)netModeMethod.MMETHOD_PLSCF, "PolyFreq" },
            { (long)netModeMethod.MMETHOD_OPTD, "PolyTime+" },
            { (long)netModeMethod.MMETHOD_PEAK_BAND, "Peak band" },
            { (long)netModeMethod.MMETHOD_AVG_BAND, "Average band" },
            { (long)netModeMethod.MMETHOD_NMT, "NMT" },
            { (long)netModeMethod.MMETHOD_SWEEP, "Sweep" },
            { (long)netModeMethod.MMETHOD_LINE, "Line" },
            { (long)netModeMethod.MMETHOD_TIMESWEEP, "Time Sweep" },

        };
        /// <summary>
        /// Cartesian labels (X, Y, Z) and angular labels (Radial, Theta, Phi) share one table, and
        /// nothing here ties a direction to a coordinate type.
        /// </summary>
        private static Dictionary<long, string> DirectionStrings = new Dictionary<long, string>()
        {
            { (long)netDirection.DIR_UNKNOWN, "unknown" },
            { (long)netDirection.DIR_X, "X" },
            { (long)netDirection.DIR_Y, "Y" },
            { (long)netDirection.DIR_Z, "Z" },
            { (long)netDirection.DIR_RADIAL, "Radial" },
            { (long)netDirection.DIR_THETA, "Theta" },
            { (long)netDirection.DIR_PHI, "Phi" },
        };
        /// <summary>
        /// COORD_UNKNOWN has an explicit "unknown" entry, so a reverse lookup of "unknown" gives
        /// that value here instead of -1.
        /// </summary>
        private static Dictionary<long, string> CoordinateTypeStrings = new Dictionary<long, string>()
        {
            { (long)NetCoordType.COORD_UNKNOWN, "unknown" },
            { (long)NetCoordType.COORD_RECT, "Rectangular" },
            { (long)NetCoordType.COORD_CYL, "Cylindrical" },
            { (long)NetCoordType.COORD_SPHERE, "Spherical" },
        };
        /// <summary>
        /// Has only three entries, so any other netDataMode value comes back from Translate as
        /// "unknown".
        /// </summary>
        private static Dictionary<long, string> DataModeStrings = new Dictionary<long, string>(){
            {(long)netDataMode.MODE_UNKNOWN, "unknown"},
            {(long)netDataMode.BLOCK_MODE, "Block Mode"},
            {(long)netDataMode.CONTINUOUS_MODE, "Continuous Mode" }
        };
        /// <summary>
        /// "Hardware" and "File" are the exact strings the reverse Translate accepts for this enum.
        /// </summary>
        private static Dictionary<long, string> DataSourceStrings = new Dictionary<long, string>(){
            {(long)DataSource.DATA_SRC_UNKNOWN, "unknown"},
            {(long)DataSource.DATA_SRC_HARDWARE, "Hardware"},
            {(long)DataSource.DATA_SRC_FILE, "File" }
        };

        /// <summary>
        /// MASTER_ON is the only entry labelled "Master", so a reverse lookup of "Master" gives
        /// MASTER_ON.
        /// </summary>
        private static Dictionary<long, string> SetupMasterStrings = new Dictionary<long, string>(){
            {(long)SetupMaster.MASTER_UNKNOWN, "unknown"},
            {(long)SetupMaster.MASTER_OFF, ""},
            {(long)SetupMaster.MASTER_ON, "Master" }
        };
        /// <summary>
        /// Has no unknown entry, so an unmapped FrfMode value gives "unknown" through the fallback,
        /// and a reverse lookup of "unknown" gives -1.
        /// </summary>
        private static Dictionary<long, string> FrfModeStrings = new Dictionary<long, string>(){
            {(long)FrfMode.FRF_H1, "H1"},
            {(long)FrfMode.FRF_H2, "H2"} ,
            {(long)FrfMode.FRF_HV, "Hv"} ,
            {(long)FrfMode.FRF_HX, "Hx"} ,

        };
        /// <summary>
        /// "Exponential" also appears in AverageTypeStrings. This does no harm, because each lookup
        /// searches only the table chosen by enumType, so Translate("Exponential",
        /// typeof(WindowType)) gives WIN_EXPONENTIAL.
        /// </summary>
        private static Dictionary<long, string> WindowTypeStrings = new Dictionary<long, string>(){
            {(long)WindowType.WIN_UNKNOWN, "unknown"},
            {(long)WindowType.WIN_UNIFORM, "Uniform"},
            {(long)WindowType.WIN_HANNING, "Hanning"},
            {(long)WindowType.WIN_HAMMING, "Hamming"},
            {(long)WindowType.WIN_FLATTOP, "Flattop"},
            {(long)WindowType.WIN_FORCE, "Force"},
            {(long)WindowType.WIN_EXPONENTIAL, "Exponential"},
            {(long)WindowType.WIN_BLACKMAN, "Blackman"},
            {(long)WindowType.WIN_KAISER_BESSEL, "Kaiser-Bessel"},
            {(long)WindowType.WIN_FORCE_BY_EXPONENTIAL, "Force/Exponential"},
            {(long)WindowType.WIN_TUKEY, "Tukey"},
        };
        /// <summary>
        /// The peak-hold labels differ only in their middle word ("Peak level hold", "Peak channel
        /// hold", "Peak hold"), so a reverse lookup needs the whole string.
        /// </summary>
        private static Dictionary<long, string> AverageTypeStrings = new Dictionary<long, string>(){
            {(long)AverageType.AVG_UNKNOWN, "unknown"},
            {(long)AverageType.AVG_LINEAR, "Linear"},
            {(long)AverageType.AVG_EXPONENTIAL, "Exponential"},
            {(long)AverageType.AVG_PEAK_LEVEL_HOLD, "Peak level hold"},
            {(long)AverageType.AVG_PEAK_CHAN_HOLD, "Peak channel hold"},
            {(long)AverageType.AVG_STABLE, "Stable"},
            {(long)AverageType.AVG_SCOPE, "Scope"},
            {(long)AverageType.AVG_PEAK_HOLD, "Peak hold"},
        };

        /// <summary>
        /// External weightings use the bare letter and internal ones add the "Int " prefix, so "A"
        /// maps to EXT_WEIGHTING_A and "Int A" to INT_WEIGHTING_A. WEIGHTING_NONE shows as "Off",
        /// so a reverse lookup of "unknown" here gives -1.
        /// </summary>
        private static Dictionary<long, string> InputWeightingStrings = new Dictionary<long, string>(){
            {(long)InputWeighting.WEIGHTING_NONE, "Off"},
            {(long)InputWeighting.EXT_WEIGHTING_A, "A"},
            {(long)InputWeighting.EXT_WEIGHTING_B, "B"},
            {(long)InputWeighting.EXT_WEIGHTING_C, "C"},
            {(long)InputWeighting.EXT_WEIGHTING_D, "D"},
            {(long)InputWeighting.EXT_WEIGHTING_Z, "Z"},
            {(long)InputWeighting.INT_WEIGHTING_A, "Int A"},
            {(long)InputWeighting.INT_WEIGHTING_B, "Int B"},
            {(long)InputWeighting.INT_WEIGHTING_C, "Int C"},
            {(long)InputWeighting.INT_WEIGHTING_D, "Int D"},
            {(long)InputWeighting.INT_WEIGHTING_Z, "Int Z"},

            {(long)InputWeighting.WEIGHTING_C_FIR, "C Fir"},
            {(long)InputWeighting.WEIGHTING_D_FIR, "D Fir"},
            {(long)InputWeighting.WEIGHTING_H_FIR, "H Fir"},
            {(long)InputWeighting.WEIGHTING_K_FIR, "K Fir"},
            {(long)InputWeighting.WEIGHTING_USER_FIR, "User Fir"},
            {(long)InputWeighting.WEIGHTING_1X_INT, "1x Int"},
            {(long)InputWeighting.WEIGHTING_2X_INT, "2x Int"},
    };
        /// <summary>
        /// The unknown member is spelled AXIS_UNKNWON in the enum and still maps to the label
        /// "unknown".
        /// </summary>
        private static Dictionary<long, string> AxisTypeStrings = new Dictionary<long, string>(){
            {(long)AxisType.AXIS_UNKNWON, "unknown"},
            {(long)AxisType.AXIS_EQUIDISTANT, "Equidistant"},
            {(long)AxisType.AXIS_LOGARITHMIC, "Logarithmic"},
            {(long)AxisType.AXIS_CATEGORIES, "Categories"},
            {(long)AxisType.AXIS_OCTAVES, "Octaves"},
            {(long)AxisType.AXIS_ARBITRARY, "Arbitrary"},
        };

        /// <summary>
        /// Has no unknown entry, so any value other than the three listed reaches "unknown" only
        /// through the fallback in GetNameOfElementFromDictionary.
        /// </summary>
        private static Dictionary<long, string> RangeInfoStrings = new Dictionary<long, string>(){
            {(long)RangeInfo.IN_RANGE, "In Range"},
            {(long)RangeInfo.OVERLOAD, "Overload"},
            {(long)RangeInfo.UNDER_RANGE , "Under Range"},
    };
        /// <summary>
        /// INPUT_INACTIVE shows as "Inactive", so this table has no "unknown" label and a reverse
        /// lookup of "unknown" gives -1.
        /// </summary>
        private static Dictionary<long, string> InputUsageStrings = new Dictionary<long, string>(){
            {(long)InputUsage.INPUT_INACTIVE, "Inactive"},
            {(long)InputUsage.INPUT_RESPONSE, "Response"},
            {(long)InputUsage.INPUT_EXCITATION, "Excitation"},
    };
        /// <summary>
        /// Bandwidths are shown as fractions, for example OCTAVE_3 as "1/3", so the reverse lookup
        /// accepts "1/3" but not "3". OCTAVE_OFF is labelled "Off".
        /// </summary>
        private static Dictionary<long, string> OctaveTypeStrings = new Dictionary<long, string>(){
            {(long)Octave.OCTAVE_OFF , "Off"},
            {(long)Octave.OCTAVE_1 , "1/1"},
            {(long)Octave.OCTAVE_3 , "1/3"},
            {(long)Octave.OCTAVE_6 , "1/6"},
            {(long)Octave.OCTAVE_12 , "1/12"},
            {(long)Octave.OCTAVE_24 , "1/24"},
    };
        /// <summary>
        /// The largest table. Integrated variants reuse a base label with a suffix, for example
        /// FTYPE_2xINTEGRATION is "Time record (Int2)" beside FTYPE_TIME's "Time record". Some
        /// labels do not follow the member name, such as FTYPE_CROSSHALFPOWER as "CrossHalfPSD" and
        /// FTYPE_AITACHO as "Tacho", so a reverse lookup has to use the label text.
        /// </summary>
        private static Dictionary<long, string> FunctionTypeStrings = new Dictionary<long, string>(){
            {(long)FunctionType.FTYPE_UNKNOWN, "unknown"},
            {(long)FunctionType.FTYPE_TIME, "Time record"},
            {(long)FunctionType.FTYPE_TIME_HISTORY, "Time history"},
            {(long)FunctionType.FTYPE_SPECTRUM, "Spectrum"},
            {(long)FunctionType.FTYPE_AUTOPOWER, "Autopower"},
            {(long)FunctionType.FTYPE_CROSSPOWER, "Crosspower"},
            {(long)FunctionType.FTYPE_ODSFRF, "ODS-FRF"},
            {(long)FunctionType.FTYPE_PSD, "PSD"},
            {(long)FunctionType.FTYPE_CROSSPSD, "Crosspower Spectral Density"},
            {(long)FunctionType.FTYPE_ESD, "ESD"},
            {(long)FunctionType.FTYPE_CROSSESD, "Cross-ESD"},
            {(long)FunctionType.FTYPE_AUTOCORR, "Autocorrelation"},
            {(long)FunctionType.FTYPE_CROSSCORR, "Crosscorrelation"},
            {(long)FunctionType.FTYPE_FRF, "FRF"},
            {(long)FunctionType.FTYPE_IMPULSE_RESP, "Impulse response"},
            {(long)FunctionType.FTYPE_COHERENCE, "Coherence"},
            {(long)FunctionType.FTYPE_MULT_COHERENCE, "Multiple coherence"},
            {(long)FunctionType.FTYPE_PART_COHERENCE, "Partial coherence"},
            {(long)FunctionType.FTYPE_VIRT_COHERENCE, "Virtual coherence"},
            {(long)FunctionType.FTYPE_HISTOGRAM, "Histogram"},
            {(long)FunctionType.FTYPE_PROB_DIST, "Prob. distribution"},
            {(long)FunctionType.FTYPE_PROB_DENS, "Prob. density"},
            {(long)FunctionType.FTYPE_PRINCIPAL_COMP, "Principal component"},
            {(long)FunctionType.FTYPE_MIF, "MIF"},
            {(long)FunctionType.FTYPE_COMPLEX_MIF, "Complex MIF"},
            {(long)FunctionType.FTYPE_SOUND_PRESS, "Sound pressure"},
            {(long)FunctionType.FTYPE_SOUND_PWR_LVL, "Sound power level"},
            {(long)FunctionType.FTYPE_SOUND_INTENSITY, "Sound intensity"},
            {(long)FunctionType.FTYPE_PART_VELOCITY, "Particle velocity"},
            {(long)FunctionType.FTYPE_LOUDNESS, "Loudness"},
            {(long)FunctionType.FTYPE_ROUGHNESS, "Roughness"},
            {(long)FunctionType.FTYPE_COMFORT, "Comfort"},
            {(long)FunctionType.FTYPE_INTELLIGIBILITY, "Intelligibility"},
            {(long)FunctionType.FTYPE_ARTICULATION , "Articulation index"},
            {(long)FunctionType.FTYPE_SRS, "SRS"},
            {(long)FunctionType.FTYPE_CEPSTRUM, "Cepstrum"},
            {(long)FunctionType.FTYPE_COMPLEX_CEPSTRUM, "Complex cepstrum"},
            {(long)FunctionType.FTYPE_WINDOW, "Window"},
            {(long)FunctionType.FTYPE_WEIGHTING, "Weighting"},
            {(long)FunctionType.FTYPE_ORDER, "Order"},
            {(long)FunctionType.FTYPE_SOUND_POWER, "Sound power"},
            { (long)FunctionType.FTYPE_SOUND_ENERGY, "Sound energy"  },
            {(long)FunctionType.FTYPE_RPM, "RPM"},
            {(long)FunctionType.FTYPE_CUSTOM, "Custom"},
            {(long)FunctionType.FTYPE_TIME_FFT, "Time record+Spectrum"},
            {(long)FunctionType.FTYPE_TIMEVALUES , "Time Values"},
            {(long)FunctionType.FTYPE_PROFILE , "Profile"},
            {(long)FunctionType.FTYPE_SPECTRUM2 , "Spectrum2"},
            {(long)FunctionType.FTYPE_HARMONIC , "Harmonic"},
            {(long)FunctionType.FTYPE_RMS_TIME_HISTORY , "RMS Time History"},
            {(long)FunctionType.FTYPE_OASPL_TIME_HISTORY , "OASPL Time History"},
            {(long)FunctionType.FTYPE_1xINTEGRATION, "Time record (Int1)"},
            {(long)FunctionType.FTYPE_2xINTEGRATION, "Time record (Int2)"},
            {(long)FunctionType.FTYPE_HISTORY_1xINTEGRATION, "Time history (Int1)"},
            {(long)FunctionType.FTYPE_HISTORY_2xINTEGRATION, "Time history (Int2)"},
            {(long)FunctionType.FTYPE_AITACHO, "Tacho"},
            {(long)FunctionType.FTYPE_RMS_TIME_HISTORY_1xINTEGRATION, "RMS Time History (Int1)"},
            {(long)FunctionType.FTYPE_RMS_TIME_HISTORY_2xINTEGRATION, "RMS Time History (Int2)"},
            {(long)FunctionType.FTYPE_TIME_PEAK_POS, "Peak+ Time History"},
            {(long)FunctionType.FTYPE_TIME_PEAK_NEG, "Peak- Time History"},
            {(long)FunctionType.FTYPE_MEAN_TIME_HISTORY, "Mean Time History"},
            {(long)FunctionType.FTYPE_VDV, "Vibration Dose Value"},
            {(long)FunctionType.FTYPE_SOUND_TRANSMISSIONLOSS, "Sound Transmission Loss"},
            {(long)FunctionType.FTYPE_SOUND_DPL0, "Pressure-residual intensity index"},
            {(long)FunctionType.FTYPE_TIME_PEAK_PEAK, "Peak-Peak Time History"},
            {(long)FunctionType.FTYPE_TIME_PEAK_PEAK_1xINTEGRATION, "Peak-Peak Time History (Int1)"},
            {(long)FunctionType.FTYPE_TIME_PEAK_PEAK_2xINTEGRATION, "Peak-Peak Time History (Int2)"},
            {(long)FunctionType.FTYPE_TIME_PEAK , "Peak Time History" },
            {(long)FunctionType.FTYPE_TIME_PEAK_1xINTEGRATION , "Peak Time History (Int1)" },
            {(long)FunctionType.FTYPE_TIME_PEAK_2xINTEGRATION , "Peak Time History (Int2)" },
            {(long)FunctionType.FTYPE_REDUCED_TACHO_TIME_HISTORY , "Reduced Tacho Time History" },
            {(long)FunctionType.FTYPE_KURTOSIS_TIME_HISTORY , "Kurtosis Time History"},
            {(long)FunctionType.FTYPE_CROSSHALFPOWER , "CrossHalfPSD"},
            {(long)FunctionType.FTYPE_ENVELOPE , "Envelope"},
            {(long)FunctionType.FTYPE_HILBERT , "Hilbert"},
            {(long)FunctionType.FTYPE_LOFAR , "Lofar"},
            {(long)FunctionType.FTYPE_DEMON , "Demon"},
            {(long)FunctionType.FTYPE_SYNCHRONOUS_SPECTRUM , "Synchronous Spectrum"},
            {(long)FunctionType.FTYPE_TIME_FREQUENCY_PEAK , "Peak Frequency Time History" },
            {(long)FunctionType.FTYPE_TACHO_SPECTRUM , "Tacho Spectrum"  },
        { (long)FunctionType.FTYPE_SYNC_TACHO_SPECTRUM ,"Synchronous Tacho Spectrum"  },

   { (long)FunctionType.FTYPE_GPS_LATITUDE_TIME_HISTORY ,"GPS Latitude Time History"},
   { (long)FunctionType.FTYPE_GPS_LONGITUDE_TIME_HISTORY ,"GPS Longitude Time History"},
   {  (long)FunctionType.FTYPE_GPS_VELOCITY_TIME_HISTORY ,"GPS Velocity Time History"},
   { (long)FunctionType.FTYPE_GPS_ALTITUDE_TIME_HISTORY ,"GPS Altitude Time History"},
   { (long)FunctionType.FTYPE_GPS_HEADING_TIME_HISTORY ,"GPS Heading Time History"},
   { (long)FunctionType.FTYPE_TACHO_TIME_HISTORY ,"Tacho Time history"},
   { (long)FunctionType.FTYPE_CANBUS_TIME_HISTORY ,"CAN-Bus Time History"},
   { (long)FunctionType.FTYPE_SOUND_POWER_TIME_HISTORY ,"Sound Power Time History"},
   { (long)FunctionType.FTYPE_SOUND_PRESSURE_TIME_HISTORY ,"Sound Pressure Time History"}
    };
        /// <summary>
        /// Has two entries and no unknown entry, so any other FreqMode value translates to
        /// "unknown".
        /// </summary>
        private static Dictionary<long, string> FreqModeStrings = new Dictionary<long, string>(){
            {(long)FreqMode.LINEAR, "Linear"},
            {(long)FreqMode.LOGARITHMIC, "Logarithmic"},
    };
        /// <summary>
        /// SIGNAL_UNDEFINED is labelled "Undefined", not "unknown", so its reverse lookup needs
        /// "Undefined".
        /// </summary>
        private static Dictionary<long, string> TriggerSignalStrings = new Dictionary<long, string>(){
            {(long)TriggerSignal.SIGNAL_UNDEFINED, "Undefined"},
            {(long)TriggerSignal.SIGNAL_SQUARE, "Square"},
            {(long)TriggerSignal.SIGNAL_SINE, "Sine"},
    };
        /// <summary>
        /// "RpmMode.RPM is labelled "RPM", and FunctionTypeStrings uses the same "RPM" for
        /// FTYPE_RPM. These never clash, because a lookup reads only the table for the given type.
        /// </summary>
        private static Dictionary<long, string> RpmModeStrings = new Dictionary<long, string>(){
            {(long)RpmMode.RPM, "RPM"},
            {(long)RpmMode.MANUAL, "Manual"},
    };
        /// <summary>
        /// The immediate variants repeat the plain labels with an "Immediate " prefix. The "&amp;"
        /// and the spaces are part of each label, so "Run Up &amp; Down" must match exactly.
        /// </summary>
        private static Dictionary<long, string> ConditionsModeStrings = new Dictionary<long, string>(){
             {(long)ConditionsMode.RUNUP, "Run Up"},
            {(long)ConditionsMode.RUNDOWN, "Run Down"},
            {(long)ConditionsMode.RUNUPDOWN, "Run Up & Down"},
            {(long)ConditionsMode.RUNDOWNUP, "Run Down & Up"},
            {(long)ConditionsMode.IMMEDIATERUNUP, "Immediate Run Up"},
            {(long)ConditionsMode.IMMEDIATERUNDOWN, "Immediate Run Down"},
            {(long)ConditionsMode.IMMEDIATERUNUPDOWN, "Immediate Run Up & Down"},
            {(long)ConditionsMode.IMMEDIATERUNDOWNUP, "Immediate Run Down & Up"},
    };
        /// <summary>
        /// The labels keep "RPM" in upper case, so a reverse lookup of "Average rpm" finds nothing
        /// and gives -1.
        /// </summary>
        private static Dictionary<long, string> RpmSaveModeStrings = new Dictionary<long, string>(){
            {(long)RpmSaveMode.START_RPM, "Start RPM"},
            {(long)RpmSaveMode.AVERAGE_RPM, "Average RPM"},
            {(long)RpmSaveMode.RPM_BY_SAMPLE, "RPM By Sample"},
    };
        /// <summary>
        /// Unlike most tables, these labels have no spaces ("ResamplingFilter", "SineReduction"),
        /// and that exact form is what the reverse lookup accepts.
        /// </summary>
        private static Dictionary<long, string> RotateMethodStrings = new Dictionary<long, string>(){
            {(long)RotateMethod.ROTATE, "Rotate"},
            {(long)RotateMethod.RESAMPLING_FILTER, "ResamplingFilter"},
            {(long)RotateMethod.SINE_REDUCTION, "SineReduction"},
    };
        /// <summary>
        /// Has two entries and no unknown entry, so other values translate to "unknown" and
        /// "unknown" translates to -1.
        /// </summary>
        private static Dictionary<long, string> ArmModeStrings = new Dictionary<long, string>(){
            {(long)ArmMode.MANUAL_ARM, "Manual Arm"},
            {(long)ArmMode.AUTO_ARM, "Auto Arm"},
    };
        /// <summary>
        /// Some labels differ from the member names: BOUND_ENTER and BOUND_EXIT show as "Zone
        /// Entry" and "Zone Exit", and SOURCE_TRIGGER shows as "Source".
        /// </summary>
        private static Dictionary<long, string> TriggerModeStrings = new Dictionary<long, string>(){
            {(long)TriggerMode.FREE_RUN, "Free Run"},
            {(long)TriggerMode.POS_SLOPE, "Positive slope"},
            {(long)TriggerMode.NEG_SLOPE, "Negative slope"},

            {(long)TriggerMode.BOUND_ENTER, "Zone Entry"},
            {(long)TriggerMode.BOUND_EXIT, "Zone Exit"},
            {(long)TriggerMode.SOURCE_TRIGGER, "Source"},
            {(long)TriggerMode.EXT_TRIGGER_POS, "Ext trigger pos edge"},
            {(long)TriggerMode.EXT_TRIGGER_NEG, "Ext trigger neg edge" },
            {(long)TriggerMode.EXT_PREARM_POS, "Ext prearm pos" },
            {(long)TriggerMode.EXT_PREARM_NEG, "Ext prearm neg" },

    };
        /// <summary>
        /// DATA_SIZE_32 and DATA_SIZE_FLOAT32 share the label "Precision 32 bit", so both display
        /// the same. A reverse lookup of that label gives whichever of the two keys the dictionary
        /// enumerates first, so the label alone cannot tell the two apart.
        /// </summary>
        private static Dictionary<long, string> DataFormatStrings = new Dictionary<long, string>(){
            { (long)DataFormat.DATA_SIZE_16, "Fast 16 bit" },
            { (long)DataFormat.DATA_SIZE_32, "Precision 32 bit" },
            { (long)DataFormat.DATA_SIZE_FLOAT32, "Precision 32 bit" }
        };
        /// <summary>
        /// Has a single entry and, like the other CAN tables below, no public Mapping property, so
        /// it is reached only through Translate with typeof(CanSignalInterpolation).
        /// </summary>
        private static Dictionary<long, string> CanSignalInterpolationStrings = new Dictionary<long, string>(){
            {(long)CanSignalInterpolation.SampleHoldType, "Sample and hold" }

        };
        /// <summary>
        /// Each label is the member name itself, so the reverse lookup takes "Standard", "Extended"
        /// or "J1939PG".
        /// </summary>
        private static Dictionary<long, string> CanSignalMessageFormatStrings = new Dictionary<long, string>(){
            {(long)CanSignalMessageFormat.Standard, "Standard"},
            {(long)CanSignalMessageFormat.Extended, "Extended"},
            {(long)CanSignalMessageFormat.J1939PG, "J1939PG"}
        };
        /// <summary>
        /// The two byte-order labels are the member names, so the reverse lookup takes "Motorola"
        /// or "Intel" exactly.
        /// </summary>
        private static Dictionary<long, string> CanSignalEndianessStrings = new Dictionary<long, string>(){
            {(long)CanSignalEndianess.Motorola, "Motorola"},
            {(long)CanSignalEndianess.Intel, "Intel"}
        };
        /// <summary>
        /// The labels drop the Type suffix of the member names, for example UnsignedType shows as
        /// "Unsigned".
        /// </summary>
        private static Dictionary<long, string> CanSignalValueTypeStrings = new Dictionary<long, string>(){
            {(long)CanSignalValueType.UnsignedType, "Unsigned"},
            {(long)CanSignalValueType.SignedType, "Signed"},
            {(long)CanSignalValueType.FloatType, "Float"},
            {(long)CanSignalValueType.DoubleType, "Double"}
        };
 
        /// <summary>
        /// Rates are in short form, so the reverse lookup takes "500k", not "500000" or "500 k".
        /// </summary>
        private static Dictionary<long, string> CanDeviceBaudRateStrings = new Dictionary<long, string>(){
            {(long)CanDeviceBaudRate.BR125k, "125k"},
            {(long)CanDeviceBaudRate.BR250k, "250k"},
            {(long)CanDeviceBaudRate.BR500k, "500k"},
            {(long)CanDeviceBaudRate.BR1M, "1M"},
        };
        /// <summary>
        /// OBD2 shows as "OBD II", and that spaced form is the text to pass back for a reverse
        /// lookup.
        /// </summary>
        private static Dictionary<long, string> CanDeviceModeStrings = new Dictionary<long, string>(){
            {(long)CanDeviceMode.CAN, "CAN"},
            {(long)CanDeviceMode.OBD2, "OBD II"},
        };


        /// <summary>
        /// Callers cast the enum to long, so Translate((long)WindowType.WIN_HANNING,
        /// typeof(WindowType)) returns "Hanning". The Type argument, not the value, picks the
        /// table, so a value of one enum passed with another enum's type is looked up in the wrong
        /// table.
        /// </summary>
        public static string Translate(long enumElement, System.Type enumType)
        {
            var enumDictionary = GetDictionaryForType(enumType);
            return GetNameOfElementFromDictionary(enumElement, enumDictionary);
        }

        /// <summary>
        /// Returns "unknown" both for a missing table and for a missing key, so callers cannot tell
        /// those cases from a real unknown entry.
        /// </summary>
        private static string GetNameOfElementFromDictionary(long enumElement, Dictionary<long, string> enumDictionary)
        {
            if (IsDictionaryNullOrWithoutKey(enumElement, enumDictionary))
            {
                return "unknown";
            }
            return enumDictionary[enumElement];
        }

        /// <summary>
        /// The null test comes first, so ContainsKey is never called on a null table. Running this
        /// check before the indexer keeps a missing key from throwing KeyNotFoundException.
        /// </summary>
        private static bool IsDictionaryNullOrWithoutKey(long enumElement, Dictionary<long, string> enumDictionary)
        {
            return enumDictionary == null || (!enumDictionary.ContainsKey(enumElement));
        }

        /// <summary>
        /// Finds the enum value, as a long, whose label equals elementName, so Translate("1/3",
        /// typeof(Octave)) gives (long)Octave.OCTAVE_3. A caller should check for -1 before casting
        /// the result back to the enum.
        /// </summary>
        public static long Translate(string elementName, System.Type enumType)
        {
            var enumDictionary = GetDictionaryForType(enumType);
            return GetElementForNameFromDictionary(elementName, enumDictionary);
        }

        /// <summary>
        /// Scans the pairs in enumeration order with ordinal, case-sensitive string equality, and
        /// the first matching pair wins. That order matters only where two keys share a label, as
        /// in DataFormatStrings. A name that matches no label, including null, gives -1.
        /// </summary>
        private static long GetElementForNameFromDictionary(string name, Dictionary<long, string> enumDictionary)
        {
            foreach (KeyValuePair<long, string> pair in enumDictionary)
            {
                if (name == pair.Value)
                {
                    return pair.Key;
                }
            }
            return -1;
        }
        /// <summary>
        /// Compares the Type by exact identity along a fixed chain. Any type not listed, including
        /// a non-enum or a nullable enum such as typeof(WindowType?), gets null, which the
        /// value-to-label Translate turns into "unknown". A new table also needs a branch here, or
        /// Translate will not find it.
        /// </summary>
        private static Dictionary<long, string> GetDictionaryForType(System.Type enumType)
        {
            if (enumType == typeof(netModeType))
            {
                return ModeTypeStrings;
            }
            else if (enumType == typeof(netModeMethod))
            {
                return ModeMethodStrings;
            }
            else if (enumType == typeof(netDirection))
            {
                return DirectionStrings;
            }
            else if (enumType == typeof(NetCoordType))
            {
                return CoordinateTypeStrings;
            }
            else if (enumType == typeof(netDataMode))
            {
                return DataModeStrings;
            }
            else if (enumType == typeof(DataSource))
            {
                return DataSourceStrings;
            }
            else if (enumType == typeof(SetupMaster))
            {
                return SetupMasterStrings;
            }
            else if (enumType == typeof(FrfMode))
            {
                return FrfModeStrings;
            }
            else if (enumType == typeof(AverageType))
            {
                return AverageTypeStrings;
            }
            else if (enumType == typeof(InputWeighting))
            {
                return InputWeightingStrings;
            }
            else if (enumType == typeof(AxisType))
            {
                return AxisTypeStrings;
            }
            else if (enumType == typeof(RangeInfo))
            {
                return RangeInfoStrings;
            }
            else if (enumType == typeof(InputUsage))
            {
                return InputUsageStrings;
            }
            else if (enumType == typeof(FunctionType))
            {
                return FunctionTypeStrings;
            }
            else if (enumType == typeof(FreqMode))
            {
                return FreqModeStrings;
            }
            else if (enumType == typeof(RpmMode))
            {
                return RpmModeStrings;
            }
            else if (enumType == typeof(ConditionsMode))
            {
                return ConditionsModeStrings;
            }
            else if (enumType == typeof(WindowType))
            {
                return WindowTypeStrings;
            }
            else if (enumType == typeof(TriggerSignal))
            {
                return TriggerSignalStrings;
            }

            else if (enumType == typeof(RpmSaveMode))
            {
                return RpmSaveModeStrings;
            }
            else if (enumType == typeof(TriggerMode))
            {
                return TriggerModeStrings;
            }
            else if (enumType == typeof(RotateMethod))
            {
                return RotateMethodStrings;
            }
            else if (enumType == typeof(ArmMode))
            {
                return ArmModeStrings;
            }
            else if (enumType == typeof(DataFormat))
            {
                return DataFormatStrings;
            }
            else if (enumType == typeof(CanDeviceBaudRate))
            {
                return CanDeviceBaudRateStrings;
            }
            else if (enumType == typeof(CanDeviceMode))
            {
                return CanDeviceModeStrings;
            }
            else if (enumType == typeof(CanSignalInterpolation))
            {
                return CanSignalInterpolationStrings;
            }
            else if (enumType == typeof(CanSignalEndianess))
            {
                return CanSignalEndianessStrings;
            }
            else if (enumType == typeof(CanSignalValueType))
            {
                return CanSignalValueTypeStrings;
            }
            else if (enumType == typeof(CanSignalMessageFormat))
            {
                return CanSignalMessageFormatStrings;
            }
            else if (enumType == typeof(Octave))
            {
                return OctaveTypeStrings;
            }
            return null;
        }

    }
}
