/*
 * Declares the integer codes that the acquisition, analysis, licensing, messaging and
 * project-browser code pass between each other, as enums with no behaviour and no shared state.
 * Several enums start at an offset rather than at zero, for example 1000 for function types, 6000
 * for menu commands and 0x80 for grouping keys, so their zero value is not a named member. Enums
 * marked ComVisible carry a fixed Guid, so COM callers bind to the same type in every build and
 * read the numbers as they stand. Some enums copy values from FunctionType or from enums in the
 * acquisition file, and a cast between them keeps its meaning only while those values stay equal.
 */
using System;
using System.Runtime.InteropServices;

namespace ELSAVIO.Common.Enums
{
    #region Mode Tracking
    /// <summary>
    /// COM clients see these numbers as they are, so changing an existing value breaks compiled
    /// callers. Values run from 0x07D0 (2000) to 0x07D6 (2006).
    /// </summary>
    [Guid("79EE7A42-4BFB-4FB5-A834-4C864207BCB8")]
    [ComVisible(true)]
    public enum ExtremalClass
    {
        /// <summary>
        /// INPUT_RANGE (2000) and MAXIMAL_INPUT_RANGE (2001) come first. The fixed levels follow,
        /// from 0x07D2 (2002) for 10V to 0x07D6 (2006) for 10mV, so a larger code names a smaller
        /// voltage and comparing codes does not compare levels.
        /// </summary>
        INPUT_RANGE = 0x07D0,
        MAXIMAL_INPUT_RANGE = 0x07D1,
        EXTREMAL_10V = 0x07D2,
        EXTREMAL_5V = 0x07D3,
        EXTREMAL_1V = 0x07D4,
        EXTREMAL_100mV = 0x07D5,
        EXTREMAL_10mV = 0x07D6
    }
    #endregion

    /// <summary>
    /// None (0) is the default, for when no dialog is chosen.
    /// </summary>
    public enum FileDialogsType
    {
        None = 0,
        /// <summary>
        /// The dialog codes run from 1 to 13 with no gap, so a new dialog kind takes 14 and leaves
        /// every existing code unchanged.
        /// </summary>
        ProjectOpen = 1,
        ProjectOpenTemplate = 2,
        ProjectOpenViewer = 3,
        ProjectAdd = 4,
        ProjectSave = 5,
        DataExImportWS = 6,
        DataExExportWS = 7,
        LoadSetup = 8,
        SaveSetup = 9,
        LoadFormatBrowser = 10,
        SaveFormatBrowser = 11,
        AddLinkToRecording = 12,
        FilterSave = 13
    }

    /// <summary>
    /// LINEAR 0 and LOGARITHMIC 1 equal SteppedType's STEPTYPE_LINEAR and STEPTYPE_LOGARITHMIC, so
    /// a cast between those two enums keeps its meaning. SweepType uses 0x115 and 0x116 instead, so
    /// casting a FreqMode to SweepType gives no named member.
    /// </summary>
    public enum FreqMode
    {
        LINEAR = 0,
        LOGARITHMIC = 1
    }

    #region Calcualtor
    [Guid("C76552E0-E9C9-4984-B992-5DE43151923A")]
    [ComVisible(true)]
    public enum FrfMode
    {
        /// <summary>
        /// The four estimator codes are 0 to 3 in declaration order, so default(FrfMode) and any
        /// unset field read as FRF_H1 rather than as an unset value.
        /// </summary>
        FRF_H1 = 0,
        FRF_H2 = 1,
        FRF_HV = 2,
        FRF_HX = 3
    };
    #endregion

