/*
 * Holds one set of acquisition settings (sample and center frequency, trigger, arm mode, block
 * sizes, data format and database link) as a COM-visible business object. Every setting shown here
 * lives in the private struct _Acquisition. Init fills that struct with defaults at construction,
 * and each property setter writes one struct field and then sets Modified to true. Properties and
 * Property expose the public properties through reflection, using a name-to-PropertyInfo table
 * that is built on first use and leaves out the names in _ForbiddenPublicProperties; Equals passes
 * that same list to Globals.IsEqual. Enum-valued properties named in _TranslateProperties are
 * converted to and from text by EnumTranslate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using zalteNia;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common;

namespace lorbeVio
{
    /// <summary>
    /// Guid fixes the COM class identifier, and AutoDual makes COM generate a dual interface that
    /// exposes every public member of the class, inherited ones included.
    /// </summary>
    [Guid("D5395ED1-D57E-4cbb-AEDF-3F0A31D1F646")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetAcquisition : CNetBusinessObjectBase, INetAcquisition
    {
        /// <summary>
        /// Keeps every setting in one struct, and each field carries a fixed unmanaged type: I4 for
        /// integers and enums, R4 for floats, Bool for the 4-byte Win32 BOOL and BStr for strings.
        /// Field order and these attributes define the layout whenever the struct is marshaled, so
        /// reordering fields or changing their types changes that layout.
        /// </summary>
        private struct stAcquisition
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lVersionNumber;         // Version number of the structure
            [MarshalAs(UnmanagedType.R4)]
            public Single fSampleFrequency;      // Sampling frequency in Hz,including delta F of windowfunction
            [MarshalAs(UnmanagedType.R4)]
            public Single fCenterFrequency;      // Center frequency
            [MarshalAs(UnmanagedType.I4)]
            public TriggerMode TriggerMode;      // Trigger mode
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lTriggerChannel;        // Channel used as trigger source
            [MarshalAs(UnmanagedType.R4)]
            public Single fTriggerLevel;         // Trigger level
            [MarshalAs(UnmanagedType.R4)]
            public Single fTriggerDelay;         // Trigger delay
            [MarshalAs(UnmanagedType.R4)]
            public Single fAutoRangePercent;     // Autorange percentage
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lBlocksize;             // Blocksize n acquisition
            [MarshalAs(UnmanagedType.I4)]
            public ArmMode ArmMode;              // Arm mode
            [MarshalAs(UnmanagedType.Bool)]
            public bool bGapFree;                // Gapfree data
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lComputationBlocksize;  // Blocksize for convert and computation
            [MarshalAs(UnmanagedType.Bool)]
            public bool bDigitalAC;              // Digital AC
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lAcquisitionBlocksize;  // Blocksize acquisition
            [MarshalAs(UnmanagedType.I4)]
            public DataFormat DataFormat;        //signedint32, scaled int32,floating point
            [MarshalAs(UnmanagedType.BStr)]
            public String szDatabaseId;          // Database identifier required to link signals with calibrations in the database
            [MarshalAs(UnmanagedType.BStr)]
            public String szVirtualDatabaseName; // With the database identifier this is used to aquire calibration information from storage. Not used in Hardware.
        }

        /// <summary>
        /// Init stamps this value into lVersionNumber. It is internal, so other classes in this
        /// assembly can read it.
        /// </summary>
        internal const int STORAGE_ACQUISITION_VERSION1 = 20130530;

        /// <summary>
        /// Holds lower-case property names. IsTranslate lowercases its argument before the lookup,
        /// so "DataFormat", "TriggerMode" and "ArmMode" match in any casing.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>() { "dataformat", "triggermode", "armmode" };

        /// <summary>
        /// InitializeProperties leaves these names out of the reflection table, and Equals passes
        /// them to Globals.IsEqual. VirtualDatabaseName is not in this list, so it is reported by
        /// Properties and is not among the names handed to the comparison.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };

        /// <summary>
        /// This is a value-type field, so the properties read and write its members in place; a
        /// property that returned the struct would hand back a copy instead.
        /// </summary>
        private stAcquisition _Acquisition = new stAcquisition();

        /// <summary>
        /// Stays null until the first call to Properties or Property, then remains cached for the
        /// life of the instance.
        /// </summary>
        private Dictionary<String, PropertyInfo> _Properties = null;

        public CNetAcquisition()
        {
            Init();
        }

        /// <summary>
        /// Fields are assigned directly on the struct rather than through the public setters, which
        /// would each set Modified back to true.
        /// </summary>
        private void Init()
        {
            // Cleared first so that a freshly built object reports Modified as false once the
            // defaults below are in place.
            Modified = false;
            _Acquisition.lVersionNumber = STORAGE_ACQUISITION_VERSION1;
            _Acquisition.fSampleFrequency = 51200;
            _Acquisition.fCenterFrequency = 0;
            _Acquisition.TriggerMode = TriggerMode.FREE_RUN;
            _Acquisition.lTriggerChannel = 1;
            _Acquisition.fTriggerLevel = 0.5f;
            _Acquisition.fTriggerDelay = 3;
            _Acquisition.fAutoRangePercent = 25;
            _Acquisition.lBlocksize = 1024;
            _Acquisition.ArmMode = ArmMode.MANUAL_ARM;
            _Acquisition.bGapFree = false;
            _Acquisition.lComputationBlocksize = 8192;
            _Acquisition.bDigitalAC = false;
            _Acquisition.lAcquisitionBlocksize= 1024;
            _Acquisition.DataFormat = DataFormat.DATA_SIZE_FLOAT32;
            // Each construction calls DBHelper.CreateNewId for the identifier. DatabaseId is not
            // in the excluded list, so it is among the properties that reflection exposes.
            _Acquisition.szDatabaseId = DBHelper.CreateNewId();
            _Acquisition.szVirtualDatabaseName = "";
        }

        #region INetAcquisition Members (Overloaded functions)

        public string[] Properties
        {
            get
            {
                // Builds the table on first use. ToArray returns a new array of the keys, so
                // changing the returned array does not affect the table.
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// Accepts either a position or a name. An Int32 index is range-checked and yields null
        /// when out of range; with 15 entries, both 15 and -1 return null. A string is looked up by
        /// exact, case-sensitive name. A boxed value of any other type, such as a short or a long,
        /// matches neither branch and returns null. Every call that succeeds builds a new
        /// CNetProperty that wraps the PropertyInfo together with this object.
        /// </summary>
        public INetProperty Property(object Index)
        {
            CNetProperty result = null;
            int IndexValue = 0;
            string IndexString = "";
            Type intType = typeof(System.Int32);
            Type stringType = typeof(System.String);

            InitializeProperties();
            // InitializeProperties leaves the table null only if reflection returned null, and
            // this line guards that path.
            if (_Properties == null) return result;

            if (Index == null) return result;

            Type IndexType = Index.GetType();
            // The boxed type must be exactly Int32. A boxed Int64 holding 0, for example, is not
            // treated as an index here.
            if (IndexType.Equals(intType))
            {
                IndexValue = Convert.ToInt32(Index);
                if ((IndexValue < 0) || (IndexValue >= _Properties.Count)) return result;
                // ElementAt walks the dictionary values in their enumeration order. Keys and
                // Values of the same dictionary enumerate in matching order, so index i
                // corresponds to entry i of the Properties array.
                PropertyInfo p = _Properties.Values.ElementAt(IndexValue);
                result = new CNetProperty(p, this);
            }
            else if (IndexType.Equals(stringType))
            {
                IndexString = (string)Index;
                // Uses the dictionary indexer, so a name that is missing from the table, including
                // any excluded name such as "Id", throws KeyNotFoundException rather than
                // returning null.
                PropertyInfo p = _Properties[IndexString];
                result = new CNetProperty(p, this);
            }

            return result;
        }

        /// <summary>
        /// Fills _Properties from every public property that reflection reports on CNetAcquisition,
        /// including inherited ones. It reflects on this named type rather than on GetType(), so
        /// properties added by a derived class would not be listed.
        /// </summary>
        private void InitializeProperties()
        {
            PropertyInfo[] filteredProperties = null;

            // Returning early keeps the table unchanged after the first build, and Property relies
            // on that for stable integer positions.
            if (_Properties != null) return;

            filteredProperties = typeof(CNetAcquisition).GetProperties();

            if (filteredProperties == null) return;

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo p in filteredProperties)
            {
                // Matches names exactly and case-sensitively against the exclusion list.
                // Dictionary.Add throws if two reflected properties share a name.
                if (!_ForbiddenPublicProperties.Contains(p.Name))
                {
                    _Properties.Add(p.Name, p);
                }
            }
        }

        #endregion

        #region INetTranslatable Members

        /// <summary>
        /// Lowercases the argument before the lookup. For example, "TriggerMode" becomes
        /// "triggermode" and returns true, while "Blocksize" returns false.
        /// </summary>
        public bool IsTranslate(string strMember)
        {
            string strPropertyName = strMember.ToLower();
            return _TranslateProperties.Contains(strPropertyName);
        }

        /// <summary>
        /// Hands the numeric-to-text conversion to EnumTranslate, passing the property's type so it
        /// can choose the enum.
        /// </summary>
        public string Translate(long t, Type PropType)
        {
            return EnumTranslate.Translate(t, PropType);
        }

        /// <summary>
        /// Performs the reverse conversion and casts EnumTranslate's result to int before returning
        /// it.
        /// </summary>
        public int Translate(string t, Type PropType)
        {
            return (int)EnumTranslate.Translate(t, PropType);
        }

        #endregion


        #region INetAcquisition Members (Overloaded functions)

        public bool Copy(INetAcquisition Input) { return true; }

        #endregion

        #region Frequency

        /// <summary>
        /// Every setter in this class writes its struct field and sets Modified to true
        /// unconditionally. Setting 51200 on a default object still marks it as modified, because
        /// no comparison with the old value is made.
        /// </summary>
        public float SampleFrequency
        {
            get
            {
                return _Acquisition.fSampleFrequency;
            }
            set
            {
                _Acquisition.fSampleFrequency = value;
                Modified = true;
            }
        }

        // For analog bandpass signals, center frequency == 0
        // For digital bandpass signals center frequency >0
        public float CenterFrequency
        {
            get
            {
                return _Acquisition.fCenterFrequency;
            }
            set
            {
                _Acquisition.fCenterFrequency = value;
                Modified = true;
            }
        }
        #endregion

        #region Trigger

        /// <summary>
        /// Listed in _TranslateProperties as "triggermode", so IsTranslate reports this property
        /// for text conversion; the default set in Init is FREE_RUN.
        /// </summary>
        public TriggerMode TriggerMode
        {
            get
            {
                return _Acquisition.TriggerMode;
            }
            set
            {
                _Acquisition.TriggerMode = value;
                Modified = true;
            }
        }

        public int TriggerChannel
        {
            get
            {
                return _Acquisition.lTriggerChannel;
            }
            set
            {
                _Acquisition.lTriggerChannel = value;
                Modified = true;
            }
        }

        public float TriggerLevel
        {
            get
            {
                return _Acquisition.fTriggerLevel;
            }
            set
            {
                _Acquisition.fTriggerLevel = value;
                Modified = true;
            }
        }

        public float TriggerDelay
        {
            get
            {
                return _Acquisition.fTriggerDelay;
            }
            set
            {
                _Acquisition.fTriggerDelay = value;
                Modified = true;
            }
        }
        #endregion

        public float AutoRangePercent
        {
            get
            {
                return _Acquisition.fAutoRangePercent;
            }
            set
            {
                _Acquisition.fAutoRangePercent = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Blocksize, ComputationBlocksize and AcquisitionBlocksize are three separate fields with
        /// defaults of 1024, 8192 and 1024. The setters make no check of one against another.
        /// </summary>
        public int Blocksize
        {
            get
            {
                return _Acquisition.lBlocksize;
            }
            set
            {
                _Acquisition.lBlocksize = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Translatable through _TranslateProperties; Init's default is MANUAL_ARM.
        /// </summary>
        public ArmMode ArmMode
        {
            get
            {
                return _Acquisition.ArmMode;
            }
            set
            {
                _Acquisition.ArmMode = value;
                Modified = true;
            }
        }

        public bool GapFree
        {
            get
            {
                return _Acquisition.bGapFree;
            }
            set
            {
                _Acquisition.bGapFree = value;
                Modified = true;
            }
        }

        public int ComputationBlocksize
        {
            get
            {
                return _Acquisition.lComputationBlocksize;
            }
            set
            {
                _Acquisition.lComputationBlocksize = value;
                Modified = true;
            }
        }

        public bool DigitalAC
        {
            get
            {
                return _Acquisition.bDigitalAC;
            }
            set
            {
                _Acquisition.bDigitalAC = value;
                Modified = true;
            }
        }

        public int AcquisitionBlocksize
        {
            get
            {
                return _Acquisition.lAcquisitionBlocksize;
            }
            set
            {
                _Acquisition.lAcquisitionBlocksize = value;
                Modified = true;
            }
        }

        /// <summary>
        /// The third translatable property; Init sets DATA_SIZE_FLOAT32.
        /// </summary>
        public DataFormat DataFormat
        {
            get
            {
                return _Acquisition.DataFormat;
            }
            set
            {
                _Acquisition.DataFormat = value;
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
                return _Acquisition.szDatabaseId;
            }
            set
            {
                _Acquisition.szDatabaseId = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Starts as an empty string from Init. Because it is absent from this class's exclusion
        /// list, reflection exposes it.
        /// </summary>
        public String VirtualDatabaseName
        {
            get
            {
                return _Acquisition.szVirtualDatabaseName;
            }
            set
            {
                _Acquisition.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        #region INetBusinessObjectBase Members

        public bool Equals(INetAcquisition other)
        {
            bool bResult = false;

            // A null argument returns false without calling Globals.IsEqual.
            if (other == null)
                return bResult;

            // Delegates the comparison, passing the exclusion list as a new array on each call.
            bResult = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return bResult;
        }


        /// <summary>
        /// Calls the base class's generic Clone with CNetAcquisition as the type argument and
        /// returns the result through the interface type.
        /// </summary>
        public INetAcquisition Clone()
        {
            return base.Clone<CNetAcquisition>();
        }

        #endregion

    }
}
