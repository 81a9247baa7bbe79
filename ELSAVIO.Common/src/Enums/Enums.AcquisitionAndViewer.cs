/*
 * Named numeric codes for acquisition, source, trigger, viewer, layout, storage and hardware
 * settings. Most enums set explicit values in blocks that start at a round offset, such as 0x514
 * for windows and 0x5dc for directions, so a stored or exchanged integer maps to one member. Enums
 * marked ComVisible with a fixed Guid are exposed to COM under that identifier, so changing the
 * Guid breaks COM clients built against it. A few enums hold bit values meant to be ORed together.
 * Several share numbers with one another, so a cast between them keeps the matching member.
 */
namespace ELSAVIO.Common.Enums
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true), Guid("FFAB50AF-7579-440A-8657-E843EF4682C8")]
    public enum RangeInfo
    {
        IN_RANGE = 0,
        OVERLOAD = 1,
        UNDER_RANGE = 2
    }

    public enum RecorderTypes
    {
        eRecorderType = 1,
        eRecorderChannelType = 2
    }


    public enum RotateMethod
    {
        ROTATE = 0,
        RESAMPLING_FILTER = 1,
        SINE_REDUCTION = 2
    }

    /// <summary>
    /// ROVING_HAMMER is 3000 (0xbb8) and ROVING_ACCELERATORS is 3001.
    /// </summary>
    [ComVisible(true), Guid("000547A8-A9A6-4F34-8610-53ADCDA355A0")]
    public enum RovingMode
    {
        ROVING_HAMMER = 0xbb8,
        ROVING_ACCELERATORS = 0xbb9
    }

    [ComVisible(true), Guid("3F9789D7-2BEC-40d5-9011-900053057918")]
    public enum RpmMode
    {
        /// <summary>
        /// The values are mixed decimal and hex but consecutive: RPM is 550 and MANUAL (0x227) is
        /// 551.
        /// </summary>
        RPM = 550,
        MANUAL = 0x227
    }

    public enum RpmSaveMode
    {
        /// <summary>
        /// The values run 570 to 572 (0x23a to 0x23c).
        /// </summary>
        START_RPM = 0x23a,
        AVERAGE_RPM = 0x23b,
        RPM_BY_SAMPLE = 0x23c
    }

    public enum RpmStyle
    {
        ANALOG = 0,
        DIGITAL = 1
    }

    public enum SDOFFunctionTypes
    {
        /// <summary>
        /// The values are 1011, 1004 and 1067, which is not declaration order, so comparing members
        /// with &lt; or &gt; does not follow the list.
        /// </summary>
        FTYPE_FRF = 0x3f3,
        FTYPE_CROSSPOWER = 0x3ec,
        FTYPE_CROSSHALFPOWER = 0x42b
    }

    public enum ScaleMode
    {
        /// <summary>
        /// Rounded is 601 (0x259), the same number as SetupMaster.MASTER_ON, so a bare integer does
        /// not show which enum it came from.
        /// </summary>
        Rounded = 0x259,
        Extrema = 0x25a,
        User = 0x25b
    }

    public enum ScaleMode2
    {
        /// <summary>
        /// The values run 701 to 703.
        /// </summary>
        Rms = 0x2bd,
        Peak = 0x2be,
        PeakPeak = 0x2bf
    }

    [ComVisible(true), Guid("35226587-C861-4143-BAE0-08CB4B06B7BA")]
    public enum SetupMaster
    {
        /// <summary>
        /// C# enum casts do not validate, so an integer that is neither 600 nor 601 (nor -1) still
        /// casts to SetupMaster without error.
        /// </summary>
        MASTER_UNKNOWN = -1,
        MASTER_OFF = 600,
        MASTER_ON = 0x259
    }

    public enum SetupTypes
    {
        /// <summary>
        /// The values run 1 to 29 with no gaps; from 0x10 on they are written in hex, so 0x10 is
        /// 16. Because the numbers are stored, new types go at the end rather than in the middle.
        /// </summary>
        eSetupType = 1,
        eTransducerType = 2,
        eTimeFilterType = 3,
        eThroughputType = 4,
        eTempChannelType = 5,
        eStrainChannelType = 6,
        eSteppedSineType = 7,
        eSrsType = 8,
        eSourceChannelType = 9,
        eSoundType = 10,
        eSinRedType = 11,
        eShockCaptureType = 12,
        eRpmType = 13,
        eResamplingType = 14,
        eProcessingType = 15,
        ePostProcessingType = 0x10,
        eOctaveType = 0x11,
        eInputChannelType = 0x12,
        eImpactType = 0x13,
        eFrontendType = 0x14,
        eAcquisitionType = 0x15,
        eSavingType = 0x16,
        ePointsType = 0x17,
        eTachoChannelType = 0x18,
        ePostAutomationType = 0x19,
        eTriggerType = 0x1a,
        eGPSSettingType = 0x1b,
        eCanDeviceType = 0x1c,
        eCanSignalType = 0x1d
    }

    public enum ShakerQualificationTestType
    {
        /// <summary>
        /// None is -1 and the tests run 0 to 13 with no gaps, so the default value 0 is
        /// ControllerFrequency, not None.
        /// </summary>
        None = -1,
        ControllerFrequency = 0,
        ControllerThd = 1,
        ControllerDynamicRange = 2,
        ShakerSignalToNoise = 3,
        ShakerTotalHarmonicDistortion = 4,
        ShakerAmplitudeUniformity = 5,
        ShakerTableLateralVibrationRatio = 6,
        ShakerIndicatingError = 7,
        ShakerSweepRate = 8,
        ShakerPowerSpectralDensity = 9,
        ShakerTotalGRms = 10,
        ShakerAsd = 11,
        ShakerAsdVerification = 12,
        ShakerWaveform = 13
    }

    public enum SourceMode
    {
        /// <summary>
        /// The values form two blocks: 170 to 177, then 270 to 284.
        /// </summary>
        MODE_SINE = 170,
        MODE_BSINE = 0xab,
        MODE_RAND = 0xac,
        MODE_BRAND = 0xad,
        MODE_RANDZ = 0xae,
        MODE_BRANDZ = 0xaf,
        MODE_ARB = 0xb0,
        MODE_BARB = 0xb1,
        MODE_TRIANGLE = 270,
        MODE_SQUARE = 0x10f,
        MODE_CHIRP = 0x110,
        MODE_DC = 0x111,
        MODE_STEPPEDSINE = 0x112,
        MODE_PERIODICRANDOM = 0x113,
        MODE_SWEEPSINE = 0x114,
        /// <summary>
        /// These two members carry the same numbers as SweepType.SWEEPTYPE_LINEAR and
        /// SWEEPTYPE_LOGARITHMIC (277 and 278), so a cast between the enums maps them onto each
        /// other.
        /// </summary>
        MODE_SWEEPTYPELINEAR = 0x115,
        MODE_SWEEPTYPELOGARITHMIC = 0x116,
        MODE_SWEEPSINE_CTRL = 0x117,
        MODE_RAND_CTRL = 280,
        MODE_RAND_PINK = 0x119,
        MODE_RAND_BROWN = 282,
        MODE_SWEEPTRIANGLE = 0x11b,
        MODE_SWEEPSQUARE = 0x11c
    }

    public enum SourceUsage
    {
        SOURCE_INACTIVE = 0,
        SOURCE_ACTIVE = 1
    }

    public enum SpecialDimCodes
    {
        /// <summary>
        /// Read as unsigned 32-bit, these are 4000000000 upward. For example, -294967296 + 2^32 =
        /// 4000000000 and -294967280 + 2^32 = 4000000016; the members sit at offsets 0, 1, 2, 5, 15
        /// and 16.
        /// </summary>
        DIMCODE_UNKNOWN = -294967296,
        DIMCODE_V2 = -294967295,
        DIMCODE_V2A = -294967294,
        DIMCODE_LOUDNESS = -294967291,
        DIMCODE_ACCELPSDSQRT = -294967281,
        DIMCODE_VOLTPSDSQRT = -294967280
    }

    public enum SteppedType
    {
        STEPTYPE_LINEAR = 0,
        STEPTYPE_LOGARITHMIC = 1
    }

    public enum SweepType
    {
        /// <summary>
        /// These share their numbers with the SourceMode sweep-type members.
        /// </summary>
        SWEEPTYPE_LINEAR = 0x115,
        SWEEPTYPE_LOGARITHMIC = 0x116
    }

    public enum TimeFilter
    {
        /// <summary>
        /// NONE starts at 1, so default(TimeFilter), which is 0, matches no member.
        /// </summary>
        NONE = 1,
        BUTTERWORTHBANDPASS = 2,
        BUTTERWORTHLOWPASS = 3,
        BUTTERWORTHHIGHPASS = 4,
        BUTTERWORTHREMOVEDC = 5,
        BUTTERWORTHBANDSTOP = 6,
        BESSELBANDPASS = 7,
        BESSELLOWPASS = 8,
        BESSELHIGHPASS = 9,
        BESSELBANDSTOP = 10,
        CHEBYSHEVBANDPASS = 11,
        CHEBYSHEVLOWPASS = 12,
        CHEBYSHEVHIGHPASS = 13,
        CHEBYSHEVBANDSTOP = 14,
        CHEBYSHEVIIBANDPASS = 15,
        /// <summary>
        /// The hex values continue the decimal count: 0x10 to 0x13 are 16 to 19.
        /// </summary>
        CHEBYSHEVIILOWPASS = 0x10,
        CHEBYSHEVIIHIGHPASS = 0x11,
        CHEBYSHEVIIBANDSTOP = 0x12,
        CUSTOMNOTCH = 0x13
    }

    [ComVisible(true), Guid("228785B9-D791-48DF-8687-06BC826FDE36")]
    public enum TriggerMode
    {
        /// <summary>
        /// FREE_RUN, POS_SLOPE and NEG_SLOPE are 409 to 411, and the external members are 471 to
        /// 474. BOUND_ENTER (826) is one above BOUND_EXIT (825), the reverse of declaration order.
        /// SOURCE_TRIGGER is 1, far outside both blocks.
        /// </summary>
        FREE_RUN = 0x199,
        POS_SLOPE = 410,
        NEG_SLOPE = 0x19b,
        BOUND_ENTER = 0x33a,
        BOUND_EXIT = 0x339,
        SOURCE_TRIGGER = 1,
        EXT_TRIGGER_POS = 0x1d7,
        EXT_TRIGGER_NEG = 0x1d8,
        EXT_PREARM_POS = 0x1d9,
        EXT_PREARM_NEG = 0x1da
    }

    public enum TriggerSignal
    {
        /// <summary>
        /// The values run 580 to 582.
        /// </summary>
        SIGNAL_UNDEFINED = 580,
        SIGNAL_SQUARE = 0x245,
        SIGNAL_SINE = 0x246
    }

    [ComVisible(true), Guid("cb629311-84f7-4ff1-a2c0-08f5bc46cd29")]
    public enum ViewerMode
    {
        Unknown = -1,
        Horizontal = 0,
        Vertical = 1
    }

    public enum WarningLevel
    {
        /// <summary>
        /// The values run 4000 to 4004 in declaration order.
        /// </summary>
        WLTYPE_NONE = 0xfa0,
        WLTYPE_MINOR = 0xfa1,
        WLTYPE_BREAK = 0xfa2,
        WLTYPE_MAJOR = 0xfa3,
        WLTYPE_CRITICAL = 0xfa4
    }

    [ComVisible(true), Guid("BB6A5AF7-151D-41A8-88F2-26171C2835C9")]
    public enum WeightingType
    {
        WEIGHTING_UNKNOWN = -1,
        /// <summary>
        /// UNKNOWN is -1; the others run 105 to 109.
        /// </summary>
        WEIGHTING_OFF = 0x69,
        WEIGHTING_A = 0x6a,
        WEIGHTING_B = 0x6b,
        WEIGHTING_C = 0x6c,
        WEIGHTING_Z = 0x6d
    }

    [ComVisible(true), Guid("1E064DD9-2EBA-49F6-97FD-A73850348461")]
    public enum WindowType
    {
        /// <summary>
        /// The values run 1300 (WIN_UNKNOWN) to 1310 in declaration order.
        /// </summary>
        WIN_UNKNOWN = 0x514,
        WIN_UNIFORM = 0x515,
        WIN_HANNING = 0x516,
        WIN_HAMMING = 0x517,
        WIN_FLATTOP = 0x518,
        WIN_FORCE = 0x519,
        WIN_EXPONENTIAL = 0x51a,
        WIN_BLACKMAN = 0x51b,
        WIN_KAISER_BESSEL = 0x51c,
        WIN_FORCE_BY_EXPONENTIAL = 0x51d,
        WIN_TUKEY = 0x51e
    }

    [ComVisible(true), Guid("C823C00F-656D-48b1-9C2B-30AF993835A9")]
    public enum eAccelInfoUpdateTypes
    {
        /// <summary>
        /// None is 0, so the default value of this enum is a named member.
        /// </summary>
        None = 0,
        Setup = 1,
        Start = 2,
        Stop = 3,
        Geometries = 4
    }

    public enum eAction
    {
        READ = 0,
        UPDATE = 1
    }

    [ComVisible(true), Guid("9262C29C-E265-43B7-88F6-475E853ED149")]
    public enum eActionStatus
    {
        /// <summary>
        /// The values run 0 to 20 with no gaps; RetrievingData is written as 0x13, which is 19.
        /// </summary>
        WaitingforInitialzation = 0,
        ReadytoStart = 1,
        Recording = 2,
        Stopping = 3,
        Stopped = 4,
        ScopeModeWaitingforRecordAction = 5,
        Overload = 6,
        DoubleHit = 7,
        CleanStatus = 8,
        SoundPowerMoveDOFS = 9,
        StartLongBlock = 10,
        StopLongBlock = 11,
        StartRecordingOnDigitalInput = 12,
        ICPSettling = 13,
        Loading = 14,
        RollbackStatus = 15,
        RecordCurrentStatus = 16,
        CloseAcquisitionProc = 17,
        ArmingTrigger = 18,
        RetrievingData = 0x13,
        HardwareConfigError = 20
    }

    [ComVisible(true), Guid("1691F543-041E-4FFE-87C9-F018C9BB3BA6")]
    public enum eAveragesStatus
    {
        Running = 0,
        Recording = 1,
        CleanStatus = 2
    }

    [ComVisible(true), Guid("A2DC537E-9ED4-492c-BCC5-85FF81A9F489")]
    public enum eCommitType
    {
        Insert = 0,
        Update = 1,
        Delete = 2,
        Export = 3
    }

    [ComVisible(true), Guid("8019FCBB-364A-48D0-9D93-8A723453B333")]
    public enum eControlType
    {
        /// <summary>
        /// Unknown is 0, so an unset field reads as Unknown.
        /// </summary>
        Unknown = 0,
        eChart = 1,
        eAnimation = 2,
        eWaterfall = 3,
        eMultiCharts = 4,
        eSpectrogram = 5,
        eNyquist = 6,
        eScalar = 7,
        eScalarVB6 = 8,
        eComponent = 9,
        eGPSViewer = 10,
        eGridAnalyzer = 11,
        eGridPlot = 12,
    }

    [ComVisible(true), Guid("34117F26-4E50-4031-B5C6-BC9C9BD5D3A5")]
    public enum eDataRowType
    {
        Measurement = 0,
        Recorder = 1,
        Geometry = 2,
        Component = 3,
        Line = 4,
        Triangle = 5,
        Mode = 6,
        OriginParticipations = 7,
        Participations = 8,
        OriginShapes = 9,
        Shapes = 10,
        Workspace = 11
    }

    [ComVisible(true), Guid("02D63FED-0E80-4EED-8660-4631A8075B4D")]
    public enum eDofStatus
    {
        ImpactReceive = 0,
        ImpactSave = 1,
        DOFReceive = 2,
        DOFSave = 3,
        CleanStatus = 4,
        UpdateAccelInfo = 5,
        ActivateAccelInfo = 6
    }

    /// <summary>
    /// Components, Panes and MainFrame are single bits, and All (14) is exactly 2 | 4 | 8. The bits
    /// from 0x10 up are not part of All and must be ORed in separately, and bit value 1 has no
    /// member.
    /// </summary>
    [ComVisible(true), Guid("A328A100-8257-4A65-9383-B8FB0AC42FCB"), Flags]
    public enum eLayoutFlags
    {
        Default = 0,
        Components = 2,
        Panes = 4,
        MainFrame = 8,
        All = 14,
        WriteCurrentVersionAttributes = 0x10,
        WriteStandardAttributes = 0x20,
        WriteOptions = 0x40,
        Control = 0x80,
        AtDatabase = 0x100,
        MdiLayout = 0x200,
        AddToHistory = 0x400
    }

    [ComVisible(true), Flags, Guid("E5DB5EA4-91C6-4396-95E5-E72C85F83E42")]
    public enum eLayoutOptions
    {
        /// <summary>
        /// All (7) is Data | Settings | Formats. AllFile (10) is Settings | FormatsFile (2 + 8), so
        /// it leaves out Data and Formats. Client and DoOfflineConnection are in neither
        /// combination.
        /// </summary>
        None = 0,
        Data = 1,
        Settings = 2,
        Formats = 4,
        FormatsFile = 8,
        Client = 0x10,
        DoOfflineConnection = 0x20,
        All = 7,
        AllFile = 10
    }

    public enum eModel
    {
        INPUT = 0,
        OUTPUT = 1
    }

    [ComVisible(true), Guid("9D3B4CE4-8836-46F8-AB10-F4598DEE7692")]
    public enum eOverallAction
    {
        UpdateStatus = 0,
        CleanStatus = 1,
        Stopped = 2
    }

    public enum eStatus
    {
        LOW = 0,
        HIGH = 1
    }

    [ComVisible(true), Guid("00AAA7F5-1596-4067-B72C-E99A2ECB0C32")]
    public enum eStorageItemType
    {
        eUnknown = 0,
        eAttribute = 1,
        eElement = 2,
        eBinary = 3
    }

    [ComVisible(true), Guid("B643C459-1F5D-4762-A3C1-0A52DBF7EBA3")]
    public enum eThroughputStatus
    {
        ThroughputPrepared = 0,
        ThroughputRecording = 1,
        ThroughputClosed = 2,
        CleanStatus = 3
    }

    [ComVisible(true), Guid("3E8B4D8A-FB04-4b63-90EF-85ED2F55D90B")]
    public enum eToolPanels
    {
        AveragesWnd = 0,
        TriggeringWnd = 1,
        SequencingWnd = 2,
        ThroughputWnd = 3,
        Hardware = 4,
        ActionsWnd = 5,
        OverloadWnd = 6,
        ProgressbarWnd = 7,
        BatteryWnd = 8,
        AccelInfoWnd = 9,
        RpmWnd = 10,
        ShockCaptureWnd = 11,
        SourcesControlWnd = 12,
        NmtSourcesControlWnd = 13,
        UpdateNotification = 14,
        DigitalsControlWnd = 15,
        GPSStatusWnd = 16,
        NodesInfoWnd = 17
    }

    [ComVisible(true), Guid("7A7E739F-6C64-4282-AD5B-D889EBBC9FBA")]
    public enum eTriggeringStatus
    {
        WaitingforStartFrequency = 0,
        WaitingforTrigger = 1,
        Triggered = 2,
        Sweeping = 3,
        SweepCompleted = 4,
        CleanStatus = 5,
        ArmingForTrigger = 6
    }

    [ComVisible(true), Guid("E6E6D5FD-6066-4338-9BCB-E7E19CA68183")]
    public enum eViewerAddingType
    {
        /// <summary>
        /// The members are powers of two that combine by OR, though the enum has no Flags
        /// attribute. eDuplicate (15) is eFloated | eNoFormatLoad | eDupSize |
        /// eConnectToOfflineSnapShot and does not include eLinkCharts (16).
        /// </summary>
        None = 0,
        eFloated = 1,
        eNoFormatLoad = 2,
        eDupSize = 4,
        eConnectToOfflineSnapShot = 8,
        eLinkCharts = 0x10,
        eDuplicate = 15
    }

    [ComVisible(true), Guid("F04851D9-D6C9-4588-A73B-762F9D06F4D7")]
    public enum netAcqRunMode
    {
        /// <summary>
        /// The values start at 1, so 0 matches no run mode.
        /// </summary>
        AcqPlay = 1,
        AcqPause = 2,
        AcqResume = 3,
        AcqStop = 4,
        AcqInit = 5,
        AcqStopping = 6
    }

    public enum netCJCSource
    {
        /// <summary>
        /// BuiltIn is 10200 (0x27d8), the same number as the DAQmx_Val_Internal members of
        /// netIexSource and netStrainVexSourceType.
        /// </summary>
        DAQmx_Val_BuiltIn = 0x27d8,
        DAQmx_Val_ConstVal = 0x2784,
        DAQmx_Val_Chan = 0x2781,
        DAQmx_Val_None = 0x27f6
    }

    [ComVisible(true), Guid("1fb3d707-9e11-484b-9d4f-54de22680d7d")]
    public enum netChannelMode
    {
        CHANNEL_UNKNOWN = -1,
        CHANNEL_RPM_ONLINE = 0,
        CHANNEL_RPM_GENERATED = 1,
        CHANNEL_INPUT = 2
    }

    [ComVisible(true), Guid("0701959e-9ddd-480d-8316-c31027e0496e")]
    public enum netChannelUsage
    {
        /// <summary>
        /// The values are 200 and 202, with 201 unused, so ACTIVE cannot be worked out as INACTIVE
        /// + 1.
        /// </summary>
        CHANNEL_INACTIVE = 200,
        CHANNEL_ACTIVE = 0xca
    }

    [ComVisible(true), Guid("08AF5CF0-0B98-4EA7-ADF5-8A0FC812C550")]
    public enum netCpuType
    {
        xUnknown = 0,
        x86 = 1,
        x64 = 2
    }

    [ComVisible(true), Guid("789F63BC-DCB4-495C-BB6C-12E5C765D4CE")]
    public enum netDataMode
    {
        MODE_UNKNOWN = -1,
        /// <summary>
        /// BLOCK_MODE is 340, CONTINUOUS_MODE is 341, and MODE_UNKNOWN is -1.
        /// </summary>
        BLOCK_MODE = 340,
        CONTINUOUS_MODE = 0x155
    }

    [ComVisible(true), Guid("6FD1FCA2-BAFD-43F8-B6D4-0C636F0B845D")]
    public enum netDatabaseActivity
    {
        UNCHANGED = 0,
        MODIFIED = 1,
        ADDED = 2,
        DELETED = 3,
        REMOVEALL = 4
    }

    [ComVisible(true), Guid("B11687CA-6732-4350-92DE-17B8FEBB6664")]
    public enum netDirection
    {
        /// <summary>
        /// The values run 1500 to 1506 in declaration order.
        /// </summary>
        DIR_UNKNOWN = 0x5dc,
        DIR_X = 0x5dd,
        DIR_Y = 0x5de,
        DIR_Z = 0x5df,
        DIR_RADIAL = 0x5e0,
        DIR_THETA = 0x5e1,
        DIR_PHI = 0x5e2
    }

    [ComVisible(true), Guid("57743A06-5B03-3086-954F-0CCDFB6ECB2C")]
    public enum netEventParameterType
    {
        EVENT_EMPTY = 1,
        EVENT_INTEGER = 2,
        EVENT_SINGLE = 3,
        EVENT_DOUBLE = 4,
        EVENT_BOOLEAN = 5,
        EVENT_STRING = 6,
        EVENT_OBJECT = 7,
        EVENT_LONG = 8
    }

    [ComVisible(true), Guid("E12675BE-C76B-447C-893A-F181C5354072")]
    public enum netFrontendType
    {
        UNKNOWN = -1,
        /// <summary>
        /// UNKNOWN is -1; the module types run 440 to 442.
        /// </summary>
        INPUT_MODULE = 440,
        SOURCE_MODULE = 0x1b9,
        TACHO_MODULE = 0x1ba
    }

    public enum netGPSCordinateFormat
    {
        STANDARD = 0,
        DEGREESMINUTESSECONDS = 1
    }

    public enum netIexSource
    {
        /// <summary>
        /// Both members carry the same numbers as in netStrainVexSourceType, so a cast between the
        /// two enums maps each member to its namesake.
        /// </summary>
        DAQmx_Val_Internal = 0x27d8,
        DAQmx_Val_External = 0x27b7
    }

    public enum netLocation
    {
        UNKNOWN = -1,
        HOST_COMPUTER = 0,
        N2116_DISK = 1
    }

    [ComVisible(true), Guid("8239C304-2846-4580-B756-6A1692806384")]
    public enum netMenuItemType
    {
        /// <summary>
        /// No values are given, so the members are numbered 0 to 10 by position; reordering them
        /// changes every stored number after the moved member.
        /// </summary>
        Unknown,
        String,
        Separator,
        Menu,
        SubMenu,
        UserProgramList,
        MostRecentProjectFiles,
        MostRecentSetupFiles,
        MostRecentLayoutFiles,
        UserAddInsList,
        MostRecentAllFiles
    }

    [ComVisible(true), Guid("FC8CA061-499C-40DD-95A4-BEB20858855F")]
    public enum netModeMethod
    {
        /// <summary>
        /// The values run 1700 to 1717 in declaration order.
        /// </summary>
        MMETHOD_UNKNOWN = 0x6a4,
        MMETHOD_PEAK_PICKING = 0x6a5,
        MMETHOD_QUAD_CUT = 0x6a6,
        MMETHOD_AMPL_FIT = 0x6a7,
        MMETHOD_LEAST_SQUARES = 0x6a8,
        MMETHOD_CIRCLE = 0x6a9,
        MMETHOD_LSCE = 0x6aa,
        MMETHOD_POLYREF = 0x6ab,
        MMETHOD_FDPI = 0x6ac,
        MMETHOD_IBRAHIM = 0x6ad,
        MMETHOD_PLSCF = 0x6ae,
        MMETHOD_OPTD = 0x6af,
        MMETHOD_PEAK_BAND = 0x6b0,
        MMETHOD_AVG_BAND = 0x6b1,
        MMETHOD_NMT = 0x6b2,
        MMETHOD_SWEEP = 0x6b3,
        MMETHOD_LINE = 0x6b4,
        MMETHOD_TIMESWEEP = 0x6b5
    }

    [ComVisible(true), Guid("BAAF23CE-CC6E-41E2-9101-ED489991577E")]
    public enum netModeType
    {
        /// <summary>
        /// The values run 1600 to 1606.
        /// </summary>
        MTYPE_UNKNOWN = 0x640,
        MTYPE_STRUCTURAL = 0x641,
        MTYPE_OPERATING = 0x642,
        MTYPE_FORCED = 0x643,
        MTYPE_INTENSITY = 0x644,
        MTYPE_UPPER_RESIDUAL = 0x645,
        MTYPE_LOWER_RESIDUAL = 0x646
    }

    [ComVisible(true), Guid("7bb7a088-522a-47fe-9be1-bfa319c839a6")]
    public enum netPostAutomationCondition
    {
        STOPPED_BY_USER = 0,
        NORMAL_COMPLETION = 1,
        ALWAYS = 2
    }

    [ComVisible(true), Guid("3ab04fe3-74c0-44e8-804c-94273c01e812")]
    public enum netPostAutomationMode
    {
        NO_POSTAUTOMATION = 0,
        ADDIN = 1,
        USERPROGRAM = 2
    }

    [ComVisible(true), Guid("1080FC8D-1011-49D3-AB31-447D5CF11C20")]
    public enum netProjectWatcherStatus
    {
        UNKNOWN = 0,
        CHANGED = 1,
        CREATED = 2,
        DELETED = 3,
        SUPPRESSED = 4,
    }

    public enum netRTDType
    {
        DAQmx_Val_HighResolution = 0x27d3,
        DAQmx_Val_HighSpeed = 0x3978,
        DAQmx_Val_Best50HzRejection = 0x3979,
        DAQmx_Val_Best60HzRejection = 0x397a,
        DAQmx_Val_Custom = 0x2799,
        DAQmx_Val_Pt3750 = 0x30c1,
        DAQmx_Val_Pt3851 = 0x2757,
        DAQmx_Val_Pt3911 = 0x30c2,
        DAQmx_Val_Pt3916 = 0x2755,
        DAQmx_Val_Pt3920 = 0x2745,
        DAQmx_Val_Pt3928 = 0x30c3
    }

    public enum netStrainGageBridgeType
    {
        /// <summary>
        /// UNKNOWN is -1; the bridge types keep their fixed numbers, which do not run in a
        /// contiguous block.
        /// </summary>
        UNKNOWN = -1,
        DAQmx_Val_FullBridgeI = 0x27c7,
        DAQmx_Val_FullBridgeII = 0x27c8,
        DAQmx_Val_FullBridgeIII = 0x27c9,
        DAQmx_Val_HalfBridgeI = 0x27cc,
        DAQmx_Val_HalfBridgeII = 0x27cd,
        DAQmx_Val_QuarterBridgeI = 0x281f,
        DAQmx_Val_QuarterBridgeII = 0x2820
    }

    public enum netStrainVexSourceType
    {
        UNKNOWN = -1,
        DAQmx_Val_Internal = 0x27d8,
        DAQmx_Val_External = 0x27b7
    }

    public enum netTempConfiguration
    {
        /// <summary>
        /// Each value equals the wire count in its name.
        /// </summary>
        DAQmx_Val_2Wire = 2,
        DAQmx_Val_3Wire = 3,
        DAQmx_Val_4Wire = 4,
        DAQmx_Val_5Wire = 5
    }

    public enum netThermoCoupleType
    {
        /// <summary>
        /// The values do not ascend in declaration order; B and E are lower than J.
        /// </summary>
        DAQmx_Val_J_Type_TC = 0x2758,
        DAQmx_Val_K_Type_TC = 0x2759,
        DAQmx_Val_N_Type_TC = 0x275d,
        DAQmx_Val_R_Type_TC = 0x2762,
        DAQmx_Val_S_Type_TC = 0x2765,
        DAQmx_Val_T_Type_TC = 0x2766,
        DAQmx_Val_B_Type_TC = 0x273f,
        DAQmx_Val_E_Type_TC = 0x2747
    }

    [ComVisible(true), Guid("896D52F5-1E50-410D-929B-1ECB6C6C1774")]
    public enum netTimeWeighting
    {
        /// <summary>
        /// The values run 1 to 6, so 0 matches no weighting.
        /// </summary>
        TW_FAST = 1,
        TW_SLOW = 2,
        TW_IMPULSE = 3,
        TW_CUSTOM = 4,
        TW_LINEAR_AVG = 5,
        TW_LEQ = 6
    }
}
