/*
 * Stores one SRS settings record for COM clients in a private struct whose fields are read and
 * written through public properties, each setter raising the Modified flag, while a CNetLimits
 * child holds the limit table. The constructor runs Init, which fills defaults straight into the
 * struct so a new object starts unmodified. Properties and Property(object) share one
 * name-to-PropertyInfo map, built by reflection on first use, that leaves out the names in
 * _ForbiddenPublicProperties. Equals reuses that same list, plus DatabaseId, as the members it
 * ignores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;
using System.Reflection;

namespace lorbeVio
{
    /// <summary>
    /// AutoDual makes COM generate a dual interface from all public members, and the fixed Guid is
    /// the class identity that registered COM clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("356C0104-7136-4dd0-98C8-ED205E70E22B"), ComVisible(true)]
    public class CNetSRS : CNetBusinessObjectBase, INetSRS, INetBusinessObjectBase
    {
        #region CONSTANTS
        internal const int STORAGE_SRS_VERSION1 = 20130805;
        #endregion

        #region STRUCTURES
        /// <summary>
        /// Backing store for every property below. MarshalAs fixes the unmanaged form of each
        /// field: a 4-byte integer, BSTR strings, 4-byte floats and 4-byte BOOL flags.
        /// </summary>
        private struct stSRS                // Don't use directly !!!
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;

            [MarshalAs(UnmanagedType.BStr)]
            public string strName;

            [MarshalAs(UnmanagedType.R4)]
            public float fFreqMin;

            [MarshalAs(UnmanagedType.R4)]
            public float fFreqMax;

            [MarshalAs(UnmanagedType.R4)]
            public float fOctaveSpacing;

            [MarshalAs(UnmanagedType.R4)]
            public float fSDOFDamping;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bDCOffset;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bDrift;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated;

            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;

            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        }
        #endregion

        #region PRIVATE MEMBERS
        /// <summary>
        /// Names kept out of the reflected property map and skipped by Equals. Listing Limits here
        /// keeps the limit table out of the generic map, so it is reached only through the Limits
        /// property or SetLimits and GetLimits.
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
                    "UniqueId",
                    "Limits"
                };

        private List<string> _TranslateProperties = new List<string>();                     // these properties have lists that provide string translations
        private stSRS _SRS = new stSRS();
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Created in Init with Parent pointing back to this object, and every limit method below
        /// delegates to it.
        /// </summary>
        private CNetLimits _NetLimits = null;
        #endregion

        #region METHODS
        public CNetSRS()
            : base()
        {
            Init();
        }

        // init the record
        private void Init()
        {
            // Defaults are written to the struct fields directly rather than through the property
            // setters, so Modified, cleared here, stays false once construction ends.
            Modified = false;
            _SRS.lVersionNumber = STORAGE_SRS_VERSION1;
            _SRS.strName = "SRS";
            _SRS.fFreqMin = 10F;
            _SRS.fFreqMax = 5000F;
            _SRS.fOctaveSpacing = 12F;
            _SRS.fSDOFDamping = 5F;
            _SRS.bDCOffset = true;
            _SRS.bDrift = true;
            _SRS.bActivated = false;
            // Each new instance gets its own id from DBHelper.CreateNewId rather than a shared
            // default.
            _SRS.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
            _SRS.szVirtualDatabaseName = "";
            _NetLimits = new CNetLimits(128, 4);
            _NetLimits.Parent = this;
        }
        #endregion

        #region COM INTERFACE
        public string[] Properties
        {
            get {
                // The map is built here on first access, so this property works even if Property
                // was never called. ToArray hands out a new array each time, so callers cannot
                // change the map through it.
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

            // Only an exact boxed int or string selects an entry. A long, short, double or other
            // index type falls through and yields null, as do a negative or too-large index and an
            // unknown name.
            Type type = Index.GetType();

            if (type.Equals(type4Int))
            {
                lIndex = Convert.ToInt32(Index);
                if (lIndex < 0) return oProp;
                if (lIndex >= _Properties.Count) return oProp;

                // A Dictionary's Keys and Values enumerate in matching order, so index i names the
                // same property as Properties[i]. For example, Property(0) wraps the PropertyInfo
                // whose name is Properties[0].
                PropertyInfo oPInfo = _Properties.Values.ElementAt<PropertyInfo>(lIndex);
                oProp = new CNetProperty(oPInfo, this);
            }
            else if (type.Equals(type4String))
            {
                strName = (string)Index;
                PropertyInfo oPInfo;
                // The lookup uses the default case-sensitive comparer, so Property("name") returns
                // null while Property("Name") returns the Name property.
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

            // GetProperties returns the public instance and static properties, inherited ones
            // included, so public base-class members enter the map unless their names are
            // forbidden.
            oPInfos = typeof(CNetSRS).GetProperties();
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
            return false;
        }

        public string Translate(long t, Type PropType)
        {
            return "";
        }

        public int Translate(string t, Type PropType)
        {
            int ret = -1;
            if (string.IsNullOrEmpty(t)) return ret;
            
            return ret;
        }
        #endregion

        #region IEquatable(Of INetSRS) Members
        public bool Copy(INetSRS Input)
        {
            return true;
        }

        // Determine whether the specified value is equal to the current object.
        public bool Equals(INetSRS other)
        {
            bool ret = false;
            // A null argument compares as unequal rather than throwing.
            if (other == null) return ret;

            // Members named in the forbidden list and DatabaseId are skipped, so id, database and
            // modification state do not affect equality.
            ret = Globals.IsEqual(this, other, _ForbiddenPublicProperties.Concat(new[] { nameof(DatabaseId) }).ToArray());
            return ret;
        }

        public INetSRS Clone()
        {
            return base.Clone<CNetSRS>();
        }
        #endregion

        #region Com Properties
        public string Name 
        {
            get { return _SRS.strName; }
            // Every setter here marks the object modified on each assignment, even when the value
            // is unchanged. None checks ranges, so a FreqMin above FreqMax is stored as given.
            set { _SRS.strName = value; Modified = true; }
        }

        public float FreqMin 
        {
            get { return _SRS.fFreqMin ; }
            set {_SRS.fFreqMin  = value; Modified = true;}
        }

        public float FreqMax 
        {
            get { return _SRS.fFreqMax ; }
            set {_SRS.fFreqMax  = value; Modified = true;}
        }
        
        public float OctaveSpacing 
        {
            get { return _SRS.fOctaveSpacing ; }
            set {_SRS.fOctaveSpacing  = value; Modified = true;}
        }

        public float SDOFDamping 
        {
            get { return _SRS.fSDOFDamping ; }
            set {_SRS.fSDOFDamping  = value; Modified = true;}
        }

        public bool DCOffset 
        {
            get { return _SRS.bDCOffset ; }
            set {_SRS.bDCOffset  = value; Modified = true;}
        }

        public bool Drift 
        {
            get { return _SRS.bDrift ; }
            set {_SRS.bDrift  = value; Modified = true;}
        }

        /// <summary>
        /// Both limit methods only forward to the CNetLimits child, which decides the array layout
        /// and any size checks.
        /// </summary>
        public void SetLimits(float[] fLimits)
        {
            _NetLimits.SetLimits(fLimits);
        }

        /// <summary>
        /// The array is passed by ref, so the child may fill the caller's array or replace it with
        /// a new one.
        /// </summary>
        public void GetLimits(ref float[] fLimits)
        {
            _NetLimits.GetLimits(ref fLimits);
        }

        public void GetLimitsBounds(ref int iRows, ref int iCols)
        {
            // Reads the child's current Rows and Cols on every call instead of caching them.
            iRows = _NetLimits.Rows;
            iCols = _NetLimits.Cols;
        }

        public INetLimits Limits
        {
            // Returns the live child object rather than a copy, so changes made through it act on
            // this record's limit table.
            get { return _NetLimits; }
        }

        public bool Activated
        {
            get { return _SRS.bActivated; }
            set { _SRS.bActivated = value; Modified = true; }
        }

        public string DatabaseId
        {
            get { return _SRS.szDatabaseId; }
            set { _SRS.szDatabaseId = value; Modified = true; }
        }

        public string VirtualDatabaseName
        {
            get { return _SRS.szVirtualDatabaseName; }
            set { _SRS.szVirtualDatabaseName = value; Modified = true;}
        }
        #endregion
    }
}