    #region DataCollection
    [Guid("8E35CB6E-4AC9-4845-8109-6DD21EAFD6E9")]
    [ComVisible(true)]
    public enum FunctionType
    {
        /// <summary>
        /// FTYPE_UNKNOWN is 0x3E8 (1000), the bottom of the first block, so a default(FunctionType)
        /// of 0 is not a member and ToString gives "0". The first block then runs without gaps up
        /// to 0x461 (1121), 122 codes in all.
        /// </summary>
        FTYPE_UNKNOWN = 0x3E8,
        FTYPE_TIME = 0x3E9,
        FTYPE_SPECTRUM = 0x3EA,
        FTYPE_AUTOPOWER = 0x3EB,
        /// <summary>
        /// 0x3EC (1004) is copied by SDOFFunctionTypes, MDOFFunctionTypes and ODSFunctionTypes, so
        /// changing it here breaks the casts between those enums and this one.
        /// </summary>
        FTYPE_CROSSPOWER = 0x3EC,
        FTYPE_PSD = 0x3ED,
        FTYPE_CROSSPSD = 0x3EE,
        FTYPE_ESD = 0x3EF,
        FTYPE_CROSSESD = 0x3F0,
        FTYPE_AUTOCORR = 0x3F1,
        FTYPE_CROSSCORR = 0x3F2,
        /// <summary>
        /// FTYPE_FRF 0x3F3 (1011) is copied by the same three subset enums, so it must keep this
        /// value.
        /// </summary>
        FTYPE_FRF = 0x3F3,
        FTYPE_IMPULSE_RESP = 0x3F4,
        FTYPE_COHERENCE = 0x3F5,
        FTYPE_MULT_COHERENCE = 0x3F6,
        FTYPE_PART_COHERENCE = 0x3F7,
        FTYPE_VIRT_COHERENCE = 0x3F8,
        FTYPE_HISTOGRAM = 0x3F9,
        FTYPE_PROB_DIST = 0x3FA,
        FTYPE_PROB_DENS = 0x3FB,
        FTYPE_PRINCIPAL_COMP = 0x3FC,
        FTYPE_MIF = 0x3FD,
        FTYPE_COMPLEX_MIF = 0x3FE,
        FTYPE_SOUND_PRESS = 0x3FF,
        FTYPE_SOUND_PWR_LVL = 0x400,
        FTYPE_SOUND_INTENSITY = 0x401,
        FTYPE_PART_VELOCITY = 0x402,
        FTYPE_LOUDNESS = 0x403,
        FTYPE_ROUGHNESS = 0x404,
        FTYPE_COMFORT = 0x405,
        FTYPE_INTELLIGIBILITY = 0x406,
        FTYPE_ARTICULATION = 0x407,
        FTYPE_SRS = 0x408,
        FTYPE_CEPSTRUM = 0x409,
        FTYPE_COMPLEX_CEPSTRUM = 0x40A,
        FTYPE_WINDOW = 0x40B,
        FTYPE_WEIGHTING = 0x40C,
        FTYPE_ORDER = 0x40D,
        FTYPE_SOUND_POWER = 0x40E,
        FTYPE_RPM = 0x40F,
        FTYPE_CUSTOM = 0x410,
        FTYPE_TIME_FFT = 0x411,
        FTYPE_TIMEVALUES = 0x412,
        FTYPE_PROFILE = 0x413,
        FTYPE_SPECTRUM2 = 0x414,
        FTYPE_HARMONIC = 0x415,
        FTYPE_RMS_TIME_HISTORY = 0x416,
        FTYPE_OASPL_TIME_HISTORY = 0x417,
        FTYPE_1xINTEGRATION = 0x418,
        FTYPE_2xINTEGRATION = 0x419,
        FTYPE_AITACHO = 0x41A,
        FTYPE_RMS_TIME_HISTORY_1xINTEGRATION = 0x41B,
        FTYPE_RMS_TIME_HISTORY_2xINTEGRATION = 0x41C,
        FTYPE_TIME_PEAK_POS = 0x41D,
        FTYPE_TIME_PEAK_NEG = 0x41E,
        FTYPE_MEAN_TIME_HISTORY = 0x41F,
        FTYPE_VDV = 0x420,
        FTYPE_SOUND_TRANSMISSIONLOSS = 0x421,
        FTYPE_SOUND_DPL0 = 0x422,
        FTYPE_TIME_PEAK_PEAK = 0x423,
        FTYPE_TIME_PEAK_PEAK_1xINTEGRATION = 0x424,
        FTYPE_TIME_PEAK_PEAK_2xINTEGRATION = 0x425,
        FTYPE_TIME_PEAK = 0x426,
        FTYPE_TIME_PEAK_1xINTEGRATION = 0x427,
        FTYPE_TIME_PEAK_2xINTEGRATION = 0x428,
        FTYPE_REDUCED_TACHO_TIME_HISTORY = 0x429,
        FTYPE_KURTOSIS_TIME_HISTORY = 0x42A,
        /// <summary>
        /// FTYPE_CROSSHALFPOWER 0x42B (1067) is the third code copied by SDOFFunctionTypes and
        /// MDOFFunctionTypes, and it is also in ODSFunctionTypes.
        /// </summary>
        FTYPE_CROSSHALFPOWER = 0x42B,
        FTYPE_ENVELOPE = 0x42C,
        FTYPE_HILBERT = 0x42D,
        FTYPE_LOFAR = 0x42E,
        FTYPE_DEMON = 0x42F,
        FTYPE_ODSFRF = 0x430,
        FTYPE_SYNCHRONOUS_SPECTRUM = 0x431,
        FTYPE_TIME_FREQUENCY_PEAK = 0x432,
        FTYPE_TACHO_SPECTRUM = 0x433,
        FTYPE_SYNC_TACHO_SPECTRUM = 0x434,
        FTYPE_TIME_HISTORY = 0x435,
        FTYPE_HISTORY_1xINTEGRATION = 0x436,
        FTYPE_HISTORY_2xINTEGRATION = 0x437,
        FTYPE_SOUND_ENERGY = 0x438,
        FTYPE_TRANSPOS_SPECMTRX = 0x439,
        FTYPE_INDEX = 0x43A,
        FTYPE_TEST_PROGRESS = 0x43B,
        FTYPE_AUTO_SPECTRUM_BUFFERED = 0x43C,
        FTYPE_IMAGINARY_IMPULSE = 0x43D,
        FTYPE_RESPONSE_SN_RATIO = 0x43E,
        FTYPE_RESPONSE_RMS_SN_RATIO = 0x43F,
        FTYPE_COHERENT_OUTPUT_POWER = 0x440,
        FTYPE_OUTPUT_POWER = 0x441,
        FTYPE_RESPONSE_VOLTAGE = 0x442,
        FTYPE_RESPONSE_VELOCITY = 0x443,
        FTYPE_REFERENCE_VOLTAGE = 0x444,
        FTYPE_RESPONSE_CURRENT = 0x445,
        FTYPE_REFERENCE_CURRENT = 0x446,
        FTYPE_RESPONSE_DISPLACEMENT = 0x447,
        FTYPE_RMS_VOLTAGE = 0x448,
        FTYPE_COUNT = 0x449,
        FTYPE_MAX_SPECTRUM = 0x44A,
        FTYPE_PEAK_MODE = 0x44B,
        FTYPE_FIRST_PEAK_TRACK = 0x44C,
        FTYPE_SECOND_PEAK_TRACK = 0x44D,
        FTYPE_THIRD_PEAK_TRACK = 0x44E,
        FTYPE_FOURTH_PEAK_TRACK = 0x44F,
        FTYPE_FIFTH_PEAK_TRACK = 0x450,
        FTYPE_ORDER_TRACK_MAGNITUDE = 0x451,
        FTYPE_ORDER_TRACK_MAGNITUDE_VS_RPM = 0x452,
        FTYPE_ORDER_TRACK_PHASE_RIPPLE = 0x453,
        FTYPE_ORDER_TRACK_PHASE_RIPPLE_VS_RPM = 0x454,
        FTYPE_ORDER_AUTO_THRESHOLDED = 0x455,
        FTYPE_ACCELERANCE = 0x456,
        FTYPE_ADMITTANCE = 0x457,
        FTYPE_COMPLIANCE = 0x458,
        FTYPE_MECH_P_IMPEDANCE = 0x459,
        FTYPE_TRANSMISSIBILITY = 0x45A,
        FTYPE_QUOTIENT_ABS = 0x45B,
        FTYPE_QUOTIENT_PHASE = 0x45C,
        FTYPE_PRODUCT_ABS = 0x45D,
        FTYPE_PRODUCT_PHASE = 0x45E,
        FTYPE_NUMERIC_EXPRESSION = 0x45F,
        FTYPE_INTERNAL_USE_ONLY3 = 0x460,
        /// <summary>
        /// This is the last code of the first block, so the next free code there is 0x462 (1122).
        /// </summary>
        FTYPE_INTERNAL_USE_ONLY4 = 0x461,
        /// <summary>
        /// GPS, tacho, CAN bus and sound history types start at 0x17C0 (6080), apart from the 0x3E8
        /// block. Adding to the first block must stop below this range.
        /// </summary>
        FTYPE_GPS_LATITUDE_TIME_HISTORY = 0x17C0,
        FTYPE_GPS_LONGITUDE_TIME_HISTORY = 0x17C1,
        FTYPE_GPS_VELOCITY_TIME_HISTORY = 0x17C2,
        FTYPE_GPS_ALTITUDE_TIME_HISTORY = 0x17C3,
        FTYPE_GPS_HEADING_TIME_HISTORY = 0x17C4,
        FTYPE_TACHO_TIME_HISTORY = 0x17C5,
        FTYPE_CANBUS_TIME_HISTORY = 0x17C6,
        FTYPE_SOUND_POWER_TIME_HISTORY = 0x17C7,
        /// <summary>
        /// The second block runs without gaps from 0x17C0 to 0x17C8 (6080 to 6088), so its next
        /// free code is 0x17C9.
        /// </summary>
        FTYPE_SOUND_PRESSURE_TIME_HISTORY = 0x17C8
    }
    #endregion

    #region Project Objects

    #region GeometryType
    /// <summary>
    /// GeometryTypes and ModeTypes both number five kinds from 1 to 5, so the same integer names a
    /// geometry kind in one and a mode kind in the other. A stored code needs its enum type to be
    /// read.
    /// </summary>
    public enum GeometryTypes
    {
        /// <summary>
        /// Values start at 1, so 0 is not a valid type.
        /// </summary>
        eGeometryType = 1,
        eComponentType = 2,
        eNodeType = 3,
        eLineType = 4,
        eTriangleType = 5
    };
    #endregion

    #region ModeType
    /// <summary>
    /// Each mode kind here is 5 below the eDataRowType member of the same name (eModeType 1 and
    /// Mode 6, eShapeType 5 and Shapes 10), so a direct cast between the two enums changes the
    /// meaning.
    /// </summary>
    public enum ModeTypes
    {
        /// <summary>
        /// Values start at 1, so 0 is not a valid type.
        /// </summary>
        eModeType = 1,
        eOriginParticipationType = 2,
        eParticipationType = 3,
        eOriginShapeType = 4,
        eShapeType = 5
    };
    #endregion

