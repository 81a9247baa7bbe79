/*
 * Holds the settings of one temperature channel (range, thermocouple, CJC, RTD, excitation,
 * coefficients and calibration data) as a COM-visible business object whose values all live in the
 * private struct _TempChannel. Init sets the defaults, including the local time as the calibration
 * date, and each setter writes one field and then sets Modified. Reflection exposes the public
 * properties by name or position, minus those in _ForbiddenPublicProperties, and Equals passes
 * that same list to Globals.IsEqual. Unlike CNetAcquisition, this class translates its five
 * enum-typed properties itself, in both directions, through fixed number-to-label dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    /// <summary>
    /// Guid fixes the COM class identifier, and AutoDual exposes every public member through a
    /// generated dual interface.
    /// </summary>
    [Guid("5A409C85-4AA6-461c-B2B9-66A7D41479A1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetTempChannel : CNetBusinessObjectBase, INetTempChannel
    {
        #region Inner structs

        /// <summary>
        /// Each field's MarshalAs attribute fixes its unmanaged type: I4 for integers and enums, R4
        /// for floats and BStr for strings. The calibration date is kept as a string rather than as
        /// a DateTime.
        /// </summary>
        private struct stTempChannel
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lVersionNumber;        // Must be the first variable in the structure

            [MarshalAs(UnmanagedType.R4)]
            public Single fMinRange;

            [MarshalAs(UnmanagedType.R4)]
            public Single fMaxRange;

            [MarshalAs(UnmanagedType.I4)]
            public netThermoCoupleType ThermoCoupleType;

            [MarshalAs(UnmanagedType.I4)]
            public netCJCSource CJCSource;

            [MarshalAs(UnmanagedType.R4)]
            public Single fCJCValue;

            [MarshalAs(UnmanagedType.I4)]
            public netRTDType RTDType;

            [MarshalAs(UnmanagedType.R4)]
            public Single fRo;

            [MarshalAs(UnmanagedType.I4)]
            public netTempConfiguration Configuration;

            [MarshalAs(UnmanagedType.I4)]
            public netIexSource IexSource;

            [MarshalAs(UnmanagedType.R4)]
            public Single fIexValue;

            [MarshalAs(UnmanagedType.R4)]
            public Single fA;

            [MarshalAs(UnmanagedType.R4)]
            public Single fB;

            [MarshalAs(UnmanagedType.R4)]
            public Single fC;

            /// <summary>
            /// Holds text produced by CNetDateTime.ConvertDateTimeToIsoString. The CalibrationDate
            /// property converts to and from this text on every read and write.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szCalibrationDate;

            [MarshalAs(UnmanagedType.BStr)]
            public String szComment;

            [MarshalAs(UnmanagedType.BStr)]
            public String szCalibrationType;

            [MarshalAs(UnmanagedType.BStr)]
            public String szDatabaseId;          // Database identifier required to link signals with calibrations in the database

            [MarshalAs(UnmanagedType.BStr)]
            public String szVirtualDatabaseName; // With the database identifier this is used to aquire calibration information from storage. Not used in Hardware.
        }

        #endregion

        #region Class variables

        /// <summary>
        /// Init stamps this value into lVersionNumber. It is internal, so it is visible across this
        /// assembly.
        /// </summary>
        internal const int STORAGE_TEMPCHANNEL_VERSION1 = 20130319;

        /// <summary>
        /// Label tables keyed by number: Translate(long) indexes them directly, and
        /// Translate(string) scans them for a matching label. For example, 4 maps to "4-Wire", and
        /// "4-Wire" maps back to 4.
        /// </summary>
        private Dictionary<long, string> m_TempConfigurationString =
            new Dictionary<long, string>()
            {{2, "2-Wire"},
             {3, "3-Wire"},
             {4, "4-Wire"}};

        /// <summary>
        /// Selected when PropType is netThermoCoupleType; for example, 10073 maps to "K" and "K"
        /// maps back to 10073.
        /// </summary>
        private Dictionary<long, string> m_ThermoCoupleTypeString =
            new Dictionary<long, string>()
            {{10047, "B"},
             {10055, "E"},
             {10072, "J"},
             {10073, "K"},
             {10077, "N"},
             {10082, "R"},
             {10085, "S"},
             {10086, "T"}};

        private Dictionary<long, string> m_RTDTypeString =
            new Dictionary<long, string>()
            {{10053, "Pt3920"},
             {10069, "Pt3916"},
             {10071, "Pt3851"},
             {10137, "Custom"},
             {12481, "Pt3750"},
             {12482, "Pt3911"},
             {12483, "Pt3928"}};

        /// <summary>
        /// Keys 10167 and 10200 appear with identical labels here and in m_IexSourceString. Which
        /// table is used depends only on the PropType passed to Translate.
        /// </summary>
        private Dictionary<long, string> m_CJCSourceString =
            new Dictionary<long, string>()
            {{10113, "Channel"},
             {10116, "Constant Value"},
             {10167, "External"},
             {10200, "Internal"},
             {10230, "None"}};

        private Dictionary<long, string> m_IexSourceString =
            new Dictionary<long, string>()
            {{10167, "External"},
             {10200, "Internal"}};

        /// <summary>
        /// Init assigns this a zeroed struct and then fills it. Properties change its members in
        /// place because it is a field rather than a property returning a copy.
        /// </summary>
        private stTempChannel _TempChannel;

        /// <summary>
        /// Stays null until Properties or Property first runs, then remains cached for the
        /// instance's lifetime.
        /// </summary>
        private Dictionary<String, PropertyInfo> _Properties = null;

        /// <summary>
        /// Holds lower-case names. IsTranslate lowercases its argument, so the five enum properties
        /// match in any casing.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>() { "thermocoupletype", "cjcsource", "rtdtype", "configuration", "iexsource" };

        /// <summary>
        /// Unlike the list in CNetAcquisition, this one includes VirtualDatabaseName, so that
        /// property is hidden from Properties and Property and is passed to Globals.IsEqual along
        /// with the other excluded names.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };

        #endregion

        #region Class constructors

        public CNetTempChannel()
        {
            Init();
        }

        #endregion

        #region Class functions

        /// <summary>
        /// Fields are set directly on the struct rather than through the setters, which would each
        /// mark the object as modified.
        /// </summary>
        private void Init()
        {
            // Cleared first so that a newly built channel reports Modified as false.
            Modified = false;
            // Starts from a fresh zeroed struct, so any field not assigned below stays at its
            // default.
            _TempChannel = new stTempChannel();
            _TempChannel.lVersionNumber = STORAGE_TEMPCHANNEL_VERSION1;
            _TempChannel.fMinRange = -0.25F;
            _TempChannel.fMaxRange = 0.25F;
            _TempChannel.ThermoCoupleType = netThermoCoupleType.DAQmx_Val_J_Type_TC;
            _TempChannel.CJCSource = netCJCSource.DAQmx_Val_BuiltIn;
            _TempChannel.fCJCValue = 0;
            _TempChannel.RTDType = netRTDType.DAQmx_Val_Custom;
            _TempChannel.fRo = 100;
            _TempChannel.Configuration = netTempConfiguration.DAQmx_Val_4Wire;
            _TempChannel.IexSource = netIexSource.DAQmx_Val_Internal;
            _TempChannel.fIexValue = 0.001f;
            _TempChannel.fA = 0.00381f;
            _TempChannel.fB = -0.0000005870f;
            _TempChannel.fC = -0.0000000000044f;
            // The calibration date defaults to the local time at construction and is stored as ISO
            // text.
            _TempChannel.szCalibrationDate = CNetDateTime.ConvertDateTimeToIsoString(System.DateTime.Now);
            _TempChannel.szComment = "";
            _TempChannel.szCalibrationType = "EU/V";
            // Each construction calls DBHelper.CreateNewId for the identifier.
            _TempChannel.szDatabaseId = DBHelper.CreateNewId();
            _TempChannel.szVirtualDatabaseName = "";
        }

        #region INetTempChannel Members (Overloaded functions)

        public bool Copy(INetTempChannel Input)
        {
            return true;
        }

        public bool Equals(INetTempChannel other)
        {
            bool bResult = false;

            // A null argument returns false without calling Globals.IsEqual.
            if (other == null)
                return bResult;

            // Passes the exclusion list as a new array on every call.
            bResult = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return bResult;
        }

        public INetTempChannel Clone()
        {
            // Calls the base class's generic Clone with CNetTempChannel as the type argument.
            return base.Clone<CNetTempChannel>();
        }

        #endregion

        #region Get/Set class variables

        /// <summary>
        /// Like every setter here, it sets Modified to true even when the value is unchanged.
        /// MinRange and MaxRange are stored independently; the defaults are -0.25 and 0.25, and no
        /// ordering check is made between them.
        /// </summary>
        public float MinRange
        {
            get
            {
                return _TempChannel.fMinRange;
            }
            set
            {
                _TempChannel.fMinRange = value;
                Modified = true;
            }
        }

        public float MaxRange
        {
            get
            {
                return _TempChannel.fMaxRange;
            }
            set
            {
                _TempChannel.fMaxRange = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Translatable: IsTranslate("ThermoCoupleType") returns true, and Translate maps the
        /// numeric value through m_ThermoCoupleTypeString.
        /// </summary>
        public netThermoCoupleType ThermoCoupleType
        {
            get
            {
                return _TempChannel.ThermoCoupleType;
            }
            set
            {
                _TempChannel.ThermoCoupleType = value;
                Modified = true;
            }
        }

        /// <summary>
        /// CJCSource and IexSource both use tables that contain 10167 and 10200. Translate picks
        /// the table from the type passed in, not from the value.
        /// </summary>
        public netCJCSource CJCSource
        {
            get
            {
                return _TempChannel.CJCSource;
            }
            set
            {
                _TempChannel.CJCSource = value;
                Modified = true;
            }
        }

        public float CJCValue
        {
            get
            {
                return _TempChannel.fCJCValue;
            }
            set
            {
                _TempChannel.fCJCValue = value;
                Modified = true;
            }
        }

        public netRTDType RTDType
        {
            get
            {
                return _TempChannel.RTDType;
            }
            set
            {
                _TempChannel.RTDType = value;
                Modified = true;
            }
        }

        public float Ro
        {
            get
            {
                return _TempChannel.fRo;
            }
            set
            {
                _TempChannel.fRo = value;
                Modified = true;
            }
        }

        public netTempConfiguration Configuration
        {
            get
            {
                return _TempChannel.Configuration;
            }
            set
            {
                _TempChannel.Configuration = value;
                Modified = true;
            }
        }

        public netIexSource IexSource
        {
            get
            {
                return _TempChannel.IexSource;
            }
            set
            {
                _TempChannel.IexSource = value;
                Modified = true;
            }
        }

        public float IexValue
        {
            get
            {
                return _TempChannel.fIexValue;
            }
            set
            {
                _TempChannel.fIexValue = value;
                Modified = true;
            }
        }

        public float A
        {
            get
            {
                return _TempChannel.fA;
            }
            set
            {
                _TempChannel.fA = value;
                Modified = true;
            }
        }

        public float B
        {
            get
            {
                return _TempChannel.fB;
            }
            set
            {
                _TempChannel.fB = value;
                Modified = true;
            }
        }

        public float C
        {
            get
            {
                return _TempChannel.fC;
            }
            set
            {
                _TempChannel.fC = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Stored as ISO text. The getter parses the text on every read through CNetDateTime, and
        /// the setter reformats the value before setting Modified, so anything the text form does
        /// not carry is lost in the round trip.
        /// </summary>
        public System.DateTime CalibrationDate
        {
            get
            {
                System.DateTime result = CNetDateTime.ConvertIsoStringToDateTime(_TempChannel.szCalibrationDate);
                return result;
            }
            set
            {
                _TempChannel.szCalibrationDate = CNetDateTime.ConvertDateTimeToIsoString(value);
                Modified = true;
            }
        }

        public string Comment
        {
            get
            {
                return _TempChannel.szComment;
            }
            set
            {
                _TempChannel.szComment = value;
                Modified = true;
            }
        }

        public string CalibrationType
        {
            get
            {
                return _TempChannel.szCalibrationType;
            }
            set
            {
                _TempChannel.szCalibrationType = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Replaces the identifier that Init obtained from DBHelper.CreateNewId. No format check is
        /// made here.
        /// </summary>
        public String DatabaseId
        {
            get
            {
                return _TempChannel.szDatabaseId;
            }
            set
            {
                _TempChannel.szDatabaseId = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Can still be read and written directly. Because its name is in the exclusion list,
        /// reflection does not list it.
        /// </summary>
        public String VirtualDatabaseName
        {
            get
            {
                return _TempChannel.szVirtualDatabaseName;
            }
            set
            {
                _TempChannel.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        #endregion

        #region Properties implementation

        public string[] Properties
        {
            get
            {
                // Builds the table on first use. ToArray returns a new array, so callers cannot
                // change the cached keys through it.
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// An Int32 index is range-checked and returns null when out of range. A string index is
        /// looked up by exact, case-sensitive name. Any other boxed type, such as a long, returns
        /// null.
        /// </summary>
        public INetProperty Property(object Index)
        {
            CNetProperty result = null;
            int IndexValue = 0;
            string IndexString = "";
            Type intType = typeof(System.Int32);
            Type stringType = typeof(System.String);

            InitializeProperties();
            if (_Properties == null) return result;

            if (Index == null) return result;

            Type IndexType = Index.GetType();
            if (IndexType.Equals(intType))
            {
                IndexValue = Convert.ToInt32(Index);
                if ((IndexValue < 0) || (IndexValue >= _Properties.Count)) return result;
                // Keys and Values enumerate in matching order, so position i corresponds to entry
                // i of the Properties array.
                PropertyInfo p = _Properties.Values.ElementAt(IndexValue);
                result = new CNetProperty(p, this);
            }
            else if (IndexType.Equals(stringType))
            {
                IndexString = (string)Index;
                // A missing or excluded name, such as "VirtualDatabaseName", makes the dictionary
                // indexer throw KeyNotFoundException.
                PropertyInfo p = _Properties[IndexString];
                result = new CNetProperty(p, this);
            }

            return result;
        }

        /// <summary>
        /// Reflects on CNetTempChannel itself rather than on GetType(), filling the table once and
        /// skipping names on the exclusion list. Dictionary.Add throws if two reflected properties
        /// share a name.
        /// </summary>
        private void InitializeProperties()
        {
            PropertyInfo[] filteredProperties = null;

            if (_Properties != null) return;

            filteredProperties = typeof(CNetTempChannel).GetProperties();

            if (filteredProperties == null) return;

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo p in filteredProperties)
            {
                if (!_ForbiddenPublicProperties.Contains(p.Name))
                {
                    _Properties.Add(p.Name, p);
                }
            }
        }

        #endregion

        #region INetTranslatable Members

        /// <summary>
        /// Lowercases the argument first. For example, "IexSource" becomes "iexsource" and returns
        /// true, while "MinRange" returns false.
        /// </summary>
        public bool IsTranslate(string strMember)
        {
            string strPropertyName = strMember.ToLower();
            return _TranslateProperties.Contains(strPropertyName);
        }

        /// <summary>
        /// Chooses a table by comparing PropType exactly. For example, t = 10073 with
        /// typeof(netThermoCoupleType) returns "K". An unlisted type returns the empty string,
        /// while a value missing from the chosen table makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public string Translate(long t, Type PropType)
        {
            string result = "";

            if (PropType == typeof(netTempConfiguration))
            {
                result = m_TempConfigurationString[t];
            }
            else if (PropType == typeof(netThermoCoupleType))
            {
                result = m_ThermoCoupleTypeString[t];
            }
            else if (PropType == typeof(netRTDType))
            {
                result = m_RTDTypeString[t];
            }
            else if (PropType == typeof(netCJCSource))
            {
                result = m_CJCSourceString[t];
            }
            else if (PropType == typeof(netIexSource))
            {
                result = m_IexSourceString[t];
            }

            return result;
        }

        /// <summary>
        /// Performs a reverse lookup by scanning the chosen table with case-sensitive string.Equals
        /// and returning the first matching key cast to int. For example, "3-Wire" with
        /// netTempConfiguration gives 3. The method returns -1 for null or empty text, for an
        /// unlisted type, or for a label that is not found, such as "k" or "3-wire".
        /// </summary>
        public int Translate(string t, Type PropType)
        {
            int result = -1;

            // Returning here matters because t.Equals below would throw on a null t.
            if (String.IsNullOrEmpty(t))
            {
                return result;
            }

            if (PropType == typeof(netTempConfiguration))
            {
                foreach (KeyValuePair<long, string> kvp in m_TempConfigurationString)
                {
                    if (t.Equals(kvp.Value))
                    {
                        // Every key in these tables is at most 12483, so the narrowing cast from
                        // long keeps the value.
                        result = (int)kvp.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(netThermoCoupleType))
            {
                foreach (KeyValuePair<long, string> kvp in m_ThermoCoupleTypeString)
                {
                    if (t.Equals(kvp.Value))
                    {
                        result = (int)kvp.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(netRTDType))
            {
                foreach (KeyValuePair<long, string> kvp in m_RTDTypeString)
                {
                    if (t.Equals(kvp.Value))
                    {
                        result = (int)kvp.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(netCJCSource))
            {
                // Labels are unique within each table, so break only ends the scan early.
                // "External" gives 10167 here and also under netIexSource.
                foreach (KeyValuePair<long, string> kvp in m_CJCSourceString)
                {
                    if (t.Equals(kvp.Value))
                    {
                        result = (int)kvp.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(netIexSource))
            {
                foreach (KeyValuePair<long, string> kvp in m_IexSourceString)
                {
                    if (t.Equals(kvp.Value))
                    {
                        result = (int)kvp.Key;
                        break;
                    }
                }
            }

            // Still -1 if no branch matched or no label was equal.
            return result;
        }

        #endregion
        #endregion
    }
}
