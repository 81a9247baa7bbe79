/*
 * Holds one business object whose own data is a single Name string, kept in a private struct and
 * exposed to COM. Equals passes both objects and the excluded names to Globals.IsEqual, and Clone
 * hands off to the base class. Properties and Property(index) expose the class's public properties
 * by reflection. That map is built once on first use and filtered by _ForbiddenPublicProperties,
 * so both members see the same set in the same order.
 */
using System;
using zalteNia;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections.Generic;
using ELSAVIO.Common;
using System.Linq;
using ELSAVIO.Common.Extensions;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("5A926853-E354-44ab-BE31-898152C8F3DB"), ComVisible(true)]
    public class CNetDof : CNetBusinessObjectBase, INetDof
    {

        #region Structure stDof

        internal const int STORAGE_DOF_VERSION1 = 20130319;

        private struct stDof
        {
            [MarshalAs(UnmanagedType.BStr)]
            public string szName;
        };

        #endregion

        #region private Members

        /// <summary>
        /// Names left out of the reflected property list and passed to Globals.IsEqual. Apart from
        /// Properties, none of these names is declared in this class.
        /// </summary>
        List<string> _ForbiddenPublicProperties = new List<string> { "Database", "DatabaseActivity",
            "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId"};
        
        private stDof _Dof = new stDof();

        /// <summary>
        /// Maps each property name to its PropertyInfo. It stays null until InitializeProperties
        /// first runs, and both Properties and Property read it.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;

        #endregion

        #region Constructor

        public CNetDof()
        {
            this.Init();
        }

        private void Init()
        {
            // Init writes the struct directly rather than through Name, so a new object starts
            // with Modified false.
            base.Modified = false;
            this._Dof = new stDof();

            this._Dof.szName = "";

        }

        #endregion

        #region Implementation of  INetDof

        public bool Copy(INetDof Input)
        {
            bool bRetVal = true;
      

            return bRetVal;
        }

        public bool Equals(INetDof other)
        {
            bool bRetVal = false;

            if (other == null)  return bRetVal;

            bRetVal =  Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return bRetVal;
        }

        public INetDof Clone()
        {
            return base.Clone<CNetDof>();
        }

        #endregion

        #region Implementation of INetBusinessObjectBase

        public string[] Properties
        {
            get
            {
                // lazy properties initalization
                InitializeProperties();

                return _Properties.Keys.ToArray();
            }
        }

        public INetProperty Property(object Index)
        {
            CNetProperty retVal = null;
            int iIndex = 0;
            string strIndex = "";

            Type intType = typeof(int);
            Type stringType = typeof(System.String);

            // lazy properties initalization
            this.InitializeProperties();
            if (this._Properties == null) return retVal;

            if (Index == null) return retVal;

            Type Ttype = Index.GetType();

            // Only a boxed int counts as a position. A long, a short or any type other than int
            // and string falls through and yields null.
            if (Ttype.Equals(intType))
            {
                iIndex = Convert.ToInt32(Index);
                // Positions run from 0 to Count-1 in the dictionary's enumeration order. Keys and
                // Values enumerate in the same order, so index 0 matches the first name returned
                // by Properties.
                if (iIndex < 0 || iIndex >= _Properties.Count) return retVal;
                PropertyInfo pi = _Properties.Values.ElementAt(iIndex);
                retVal = new CNetProperty(pi, this);
            }
            else if (Ttype.Equals(stringType))
            {
                strIndex = (string)Index;
                // An unknown or wrongly cased name throws KeyNotFoundException rather than
                // returning null.
                PropertyInfo pi = _Properties[strIndex];
                retVal = new CNetProperty(pi, this);

            }

            return retVal;
        }

        private void InitializeProperties()
        {

            PropertyInfo[] allMembers = null;

            // The map is built only once; later calls reuse it.
            if (this._Properties != null) return;

            // GetProperties also returns inherited public properties, so the forbidden names have
            // to be filtered out here.
            allMembers = typeof(CNetDof).GetProperties();
            if (allMembers == null) return;

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (var memberInfo in allMembers)
            {
                if (!_ForbiddenPublicProperties.Contains(memberInfo.Name))
                {
                    _Properties.Add(memberInfo.Name, memberInfo);
                }
            }
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return this._Dof.szName; }
            set
            {
                this._Dof.szName = value;
                // Every assignment marks the object modified, even when the new value equals the
                // old one.
                base.Modified = true;
            }
        }

 
        #endregion
    }
}
