/*
 * Holds throughput-recording settings for COM clients, including file name, length, period,
 * interval, activation flags and location, in a private struct with explicit marshalling types.
 * Every setter writes its struct field and sets Modified. It has the same lazily built reflection
 * map of non-excluded property names and the same Equals and Clone delegation as the processing
 * settings. IsTranslate reports only Location, and both Translate overloads return fixed values.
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
    /// The Guid differs from the processing class, so COM sees the two as separate classes.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("62CC9C6B-41C5-4d4f-AB6F-8F24A407DD6F")]
    [ComVisible(true)]
    public class CNetThroughput : CNetBusinessObjectBase, INetThroughput, INetBusinessObjectBase
    {
        #region structure
        /// <summary>
        /// Sequential default layout applies here too: bSequencingActivated is declared last,
        /// although its accessor comes before Location.
        /// </summary>
        private struct stThroughput
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;
            [MarshalAs(UnmanagedType.BStr)]
            public string strFilename;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bAutoIncrement;
            /// <summary>
            /// R8 marshals the length as an 8-byte double.
            /// </summary>
            [MarshalAs(UnmanagedType.R8)]
            public double dLength;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated;
            [MarshalAs(UnmanagedType.I4)]
            public int iPeriod;
            [MarshalAs(UnmanagedType.I4)]
            public int iInterval;
            /// <summary>
            /// The netLocation enum is marshalled as a 4-byte integer.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public netLocation Location;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bFake;
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;
            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bSequencingActivated;
        }
        #endregion structure

        #region constant
        /// <summary>
        /// Init writes this into lVersionNumber; it is a separate constant from the processing
        /// version even though the numbers are equal.
        /// </summary>
        internal const int STORAGE_THROUGHPUT_VERSION1 = 20130801;
        #endregion constant

        #region interface INetThroughput
        
        #region properties
        /// <summary>
        /// These names are hidden from Properties and Property and are passed to Globals.IsEqual by
        /// Equals.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string> { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };

        /// <summary>
        /// Builds the map on first access and returns its keys in the order that Property(int)
        /// indexes.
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
        /// Accepts a boxed Int32 position or an exact, case-sensitive name; other index types and
        /// unknown names return null.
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

            if (t.Equals(itype))
            {
                iProp = System.Convert.ToInt32(Index);

                // make sure, I don't run over the array
                if ((iProp < 0) || (iProp >= _Properties.Count)) return np;

                // Position N matches the Nth name returned by Properties.
                var el = _Properties.Values.ElementAt<PropertyInfo>(iProp);

                np = new CNetProperty(el, this); // build a property out of the propertyInfo class
            }
            else if (t.Equals(stype))
            {
                szProp = (string)Index;
                PropertyInfo el;
                if (_Properties.TryGetValue(szProp, out el))
                {
                    np = new CNetProperty(el, this);
                }
            }

            return np;
        }

        /// <summary>
        /// Reflects on CNetThroughput by typeof, so a subclass's extra properties are never listed;
        /// it runs only once per instance.
        /// </summary>
        private void InitializeProperties()
        {
            PropertyInfo[] p = null;

            // no need to init much stuff twice
            if (_Properties != null) return;

            p = typeof(CNetThroughput).GetProperties();
            if (p == null) return;

            _Properties = new Dictionary<string, PropertyInfo>();

            foreach (PropertyInfo o in p)
            {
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
        private List<string> _TranslateProperties = new List<string>() { "location" };

        /// <summary>
        /// Only "location" matches, after lowercasing the input; a null name throws when ToLower is
        /// called.
        /// </summary>
        public bool IsTranslate(string strMember)
        {
            string strMemberLowerCase;

            strMemberLowerCase = strMember.ToLower();
            return _TranslateProperties.Contains(strMemberLowerCase);
        }

        /// <summary>
        /// Returns an empty string for every value and type, so Location values get no display
        /// text.
        /// </summary>
        public string Translate(long t, System.Type PropType)
        {
            return "";
        }

        /// <summary>
        /// Every path returns -1, whether or not the text is null or empty.
        /// </summary>
        public int Translate(string t, System.Type PropType)
        {
            int iRet = -1;

            // safety first
            if ((t == null) || (t == "")) return iRet;

            return iRet;
        }
        #endregion translate

        #region methods
        /// <summary>
        /// Returns true without reading Input or changing this object.
        /// </summary>
        public bool Copy(INetThroughput Input)
        {
            return true;
        }

        /// <summary>
        /// A null argument gives false; otherwise the comparison skips the excluded names.
        /// </summary>
        public bool Equals(INetThroughput other)
        {
            bool retVal = false;

            if (other == null) return retVal;

            retVal = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return retVal;
        }

        /// <summary>
        /// Returns a copy produced by the base class's generic Clone for this concrete type.
        /// </summary>
        public INetThroughput Clone()
        {
            return Clone<CNetThroughput>();
        }
        #endregion methods

        #region accessors
        /// <summary>
        /// Like every accessor below, the setter marks the object modified even if the value is
        /// unchanged.
        /// </summary>
        public string Filename
        {
            get { return _Throughput.strFilename; }
            set { _Throughput.strFilename = value; Modified = true; }
        }

        public bool AutoIncrement
        {
            get { return _Throughput.bAutoIncrement; }
            set { _Throughput.bAutoIncrement = value; Modified = true; }
        }

        public double Length
        {
            get { return _Throughput.dLength; }
            set { _Throughput.dLength = value; Modified = true; }
        }

        public bool Activated
        {
            get { return _Throughput.bActivated; }
            set { _Throughput.bActivated = value; Modified = true; }
        }

        public int Period
        {
            get { return _Throughput.iPeriod; }
            set { _Throughput.iPeriod = value; Modified = true; }
        }

        public int Interval
        {
            get { return _Throughput.iInterval; }
            set { _Throughput.iInterval = value; Modified = true; }
        }

        public bool SequencingActivated
        {
            get { return _Throughput.bSequencingActivated; }
            set { _Throughput.bSequencingActivated = value; Modified = true; }
        }

        /// <summary>
        /// Stored as netLocation; Init starts it at UNKNOWN.
        /// </summary>
        public netLocation Location
        {
            get { return _Throughput.Location; }
            set { _Throughput.Location = value; Modified = true; }
        }

        public bool Fake
        {
            get { return _Throughput.bFake; }
            set { _Throughput.bFake = value; Modified = true; }

        }

        public string DatabaseId
        {
            get { return _Throughput.szDatabaseId; }
            set { _Throughput.szDatabaseId = value; Modified = true; }
        }

        /// <summary>
        /// Excluded from the reflection map, so it is reachable only through this accessor.
        /// </summary>
        public string VirtualDatabaseName
        {
            get { return _Throughput.szVirtualDatabaseName; }
            set { _Throughput.szVirtualDatabaseName = value; Modified = true; }
        }
        #endregion accessors
        #endregion interface INetThroughput

        #region private
        /// <summary>
        /// A field, so the accessors change the struct in place.
        /// </summary>
        private stThroughput _Throughput = new stThroughput();
        private Dictionary<string, PropertyInfo> _Properties = null;
        #endregion private
        
        #region construction
        public CNetThroughput()
        {
            Init();
        }

        /// <summary>
        /// Clears Modified, then writes defaults straight into the struct, so construction leaves
        /// the object unmodified: empty file name, zero length, period and interval, and every flag
        /// off.
        /// </summary>
        private void Init()
        {
            Modified = false;

            _Throughput.lVersionNumber = STORAGE_THROUGHPUT_VERSION1;

            _Throughput.strFilename = "";
            _Throughput.bAutoIncrement = false;
            _Throughput.dLength = 0.0;
            _Throughput.bActivated = false;
            _Throughput.iPeriod = 0;
            _Throughput.iInterval = 0;
            _Throughput.bSequencingActivated = false;
            _Throughput.Location = netLocation.UNKNOWN;
            _Throughput.bFake = false;
            // Each new instance gets its own id from DBHelper.CreateNewId.
            _Throughput.szDatabaseId = DBHelper.CreateNewId(); 
            _Throughput.szVirtualDatabaseName = "";
        }
        #endregion construction
    }
}
