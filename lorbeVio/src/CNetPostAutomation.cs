using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

using zalteNia;


namespace lorbeVio
{
    /// <summary>
    /// Settings describing an action run after a measurement.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("7370fc2e-e025-47da-aab9-ea3902004366")]
    [ComVisible(true)]
    public class CNetPostAutomation : CNetBusinessObjectBase, INetPostAutomation
    {
        #region Fields

        #region Constants

        internal const int STORAGE_POST_AUTOMATION_VERSION1 = 20200507;

        #endregion // Constants

        List<string> _ForbiddenPublicProperties = new List<string>(new string[] {
            "Database",
            "DatabaseActivity",
            "VirtualDatabaseName",
            "Modified",
            "Parent",
            "Id",
            "Properties",
            "Prefix",
            "UniqueId",
        });

        /// <summary>
        /// Display text for each condition, keyed by the enum's numeric value and widened to long
        /// so that Translate(long) can look it up directly.
        /// </summary>
        Dictionary<long, string> m_ConditionStrings = new Dictionary<long, string>
        {
            { (int)netPostAutomationCondition.STOPPED_BY_USER, "Stopped by user" },
            { (int)netPostAutomationCondition.NORMAL_COMPLETION, "Normal completion" },
            { (int)netPostAutomationCondition.ALWAYS, "Always" }
        };

        /// <summary>
        /// Display text for each mode. Translate(string) maps this text back to its number, so the
        /// texts must stay unique within the table.
        /// </summary>
        Dictionary<long, string> m_ModeStrings = new Dictionary<long, string>
        {
            { (int)netPostAutomationMode.NO_POSTAUTOMATION, "None" },
            { (int)netPostAutomationMode.ADDIN, "Add-in" },
            { (int)netPostAutomationMode.USERPROGRAM, "User program" }
        };

        /// <summary>
        /// Only these properties offer translation between numbers and text. Names are matched
        /// without regard to case.
        /// </summary>
        List<string> _TranslateProperties = new List<string>(new string[] {
            "Condition",
            "Mode",
        });

        stPostAutomation _PostAutomation = new stPostAutomation();

        Dictionary<string, System.Reflection.PropertyInfo> _Properties = null;

        // this structure is used to store a DataRow from database

        struct stPostAutomation
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;
            [MarshalAs(UnmanagedType.I4)]
            public netPostAutomationMode Mode;
            [MarshalAs(UnmanagedType.BStr)]
            public string strFilename;
            [MarshalAs(UnmanagedType.I4)]
            public netPostAutomationCondition Condition;
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;
            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        };

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CNetPostAutomation"/> class.
        /// </summary>
        public CNetPostAutomation()
            : base()
        {
            // A new automation defaults to no action, triggered on normal completion, with a
            // freshly generated DatabaseId.
            Init();
        }

        #endregion // Constructors

        #region Internal methods

        /// <summary>
        /// Init all members to a default value.
        /// </summary>
        void Init()
        {
            // Resets Modified because the defaults below are written to the struct directly and
            // not through the setters.
            Modified = false;

            _PostAutomation.lVersionNumber = STORAGE_POST_AUTOMATION_VERSION1;

            _PostAutomation.Mode = netPostAutomationMode.NO_POSTAUTOMATION;
            _PostAutomation.strFilename = "";
            _PostAutomation.Condition = netPostAutomationCondition.NORMAL_COMPLETION;

            _PostAutomation.szDatabaseId       = DBHelper.CreateNewId();
            _PostAutomation.szVirtualDatabaseName = "";
        }

        #endregion // Internal methods