    #endregion

    /// <summary>
    /// The standard numbers start at 100, so 0 is not a valid value.
    /// </summary>
    public enum ISO_374x
    {
        /// <summary>
        /// The three standards are 100, 101 and 102 in a row, so a range check of 100 to 102
        /// accepts exactly the defined members.
        /// </summary>
        ISO_3741 = 100,
        ISO_3744 = 101,
        ISO_3746 = 102
    }

    /// <summary>
    /// The surface values 1000 and 2000 do not overlap the ISO_374x values 100 to 102.
    /// </summary>
    public enum ISO_374x_Surface
    {
        SPHERICAL = 1000,
        PARALLELEPIPED = 2000,
        /// <summary>
        /// NOT_APPLY_CUSTOM is 3000 and keeps the step of 1000 after SPHERICAL and PARALLELEPIPED.
        /// </summary>
        NOT_APPLY_CUSTOM = 3000
    }

    #region Calibration
    public enum InputMode
    {
        /// <summary>
        /// Every mode except UNKNOWN lies in 0x82 to 0x8A (130 to 138), so 0 means no mode was set.
        /// </summary>
        INPUTMODE_UNKNOWN = 0x0,
        /// <summary>
        /// Codes 1 to 0x81 have no member, so a stored 1 or 2 read as InputMode is undefined rather
        /// than voltage or ICP. The codes 0x82 to 0x88 are also ProjectBrowserWorkspaceGrouping
        /// keys, so 0x82 is INPUTMODE_VOLTAGE here and keyGroupByReferenceChannel there.
        /// </summary>
        INPUTMODE_VOLTAGE = 0x82,
        INPUTMODE_ICP = 0x83,
        INPUTMODE_CHARGE = 0x84,
        INPUTMODE_MICROPHONE = 0x85,
        INPUTMODE_200VMICROPHONE = 0x86,
        INPUTMODE_TACHO = 0x87,
        INPUTMODE_STRAIN = 0x88,
        INPUTMODE_TEMPERATURE = 0x89,
        INPUTMODE_BRIDGE = 0x8A
    }
    #endregion

    #region DataNCollection
    [Guid("0721CB0D-3CD2-4402-977E-37E8B6DAB1E2")]
    [ComVisible(true)]
    public enum InputUsage
    {
        /// <summary>
        /// INPUT_INACTIVE is 0, so default(InputUsage) is inactive. The usages that take part run
        /// from 1 to 4.
        /// </summary>
        INPUT_INACTIVE = 0,
        INPUT_RESPONSE = 1,
        INPUT_EXCITATION = 2,
        INPUT_LEFT_EAR = 3,
        INPUT_RIGHT_EAR = 4
    }
    #endregion
        
    #region Settings
    [Guid("269C96A3-31C5-424D-83FF-1BD16AFCA5F4")]
    [ComVisible(true)]
    public enum InputWeighting
    {
        /// <summary>
        /// WEIGHTING_NONE 105 and EXT_WEIGHTING_A, B and C (106 to 108) equal WeightingType's
        /// WEIGHTING_OFF, A, B and C (0x69 to 0x6C). Code 109 is EXT_WEIGHTING_D here but
        /// WEIGHTING_Z there, and EXT_WEIGHTING_Z 110 has no match there, so a cast between the two
        /// enums keeps the meaning only up to 108.
        /// </summary>
        WEIGHTING_NONE = 105,
        EXT_WEIGHTING_A = 106,
        EXT_WEIGHTING_B = 107,
        EXT_WEIGHTING_C = 108,
        EXT_WEIGHTING_D = 109,
        EXT_WEIGHTING_Z = 110,
        /// <summary>
        /// The internal weightings are their external twins plus 12, for example EXT_WEIGHTING_A
        /// 106 and INT_WEIGHTING_A 118. Code that maps one to the other by offset depends on this.
        /// </summary>
        INT_WEIGHTING_A = 118,
        INT_WEIGHTING_B = 119,
        INT_WEIGHTING_C = 120,
        INT_WEIGHTING_D = 121,
        INT_WEIGHTING_Z = 122,
        /// <summary>
        /// FIR and integration weightings start at 0x1401 (5121), apart from the 105 to 122 block.
        /// The values 111 to 117 are not used between the external (106 to 110) and internal (118
        /// to 122) weightings.
        /// </summary>
        WEIGHTING_C_FIR = 0x1401,
        WEIGHTING_D_FIR = 0x1402,
        WEIGHTING_H_FIR = 0x1403,
        WEIGHTING_K_FIR = 0x1404,
        WEIGHTING_USER_FIR = 0x1405,
        WEIGHTING_1X_INT = 0x1406,
        /// <summary>
        /// WEIGHTING_2X_INT 0x1407 (5127) ends the second block, which runs without gaps from
        /// 0x1401, so the next free code there is 0x1408.
        /// </summary>
        WEIGHTING_2X_INT = 0x1407
    }
    #endregion

    /// <summary>
    /// Feature numbers run from 1 to 88 with no gaps. Two names share 23, so there are 89 members
    /// over 88 distinct values, and the next free number is 89. The explicit int base is the
    /// default one, so the values cross COM as 32-bit integers.
    /// </summary>
    [Guid("500F0862-2411-4D36-B0D1-6F91FB3E3E45")]
    [ComVisible(true)]
    public enum LicenseFeatures : int
    {
        MM_NVH_DISPLAY = 1,
        MM_NVH_ANIMATION = 2,
        MM_NVH_WIZ_GEOMETRY = 3,
        MM_NVH_WIZ_ODS = 4,
        MM_NVH_WIZ_SDOF = 5,
        MM_NVH_MIMO = 6,
        MM_NVH_BROWSER = 7,
        MM_NVH_POSTPROCESSING = 8,
        MM_NVH_FILE_SOT = 9,
        MM_NVH_MANAGER = 10,
        MM_NVH_CALCULATOR = 11,
        MM_NVH_FILE_TDF = 12,
        MM_NVH_FILE_ADF = 13,
        MM_NVH_FILE_DDA = 14,
        MM_NVH_FILE_LUTIN = 15,
        MM_NVH_FILE_PULSE = 16,
        MM_NVH_FILE_RPC = 17,
        MM_NVH_FILE_SDF = 18,
        MM_NVH_FILE_VCP = 19,
        MM_NVH_FILE_UNIVERSAL = 20,
        MM_NVH_UNITS = 21,
        MM_NVH_USERPROG = 22,
        MM_NVH_ACQ_AGILENT = 23,
        /// <summary>
        /// Shares the value 23 with MM_NVH_ACQ_AGILENT, so both names are the same feature: a
        /// switch cannot have a case for each, and Enum.GetName or ToString on 23 may return either
        /// name. Give any new feature its own number.
        /// </summary>
        MM_NVH_WIZ_ACQUISITION = 23,
        MM_NVH_WIZ_POLYREF = 24,
        MM_NVH_WIZ_IMPACT = 25,
        MM_NVH_WIZ_REPORTING = 26,
        MM_NVH_WIZ_THROUGHPUT = 27,
        MM_NVH_WATERFALL = 28,
        MM_NVH_WORKSPACE = 29,
        MM_NVH_WIZ_SRS = 30,
        MM_NVH_FILE_OROS = 31,
        MM_NVH_WIZ_OCTAVE = 32,
        MM_NVH_WIZ_RPMSPLINEFIT = 33,
        MM_NVH_WIZ_ORDERTRACKING = 34,
        MM_NVH_WIZ_WATERFALL = 35,
        MM_NVH_WIZ_THIRDOCTAVE = 36,
        MM_NVH_FILE_TEAC = 37,
        MM_NVH_FILE_CADAX = 38,
        MM_NVH_ACQ_SPECTRUMINSTR = 39,

