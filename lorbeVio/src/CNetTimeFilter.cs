/*
 * Holds a COM-exposed time-filter record (filter type, start and stop frequency, order, ripple,
 * database id and virtual database name) in a private struct stamped with a storage version
 * number. Init writes defaults straight into the struct so construction leaves Modified false.
 * Each public setter stores its field and sets Modified to true, and only the Ripple setter alters
 * its input first, through ValidateRippleValue. Properties and Property reach public properties
 * through a per-instance reflection cache built on first use. IsTranslate and the Translate
 * overloads map TimeFilter values to and from display names using a fixed table keyed 1 to 19.
 */
namespace lorbeVio
{
	// CLASS:       CNetTimeFilter
	// INTERFACES:  INetBusinessObjectBase, INetTimeFilter, IEquatable<INetTimeFilter>
	//  PARENT:     CNetBusinessObjectBase
	//  CHILDREN:   None
	//  COLLECTION: None
    // *****************************************************

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;

	using ELSAVIO.Common.Enums;

	/// <summary>
	/// AutoDual with a fixed Guid gives COM clients a stable class identifier and a dual interface
	/// built from the public members.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("3582FFB8-C46B-4096-A049-488F9D55BCE4")]
	[ComVisible(true)]
	public class CNetTimeFilter : CNetBusinessObjectBase, zalteNia.INetTimeFilter
	{
		#region Constants
		internal const int STORAGE_TIMEFILTER_VERSION1 = 20130802;
		#endregion

		#region Private members
        private List<string> _ForbiddenPublicProperties = new List<string>(
                                                                    new string[] { "Database",
                                                                                   "DatabaseActivity",
                                                                                   "VirtualDatabaseName",
                                                                                   "Modified",
                                                                                   "Parent",
                                                                                   "Id",
                                                                                   "Properties",
                                                                                   "Prefix",
                                                                                   "UniqueId" });
		/// <summary>
		/// IsTranslate returns true only for this name, compared ignoring case.
		/// </summary>
		private List<string> _TranslateProperties = new List<string>(new string[] {"Type"});
		/// <summary>
		/// Display names keyed by TimeFilter numeric value 1 to 19; there is no entry for 0, so
		/// Translate(0, typeof(TimeFilter)) throws KeyNotFoundException.
		/// </summary>
		private Dictionary<long, string> m_TimeFilterStrings = new Dictionary<long, string>
        {
            { 1, "None" }, 
            { 2, "Butterworth BandPass Filter" }, 
            { 3, "Butterworth LowPass Filter" }, 
            { 4, "Butterworth HighPass Filter" }, 
            { 5, "Butterworth Remove DC Filter" }, 
            { 6, "Butterworth BandStop Filter" }, 
            { 7, "Bessel BandPass Filter" }, 
            { 8, "Bessel LowPass Filter" }, 
            { 9, "Bessel HighPass Filter" }, 
            { 10, "Bessel BandStop Filter" }, 
            { 11, "Chebyshev I BandPass Filter" }, 
            { 12, "Chebyshev I LowPass Filter" }, 
            { 13, "Chebyshev I HighPass Filter" }, 
            { 14, "Chebyshev I BandStop Filter" }, 
            { 15, "Chebyshev II BandPass Filter" }, 
            { 16, "Chebyshev II LowPass Filter" }, 
            { 17, "Chebyshev II HighPass Filter" }, 
            { 18, "Chebyshev II BandStop Filter" }, 
            { 19, "Notch Filter" }
        };
        #endregion
		#region Private structure members
		/// <summary>
		/// Fields carry MarshalAs hints for their native form: I4 for the version and enum, R4 for
		/// the floats and BSTR for the strings.
		/// </summary>
		private struct stTimeFilter
		{
			[MarshalAs(UnmanagedType.I4)]
			public int lVersionNumber;
			[MarshalAs(UnmanagedType.I4)]
			public TimeFilter Type;
			[MarshalAs(UnmanagedType.R4)]
			public float fStartFrequency;
			[MarshalAs(UnmanagedType.R4)]
			public float fStopFrequency;
			[MarshalAs(UnmanagedType.BStr)]
			public string szDatabaseId;
			[MarshalAs(UnmanagedType.BStr)]
			public string szVirtualDatabaseName;
			[MarshalAs(UnmanagedType.I4)]
			public long lOrder;
			[MarshalAs(UnmanagedType.R4)]
			public float fRipple;
		}
		#endregion Private structure members
		// Storage for properties
		private stTimeFilter _TimeFilter = new stTimeFilter();
		private Dictionary<string, PropertyInfo> _Properties = null;

