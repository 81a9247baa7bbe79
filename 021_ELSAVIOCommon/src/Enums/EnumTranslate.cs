using System.Collections.Generic;

namespace ELSAVIO.Common.Enums
{
    /// <summary>
    /// Two-way mapping between numeric measurement-setting codes and their display names. Each
    /// table is keyed by the enum value cast to long, so one lookup path serves every enum type.
    /// </summary>
    public static class EnumTranslate
    {
        /// <summary>
        /// These properties return the live table instances, not copies. Any entry a caller adds or
        /// removes also changes what Translate returns for every other caller.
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
        /// A duplicate key in any of these initialisers throws when the class is first used, which
        /// makes every member of EnumTranslate unusable. Each enum value may appear only once per
        /// table.
        /// </summary>
        private static Dictionary<long, string> ModeTypeStrings = new Dictionary<long, string>()
        {

            { (long)netModeType.netModeType_Undefined, "unknown" },
            { (long)netModeType.netModeType_Structural, "Structural" },
            { (long)netModeType.netModeType_Operating, "Operating" },
            { (long)netModeType.netModeType_Forced, "Forced" },
            { (long)netModeType.netModeType_Intensity, "Intensity" },
            { (long)netModeType.netModeType_UpperResidual, "Upper residual" },
            { (long)netModeType.netModeType_LowerResidual, "Lower residual" },
        };

        private static Dictionary<long, string> ModeMethodStrings = new Dictionary<long, string>()
        {
            { (long)netModeMethod.netModeMethod_Undefined, "unknown" },
            { (long)netModeMethod.netModeMethod_PeakPicking, "Peak picking" },
            { (long)netModeMethod.netModeMethod_QuadratureCut, "Quadrature cut" },
            { (long)netModeMethod.netModeMethod_AmplitudeFit, "Amplitude fit" },
            { (long)netModeMethod.netModeMethod_LSF, "Least squares fit" },
            { (long)netModeMethod.netModeMethod_CircleFit, "Circle fit" },
            { (long)netModeMethod.netModeMethod_LSCE, "Least squares complex exponential" },
            { (long)netModeMethod.netModeMethod_PolyTime, "PolyTime" },
            { (long)netModeMethod.netModeMethod_FDPI, "FDPI" },
            { (long)netModeMethod.netModeMethod_ITD, "Ibrahim time domain method" },
            { (long)netModeMethod.netModeMethod_PolyFreq, "PolyFreq" },
            { (long)netModeMethod.netModeMethod_PolyTimePlus, "PolyTime+" },
            { (long)netModeMethod.netModeMethod_PeakBand, "Peak band" },
            { (long)netModeMethod.netModeMethod_AvBand, "Average band" },
            { (long)netModeMethod.netModeMethod_NMT, "NMT" },
            { (long)netModeMethod.netModeMethod_Sweep, "Sweep" },
            { (long)netModeMethod.netModeMethod_Line, "Line" },
            { (long)netModeMethod.netModeMethod_TimeSweep, "Time Sweep" },

        };
        private static Dictionary<long, string> DirectionStrings = new Dictionary<long, string>()
        {
            { (long)netDirection.netDirection_Undefined, "unknown" },
            { (long)netDirection.netDirection_X, "X" },
            { (long)netDirection.netDirection_Y, "Y" },
            { (long)netDirection.netDirection_Z, "Z" },
            { (long)netDirection.netDirection_Radial, "Radial" },
            { (long)netDirection.netDirection_Theta, "Theta" },
            { (long)netDirection.netDirection_Phi, "Phi" },
        };
        private static Dictionary<long, string> CoordinateTypeStrings = new Dictionary<long, string>()
        {
            { (long)NetCoordType.netCoordType_undefined, "unknown" },
            { (long)NetCoordType.netCoordType_Rectangular, "Rectangular" },
            { (long)NetCoordType.netCoordType_Cylindrical, "Cylindrical" },
            { (long)NetCoordType.netCoordType_Spherical, "Spherical" },
        };
        private static Dictionary<long, string> DataModeStrings = new Dictionary<long, string>(){
            {(long)netDataMode.netDataMode_undefined, "unknown"},
            {(long)netDataMode.netDataMode_Block, "Block Mode"},
            {(long)netDataMode.netDataMode_Continuous, "Continuous Mode" }
        };
        private static Dictionary<long, string> DataSourceStrings = new Dictionary<long, string>(){
            {(long)DataSource.netDataSource_Undefined, "unknown"},
            {(long)DataSource.netDataSource_Hardware, "Hardware"},
            {(long)DataSource.netDataSource_File, "File" }
        };