        MM_NVH_ACQ_TEAC = 40,

        /// <summary>
        /// The channel packs are numbered by pack. Pack 1 of the 16-channel series has no member
        /// here.
        /// </summary>
        MM_NVH_CHANNELS_16_PACK_2 = 41,
        MM_NVH_CHANNELS_16_PACK_3 = 42,
        MM_NVH_CHANNELS_16_PACK_4 = 43,
        MM_NVH_CHANNELS_16_PACK_5 = 44,
        MM_NVH_CHANNELS_16_PACK_6 = 45,
        
        MM_NVH_WIZ_ROTATEACQ = 46,
        MM_NVH_FILE_FAMOS = 47,

        /// <summary>
        /// Release members (48, 77, 85, 86 and 88) share the one numbering with the features, so a
        /// new release or feature member needs a number that neither kind has used.
        /// </summary>
        MM_NVH_24_RELEASE = 48,
        MM_NVH_AG35670 = 49,

        MM_AI = 50,
        MM_NVH_WIZ_STEPPEDSINE = 51,
        MM_NVH_WIZ_RANDOMREDUCTION = 52,
        MM_NVH_WIZ_PASSBYNOISE = 53,
        
        /// <summary>
        /// The 96, 192, 384 and 768 channel packs are 54 to 57 in that order, each only as pack 1.
        /// They are separate from the 16-channel packs at 41 to 45.
        /// </summary>
        MM_NVH_CHANNELS_96_PACK_1 = 54,
        MM_NVH_CHANNELS_192_PACK_1 = 55,
        MM_NVH_CHANNELS_384_PACK_1 = 56,
        MM_NVH_CHANNELS_768_PACK_1 = 57,

        MM_NVH_WIZ_SINRED = 58,
        MM_NVH_ACQ_NI = 59,
        MM_NVH_ACQ_AUDIO = 60,
        MM_NVH_N2216DISK = 61,

        MM_NVH_WIZ_SHOCKCAPTURE = 62,
        MM_NVH_AITACHO = 63,
    
		MM_NVH_SOUNDQUALITY = 64,

		MM_NVH_ACQ_VIBPILOT = 65,
		MM_NVH_SOUNDPOWER = 66,
		MM_NVH_SOUNDINTENSITY = 67,
		MM_NVH_TEMPERATURELOGGING = 68,

        /// <summary>
        /// MINUS_4 and MINUS_8 are 69 and 70, while MINUS_2 is 79. These three are not contiguous,
        /// so a range check over 69 to 70 misses MINUS_2.
        /// </summary>
        MM_NVH_CHANNELS_MINUS_4_PACK_1 = 69,
        MM_NVH_CHANNELS_MINUS_8_PACK_1 = 70,

        MM_NVH_PLSCE = 71,
        MM_NVH_PLSCF = 72,
        MM_NVH_NET_LICENSE_SERVER = 73,

        MM_NVH_BALANCING = 74,
        MM_NVH_MASSPROPS = 75,
        MM_NVH_SONAR = 76,

        MM_NVH_50_RELEASE = 77,

        MM_NVH_VCSV = 78,
        MM_NVH_CHANNELS_MINUS_2_PACK_1 = 79,
        MM_NVH_NONLINEAR_MODAL = 80,
        MM_NVH_IMPEDANCE_TUBE = 81,
        MM_NVH_GPS = 82,
        MM_NVH_CAN_BUS = 83,
        MM_NVH_FREQUENCY_CHECK = 84,
		MM_NVH_54_RELEASE = 85,
		MM_NVH_55_RELEASE = 86,
        MM_NVH_BOLLARDSCAN_ANALYSIS = 87,

        MM_NVH_56_RELEASE = 88
    }

    #region Modal

    public enum MDOFFunctionTypes
    {
        /// <summary>
        /// These values must stay equal to the FunctionType members of the same name (0x3F3 = 1011,
        /// 0x3EC = 1004, 0x42B = 1067), so a cast between the two enums keeps its meaning. Change
        /// them only together.
        /// </summary>
        FTYPE_FRF = 0x3F3,
        /// <summary>
        /// SDOFFunctionTypes declares the same three names with the same values, so MDOF and SDOF
        /// codes also cast into each other unchanged.
        /// </summary>
        FTYPE_CROSSPOWER = 0x3EC,
        FTYPE_CROSSHALFPOWER = 0x42B
    }


    #endregion

    #region MI

    [Guid("0DA2058B-4C6A-4C01-AF33-28A9740DD373")]
    [ComVisible(true)]
    public enum MICommandId
    {
        /// <summary>
        /// Command ids run without gaps from 6000 to 6015 (16 codes), with Unknown as the lowest,
        /// so default(MICommandId) of 0 is not a member and the next free id is 6016. ManagerEvent
        /// codes stop at 0x13B (315), well below this range.
        /// </summary>
        Unknown = 6000,
        New = 6001,
        Open = 6002,
        Add = 6003,
        Save = 6004,
        SaveAs = 6005,
        Import = 6006,
        Export = 6007,
        Help = 6008,
        Exit = 6009,
        Options = 6010,
        Calculator = 6011,
        Units = 6012,
        ReportingWizard = 6013,
        UserProgEditor = 6014,
        OpenTemplate = 6015
    }
    #endregion

    #region DataCollection

    public enum ODSFunctionTypes
    {
        /// <summary>
        /// Each value copies the FunctionType member of the same name, so a FunctionType can be
        /// cast here and back unchanged. This list holds only a subset, and a cast FunctionType
        /// outside it has no named member.
        /// </summary>
        FTYPE_FRF = 0x3F3,
        FTYPE_COHERENCE = 0x3F5,
        FTYPE_CROSSPOWER = 0x3EC,
        FTYPE_CROSSHALFPOWER = 0x42B,
        FTYPE_SPECTRUM = 0x3EA,
        FTYPE_SYNCHRONOUS_SPECTRUM = 0x431,
        FTYPE_TACHO_SPECTRUM = 0x433,
        FTYPE_SYNC_TACHO_SPECTRUM = 0x434,
        FTYPE_ORDER = 0x40D,
        FTYPE_ODSFRF = 0x430,
        /// <summary>
        /// FTYPE_TIME, though declared near the end, is the lowest value here at 0x3E9 (1001), and
        /// FTYPE_SYNC_TACHO_SPECTRUM 0x434 (1076) is the highest. Enum.GetValues sorts by value, so
        /// a list built from it starts with FTYPE_TIME, not with FTYPE_FRF.
        /// </summary>
        FTYPE_TIME = 0x3E9,
        FTYPE_PSD = 0x3ED,
        FTYPE_ESD = 0x3EF,
        FTYPE_CROSSESD = 0x3F0
    }
    #endregion

