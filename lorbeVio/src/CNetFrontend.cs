/*
 * Represents one frontend entry: its type, module, model, logical address, slot, cage and database
 * identifiers, kept in a private struct. Each property setter writes its struct field and sets
 * Modified. Init fills the defaults directly, so a fresh object starts unmodified. Copy and Equals
 * work by reflection over public properties and skip _ForbiddenPublicProperties, and
 * Properties/Property expose the same filtered set by name or position. IsTranslate and the two
 * Translate overloads convert the Type enum to and from the display names in
 * m_FrontendTypeStrings.
 */
using System;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using ELSAVIO.Common;
using zalteNia;
using ELSAVIO.Common.Extensions;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("1881B87A-F2F1-4888-B93B-C8D83548D583"), ComVisible(true)]
    public class CNetFrontend : CNetBusinessObjectBase, INetFrontend
    {

        #region Structure stFrontend

        internal const int STORAGE_FRONTEND_VERSION1 = 20130319;

        /// <summary>
        /// The MarshalAs attributes marshal the enum and int fields as 4-byte integers and the
        /// string fields as BSTRs.
        /// </summary>
        private struct stFrontend
        {
            [MarshalAs(UnmanagedType.I4)]
            public netFrontendType Type;
            [MarshalAs(UnmanagedType.BStr)]
            public string szModule;
            [MarshalAs(UnmanagedType.I4)]
            public int lModel;
            [MarshalAs(UnmanagedType.BStr)]
            public string szLogicalAddress;
            [MarshalAs(UnmanagedType.I4)]
            public int lSlot;
            [MarshalAs(UnmanagedType.I4)]
            public int lCage;
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;
            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        };

        #endregion

        #region private Properties

        /// <summary>
        /// Display names for the four frontend types, keyed by the enum value cast to long. Both
        /// Translate overloads read this table, one in each direction.
        /// </summary>
        Dictionary<long, string> m_FrontendTypeStrings = new Dictionary<long, string>
        {
            { (long)netFrontendType.UNKNOWN, "Unknown" },
        { (long)netFrontendType.INPUT_MODULE, "Input" },
        { (long)netFrontendType.SOURCE_MODULE, "Source" },
        { (long)netFrontendType.TACHO_MODULE, "Tacho" }
        };

        #endregion

        #region private Members

        /// <summary>
        /// Excluded from Copy, Equals and the reflected property list. Unlike CNetDof, this list
        /// also holds VirtualDatabaseName, so that value is not copied, not reachable through
        /// Property and handed to Globals.IsEqual as excluded.
        /// </summary>
        List<string> _ForbiddenPublicProperties = new List<string> { "Database", "DatabaseActivity", "VirtualDatabaseName",
            "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId"};

        private stFrontend _Frontend = new stFrontend();


        // Property list for the helper methods
        private Dictionary<string, PropertyInfo> _Properties = null;

        /// <summary>
        /// Holds the lowercase names of the members that IsTranslate reports for translation; only
        /// type is listed.
        /// </summary>
        private List<string> _TranslateProperties = new List<string> { "type" };

        #endregion

        #region Constructor

        public CNetFrontend()
        {
            this.Init();
        }

        private void Init()
        {

            base.Modified = false;

            this._Frontend = new stFrontend();

            // A new frontend defaults to an input module with an empty module and address and zero
            // model, slot and cage. Its DatabaseId comes from DBHelper.CreateNewId.
            this._Frontend.Type = netFrontendType.INPUT_MODULE;
            this._Frontend.szModule = "";
            this._Frontend.lModel = 0;
            this._Frontend.szLogicalAddress = "";
            this._Frontend.lSlot = 0;
            this._Frontend.lCage = 0;
            this._Frontend.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
            this._Frontend.szVirtualDatabaseName = "";
        }

        #region Translate

        /// <summary>
        /// A null strMember throws on ToLower.
        /// </summary>
        public bool IsTranslate(string strMember)
        {
            string strKey = strMember.ToLower();
            // The list holds lowercase names and strKey is lowercased, so this lookup
            // matches "Type" regardless of case.
            return _TranslateProperties.Contains(strKey); 
        }

        /// <summary>
        /// Maps an enum value to its display name; for example, (long)netFrontendType.TACHO_MODULE
        /// gives "Tacho". Any other PropType gives an empty string, and a value missing from the
        /// table throws KeyNotFoundException.
        /// </summary>
        public string Translate(long t, Type PropType)
        {
            string strRetVal = "";
            if (PropType == typeof(netFrontendType))
            {
                strRetVal = this.m_FrontendTypeStrings[t];
            }

            return strRetVal; 
        }

        /// <summary>
        /// Reverse lookup by exact, case-sensitive match: "Source" returns
        /// (int)netFrontendType.SOURCE_MODULE. "source", a null or empty string, or a PropType
        /// other than netFrontendType returns -1.
        /// </summary>
        public int Translate(string t, Type PropType)
        {
            int iRetVal = -1;

            if (String.IsNullOrEmpty(t)) return iRetVal;

            if (PropType == typeof(netFrontendType))
            {
                foreach (KeyValuePair<long, string> kvp in this.m_FrontendTypeStrings)
                {
                    if (t.Equals(kvp.Value))
                    {
                        iRetVal = (int)kvp.Key;
                        break;
                    }
                }
            }
            return iRetVal; 
        }

        #endregion

        #endregion

        #region Implementation of  INetFrontend

        /// <summary>
        /// Copies by reflection: every writable public property of Input's runtime type whose name
        /// is not forbidden is read from Input and set on this. Exceptions are not caught.
        /// </summary>
        public bool Copy(INetFrontend Input)
        {
            bool bRetVal = false;

            if (Input == null) return bRetVal;

            // copy all public properties
            Type type = Input.GetType();
            if (type == null) return bRetVal; 
            // These PropertyInfo objects come from Input's type but are applied to this, so this
            // must be an instance of each declaring type. In practice Input should be a
            // CNetFrontend; another INetFrontend class makes SetValue throw.
            PropertyInfo[] MembersOfInput = type.GetProperties();
            if (MembersOfInput == null) return bRetVal;
            
            foreach (var MemberInfo in MembersOfInput)
            {

                if (MemberInfo.CanWrite && (!_ForbiddenPublicProperties.Contains(MemberInfo.Name)))
                {
                    // Each write goes through the public setter, so a Copy that writes anything
                    // leaves this marked Modified. DatabaseId is copied too, so afterwards both
                    // objects carry the same id.
                    MemberInfo.SetValue(this, MemberInfo.GetValue(Input, null), null);

                }
            }

            bRetVal = true;

            return bRetVal;
        }

        public bool Equals(INetFrontend other)
        {
            bool bRetVal = false;

            if (other == null)  return bRetVal;

            bRetVal =  Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return bRetVal;
        }

        public INetFrontend Clone()
        {
            return base.Clone<CNetFrontend>();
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

        /// <summary>
        /// Same lookup as CNetDof.Property: a boxed int selects by position in the filtered map, a
        /// string by exact name, and anything else returns null.
        /// </summary>
        public INetProperty Property(object Index)
        {
            INetProperty INetPropRetVal = null;
            CNetProperty CNetPropRetVal = null;
            int iIndex = 0;
            string strIndex = "";

            Type intType = typeof(int);
            Type stringType = typeof(System.String);

            // lazy properties initalization
            this.InitializeProperties();
            if (this._Properties == null) return INetPropRetVal;

            if (Index == null) return INetPropRetVal;

            Type Ttype = Index.GetType();

            if (Ttype.Equals(intType))
            {
                iIndex = Convert.ToInt32(Index);
                if (iIndex < 0 || iIndex >= _Properties.Count) return INetPropRetVal;
                PropertyInfo pi = _Properties.Values.ElementAt(iIndex);
                CNetPropRetVal = new CNetProperty(pi, this);
            }
            else if (Ttype.Equals(stringType))
            {
                strIndex = (string)Index;
                // An unknown name throws KeyNotFoundException, so an unexpected XML element makes
                // CNetFrontends.Load stop and return false.
                PropertyInfo pi = _Properties[strIndex];
                CNetPropRetVal = new CNetProperty(pi, this);

            }

            if (CNetPropRetVal != null) INetPropRetVal = (INetProperty)CNetPropRetVal;

            return INetPropRetVal;
        }

        private void InitializeProperties()
        {

            PropertyInfo[] allMembers = null;

            if (this._Properties != null) return;

            // Includes inherited public properties, which is why the forbidden names are filtered
            // out. The map keeps GetProperties order, and the int index in Property follows that
            // order.
            allMembers = typeof(CNetFrontend).GetProperties();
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

        public netFrontendType Type
        {
            get { return this._Frontend.Type; }
            set
            {
                this._Frontend.Type = value;
                // Every setter marks the object modified on each assignment, with no check that
                // the value changed.
                base.Modified = true;
            }
        }

        public int Model
        {
            get { return this._Frontend.lModel; }
            set
            {
                this._Frontend.lModel = value;
                base.Modified = true;
            }
        }

        public string Module
        {
            get { return this._Frontend.szModule; }
            set
            {
                this._Frontend.szModule = value;
                base.Modified = true;
            }
        }

        public string LogicalAddress
        {
            get { return this._Frontend.szLogicalAddress; }
            set
            {
                this._Frontend.szLogicalAddress = value;
                base.Modified = true;
            }
        }

        public int Slot
        {
            get { return this._Frontend.lSlot; }
            set
            {
                this._Frontend.lSlot = value;
                base.Modified = true;
            }
        }

        public int Cage
        {
            get { return this._Frontend.lCage; }
            set
            {
                this._Frontend.lCage = value;
                base.Modified = true;
            }
        }

        /// <summary>
        /// DatabaseId is writable and not forbidden, so Copy and Load can overwrite the id Init
        /// generated.
        /// </summary>
        public string DatabaseId
        {
            get { return this._Frontend.szDatabaseId; }
            set
            {
                this._Frontend.szDatabaseId = value;
                base.Modified = true;
            }
        }

        /// <summary>
        /// The forbidden list keeps this property out of Copy, Property and the Properties names,
        /// so callers reach it by name only.
        /// </summary>
        public string VirtualDatabaseName
        {
            get { return this._Frontend.szVirtualDatabaseName; }
            set
            {
                this._Frontend.szVirtualDatabaseName = value;
                base.Modified = true;
            }
        }
        #endregion
    }
}