        /// <summary>
        /// The Slave entry has an empty display name. A display built from this table shows nothing
        /// for it rather than "unknown".
        /// </summary>
        private static Dictionary<long, string> SetupMasterStrings = new Dictionary<long, string>(){
            {(long)SetupMaster.netSetupMaster_Undefined, "unknown"},
            {(long)SetupMaster.netSetupMaster_Slave, ""},
            {(long)SetupMaster.netSetupMaster_Master, "Master" }
        };
        /// <summary>
        /// This table has no undefined entry. A code outside these four translates to the generic
        /// "unknown" from GetNameOfElementFromDictionary.
        /// </summary>
        private static Dictionary<long, string> FrfModeStrings = new Dictionary<long, string>(){
            {(long)FrfMode.FRF_H1_MODE, "H1"},
            {(long)FrfMode.FRF_H2_MODE, "H2"} ,
            {(long)FrfMode.FRF_Hv_MODE, "Hv"} ,
            {(long)FrfMode.FRF_Hx_MODE, "Hx"} ,

        };
        private static Dictionary<long, string> WindowTypeStrings = new Dictionary<long, string>(){
            {(long)WindowType.netWindowType_Undefined, "unknown"},
            {(long)WindowType.netWindowType_Uniform, "Uniform"},
            {(long)WindowType.netWindowType_Hanning, "Hanning"},
            {(long)WindowType.netWindowType_Hamming, "Hamming"},
            {(long)WindowType.netWindowType_Flattop, "Flattop"},
            {(long)WindowType.netWindowType_Force, "Force"},
            {(long)WindowType.netWindowType_Exponential, "Exponential"},
            {(long)WindowType.netWindowType_Blackman, "Blackman"},
            {(long)WindowType.netWindowType_KaiserBessel, "Kaiser-Bessel"},
            {(long)WindowType.netWindowType_ForceExp, "Force/Exponential"},
            {(long)WindowType.netWindowType_Tukey, "Tukey"},
        };
        private static Dictionary<long, string> AverageTypeStrings = new Dictionary<long, string>(){
            {(long)AverageType.AvTyp_Undefined, "unknown"},
            {(long)AverageType.AvTyp_Linear, "Linear"},
            {(long)AverageType.AvTyp_Exponential, "Exponential"},
            {(long)AverageType.Avtyp_PeakLevelHold, "Peak level hold"},
            {(long)AverageType.Avtyp_PeakChannelHold, "Peak channel hold"},
            {(long)AverageType.Avtyp_Stable, "Stable"},
            {(long)AverageType.AvTyp_Scope, "Scope"},
            {(long)AverageType.AvTyp_PeakHold, "Peak hold"},
        };

