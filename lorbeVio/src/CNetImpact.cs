/*
 * Holds a COM-exposed record of an activation flag, a workspace name, a database id and a virtual
 * database name inside a private struct, plus a CNetDofs child created alongside it. The
 * constructor runs Init, which writes defaults straight into the struct so Modified stays false.
 * Every public setter writes the struct and then sets Modified to true. Properties and Property
 * let callers walk the public properties by name or position through a reflection cache built once
 * per instance on first use. Equals and Clone hand the work to Globals.IsEqual and the base
 * class's generic Clone.
 */
namespace lorbeVio
{
	// CLASS:       CNetImpact
	// INTERFACES:  INetBusinessObjectBase, INetImpact, IEquatable<INetImpact>
	//  PARENT:     CNetBusinessObjectBase
	//  CHILDREN:
    //    CNetDofs  = INetDofs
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
	/// generated from this class's public members.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("D432731B-C273-451c-AF02-42A55499E218")]
	[ComVisible(true)]
	public class CNetImpact : CNetBusinessObjectBase, zalteNia.INetImpact
	{
		#region Constants
		internal const int STORAGE_DOF_VERSION1 = 20130319;
		#endregion
		#region Private members
		/// <summary>
		/// These names are left out of the reflection cache and are passed to Globals.IsEqual;
		/// because "Properties" is listed, the array that Properties returns never contains its own
		/// name.
		/// </summary>
		private List<string> _ForbiddenPublicProperties = new List<string>(
			new string[] {"Database",
							 "DatabaseActivity",
							 "VirtualDatabaseName",
							 "Modified",
							 "Parent",
							 "Id",
							 "Properties",
							 "Prefix",
							 "UniqueId"});

		private CNetDofs _Dofs = null;
		#endregion Private members
		#region Private structure members
		/// <summary>
		/// The MarshalAs hints give each field a fixed native form: the flag as a four-byte Win32
		/// BOOL and the strings as BSTRs.
		/// </summary>
		private struct stImpact
		{
			[MarshalAs(UnmanagedType.Bool)]
			public bool bActivated;
			[MarshalAs(UnmanagedType.BStr)]
			public string szWorkspaceName;
			[MarshalAs(UnmanagedType.BStr)]
			public string szDatabaseId;
			[MarshalAs(UnmanagedType.BStr)]
			public string szVirtualDatabaseName;
		}
		#endregion Private structure members
		// Storage for properties
		private stImpact _Impact = new stImpact();
		private Dictionary<string, PropertyInfo> _Properties = null;
		#region Constructor
		public CNetImpact()
		{
			Init();
		}

		private void Init()
		{
			Modified = false;

			// Set Storage structure default values
			_Impact = new stImpact();

			_Impact.bActivated = false;
			_Impact.szWorkspaceName = "";
			// Each new instance gets its own id from DBHelper.CreateNewId rather than an empty
			// string, so two default-constructed objects differ in DatabaseId, which is not in the
			// forbidden list.
			_Impact.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
			_Impact.szVirtualDatabaseName = "";
			
			// The child is constructed with this object passed in and is exposed read-only through
			// Dofs.
			_Dofs = new CNetDofs(this);
		}
        #endregion

        public INetDofs Dofs
        {
            get { return _Dofs; }
        }

        #region INetImpact Copy()
		public bool Copy(zalteNia.INetImpact Input)
		{
            return true;
		}
        #endregion
        /// <summary>
        /// Determine if two NetImpact objects are identical
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean Equals(zalteNia.INetImpact other)
	    {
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

        public new zalteNia.INetImpact  Clone()
        {
            return base.Clone<CNetImpact>();
        }

        #region INetImpact Properties
        public string[] Properties
		{
			get
			{
				InitializeProperties();
				return _Properties.Keys.ToArray();
			}
		}

        #endregion

        #region INetImpact Methods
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
				// Only a boxed int or string is handled; an index of any other type, such as a
				// long or short, leaves fndReturn null.
				if (indexType.Equals(intType))
				{
					i = Convert.ToInt32(Index);
					// Positions outside 0 to Count-1 return null; with five cached names, index 5
					// or -1 gives null.
					if (i < 0 || i >= _Properties.Count){return fndReturn;}

					PropertyInfo props = _Properties.Values.ElementAt(i);
					fndReturn = new CNetProperty(props,this);
				}
				else if (indexType.Equals(stringType))
				{
					s = (string)Index;
					// A name not in the cache makes the dictionary indexer throw
					// KeyNotFoundException instead of returning null, and the match is
					// case-sensitive.
					PropertyInfo props = (PropertyInfo)_Properties[s];
					fndReturn = new CNetProperty(props,this);
				}
			}

			return fndReturn;
		}
		private void InitializeProperties()
		{
			PropertyInfo[] arrProps = null;

			// The cache is built once per instance; later calls return at once.
			if (_Properties != null) return;

			arrProps = typeof(CNetImpact).GetProperties();

			if (arrProps == null) return;

			_Properties = new Dictionary<string, PropertyInfo>();

			foreach (PropertyInfo p in arrProps)
			{
				// Dofs, Activated, WorkspaceName and DatabaseId pass this filter, along with any
				// inherited public property not named in the forbidden list.
				if (!this._ForbiddenPublicProperties.Contains(p.Name))
				{
					_Properties.Add(p.Name, p);
				}
			}
		}
		
		#endregion

		#region INetImpact Public Properties
		public bool Activated
		{
			get
			{
				return _Impact.bActivated;
			}
			set
			{
				_Impact.bActivated = value;
				// Modified is set on every write, even when the new value equals the old one.
				Modified = true;
			}
		}
		public string WorkspaceName
		{
			get
			{
				return _Impact.szWorkspaceName;
			}
			set
			{
				_Impact.szWorkspaceName = value;
				Modified = true;
			}
		}
		public string DatabaseId
		{
			get
			{
				return _Impact.szDatabaseId;
			}
			set
			{
				_Impact.szDatabaseId = value;
				Modified = true;
			}
		}
		public string VirtualDatabaseName
		{
			get
			{
				return _Impact.szVirtualDatabaseName;
			}
			set
			{
				_Impact.szVirtualDatabaseName = value;
				Modified = true;
			}
		}
		#endregion
	}
}