		#region Constructor
		public CNetTimeFilter()
		{
			Init();
		}

		private void Init()
		{
			// Init sets fields directly, bypassing the setters, so Modified stays false and the
			// default ripple of 3.0 is stored without passing through ValidateRippleValue.
			Modified = false;

			// Set Storage structure default values

			_TimeFilter.lVersionNumber = STORAGE_TIMEFILTER_VERSION1;
			_TimeFilter.Type = TimeFilter.NONE;
			_TimeFilter.fStartFrequency = (float)0.0;
			_TimeFilter.fStopFrequency = (float)0.0;
			_TimeFilter.fRipple = (float)3.0;
			// The filter order starts at 6 and both frequencies at zero; the Order setter applies
			// no check to later values.
			_TimeFilter.lOrder = 6;
            // Each instance gets its own id from DBHelper.CreateNewId.
            _TimeFilter.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
            _TimeFilter.szVirtualDatabaseName = "";
        }
        #endregion

        #region INetTimeFilter Properties
        public string[] Properties
		{
			get
			{
				InitializeProperties();
				// Returns a new array on each call, so changing it does not touch the cache.
				return _Properties.Keys.ToArray();
			}
		}

		#endregion

        #region INetTimeFilter Methods
        public zalteNia.INetProperty Property(object Index)
		{
			CNetProperty fndReturn = null;
			int i = 0;
			string s = "";

			Type intType = typeof(int);
			Type stringType = typeof(string);

			InitializeProperties();

			if (_Properties == null) {return fndReturn;}
			if(Index != null)
			{
				Type indexType = Index.GetType();
				// Only an exact int or string index is handled; any other boxed type, such as a
				// long, returns null.
				if (indexType.Equals(intType))
				{
					i = Convert.ToInt32(Index);

					// Positions outside 0 to Count-1 return null; otherwise the value at that
					// position in the dictionary's enumeration is wrapped.
					if (i < 0 || i >= _Properties.Count){return fndReturn;}
                    PropertyInfo props = _Properties.Values.ElementAt(i);
					fndReturn = new CNetProperty(props,this);
				}
				else if (indexType.Equals(stringType))
				{
					s = (string)Index;
					// An unknown name throws KeyNotFoundException from the dictionary indexer
					// instead of returning null.
					PropertyInfo props = (PropertyInfo)_Properties[s];
					fndReturn = new CNetProperty(props,this);
				}
			}
			return fndReturn;
		}
		private void InitializeProperties()
		{
			PropertyInfo[] arrProps = null;

			if (_Properties != null) return;

			// GetProperties includes inherited public properties; names in the forbidden list,
			// among them VirtualDatabaseName and Properties, are left out, while Type,
			// StartFrequency, StopFrequency, Order, Ripple and DatabaseId are kept.
			arrProps = typeof(CNetTimeFilter).GetProperties();

			if (arrProps == null) return;

			_Properties = new Dictionary<string, PropertyInfo>();

			foreach (PropertyInfo p in arrProps)
			{
				if (!this._ForbiddenPublicProperties.Contains(p.Name))
				{
					_Properties.Add(p.Name, p);
				}
			}
		}
        /// <summary>
		/// Determines whether the specified property shares the same enum as one of the values
		/// in our TranslateStrings dictionary.
		/// </summary>
		/// <param name="strMember"></param>
		/// <returns>True if the type and value of the ENUM member corresponding to the property
		/// are keys in the TranslateStrings dictionary.
		/// Returns False otherwise.
		/// </returns>
        public bool IsTranslate(string strMember)
        {
			// Case-insensitive: "type" and "TYPE" both return true, and any other name returns
			// false.
			return _TranslateProperties.Contains(strMember, StringComparer.OrdinalIgnoreCase);
        }