        /// <summary>
        /// Off is the first entry here instead of an undefined value, so an unmapped weighting code
        /// is shown as "unknown" rather than "Off".
        /// </summary>
        private static Dictionary<long, string> InputWeightingStrings = new Dictionary<long, string>(){
            {(long)InputWeighting.netInWeighting_Off, "Off"},
            {(long)InputWeighting.netInWeighting_A, "A"},
            {(long)InputWeighting.netInWeighting_B, "B"},
            {(long)InputWeighting.netInWeighting_C, "C"},
            {(long)InputWeighting.netInWeighting_D, "D"},
            {(long)InputWeighting.netInWeighting_Z, "Z"},
            {(long)InputWeighting.netInWeighting_Int_A, "Int A"},
            {(long)InputWeighting.netInWeighting_Int_B, "Int B"},
            {(long)InputWeighting.netInWeighting_Int_C, "Int C"},
            {(long)InputWeighting.netInWeighting_Int_D, "Int D"},
            {(long)InputWeighting.netInWeighting_Int_Z, "Int Z"},

            {(long)InputWeighting.netInWeighting_Cfir, "C Fir"},
            {(long)InputWeighting.netInWeighting_Dfir, "D Fir"},
            {(long)InputWeighting.netInWeighting_Hfir, "H Fir"},
            {(long)InputWeighting.netInWeighting_Kfir, "K Fir"},
            {(long)InputWeighting.netInWeighting_Ufir, "User Fir"},
            {(long)InputWeighting.netInWeighting_1xInt, "1x Int"},
            {(long)InputWeighting.netInWeighting_2xInt, "2x Int"},
    };
        private static Dictionary<long, string> AxisTypeStrings = new Dictionary<long, string>(){
            {(long)AxisType.AxTyp_Undefined, "unknown"},
            {(long)AxisType.AxTyp_Equidistant, "Equidistant"},
            {(long)AxisType.AxTyp_Logarithmic, "Logarithmic"},
            {(long)AxisType.AxTyp_Categories, "Categories"},
            {(long)AxisType.AxTyp_Octaves, "Octaves"},
            {(long)AxisType.AxTyp_Arbitrary, "Arbitrary"},
        };

