/*
 * Stores one SteppedSine settings record for COM clients in a private interop-marshalled struct,
 * exposed through public properties whose setters set Modified. Init, run by the constructor,
 * writes defaults straight into the struct, so a new object starts unmodified. A reflection-built
 * name-to-PropertyInfo map, created on first use and filtered by _ForbiddenPublicProperties,
 * serves both Properties and Property(object). Type is the translated member: IsTranslate
 * recognises it, and the two Translate overloads convert SteppedType values to and from display
 * strings through m_SteppedTypeStrings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;
using System.Reflection;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    /// <summary>
    /// AutoDual exposes all public members to COM through a generated dual interface, and the Guid
    /// is the fixed class identity that COM clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("19C57625-72CA-4b3a-8B4E-C47AE02859AD"), ComVisible(true)]
    public class CNetSteppedSine : CNetBusinessObjectBase, INetSteppedSine, INetBusinessObjectBase
    {
        #region CONSTANTS
        internal const int STORAGE_STEPPEDSINE_VERSION1 = 20130805;
        #endregion

        #region STRUCTURES
        /// <summary>
        /// Backing store for every property below. MarshalAs holds the SteppedType enum as a 4-byte
        /// integer, the flags as 4-byte BOOL and the strings as BSTR.
        /// </summary>
        private struct stSteppedSine                // Don't use directly !!!
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;

            [MarshalAs(UnmanagedType.BStr)]
            public string strName;

            [MarshalAs(UnmanagedType.R4)]
            public float fFreqStart;

            [MarshalAs(UnmanagedType.R4)]
            public float fFreqEnd;

            [MarshalAs(UnmanagedType.R4)]
            public float fFreqIncr;

            [MarshalAs(UnmanagedType.R4)]
            public float fDelay;

            [MarshalAs(UnmanagedType.R4)]
            public float fAveraging;

            [MarshalAs(UnmanagedType.I4)]
            public SteppedType Type;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bNmtActivated;

            [MarshalAs(UnmanagedType.R4)]
            public float fNmtBandwith;

            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;

            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        }
        #endregion

        #region PRIVATE MEMBERS
        /// <summary>
        /// Maps each SteppedType value, widened to long, to its display string, and both Translate
        /// overloads read it. An enum member with no entry here makes Translate(long) throw and can
        /// never be produced by Translate(string).
        /// </summary>
        private Dictionary<long, string> m_SteppedTypeStrings = new Dictionary<long, string>() {
                                                                                                   { Convert.ToInt64(SteppedType.STEPTYPE_LINEAR), "Linear" }, 
                                                                                                   { Convert.ToInt64(SteppedType.STEPTYPE_LOGARITHMIC), "Logarithmic" }};

        /// <summary>
        /// Names kept out of the reflected property map and passed to Globals.IsEqual by Equals.
        /// DatabaseId is not listed, so it appears in Properties.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>                  // Default Forbidden List Public Property
                {
                    "Database",
                    "DatabaseActivity",
                    "VirtualDatabaseName",
                    "Modified",
                    "Parent",
                    "Id",
                    "Properties",
                    "Prefix",
                    "UniqueId"
                };

        /// <summary>
        /// Names the members that IsTranslate reports as translatable. Type is not in the forbidden
        /// list, so it is also reachable through Property.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>(){"Type"};            // these properties have lists that provide string translations
        private stSteppedSine _SteppedSine = new stSteppedSine();
        private Dictionary<string, PropertyInfo> _Properties = null;
        #endregion

        #region METHODS
        public CNetSteppedSine() : base()
        {
            Init();
        }

        // init the record
        private void Init()
        {
            // Fields are set directly instead of through the setters, so Modified, cleared first,
            // is still false when the constructor returns.
            Modified = false;
            _SteppedSine.lVersionNumber = STORAGE_STEPPEDSINE_VERSION1;
            _SteppedSine.strName = "SteppedSine";
            _SteppedSine.fFreqStart = 10F;
            _SteppedSine.fFreqEnd = 500F;
            _SteppedSine.fFreqIncr = 5F;
            _SteppedSine.fDelay = 1F;
            _SteppedSine.fAveraging = 4F;
            _SteppedSine.Type = SteppedType.STEPTYPE_LINEAR;
            _SteppedSine.bActivated = false;
            _SteppedSine.bNmtActivated = false;
            _SteppedSine.fNmtBandwith = 3F; 
            // Each new instance gets its own id from DBHelper.CreateNewId.
            _SteppedSine.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
            _SteppedSine.szVirtualDatabaseName = "";
       }
        #endregion

        #region COM INTERFACE
        public string[] Properties
        {
            get {
                // Building the map here lets Properties work before any Property call. ToArray
                // returns a fresh array each time, so callers cannot alter the map.
                InitializeProperties();
                return _Properties.Keys.ToArray<string>();
            }
        }

        //-----------------------------------------------------------------------------
        //  Method: Property method
        //  Description: Gets a specific NetProperty object specified by the index 
        //      argument. Index may be the zero based index into the properties collection or the name of the property.
        //  Parameters: 
        //      object      --  either an index or name of a property
        //-----------------------------------------------------------------------------
        public INetProperty Property(object Index)
        {
            CNetProperty oProp = null;
            int lIndex = 0;
            string strName = "";
            Type type4Int = typeof(int);
            Type type4String = typeof(String);

            InitializeProperties();
            if (_Properties == null) return null;

            if (Index == null) return oProp;

            // Only an exact boxed int or string selects an entry. A long, short or other index
            // type, a negative or too-large index, and an unknown name all return null.
            Type type = Index.GetType();

            if (type.Equals(type4Int))
            {
                lIndex = Convert.ToInt32(Index);
                if (lIndex < 0) return oProp;
                if (lIndex >= _Properties.Count) return oProp;

                // A Dictionary's Keys and Values enumerate in matching order, so index i returns
                // the property named Properties[i]. For example, if Properties[0] is "Name", then
                // Property(0) and Property("Name") wrap the same PropertyInfo.
                PropertyInfo oPInfo = _Properties.Values.ElementAt<PropertyInfo>(lIndex);
                oProp = new CNetProperty(oPInfo, this);
            }
            else if (type.Equals(type4String))
            {
                strName = (string)Index;
                PropertyInfo oPInfo;
                // The default comparer is case-sensitive, so "type" finds nothing while "Type"
                // finds the Type property.
                if (_Properties.TryGetValue(strName, out oPInfo))
                {
                    oProp = new CNetProperty(oPInfo, this);
                }
            }

            return oProp;
        }

        private void InitializeProperties()
        {
            PropertyInfo[] oPInfos = null;

            // Properties are stored as key value pairs in a dictionary. The dictionary is created with the key =  name of the property
            // the information to create the dictionary is gathered via reflection
            if (_Properties != null) return;

            // GetProperties yields public instance and static properties, inherited ones included,
            // so base-class members enter the map unless their names are forbidden.
            oPInfos = typeof(CNetSteppedSine).GetProperties();
            if (oPInfos == null) return;

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo oPInfo in oPInfos)
            {
                if (!_ForbiddenPublicProperties.Contains(oPInfo.Name))
                {
                    _Properties.Add(oPInfo.Name, oPInfo);
                }
            }
        }

        public bool IsTranslate(string strMember)
        {
            // strMember must not be null, because ToLower is called on it. The comparison below
            // ignores case, so "TYPE", "type" and "Type" all return true.
            string szMember = strMember.ToLower();
            return _TranslateProperties.Contains(szMember, StringComparer.OrdinalIgnoreCase);
        }

        public string Translate(long t, Type PropType)
        {
            string szStr = "";
            // Any PropType other than SteppedType leaves the result as the empty string.
            if (PropType == typeof(SteppedType))
            {
                // A value with no entry in the map throws KeyNotFoundException. For example,
                // SteppedType.STEPTYPE_LOGARITHMIC converted to long returns "Logarithmic".
                szStr = m_SteppedTypeStrings[t];
            }
            
            return szStr;
        }

        public int Translate(string t, Type PropType)
        {
            int ret = -1;
            // A null or empty string returns -1 at once. -1 also results for an unmatched string
            // or for any PropType other than SteppedType.
            if (string.IsNullOrEmpty(t)) return ret;
            
            if (PropType == typeof(SteppedType))
            {
                foreach (KeyValuePair<long, string> pair in m_SteppedTypeStrings)
                {
                    // Matching is exact and case-sensitive: "Logarithmic" returns the numeric
                    // value of STEPTYPE_LOGARITHMIC, while "logarithmic" returns -1. The long key
                    // is narrowed back to int for the return value.
                    if (t.Equals(pair.Value))
                    {
                        ret = (int)pair.Key;
                        break;
                    }
                }
            }
            return ret;
        }
        #endregion

        #region IEquatable(Of INetSteppedSine) Members
        public bool Copy(INetSteppedSine Input)
        {
            return true;
        }

        // Determine whether the specified value is equal to the current object.
        public bool Equals(INetSteppedSine other)
        {
            bool ret = false;
            // A null argument compares as unequal instead of throwing.
            if (other == null) return ret;

            // Only the forbidden names are passed as the ignore list, so DatabaseId is not among
            // them here.
            ret = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray<string>());
            return ret;
        }

        public INetSteppedSine Clone()
        {
            return base.Clone<CNetSteppedSine>();
        }
        #endregion

        #region Com Properties
        public string Name 
        {
            get { return _SteppedSine.strName; }
            // Each setter marks the object modified on every assignment, even of an unchanged
            // value. None validates its input, so a FreqStart above FreqEnd or a negative FreqIncr
            // is stored as given.
            set { _SteppedSine.strName = value; Modified = true; }
        }

        public float FreqStart 
        {
            get { return _SteppedSine.fFreqStart; }
            set { _SteppedSine.fFreqStart = value; Modified = true; }
        }

        public float FreqEnd 
        {
            get { return _SteppedSine.fFreqEnd; }
            set { _SteppedSine.fFreqEnd = value; Modified = true; }
        }

        public float FreqIncr 
        {
            get { return _SteppedSine.fFreqIncr; }
            set { _SteppedSine.fFreqIncr = value; Modified = true; }
        }

        public float Delay 
        {
            get { return _SteppedSine.fDelay; }
            set { _SteppedSine.fDelay = value; Modified = true; }
        }

        public float Averaging 
        {
            get { return _SteppedSine.fAveraging; }
            set { _SteppedSine.fAveraging = value; Modified = true; }
        }

        public SteppedType Type 
        {
            get { return _SteppedSine.Type; }
            // Any SteppedType value is stored, including one with no entry in
            // m_SteppedTypeStrings, and Translate(long) then throws when looking it up.
            set { _SteppedSine.Type = value; Modified = true; }
        }
        
        public bool Activated 
        {
            get { return _SteppedSine.bActivated; }
            set { _SteppedSine.bActivated = value; Modified = true; }
        }

        public bool NmtActivated
        {
            get { return _SteppedSine.bNmtActivated; }
            set { _SteppedSine.bNmtActivated = value; Modified = true; }
        }
        public float NmtBandwith 
        {
            get { return _SteppedSine.fNmtBandwith; }
            set { _SteppedSine.fNmtBandwith = value; Modified = true; }
        }

        public string DatabaseId
        {
            get { return _SteppedSine.szDatabaseId; }
            set { _SteppedSine.szDatabaseId = value; Modified = true; }
        }

        public string VirtualDatabaseName
        {
            get { return _SteppedSine.szVirtualDatabaseName; }
            set { _SteppedSine.szVirtualDatabaseName = value; Modified = true; }
        }
        #endregion
    }
}
