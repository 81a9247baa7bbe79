/*
 * Holds setup settings as in-memory value objects, one class per group of settings: acquisition,
 * RPM, sine reduction, SRS with its limits table, stepped sine, processing and throughput. Most
 * classes follow one pattern. Private fields sit behind plain get/set properties, and Clear writes
 * a fixed default into every field together with the class's version stamp. Both constructors call
 * Clear first, and the one taking a setup id then assigns a fresh Id from DBHelper and stores the
 * setup link. The limits class differs: it keeps a flat float table of Rows×Cols values with a
 * bounds-checked indexer and raw byte serialization, and the SRS record owns one fixed 128×4
 * instance that its own Clear resets.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace pelsaVio
{
    #region Class CNetSqLiteSetups definition

    /// <summary>
    /// SqLite 3 setups management for TXTs and MMEs
    /// </summary>
    public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Class that maintains the managed data layer
        /// </summary>
        public class CManagedSqLiteAcquisition
        {
            /// <summary>
            /// Version stamp that Clear writes into _lVersionNumber; it is a plain integer, and
            /// nothing in this class compares against it.
            /// </summary>
            private const int _VERSION1 = 20140117;

            /// <summary>
            /// Holds the current version stamp. Clear sets it to _VERSION1, and the public setter
            /// can overwrite it with any integer, so VersionNumber reports whatever was last
            /// assigned.
            /// </summary>
            private int _lVersionNumber;
            /// <summary>
            /// Record identifier. Clear leaves it empty, and only the setupId constructor or the Id
            /// setter fills it.
            /// </summary>
            private string _szId;
            /// <summary>
            /// Empty after Clear; this class never assigns it except through the
            /// VirtualDatabaseName setter.
            /// </summary>
            private string _szVirtualDatabaseName; 
            /// <summary>
            /// Link to the owning setup. It stays empty until the setupId constructor or the
            /// SetupId setter supplies a value.
            /// </summary>
            private string _szSetupId;
            private float _fSampleFrequency;
            private float _fCenterFrequency;
            private int _TriggerMode;
            private int _TriggerChannel;
            private float _fTriggerLevel;
            private float _fTriggerDelay;
            private float _fAutoRangePercent;
            /// <summary>
            /// Clear also copies this value into _AcquisitionBlocksize, but only at reset time.
            /// After that the two fields are independent, so changing Blocksize does not move
            /// AcquisitionBlocksize.
            /// </summary>
            private int _Blocksize;
            private int _ArmMode;
            private bool _bGapFree;
            private int _ComputationBlocksize;
            private bool _bDigitalAC;
            private int _AcquisitionBlocksize;
            private int _DataFormat;

            /// <summary>
            /// Leaves Id and SetupId as empty strings, so a record built this way has no identity
            /// until a caller assigns one.
            /// </summary>
            public CManagedSqLiteAcquisition()
            {
                Clear();
            }
            /// <summary>
            /// Clear must run first so every setting holds its default. Only then are a new Id and
            /// the setup link stored. Reversing the order would let Clear wipe both back to empty
            /// strings.
            /// </summary>
            public CManagedSqLiteAcquisition(string setupId)
            {
                Clear();
                Id = ELSAVIO.Common.DBHelper.CreateNewId();
                SetupId = setupId;
            }
            #region Properties
            /// <summary>
            /// Plain storage with no validation, like every property in these classes; any value is
            /// accepted and returned unchanged.
            /// </summary>
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string Id
            {
                set { _szId = value; }
                get { return _szId; }
            }
            public string VirtualDatabaseName
            {
                set { _szVirtualDatabaseName = value; }
                get { return _szVirtualDatabaseName; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            public float SampleFrequency
            {
                set { _fSampleFrequency = value; }
                get { return _fSampleFrequency; }
            }
            public float CenterFrequency
            {
                set { _fCenterFrequency = value; }
                get { return _fCenterFrequency; }
            }
            public int TriggerMode
            {
                set { _TriggerMode = value; }
                get { return _TriggerMode; }
            }
            public int TriggerChannel
            {
                set { _TriggerChannel = value; }
                get { return _TriggerChannel; }
            }
            public float TriggerLevel
            {
                set { _fTriggerLevel = value; }
                get { return _fTriggerLevel; }
            }
            public float TriggerDelay
            {
                set { _fTriggerDelay = value; }
                get { return _fTriggerDelay; }
            }
            public float AutoRangePercent
            {
                set { _fAutoRangePercent = value; }
                get { return _fAutoRangePercent; }
            }
            public int Blocksize
            {
                set { _Blocksize = value; }
                get { return _Blocksize; }
            }
            public int ArmMode
            {
                set { _ArmMode = value; }
                get { return _ArmMode; }
            }
            public bool GapFree
            {
                set { _bGapFree = value; }
                get { return _bGapFree; }
            }
            public int ComputationBlocksize
            {
                set { _ComputationBlocksize = value; }
                get { return _ComputationBlocksize; }
            }
            public bool DigitalAC
            {
                set { _bDigitalAC = value; }
                get { return _bDigitalAC; }
            }
            public int AcquisitionBlocksize
            {
                set { _AcquisitionBlocksize = value; }
                get { return _AcquisitionBlocksize; }
            }
            public int DataFormat
            {
                set { _DataFormat = value; }
                get { return _DataFormat; }
            }
            #endregion
            /// <summary>
            /// Resets every field to a fixed default and restores the version stamp. Calling it on
            /// a populated record also discards Id, SetupId and VirtualDatabaseName, so a caller
            /// that only wants default settings must reassign those afterwards.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                // The explicit float casts turn double literals into the float fields; the sample
                // frequency default is 51200.
                _fSampleFrequency = (float)51200.0;
                _fCenterFrequency = (float)0.0;
                // The default codes for trigger mode, arm mode and data format are stored as
                // given; this class does not interpret them.
                _TriggerMode = 0x199;
                _TriggerChannel = 1;
                _fTriggerLevel = (float)0.5;
                _fTriggerDelay = (float)3.0;
                _fAutoRangePercent = (float)25.0;
                _Blocksize = 1024;
                _ArmMode = 0x1af;
                _bGapFree = false;
                _ComputationBlocksize = 8192;
                _bDigitalAC = false;
                // This line must follow the _Blocksize assignment because it copies the value just
                // reset, so AcquisitionBlocksize also starts at 1024. Placed above it, the line
                // would copy whatever block size the record held before the reset.
                _AcquisitionBlocksize = _Blocksize;
                _DataFormat = 0x14e;
                // The version stamp is restored on every reset, so a record whose VersionNumber
                // was overwritten goes back to _VERSION1 after Clear.
                _lVersionNumber = _VERSION1;
            }
        }

        /// <summary>
        /// Class that maintains the managed data layer
        /// </summary>
        public class CManagedSqLiteRpm
        {
            /// <summary>
            /// Version stamp that Clear writes into _lVersionNumber for RPM records.
            /// </summary>
            private const int _VERSION1 = 20140117;

            /// <summary>
            /// Current version stamp. Clear resets it and the setter can overwrite it freely.
            /// </summary>
            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName; 
            private string _szSetupId;
            private string _szName;
            private int _RPMChannel;
            private float _fNbPulseByRevolution;
            private float _fStartRPM;
            private float _fEndRPM;
            private float _fStartTime;
            private float _fEndTime;
            private int _StartMode;
            private int _EndMode;
            private int _IntervalMode;
            private float _fRPMIncrement;
            private float _fTimeInterval;
            private int _ConditionsMode;
            private bool _bRPMRangeEnable;
            private float _fRPMRange;
            private int _SaveRPMAction;
            private float _fOrderResolution;
            /// <summary>
            /// False after Clear, so a fresh RPM record stays inactive until the Activated setter
            /// turns it on.
            /// </summary>
            private bool _bActivated;
            /// <summary>
            /// Free-form string, empty after Clear; this class stores it as given and never parses
            /// it.
            /// </summary>
            private string _szOrders;
            private int _TriggerChannel;
            private int _TriggerMode;
            private float _fTriggerLevel;
            private int _TriggerSignal;
            private float _fTriggerDelay;
            private int _RotateMethod;

            /// <summary>
            /// Parameterless construction gives an RPM record with empty Id, SetupId and Name, and
            /// default settings.
            /// </summary>
            public CManagedSqLiteRpm()
            {
                Clear();
            }
            /// <summary>
            /// Same order as the other records: the defaults come first, then the generated Id and
            /// the setup link, which would otherwise be cleared.
            /// </summary>
            public CManagedSqLiteRpm(string setupId)
            {
                Clear();
                Id = ELSAVIO.Common.DBHelper.CreateNewId();
                SetupId = setupId;
            }
            #region Properties
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string Id
            {
                set { _szId = value; }
                get { return _szId; }
            }
            public string VirtualDatabaseName
            {
                set { _szVirtualDatabaseName = value; }
                get { return _szVirtualDatabaseName; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            public string Name
            {
                set { _szName = value; }
                get { return _szName; }
            }
            public int RPMChannel
            {
                set { _RPMChannel = value; }
                get { return _RPMChannel; }
            }
            public float NbPulseByRevolution
            {
                set { _fNbPulseByRevolution = value; }
                get { return _fNbPulseByRevolution; }
            }
            public float StartRPM
            {
                set { _fStartRPM = value; }
                get { return _fStartRPM; }
            }
            public float EndRPM
            {
                set { _fEndRPM = value; }
                get { return _fEndRPM; }
            }
            public float StartTime
            {
                set { _fStartTime = value; }
                get { return _fStartTime; }
            }
            public float EndTime
            {
                set { _fEndTime = value; }
                get { return _fEndTime; }
            }
            public int StartMode
            {
                set { _StartMode = value; }
                get { return _StartMode; }
            }
            public int EndMode
            {
                set { _EndMode = value; }
                get { return _EndMode; }
            }
            public int IntervalMode
            {
                set { _IntervalMode = value; }
                get { return _IntervalMode; }
            }
            public float RPMIncrement
            {
                set { _fRPMIncrement = value; }
                get { return _fRPMIncrement; }
            }
            public float TimeInterval
            {
                set { _fTimeInterval = value; }
                get { return _fTimeInterval; }
            }
            public int ConditionsMode
            {
                set { _ConditionsMode = value; }
                get { return _ConditionsMode; }
            }
            public bool RPMRangeEnable
            {
                set { _bRPMRangeEnable = value; }
                get { return _bRPMRangeEnable; }
            }
            public float RPMRange
            {
                set { _fRPMRange = value; }
                get { return _fRPMRange; }
            }
            public int SaveRPMAction
            {
                set { _SaveRPMAction = value; }
                get { return _SaveRPMAction; }
            }
            public float OrderResolution
            {
                set { _fOrderResolution = value; }
                get { return _fOrderResolution; }
            }
            public bool Activated
            {
                set { _bActivated = value; }
                get { return _bActivated; }
            }
            public string Orders
            {
                set { _szOrders = value; }
                get { return _szOrders; }
            }
            public int TriggerChannel
            {
                set { _TriggerChannel = value; }
                get { return _TriggerChannel; }
            }
            public int TriggerMode
            {
                set { _TriggerMode = value; }
                get { return _TriggerMode; }
            }
            public float TriggerLevel
            {
                set { _fTriggerLevel = value; }
                get { return _fTriggerLevel; }
            }
            public int TriggerSignal
            {
                set { _TriggerSignal = value; }
                get { return _TriggerSignal; }
            }
            public float TriggerDelay
            {
                set { _fTriggerDelay = value; }
                get { return _fTriggerDelay; }
            }
            /// <summary>
            /// Unlike the other properties, the getter precedes the setter here; the behaviour is
            /// the same plain storage.
            /// </summary>
            public int RotateMethod
            {
                get { return _RotateMethod; }
                set { _RotateMethod = value; }
            }
            #endregion
            /// <summary>
            /// Writes the RPM defaults. It empties all four strings (Id, SetupId,
            /// VirtualDatabaseName, Name) and leaves Orders empty, so no string field is null right
            /// after a reset.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _szName = "";
                _RPMChannel = 1;
                _fNbPulseByRevolution = (float)2.0;
                // The defaults give a speed range of 1000 to 6000 with a step of 20 and a time
                // window of 0 to 300. The class never checks that the start values stay below the
                // end values.
                _fStartRPM = (float)1000.0;
                _fEndRPM = (float)6000.0;
                _fStartTime = (float)0.0;
                _fEndTime = (float)300.0;
                // StartMode, EndMode and IntervalMode share one default code, while ConditionsMode
                // and SaveRPMAction get their own. The codes are only stored here.
                _StartMode = 0x226;
                _EndMode = 0x226;
                _IntervalMode = 0x226;
                _fRPMIncrement = (float)20.0;
                _fTimeInterval = (float)1.0;
                _ConditionsMode = 0x230;
                _bRPMRangeEnable = false;
                _fRPMRange = (float)10.0;
                _SaveRPMAction = 0x23c;
                _fOrderResolution = (float)0.05;
                _bActivated = false;
                _szOrders = "";
                // TriggerChannel defaults to 0 while RPMChannel defaults to 1. TriggerMode takes
                // the same default code as the acquisition record.
                _TriggerChannel = 0;
                _TriggerMode = 0x199;
                _fTriggerLevel = (float)1.0;
                _TriggerSignal = 0x244;
                _fTriggerDelay = (float)0.0;
                _RotateMethod = 0;
                // Restores _VERSION1 last; the other fields do not depend on it, so the order is
                // not significant.
                _lVersionNumber = _VERSION1;
            }
        }

        /// <summary>
        /// Class that maintains the managed data layer
        /// </summary>
        public class CManagedSqLiteSineRed
        {
            /// <summary>
            /// Version stamp that Clear writes into sine reduction records.
            /// </summary>
            private const int _VERSION1 = 20140117;

            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName; 
            private string _szSetupId;
            private string _szName;
            private int _COLAChannel;
            private float _fNbPulseByRevolution;
            private float _fStartFreq;
            private float _fEndFreq;
            private float _fStartTime;
            private float _fEndTime;
            private int _StartMode;
            private int _EndMode;
            private int _IntervalMode;
            private float _fFreqStep;
            private float _fTimeInterval;
            private int _ConditionsMode;
            private float _fOrderResolution;
            private bool _bActivated;
            /// <summary>
            /// Harmonics is a string, and unlike the other string fields its default after Clear is
            /// "1" rather than empty.
            /// </summary>
            private string _szHarmonics;
            private float _fTriggerLevel;
            /// <summary>
            /// Although 1024 looks like a count, FreqPoints is stored as a float, so callers
            /// reading it as a count must convert it.
            /// </summary>
            private float _fFreqPoints;
            private int _FreqMode;
            private int _WindowType;
            private float _fWindowBandWidthLimit;
            private float _fHysteresis;

            /// <summary>
            /// Parameterless construction gives a record with empty Id and SetupId and all sine
            /// reduction defaults.
            /// </summary>
            public CManagedSqLiteSineRed()
            {
                Clear();
            }
            /// <summary>
            /// Here SetupId is assigned before Id. The two are independent, so their order does not
            /// matter, but both must come after Clear or they would be reset to empty.
            /// </summary>
            public CManagedSqLiteSineRed(string setupId)
            {
                Clear();
                SetupId = setupId;
                Id = ELSAVIO.Common.DBHelper.CreateNewId();
            }
            #region Properties
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string Id
            {
                set { _szId = value; }
                get { return _szId; }
            }
            public string VirtualDatabaseName
            {
                set { _szVirtualDatabaseName = value; }
                get { return _szVirtualDatabaseName; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            public string Name
            {
                set { _szName = value; }
                get { return _szName; }
            }
            public int COLAChannel
            {
                set { _COLAChannel = value; }
                get { return _COLAChannel; }
            }
            public float NbPulseByRevolution
            {
                set { _fNbPulseByRevolution = value; }
                get { return _fNbPulseByRevolution; }
            }
            public float StartFreq
            {
                set { _fStartFreq = value; }
                get { return _fStartFreq; }
            }
            public float EndFreq
            {
                set { _fEndFreq = value; }
                get { return _fEndFreq; }
            }
            public float StartTime
            {
                set { _fStartTime = value; }
                get { return _fStartTime; }
            }
            public float EndTime
            {
                set { _fEndTime = value; }
                get { return _fEndTime; }
            }
            public int StartMode
            {
                set { _StartMode = value; }
                get { return _StartMode; }
            }
            public int EndMode
            {
                set { _EndMode = value; }
                get { return _EndMode; }
            }
            public int IntervalMode
            {
                set { _IntervalMode = value; }
                get { return _IntervalMode; }
            }
            public float FreqStep
            {
                set { _fFreqStep = value; }
                get { return _fFreqStep; }
            }
            public float TimeInterval
            {
                set { _fTimeInterval = value; }
                get { return _fTimeInterval; }
            }
            public int ConditionsMode
            {
                set { _ConditionsMode = value; }
                get { return _ConditionsMode; }
            }
            public float OrderResolution
            {
                set { _fOrderResolution = value; }
                get { return _fOrderResolution; }
            }
            public bool Activated
            {
                set { _bActivated = value; }
                get { return _bActivated; }
            }
            public string Harmonics
            {
                set { _szHarmonics = value; }
                get { return _szHarmonics; }
            }
            public float TriggerLevel
            {
                set { _fTriggerLevel = value; }
                get { return _fTriggerLevel; }
            }
            public float FreqPoints
            {
                set { _fFreqPoints = value; }
                get { return _fFreqPoints; }
            }
            public int FreqMode
            {
                set { _FreqMode = value; }
                get { return _FreqMode; }
            }
            public int WindowType
            {
                set { _WindowType = value; }
                get { return _WindowType; }
            }
            public float WindowBandWidthLimit
            {
                set { _fWindowBandWidthLimit = value; }
                get { return _fWindowBandWidthLimit; }
            }
            public float Hysteresis
            {
                set { _fHysteresis = value; }
                get { return _fHysteresis; }
            }
            #endregion
            /// <summary>
            /// Writes the sine reduction defaults, clearing all four strings except Harmonics,
            /// which is set to "1".
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _szName = "";
                _COLAChannel = 0;
                _fNbPulseByRevolution = (float)1.0;
                // The default sweep runs from 20 to 2000 with a step of 5 and a time window of 0
                // to 300. As in the RPM record, nothing enforces start below end.
                _fStartFreq = (float)20.0;
                _fEndFreq = (float)2000.0;
                _fStartTime = (float)0.0;
                _fEndTime = (float)300.0;
                // The three mode fields take the same default code as the RPM record, and
                // ConditionsMode matches it as well.
                _StartMode = 0x226;
                _EndMode = 0x226;
                _IntervalMode = 0x226;
                _fFreqStep = (float)5.0;
                _fTimeInterval = (float)1.0;
                _ConditionsMode = 0x230;
                _fOrderResolution = (float)0.2;
                _bActivated = false;
                _szHarmonics = "1";
                _fTriggerLevel = (float)0.001;
                _fFreqPoints = (float)1024.0;
                _FreqMode = 0;
                // The window type default code is stored as given, with a bandwidth limit of 0.25
                // and hysteresis of 0.1.
                _WindowType = 0x51B;
                _fWindowBandWidthLimit = (float)0.25;
                _fHysteresis = (float)0.1;
                _lVersionNumber = _VERSION1;
            }
        }

        /// <summary>
        /// Data for Shock Response Spectrum Activity of this setup
        /// A Managed object to be stored as a CLOB Blob in database.
        /// </summary>
        public class CManagedSqliteLimits
        {
            /// <summary>
            /// Version stamp for limits tables. It has the same value as the SRS record's
            /// _VERSION2.
            /// </summary>
            private const int _VERSION1 = 20160321;

            private int _lVersionNumber;
            private string _szSetupId;
            /// <summary>
            /// _Rows and _Cols fix the table shape. Together with _Limits they keep the rule
            /// _Limits.Length == _Rows * _Cols, which Clear re-establishes on every call.
            /// </summary>
            private int _Rows;
            private int _Cols;
            /// <summary>
            /// Flat float storage of Rows*Cols elements; the indexer and the byte form both address
            /// it by a single index.
            /// </summary>
            private float[] _Limits;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="Rows"></param>
            /// <param name="Cols"></param>
            public CManagedSqliteLimits(int Rows, int Cols)
            {
                Clear(Rows, Cols);
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="setupId"></param>
            public CManagedSqliteLimits(string setupId)
            {
                // At this point Rows and Cols still hold their default 0, so Clear allocates a
                // zero-length array. Any indexer access then throws ArgumentOutOfRangeException
                // until Clear is called again with a real shape.
                Clear(this.Rows, this.Cols);
                // SetupId is assigned after Clear, because Clear empties it.
                SetupId = setupId;
            }

            #region Properties

            /// <summary>
            /// Current version stamp. Clear resets it to _VERSION1.
            /// </summary>
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            /// <summary>
            /// Rows and Cols are read-only. The shape changes only through Clear, which also throws
            /// away the stored values.
            /// </summary>
            public int Rows
            {
                get { return _Rows; }
            }
            public int Cols
            {
                get { return _Cols; }
            }

            /// <summary>
            /// Get Set one element of limits
            /// </summary>
            [System.Runtime.CompilerServices.IndexerName("Limits")]
            public float this[int index]
            {
                // Reads one element of the flat array after checking that storage exists and the
                // index lies inside the current shape.
                get
                {
                    if (_Limits == null)
                        throw (new NullReferenceException("_Limits"));
                    // Valid indexes run from 0 to Rows*Cols - 1. For the 128×4 SRS table that is 0
                    // to 511, so index 512 or -1 throws ArgumentOutOfRangeException.
                    if (index < 0 || index >= _Rows * _Cols)
                        throw (new ArgumentOutOfRangeException("index"));
                    return _Limits[index];
                }
                // Applies the same checks as the getter, so a write outside the shape fails
                // instead of growing the table.
                set
                {
                    if (_Limits == null)
                        throw (new NullReferenceException("_Limits"));
                    if (index < 0 || index >= _Rows * _Cols)
                        throw (new ArgumentOutOfRangeException("index"));
                    _Limits[index] = value;
                }
            }
            #endregion

            /// <summary>
            /// Replaces the array with a new zero-filled one of Rows*Cols elements, empties SetupId
            /// and restores the version stamp. Old values are lost even when the shape is
            /// unchanged. A negative product makes the array allocation throw OverflowException.
            /// </summary>
            public void Clear(int Rows, int Cols)
            {
                _szSetupId = "";
                _lVersionNumber = _VERSION1;
                _Rows = Rows;
                _Cols = Cols;
                _Limits = new float[Rows * Cols];
            }

            /// <summary>
            /// Serialize this as a byte array
            /// </summary>
            /// <returns></returns>
            public byte[] Serialize()
            {
                // The buffer size is the element count times the 4 bytes of a float, so 512 floats
                // give 2048 bytes. Only the values are written; shape, SetupId and version are
                // not, so whoever restores the data must already know Rows and Cols.
                byte[] data = new byte[_Limits.Length * sizeof(float)];
                // BlockCopy copies the raw float bytes in the machine's byte order, with no header
                // or separators between elements.
                System.Buffer.BlockCopy(_Limits, 0, data, 0, data.Length);
                return data;
            }
            /// <summary>
            /// Derialize this from a byte array
            /// </summary>
            /// <param name="data"></param>
            /// <returns></returns>
            public bool Deserialize(byte[] data)
            {
                // Stays false unless the length check below passes.
                bool fSuccess = false;

                // Clear runs before the input is checked, so the current values, SetupId and
                // version are reset even when the data is rejected. On failure the table keeps its
                // shape but is all zeros.
                Clear(_Rows, _Cols);
                // The expected byte count comes from the current shape. Marshal.SizeOf gives 4 for
                // float, so a 128×4 table needs 2048 bytes.
                int ByteCount = _Limits.Length * Marshal.SizeOf(typeof(float));
                // Null or short input is refused. Longer input is accepted and the bytes past
                // ByteCount are ignored, so 2100 bytes for a 2048-byte table loads only the first
                // 2048.
                if (data != null && data.Length >= ByteCount)
                {
                    // Copies the bytes straight into the float array, reversing Serialize on a
                    // machine with the same byte order.
                    System.Buffer.BlockCopy(data, 0, _Limits, 0, ByteCount);
                    fSuccess = true;
                }
                return fSuccess;
            }
        }

        /// <summary>
        /// Class that maintains the managed data layer
        /// </summary>
        public class CManagedSqLiteSrs
        {
            /// <summary>
            /// Version stamp available to SRS records; Clear stamps records with _VERSION2 instead.
            /// </summary>
            private const int _VERSION1 = 20140117;
            private const int _VERSION2 = 20160321;

            /// <summary>
            /// Fixed shape of the owned limits table: 128 rows by 4 columns, which is 512 floats or
            /// 2048 bytes when serialized.
            /// </summary>
            private const int LIMIT_ROWS = 128;
            private const int LIMIT_COLS = 4;

            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName; 
            private string _szSetupId;
            private string _szName;
            private float _fFreqMin;
            private float _fFreqMax;
            private float _fOctaveSpacing;
            private float _fSDOFDamping;
            private bool _bDCOffset;
            private bool _bDrift;
            private bool _bActivated;
            /// <summary>
            /// The field initializer creates the table before any constructor body runs, so Clear
            /// can call _Limits.Clear right away. The reference is never replaced afterwards; only
            /// its contents change.
            /// </summary>
            private CManagedSqliteLimits _Limits = new CManagedSqliteLimits(LIMIT_ROWS, LIMIT_COLS);

            /// <summary>
            /// Parameterless construction leaves Id and SetupId empty on both the record and its
            /// limits table.
            /// </summary>
            public CManagedSqLiteSrs()
            {
                Clear();
            }
            /// <summary>
            /// After the defaults are set, the new Id and setup link are stored.
            /// </summary>
            public CManagedSqLiteSrs(string setupId)
            {
                Clear();
                Id = ELSAVIO.Common.DBHelper.CreateNewId();
                SetupId = setupId;
                // The limits table keeps its own SetupId, so it is set to match the record's.
                // Clear had just emptied it.
                _Limits.SetupId = setupId;
            }
            #region Properties
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string Id
            {
                set { _szId = value; }
                get { return _szId; }
            }
            public string VirtualDatabaseName
            {
                set { _szVirtualDatabaseName = value; }
                get { return _szVirtualDatabaseName; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            public string Name
            {
                set { _szName = value; }
                get { return _szName; }
            }
            public float FreqMin
            {
                set { _fFreqMin = value; }
                get { return _fFreqMin; }
            }
            public float FreqMax
            {
                set { _fFreqMax = value; }
                get { return _fFreqMax; }
            }
            public float OctaveSpacing
            {
                set { _fOctaveSpacing = value; }
                get { return _fOctaveSpacing; }
            }
            public float SDOFDamping
            {
                set { _fSDOFDamping = value; }
                get { return _fSDOFDamping; }
            }
            public bool DCOffset
            {
                set { _bDCOffset = value; }
                get { return _bDCOffset; }
            }
            public bool Drift
            {
                set { _bDrift = value; }
                get { return _bDrift; }
            }
            public bool Activated
            {
                set { _bActivated = value; }
                get { return _bActivated; }
            }
            /// <summary>
            /// Limits has only a getter. Callers change the table through its indexer or
            /// Deserialize but cannot swap in another instance.
            /// </summary>
            public CManagedSqliteLimits Limits
            {
                get { return _Limits; }
            }
            #endregion
            /// <summary>
            /// Writes the SRS defaults: frequency range 10 to 5000, octave spacing 12, damping 5,
            /// and both correction flags on.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _szName = "";
                _fFreqMin = (float)10.0;
                _fFreqMax = (float)5000.0;
                _fOctaveSpacing = (float)12.0;
                _fSDOFDamping = (float)5.0;
                _bDCOffset = true;
                _bDrift = true;
                _bActivated = false;
                // Stamps _VERSION2 rather than _VERSION1, so every freshly reset SRS record
                // reports the newer version.
                _lVersionNumber = _VERSION2;
                // Rebuilds the owned table at the fixed 128×4 shape, zeroes all 512 values and
                // empties the table's SetupId. Limit values stored before the reset are lost.
                _Limits.Clear(LIMIT_ROWS,LIMIT_COLS);
            }
        }

        /// <summary>
        /// Class that maintains the managed data layer
        /// </summary>
        public class CManagedSqLiteSteppedSine
        {
            /// <summary>
            /// Version stamp that Clear writes into stepped sine records.
            /// </summary>
            private const int _VERSION1 = 20140117;

            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName; 
            private string _szSetupId;
            private string _szName;
            private float _fFreqStart;
            private float _fFreqEnd;
            private float _fFreqIncr;
            private float _fDelay;
            /// <summary>
            /// Averaging is stored as a float even though its default, 4, is a whole number.
            /// </summary>
            private float _fAveraging;
            private int _Type;
            private bool _bActivated;
            private bool _bNmtActivated;
            private float _fNmtBandwith;

            /// <summary>
            /// Parameterless construction gives default stepped sine settings with no Id or setup
            /// link.
            /// </summary>
            public CManagedSqLiteSteppedSine()
            {
                Clear();
            }
            /// <summary>
            /// The defaults are set first, then a fresh Id and the setup link, so Clear cannot
            /// erase them.
            /// </summary>
            public CManagedSqLiteSteppedSine(string setupId)
            {
                Clear();
                Id = ELSAVIO.Common.DBHelper.CreateNewId();
                SetupId = setupId;
            }
            #region Properties
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string Id
            {
                set { _szId = value; }
                get { return _szId; }
            }
            public string VirtualDatabaseName
            {
                set { _szVirtualDatabaseName = value; }
                get { return _szVirtualDatabaseName; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            public string Name
            {
                set { _szName = value; }
                get { return _szName; }
            }
            public float FreqStart
            {
                set { _fFreqStart = value; }
                get { return _fFreqStart; }
            }
            public float FreqEnd
            {
                set { _fFreqEnd = value; }
                get { return _fFreqEnd; }
            }
            public float FreqIncr
            {
                set { _fFreqIncr = value; }
                get { return _fFreqIncr; }
            }
            public float Delay
            {
                set { _fDelay = value; }
                get { return _fDelay; }
            }
            public float Averaging
            {
                set { _fAveraging = value; }
                get { return _fAveraging; }
            }
            public int Type
            {
                set { _Type = value; }
                get { return _Type; }
            }
            public bool Activated
            {
                set { _bActivated = value; }
                get { return _bActivated; }
            }
            public bool NmtActivated
            {
                set { _bNmtActivated = value; }
                get { return _bNmtActivated; }
            }
            public float NmtBandwith
            {
                set { _fNmtBandwith = value; }
                get { return _fNmtBandwith; }
            }
            #endregion
            /// <summary>
            /// Writes the stepped sine defaults: start 10, end 500, increment 5, delay 1. The
            /// setters never check that FreqStart stays below FreqEnd or that FreqIncr is positive.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _szName = "";
                _fFreqStart = (float)10.0;
                _fFreqEnd = (float)500.0;
                _fFreqIncr = (float)5.0;
                _fDelay = (float)1.0;
                _fAveraging = (float)4.0;
                _Type = 0;
                _bActivated = false;
                _bNmtActivated = false;
                // The NMT option defaults to off with a bandwidth of 3.
                _fNmtBandwith = (float)3.0;
                _lVersionNumber = _VERSION1;
            }
        }

        /// <summary>
        /// Class that maintains the managed data layer
        /// </summary>
        public class CManagedSqLiteProcessing
        {
            /// <summary>
            /// Version stamp that Clear writes into processing records.
            /// </summary>
            private const int _VERSION1 = 20140117;

            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName; 
            private string _szSetupId;
            private int _MeasurementFunction;
            private int _AverageType;
            private int _AverageNumber;
            private int _AverageParameter;
            private float _fOverlapPercent;
            private float _fOffset;
            private int _NbClasses;
            private int _ExtremalClass;
            private int _ResponseWindowType;
            private float _fResponseWindowParameter;
            private int _ExcitationWindowType;
            private float _fExcitationWindowParameter;
            private int _OverloadAction;
            private int _OverloadRetryCount;
            private int _DisplayRefreshCount;
            private int _RovingMode;
            private int _ListMode;
            private bool _bDoubleHitDetectionEnabled;
            private bool _bDoubleHitAutoCorrect;
            private float _fDoubleHitToleranceFactor;
            private bool _bCorrectDC;
            /// <summary>
            /// Separate from _AverageNumber, though both default to 100 after Clear.
            /// </summary>
            private int _ComputeAverageNumber;
            private int _AverageCalculation;
            private bool _bRealTime;
            private int _NbOfResults;

            /// <summary>
            /// Parameterless construction gives default processing settings with empty Id and
            /// SetupId.
            /// </summary>
            public CManagedSqLiteProcessing()
            {
                Clear();
            }
            /// <summary>
            /// Same order as the other records: Clear first, then the generated Id and the setup
            /// link.
            /// </summary>
            public CManagedSqLiteProcessing(string setupId)
            {
                Clear();
                Id = ELSAVIO.Common.DBHelper.CreateNewId();
                SetupId = setupId;
            }
            #region Properties
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string Id
            {
                set { _szId = value; }
                get { return _szId; }
            }
            public string VirtualDatabaseName
            {
                set { _szVirtualDatabaseName = value; }
                get { return _szVirtualDatabaseName; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            public int MeasurementFunction
            {
                set { _MeasurementFunction = value; }
                get { return _MeasurementFunction; }
            }
            public int AverageType
            {
                set { _AverageType = value; }
                get { return _AverageType; }
            }
            public int AverageNumber
            {
                set { _AverageNumber = value; }
                get { return _AverageNumber; }
            }
            public int AverageParameter
            {
                set { _AverageParameter = value; }
                get { return _AverageParameter; }
            }
            public float OverlapPercent
            {
                set { _fOverlapPercent = value; }
                get { return _fOverlapPercent; }
            }
            public float Offset
            {
                set { _fOffset = value; }
                get { return _fOffset; }
            }
            public int NbClasses
            {
                set { _NbClasses = value; }
                get { return _NbClasses; }
            }
            public int ExtremalClass
            {
                set { _ExtremalClass = value; }
                get { return _ExtremalClass; }
            }
            public int ResponseWindowType
            {
                set { _ResponseWindowType = value; }
                get { return _ResponseWindowType; }
            }
            public float ResponseWindowParameter
            {
                set { _fResponseWindowParameter = value; }
                get { return _fResponseWindowParameter; }
            }
            public int ExcitationWindowType
            {
                set { _ExcitationWindowType = value; }
                get { return _ExcitationWindowType; }
            }
            public float ExcitationWindowParameter
            {
                set { _fExcitationWindowParameter = value; }
                get { return _fExcitationWindowParameter; }
            }
            public int OverloadAction
            {
                set { _OverloadAction = value; }
                get { return _OverloadAction; }
            }
            public int OverloadRetryCount
            {
                set { _OverloadRetryCount = value; }
                get { return _OverloadRetryCount; }
            }
            public int DisplayRefreshCount
            {
                set { _DisplayRefreshCount = value; }
                get { return _DisplayRefreshCount; }
            }
            public int RovingMode
            {
                set { _RovingMode = value; }
                get { return _RovingMode; }
            }
            public int ListMode
            {
                set { _ListMode = value; }
                get { return _ListMode; }
            }
            public bool DoubleHitDetectionEnabled
            {
                set { _bDoubleHitDetectionEnabled = value; }
                get { return _bDoubleHitDetectionEnabled; }
            }
            public bool DoubleHitAutoCorrect
            {
                set { _bDoubleHitAutoCorrect = value; }
                get { return _bDoubleHitAutoCorrect; }
            }
            public float DoubleHitToleranceFactor
            {
                set { _fDoubleHitToleranceFactor = value; }
                get { return _fDoubleHitToleranceFactor; }
            }
            public bool CorrectDC
            {
                set { _bCorrectDC = value; }
                get { return _bCorrectDC; }
            }
            public int ComputeAverageNumber
            {
                set { _ComputeAverageNumber = value; }
                get { return _ComputeAverageNumber; }
            }
            public int AverageCalculation
            {
                set { _AverageCalculation = value; }
                get { return _AverageCalculation; }
            }
            public bool RealTime
            {
                set { _bRealTime = value; }
                get { return _bRealTime; }
            }
            public int NbOfResults
            {
                set { _NbOfResults = value; }
                get { return _NbOfResults; }
            }
            #endregion
            /// <summary>
            /// Writes the processing defaults. Several of them are numeric codes that are only
            /// stored here, not interpreted.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _MeasurementFunction = 1001;
                // The average type default is written in hex, while the window types below are
                // written in decimal; both are plain integers.
                _AverageType = 0x4b1;
                _AverageNumber = 100;
                _AverageParameter = 10;
                _fOverlapPercent = (float)0.0;
                _fOffset = (float)0.0;
                _NbClasses = 101;
                _ExtremalClass = 2000;
                // Response and excitation windows share the same default type and a parameter of
                // 10, so a reset record treats both channels alike.
                _ResponseWindowType = 1302;
                _fResponseWindowParameter = (float)10.0;
                _ExcitationWindowType = 1302;
                _fExcitationWindowParameter = (float)10.0;
                _OverloadAction = 0;
                // Overload defaults: action 0 and 5 retries; the retry count is only stored, and
                // this class never counts retries.
                _OverloadRetryCount = 5;
                _DisplayRefreshCount = 1;
                _RovingMode = 0xbb8;
                _ListMode = 0;
                // Double-hit detection and auto-correction both start off, with a tolerance factor
                // of 0.2 ready for when detection is enabled.
                _bDoubleHitDetectionEnabled = false;
                _bDoubleHitAutoCorrect = false;
                _fDoubleHitToleranceFactor = (float)0.2;
                _bCorrectDC = false;
                // Starts equal to AverageNumber; changing one does not change the other.
                _ComputeAverageNumber = 100;
                _AverageCalculation = 1;
                // RealTime starts true and NbOfResults starts at 1.
                _bRealTime = true;
                _NbOfResults = 1;
                _lVersionNumber = _VERSION1;
            }
        }

        /// <summary>
        /// Class that maintains the managed data layer
        /// </summary>
        public partial class CManagedSqLiteThroughput
        {
            /// <summary>
            /// Version stamp for throughput records.
            /// </summary>
            private const int _VERSION1 = 20140117;

            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName; 
            private string _szSetupId;
            private string _szFilename;
            private bool _bAutoIncrement;
            /// <summary>
            /// Length is a double, unlike the float settings in the other records, so it keeps more
            /// precision when copied between records.
            /// </summary>
            private double _dLength;
            private bool _bActivated;
            private int _Period;
            private int _Interval;
            private bool _bSequencingActivated;
            private int _Location;
            private bool _bFake;

            /// <summary>
            /// Calls Clear, so the record starts in its reset state with no Id assigned here.
            /// </summary>
            public CManagedSqLiteThroughput()
            {
                Clear();
            }
            /// <summary>
            /// Id and SetupId are assigned after Clear, so they keep these values whatever Clear
            /// sets.
            /// </summary>
            public CManagedSqLiteThroughput(string setupId)
            {
                Clear();
                Id = ELSAVIO.Common.DBHelper.CreateNewId();
                SetupId = setupId;
            }
            #region Properties
            public int VersionNumber
            {
                set { _lVersionNumber = value; }
                get { return _lVersionNumber; }
            }
            public string Id
            {
                set { _szId = value; }
                get { return _szId; }
            }
            public string VirtualDatabaseName
            {
                set { _szVirtualDatabaseName = value; }
                get { return _szVirtualDatabaseName; }
            }
            public string SetupId
            {
                set { _szSetupId = value; }
                get { return _szSetupId; }
            }
            public string Filename
            {
                set { _szFilename = value; }
                get { return _szFilename; }
            }
            public bool AutoIncrement
            {
                set { _bAutoIncrement = value; }
                get { return _bAutoIncrement; }
            }
            public double Length
            {
                set { _dLength = value; }
                get { return _dLength; }
            }
            public bool Activated
            {
                set { _bActivated = value; }
                get { return _bActivated; }
            }
            /// <summary>
            /// Plain integer storage with no range check; zero or negative values are accepted as
            /// given.
            /// </summary>
            public int Period
            {
                set { _Period = value; }
                get { return _Period; }
            }
            #endregion
        }

    }
    #endregion
}