        private static Dictionary<long, string> RangeInfoStrings = new Dictionary<long, string>(){
            {(long)RangeInfo.netRangeInfo_InRange, "In Range"},
            {(long)RangeInfo.netRangeInfo_Overload, "Overload"},
            {(long)RangeInfo.netRangeInfo_UnderRange , "Under Range"},
    };
        private static Dictionary<long, string> InputUsageStrings = new Dictionary<long, string>(){
            {(long)InputUsage.netIUInactive, "Inactive"},
            {(long)InputUsage.netIUResponse, "Response"},
            {(long)InputUsage.netIUExcitation, "Excitation"},
    };
        private static Dictionary<long, string> OctaveTypeStrings = new Dictionary<long, string>(){
            {(long)OctaveType.Octave_OFF , "Off"},
            {(long)OctaveType.Octave_1_1 , "1/1"},
            {(long)OctaveType.Octave_1_3 , "1/3"},
            {(long)OctaveType.Octave_1_6 , "1/6"},
            {(long)OctaveType.Octave_1_12 , "1/12"},
            {(long)OctaveType.Octave_1_24 , "1/24"},
    };
        /// <summary>
        /// Display names must stay unique within this table. The reverse Translate returns the
        /// first entry whose text matches, so a repeated name would always resolve to one code.
        /// </summary>
        private static Dictionary<long, string> FunctionTypeStrings = new Dictionary<long, string>(){
            {(long)FunctionType.netFunctionType_Undefined, "unknown"},
            {(long)FunctionType.netFunctionType_TimeRecord, "Time record"},
            {(long)FunctionType.netFunctionType_TimeHistory, "Time history"},
            {(long)FunctionType.netFunctionType_Spectrum, "Spectrum"},
            {(long)FunctionType.netFunctionType_Autopower, "Autopower"},
            {(long)FunctionType.netFunctionType_Crosspower, "Crosspower"},
            {(long)FunctionType.netFunctionType_FRF, "ODS-FRF"},
            {(long)FunctionType.netFunctionType_PSD, "PSD"},
            {(long)FunctionType.netFunctionType_CrossPowerSD, "Crosspower Spectral Density"},
            {(long)FunctionType.netFunctionType_ESD, "ESD"},
            {(long)FunctionType.netFunctionType_CrossEsd, "Cross-ESD"},
            {(long)FunctionType.netFunctionType_Autocorrelation, "Autocorrelation"},
            {(long)FunctionType.netFunctionType_Crosscorrelation, "Crosscorrelation"},
            {(long)FunctionType.netFunctionType_ModeIndicatorFunction, "FRF"},
            {(long)FunctionType.netFunctionType_ImpulseResponse, "Impulse response"},
            {(long)FunctionType.netFunctionType_Coherence, "Coherence"},
            {(long)FunctionType.netFunctionType_MultipleCoherence, "Multiple coherence"},
            {(long)FunctionType.netFunctionType_PartialCoherence, "Partial coherence"},
            {(long)FunctionType.netFunctionType_VirtualCoherence, "Virtual coherence"},
            {(long)FunctionType.netFunctionType_Histogram, "Histogram"},
            {(long)FunctionType.netFunctionType_ProbabilityDistribution, "Prob. distribution"},
            {(long)FunctionType.netFunctionType_ProbabilityDensity, "Prob. density"},
            {(long)FunctionType.netFunctionType_PrincipalComponent, "Principal component"},
            {(long)FunctionType.netFunctionType_MIF, "MIF"},
            {(long)FunctionType.netFunctionType_CmplxMIF, "Complex MIF"},
            {(long)FunctionType.netFunctionType_SoundPressure, "Sound pressure"},
            {(long)FunctionType.netFunctionType_SoundPowerLevel, "Sound power level"},
            {(long)FunctionType.netFunctionType_Intensity, "Sound intensity"},
            {(long)FunctionType.netFunctionType_ParticleVelocity, "Particle velocity"},
            {(long)FunctionType.netFunctionType_Loudness, "Loudness"},
            {(long)FunctionType.netFunctionType_Roughness, "Roughness"},
            {(long)FunctionType.netFunctionType_Comfort, "Comfort"},
            {(long)FunctionType.netFunctionType_Intelligibility, "Intelligibility"},
            {(long)FunctionType.netFunctionType_ArticulationIndex , "Articulation index"},
            {(long)FunctionType.netFunctionType_SRS, "SRS"},
            {(long)FunctionType.netFunctionType_Cepstrum, "Cepstrum"},
            {(long)FunctionType.netFunctionType_CmplxCepstrum, "Complex cepstrum"},
            {(long)FunctionType.netFunctionType_Window, "Window"},
            {(long)FunctionType.netFunctionType_Weighting, "Weighting"},
            {(long)FunctionType.netFunctionType_Order, "Order"},
            {(long)FunctionType.netFunctionType_SoundPower, "Sound power"},
            { (long)FunctionType.netFunctionType_SoundEnergy, "Sound energy"  },
            {(long)FunctionType.netFunctionType_RPM, "RPM"},
            {(long)FunctionType.netFunctionType_Custom, "Custom"},
            {(long)FunctionType.netFunctionType_TimeRecAndSpectrum, "Time record+Spectrum"},
            {(long)FunctionType.netFunctionType_TimeValues , "Time Values"},
            {(long)FunctionType.netFunctionType_Profile , "Profile"},
            {(long)FunctionType.netFunctionType_Spectrum2 , "Spectrum2"},
            {(long)FunctionType.netFunctionType_Harmonic , "Harmonic"},
            {(long)FunctionType.netFunctionType_RMSTimeHistory , "RMS Time History"},
            {(long)FunctionType.netFunctionType_OASPLTimeHistory , "OASPL Time History"},
            {(long)FunctionType.netFunctionType_TimeRecordInt1, "Time record (Int1)"},
            {(long)FunctionType.netFunctionType_TimeRecordInt2, "Time record (Int2)"},
            {(long)FunctionType.netFunctionType_TimeHistoryInt1, "Time history (Int1)"},
            {(long)FunctionType.netFunctionType_TimeHistoryInt2, "Time history (Int2)"},
            {(long)FunctionType.netFunctionType_Tacho, "Tacho"},
            {(long)FunctionType.netFunctionType_RMSTimeHistoryInt1, "RMS Time History (Int1)"},
            {(long)FunctionType.netFunctionType_RMSTimeHistoryInt2, "RMS Time History (Int2)"},
            {(long)FunctionType.netFunctionType_PeakPTimeHistory, "Peak+ Time History"},
            {(long)FunctionType.netFunctionType_PeakMTimeHistory, "Peak- Time History"},
            {(long)FunctionType.netFunctionType_MeanTimeHistory, "Mean Time History"},
            {(long)FunctionType.netFunctionType_VibroDose, "Vibration Dose Value"},
            {(long)FunctionType.netFunctionType_Str, "Sound Transmission Loss"},
            {(long)FunctionType.netFunctionType_Pirii, "Pressure-residual intensity index"},
            {(long)FunctionType.netFunctionType_PeakPeakTimeHistory, "Peak-Peak Time History"},
            {(long)FunctionType.netFunctionType_PeakPeakTimeHistoryInt1, "Peak-Peak Time History (Int1)"},
            {(long)FunctionType.netFunctionType_PeakPeakTimeHistoryInt2, "Peak-Peak Time History (Int2)"},
            {(long)FunctionType.netFunctionType_PeakTimeHistory , "Peak Time History" },
            {(long)FunctionType.netFunctionType_PeakTimeHistoryInt1 , "Peak Time History (Int1)" },
            {(long)FunctionType.netFunctionType_PeakTimeHistoryInt2 , "Peak Time History (Int2)" },
            {(long)FunctionType.netFunctionType_ReducedTachoTimeHistory , "Reduced Tacho Time History" },
            {(long)FunctionType.netFunctionType_KurtosisTimeHistory , "Kurtosis Time History"},
            {(long)FunctionType.netFunctionType_CrosshalfPSD , "CrossHalfPSD"},
            {(long)FunctionType.netFunctionType_Envelope , "Envelope"},
            {(long)FunctionType.netFunctionType_Hilbert , "Hilbert"},
            {(long)FunctionType.netFunctionType_Lofar , "Lofar"},
            {(long)FunctionType.netFunctionType_Demon , "Demon"},
            {(long)FunctionType.netFunctionType_SynchronousSpectrum , "Synchronous Spectrum"},
            {(long)FunctionType.netFunctionType_PeakFrequencyTimeHistory , "Peak Frequency Time History" },
            {(long)FunctionType.netFunctionType_TachoSpectrum , "Tacho Spectrum"  },
        { (long)FunctionType.netFunctionType_SynchronousTachoSpectrum ,"Synchronous Tacho Spectrum"  },

   { (long)FunctionType.netFunctionType_GPSLatitudeTimeHistory ,"GPS Latitude Time History"},
   { (long)FunctionType.netFunctionType_GPSLongitudeTimeHistory ,"GPS Longitude Time History"},
   {  (long)FunctionType.netFunctionType_GPSVelocityTimeHistory ,"GPS Velocity Time History"},
   { (long)FunctionType.netFunctionType_GPSAltitudeTimeHistory ,"GPS Altitude Time History"},
   { (long)FunctionType.netFunctionType_GPSHeadingTimeHistory ,"GPS Heading Time History"},
   { (long)FunctionType.netFunctionType_TachoTimeHistory ,"Tacho Time history"},
   { (long)FunctionType.netFunctionType_CANTimeHistory ,"CAN-Bus Time History"},
   { (long)FunctionType.netFunctionType_SoundPowerTimeHistory ,"Sound Power Time History"},
   { (long)FunctionType.netFunctionType_SoundPressureTimeHistory ,"Sound Pressure Time History"}
    };
        /// <summary>
        /// Tables without an "unknown" entry make the reverse Translate of "unknown" return -1
        /// rather than a valid code.
        /// </summary>
        private static Dictionary<long, string> FreqModeStrings = new Dictionary<long, string>(){
            {(long)FreqMode.FreqModeLin, "Linear"},
            {(long)FreqMode.FreqModeLog, "Logarithmic"},
    };
        private static Dictionary<long, string> TriggerSignalStrings = new Dictionary<long, string>(){
            {(long)TriggerSignal.netTriggerSignal_Undefined, "Undefined"},
            {(long)TriggerSignal.netTriggerSignal_Square, "Square"},
            {(long)TriggerSignal.netTriggerSignal_Sine, "Sine"},
    };
        private static Dictionary<long, string> RpmModeStrings = new Dictionary<long, string>(){
            {(long)RpmMode.netRpmMode_Calculated, "RPM"},
            {(long)RpmMode.netRpmMode_Manually, "Manual"},
    };
        private static Dictionary<long, string> ConditionsModeStrings = new Dictionary<long, string>(){
             {(long)ConditionsMode.netCondModeRunUp, "Run Up"},
            {(long)ConditionsMode.netCondModeRunDown, "Run Down"},
            {(long)ConditionsMode.netCondModeRunUpDown, "Run Up & Down"},
            {(long)ConditionsMode.netCondModeRunDownUp, "Run Down & Up"},
            {(long)ConditionsMode.netCondModeImmRunUp, "Immediate Run Up"},
            {(long)ConditionsMode.netCondModeImmRunDown, "Immediate Run Down"},
            {(long)ConditionsMode.netCondModeImmRunUpDown, "Immediate Run Up & Down"},
            {(long)ConditionsMode.netCondModeImmRunDownUp, "Immediate Run Down & Up"},
    };
        private static Dictionary<long, string> RpmSaveModeStrings = new Dictionary<long, string>(){
            {(long)RpmSaveMode.netRpmModeStart, "Start RPM"},
            {(long)RpmSaveMode.netRpmModeAverage, "Average RPM"},
            {(long)RpmSaveMode.netRpmModeBySample, "RPM By Sample"},
    };
        private static Dictionary<long, string> RotateMethodStrings = new Dictionary<long, string>(){
            {(long)RotateMethod.RotateMethodRotate, "Rotate"},
            {(long)RotateMethod.RotateMethodResamplingFilter, "ResamplingFilter"},
            {(long)RotateMethod.RotateMethodSineReduction, "SineReduction"},
    };
        private static Dictionary<long, string> ArmModeStrings = new Dictionary<long, string>(){
            {(long)ArmMode.ARM_MANUAL, "Manual Arm"},
            {(long)ArmMode.ARM_AUTO, "Auto Arm"},
    };
        private static Dictionary<long, string> TriggerModeStrings = new Dictionary<long, string>(){
            {(long)TriggerMode.netTrigMode_FreeRun, "Free Run"},
            {(long)TriggerMode.netTrigMode_PosSlope, "Positive slope"},
            {(long)TriggerMode.netTrigMode_NegSlope, "Negative slope"},

            {(long)TriggerMode.netTrigMode_ZoneEntry, "Zone Entry"},
            {(long)TriggerMode.netTrigMode_ZoneExit, "Zone Exit"},
            {(long)TriggerMode.netTrigMode_Source, "Source"},
            {(long)TriggerMode.netExtTrigPosEdge, "Ext trigger pos edge"},
            {(long)TriggerMode.netExtTrigNegEdge, "Ext trigger neg edge" },
            {(long)TriggerMode.netExtPrearmPos, "Ext prearm pos" },
            {(long)TriggerMode.netExtPrearmNeg, "Ext prearm neg" },

    };
        /// <summary>
        /// Two codes share the text "Precision 32 bit". Translating that text back returns
        /// whichever of the two the dictionary enumerates first, so the round trip cannot tell them
        /// apart.
        /// </summary>
        private static Dictionary<long, string> DataFormatStrings = new Dictionary<long, string>(){
            { (long)DataFormatDouble.netDataFormat_DoublePrecision16Bit, "Fast 16 bit" },
            { (long)DataFormatDouble.netDataFormat_DoublePrecision32Bit, "Precision 32 bit" },
            { (long)DataFormatDouble.netDataFormat_DoublePrecisionFloat, "Precision 32 bit" }
        };
        /// <summary>
        /// The CAN tables have no public Mapping property. They are reachable only through
        /// Translate with the matching enum type.
        /// </summary>
        private static Dictionary<long, string> CanSignalInterpolationStrings = new Dictionary<long, string>(){
            {(long)NetCanSignalInterpolation.netNONE, "Sample and hold" }

        };
        private static Dictionary<long, string> CanSignalMessageFormatStrings = new Dictionary<long, string>(){
            {(long)CanSignalMessageFormat.netStandard, "Standard"},
            {(long)CanSignalMessageFormat.netExtended, "Extended"},
            {(long)CanSignalMessageFormat.netJ1939PG, "J1939PG"}
        };
        private static Dictionary<long, string> CanSignalEndianessStrings = new Dictionary<long, string>(){
            {(long)CanSignalEndianess.netMOTOROLA, "Motorola"},
            {(long)CanSignalEndianess.netINTEL, "Intel"}
        };
        private static Dictionary<long, string> CanSignalValueTypeStrings = new Dictionary<long, string>(){
            {(long)CanSignalValueType.netUnsigned, "Unsigned"},
            {(long)CanSignalValueType.netSigned, "Signed"},
            {(long)CanSignalValueType.netFloat, "Float"},
            {(long)CanSignalValueType.netDouble, "Double"}
        };
 
