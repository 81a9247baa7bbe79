/*
 * Holds the settings of one measurement-processing setup for COM clients, with every value kept in
 * a private struct whose fields carry explicit unmanaged marshalling types. Each public setter
 * writes its struct field and sets Modified, while Init fills in defaults without setting it.
 * Properties and Property expose a reflection-built name-to-PropertyInfo map, built on first use
 * and leaving out a fixed list of bookkeeping names. IsTranslate and the two Translate overloads
 * convert three enum-typed settings between their numeric values and display strings. Equals hands
 * the comparison to Globals.IsEqual, and Clone hands the copy to the base class.
 */
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Generic;
using System.Linq;

using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    /// <summary>
    /// AutoDual makes COM generate a class interface that supports both early and late binding, and
    /// the fixed Guid keeps the class identifier stable across builds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A41DD676-4248-486c-9613-B90CBBD9504A")]
    [ComVisible(true)]
    public class CNetProcessing : CNetBusinessObjectBase, INetProcessing, INetBusinessObjectBase
    {
        #region structure
        /// <summary>
        /// A C# struct is laid out sequentially by default, so when it is marshalled the field
        /// order below is the layout; reordering, adding or removing fields changes it.
        /// lVersionNumber is set only by Init and has no accessor.
        /// </summary>
        private struct stProcessing
        {
            /// <summary>
            /// I4 marshals the value as a 4-byte signed integer; the enum-typed fields below use it
            /// too.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;

            [MarshalAs(UnmanagedType.I4)]
            public FunctionType MeasurementFunction;

            [MarshalAs(UnmanagedType.I4)]
            public AverageType AverageType;

            [MarshalAs(UnmanagedType.I4)]
            public int AverageNumber;

            [MarshalAs(UnmanagedType.I4)]
            public int AverageParameter;

            /// <summary>
            /// R4 marshals as a 4-byte single-precision float.
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            public float fOverlapPercent;

            [MarshalAs(UnmanagedType.R4)]
            public float fOffset;

            [MarshalAs(UnmanagedType.I4)]
            public int iNbClasses;

            [MarshalAs(UnmanagedType.I4)]
            public ExtremalClass ExtremalClass;

            [MarshalAs(UnmanagedType.I4)]
            public WindowType ResponseWindowType;

            [MarshalAs(UnmanagedType.R4)]
            public float fResponseWindowParameter;

            [MarshalAs(UnmanagedType.I4)]
            public WindowType ExcitationWindowType;

            [MarshalAs(UnmanagedType.R4)]
            public float fExcitationWindowParameter;

            [MarshalAs(UnmanagedType.I4)]
            public OverloadAction OverloadAction;

            [MarshalAs(UnmanagedType.I4)]
            public int iOverloadRetryCount;

            [MarshalAs(UnmanagedType.I4)]
            public int iDisplayRefreshCount;

            [MarshalAs(UnmanagedType.I4)]
            public RovingMode RovingMode;

            /// <summary>
            /// UnmanagedType.Bool is the 4-byte Win32 BOOL, not a 1-byte value, so each bool field
            /// takes four bytes when marshalled.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bDoubleHitDetectionEnabled;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bDoubleHitAutoCorrect;

            [MarshalAs(UnmanagedType.R4)]
            public float fDoubleHitToleranceFactor;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bCorrectDC;

            [MarshalAs(UnmanagedType.I4)]
            public int iComputeAverageNumber;

            [MarshalAs(UnmanagedType.I4)]
            public int iAverageCalculation;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bRealTime;

            [MarshalAs(UnmanagedType.I4)]
            public int iNbOfResults;

            /// <summary>
            /// BStr marshals the string as a COM BSTR.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;

            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;

            /// <summary>
            /// ListMode is declared last in the struct, even though its accessor sits between
            /// RovingMode and DoubleHitDetectionEnabled.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int ListMode;
        }
        #endregion structure

        #region constant        
        /// <summary>
        /// Init writes this value into lVersionNumber of every new instance.
        /// </summary>
        internal const int STORAGE_PROCESSING_VERSION1 = 20130801;
        /// <summary>
        /// Keys are enum values cast to long, so Translate(long, ...) can index the dictionary
        /// directly; a value with no entry makes the indexer throw KeyNotFoundException.
        /// </summary>
        private Dictionary<long, string> m_OverloadActionStrings = new Dictionary<long, string>()
        {
            { (long)OverloadAction.OVL_IGNORE, "Ignore" },
            { (long)OverloadAction.OVL_RETRY, "Retry" },
            { (long)OverloadAction.OVL_BREAK, "Break" },
            { (long)OverloadAction.OVL_RANGEUP, "Range up" }
        };
        /// <summary>
        /// Seven display strings for ExtremalClass, used in both directions by the Translate
        /// overloads.
        /// </summary>
        private Dictionary<long, string> m_ExtremalClassStrings = new Dictionary<long, string>()
        {
            { (long)ExtremalClass.INPUT_RANGE, "Input Range" },
            { (long)ExtremalClass.MAXIMAL_INPUT_RANGE, "Maximal Input Range" },
            { (long)ExtremalClass.EXTREMAL_10V, "10V" },
            { (long)ExtremalClass.EXTREMAL_5V, "5V" },
            { (long)ExtremalClass.EXTREMAL_1V, "1V" },
            { (long)ExtremalClass.EXTREMAL_100mV, "100mV" },
            { (long)ExtremalClass.EXTREMAL_10mV, "10mV" }
        };
        /// <summary>
        /// Only the two roving modes have text; any other RovingMode value cannot be translated.
        /// </summary>
        private Dictionary<long, string> m_RovingModeStrings = new Dictionary<long, string>()
        {
            { (long)RovingMode.ROVING_HAMMER, "Roving Hammer" },
            { (long)RovingMode.ROVING_ACCELERATORS, "Roving Accelerators" }            
        };
        #endregion constant

        #region interface INetProcessing

        #region properties
        /// <summary>
        /// These names are left out of the reflection map, so Properties never lists them and
        /// Property cannot reach them; Equals also passes them to Globals.IsEqual.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string> { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };

        /// <summary>
        /// Returns the map's keys in the same enumeration order that Property(int) uses for its
        /// index.
        /// </summary>
        public string[] Properties
        {
            get
            {
                InitializeProperties();

                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// Looks up a property by Int32 position or by string name and wraps it with this instance.
        /// Any other index type, including a boxed long or short, yields null because the type
        /// check is exact. For example, Property("AverageNumber") returns a wrapper, while
        /// Property("averagenumber") returns null because the dictionary uses case-sensitive keys.
        /// </summary>
        public INetProperty Property(object Index)
        {
            CNetProperty np = null;
            int iProp = 0;
            string szProp = "";

            System.Type itype = typeof(System.Int32);
            System.Type stype = typeof(System.String);

            InitializeProperties();

            if (_Properties == null) return null;

            if (Index == null) return np;
            System.Type t = Index.GetType();

            // Compares Type objects exactly, so only a boxed Int32 takes this branch.
            if (t.Equals(itype))
            {
                iProp = System.Convert.ToInt32(Index);

                // make sure, I don't run over the array
                if ((iProp < 0) || (iProp >= _Properties.Count)) return np;

                // ElementAt walks the Values sequence, so position N here is the same entry as
                // Properties[N].
                var el = _Properties.Values.ElementAt<PropertyInfo>(iProp);

                np = new CNetProperty(el, this); // build a property out of the propertyInfo class
            }
            else if (t.Equals(stype))
            {
                szProp = (string)Index;
                PropertyInfo el;
                // An unknown name leaves np null, and null is returned.
                if (_Properties.TryGetValue(szProp, out el))
                {
                    np = new CNetProperty(el, this);
                }
            }

            return np;
        }

        /// <summary>
        /// Builds the map once per instance from the public properties of CNetProcessing itself,
        /// including inherited public ones. Because the class is given by typeof and not GetType,
        /// properties added by a subclass never appear. Later calls return at the null check.
        /// </summary>
        private void InitializeProperties()
        {
            PropertyInfo[] p = null;

            // no need to init much stuff twice
            if (_Properties != null) return;

            p = typeof(CNetProcessing).GetProperties();
            if (p == null) return;

            _Properties = new Dictionary<string, PropertyInfo>();

            foreach (PropertyInfo o in p)
            {
                // The exclusion match is exact and case-sensitive.
                if (!_ForbiddenPublicProperties.Contains(o.Name))
                {
                    _Properties.Add(o.Name, o);
                }
            }
        }
        #endregion properties

        #region translate

        //
        // define a list of properties, which need a translation
        // what does it mean? Normally a PC-Interface has a constant (e.g. 3000) to identify the roving mode
        // When a user has to type or visualize that value (read, database, etc.), and the constant doesn't matter for him
        // we just want an option as a textual representation.
        // 
        private List<string> _TranslateProperties = new List<string>() { "rovingmode", "overloadaction", "extremalclass" };

        /// <summary>
        /// Lowercases the name before matching, so "RovingMode" and "ROVINGMODE" both return true.
        /// A null name throws when ToLower is called.
        /// </summary>
        public bool IsTranslate(string strMember)
        {
            string strMemberLowerCase;

            strMemberLowerCase = strMember.ToLower();
            return _TranslateProperties.Contains(strMemberLowerCase);
        }

        /// <summary>
        /// Chooses a dictionary by the exact property type and returns the text for value t. Any
        /// other type returns an empty string. For example, (long)OverloadAction.OVL_RETRY with
        /// typeof(OverloadAction) gives "Retry".
        /// </summary>
        public string Translate(long t, System.Type PropType)
        {
            string szRet = "";

            if (PropType == typeof(OverloadAction))
            {
                // Overload action has an own dictionary
                szRet = m_OverloadActionStrings[t];
            }
            else if (PropType == typeof(ExtremalClass))
            {
                // ExtremalClass has an own dictionary
                szRet = m_ExtremalClassStrings[t];
            }
            else if (PropType == typeof(RovingMode))
            {
                // RovingMode has an own dictionary
                szRet = m_RovingModeStrings[t];
            }

            return szRet;
        }

        /// <summary>
        /// Reverse lookup: scans the chosen dictionary for a value equal to t, using ordinal
        /// case-sensitive comparison, and returns its key as an int. It returns -1 for null or
        /// empty text, an unlisted type, or no match; for example, "Range up" gives
        /// (int)OVL_RANGEUP, but "range up" gives -1.
        /// </summary>
        public int Translate(string t, System.Type PropType)
        {
            int iRet = -1;

            // safety first
            if ((t == null) || (t == "")) return iRet;

            if (PropType == typeof(OverloadAction))
            {
                // Overload action has an own dictionary
                foreach (KeyValuePair<long, string> o in m_OverloadActionStrings)
                {
                    if (t.Equals(o.Value))
                    {
                        // Dictionary text is unique within each table, so stopping at the first
                        // match loses nothing.
                        iRet = (int)o.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(ExtremalClass))
            {
                // ExtremalClass has an own dictionary
                foreach (KeyValuePair<long, string> o in m_ExtremalClassStrings)
                {
                    if (t.Equals(o.Value))
                    {
                        iRet = (int)o.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(RovingMode))
            {
                // RovingMode has an own dictionary
                foreach (KeyValuePair<long, string> o in m_RovingModeStrings)
                {
                    if (t.Equals(o.Value))
                    {
                        iRet = (int)o.Key;
                        break;
                    }
                }
            }

            return iRet;
        }
        #endregion translate

        #region methods
        /// <summary>
        /// Returns true without reading Input or changing this object.
        /// </summary>
        public bool Copy(INetProcessing Input)
        {
            return true;
        }

        /// <summary>
        /// A null argument gives false; otherwise the comparison skips the same names that are
        /// hidden from Properties.
        /// </summary>
        public bool Equals(INetProcessing other)
        {
            bool retVal = false;

            if (other == null) return retVal;

            retVal = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return retVal;
        }

        /// <summary>
        /// Passes the concrete type to the base class's generic Clone, so the result is a
        /// CNetProcessing.
        /// </summary>
        public INetProcessing Clone()
        {
            return Clone<CNetProcessing>();
        }
        #endregion methods

        #region accessors
        /// <summary>
        /// Like every accessor below, the setter sets Modified even when the new value equals the
        /// old one.
        /// </summary>
        public FunctionType MeasurementFunction
        {
            get { return _Processing.MeasurementFunction; }
            set { _Processing.MeasurementFunction = value; Modified = true; }
        }

        public AverageType AverageType
        {
            get { return _Processing.AverageType; }
            set { _Processing.AverageType = value; Modified = true; }
        }

        public int AverageNumber
        {
            get { return _Processing.AverageNumber; }
            set { _Processing.AverageNumber = value; Modified = true; }
        }

        public int AverageParameter
        {
            get { return _Processing.AverageParameter; }
            set { _Processing.AverageParameter = value; Modified = true; }
        }

        public float OverlapPercent
        {
            get { return _Processing.fOverlapPercent; }
            set { _Processing.fOverlapPercent = value; Modified = true; }
        }

        public float Offset
        {
            get { return _Processing.fOffset; }
            set { _Processing.fOffset = value; Modified = true; }
        }

        public int NbClasses
        {
            get { return _Processing.iNbClasses; }
            set { _Processing.iNbClasses = value; Modified = true; }
        }

        public ExtremalClass ExtremalClass
        {
            get { return _Processing.ExtremalClass; }
            set { _Processing.ExtremalClass = value; Modified = true; }
        }

        public WindowType ResponseWindowType
        {
            get { return _Processing.ResponseWindowType; }
            set { _Processing.ResponseWindowType = value; Modified = true; }
        }

        public float ResponseWindowParameter
        {
            get { return _Processing.fResponseWindowParameter; }
            set { _Processing.fResponseWindowParameter = value; Modified = true; }
        }

        public WindowType ExcitationWindowType
        {
            get { return _Processing.ExcitationWindowType; }
            set { _Processing.ExcitationWindowType = value; Modified = true; }
        }

        public float ExcitationWindowParameter
        {
            get { return _Processing.fExcitationWindowParameter; }
            set { _Processing.fExcitationWindowParameter = value; Modified = true; }
        }

        public OverloadAction OverloadAction
        {
            get { return _Processing.OverloadAction; }
            set { _Processing.OverloadAction = value; Modified = true; }
        }

        public int OverloadRetryCount
        {
            get { return _Processing.iOverloadRetryCount; }
            set { _Processing.iOverloadRetryCount = value; Modified = true; }
        }

        public int DisplayRefreshCount
        {
            get { return _Processing.iDisplayRefreshCount; }
            set { _Processing.iDisplayRefreshCount = value; Modified = true; }
        }

        public RovingMode RovingMode
        {
            get { return _Processing.RovingMode; }
            set { _Processing.RovingMode = value; Modified = true; }
        }

        /// <summary>
        /// ListMode is a plain int with no enum or translation table, so any value is accepted.
        /// </summary>
        public int ListMode
        {
            get { return _Processing.ListMode; }
            set { _Processing.ListMode = value; Modified = true; }
        }

        public bool DoubleHitDetectionEnabled
        {
            get { return _Processing.bDoubleHitDetectionEnabled; }
            set { _Processing.bDoubleHitDetectionEnabled = value; Modified = true; }
        }

        public bool DoubleHitAutoCorrect
        {
            get { return _Processing.bDoubleHitAutoCorrect; }
            set { _Processing.bDoubleHitAutoCorrect = value; Modified = true; }
        }

        public float DoubleHitToleranceFactor
        {
            get { return _Processing.fDoubleHitToleranceFactor; }
            set { _Processing.fDoubleHitToleranceFactor = value; Modified = true; }
        }

        public bool CorrectDC
        {
            get { return _Processing.bCorrectDC; }
            set { _Processing.bCorrectDC = value; Modified = true; }
        }

        public int ComputeAverageNumber
        {
            get { return _Processing.iComputeAverageNumber; }
            set { _Processing.iComputeAverageNumber = value; Modified = true; }
        }

        public int AverageCalculation
        {
            get { return _Processing.iAverageCalculation; }
            set { _Processing.iAverageCalculation = value; Modified = true; }
        }

        public bool RealTime
        {
            get { return _Processing.bRealTime; }
            set { _Processing.bRealTime = value; Modified = true; }
        }

        public int NbOfResults
        {
            get { return _Processing.iNbOfResults; }
            set { _Processing.iNbOfResults = value; Modified = true; }
        }

        /// <summary>
        /// Init fills this from DBHelper.CreateNewId; assigning here replaces it and sets Modified.
        /// </summary>
        public string DatabaseId
        {
            get { return _Processing.szDatabaseId; }
            set { _Processing.szDatabaseId = value; Modified = true; }
        }

        /// <summary>
        /// VirtualDatabaseName is on the excluded list, so reflection-based listing and lookup
        /// never expose it even though it is public.
        /// </summary>
        public string VirtualDatabaseName
        {
            get { return _Processing.szVirtualDatabaseName; }
            set { _Processing.szVirtualDatabaseName = value; Modified = true; }
        }
        #endregion accessors
        #endregion interface INetProcessing

        #region private
        /// <summary>
        /// _Processing is a field, not a property, so the accessors change the struct in place; if
        /// it became a property, member assignments such as _Processing.fOffset = value would not
        /// compile.
        /// </summary>
        private stProcessing _Processing = new stProcessing();
        /// <summary>
        /// Stays null until Properties or Property first calls InitializeProperties.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        #endregion private

        #region construction
        public CNetProcessing()
        {
            Init();
        }

        /// <summary>
        /// Clears Modified first, then writes defaults straight into the struct without going
        /// through the setters, so a new object starts unmodified.
        /// </summary>
        private void Init()
        {
            Modified = false;

            _Processing.lVersionNumber = STORAGE_PROCESSING_VERSION1;

            // Defaults: a linear spectrum averaged over 100 blocks with parameter 10, no overlap
            // or offset, 101 classes, exponential windows with parameter 10 on both channels, and
            // overload ignored with 5 retries.
            _Processing.MeasurementFunction = FunctionType.FTYPE_SPECTRUM;
            _Processing.AverageType = AverageType.AVG_LINEAR;
            _Processing.AverageNumber = 100;
            _Processing.AverageParameter = 10;
            _Processing.fOverlapPercent = 0.0f;
            _Processing.fOffset = 0.0f;
            _Processing.iNbClasses = 101;
            _Processing.ExtremalClass = ExtremalClass.INPUT_RANGE;
            _Processing.ResponseWindowType = WindowType.WIN_EXPONENTIAL;
            _Processing.fResponseWindowParameter = 10f;
            _Processing.ExcitationWindowType = WindowType.WIN_EXPONENTIAL;
            _Processing.fExcitationWindowParameter = 10f;
            _Processing.OverloadAction = OverloadAction.OVL_IGNORE;
            _Processing.iOverloadRetryCount = 5;
            _Processing.iDisplayRefreshCount = 1;
            // Roving hammer, list mode 0, double-hit handling off with tolerance factor 0.2, and
            // DC correction off.
            _Processing.RovingMode = RovingMode.ROVING_HAMMER;
            _Processing.ListMode = 0;
            _Processing.bDoubleHitDetectionEnabled = false;
            _Processing.bDoubleHitAutoCorrect = false;
            _Processing.fDoubleHitToleranceFactor = .2f;
            _Processing.bCorrectDC = false;
            // Compute-average count 100, average calculation 1, real time on, and one result.
            _Processing.iComputeAverageNumber = 100;
            _Processing.iAverageCalculation = 1;
            _Processing.bRealTime = true;
            _Processing.iNbOfResults = 1;
            // Each new instance asks DBHelper.CreateNewId for its own database id, so two freshly
            // built objects have different ids.
            _Processing.szDatabaseId = DBHelper.CreateNewId();
            _Processing.szVirtualDatabaseName = "";
        }
        #endregion construction
    }
}