        #endregion
        #region Translate methods
        public string Translate(long t, System.Type PropType)
		{
			string Translated = "";

			// PropType is compared by exact type identity, so an int or long PropType yields the
			// empty string.
			if (PropType == typeof(ELSAVIO.Common.Enums.TimeFilter))
			{
				// Example: Translate(19, typeof(TimeFilter)) returns "Notch Filter"; keys outside
				// 1 to 19 throw KeyNotFoundException.
				Translated = m_TimeFilterStrings[t];
			}

			return Translated;
		}

		public int Translate(string t, System.Type PropType)
		{
			int Translated = -1;
			if (string.IsNullOrEmpty(t)) { return Translated; }

			if (PropType == typeof(ELSAVIO.Common.Enums.TimeFilter))
			{
				foreach (KeyValuePair<long, string> pair in m_TimeFilterStrings)
				{
					// Matching is exact and case-sensitive: "Notch Filter" gives 19 but "notch
					// filter" leaves -1, as does any other PropType.
					if (t.Equals(pair.Value))
					{
						Translated = (int)pair.Key;
						break;
					}
				}
			}

			return Translated;
		}

		#endregion
        #region INetTimeFilter Copy()
        public bool Copy(zalteNia.INetTimeFilter Input)
        {
            return true;
        }
        #endregion
        #region INetTimeFilter Public Properties
        public TimeFilter Type
		{
			get
			{
				return _TimeFilter.Type;
			}
			set
			{
				_TimeFilter.Type = value;
				Modified = true;
			}
		}

		public float StartFrequency
		{
			get
			{
				return _TimeFilter.fStartFrequency;
			}
			set
			{
				_TimeFilter.fStartFrequency = value;
				Modified = true;
			}
		}
		public float StopFrequency
		{
			get
			{
				return _TimeFilter.fStopFrequency;
			}
			set
			{
				_TimeFilter.fStopFrequency = value;
				Modified = true;
			}
		}
		public long Order
		{
			get
			{
				return _TimeFilter.lOrder;
			}
			set
			{
				_TimeFilter.lOrder = value;
				Modified = true;
			}
		}
		public float Ripple
		{
			get
			{
				return _TimeFilter.fRipple;
			}
			set
			{
				// The value passes through ValidateRippleValue first, so anything at or below
				// 0.0001 is stored as 3.0.
				_TimeFilter.fRipple = ValidateRippleValue(value);
				Modified = true;
			}
		}
		/// <summary>
		/// Replaces any ripple at or below 0.0001 with the default 3.0 and returns other values
		/// unchanged; for example 0 and -2 both become 3.0, while 0.5 stays 0.5.
		/// </summary>
		public static float ValidateRippleValue(float actualRippleValue)
		{
			float rpl = actualRippleValue;
			if (rpl <= (float)0.0001)
			{
				rpl = (float)3.0;
			}
			return rpl;
		}
		/// <summary>
		/// Determine if two NetTimeFilter objects are identical
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public Boolean Equals(zalteNia.INetTimeFilter other)
		{
			// A null other gives false; otherwise the result is whatever Globals.IsEqual returns
			// for the two objects and the forbidden property names.
			Boolean isEqual = false;

			//Check for null
			if (other == null)
			{
				return isEqual;
			}

			//Check for equality
			isEqual = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

			return isEqual;
		}
		public string DatabaseId
		{
			get
			{
				return _TimeFilter.szDatabaseId;
			}
			set
			{
				_TimeFilter.szDatabaseId = value;
				Modified = true;
			}
		}
		public string VirtualDatabaseName
		{
			get
			{
				return _TimeFilter.szVirtualDatabaseName;
			}
			set
			{
				_TimeFilter.szVirtualDatabaseName = value;
				Modified = true;
			}
		}



		#endregion
		public new zalteNia.INetTimeFilter Clone()
        {
            // The new modifier hides the base Clone so callers get an INetTimeFilter made by the
            // base class's generic Clone<CNetTimeFilter>.
            return base.Clone<CNetTimeFilter>();
        }
    }
}