    #region MI
    [Guid("abfa399b-d04c-4351-a24e-8e24170d454b")]
    [ComVisible(true)]
    public enum ManagerEvent
    {
        /// <summary>
        /// None is 0 and is the default. No other member lies between it and MM_EVENT_BASE 0x32.
        /// </summary>
        None = 0,
        /// <summary>
        /// MM_EVENT_BASE is a named code too. Every real event is numbered above it.
        /// </summary>
        MM_EVENT_BASE = 0x32,
        MM_EVENT_REFRESH_PROJECTBROWSER = 0x33,
        MM_EVENT_GET_ACTIVE_WORKSPACE = 0x34,
        MM_EVENT_SET_ACTIVE_WORKSPACE = 0x35,
        MM_EVENT_SET_PROJECT_NAME = 0x36,
        MM_EVENT_GET_PROJECT_NAME = 0x37,
        MM_EVENT_GET_ACTIVE_SPREADPROPERTIES = 0x38,
        MM_EVENT_IS_RUNNING = 0x39,
        /// <summary>
        /// After MM_EVENT_RESTORE 0x3A the next member is 60 (0x3C), so 0x3B has no name.
        /// Enum.IsDefined returns false for it, and ToString gives "59".
        /// </summary>
        MM_EVENT_RESTORE = 0x3A,
        /// <summary>
        /// Many multiples of ten are written in decimal (60 = 0x3C, 70 = 0x46, 100 = 0x64, 220 =
        /// 0xDC) among hex neighbours. Convert them to hex before you look for a free code or check
        /// the order.
        /// </summary>
        MM_EVENT_LOAD_LAYOUT = 60,
        MM_EVENT_GET_APP_NAME = 0x3D,
        MM_EVENT_GET_SELECTED_MEASUREMENTS = 0x3E,
        MM_EVENT_GET_WINDOW_LIFETIME = 0x3F,
        MM_EVENT_PRINT_DATA = 0x40,
        MM_EVENT_DISPLAY_SHOWOPEN = 0x41,
        MM_EVENT_DISPLAY_SHOWSAVE = 0x42,
        MM_EVENT_REMOVE_MDIWND = 0x43,
        MM_EVENT_ADD_MRUFILE = 0x44,
        MM_EVENT_UPDATE_MAIN_CAPTION = 0x45,
        MM_EVENT_PROJECT_NUMBER = 70,
        MM_EVENT_CLOSE_PROJECT = 0x47,
        MM_EVENT_CREATE_PROJECT = 0x48,
        MM_EVENT_LOAD_PROJECT = 0x49,
        MM_EVENT_REMOVE_CHILD_ALLOWED = 0x4A,
        MM_EVENT_2D_INIT = 0x4B,
        MM_EVENT_ACTION = 0x4C,
        MM_EVENT_SELCHANGE_COMBOBOX = 0x4D,
        MM_EVENT_CLEAN_LAYOUT = 0x4E,
        MM_EVENT_REFRESH_LAYOUTS = 0x4F,
        MM_EVENT_REFRESH_BROWSERLAYOUTS = 80,
        MM_EVENT_LOAD_SETUP = 0x51,
        MM_EVENT_SET_DEFAULT_SETUP = 0x52,
        MM_EVENT_CLOSE_TOPMOST = 0x53,
        MM_EVENT_UPDATE_AVG_SB = 0x54,
        MM_EVENT_UPDATE_MODE_SB = 0x55,
        MM_EVENT_UPDATE_TRIGGERING_SB = 0x56,
        MM_EVENT_UPDATE_TP_SB = 0x57,
        MM_EVENT_IS_ACQUISITION_RUNNING = 0x58,
        MM_EVENT_UPDATEVIEWER_DATA = 0x59,
        MM_EVENT_REFRESH_WORKINGFOLDER = 90,
        MM_EVENT_REMOTE_CMD = 0x5B,
        MM_EVENT_SAVE_COMPONENTS = 0x5C,
        MM_EVENT_LOAD_COMPONENTS = 0x5D,
        MM_EVENT_2D_GROUP_NAME = 0x5E,
        MM_EVENT_RECYCLEBIN_FLAG = 0x5F,
        MM_EVENT_TRANSFERWS_PROJECTBROWSER = 0x60,
        MM_EVENT_TRANSFERWS_IMPACT = 0x61,
        MM_EVENT_UPDATE_CALIBRATION_INFO = 0x62,
        MM_EVENT_INIT_ACQUISITION_BUTTONS = 0x63,
        MM_EVENT_INIT_ACQUISITION_LISTBAR = 100,
        MM_EVENT_FILLDOFS = 0x65,
        MM_EVENT_GET_FRONTENDS_INFO = 0x66,
        MM_EVENT_GET_ACTIVE_GEOMETRY = 0x67,
        MM_EVENT_2D_REFRESH = 0x68,
        MM_EVENT_GET_RANGE_LIST = 0x69,
        MM_EVENT_GET_TRIGGERMODE_LIST = 0x6A,
        MM_EVENT_UPDATE_TRIGGER_SETTINGS = 0x6B,
        MM_EVENT_GET_LICENSED_CHANNELS_COUNT = 0x6C,
        MM_EVENT_AUTORECOVER_SAVE = 0x6D,
        MM_EVENT_AUTORECOVER_LOAD = 110,
        MM_EVENT_UPDATE_RECORDING_SB = 0x6F,
        /// <summary>
        /// 0x6F is followed by 0x71, so 0x70 has no member. A value cast from 112 prints as "112".
        /// </summary>
        MM_EVENT_2D_INITREFRENCE = 0x71,
        MM_EVENT_SET_WINDOW_TYPE = 0x72,
        MM_EVENT_AUDIO2D_UPDATE = 0x73,
        MM_EVENT_IS_ACQUISITION_INPUTS_ONLY_RUNNING = 0x74,
        MM_EVENT_REFRESH_BROWSERSETUPS = 0x75,
        MM_EVENT_ACTIVATE_SETUP = 0x76,
        MM_EVENT_SAVE_ASSOCIATED_DOCUMENTS = 0x77,
        MM_EVENT_LOAD_ASSOCIATED_DOCUMENTS = 120,
        MM_EVENT_BRING_BROWSER_TO_TOP = 0x79,
        MM_EVENT_GET_ONLINE_2D_FLAG = 0x7A,
        MM_EVENT_IMPACT_INIT = 0x7B,
        MM_EVENT_IMPACT_REFRESH_DOFS = 0x7C,
        MM_EVENT_GET_TEDS_INFO = 0x7D,
        MM_EVENT_SET_WORKSPACENAME_SB = 0x7E,
        MM_EVENT_CHECK_2D_LIMITS = 0x7F,
        MM_EVENT_ADD_RECORDER_LINK = 0x80,
        MM_EVENT_INIT_TABBEDSETUPTOOLBARS = 0x81,
        MM_EVENT_ACTIVATE_SETUP_PAGE = 130,
        MM_EVENT_ACTIVATE_SETUP_TAB = 0x83,
        MM_EVENT_ACTIVATE_SETUP_TAB_ITEM = 0x84,
        MM_EVENT_GET_NEXT_PREV_SETUP_STEP_NAME = 0x85,
        MM_EVENT_GET_CURRENT_SETUP_TAB_NAME = 0x86,
        MM_EVENT_IS_SPECIFIC_CONFIG_FEATURE_SELECTED = 0x87,
        MM_EVENT_REFRESH_SETUP_TABBED_TOOLBAR = 0x88,
        /// <summary>
        /// 0x89 has no member between MM_EVENT_REFRESH_SETUP_TABBED_TOOLBAR 0x88 and this 0x8A.
        /// </summary>
        MM_EVENT_DOCKPANE_PROJECTBROWSER_CAPTION = 0x8A,
        MM_EVENT_PEAKINDICATOR = 0x8B,
        MM_EVENT_OVERALLINDICATOR = 0x8C,
        MM_EVENT_OVERALLINDICATOR_VISIBLE = 0x8D,
        MM_EVENT_PEAKINDICATOR_VISIBLE = 0x8E,
        MM_EVENT_INIT_OVERALLINDICATOR = 0x8F,
        MM_EVENT_INIT_PEAKINDICATOR = 0x90,
        MM_EVENT_GET_PEAKINDICATOR_INPUTDEVICE = 0x91,
        MM_EVENT_OVERALLINDICATOR_REFRESH = 0x92,
        MM_EVENT_PEAKINDICATOR_RESET = 0x93,
        MM_EVENT_PEAKINDICATOR_REFRESH = 0x94,
        MM_EVENT_OVERALLINDICATOR_UPDATELABELS = 0x95,
        MM_EVENT_SET_CURRENT_SETUP_TAB_NAME = 150,
        MM_EVENT_REFRESH_ACQUISITION_TOOLBARS = 0x97,
        MM_EVENT_DOCKPANE_PROJECTBROWSER_IS_VISIBLE = 0x98,
        MM_EVENT_ACTIVATE_TASKPANEL = 0x99,
        MM_EVENT_SET_ONLINE_2D_FLAG = 0x9A,
        MM_EVENT_GET_ACQCNTL = 0x9B,
        MM_EVENT_UPDATEVIEW_DATA_ALLOWED = 0x9C,
        MM_EVENT_GET_MEASUREMENT_SNAPSHOT = 0x9D,
        MM_EVENT_GET_MEASUREMENTS_SNAPSHOT = 0x9E,
        MM_EVENT_GET_NMT_SOURCECONTROL_HWND = 0x9F,
        MM_EVENT_CREATE_NMT_SOURCECONTROL_WINDOW = 160,
        MM_EVENT_SEND_SOURCECONTROL_VISIBLE_FLAG = 0xA1,
        MM_EVENT_REFRESH_NMT_SOURCECONTROL_WINDOW = 0xA2,
        MM_EVENT_SEND_CREATE_SOURCECONTROL = 0xA3,
        MM_EVENT_SEND_SOURCECONTROL_IS_VISIBLE = 0xA4,
        MM_EVENT_CLEAN_STARTED_PROCESSES = 0xA5,
        MM_EVENT_APPLY_PERSISTED_LAYOUT_POSITION = 0xA6,
        MM_EVENT_GET_LICENSE_FEATURE_STATE = 0xA7,
        MM_EVENT_GET_LICENSE_FEATURE = 0xA8,
        MM_EVENT_RETURN_LICENSE_FEATURE = 0xA9,
        MM_EVENT_INIT_ACQUISITION = 170,
        MM_EVENT_DUMP_CURRENT_SETUP_TO_FILE = 0xAB,
        MM_EVENT_IS_ACQUISITION_READY = 0xAC,
        MM_EVENT_ACQUISITION_INFORMATION = 0xAD,
        MM_EVENT_ACQUISITION_INFORMATION_VISIBLE = 0xAE,
        MM_EVENT_INIT_ACQUISITION_INFORMATION = 0xAF,
        MM_EVENT_ACQUISITION_INFORMATION_REFRESH = 0xB0,
        MM_EVENT_ACQUISITION_INFORMATION_RESET = 0xB1,
        MM_EVENT_APPEND_MEASUREMENTS_TO_WORKSPACE = 0xB2,
        MM_EVENT_APPEND_WORKSPACE_TO_PROJECT = 0xB3,
        MM_EVENT_NOT_USED = 180,
        MM_EVENT_APPLY_DEFAULT_SAVING_SETTINGS = 0xB5,
        MM_EVENT_KEYUP = 0xB6,
        MM_EVENT_TABSETUP_CLOSE_TOOLS = 0xB7,
        MM_EVENT_ATTACH_LAYOUT_TO_MAINFRAME = 0xB8,
        MM_EVENT_LAYOUT_LOAD = 0xB9,
        MM_EVENT_LAYOUT_SAVE = 0xBA,
        MM_EVENT_LOAD_HARDWARE_SETTINGS = 0xBB,
        MM_EVENT_REFRESH_VIEWER = 0xBC,
        MM_EVENT_PROJECT_NEW = 0xBD,
        MM_EVENT_PROJECT_OPEN = 190,
        MM_EVENT_PROJECT_CLOSE = 0xBF,
        MM_EVENT_PROJECT_SAVE = 0xC0,
        MM_EVENT_PROJECT_SAVE_AS = 0xC1,
        MM_EVENT_PROJECT_IMPORT_FILE = 0xC2,
        MM_EVENT_PROJECT_EXPORT_FILE = 0xC3,
        MM_EVENT_POSTSNAPSHOTREQUESTS = 0xC4,
        MM_EVENT_RETRIEVEONLINESAVEDMEASUREMENTS = 0xC5,
        MM_EVENT_CLOSE_ACQUISITION_PROCESSES = 0xC6,
        MM_EVENT_UPDATE_WINDOW_LIFETIME = 0xC7,
        MM_EVENT_START_ACQUISITION = 0xC8,
        MM_EVENT_STOP_ACQUISITION = 0xC9,
        MM_EVENT_LAYOUT_OPENFROMPROJECTFILE = 0xCA,
        /// <summary>
        /// 0xCB and 0xCC have no member before this 0xCD, and 0xCF is skipped before
        /// MM_EVENT_ACTIVATE_ACCELINFOPANES 0xD0. A number cast from any of these is not a named
        /// event.
        /// </summary>
        MM_EVENT_WAITINGFORM_OPEN = 0xCD,
        MM_EVENT_WAITINGFORM_CLOSE = 0xCE,
        MM_EVENT_ACTIVATE_ACCELINFOPANES = 0xD0,
        MM_EVENT_RUN_USERSCRIPT = 0xD1,
        MM_EVENT_RECORDER_PROCESS_SETUP = 210,
        MM_EVENT_RECORDERS_PLAY = 0xD3,
        MM_EVENT_REFRESH_MENU = 0xD4,
        MM_EVENT_VACUUM_PROJECTFILE = 0xD5,
        MM_EVENT_GET_AUDIO_MEASUREMENTS = 0xD6,
        MM_EVENT_POST_OFFLINE_SNAPSHOTREQUESTS = 0xD7,
        MM_EVENT_DOCKPANE_PROJECTBROWSER_INVISIBLE = 0xD8,
        MM_EVENT_CLEAN_ACQUIRED_DATASET = 0xD9,
        MM_EVENT_OFFLINESNAPSHOTREQUESTS = 0xDA,
        MM_EVENT_RESET_CONNECTION = 0xDB,
        MM_EVENT_SELECTEDGEOMETRYCHANGED = 220,
        MM_EVENT_ADDTOTABCONTROL = 0xDD,
        MM_EVENT_REMOVETABPAGE = 0xDE,
        MM_EVENT_CLOSEPROJECTWINDOWS = 0xDF,
        MM_EVENT_MAINFRAME_SIZECHANGED = 0xE0,
        MM_EVENT_REMOVE_COMPONENT = 0xE1,
        MM_EVENT_UPDATE_VIEWER_DOFS = 0xE2,
        MM_EVENT_GET_VIEWER_UI_SETTINGS = 0xE3,
        MM_EVENT_SET_VIEWER_UI_SETTINGS = 0xE4,
        /// <summary>
        /// 0xE5 and 0xE6 have no member between MM_EVENT_SET_VIEWER_UI_SETTINGS 0xE4 and this 0xE7.
        /// </summary>
        MM_EVENT_SET_SINESOURCE_FREQUENCY = 0xE7,
        MM_EVENT_GET_SINESOURCE_FREQUENCY = 0xE8,
        MM_EVENT_GET_SETUPS_CREATED = 0xE9,
        MM_EVENT_REFRESH_GRIDS_ALL = 0xEA,
        MM_EVENT_UPDATE_TABLE_ROW = 0xEB,
        MM_EVENT_CLIENT_VIEWER_LINK = 0xEC,
        // Viewer events the main window handles itself (ELSAVIO.Mainframe CNetManager.IsMainWindowActions)
        MM_EVENT_NET_CHART_VIEWER_SET_TIME = 0xED,
        MM_EVENT_NET_CHART_VIEWER_CALIBRATE = 0xEE,
        MM_EVENT_NET_SOUND_LEVEL_METER_CALIBRATE = 0xEF,
        MM_EVENT_NET_CHART_VIEWER_SET_CURSOR_RANGES = 0xF0,
        MM_EVENT_NET_CHART_VIEWER_WATERFALL_LOAD = 0xF1,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_SOUND = 0xF2,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_PICTURE = 0xF3,
        MM_EVENT_NET_IS_DOCUMENT_LINKED_TO_DATA = 0xF4,
        MM_EVENT_NET_VIEWER_AUTO = 0xF5,
        MM_EVENT_NET_VIEWER_SET_ANIMATION_SPEED = 0xF6,
        MM_EVENT_NET_VIEWER_SET_CURSOR_MODE = 0xF7,
        MM_EVENT_NET_VIEWER_PLAY = 0xF8,
        MM_EVENT_NET_PARTIAL_VIEWER_PLAY_LIVE = 0xF9,
        MM_EVENT_NET_CHART_VIEWER_CHECK_SYNC = 0xFA,
        MM_EVENT_NET_PARTIAL_VIEWER_AUTO = 0xFB,
        MM_EVENT_NET_PARTIAL_VIEWER_SET_MODE = 0xFC,
        MM_EVENT_NET_PARTIAL_VIEWER_SET_AUTO_CLEAR_RETRIGGER = 0xFD,
        MM_EVENT_NET_PARTIAL_VIEWER_GET_DATA_FROM_RETRIGGER = 0xFE,
        MM_EVENT_NET_PARTIAL_VIEWER_SET_AUTO_CLEAR = 0xFF,
        MM_EVENT_NET_PARTIAL_VIEWER_SET_CURSOR_MODE = 0x100,
        MM_EVENT_NET_PARTIAL_VIEWER_AUTO_SYNC = 0x101,
        MM_EVENT_NET_SET_FRACTIONAL_OCTAVE_POSITION = 0x102,
        MM_EVENT_NET_SYNC_FRACTIONAL_OCTAVE_CURSOR = 0x103,
        MM_EVENT_NET_AUDIO_PLAYER_PLAY = 0x104,
        MM_EVENT_NET_AUDIO_PLAYER_STOP = 0x105,
        MM_EVENT_NET_AUDIO_PLAYER_LOOP = 0x106,
        MM_EVENT_NET_AUDIO_PLAYER_SET_POS = 0x107,
        MM_EVENT_NET_AUDIO_PLAYER_SET_RANGE = 0x108,
        MM_EVENT_NET_GET_CHART_FLAGS = 0x109,
        MM_EVENT_NET_SET_CHART_FLAGS = 0x10A,
        MM_EVENT_NET_SCALES_SET_POS_INCREMENT = 0x10B,
        MM_EVENT_NET_SCALES_SET_POS_INCREMENT_PAR = 0x10C,
        MM_EVENT_NET_SCALES_SET_POS_DECREMENT = 0x10D,
        MM_EVENT_NET_SCALES_SET_POS_DECREMENT_PAR = 0x10E,
        MM_EVENT_NET_SCALES_RESET = 0x10F,
        MM_EVENT_NET_SCALES_RESET_PAR = 0x110,
        MM_EVENT_NET_SCALES_SET_RANGE = 0x111,
        MM_EVENT_NET_SCALES_SET_RANGE_PAR = 0x112,
        MM_EVENT_NET_SCALES_AUTOFIT_AXES_Y = 0x113,
        MM_EVENT_NET_SCALES_AUTOFIT_AXES_Y_PAR = 0x114,
        MM_EVENT_NET_SCALES_AUTOFIT_Y = 0x115,
        MM_EVENT_NET_SCALES_AUTOFIT_Y_PAR = 0x116,
        MM_EVENT_NET_SCALES_SET_POS_RELATIVE = 0x117,
        MM_EVENT_NET_SCALES_SET_POS_RELATIVE_PAR = 0x118,
        MM_EVENT_MP_SET_REFRESH_SCREEN = 0x119,
        MM_EVENT_MP_GET_REFRESH_SCREEN = 0x11A,
        MM_EVENT_MP_GET_PROJECT_INFO = 0x11B,
        MM_EVENT_MP_GET_DESCRIPTION = 0x11C,
        MM_EVENT_MP_SET_DESCRIPTION = 0x11D,
        MM_EVENT_MP_GET_CALIBRATOR = 0x11E,
        MM_EVENT_NET_CHART_VIEWER_UFF_IMPORT_RANGE = 0x11F,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_MOVE = 0x120,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_RESIZE = 0x121,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_ROTATE = 0x122,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_DISP = 0x123,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_INC_DISP = 0x124,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_OFFSET = 0x125,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_INC_OFFSET = 0x126,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_SET_POSIT = 0x127,
        MM_EVENT_NET_CHART_VIEWER_IMAGE_INC_POSIT = 0x128,
        MM_EVENT_NET_CHART_VIEWER_VOLUME_RATE_IMPORT = 0x129,
        MM_EVENT_NET_CHART_VIEWER_VOLUME_RATE_IMPORT_XY = 0x12A,
        MM_EVENT_NET_CHART_VIEWER_GET_DISPLACEMENT = 0x12B,
        MM_EVENT_NET_CHART_VIEWER_GET_OFFSET = 0x12C,
        MM_EVENT_NET_CHART_VIEWER_GET_ROTATION_ANGLE = 0x12D,
        MM_EVENT_NET_CHART_VIEWER_GET_POSITION_ANGLE = 0x12E,
        MM_EVENT_NET_CHART_VIEWER_GET_RADIUS = 0x12F,
        MM_EVENT_NET_CHART_VIEWER_SET_FOCUS = 0x130,
        MM_EVENT_NET_CHART_VIEWER_SET_AVERAGE = 0x131,
        MM_EVENT_NET_CHART_VIEWER_SET_AUTO_SCALE = 0x132,
        MM_EVENT_APPLICATION_EXIT = 0x133,
        MM_EVENT_COMPONENT_RETURN_USAGE = 0x134,
        MM_EVENT_CREATE_COMPONENT = 0x135,
        MM_EVENT_DATA_VIEWER_CLOSED = 0x136,
        MM_EVENT_RECORDER_PROCESS_EXECUTE = 0x137,
        MM_EVENT_SERVICE_SELECT = 0x138,
        MM_EVENT_TERMINATE_APPLICATION_PROG_ID = 0x139,
        MM_EVENT_UPDATE_MODE_PROPERTIES_VIEWER_TEXT = 0x13A,
        MM_EVENT_UPDATE_VIEW = 0x13B,
    }
    #endregion