        #region INetPostAutomation Members

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public string[] Properties
        {
            get
            {
                // Make sure properties dictionnary is instantiate:
                InitializeProperties();

                // Keys come back in reflection order, which is not guaranteed. Numeric indexes
                // into Property() follow that order.
                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// Property method of a generic property.
        /// </summary>
        /// <param name="Index">The name of the member to get or set.</param>
        /// <returns>A reference to the requestion INetProperty object.</returns>
        public INetProperty Property(Object Index)
        {
            // Returns null for a null index, an out-of-range int, or an index of any other type
            // than int or string.
            CNetProperty ret = null;

            int PropIndex = 0;
            string PropName = "";

            Type intType = typeof(int);
            Type strType = typeof(string);

            // Make sure properties dictionnary is instantiate:
            InitializeProperties();
            if (_Properties == null)
            {
                return ret;
            }

            if (Index != null)
            {
                System.Type type = Index.GetType();

                // Only a boxed Int32 counts as a position. Other numeric types return null.
                if (type.Equals(intType))
                {
                    PropIndex = System.Convert.ToInt32(Index);
                    if (PropIndex >= 0 && PropIndex < _Properties.Count)
                    {
                        System.Reflection.PropertyInfo pi = _Properties.Values.ElementAt(PropIndex);
                        ret = new CNetProperty(pi, this);
                    }
                }
                else if (type.Equals(strType))
                {
                    PropName = (string)Index;
                    // An unknown or excluded name throws KeyNotFoundException. Nothing here
                    // catches it.
                    System.Reflection.PropertyInfo pi = _Properties[PropName];
                    ret = new CNetProperty(pi, this);
                }
            }
            return ret;
        }

        /// <summary>
        /// Initializes the properties.
        /// </summary>
        private void InitializeProperties()
        {
            System.Reflection.PropertyInfo[] pis = null;

            // Make sure initialization is done only once:
            if (_Properties != null)
            {
                return;
            }

            // Reflects over CNetPostAutomation only, and runs just once because of the null check
            // above.
            pis = typeof(CNetPostAutomation).GetProperties();
            if (pis == null)
            {
                return;
            }

            _Properties = new Dictionary<string, System.Reflection.PropertyInfo>();
            foreach (var pi in pis)
            {
                if (!_ForbiddenPublicProperties.Contains(pi.Name))
                {
                    _Properties.Add(pi.Name, pi);
                }
            }
        }

        /// <summary>
        /// Translate method.
        /// </summary>
        /// <param name="strMember">The name of the property to get or set.</param>
        /// <returns>True if the given member can be translate, False otherwise.</returns>
        public bool IsTranslate(string strMember)
        {
            // A null member name throws here.
            string name = strMember.ToLower();

            bool ret = _TranslateProperties.Contains(name, StringComparer.OrdinalIgnoreCase);

            return ret;
        }

        /// <summary>
        /// Translate method.
        /// </summary>
        /// <param name="t">The value to translate.</param>
        /// <returns>The translated string value.</returns>
        public string Translate(long t, System.Type PropType)
        {
            // Returns an empty string for any other property type. For Condition or Mode, a value
            // missing from its table throws KeyNotFoundException.
            string strRet = "";

            if (PropType == typeof(netPostAutomationCondition))
            {
                strRet = m_ConditionStrings[t];
            }
            else
            if (PropType == typeof(netPostAutomationMode))
            {
                strRet = m_ModeStrings[t];
            }
            return strRet;
        }

        /// <summary>
        /// Translate method.
        /// </summary>
        /// <param name="t">The string value to translate.</param>
        /// <returns>The translated long value.</returns>
        public int Translate(string t, Type PropType)
        {
            // The text must match a table entry exactly, including case. Null, empty or unmatched
            // text gives -1.
            int ret = -1;
            if (string.IsNullOrEmpty(t))
            {
                return ret;
            }

            if (PropType == typeof(netPostAutomationCondition))
            {
                foreach (var item in m_ConditionStrings)
                {
                    if (t.Equals(item.Value))
                    {
                        ret = (int)item.Key;
                        break;
                    }
                }
            }
            else
            if (PropType == typeof(netPostAutomationMode))
            {
                foreach (var item in m_ModeStrings)
                {
                    if (t.Equals(item.Value))
                    {
                        ret = (int)item.Key;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Always succeeds without copying any value.
        /// </summary>
        /// <param name="Input"></param>
        /// <returns></returns>
        public bool Copy(INetPostAutomation Input)
        {
            return true;
        }

        /// <summary>
        /// Compares the public properties with the given settings.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(INetPostAutomation other)
        {
            bool ret = false;

            if (other == null)
            {
                return ret;
            }

            // Compares public properties by reflection and skips the excluded names, so DatabaseId
            // and VirtualDatabaseName do not affect the result.
            ret = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return ret;
        }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns></returns>
        public INetPostAutomation Clone()
        {
            // The copy is produced by the base class's generic Clone.
            return (INetPostAutomation)base.Clone<CNetPostAutomation>();
        }

        /// <summary>
        /// The selected action type. Its display text comes from m_ModeStrings.
        /// </summary>
        public netPostAutomationMode Mode
        {
            get { return _PostAutomation.Mode; }
            set { _PostAutomation.Mode = value; Modified = true; }
        }
        /// <summary>
        /// The file used by the post-measurement action. Empty by default.
        /// </summary>
        public string Filename
        {
            get { return _PostAutomation.strFilename; }
            set { _PostAutomation.strFilename = value; Modified = true; }
        }

        /// <summary>
        /// The test outcome that triggers the action. Its display text comes from
        /// m_ConditionStrings.
        /// </summary>
        public netPostAutomationCondition Condition
        {
            get { return _PostAutomation.Condition; }
            set { _PostAutomation.Condition = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets unique database id corresponding to this object.
        /// </summary>
        public string DatabaseId
        {
            get { return _PostAutomation.szDatabaseId; }
            set { _PostAutomation.szDatabaseId = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets the virtual database name.
        /// </summary>
        /// <value>
        /// The virtual database name.
        /// </value>
        public string VirtualDatabaseName
        {
            get { return _PostAutomation.szVirtualDatabaseName; }
            set { _PostAutomation.szVirtualDatabaseName = value; Modified = true; }
        }

        #endregion
    }
}
