/*
 * Holds a COM-exposed resampling record (active flag, sample frequency, block size, database id
 * and virtual database name) in a private struct stamped with a storage version number. Init
 * writes defaults straight into the struct so construction leaves Modified false, and each public
 * setter stores one field and then sets Modified to true. Properties and Property reach the public
 * properties by name or position through a reflection cache built once per instance on first use.
 * Equals and Clone pass the work to Globals.IsEqual and the base class's generic Clone.
 */
namespace lorbeVio
{
	// CLASS:       CNetResampling
	// INTERFACES:  INetBusinessObjectBase, INetResampling, IEquatable<INetResampling>
	//  PARENT:     CNetBusinessObjectBase
	//  CHILDREN:   None
	//  COLLECTION: None
	// *****************************************************
	
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;

	using zalteNia;
	using ELSAVIO.Common.Enums;


	/// <summary>
	/// AutoDual with a fixed Guid gives COM clients a stable class identifier and a dual interface
	/// built from the public members.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("814AE501-CACA-4574-B8DA-FD8FA4D7EDF9")]
	[ComVisible(true)]
	public class CNetResampling : CNetBusinessObjectBase, zalteNia.INetResampling
	{
		#region Constants
		internal const int STORAGE_RESAMPLING_VERSION1 = 20130806;
		#endregion
		#region Private members
		private List<string> _ForbiddenPublicProperties = new List<string>(
			new string[] {
							 "Database",
							 "DatabaseActivity",
							 "VirtualDatabaseName",
							 "Modified",
							 "Parent",
							 "Id",
							 "Properties",
							 "Prefix",
							 "UniqueId"});
		private List<string> _TranslateProperties = new List<string>();
		#endregion Private members
		#region Private structure members
		/// <summary>
		/// Fields carry MarshalAs hints for their native form: I4 for the version and block size, a
		/// four-byte BOOL for the flag, R4 for the frequency and BSTR for the strings.
		/// </summary>
		private struct stResampling
		{
			[MarshalAs(UnmanagedType.I4)]
			public int lVersionNumber;
			[MarshalAs(UnmanagedType.Bool)]
			public bool bActive;
			[MarshalAs(UnmanagedType.R4)]
			public float fSampleFrequency;
			[MarshalAs(UnmanagedType.I4)]
			public int iBlocksize;
			[MarshalAs(UnmanagedType.BStr)]
			public string szDatabaseId;
			[MarshalAs(UnmanagedType.BStr)]
			public string szVirtualDatabaseName;
		}
		#endregion Private structure members
		// Storage for properties
		private stResampling _Resampling = new stResampling();
		private Dictionary<string, PropertyInfo> _Properties = null;
		#region Constructor
		public CNetResampling()
		{
			Init();
		}

		private void Init()
		{
			// Defaults go into the struct directly, not through the setters, so the object leaves
			// construction with Modified false; sample frequency and block size both start at
			// zero.
			Modified = false;

			// Set Storage structure default values

			_Resampling.lVersionNumber = STORAGE_RESAMPLING_VERSION1;
			_Resampling.bActive = false;
			_Resampling.fSampleFrequency = (float)0.0;
			_Resampling.iBlocksize = 0;
			// Each instance gets its own id from DBHelper.CreateNewId.
			_Resampling.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
			_Resampling.szVirtualDatabaseName = "";
		}
        #endregion

        #region INetResampling Properties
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

        #region INetResampling Methods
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
				// Only an exact int or string index is handled; any other type, such as a long,
				// returns null.
				if (indexType.Equals(intType))
				{
					i = Convert.ToInt32(Index);

					// Positions outside 0 to Count-1 return null; with five cached names, index 5
					// gives null.
					if (i < 0 || i >= _Properties.Count) { return fndReturn; }

					PropertyInfo props = _Properties.Values.ElementAt(i);
					fndReturn = new CNetProperty(props,this);
				}
				else if (indexType.Equals(stringType))
				{
					s = (string)Index;
					// An unknown name throws KeyNotFoundException from the dictionary indexer
					// rather than returning null, and the match is case-sensitive.
					PropertyInfo props = (PropertyInfo)_Properties[s];
					fndReturn = new CNetProperty(props,this);
				}
			}

			return fndReturn;
		}

		private void InitializeProperties()
		{
			PropertyInfo[] arrProps = null;

			// The cache is built once per instance; later calls return straight away.
			if (_Properties != null) return;

			arrProps = typeof(CNetResampling).GetProperties();

			if (arrProps == null) return;

			_Properties = new Dictionary<string, PropertyInfo>();

			foreach (PropertyInfo p in arrProps)
			{
				// The filter keeps Active, SampleFrequency, Blocksize and DatabaseId, plus
				// inherited public properties not named in the forbidden list, and drops
				// VirtualDatabaseName and Properties.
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
			return false;
		}
		#endregion

		#region Translate Methods
		public string Translate(long t, System.Type PropType)
		{
			string Translated = "";

			return Translated;
		}

		public int Translate(string t, System.Type PropType)
		{
			int Translated = -1;
			if (string.IsNullOrEmpty(t)) {return Translated;}

			return Translated;
		}

		#endregion
		#region INetResampling Copy()
		public bool Copy(zalteNia.INetResampling Input)
		{
            return true;
		}
        #endregion
        /// <summary>
        /// Determine if two NetResampling objects are identical
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean Equals(zalteNia.INetResampling other)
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

        public new zalteNia.INetResampling Clone()
        {
            // The new modifier hides the base Clone and returns an INetResampling made by the base
            // class's generic Clone<CNetResampling>.
            return base.Clone<CNetResampling>();
        }

        #region INetResampling Public Properties
        public bool Active
		{
			get
			{
				return _Resampling.bActive;
			}
			set
			{
				_Resampling.bActive = value;
				// Modified is set on every write, even when the value is unchanged.
				Modified = true;
			}
		}
		public float SampleFrequency
		{
			get
			{
				return _Resampling.fSampleFrequency;
			}
			set
			{
				_Resampling.fSampleFrequency = value;
				// The setter stores whatever it is given; zero or negative frequencies are not
				// rejected here.
				Modified = true;
			}
		}
		public int Blocksize
		{
			get
			{
				return _Resampling.iBlocksize;
			}
			set
			{
				_Resampling.iBlocksize = value;
				// Like SampleFrequency, the block size is stored as given, with no range check.
				Modified = true;
			}
		}
		public string DatabaseId
		{
			get
			{
				return _Resampling.szDatabaseId;
			}
			set
			{
				_Resampling.szDatabaseId = value;
				Modified = true;
			}
		}
		public string VirtualDatabaseName
		{
			get
			{
				return _Resampling.szVirtualDatabaseName;
			}
			set
			{
				_Resampling.szVirtualDatabaseName = value;
				Modified = true;
			}
		}
		#endregion
	}
}