    public enum NetCoordType
    {
        /// <summary>
        /// Values run from 0x578 (1400) to 0x57B (1403). COORD_UNKNOWN is the lowest, not 0, so a
        /// default(NetCoordType) of 0 has no named member.
        /// </summary>
        COORD_UNKNOWN = 0x578,
        /// <summary>
        /// These values sit just below netDirection's block, which starts at 0x5DC (1500), and do
        /// not overlap it.
        /// </summary>
        COORD_RECT = 0x579,
        COORD_CYL = 0x57A,
        COORD_SPHERE = 0x57B
    }

    /// <summary>
    /// None (0) is the default, for a drag that carries no items.
    /// </summary>
    public enum NetDragItem
    {
        None = 0,
        /// <summary>
        /// Measurements is 1 here, but Measurement is 0 in eDataRowType, and Recorders is 4 here
        /// against Recorder 1 there. The two enums cannot be cast into each other.
        /// </summary>
        Measurements = 1,
        Geometries = 2,
        Modes = 3,
        Recorders = 4,
        RecorderChannels = 5,
        GPSTracks = 6
    }

    #region Settings
    [Guid("42D90B0D-0821-4391-859E-CC645FE48409")]
    [ComVisible(true)]
    public enum Octave
    {
        OCTAVE_OFF = 0,
        /// <summary>
        /// The value is the position in the list, not the number in the name: OCTAVE_3 is 2,
        /// OCTAVE_12 is 4 and OCTAVE_24 is 5. Code that needs the number in the name must map each
        /// member on its own.
        /// </summary>
        OCTAVE_1 = 1,
        OCTAVE_3 = 2,
        OCTAVE_6 = 3,
        OCTAVE_12 = 4,
        OCTAVE_24 = 5
    }
    #endregion