        /// <summary>
        /// Display names here are abbreviated: 1000 kBit is shown as "1M", not "1000k". The reverse
        /// lookup needs exactly these strings.
        /// </summary>
        private static Dictionary<long, string> CanDeviceBaudRateStrings = new Dictionary<long, string>(){
            {(long)CanDeviceBaudRate.Baudrate125kBit, "125k"},
            {(long)CanDeviceBaudRate.Baudrate250kBit, "250k"},
            {(long)CanDeviceBaudRate.Baudrate500kBit, "500k"},
            {(long)CanDeviceBaudRate.Baudrate1000kBit, "1M"},
        };
        private static Dictionary<long, string> CanDeviceModeStrings = new Dictionary<long, string>(){
            {(long)CanDeviceMode.CANMode, "CAN"},
            {(long)CanDeviceMode.OBDIIMode, "OBD II"},
        };


        /// <summary>
        /// Code to display name. Both an enum type with no table and a code missing from its table
        /// yield "unknown", so callers never receive null.
        /// </summary>
        public static string Translate(long enumElement, System.Type enumType)
        {
            var enumDictionary = GetDictionaryForType(enumType);
            return GetNameOfElementFromDictionary(enumElement, enumDictionary);
        }

        private static string GetNameOfElementFromDictionary(long enumElement, Dictionary<long, string> enumDictionary)
        {
            // A null table and a missing key are handled together. An unregistered type and an
            // unregistered value look the same to the caller.
            if (IsDictionaryNullOrWithoutKey(enumElement, enumDictionary))
            {
                return "unknown";
            }
            return enumDictionary[enumElement];
        }

