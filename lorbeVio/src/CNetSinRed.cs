/*
 * Holds one sine-reduction configuration as a COM-visible business object; each public property
 * maps onto a field of one private marshalable struct. Init, called from the constructor, loads
 * the defaults straight into that struct, and each setter writes its field and flags the object
 * Modified. A reflection cache built on first use backs Properties and Property(object), skipping
 * forbidden names, and Equals hands the same names to Globals.IsEqual as exclusions. IsTranslate
 * reports which enum-typed members the Translate overloads convert between numbers and text.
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
    /// The Guid gives COM clients a fixed class id, and with AutoDual the generated class interface
    /// follows the public members, so changing or reordering them alters what bound clients see.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("3C01D3B3-5F7C-4f85-9FA3-05B0C5254028")]
    [ComVisible(true)]
    public class CNetSinRed : CNetBusinessObjectBase, INetSinRed
    {
        #region Constructors
        /// <summary>
        /// Each instance receives its defaults from Init, including a database id from its own call
        /// to DBHelper.CreateNewId.
        /// </summary>
        public CNetSinRed()
        {
            Init();
        }

        #endregion Constructors
        #region Private members
        /// <summary>
        /// Excluded from the reflection cache and from Equals. GetProperties returns inherited
        /// public members as well, so some of these names may belong to the base class;
        /// VirtualDatabaseName is declared publicly here yet still hidden.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };
        /// <summary>
        /// Enum-typed members for IsTranslate. TriggerMode does not appear here, and this class has
        /// no property of that name.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>() { "StartMode", "EndMode", "IntervalMode", "WindowType", "FreqMode", "ConditionsMode" };
        private stSineRed _SineRed = new stSineRed();
        /// <summary>
        /// Init stores this in lVersionNumber; no property exposes that field, so it does not
        /// change after construction.
        /// </summary>
        internal const int STORAGE_SINERED_VERSION1 = (2013 * 10000) + ((int)8 * 100) + ((int)5);
        /// <summary>
        /// Null until the first call to InitializeProperties, then filled once and reused.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Modified is cleared before the defaults go in, and the struct is written directly
        /// instead of through the setters, so construction leaves the flag false. COLAChannel
        /// starts at 0, Harmonics at "1", and FreqPoints at 1024.
        /// </summary>
        private void Init()
        {
            Modified = false;
            _SineRed.lVersionNumber = STORAGE_SINERED_VERSION1;
            _SineRed.strName = "SinRed";
            _SineRed.iCOLAChannel = 0;
            _SineRed.fNbPulseByRevolution = 1.0f;
            _SineRed.fStartFreq = 20.0f;
            _SineRed.fEndFreq = 2000.0f;
            _SineRed.fStartTime = 0f;
            _SineRed.fEndTime = 300f;
            _SineRed.StartMode = RpmMode.RPM;
            _SineRed.EndMode = RpmMode.RPM;
            _SineRed.IntervalMode = RpmMode.RPM;
            _SineRed.fFreqStep = 5.0f;
            _SineRed.fTimeInterval = 1.0f;
            _SineRed.ConditionsMode = ConditionsMode.RUNUPDOWN;
            _SineRed.fOrderResolution = 0.2f;
            _SineRed.bActivated = false;
            _SineRed.strHarmonics = "1";
            _SineRed.fTriggerLevel = 0.001f;
            _SineRed.fFreqPoints = 1024.0f;
            _SineRed.FreqMode = FreqMode.LINEAR;
            _SineRed.WindowType = WindowType.WIN_HANNING;
            _SineRed.fWindowBandWidthLimit = 0.25f;
            _SineRed.fHysteresis = 0.1f;
            _SineRed.szDatabaseId = DBHelper.CreateNewId();
            _SineRed.szVirtualDatabaseName = "";
        }

        #endregion Private members
        #region INetSinRed Interface
        /// <summary>
        /// Определяет набор свойств секции SinRed
        /// </summary>
        /// <value>Строковый массив</value>
        public string[] Properties
        {
            get
            {
                // Builds the cache if it is not there yet, then returns the names in the
                // dictionary's key order.
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        // Return property Interface by index or by name
        public INetProperty Property(object Index)
        {
            // The lookup runs only when Index has runtime type exactly Int32 or String; other
            // types and null fall through to a null result.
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
                    // Out-of-range positions leave the result null; for example Property(-1)
                    // returns null, while Property(0) wraps the first entry ElementAt reaches in
                    // Values.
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
                    // A case-sensitive lookup that throws KeyNotFoundException for an unknown or
                    // forbidden name, whereas a bad number yields null.
                    PropertyInfo info = _Properties[key];
                    netPropInterface = new CNetProperty(info, this);
                }
            }
            return netPropInterface;
        }

        /// <summary>
        /// The early return makes this idempotent; only the first call reads GetProperties and adds
        /// each permitted property under its name.
        /// </summary>
        private void InitializeProperties()
        {
            if (_Properties != null)
                return;

            PropertyInfo[] infos = typeof(CNetSinRed).GetProperties();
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
            // Lowercases the argument and each list entry, so "windowtype" and "WindowType" both
            // match; "Hysteresis" does not. Null input throws at ToLower.
            string lower = strMember.ToLower();
            return _TranslateProperties.Exists(p => p.ToLower() == lower);
        }

        // Translate
        public string Translate(long t, Type PropType)
        {
            // Converts a numeric enum value to text for the given enum type through EnumTranslate.
            return EnumTranslate.Translate(t, PropType);
        }
        // Untranslate or get a number value of enumerated value
        public int Translate(string t, Type PropType)
        {
            // Converts text back to a number via EnumTranslate and narrows it to int.
            return (int)EnumTranslate.Translate(t, PropType);
        }

        // Copy
        public bool Copy(INetSinRed Input)
        {
            return true;
        }

        /// <summary>
        /// Null returns false immediately; otherwise every public property except the forbidden
        /// ones is left to Globals.IsEqual, so DatabaseId takes part while VirtualDatabaseName does
        /// not.
        /// </summary>
        public bool Equals(INetSinRed other)
        {
            bool isEquals = false;
            if (other == null)
                return false;

            isEquals = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return isEquals;
        }

        // Clone
        public INetSinRed Clone()
        {
            // Delegates to the base class's generic Clone for CNetSinRed and casts to the COM
            // interface.
            return (INetSinRed)Clone<CNetSinRed>();
        }

        #endregion INetSinRed Interface
        #region INetSinRed properties
        /// <summary>
        /// Each getter in this class returns its struct field, and each setter stores the value
        /// without validation, then sets Modified.
        /// </summary>
        public string Name
        {
            get { return _SineRed.strName; }
            set
            {
                _SineRed.strName = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Defaults to 0 from Init; any int is stored.
        /// </summary>
        public int COLAChannel
        {
            get { return _SineRed.iCOLAChannel; }
            set
            {
                _SineRed.iCOLAChannel = value;
                Modified = true;
            }
        }

        public float NbPulseByRevolution
        {
            get { return _SineRed.fNbPulseByRevolution; }
            set
            {
                _SineRed.fNbPulseByRevolution = value;
                Modified = true;
            }
        }

        public float StartFreq
        {
            get { return _SineRed.fStartFreq; }
            set
            {
                _SineRed.fStartFreq = value;
                Modified = true;
            }
        }

        public float EndFreq
        {
            get { return _SineRed.fEndFreq; }
            set
            {
                _SineRed.fEndFreq = value;
                Modified = true;
            }
        }

        public float StartTime
        {
            get { return _SineRed.fStartTime; }
            set
            {
                _SineRed.fStartTime = value;
                Modified = true;
            }
        }

        public float EndTime
        {
            get { return _SineRed.fEndTime; }
            set
            {
                _SineRed.fEndTime = value;
                Modified = true;
            }
        }

        public RpmMode StartMode
        {
            get { return _SineRed.StartMode; }
            set
            {
                _SineRed.StartMode = value;
                Modified = true;
            }
        }

        public RpmMode EndMode
        {
            get { return _SineRed.EndMode; }
            set
            {
                _SineRed.EndMode = value;
                Modified = true;
            }
        }

        public RpmMode IntervalMode
        {
            get { return _SineRed.IntervalMode; }
            set
            {
                _SineRed.IntervalMode = value;
                Modified = true;
            }
        }

        public float FreqStep
        {
            get { return _SineRed.fFreqStep; }
            set
            {
                _SineRed.fFreqStep = value;
                Modified = true;
            }
        }

        public float TimeInterval
        {
            get { return _SineRed.fTimeInterval; }
            set
            {
                _SineRed.fTimeInterval = value;
                Modified = true;
            }
        }
        public ConditionsMode ConditionsMode
        {
            get { return _SineRed.ConditionsMode; }
            set
            {
                _SineRed.ConditionsMode = value;
                Modified = true;
            }
        }

        public float OrderResolution
        {
            get { return _SineRed.fOrderResolution; }
            set
            {
                _SineRed.fOrderResolution = value;
                Modified = true;
            }
        }

        public bool Activated
        {
            get { return _SineRed.bActivated; }
            set
            {
                _SineRed.bActivated = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Kept as text exactly as given; Init starts it at "1".
        /// </summary>
        public string Harmonics
        {
            get { return _SineRed.strHarmonics; }
            set
            {
                _SineRed.strHarmonics = value;
                Modified = true;
            }
        }

        public float TriggerLevel
        {
            get { return _SineRed.fTriggerLevel; }
            set
            {
                _SineRed.fTriggerLevel = value;
                Modified = true;
            }
        }

        /// <summary>
        /// A float property although Init seeds it with the whole number 1024.
        /// </summary>
        public float FreqPoints
        {
            get { return _SineRed.fFreqPoints; }
            set
            {
                _SineRed.fFreqPoints = value;
                Modified = true;
            }
        }

        public FreqMode FreqMode
        {
            get { return _SineRed.FreqMode; }
            set
            {
                _SineRed.FreqMode = value;
                Modified = true;
            }
        }
        public WindowType WindowType
        {
            get { return _SineRed.WindowType; }
            set
            {
                _SineRed.WindowType = value;
                Modified = true;
            }
        }

        public float WindowBandWidthLimit
        {
            get { return _SineRed.fWindowBandWidthLimit; }
            set
            {
                _SineRed.fWindowBandWidthLimit = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Init sets 0.1; the value lives in the last field of the struct.
        /// </summary>
        public float Hysteresis
        {
            get { return _SineRed.fHysteresis; }
            set
            {
                _SineRed.fHysteresis = value;
                Modified = true;
            }
        }

        #endregion INetSinRed properties
        #region new INetSinRed Properties

        /// <summary>
        /// Replaces the id Init created with DBHelper.CreateNewId and sets the modified flag.
        /// </summary>
        public string DatabaseId
        {
            get { return _SineRed.szDatabaseId; }
            set
            {
                _SineRed.szDatabaseId = value;
                Modified = true;
            }
        }

        // database virtual file name
        public string VirtualDatabaseName
        {
            // Although public, its name is forbidden, so it is hidden from Properties and ignored
            // by Equals.
            get { return _SineRed.szVirtualDatabaseName; }
            set
            {
                _SineRed.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        #endregion new INetSinRed Properties
        #region SINERED Structure
        /// <summary>
        /// Enums and ints marshal as I4, floats as R4, bools as 4-byte Bool, strings as BStr. Field
        /// order differs from the property order: fHysteresis sits after the two database strings.
        /// Because _SineRed is a field, setters change it in place; making it a property would make
        /// those member assignments a compile error.
        /// </summary>
        private struct stSineRed
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;

            [MarshalAs(UnmanagedType.BStr)]
            public string strName;

            [MarshalAs(UnmanagedType.I4)]
            public int iCOLAChannel;

            [MarshalAs(UnmanagedType.R4)]
            public float fNbPulseByRevolution;

            [MarshalAs(UnmanagedType.R4)]
            public float fStartFreq;

            [MarshalAs(UnmanagedType.R4)]
            public float fEndFreq;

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
            public float fFreqStep;

            [MarshalAs(UnmanagedType.R4)]
            public float fTimeInterval;

            [MarshalAs(UnmanagedType.I4)]
            public ConditionsMode ConditionsMode;

            [MarshalAs(UnmanagedType.R4)]
            public float fOrderResolution;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated;

            /// <summary>
            /// Stored as a BStr string, unlike the numeric fields around it.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public string strHarmonics;

            [MarshalAs(UnmanagedType.R4)]
            public float fTriggerLevel;

            [MarshalAs(UnmanagedType.R4)]
            public float fFreqPoints;

            [MarshalAs(UnmanagedType.I4)]
            public FreqMode FreqMode;

            [MarshalAs(UnmanagedType.I4)]
            public WindowType WindowType;

            [MarshalAs(UnmanagedType.R4)]
            public float fWindowBandWidthLimit;

            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;

            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;

            /// <summary>
            /// Declared after szVirtualDatabaseName, so it is the struct's final field in
            /// declaration order.
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            public float fHysteresis;
        };

        #endregion SINERED Structure
    }

}
