/*
 * Represents a named string parameter with an optional default, allowed values, a type and a
 * format, built on the base business object so it has a UniqueId, change tracking and cloning.
 * Each instance receives a new DatabaseId from DBHelper when it is constructed. Reads of Value
 * fall back to DefaultValue when the stored value is blank, and DefaultValue expands the marker
 * "@clock" to the current time in Format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using zalteNia;
using ELSAVIO.Common;

using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Extensions;

namespace lorbeVio
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("9BB9599C-7137-422d-8037-C8F5CDCBB862")]
    [ComVisibleAttribute(true)]
    public class CNetParameter : CNetBusinessObjectBase, INetParameter, INetBusinessObjectBase
    {
        public Int32 STORAGE_PARAMETER_VERSION1 = 20131224;
        private string _szDatabaseId = String.Empty;
        private string _strName = "";
        private string _strValue = "";
        private List<String> allowedValues;
        private String defaultValue;
        private String type;
        private String format;
        private List<String> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };
        public CNetParameter()
        {
            Init();
        }

        public CNetParameter(String name, String value)
        {
            Init();
            // The fields are set directly, so a parameter built from a name and value starts
            // unmodified.
            _strName = name;
            _strValue = value;
        }

        private void Init()
        {
            // The flag is already false on a new object, so this raises no notification.
            Modified = false;
            _szDatabaseId = DBHelper.CreateNewId();
            _strName = "";
            _strValue = "";
        }

        public String DatabaseId
        {
            get { return _szDatabaseId; }
            set
            {
                _szDatabaseId = value;
                Modified = true;
            }
        }
       
        public String Name
        {
            get { return _strName; }
            set
            {
                _strName = value;
                Modified = true;
            }
        }
        public String Value //get/set
        {
            get
            {
                // Null, empty or whitespace-only values read as DefaultValue, so a stored "  "
                // reads back the default.
                if (string.IsNullOrWhiteSpace(_strValue)) return DefaultValue;
                else return _strValue;
            }
            set
            {
                _strValue = value;
                Modified = true;
            }
        }

        public bool Copy(INetParameter Input)
        {
            // With no parent the name is copied too; with a parent only the value is copied.
            if (Parent == null) Name = Input.Name;
            // This reads Input.Value, so a blank input value arrives already resolved to its
            // default. For example, an "@clock" default becomes a fixed time string here, and Copy
            // always reports true.
            Value = Input.Value;
            return true;
        }

        public bool Equals(INetParameter other)
        {
            bool res = false;
            // A null other gives false without calling Globals.IsEqual.
            if (other is null)
            { }
            else res = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return res;
        }

        public INetParameter Clone()
        {
            // The copy gets a new UniqueId and an empty Id but keeps the DatabaseId. Because the
            // copy is shallow, it shares the AllowedValues list with the original.
            return base.Clone<CNetParameter>();
        }

        public List<String> AllowedValues
        {
            get { return allowedValues; }
            set { allowedValues = value; }
        }

        public String DefaultValue
        {
            get
            {
                // Each read gives the current time; with Format null, DateTime.ToString uses the
                // general format.
                if (this.defaultValue == "@clock") return DateTime.Now.ToString(this.Format);
                else return this.defaultValue;
            }
            set { this.defaultValue = value; }
        }

        public string DbDefaultValue
        {
            // Returns the raw default, with "@clock" left unexpanded.
            get { return this.defaultValue; }
        }

        public String Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public String Format
        {
            get { return this.format; }
            set { this.format = value; }
        }

        public string GetAllowedValuesAsString()
        {
            string r = string.Empty;

            if (this.AllowedValues != null)
            {
                foreach (var it in this.AllowedValues)
                {
                    r += String.Format("{0},", it);
                }
            }

            // Example: values A and B build "A,B,", and removing the last character gives "A,B". A
            // null or empty list gives an empty string.
            if (r.Length > 0) r = r.Remove((r.Length - 1));

            return r;
        }
    }
}
