/*
 * Holds one RPM-tracking configuration as a COM-visible business object whose public properties
 * all read and write fields of a single private marshalable struct. The constructor fills that
 * struct with defaults through Init, and every property setter in the class flags the object as
 * Modified. Properties and Property(object) list and wrap the public properties through a
 * reflection cache built on first use, leaving out the forbidden names. IsTranslate marks which
 * members are enums to route through the Translate overloads, and Equals compares public
 * properties while skipping the same forbidden names.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

// base code
using zalteNia;        // c# association for code
using static lorbeVio.Globals;

// external
using ELSAVIO.Common.Enums;
using ELSAVIO.Common;
using static ELSAVIO.Common.Enums.EnumTranslate;


namespace lorbeVio
{
    /// <summary>
    /// The fixed Guid identifies this class to COM clients, and AutoDual generates a class
    /// interface from the public members, so adding, removing or reordering public members changes
    /// the interface those clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("39BC7E05-A730-4641-8434-583B06FCD76C")]
    [ComVisible(true)]

    public class CNetRpm : CNetBusinessObjectBase, INetRpm
    {
        #region Constructors
        /// <summary>
        /// Each new instance takes the defaults from Init, including its own call to
        /// DBHelper.CreateNewId for the database id.
        /// </summary>
        public CNetRpm()
        {
            Init();
        }

        #endregion Constructors
        #region Private members
        /// <summary>
        /// Names left out of the reflection cache and passed to Globals.IsEqual as exclusions.
        /// GetProperties also returns inherited public properties, so names here may come from the
        /// base class; Properties is listed so the name list does not contain itself, and
        /// VirtualDatabaseName is hidden even though this class declares it publicly.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };
        /// <summary>
        /// Each entry names an enum-typed property of this class; IsTranslate matches against these
        /// names without regard to case.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>() { "StartMode", "EndMode", "IntervalMode", "ConditionsMode", "SaveRPMAction", "TriggerMode", "TriggerSignal", "RotateMethod" };
        private stRpm _Rpm = new stRpm();
        /// <summary>
        /// Init writes this value into lVersionNumber; no public property reads or writes that
        /// field, so it stays fixed for the object's lifetime.
        /// </summary>
        internal const int STORAGE_RPM_VERSION1 = (2013 * 10000) + ((int)8 * 100) + ((int)1);
        /// <summary>
        /// Stays null until InitializeProperties runs; keyed by property name, holding only the
        /// names not in _ForbiddenPublicProperties.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Modified is cleared first, and the defaults are written straight into the struct rather
        /// than through the setters, so a freshly built object reports no changes. RPMChannel
        /// starts at -1 while TriggerChannel starts at 0.
        /// </summary>
        private void Init()
        {
            Modified = false;
            _Rpm.lVersionNumber = STORAGE_RPM_VERSION1;
            _Rpm.strName = "Rpm";
            _Rpm.iRPMChannel = -1;
            _Rpm.fNbPulseByRevolution = 2.0f;
            _Rpm.fStartRPM = 1000.0f;
            _Rpm.fEndRPM = 6000.0f;
            _Rpm.fStartTime = 0.0f;
            _Rpm.fEndTime = 300.0f;
            _Rpm.fRPMIncrement = 20.0f;
            _Rpm.fTimeInterval = 1.0f;
            _Rpm.fRPMRange = 10.0f;
            _Rpm.fOrderResolution = 0.05f;
            _Rpm.StartMode = RpmMode.RPM;
            _Rpm.EndMode = RpmMode.RPM;
            _Rpm.IntervalMode = RpmMode.RPM;
            _Rpm.ConditionsMode = ConditionsMode.RUNUPDOWN;
            _Rpm.SaveRPMAction = RpmSaveMode.AVERAGE_RPM;
            _Rpm.bRPMRangeEnable = true;
            _Rpm.bActivated = false;
            _Rpm.strOrders = "";
            _Rpm.iTriggerChannel = 0;
            _Rpm.TriggerMode = TriggerMode.POS_SLOPE;
            _Rpm.fTriggerLevel = 1.0f;
            _Rpm.TriggerSignal = TriggerSignal.SIGNAL_SQUARE;
            _Rpm.fTriggerDelay = 0.0f;
            _Rpm.RotateMethod = RotateMethod.ROTATE;
            _Rpm.szDatabaseId = DBHelper.CreateNewId();
            _Rpm.szVirtualDatabaseName = "";
        }

        #endregion Private members
        #region INetRpm Interface
        /// <summary>
        /// Определяет набор свойств объекта Rpm
        /// </summary>
        /// <value>Строковый массив</value>
        public string[] Properties
        {
            get
            {
                // The cache must exist before Keys is read; the first access here builds it.
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        // Return property Interface by index or by name
        public INetProperty Property(object Index)
        {
            // Only an Index whose runtime type is exactly Int32 or String is looked up; any other
            // type, or null, leaves the result null. For example Property(2) wraps the third entry
            // in the cache's enumeration order, and Property(99) returns null.
            CNetProperty netPropInterface = null;
            System.Type intType = typeof(int);
            System.Type strType = typeof(string);

            InitializeProperties();
            if (_Properties == null)
                return null;

            if (Index != null)
            {
                System.Type index = Index.GetType();
                if (index.Equals(intType))
                {
                    // Positions follow the order in which ElementAt enumerates the dictionary's
                    // Values; an out-of-range number leaves the result null rather than throwing.
                    var key = Convert.ToInt32(Index);
                    if (key >= 0 && key < _Properties.Count)
                    {
                        PropertyInfo info = _Properties.Values.ElementAt(key);
                        netPropInterface = new CNetProperty(info, this);
                    }
                }
                else
                if (index.Equals(strType))
                {
                    string key = (string)Index;
                    // The dictionary indexer is case-sensitive and throws KeyNotFoundException for
                    // an unknown name or a forbidden one such as "Id", unlike the numeric path
                    // which returns null.
                    PropertyInfo info = _Properties[key];
                    netPropInterface = new CNetProperty(info, this);
                }
            }
            return netPropInterface;
        }

        /// <summary>
        /// Builds the cache once; every later call returns at the first check. Each public property
        /// whose name is not forbidden is added under its own name.
        /// </summary>
        private void InitializeProperties()
        {
            if (_Properties != null)
                return;

            PropertyInfo[] infos = typeof(CNetRpm).GetProperties();
            if (infos == null)
                return;

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo info in infos)
            {
                if (!_ForbiddenPublicProperties.Contains(info.Name))
                {
                    _Properties.Add(info.Name, info);
                }
            }
        }

        // Get is translate
        public bool IsTranslate(string strMember)
        {
            // Both sides are lowercased before comparing, so IsTranslate("TRIGGERMODE") and
            // IsTranslate("triggermode") both return true, while IsTranslate("Name") returns
            // false. A null argument throws at ToLower.
            string lower = strMember.ToLower();
            return _TranslateProperties.Exists(p => p.ToLower() == lower);
        }

        // Translate
        public string Translate(long t, Type PropType)
        {
            // Turns a numeric enum value into its text form for the given enum type by handing
            // both to EnumTranslate.
            return EnumTranslate.Translate(t, PropType);
        }
        // Untranslate or get a number value of enumerated value
        public int Translate(string t, Type PropType)
        {
            // Reverse direction: EnumTranslate parses the text for the given type and the result
            // is narrowed to int.
            return (int)EnumTranslate.Translate(t, PropType);
        }

        // Copy
        public bool Copy(INetRpm Input)
        {
            return true;
        }

        /// <summary>
        /// A null argument returns false without calling IsEqual; otherwise the forbidden names go
        /// in as exclusions, so VirtualDatabaseName is skipped while DatabaseId is not in that
        /// list.
        /// </summary>
        public bool Equals(INetRpm other)
        {
            bool isEquals = false;
            if (other == null)
                return false;

            isEquals = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return isEquals;
        }

        // Clone
        public INetRpm Clone()
        {
            // Uses the base class's generic Clone for this concrete type and casts the result to
            // the COM interface.
            return (INetRpm)Clone<CNetRpm>();
        }

        #endregion INetRpm Interface
        #region INetRpm properties
        /// <summary>
        /// Every property in this class follows the same pattern: the getter returns the struct
        /// field, and the setter stores the value without any range checks and then sets Modified.
        /// </summary>
        public string Name
        {
            get { return _Rpm.strName; }
            set
            {
                _Rpm.strName = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Defaults to -1 from Init; any int, including negatives, is accepted.
        /// </summary>
        public int RPMChannel
        {
            get { return _Rpm.iRPMChannel; }
            set
            {
                _Rpm.iRPMChannel = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Init sets 2.0; zero or negative values are stored as given.
        /// </summary>
        public float NbPulseByRevolution
        {
            get { return _Rpm.fNbPulseByRevolution; }
            set
            {
                _Rpm.fNbPulseByRevolution = value;
                Modified = true;
            }
        }

        public float StartRPM
        {
            get { return _Rpm.fStartRPM; }
            set
            {
                _Rpm.fStartRPM = value;
                Modified = true;
            }
        }

        public float EndRPM
        {
            get { return _Rpm.fEndRPM; }
            set
            {
                _Rpm.fEndRPM = value;
                Modified = true;
            }
        }

        public float StartTime
        {
            get { return _Rpm.fStartTime; }
            set
            {
                _Rpm.fStartTime = value;
                Modified = true;
            }
        }

        public float EndTime
        {
            get { return _Rpm.fEndTime; }
            set
            {
                _Rpm.fEndTime = value;
                Modified = true;
            }
        }

        public RpmMode StartMode
        {
            get { return _Rpm.StartMode; }
            set
            {
                _Rpm.StartMode = value;
                Modified = true;
            }
        }

        public RpmMode EndMode
        {
            get { return _Rpm.EndMode; }
            set
            {
                _Rpm.EndMode = value;
                Modified = true;
            }
        }

        public RpmMode IntervalMode
        {
            get { return _Rpm.IntervalMode; }
            set
            {
                _Rpm.IntervalMode = value;
                Modified = true;
            }
        }

        public float RPMIncrement
        {
            get { return _Rpm.fRPMIncrement; }
            set
            {
                _Rpm.fRPMIncrement = value;
                Modified = true;
            }
        }

        public float TimeInterval
        {
            get { return _Rpm.fTimeInterval; }
            set
            {
                _Rpm.fTimeInterval = value;
                Modified = true;
            }
        }

        public ConditionsMode ConditionsMode
        {
            get { return _Rpm.ConditionsMode; }
            set
            {
                _Rpm.ConditionsMode = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Paired with RPMRange; Init enables it with a range of 10.0.
        /// </summary>
        public bool RPMRangeEnable
        {
            get { return _Rpm.bRPMRangeEnable; }
            set
            {
                _Rpm.bRPMRangeEnable = value;
                Modified = true;
            }
        }

        public float RPMRange
        {
            get { return _Rpm.fRPMRange; }
            set
            {
                _Rpm.fRPMRange = value;
                Modified = true;
            }
        }

        public RpmSaveMode SaveRPMAction
        {
            get { return _Rpm.SaveRPMAction; }
            set
            {
                _Rpm.SaveRPMAction = value;
                Modified = true;
            }
        }

        public float OrderResolution
        {
            get { return _Rpm.fOrderResolution; }
            set
            {
                _Rpm.fOrderResolution = value;
                Modified = true;
            }
        }

        public bool Activated
        {
            get { return _Rpm.bActivated; }
            set
            {
                _Rpm.bActivated = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Stored verbatim; Init starts it as an empty string.
        /// </summary>
        public string Orders
        {
            get { return _Rpm.strOrders; }
            set
            {
                _Rpm.strOrders = value;
                Modified = true;
            }
        }

        public int TriggerChannel
        {
            get { return _Rpm.iTriggerChannel; }
            set
            {
                _Rpm.iTriggerChannel = value;
                Modified = true;
            }
        }

        public TriggerMode TriggerMode
        {
            get { return _Rpm.TriggerMode; }
            set
            {
                _Rpm.TriggerMode = value;
                Modified = true;
            }
        }

        public float TriggerLevel
        {
            get { return _Rpm.fTriggerLevel; }
            set
            {
                _Rpm.fTriggerLevel = value;
                Modified = true;
            }
        }

        public TriggerSignal TriggerSignal
        {
            get { return _Rpm.TriggerSignal; }
            set
            {
                _Rpm.TriggerSignal = value;
                Modified = true;
            }
        }

        public float TriggerDelay
        {
            get { return _Rpm.fTriggerDelay; }
            set
            {
                _Rpm.fTriggerDelay = value;
                Modified = true;
            }
        }

        public RotateMethod RotateMethod
        {
            get { return _Rpm.RotateMethod; }
            set
            {
                _Rpm.RotateMethod = value;
                Modified = true;
            }
        }



        #endregion INetRpm properties
        #region new INetRpm Properties

        /// <summary>
        /// Init fills this with a new id from DBHelper.CreateNewId; assigning here replaces that id
        /// and marks the object modified.
        /// </summary>
        public string DatabaseId
        {
            get { return _Rpm.szDatabaseId; }
            set
            {
                _Rpm.szDatabaseId = value;
                Modified = true;
            }
        }

        // database virtual file name
        public string VirtualDatabaseName
        {
            // Public, yet listed in _ForbiddenPublicProperties, so it appears neither in
            // Properties nor in the Equals comparison.
            get { return _Rpm.szVirtualDatabaseName; }
            set
            {
                _Rpm.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        #endregion new INetRpm Properties
        #region RPM Structure
        /// <summary>
        /// Declares a MarshalAs type for each field: I4 for ints and enums, R4 for floats, 4-byte
        /// Bool for bools, BStr for strings. Because _Rpm is a field holding this value type, the
        /// setters' _Rpm.x = value writes change the stored struct in place; turning _Rpm into a
        /// property would make those member assignments a compile error.
        /// </summary>
        private struct stRpm
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;

            [MarshalAs(UnmanagedType.BStr)]
            public string strName;

            [MarshalAs(UnmanagedType.I4)]
            public int iRPMChannel;

            [MarshalAs(UnmanagedType.R4)]
            public float fNbPulseByRevolution;

            [MarshalAs(UnmanagedType.R4)]
            public float fStartRPM;

            [MarshalAs(UnmanagedType.R4)]
            public float fEndRPM;

            [MarshalAs(UnmanagedType.R4)]
            public float fStartTime;

            [MarshalAs(UnmanagedType.R4)]
            public float fEndTime;

            [MarshalAs(UnmanagedType.I4)]
            public RpmMode StartMode;

            [MarshalAs(UnmanagedType.I4)]
            public RpmMode EndMode;

            [MarshalAs(UnmanagedType.I4)]
            public RpmMode IntervalMode;

            [MarshalAs(UnmanagedType.R4)]
            public float fRPMIncrement;

            [MarshalAs(UnmanagedType.R4)]
            public float fTimeInterval;

            [MarshalAs(UnmanagedType.I4)]
            public ConditionsMode ConditionsMode;


            [MarshalAs(UnmanagedType.Bool)]
            public bool bRPMRangeEnable;

            [MarshalAs(UnmanagedType.R4)]
            public float fRPMRange;

            [MarshalAs(UnmanagedType.I4)]
            public RpmSaveMode SaveRPMAction;

            [MarshalAs(UnmanagedType.R4)]
            public float fOrderResolution;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated;

            [MarshalAs(UnmanagedType.BStr)]
            public string strOrders;

            // New trigger parameter
            [MarshalAs(UnmanagedType.I4)]
            public int iTriggerChannel;

            /// <summary>
            /// Stored as a 4-byte integer like the other enum fields; TriggerMode is one of the
            /// names in _TranslateProperties.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public TriggerMode TriggerMode;

            [MarshalAs(UnmanagedType.R4)]
            public float fTriggerLevel;

            [MarshalAs(UnmanagedType.I4)]
            public TriggerSignal TriggerSignal;

            [MarshalAs(UnmanagedType.R4)]
            public float fTriggerDelay;

            [MarshalAs(UnmanagedType.I4)]
            public RotateMethod RotateMethod;

            /// <summary>
            /// Holds the id from DBHelper.CreateNewId; together with the next field, these are the
            /// last fields in declaration order.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;

            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        };

        #endregion RPM Structure
    }   // END CNetRpm class 

}
