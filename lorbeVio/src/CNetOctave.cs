/*
 * Holds a COM-exposed set of octave settings (processing mode, start and stop frequency,
 * integration time, input weighting, save and compute intervals, time weighting, peak hold,
 * database id and virtual database name) in a private struct stamped with a storage version
 * number. Init fills defaults directly into the struct so a new object starts with Modified false,
 * and every public setter writes one field and sets Modified to true. Properties and Property
 * reach the public properties by name or position through a reflection cache built lazily per
 * instance. IsTranslate and the two Translate overloads convert Octave and netTimeWeighting values
 * to and from display strings using two fixed dictionaries.
 */
namespace lorbeVio
{
	// CLASS:       CNetOctave
	// INTERFACES:  INetBusinessObjectBase, INetOctave, IEquatable<INetOctave>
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

	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("E2D82C2C-E600-4f63-B1FB-B3AE8E9D5159")]
	[ComVisible(true)]
	public class CNetOctave : CNetBusinessObjectBase, zalteNia.INetOctave
	{
		#region Private structure members
		/// <summary>
		/// Each field carries a MarshalAs hint for its native form: I4 for the ints and enums, R4
		/// for the floats and BSTR for the strings.
		/// </summary>
		private struct stOctave
		{
			[MarshalAs(UnmanagedType.I4)]
			public int lVersionNumber;
			[MarshalAs(UnmanagedType.I4)]
			public Octave Processing;
			[MarshalAs(UnmanagedType.R4)]
			public float fStartFrequency;
			[MarshalAs(UnmanagedType.R4)]
			public float fStopFrequency;
			[MarshalAs(UnmanagedType.R4)]
			public float fIntegrationTime;
			[MarshalAs(UnmanagedType.I4)]
			public InputWeighting Weighting;
			[MarshalAs(UnmanagedType.I4)]
			public int iSaveInterval;
			[MarshalAs(UnmanagedType.R4)]
			public float fComputeInterval;
			[MarshalAs(UnmanagedType.I4)]
			public netTimeWeighting TimeWeighting;
			[MarshalAs(UnmanagedType.I4)]
			public int iPeakHold;
			[MarshalAs(UnmanagedType.BStr)]
			public string szDatabaseId;
			[MarshalAs(UnmanagedType.BStr)]
			public string szVirtualDatabaseName;
		}
		#endregion Private structure members

		#region Constants
		/// <summary>
		/// Written into lVersionNumber by Init; no public property exposes or changes that field
		/// afterwards.
		/// </summary>
		internal const int STORAGE_OCTAVE_VERSION1 = 20130801;
		#endregion

		#region Public properties
        private List<string> _ForbiddenPublicProperties = new List<string>(new string[] { "Database",
                                                                                         "DatabaseActivity",
                                                                                         "VirtualDatabaseName",
                                                                                         "Modified",
                                                                                         "Parent",
                                                                                         "Id",
                                                                                         "Properties",
                                                                                         "Prefix",
                                                                                         "UniqueId" });
        /// <summary>
        /// Property names for which IsTranslate returns true, compared ignoring case.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>(new string[] { "Processing",
																					 "TimeWeighting" });
        /// <summary>
        /// Display strings for Octave values keyed by numeric value 0 to 5; both Translate
        /// overloads search this table when PropType is Octave.
        /// </summary>
        private Dictionary<long, string> m_OctaveStrings = new Dictionary<long, string> 
		{ 
			{ 0, "None" }, 
			{ 1, "1/1" }, 
			{ 2, "1/3" },
			{ 3, "1/6" }, 
			{ 4, "1/12" }, 
			{ 5, "1/24" }
		};
        /// <summary>
        /// Display strings for netTimeWeighting values keyed 1 to 6; there is no entry for 0, so
        /// Translate(0, typeof(netTimeWeighting)) throws KeyNotFoundException.
        /// </summary>
        private Dictionary<long, string> m_TimeWeightingStrings = new Dictionary<long, string>
		{ 
			{ 1, "Fast" }, 
			{ 2, "Slow" }, 
			{ 3, "Impulse" },
			{ 4, "Custom" },
			{ 5, "Linear Avg" },
			{ 6, "LEQ" }
		};
        #endregion

        #region Private members
        // Storage for properties
        private stOctave _Octave = new stOctave();
		private Dictionary<string, PropertyInfo> _Properties = null;
		#endregion

		#region Constructor
		public CNetOctave()
		{
			Init();
		}

		private void Init()
		{
			// Init writes the struct fields directly rather than through the setters, so the
			// object leaves construction with Modified still false.
			Modified = false;

			// Set Storage structure default values
			_Octave.lVersionNumber = STORAGE_OCTAVE_VERSION1;
			_Octave.Processing = Octave.OCTAVE_OFF;
			// The defaults are a range of 20 to 10000 with integration and compute intervals of
			// 0.1 and a save interval of 1; neither Init nor the setters check these values
			// against each other.
			_Octave.fStartFrequency = (float)20.0;
			_Octave.fStopFrequency = (float)10000.0;
			_Octave.fIntegrationTime = (float)0.1;
			_Octave.Weighting = InputWeighting.WEIGHTING_NONE;
			_Octave.iSaveInterval = 1;
			_Octave.fComputeInterval = (float)0.1;
			_Octave.TimeWeighting = netTimeWeighting.TW_CUSTOM;
			_Octave.iPeakHold = 0;
            // Each instance gets its own id from DBHelper.CreateNewId.
            _Octave.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
            _Octave.szVirtualDatabaseName = "";
        }
        #endregion

        #region INetOctave Properties
        public string[] Properties
		{
			get
			{
				InitializeProperties();

				// ToArray returns a new array on each call, so callers can change it without
				// touching the cache.
				return _Properties.Keys.ToArray();
			}
		}
        #endregion

        #region INetOctave Methods
        public zalteNia.INetProperty Property(object Index)
		{
			CNetProperty fndReturn = null;
			int i = 0;
			string s = "";
			Type intType = typeof(int);
			Type stringType = typeof(string);

			InitializeProperties();

			if (_Properties == null) return fndReturn;

			if(Index != null)
			{
				Type indexType = Index.GetType();
				// Only an exact int or string index is handled; any other boxed type returns null.
				// An int from 0 to Count-1 picks the value at that position in the dictionary's
				// enumeration.
				if (indexType.Equals(intType))
				{
					i = Convert.ToInt32(Index);

					if (i < 0 || i >= _Properties.Count) return fndReturn;

					PropertyInfo props = _Properties.Values.ElementAt(i);
					fndReturn = new CNetProperty(props,this);
				}
				else if (indexType.Equals(stringType))
				{
					s = (string)Index;
					// An unknown name throws KeyNotFoundException from the dictionary indexer,
					// whereas the int branch returns null for a bad position.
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

			// GetProperties lists the public properties of CNetOctave, inherited ones included;
			// names in the forbidden list are skipped, which keeps VirtualDatabaseName and
			// Properties out of the cache.
			arrProps = typeof(CNetOctave).GetProperties();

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

        /// <summary>Determines whether the specified property shares the same enum as one of the values
        /// in our TranslateStrings dictionary.</summary>
        /// <returns>TRUE iff the type and value of the ENUM member corresponding to the property are keys
        /// in the TranslateStrings dictionary.</returns>
        /// <param name="strMember">A specific property in this class.</param>
        public bool IsTranslate(string strMember)
        {
			// Matching ignores case, so "processing" and "TIMEWEIGHTING" return true while
			// "Weighting" returns false.
			return _TranslateProperties.Contains(strMember, StringComparer.OrdinalIgnoreCase);
        }
		#endregion

		#region Translate Method
		public string Translate(long t, System.Type PropType)
		{
			string Translated = "";

			// PropType is compared by exact type identity, so any other type, such as int or long,
			// yields the empty string.
			if (PropType == typeof(ELSAVIO.Common.Enums.Octave))
			{
				// Example: Translate(2, typeof(Octave)) returns "1/3"; a value outside 0 to 5
				// throws KeyNotFoundException.
				Translated = m_OctaveStrings[t];
			}
			else if (PropType == typeof(ELSAVIO.Common.Enums.netTimeWeighting))
			{
				Translated = m_TimeWeightingStrings[t];
			}

			return Translated;
		}

		public int Translate(string t, System.Type PropType)
		{
			int Translated = -1;
			// Null or empty text returns -1 without any lookup.
			if (string.IsNullOrEmpty(t)) {return Translated;}

			if (PropType == typeof(ELSAVIO.Common.Enums.Octave))
			{
				foreach (KeyValuePair<long, string> pair in m_OctaveStrings)
				{
					// Matching is exact and case-sensitive: "Slow" gives 2 for netTimeWeighting,
					// but "slow" or an unknown string leaves -1, as does any other PropType.
					if (t.Equals(pair.Value))
					{
						// Keys are long; the cast to int keeps these small table values unchanged.
						Translated = (int)pair.Key;
						break;
					}
				}
			}
			else if (PropType == typeof(ELSAVIO.Common.Enums.netTimeWeighting))
			{
				foreach (KeyValuePair<long, string> pair in m_TimeWeightingStrings)
				{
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
        #region INetOctave Copy()
        public bool Copy(zalteNia.INetOctave Input)
        {
            return true;
        }
        #endregion
        /// <summary>
        /// Determine if two NetOctave objects are identical
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean Equals(zalteNia.INetOctave other)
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

        public new zalteNia.INetOctave Clone()
        {
            // The new modifier hides the base Clone so callers get an INetOctave; the copy itself
            // is made by the base class's generic Clone<CNetOctave>.
            return base.Clone<CNetOctave>();
        }
        #region INetOctave Public Properties
        public Octave Processing
		{
			get
			{
				return _Octave.Processing;
			}
			set
			{
				_Octave.Processing = value;
				// Each setter marks the object modified even when the value is unchanged.
				Modified = true;
			}
		}

		public float StartFrequency
		{
			get
			{
				return _Octave.fStartFrequency;
			}
			set
			{
				_Octave.fStartFrequency = value;
				Modified = true;
			}
		}
		public float StopFrequency
		{
			get
			{
				return _Octave.fStopFrequency;
			}
			set
			{
				_Octave.fStopFrequency = value;
				Modified = true;
			}
		}
		public float IntegrationTime
		{
			get
			{
				return _Octave.fIntegrationTime;
			}
			set
			{
				_Octave.fIntegrationTime = value;
				Modified = true;
			}
		}
		public InputWeighting Weighting
		{
			get
			{
				return _Octave.Weighting;
			}
			set
			{
				_Octave.Weighting = value;
				Modified = true;
			}
		}
		public int SaveInterval
		{
			get
			{
				return _Octave.iSaveInterval;
			}
			set
			{
				_Octave.iSaveInterval = value;
				Modified = true;
			}
		}
		public float ComputeInterval
		{
			get
			{
				return _Octave.fComputeInterval;
			}
			set
			{
				_Octave.fComputeInterval = value;
				Modified = true;
			}
		}
		public netTimeWeighting TimeWeighting
		{
			get
			{
				return _Octave.TimeWeighting;
			}
			set
			{
				_Octave.TimeWeighting = value;
				Modified = true;
			}
		}
		public int PeakHold
		{
			get
			{
				return _Octave.iPeakHold;
			}
			set
			{
				_Octave.iPeakHold = value;
				Modified = true;
			}
		}
		public string DatabaseId
		{
			get
			{
				return _Octave.szDatabaseId;
			}
			set
			{
				_Octave.szDatabaseId = value;
				Modified = true;
			}
		}
		public string VirtualDatabaseName
		{
			get
			{
				return _Octave.szVirtualDatabaseName;
			}
			set
			{
				_Octave.szVirtualDatabaseName = value;
				Modified = true;
			}
		}
		#endregion
	}
}