    #region Settings
    [Guid("95352A97-4C5F-419C-878F-C50CB8680487")]
    [ComVisible(true)]
    public enum OverloadAction
    {
        /// <summary>
        /// OVL_IGNORE is 0, so default(OverloadAction) and an unset field read as OVL_IGNORE.
        /// </summary>
        OVL_IGNORE = 0,
        OVL_RETRY = 1,
        OVL_BREAK = 2,
        OVL_RANGEUP = 3
    }
    #endregion

    #region Settings
    [Guid("501D00D6-68FA-482A-9622-22A628044193")]
    [ComVisible(true)]
    public enum OverloadStatus
    {
        /// <summary>
        /// OverloadStatus has the same three names and values (0, 1, 2) as RangeInfo, so a cast
        /// between them keeps its meaning. Each has its own Guid, so COM sees two separate types.
        /// </summary>
        IN_RANGE = 0,
        OVERLOAD = 1,
        UNDER_RANGE = 2
    }
    #endregion

    #region Project (Browser)
    /// <summary>
    /// None (0) is the default. The Signal members from 23 on report the state of the master
    /// project, not user commands.
    /// </summary>
    public enum ProjectBrowserActionType
    {
        /// <summary>
        /// Codes run from 0 to 34 without a gap, so a new action takes 35 and leaves existing codes
        /// unchanged.
        /// </summary>
        None = 0,
        New = 1,
        Open = 2,
        Delete = 3,
        Close = 4,
        CloseAll = 5,
        CloseReadOnlyProject = 6,
        Save = 7,
        SaveAs = 8,
        Import = 9,
        Export = 10,
        AddAsReadOnly = 11,
        Refresh = 12,
        DeleteAll = 13,
        Deleted = 14,
        CloseAllButMaster = 15,
        Add = 16,
        Added = 17,
        Rename = 18,
        Persistency = 19,
        SaveAndRefresh = 20,
        AddedRecorders = 21,
        RefreshAndActivateCellEditing = 22,
        /// <summary>
        /// The Signal members are only 23 to 25. Ordinary actions resume at 26, so a test such as
        /// value &gt;= 23 does not select only the Signal members.
        /// </summary>
        SignalMasterProjectNew = 23,
        SignalMasterProjectLoading = 24,
        SignalMasterProjectLoaded = 25,
        AddDataRows = 26,
        Create = 27,
        DragAndDropExtern = 28,
        Expand = 29,
        Insert = 30,
        Reset = 31,
        Restore = 32,
        SelectNode = 33,
        Update = 34,
    }
    #endregion

