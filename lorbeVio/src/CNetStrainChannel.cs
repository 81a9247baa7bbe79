using System;
using System.Xml;
using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace lorbeVio
{
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C43A7BBF-8635-4fac-B00F-8EAD2EE692A5")]

    public class CNetStrainChannel : CNetBusinessObjectBase, INetStrainChannel, INetBusinessObjectBase
    {
        #region Constants...

        /// <summary>
        /// Stored as the first field of every channel record so readers can tell which layout they
        /// are looking at.
        /// </summary>
        public const int STORAGE_STRAINCHANNEL_VERSION1 = 20130319;

        #endregion

        #region Members...

        //
        // member variable to hold strings associate with the "netStrainGageBridgeType" enum...
        //
        private Dictionary<long, string> m_StrainGageBridgeTypeStrings = new Dictionary<long, string>()
        {
            { -1, "" },
            { (long)ELSAVIO.Common.Enums.netStrainGageBridgeType.DAQmx_Val_FullBridgeI, "Full Bridge Bending" },
            { (long)ELSAVIO.Common.Enums.netStrainGageBridgeType.DAQmx_Val_FullBridgeII, "Full Bridge Bending/Poisson" },
            { (long)ELSAVIO.Common.Enums.netStrainGageBridgeType.DAQmx_Val_FullBridgeIII, "Full Bridge Poisson" },
            { (long)ELSAVIO.Common.Enums.netStrainGageBridgeType.DAQmx_Val_HalfBridgeI, "Half Bridge Poisson" },
            { (long)ELSAVIO.Common.Enums.netStrainGageBridgeType.DAQmx_Val_HalfBridgeII, "Half Bridge Bending" },
            { (long)ELSAVIO.Common.Enums.netStrainGageBridgeType.DAQmx_Val_QuarterBridgeI, "Quarter Bridge" },
            { (long)ELSAVIO.Common.Enums.netStrainGageBridgeType.DAQmx_Val_QuarterBridgeII, "Quarter Bridge + Dummy Gauge" }
        };
        /// <summary>
        /// The -1 entry maps an unset value to empty text for the choice lists, and empty text maps
        /// back to -1.
        /// </summary>
        private Dictionary<long, string> m_StrainVexSourceTypeStrings = new Dictionary<long, string>()
        {
            { -1, "" },
            { (long)ELSAVIO.Common.Enums.netStrainVexSourceType.DAQmx_Val_Internal, "Internal" },
            { (long)ELSAVIO.Common.Enums.netStrainVexSourceType.DAQmx_Val_External, "External" }
        };

        //
        // computation transfer related variables...
        //
        private struct stStrainChannel
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;
            [MarshalAs(UnmanagedType.R4)]
            public float fMinRange;
            [MarshalAs(UnmanagedType.R4)]
            public float fMaxRange;
            [MarshalAs(UnmanagedType.I4)]
            public netStrainGageBridgeType Config;
            [MarshalAs(UnmanagedType.I4)]
            public netStrainVexSourceType VexSource;
            [MarshalAs(UnmanagedType.R4)]
            public float fVexValue;
            [MarshalAs(UnmanagedType.R4)]
            public float fGageFactor;
            [MarshalAs(UnmanagedType.R4)]
            public float fInitBridgeVoltage;
            [MarshalAs(UnmanagedType.R4)]
            public float fGageResistance;
            [MarshalAs(UnmanagedType.R4)]
            public float fPoissonRatio;
            [MarshalAs(UnmanagedType.R4)]
            public float fLeadWireResistance;
            [MarshalAs(UnmanagedType.R4)]
            public float fGain;
            [MarshalAs(UnmanagedType.R4)]
            public float fLowPassFilter;
            [MarshalAs(UnmanagedType.R4)]
            public float fOffset;
            [MarshalAs(UnmanagedType.BStr)]
            public string szCalibrationType;
            [MarshalAs(UnmanagedType.BStr)]
            public string szComment;
            [MarshalAs(UnmanagedType.BStr)]
            public string szCalibrationDate;
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;
            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
            /// <summary>
            /// Declared long but marshalled as I4, so the unmanaged layout keeps a 4-byte field
            /// here.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public long lSenseLines;
        }

        /// <summary>
        /// All property values live in this one struct so the whole channel can be handed across in
        /// a single block.
        /// </summary>
        private stStrainChannel _StrainChannel = new stStrainChannel();
        #endregion

        //
        // a mapping between all the properties of the StrainChannel and a CNetProperty object...
        //
        private Dictionary<string, PropertyInfo> _Properties = null;

        //
        // a list of the properties that require string translation...
        //
        private List<string> _TranslateProperties = new List<string>() { "Config" };

        //
        // a list of the properies to ignore for the Equals functionality
        //
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };

        #region Constructor...
        //
        // constructor...
        public CNetStrainChannel()
        {
            Init();
        }
        //
        // constructor...
        public CNetStrainChannel(System.Data.DataRow dr)
        {
            // Init runs first so any column the row lacks keeps its default instead of whatever
            // the row helper returns.
            Init();
            // Each value goes through its property setter, so Modified ends up true after loading
            // from a row even though nothing was edited.
            DatabaseId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._Id.ToString(), null));
            MinRange = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._MinRange.ToString(), null));
            MaxRange = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._MaxRange.ToString(), null));
            // Integer columns are cast straight to the enum with no range check, so an unknown
            // code is stored as is and Translate returns empty text for it.
            Config = (netStrainGageBridgeType)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._Config.ToString(), null));
            VexSource = (netStrainVexSourceType)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._VexSource.ToString(), null));
            VexValue = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._VexValue.ToString(), null));
            GageFactor = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._GageFactor.ToString(), null));
            InitBridgeVoltage = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._InitBridgeVoltage.ToString(), null));
            GageResistance = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._GageResistance.ToString(), null));
            PoissonRatio = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._PoissonRatio.ToString(), null));
            LeadWireResistance = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._LeadWireResistance.ToString(), null));
            SenseLines = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._SenseLines.ToString(), null));
            Gain = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._Gain.ToString(), null));
            LowPassFilter = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._LowPassFilter.ToString(), null));
            Offset = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._Offset.ToString(), null));
            CalibrationType = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._CalibrationType.ToString(), null));
            Comment = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._Comment.ToString(), null));
            // The row holds the date as an ISO string; it is parsed here and reformatted by the
            // setter.
            CalibrationDate = CNetDateTime.ConvertIsoStringToDateTime(Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, StrainChannelsColumns._CalibrationDate.ToString(), null)));
        }
        //
        // init method to set default values...
        private void Init()
        {
            Modified = false;

            // Replacing the struct wipes any earlier values, so Init must run before anything is
            // assigned.
            _StrainChannel = new stStrainChannel();

            //
            // initialize member variables...
            _StrainChannel.lVersionNumber = STORAGE_STRAINCHANNEL_VERSION1;
            // Default range is -0.25 to 0.25, symmetric about zero.
            _StrainChannel.fMinRange = -0.25f;
            _StrainChannel.fMaxRange = 0.25f;
            _StrainChannel.Config = netStrainGageBridgeType.DAQmx_Val_FullBridgeI;
            _StrainChannel.VexSource = netStrainVexSourceType.DAQmx_Val_Internal;
            _StrainChannel.fVexValue = 2.5f;
            _StrainChannel.fGageFactor = 2.0f;
            _StrainChannel.fInitBridgeVoltage = 0.0f;
            _StrainChannel.fGageResistance = 120.0f;
            _StrainChannel.fPoissonRatio = 0.3f;
            _StrainChannel.fLeadWireResistance = 0.0f;
            _StrainChannel.lSenseLines = 1;
            _StrainChannel.fGain = 0.0f;
            _StrainChannel.fLowPassFilter = 0.0f;
            _StrainChannel.fOffset = 0.0f;
            _StrainChannel.szCalibrationType = "EU/V";
            _StrainChannel.szComment = "";
            // Each new channel is stamped with the current time as its calibration date.
            _StrainChannel.szCalibrationDate = CNetDateTime.ConvertDateTimeToIsoString(DateTime.Now);
            // Every new channel gets a fresh id; the row constructor overwrites it with the stored
            // one.
            _StrainChannel.szDatabaseId = DBHelper.CreateNewId();
            _StrainChannel.szVirtualDatabaseName = "";
        }
        #endregion

        #region INetStrainChannel Implementation...

        //
        // property to return an array of the public properties associated with this object...
        public string[] Properties
        {
            get
            {
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        //
        // method to retrieve a property by name or index...
        public INetProperty Property(object Index)
        {
            CNetProperty prop = null;

            InitializeProperties();
            // Only reached if reflection returned no array; callers then receive null.
            if (_Properties == null) return prop;

            Type tInt = typeof(int);
            Type tString = typeof(string);

            if (Index != null)
            {
                Type type = Index.GetType();

                // Only boxed int and string indexes are handled; a long, short or any other type
                // returns null.
                if (type.Equals(tInt))
                {
                    int indx = Convert.ToInt32(Index);
                    // An out-of-range index returns null instead of throwing.
                    if (indx >= 0 && indx < _Properties.Count)
                    {
                        // Index order follows dictionary insertion order, which is the order
                        // GetProperties returned.
                        PropertyInfo info = _Properties.Values.ElementAt(indx);
                        prop = new CNetProperty(info, this);
                    }
                }
                else if (type.Equals(tString))
                {
                    string name = (string)Index;
                    // The dictionary lookup throws for an unknown or excluded name; the lookup is
                    // case-sensitive.
                    PropertyInfo info = _Properties[name];
                    prop = new CNetProperty(info, this);
                }
            }

            return prop;
        }

        //
        // method to initialize the property list...
        private void InitializeProperties()
        {
            PropertyInfo[] array = null;
            // The map is built once per instance on first use and then reused.
            if (_Properties != null) return;
            array = typeof(CNetStrainChannel).GetProperties();
            if (array == null) return;
            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo info in array)
            {
                // Excluded names never appear in Properties, so they cannot be reached by name or
                // index.
                if (!_ForbiddenPublicProperties.Contains(info.Name))
                {
                    _Properties.Add(info.Name, info);
                }
            }
        }

        //
        // method to determine whether a particular property should be translated to a string for the UI
        public bool IsTranslate(string strMember)
        {
            // Lower-casing has no effect because the match below already ignores case; a null
            // argument throws here.
            string strTemp = strMember.ToLower();
            // Only Config is listed, so VexSource is shown as a number even though Translate can
            // handle it.
            return _TranslateProperties.Contains(strTemp, StringComparer.OrdinalIgnoreCase);
        }

        //
        // method to translate the enum value to a string value...
        public string Translate(Int64 t, Type PropType)
        {
            string strRtn = "";

            try
            {
                if (PropType == typeof(netStrainGageBridgeType))
                {
                    // A value with no entry throws KeyNotFoundException, which is caught below and
                    // turns into empty text.
                    strRtn = m_StrainGageBridgeTypeStrings[t];
                }
                else if (PropType == typeof(netStrainVexSourceType))
                {
                    strRtn = m_StrainVexSourceTypeStrings[t];
                }
            }
            catch (Exception)
            {
                strRtn = "";
            }

            return strRtn;
        }

        //
        // method to translate the string value to an enum value...
        public int Translate(string t, Type PropType)
        {
            // -1 is returned for empty input, for an unknown type and for text that matches no
            // entry.
            int rtn = -1;

            try
            {
                if (string.IsNullOrEmpty(t)) return rtn;
                if (PropType == typeof(netStrainGageBridgeType))
                {
                    foreach (KeyValuePair<long, string> entry in m_StrainGageBridgeTypeStrings)
                    {
                        // The match is exact and case-sensitive, so display text must be passed
                        // back exactly as Translate produced it.
                        if (t.Equals(entry.Value))
                        {
                            rtn = (int)entry.Key;
                            break;
                        }
                    }
                }
                else if (PropType == typeof(netStrainVexSourceType))
                {
                    foreach (KeyValuePair<long, string> entry in m_StrainVexSourceTypeStrings)
                    {
                        if (t.Equals(entry.Value))
                        {
                            rtn = (int)entry.Key;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                rtn = -1;
            }

            return rtn;
        }

        //
        // method to copy from another INetStrainChannel object; reports success without copying...
        public bool Copy(INetStrainChannel Input)
        {
            // Input is ignored; nothing is copied and true is always returned.
            return true;
        }

        //
        // method to perform a deep comaprison of this and another INetStrainChannel object...
        public bool Equals(INetStrainChannel other)
        {
            bool equals = false;

            if (other == null) return equals;

            // compare the public properties...
            equals = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return equals;
        }

        //
        // method to create a deep copy of this INetStrainChannel object and return it...
        public INetStrainChannel Clone()
        {
            // The copy is made by the base class helper for this concrete type.
            return base.Clone<CNetStrainChannel>();
        }
        #endregion

        #region Public Members...

        //
        // Property to get/set the MinRange member variable...
        //
        public float MinRange
        {
            get { return _StrainChannel.fMinRange; }
            set
            {
                _StrainChannel.fMinRange = value;
                // Every setter marks the object modified, even when the new value equals the old
                // one.
                Modified = true;
            }
        }
        //
        // Property to get/set the MaxRange member variable...
        //
        public float MaxRange
        {
            get { return _StrainChannel.fMaxRange; }
            set
            {
                _StrainChannel.fMaxRange = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the Config member variable...
        //
        public netStrainGageBridgeType Config
        {
            get { return _StrainChannel.Config; }
            set
            {
                _StrainChannel.Config = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the VexSource member variable...
        //
        public netStrainVexSourceType VexSource
        {
            get { return _StrainChannel.VexSource; }
            set
            {
                _StrainChannel.VexSource = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the VexValue member variable...
        //
        public float VexValue
        {
            get { return _StrainChannel.fVexValue; }
            set
            {
                _StrainChannel.fVexValue = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the GageFactor member variable...
        //
        public float GageFactor
        {
            get { return _StrainChannel.fGageFactor; }
            set
            {
                _StrainChannel.fGageFactor = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the InitBridgeVoltage member variable...
        //
        public float InitBridgeVoltage
        {
            get { return _StrainChannel.fInitBridgeVoltage; }
            set
            {
                _StrainChannel.fInitBridgeVoltage = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the GageResistance member variable...
        //
        public float GageResistance
        {
            get { return _StrainChannel.fGageResistance; }
            set
            {
                _StrainChannel.fGageResistance = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the PoissonRatio member variable...
        //
        public float PoissonRatio
        {
            get { return _StrainChannel.fPoissonRatio; }
            set
            {
                _StrainChannel.fPoissonRatio = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the LeadWireResistance member variable...
        //
        public float LeadWireResistance
        {
            get { return _StrainChannel.fLeadWireResistance; }
            set
            {
                _StrainChannel.fLeadWireResistance = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the SenseLines member variable...
        //
        public Int64 SenseLines
        {
            get { return _StrainChannel.lSenseLines; }
            set
            {
                _StrainChannel.lSenseLines = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the Gain member variable...
        //
        public float Gain
        {
            get { return _StrainChannel.fGain; }
            set
            {
                _StrainChannel.fGain = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the LowPassFilter member variable...
        //
        public float LowPassFilter
        {
            get { return _StrainChannel.fLowPassFilter; }
            set
            {
                _StrainChannel.fLowPassFilter = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the Offset member variable...
        //
        public float Offset
        {
            get { return _StrainChannel.fOffset; }
            set
            {
                _StrainChannel.fOffset = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the CalibrationType member variable...
        //
        public string CalibrationType
        {
            get { return _StrainChannel.szCalibrationType; }
            set
            {
                _StrainChannel.szCalibrationType = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the Comment member variable...
        //
        public string Comment
        {
            get { return _StrainChannel.szComment; }
            set
            {
                _StrainChannel.szComment = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the CalibrationDate member variable...
        //
        public DateTime CalibrationDate
        {
            get
            {
                // The value is kept as an ISO string and parsed on every read.
                DateTime dtRtn = CNetDateTime.ConvertIsoStringToDateTime(_StrainChannel.szCalibrationDate);
                return dtRtn;
            }
            set
            {
                // The date is stored as ISO text so it fits the BStr field in the struct.
                _StrainChannel.szCalibrationDate = CNetDateTime.ConvertDateTimeToIsoString(value);
                Modified = true;
            }
        }
        //
        // Property to get/set the DatabaseId member variable...
        //
        public string DatabaseId
        {
            get { return _StrainChannel.szDatabaseId; }
            set
            {
                _StrainChannel.szDatabaseId = value;
                Modified = true;
            }
        }
        //
        // Property to get/set the VirtualDatabaseName member variable...
        //
        public string VirtualDatabaseName
        {
            get { return _StrainChannel.szVirtualDatabaseName; }
            set
            {
                _StrainChannel.szVirtualDatabaseName = value;
                Modified = true;
            }
        }
        #endregion
    }
}
