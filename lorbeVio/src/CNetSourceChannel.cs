/*
 * Holds the settings of one signal source channel (level, mode, sine, sweep, burst and control
 * parameters) in a private struct, exposes them as COM-visible properties and writes them into a
 * database row through ToDataRow. Init fills the struct with defaults directly, bypassing the
 * setters, so a new object starts unmodified with a freshly created database id. Property setters
 * write the struct and set Modified; the start and end frequency setters also mirror changed
 * values into the current user's registry. A reflection layer lists the public properties except a
 * forbidden set, hands them out as CNetProperty wrappers, and converts the three enum properties
 * to and from display strings through Translate.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using zalteNia;
using syraRio;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;
using Microsoft.Win32;
using System.Globalization;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("C0B6A16D-9188-44d9-AF24-6DDB7C19B5A1"),
    ComVisible(true)]
    public class CNetSourceChannel :
        CNetBusinessObjectBase,
        INetSourceChannel
    {
        internal const int STORAGE_SOURCECHANNEL_VERSION1 = 20130319;
        /// <summary>
        /// ToDataRow stamps every row it writes with this value in the version column.
        /// </summary>
        internal const int STORAGE_SOURCECHANNEL_VERSION2 = 20150319;

        #region Protected Member Variables

        /// <summary>
        /// Backing store for every property. The struct is held in a field, so setters assign its
        /// members in place. The MarshalAs attributes fix BSTR, 4-byte float and 4-byte int
        /// layouts, with the enums marshalled as I4.
        /// </summary>
        private struct stSourceChannel
        {
            [MarshalAs(UnmanagedType.BStr)] public string Name;
            [MarshalAs(UnmanagedType.R4)] public float fLevel;
            [MarshalAs(UnmanagedType.R4)] public float fBurstPercent;
            [MarshalAs(UnmanagedType.R4)] public float fRampTime;
            [MarshalAs(UnmanagedType.R4)] public float fSineFrequency;
            [MarshalAs(UnmanagedType.R4)] public float fSinePhase;
            [MarshalAs(UnmanagedType.R4)] public float fEndFrequency;
            [MarshalAs(UnmanagedType.R4)] public float fStartFrequency;
            [MarshalAs(UnmanagedType.R4)] public float fStartPhase;
            [MarshalAs(UnmanagedType.BStr)] public string Filename;
            [MarshalAs(UnmanagedType.I4)] public int lSweepTime;
            [MarshalAs(UnmanagedType.R4)] public float fBandwidth;
            [MarshalAs(UnmanagedType.R4)] public float fSweepRate;
            [MarshalAs(UnmanagedType.I4)] public int lCtrlChannel;
            [MarshalAs(UnmanagedType.R4)] public float fCtrlDamping;
            [MarshalAs(UnmanagedType.R4)] public float fCtrlStart;
            [MarshalAs(UnmanagedType.R4)] public float fCtrlMin;
            [MarshalAs(UnmanagedType.R4)] public float fCtrlMax;
            [MarshalAs(UnmanagedType.R4)] public float fCtrlFactor;
            [MarshalAs(UnmanagedType.I4)] public SweepType SweepType;
            [MarshalAs(UnmanagedType.I4)] public SourceUsage Usage;
            [MarshalAs(UnmanagedType.I4)] public SourceMode Mode;
            [MarshalAs(UnmanagedType.BStr)] public string szDatabaseId;
            [MarshalAs(UnmanagedType.BStr)] public string szVirtualDatabaseName;
        }

        /// <summary>
        /// Replaced wholesale by Init, which the constructor calls.
        /// </summary>
        private stSourceChannel _SourceChannel = new stSourceChannel();

        /// <summary>
        /// Null until the first use of Properties or Property, when InitializeProperties fills it.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;

        /// <summary>
        /// Display names for Usage keyed by numeric value. Translate looks up by key in one
        /// direction and scans by value in the other.
        /// </summary>
        private Dictionary<long, string> m_SourceUsageStrings = new Dictionary<long, string>()
        {
            {0, "Inactive"},
            {1, "Active"}
        };

        /// <summary>
        /// Keys are SourceMode values cast to int and widened to long. Translate(long,
        /// typeof(SourceMode)) indexes this table, so a mode missing here throws
        /// KeyNotFoundException there.
        /// </summary>
        private Dictionary<long, string> m_SourceModeStrings = new Dictionary<long, string>()
        {
            {(int)SourceMode.MODE_SINE, "Sine"},
            {(int)SourceMode.MODE_BSINE, "Burst Sine"},
            {(int)SourceMode.MODE_RAND, "Random"},
            {(int)SourceMode.MODE_BRAND, "Burst Random"},
            {(int)SourceMode.MODE_RANDZ, "Zoomed Random"},
            {(int)SourceMode.MODE_BRANDZ, "Zoomed Burst Random"},
            {(int)SourceMode.MODE_ARB, "Arbitrary"},
            {(int)SourceMode.MODE_BARB, "Burst Arbitrary"},
            {(int)SourceMode.MODE_TRIANGLE, "Triangle"},
            {(int)SourceMode.MODE_SQUARE, "Square"},
            {(int)SourceMode.MODE_CHIRP, "Chirp"},
            {(int)SourceMode.MODE_DC, "DC"},
            {(int)SourceMode.MODE_STEPPEDSINE, "Stepped Sine"},
            {(int)SourceMode.MODE_PERIODICRANDOM, "Periodic Random"},
            {(int)SourceMode.MODE_SWEEPSINE, "Sine Sweep"},
            {(int)SourceMode.MODE_SWEEPTYPELINEAR, "Linear"},
            {(int)SourceMode.MODE_SWEEPTYPELOGARITHMIC, "Logarithmic"},
            {(int)SourceMode.MODE_SWEEPSINE_CTRL, "Sine Sweep Control"},
            {(int)SourceMode.MODE_RAND_CTRL, "Random Control"},
            {(int)SourceMode.MODE_RAND_PINK, "Pink Noise"},
            {(int)SourceMode.MODE_RAND_BROWN, "Brown Noise"},
            {(int)SourceMode.MODE_SWEEPTRIANGLE, "Triangle Sweep"},
            {(int)SourceMode.MODE_SWEEPSQUARE, "Square Sweep"}
        };

        /// <summary>
        /// Linear and Logarithmic also appear in the mode table. The Type argument of Translate
        /// keeps the two lookups apart.
        /// </summary>
        private Dictionary<long, string> m_SweepTypeStrings = new Dictionary<long, string>()
        {
            {(int)SweepType.SWEEPTYPE_LINEAR, "Linear"},
            {(int)SweepType.SWEEPTYPE_LOGARITHMIC, "Logarithmic"}
        };


        /// <summary>
        /// Names of the enum properties that have display strings. IsTranslate matches against this
        /// list without regard to case.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>()
        {"SweepType", "Usage", "Mode"};

        /// <summary>
        /// These names are left out of the reflected property map and are passed to Globals.IsEqual
        /// by Equals.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>()
        {
            "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId"
        };

        #endregion

        #region Interface

        public CNetSourceChannel()
        {
            Init();
        }

        private void Init()
        {
            // Init assigns struct members directly, not through the setters. Modified therefore
            // stays false and no registry values are written.
            Modified = false;
            _SourceChannel = new stSourceChannel();
            _SourceChannel.Name = "SourceChannel";
            _SourceChannel.Usage = SourceUsage.SOURCE_INACTIVE;
            _SourceChannel.Mode = SourceMode.MODE_RAND;
            _SourceChannel.fLevel = 1.0f;
            _SourceChannel.fBurstPercent = 50.0f;
            _SourceChannel.fRampTime = 0.0f;
            _SourceChannel.fSineFrequency = 1000.0f;
            _SourceChannel.fSinePhase = 0.0f;
            _SourceChannel.fBandwidth = 0.0f;
            _SourceChannel.fStartPhase = 1000;
            _SourceChannel.Filename = "";
            // Overwritten below once start frequency, end frequency and sweep time are known.
            _SourceChannel.fSweepRate = 2.0f;
            _SourceChannel.lCtrlChannel = -1;
            _SourceChannel.fCtrlDamping = 0.0f;
            _SourceChannel.fCtrlStart = 1.00f;
            _SourceChannel.fCtrlMin = 0.00025f;
            _SourceChannel.fCtrlMax = 10.0f;
            _SourceChannel.fCtrlFactor = 1.0f;
            _SourceChannel.fStartFrequency = 20;
            _SourceChannel.fEndFrequency = 2000;
            _SourceChannel.SweepType = SweepType.SWEEPTYPE_LINEAR;
            _SourceChannel.lSweepTime = 2100;
            // Replaces the 2.0 set above with the start-to-end frequency span divided by sweep
            // time over 60. With the defaults: (2000 - 20) / (2100 / 60.0) = 1980 / 35 ≈ 56.57.
            _SourceChannel.fSweepRate = (_SourceChannel.fEndFrequency - _SourceChannel.fStartFrequency) / (_SourceChannel.lSweepTime / 60.0f);
            // Each new object gets its own id. ToDataRow can overwrite it with a caller-supplied
            // one.
            _SourceChannel.szDatabaseId = DBHelper.CreateNewId();
            _SourceChannel.szVirtualDatabaseName = "";
        }

        /// <summary>
        /// Copies every stored field except VirtualDatabaseName into dr under the
        /// SourceChannelsColumns names, plus the version, this object's id and parentId as the
        /// setup id. Returns true when all writes succeed. Any exception is logged and false is
        /// returned; fields written before the failure are not undone here.
        /// </summary>
        public bool ToDataRow(System.Data.DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType, string parentId, string databaseId = "")
        {
            try
            {
                // A non-empty databaseId replaces this object's id before the Id column is
                // written, so the object and the row share one id. An empty one keeps the current
                // id.
                if (!String.IsNullOrEmpty(databaseId))
                    _SourceChannel.szDatabaseId = databaseId;

                //Set the values of the data row to the values of this source channel
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._VersionNumber.ToString(),
                    STORAGE_SOURCECHANNEL_VERSION2.ToString());

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._Id.ToString(),
                    _SourceChannel.szDatabaseId);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._SetupId.ToString(),
                    parentId);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._Name.ToString(),
                    _SourceChannel.Name);

                // Enums are stored as their int values; the float and int fields below go in
                // unconverted.
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._Usage.ToString(),
                    Convert.ToInt32(_SourceChannel.Usage));

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._Mode.ToString(),
                    Convert.ToInt32(_SourceChannel.Mode));

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._Level.ToString(),
                    _SourceChannel.fLevel);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._BurstPercent.ToString(),
                    _SourceChannel.fBurstPercent);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._RampTime.ToString(),
                    _SourceChannel.fRampTime);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._SineFrequency.ToString(),
                    _SourceChannel.fSineFrequency);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._SinePhase.ToString(),
                    _SourceChannel.fSinePhase);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._Bandwidth.ToString(),
                    _SourceChannel.fBandwidth);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._EndFrequency.ToString(),
                    _SourceChannel.fEndFrequency);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._SweepType.ToString(),
                    Convert.ToInt32(_SourceChannel.SweepType));

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._StartFrequency.ToString(),
                    _SourceChannel.fStartFrequency);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._StartPhase.ToString(),
                    _SourceChannel.fStartPhase);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._Filename.ToString(),
                    _SourceChannel.Filename);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._SweepRate.ToString(),
                    _SourceChannel.fSweepRate);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._SweepTime.ToString(),
                    _SourceChannel.lSweepTime);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._CtrlChannel.ToString(),
                    _SourceChannel.lCtrlChannel);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._CtrlDamping.ToString(),
                    _SourceChannel.fCtrlDamping);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._CtrlStart.ToString(),
                    _SourceChannel.fCtrlStart);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._CtrlMin.ToString(),
                    _SourceChannel.fCtrlMin);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._CtrlMax.ToString(),
                    _SourceChannel.fCtrlMax);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    SourceChannelsColumns._CtrlFactor.ToString(),
                    _SourceChannel.fCtrlFactor);

                return true;
            }
            catch (System.Exception oExc)
            {
                Logger.Error(oExc, 243, "ToDataRow");
                return false;
            }
        }

        public string[] Properties
        {
            get
            {
                // Builds the map on first access; later calls reuse it.
                InitializeProperties();
                // Names come out in the dictionary's enumeration order, the same order the integer
                // form of Property walks.
                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// Accepts an int position or a property name. A null index, an out-of-range int or any
        /// other index type yields null. Only a boxed Int32 counts as a position, so a long or
        /// short index also returns null.
        /// </summary>
        public INetProperty Property(object Index)
        {
            CNetProperty prop = null;
            int intIndex = 0;
            string name = "";
            Type typeInt = typeof(int);
            Type typeString = typeof(string);
            InitializeProperties();
            if (_Properties == null)
                return prop;

            if (Index != null)
            {
                Type typeIndex = Index.GetType();
                if (typeIndex.Equals(typeInt))
                {
                    intIndex = Convert.ToInt32(Index);
                    if (intIndex >= 0 && intIndex < _Properties.Count)
                    {
                        // The position follows the enumeration order of the dictionary's Values.
                        PropertyInfo pr = _Properties.Values.ElementAt(intIndex);
                        prop = new CNetProperty(pr, this);
                    }
                }
                else if (typeIndex.Equals(typeString))
                {
                    name = (string)Index;
                    // An unknown name throws KeyNotFoundException from the dictionary indexer, and
                    // the name must match case exactly.
                    PropertyInfo car = _Properties[name];
                    prop = new CNetProperty(car, this);
                }
            }

            return prop;
        }

        /// <summary>
        /// Reflects the public properties of CNetSourceChannel and skips the forbidden names. The
        /// early return makes it run only once, after the map exists.
        /// </summary>
        private void InitializeProperties()
        {
            PropertyInfo[] typeProperties = null;
            if (_Properties != null)
                return;

            typeProperties = typeof(CNetSourceChannel).GetProperties();
            if (typeProperties == null)
                return;

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo p in typeProperties)
            {
                if (!_ForbiddenPublicProperties.Contains(p.Name))
                {
                    _Properties.Add(p.Name, p);
                }
            }
        }

        public bool IsTranslate(string strMember)
        {
            // A null strMember throws here. For example, mode and MODE both return true.
            string lowerMmber = strMember.ToLower();
            return _TranslateProperties.Any(p => p.ToLower() == lowerMmber);
        }

        /// <summary>
        /// Maps a numeric enum value to its display string using the table chosen by PropType; for
        /// example, 1 with typeof(SourceUsage) gives Active. Any other PropType gives an empty
        /// string. A value missing from the chosen table throws KeyNotFoundException.
        /// </summary>
        public string Translate(long t, Type PropType)
        {
            string val = "";

            if (PropType == typeof(SourceUsage))
                val = m_SourceUsageStrings[t];
            else if (PropType == typeof(SourceMode))
                val = m_SourceModeStrings[t];
            else if (PropType == typeof(SweepType))
                val = m_SweepTypeStrings[t];
            return val;
        }

        /// <summary>
        /// Reverse of the method above. It scans the chosen table for an exact, case-sensitive
        /// match and returns its key as an int; for example, Burst Sine with typeof(SourceMode)
        /// gives (int)SourceMode.MODE_BSINE. Null, empty or unmatched text, or another PropType,
        /// gives -1.
        /// </summary>
        public int Translate(string t, Type PropType)
        {
            int val = -1;
            if (string.IsNullOrEmpty(t))
                return val;
            
            if (PropType == typeof(SourceUsage))
            {
                foreach (var entry in m_SourceUsageStrings)
                {
                    if (t.Equals(entry.Value))
                    {
                        val = (int)entry.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(SourceMode))
            {
                foreach (var entry in m_SourceModeStrings)
                {
                    if (t.Equals(entry.Value))
                    {
                        val = (int)entry.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(SweepType))
            {
                foreach (var entry in m_SweepTypeStrings)
                {
                    if (t.Equals(entry.Value))
                    {
                        val = (int)entry.Key;
                        break;
                    }
                }
            }
            return val;
        }

        #endregion

        #region Properties

        public string Name
        {

            get
            {
                // A null name is stored back as empty, so the getter never returns null.
                if (string.IsNullOrEmpty(_SourceChannel.Name))
                    _SourceChannel.Name = "";
                return _SourceChannel.Name;
            }
            set
            {
                _SourceChannel.Name = value;
                // Like every setter here except the two frequency setters, this marks the object
                // modified even when the new value equals the old one.
                Modified = true;
            }
        }

        public float Level
        {
            get { return _SourceChannel.fLevel; }
            set
            {
                _SourceChannel.fLevel = value;
                Modified = true;
            }
        }

        public float BurstPercent
        {
            get { return _SourceChannel.fBurstPercent; }
            set
            {
                _SourceChannel.fBurstPercent = value;
                Modified = true;
            }
        }

        public float RampTime
        {
            get { return _SourceChannel.fRampTime; }
            set
            {
                _SourceChannel.fRampTime = value;
                Modified = true;
            }
        }

        public float SineFrequency
        {
            get { return _SourceChannel.fSineFrequency; }
            set
            {
                _SourceChannel.fSineFrequency = value;
                Modified = true;
            }
        }

        public float SinePhase
        {
            get { return _SourceChannel.fSinePhase; }
            set
            {
                _SourceChannel.fSinePhase = value;
                Modified = true;
            }
        }

        public float EndFrequency
        {
            get
            {
                return _SourceChannel.fEndFrequency;
            }
            set
            {
                // Only a real change marks the object modified and touches the registry. Assigning
                // the current value does nothing.
                if (_SourceChannel.fEndFrequency != value)
                {
                    _SourceChannel.fEndFrequency = value;
                    Modified = true;
                    try
                    {
                        // Opens the per-user settings key writable, then a subkey under it. If
                        // either is absent, nothing is stored. The value is written as an
                        // invariant-culture string, so 2000.5 is stored as 2000.5 whatever the
                        // user's decimal separator.
                        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\brinolin\SmartOffice\CurrentVersion\Settings", true);
                        if (key != null)
                        {
                            key = key.OpenSubKey("VibPilot", true);
                            if (key != null)
                                key.SetValue("RandomEndFreq", value.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Registry failures are only logged. The new frequency is already stored
                        // and Modified is set.
                        Logger.Error(ex, 489, "EndFrequency");
                    }
                }
            }
        }

        public float StartFrequency
        {
            get { return _SourceChannel.fStartFrequency; }
            set
            {
                // Same change check and registry mirroring as EndFrequency, under the
                // start-frequency value name.
                if (_SourceChannel.fStartFrequency != value)
                {
                    _SourceChannel.fStartFrequency = value;
                    Modified = true;
                    try
                    {
                        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\brinolin\SmartOffice\CurrentVersion\Settings", true);
                        if (key != null)
                        {
                            key = key.OpenSubKey("VibPilot", true);
                            if (key != null)
                                key.SetValue("RandomStartFreq", value.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, 518, "StartFrequency");
                    }
                }
            }
        }

        public float StartPhase
        {
            get { return _SourceChannel.fStartPhase; }
            set
            {
                _SourceChannel.fStartPhase = value; 
                Modified = true;
            }
        }

        public string Filename
        {
            get
            {
                // A null filename is stored back as empty, as in Name.
                if (string.IsNullOrEmpty(_SourceChannel.Filename))
                    _SourceChannel.Filename = "";
                return _SourceChannel.Filename;
            }
            set
            {
                _SourceChannel.Filename = value;
                Modified = true;
            }
        }

        public int SweepTime
        {
            get
            {
                return _SourceChannel.lSweepTime;
            }
            set
            {
                // SweepRate is not recomputed from SweepTime here; only Init derives it.
                _SourceChannel.lSweepTime = value;
                Modified = true;
            }
        }

        public float Bandwidth
        {
            get
            {
                return _SourceChannel.fBandwidth;
            }
            set
            {
                _SourceChannel.fBandwidth = value;
                Modified = true;
            }
        }

        public float SweepRate
        {
            get { return _SourceChannel.fSweepRate; }
            set
            {
                _SourceChannel.fSweepRate = value;
                Modified = true;
            }
        }

        public int CtrlChannel
        {
            get { return _SourceChannel.lCtrlChannel; }
            set
            {
                _SourceChannel.lCtrlChannel = value;
                Modified = true;
            }
        }

        public float CtrlDamping
        {
            get { return _SourceChannel.fCtrlDamping; }
            set
            {
                _SourceChannel.fCtrlDamping = value;
                Modified = true;
            }
        }

        public float CtrlStart
        {
            get { return _SourceChannel.fCtrlStart; }
            set
            {
                _SourceChannel.fCtrlStart = value;
                Modified = true;
            }
        }

        public float CtrlMin
        {
            get { return _SourceChannel.fCtrlMin; }
            set
            {
                _SourceChannel.fCtrlMin = value;
                Modified = true;
            }
        }

        public float CtrlMax
        {
            get { return _SourceChannel.fCtrlMax; }
            set
            {
                _SourceChannel.fCtrlMax = value;
                Modified = true;
            }
        }

        public float CtrlFactor
        {
            get { return _SourceChannel.fCtrlFactor; }
            set
            {
                _SourceChannel.fCtrlFactor = value;
                Modified = true;
            }
        }

        public SweepType SweepType
        {
            get
            {
                return _SourceChannel.SweepType;
            }
            set
            {
                _SourceChannel.SweepType = value;
                Modified = true;
            }
        }

        public SourceUsage Usage
        {
            get
            {
                return _SourceChannel.Usage;
            }
            set
            {
                _SourceChannel.Usage = value;
                Modified = true;
            }
        }

        public SourceMode Mode
        {
            get
            {
                return _SourceChannel.Mode;
            }
            set
            {
                _SourceChannel.Mode = value;
                Modified = true;
            }
        }

        public string DatabaseId
        {
            get
            {
                return _SourceChannel.szDatabaseId;
            }
            set
            {
                // ToDataRow writes this as the Id column.
                _SourceChannel.szDatabaseId = value;
                Modified = true;
            }
        }

        public string VirtualDatabaseName
        {
            get
            {
                return _SourceChannel.szVirtualDatabaseName;
            }
            set
            {
                // ToDataRow does not write this. It is also on the forbidden list, so it is left
                // out of the reflected property map and passed to Globals.IsEqual.
                _SourceChannel.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        public bool Copy(INetSourceChannel Input)
        {
            return true;
        }

        /// <summary>
        /// A null other gives false. Otherwise Globals.IsEqual compares the two objects and is
        /// handed the same names that the reflected property map omits.
        /// </summary>
        public bool Equals(INetSourceChannel other)
        {
            bool isEqual = false;
            if (other == null)
                return isEqual;

            isEqual = Globals.IsEqual(this, other, this._ForbiddenPublicProperties.ToArray());
            return isEqual;
        }

        #endregion

        /// <summary>
        /// Hides the base Clone with a typed result. The copy comes from the base class's generic
        /// Clone for CNetSourceChannel.
        /// </summary>
        public new INetSourceChannel Clone()
        {
            return base.Clone<CNetSourceChannel>();
        }
    }
}
