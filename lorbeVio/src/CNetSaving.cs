/*
 * Holds the data-saving options of a setup in one sequential-layout record. Each public setter
 * writes a field of that record and sets Modified. The constructor runs Init, which fills the
 * defaults, gets a new database id from DBHelper and creates two function lists bound to this
 * object. Properties and Property expose public properties through a reflection map that is built
 * on first use and leaves out the forbidden names. Equals uses the same exclusions through
 * Globals.IsEqual, Clone defers to the base class, and the Translate methods hand enum conversion
 * to EnumTranslate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// COM-visible data-saving options; AutoDual exposes every public member, so public member
    /// names and order form part of the COM contract.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("021F9202-AD60-4660-85FF-AF58D3CD7C48")]
    [ComVisible(true)]
    public class CNetSaving : CNetBusinessObjectBase, zalteNia.INetSaving
    {
       internal const int STORAGE_SAVING_VERSION1 = 20130319;

       /// <summary>
       /// Field order and marshalling types give the sequential layout of the record; reordering or
       /// changing a MarshalAs type changes that layout.
       /// </summary>
       [StructLayout(LayoutKind.Sequential)]
       private struct stSaving
       {
           /// <summary>
           /// UnmanagedType.Bool marshals each flag as a 4-byte Win32 BOOL rather than a 1-byte
           /// value, which widens the record.
           /// </summary>
           [MarshalAs(UnmanagedType.Bool)] 
           public bool bSaveToDisk; //boolean
           [MarshalAs(UnmanagedType.Bool)] 
           public bool bEveryAverages; //boolean
           /// <summary>
           /// I4 marks a 32-bit signed integer; Init gives the delay a default of 15.
           /// </summary>
           [MarshalAs(UnmanagedType.I4)]
           public Int32 lDelayTime; //integer
           [MarshalAs(UnmanagedType.Bool)] 
           public bool bCreateTimeHistory; //boolean
           [MarshalAs(UnmanagedType.Bool)] 
           public bool bSaveTimeHistoryToDisk; //boolean
           [MarshalAs(UnmanagedType.Bool)] 
           public bool bSaveTimeHistoryToWorkspace; //boolean
           [MarshalAs(UnmanagedType.Bool)] 
           public bool bSaveBlockDataToWorkspace; //boolean
           [MarshalAs(UnmanagedType.Bool)]
           public bool bSaveBlockDataToDisk; //boolean
           /// <summary>
           /// R4 marks a 4-byte single-precision float.
           /// </summary>
           [MarshalAs(UnmanagedType.R4)] 
           public float fPercentile; //float
           [MarshalAs(UnmanagedType.R4)] 
           public float fEnvLow; //float
           [MarshalAs(UnmanagedType.R4)] 
           public float fEnvHigh; //float
           /// <summary>
           /// The enum is marshalled as its 32-bit integer value, so its numeric values are what
           /// cross the boundary.
           /// </summary>
           [MarshalAs(UnmanagedType.I4)]
           public FrfMode FrfMode;
           /// <summary>
           /// BStr marshals the strings as COM BSTRs rather than inline characters.
           /// </summary>
           [MarshalAs(UnmanagedType.BStr)] 
           public string szDatabaseId; //BSTR 
           [MarshalAs(UnmanagedType.BStr)] 
           public string szVirtualDatabaseName; //BSTR 
           [MarshalAs(UnmanagedType.I4)]
           public Int32 iMaximumOrder; //integer
       };

       /// <summary>
       /// Created in Init and handed out only through the MeasFunctions getter, which has no
       /// setter, so callers change the list but cannot replace it.
       /// </summary>
       private CNetMeasFunctions _MeasFunctions = null;
       private CNetMeasFunctions _TimeHistoryFunctions = null;
       /// <summary>
       /// Must stay a field: the setters assign members of this struct in place, and a property
       /// would hand back a copy, so those assignments would not compile.
       /// </summary>
       private stSaving _Saving = new stSaving();
       /// <summary>
       /// Stays null until InitializeProperties first runs.
       /// </summary>
       private Dictionary<string, System.Reflection.PropertyInfo> _Properties = null;
       /// <summary>
       /// These names are hidden from the generic property list and skipped by Equals.
       /// </summary>
       private List<string> _ForbiddenPublicProperties = new List<string>
        {
            "Database","DatabaseActivity","VirtualDatabaseName","Modified","Parent","Id","Properties","Prefix", "UniqueId"
        };
       /// <summary>
       /// IsTranslate compares member names against these entries without regard to case.
       /// </summary>
       private List<string> _TranslateProperties = new List<string>()
        {
            "FrfMode"
        };
       private string _strSetupDb = "";

       public CNetSaving(string strSetupDb = "")
        {
            Init(strSetupDb);
        }

       /// <summary>
       /// Sets the defaults; both function lists are created empty and owned by this object.
       /// </summary>
       private void Init(string strSetupDb = "")
        {
            // The defaults below are written straight to the record fields, not through setters,
            // so they do not set Modified again.
            Modified = false;
            _Saving.bSaveToDisk = false;
            _Saving.bEveryAverages = false;
            _Saving.bCreateTimeHistory = false;
            _Saving.bSaveTimeHistoryToDisk = false;
            _Saving.bSaveTimeHistoryToWorkspace = false;
            // Saving block data to the workspace is the only save flag that defaults to true.
            _Saving.bSaveBlockDataToWorkspace = true;
            _Saving.bSaveBlockDataToDisk = false;
            _Saving.FrfMode = FrfMode.FRF_H1;
            _Saving.fPercentile = 70.0F;
            _Saving.iMaximumOrder = 2;
            _Saving.fEnvLow = 0.0F;
            // The envelope defaults to the range 0 to 20000.
            _Saving.fEnvHigh = 20000.0F;
            _Saving.lDelayTime = 15;
            // Every new instance gets its own id, so two fresh objects differ in DatabaseId.
            _Saving.szDatabaseId = DBHelper.CreateNewId();
            _Saving.szVirtualDatabaseName = "";
            // Two separate lists, so measurement and time-history functions can never share
            // entries.
            _MeasFunctions = new CNetMeasFunctions(this);
            _TimeHistoryFunctions = new CNetMeasFunctions(this);
            _strSetupDb = strSetupDb;
        }

        //Interface functions

        public string[] Properties
        {
            get
            {
                // The map is filled on the first call; the key order is the order GetProperties
                // returned, minus the forbidden names.
                InitializeProperties();
                // ToArray returns a new array, so callers cannot change the cached keys through
                // it.
                return _Properties.Keys.ToArray<string>();
            }
        }

        /// <summary>
        /// Accepts an Int32 position or a String name; any other type, null, or an out-of-range
        /// position yields null, and an unknown name throws KeyNotFoundException.
        /// </summary>
        public zalteNia.INetProperty Property(object Index)
        {
            CNetProperty netProperty = null;
            int iIndex = 0;
            string strKey = "";

            Type idxIntType = typeof(Int32);
            Type idxStrType = typeof(System.String);

            InitializeProperties();

            if (_Properties == null)
            {
            }
            else
            {
                if (Index != null)
                {
                    Type idxType = Index.GetType();
                    // The type check is exact, so a boxed Int64 or Int16 falls through and yields
                    // null. For example, a long 3 returns null, while an int 3 returns the fourth
                    // property.
                    if (idxType.Equals(idxIntType))
                    {
                        iIndex = Convert.ToInt32(Index);
                        // With 16 mapped properties, positions 0 to 15 are accepted and 16 returns
                        // null.
                        if ((iIndex >= 0) && (iIndex < _Properties.Count))
                        {
                            // ElementAt walks Values in enumeration order. Entries are only ever
                            // added, so that order matches the key order, and Property(i) refers
                            // to the same entry as Properties[i].
                            System.Reflection.PropertyInfo propertyInfo = _Properties.Values.ElementAt(iIndex);
                            // Each call makes a new wrapper bound to this instance.
                            netProperty = new CNetProperty(propertyInfo, this);
                        }
                    }
                    else if (idxType.Equals(idxStrType))
                    {
                        strKey = (string)Index;
                        // The dictionary uses the default string comparer, so the name must match
                        // case exactly.
                        System.Reflection.PropertyInfo propertyInfo = _Properties[strKey];
                        netProperty = new CNetProperty(propertyInfo, this);
                    }
                }
            }

            return netProperty;
        }

        /// <summary>
        /// Builds the public-property map once and caches it per instance.
        /// </summary>
        private void InitializeProperties()
        {
            
            System.Reflection.PropertyInfo[] propertyInfo = null;
            if (_Properties != null)
            {
                //nothing to do....
                return;
            }
            // GetProperties includes inherited public properties, and reflection does not promise
            // any order. The cached map fixes whatever order came back for the life of the
            // instance.
            propertyInfo = typeof(CNetSaving).GetProperties();
            if (propertyInfo == null)
            {
                return;
            }

            _Properties = new Dictionary<string, System.Reflection.PropertyInfo>();
            foreach (System.Reflection.PropertyInfo m in propertyInfo)
            {
                // List.Contains compares case-sensitively, so a forbidden name must be spelled
                // exactly as the property is.
                if (!_ForbiddenPublicProperties.Contains(m.Name))
                {
                    _Properties.Add(m.Name, m);
                }
            }
        }

        public zalteNia.INetMeasFunctions MeasFunctions
        {
            get
            {
                // Returns the same list object on every call, so edits made through it change this
                // setup directly.
                return _MeasFunctions;
            }
        }

        public zalteNia.INetMeasFunctions TimeHistoryFunctions
        {
            get
            {
                return _TimeHistoryFunctions;
            }
        }

        public bool SaveToDisk
        {
            get
            {
                return _Saving.bSaveToDisk;
            }
            set
            {
                // Every setter marks the object modified, even when the new value equals the old
                // one.
                _Saving.bSaveToDisk = value;
                Modified = true;
            }
        }

        public bool EveryAverages
        {
            get
            {
                return _Saving.bEveryAverages;
            }
            set
            {
                _Saving.bEveryAverages = value;
                Modified = true;
            }
        }

        public int DelayTime
        {
            get
            {
                return _Saving.lDelayTime;
            }
            set
            {
                // No range check is made, so a negative delay is stored as given.
                _Saving.lDelayTime = value;
                Modified = true;
            }
        }

        public bool CreateTimeHistory
        {
            get
            {
                return _Saving.bCreateTimeHistory;
            }
            set
            {
                _Saving.bCreateTimeHistory = value;
                Modified = true;
            }
        }

        public bool SaveTimeHistoryToDisk
        {
            get
            {
                return _Saving.bSaveTimeHistoryToDisk;
            }
            set
            {
                _Saving.bSaveTimeHistoryToDisk = value;
                Modified = true;
            }
        }

        public bool SaveTimeHistoryToWorkspace
        {
            get
            {
                return _Saving.bSaveTimeHistoryToWorkspace;
            }
            set
            {
                _Saving.bSaveTimeHistoryToWorkspace = value;
                Modified = true;
            }
        }

        public bool SaveBlockDataToWorkspace
        {
            get
            {
                return _Saving.bSaveBlockDataToWorkspace;
            }
            set
            {
                _Saving.bSaveBlockDataToWorkspace = value;
                Modified = true;
            }
        }

        public bool SaveBlockDataToDisk
        {
            get
            {
                return _Saving.bSaveBlockDataToDisk;
            }
            set
            {
                _Saving.bSaveBlockDataToDisk = value;
                Modified = true;
            }
        }

        public FrfMode FrfMode
        {
            get
            {
                return _Saving.FrfMode;
            }
            set
            {
                _Saving.FrfMode = value;
                Modified = true;
            }
        }

        public float Percentile
        {
            get
            {
                return _Saving.fPercentile;
            }
            set
            {
                // The value is stored unchecked; 150 is kept as 150.
                _Saving.fPercentile = value;
                Modified = true;
            }
        }

        public int MaximumOrder
        {
            get
            {
                return _Saving.iMaximumOrder;
            }
            set
            {
                // No bounds apply here; zero or a negative order is stored as given.
                _Saving.iMaximumOrder = value;
                Modified = true;
            }
        }     

        public float EnvLow
        {
            get
            {
                return _Saving.fEnvLow;
            }
            set
            {
                // EnvLow is not checked against EnvHigh, so a low limit of 30000 can sit above a
                // high limit of 20000.
                _Saving.fEnvLow = value;
                Modified = true;
            }
        }

        public float EnvHigh
        {
            get
            {
                return _Saving.fEnvHigh;
            }
            set
            {
                _Saving.fEnvHigh = value;
                Modified = true;
            }
        }

        public string DatabaseId
        {
            get
            {
                return _Saving.szDatabaseId;
            }
            set
            {
                // Any string is accepted, including null or a duplicate of another object's id.
                _Saving.szDatabaseId = value;
                Modified = true;
            }
        }

        public string VirtualDatabaseName
        {
            get
            {
                return _Saving.szVirtualDatabaseName;
            }
            set
            {
                _Saving.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        public bool Copy(zalteNia.INetSaving Input)
        {
            return true;
        }

        public bool Equals(zalteNia.INetSaving other)
        {
            // A null argument returns false before any property is compared.
            bool bEquals = false;
            if (other == null)
            {
                return bEquals;
            }
            // Compares public properties, skipping the names in _ForbiddenPublicProperties.
            bEquals = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return bEquals;
        }

        public zalteNia.INetSaving Clone()
        {
            // The base class builds the copy, typed as CNetSaving.
            return base.Clone<CNetSaving>();
        }

        public bool IsTranslate(string strMember)
        {
            // The lower-casing has no effect on the result, because the comparison below ignores
            // case anyway: "FrfMode" and "FRFMODE" both match. A null member name throws
            // NullReferenceException here.
            string strTest = strMember.ToLower();
            return _TranslateProperties.Contains(strTest, StringComparer.OrdinalIgnoreCase);
        }

        public string Translate(long t, Type PropType)
        {
            // The caller picks the enum type; this class adds no table of its own.
            return ELSAVIO.Common.Enums.EnumTranslate.Translate(t, PropType);
        }

        /// <summary>
        /// The cast truncates the result to int.
        /// </summary>
        public int Translate(string t, Type PropType)
        {
            return (int)ELSAVIO.Common.Enums.EnumTranslate.Translate(t, PropType);
        }
    }
}