        private static bool IsDictionaryNullOrWithoutKey(long enumElement, Dictionary<long, string> enumDictionary)
        {
            return enumDictionary == null || (!enumDictionary.ContainsKey(enumElement));
        }

        /// <summary>
        /// Display name to code. The match is exact and case-sensitive, and -1 means no entry
        /// carries that text. Example: "Hanning" with typeof(WindowType) gives the Hanning code,
        /// while "hanning" gives -1.
        /// </summary>
        public static long Translate(string elementName, System.Type enumType)
        {
            var enumDictionary = GetDictionaryForType(enumType);
            return GetElementForNameFromDictionary(elementName, enumDictionary);
        }

        /// <summary>
        /// Linear scan over the values, because the tables are indexed by code only. When several
        /// codes share a name, the first one enumerated wins.
        /// </summary>
        private static long GetElementForNameFromDictionary(string name, Dictionary<long, string> enumDictionary)
        {
            // The table is not checked for null here. For a type that GetDictionaryForType does
            // not recognise, the foreach throws NullReferenceException instead of returning -1.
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
        /// Matches on exact System.Type equality. A type missing from this chain returns null, so
        /// each new table must also be added here to become reachable through Translate.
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
            // Null is the signal for "no table for this type". The forward Translate turns it into
            // "unknown".
            return null;
        }

    }
}