    #region ProjectBrowser
    public enum ProjectBrowserSectionType
    {
        /// <summary>
        /// eAll is 0, so default(ProjectBrowserSectionType) selects eAll. The sections run without
        /// gaps to eWorkstation 0x1A (26), and the next free code is 27.
        /// </summary>
        eAll = 0,
        eProjects = 1,
        eProject = 2,
        eWorkspaces = 3,
        eWorkspace = 4,
        eMeasurements = 5,
        eMeasurement = 6,
        eGeometries = 7,
        /// <summary>
        /// The name is used as it stands. Renaming it changes Enum.ToString results and any text
        /// that has been stored with it.
        /// </summary>
        eBeometry = 8,
        eModes = 9,
        eMode = 10,
        eShapes = 11,
        eShape = 12,
        eSetups = 13,
        eSetup = 14,
        eLayouts = 15,
        eLayout = 16,
        /// <summary>
        /// 0x11 is 17 and follows eLayout 16 in order.
        /// </summary>
        eTabControlProject = 0x11,
        eUserPrograms = 0x12,
        eUserData = 0x13,
        eChannels = 0x14,
        eRecorders = 0x15,
        eReports = 0x16,
        eRequests = 0x17,
        eWorkingProjectDataSet = 0x18,
        eWorkspaceReadOnly = 0x19,
        eWorkstation = 0x1A,
    }
    #endregion

    #region ProjectBrowser

    public enum ProjectBrowserWorkspaceGrouping
    {
        /// <summary>
        /// Grouping keys start at 0x80 (128), and 130 written in decimal equals 0x82, so the keys
        /// run in a row up to 0x88.
        /// </summary>
        keyGroupByFunctionType = 0x80,
        keyGroupByReference = 0x81,
        keyGroupByReferenceChannel = 130,
        keyGroupByResponse = 0x83,
        keyGroupByResponseChannel = 0x84,
        keyGroupByMeasurementTime = 0x85,
        keyGroupByName = 0x86,
        keyGroupByUserId = 0x87,
        /// <summary>
        /// keyGroupByZ at 0x88 is the ninth key, and the next free key is 0x89. InputMode also uses
        /// 0x89 and 0x8A, so a raw code still needs its enum type to be read.
        /// </summary>
        keyGroupByZ = 0x88
    }
    #endregion
}
