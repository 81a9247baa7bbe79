/*
 * Keeps one named measurement function as a name/value string pair and exposes it to COM through
 * an auto-dual class interface. The constructor runs Init, which resets the struct, stamps the
 * storage version and clears Modified. After that, each assignment to Name or Value sets Modified
 * again. Properties and Property share one per-instance map of this class's public properties
 * minus an exclusion list, built on first use, so a position accepted by Property matches the same
 * position in the Properties array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// Managed Class CNetMeasFunction
    /// </summary>	
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("DABC70A4-F9D2-4596-97FE-14315EB3DCC9")]
    [ComVisible(true)]
    public class CNetMeasFunction : CNetBusinessObjectBase, zalteNia.INetMeasFunction
    {
        /// <summary>
        /// Init writes this into lVersionNumber, so each new or reset instance records this storage
        /// version.
        /// </summary>
        internal const int STORAGE_MEASFUNCTION_VERSION1 = 20130319;

        /// <summary>
        /// Sequential layout with explicit I4 and BSTR marshalling fixes the field order and
        /// unmanaged types, so reordering or retyping a field changes the marshalled layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct stMeasFunction
        {
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lVersionNumber; //integer
            [MarshalAs(UnmanagedType.BStr)]
            public string szName; //BSTR 
            [MarshalAs(UnmanagedType.BStr)]
            public string szValue; //BSTR 
        };

        /// <summary>
        /// Maps property name to reflection info; it stays null until InitializeProperties first
        /// runs and is reused afterwards.
        /// </summary>
        private Dictionary<string, System.Reflection.PropertyInfo> _Properties;
        private stMeasFunction _MeasFunction = new stMeasFunction();
        /// <summary>
        /// Names dropped from the map, compared case-sensitively with PropertyInfo.Name.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>
        {
            "Database","DatabaseActivity","Modified","Parent","Id","Properties","Prefix", "UniqueId"
        };

        public CNetMeasFunction()
        {
            Init();
        }

        private void Init()
        {
            Modified = false;
            // Replaces the whole struct, so any field not set below starts at its default.
            _MeasFunction = new stMeasFunction();
            _MeasFunction.lVersionNumber = STORAGE_MEASFUNCTION_VERSION1;
            _MeasFunction.szName = "";
            _MeasFunction.szValue = "";
        }

        //Interface functions

        public string[] Properties
        {
            get
            {
                InitializeProperties();
                return _Properties.Keys.ToArray<string>();
            }
        }

        /// <summary>
        /// Accepts only a boxed Int32 position or a String name. A null index, any other runtime
        /// type such as long, and an Int32 outside 0..Count-1 all return null. Each successful call
        /// wraps the PropertyInfo in a new CNetProperty bound to this instance.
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
                    if (idxType.Equals(idxIntType))
                    {
                        iIndex = Convert.ToInt32(Index);
                        if ((iIndex >= 0) && (iIndex < _Properties.Count))
                        {
                            // Positions follow the dictionary's value order, which matches the key
                            // order returned by Properties, so position i is Properties[i].
                            System.Reflection.PropertyInfo propertyInfo = _Properties.Values.ElementAt(iIndex);
                            netProperty = new CNetProperty(propertyInfo, this);
                        }
                    }
                    else if (idxType.Equals(idxStrType))
                    {
                        strKey = (string)Index;
                        // The indexer throws KeyNotFoundException for an unknown or excluded name.
                        System.Reflection.PropertyInfo propertyInfo = _Properties[strKey];
                        netProperty = new CNetProperty(propertyInfo, this);
                    }
                }
            }

            return netProperty;
        }

        private void InitializeProperties()
        {
            if (_Properties != null)
            {
                return;
            }
            System.Reflection.PropertyInfo[] propertyInfo = typeof(CNetMeasFunction).GetProperties();
            _Properties = new Dictionary<string, System.Reflection.PropertyInfo>();
            foreach (System.Reflection.PropertyInfo m in propertyInfo)
            {
                if (!_ForbiddenPublicProperties.Contains(m.Name))
                {
                    _Properties.Add(m.Name, m);
                }
            }
        }

        public string Name
        {
            get
            {
                return _MeasFunction.szName;
            }
            set
            {
                // Modified is set on every assignment, even when the value is unchanged.
                _MeasFunction.szName = value;
                Modified = true;
            }
        }

        public string Value
        {
            get
            {
                return _MeasFunction.szValue;
            }
            set
            {
                _MeasFunction.szValue = value;
                Modified = true;
            }
        }



    }
}
