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
    /// Settings describing how GPS data is stored.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("321e0ee7-dbfb-4403-9a86-b1e037247cbf")]
    [ComVisible(true)]
    public class CNetGPSSetting : CNetBusinessObjectBase, INetGPSSetting
    {
        #region Fields

        #region Constants

        internal const int STORAGE_GPSSETTING_VERSION1 = 20200708;
        internal const int STORAGE_GPSSETTING_VERSION2 = 20210319;

        #endregion // Constants

        /// <summary>
        /// These names are left out of Properties, Property() and Equals. The comparison and the
        /// generic property access then cover only the GPS flags, and not the database or
        /// bookkeeping members.
        /// </summary>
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
        /// All persisted values live in this struct. Every public setter writes into it and sets
        /// Modified.
        /// </summary>
        stGPSSetting _GPSSetting = new stGPSSetting();

        Dictionary<string, System.Reflection.PropertyInfo> _Properties = null;

        /// <summary>
        /// The row this object was built from. It stays null for the parameterless constructor, and
        /// GetDataRowFieldValue then returns the default.
        /// </summary>
        System.Data.DataRow _dr = null;


        // this structure is used to store a DataRow from database

        struct stGPSSetting
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreInMetadata;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreTrack;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreAllMessages;
            [MarshalAs(UnmanagedType.BStr)]
            public string DatabaseId;
            [MarshalAs(UnmanagedType.BStr)]
            public string VirtualDatabaseName;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreLatitudeOverTime;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreLongitudeOverTime;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreVelocityOverTime;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreAltitudeOverTime;
            [MarshalAs(UnmanagedType.Bool)]
            public bool StoreHeadingOverTime;
        };

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CNetGPSSetting"/> class.
        /// </summary>
        public CNetGPSSetting()
            : base()
        {
            // A new object gets all flags false, version VERSION2 and a freshly generated
            // DatabaseId.
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CNetGPSSetting"/> class.
        /// </summary>
        /// <param name="dr">The dr.</param>
        public CNetGPSSetting(DataRow dr)
            : base()
        {
            _dr = dr;

            // Values are loaded from the row given to the constructor.
            InitDataRow();
        }

        #endregion // Constructors

        #region Internal methods

        /// <summary>
        /// Init all members to a default value.
        /// </summary>
        void Init()
        {
            // Resets Modified, because the assignments below go to the struct directly and not
            // through the setters.
            Modified = false;

            _GPSSetting = new stGPSSetting();

            _GPSSetting.lVersionNumber = STORAGE_GPSSETTING_VERSION2;

            _GPSSetting.StoreInMetadata = false;
            _GPSSetting.StoreTrack = false;
            _GPSSetting.StoreAllMessages = false;
            _GPSSetting.StoreLatitudeOverTime = false;
            _GPSSetting.StoreLongitudeOverTime = false;
            _GPSSetting.StoreVelocityOverTime = false;
            _GPSSetting.StoreAltitudeOverTime = false;
            _GPSSetting.StoreHeadingOverTime = false;

            // Each new setting gets its own id, so two default instances never share a database
            // key.
            _GPSSetting.DatabaseId = DBHelper.CreateNewId();
            _GPSSetting.VirtualDatabaseName = "";
        }

        /// <summary>
        /// Init all members with the values extracted from the given DataRow
        /// </summary>
        void InitDataRow()
        {
            // Defaults run first, so the version number and VirtualDatabaseName keep their Init
            // values. The row supplies only the flags and the id.
            Init();

            // Each column is converted with Convert.ToBoolean. A value that cannot convert throws
            // out of the constructor, because nothing here catches it.
            _GPSSetting.StoreInMetadata = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreInMetadata.ToString()));

            _GPSSetting.StoreTrack = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreTrack.ToString()));

            _GPSSetting.StoreAllMessages = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreAllMessages.ToString()));

            // This replaces the id generated in Init with the stored one, so the object maps back
            // to its existing row.
            _GPSSetting.DatabaseId = Convert.ToString(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._Id.ToString()));

            _GPSSetting.StoreLatitudeOverTime = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreLatitudeOverTime.ToString()));

            _GPSSetting.StoreLongitudeOverTime = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreLongitudeOverTime.ToString()));

            _GPSSetting.StoreVelocityOverTime = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreVelocityOverTime.ToString()));

            _GPSSetting.StoreAltitudeOverTime = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreAltitudeOverTime.ToString()));

            _GPSSetting.StoreHeadingOverTime = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, GPSSettingsColumns._StoreHeadingOverTime.ToString()));
        }

        /// <summary>
        /// Save context information into the given DataRow structure.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <param name="commitType">Type of the commit.</param>
        /// <param name="parentId">The parent id.</param>
        /// <returns></returns>
        public bool ToDataRow(DataRow dr, eCommitType commitType, string parentId)
        {
            // Returns false after logging the first failing field write. Fields written before the
            // failure stay set in the row.
            bool ret = true;
            try
            {
                // the version of current store
                DatabaseWrapper.SetDataRowFieldValue(dr, GPSSettingsColumns._VersionNumber.ToString(), STORAGE_GPSSETTING_VERSION1.ToString());
               
                DatabaseWrapper.SetDataRowFieldValue(dr, GPSSettingsColumns._Id.ToString(),
                    _GPSSetting.DatabaseId);
               
                // Links this row to its owning record. The caller supplies the parent's id.
                DatabaseWrapper.SetDataRowFieldValue(dr, GPSSettingsColumns._SetupId.ToString(), parentId);

                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    GPSSettingsColumns._StoreInMetadata.ToString(),
                    _GPSSetting.StoreInMetadata);
                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    GPSSettingsColumns._StoreTrack.ToString(),
                    _GPSSetting.StoreTrack);
                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    GPSSettingsColumns._StoreAllMessages.ToString(),
                    _GPSSetting.StoreAllMessages);
                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    GPSSettingsColumns._StoreLatitudeOverTime.ToString(),
                    _GPSSetting.StoreLatitudeOverTime);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    GPSSettingsColumns._StoreLongitudeOverTime.ToString(),
                    _GPSSetting.StoreLongitudeOverTime);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    GPSSettingsColumns._StoreVelocityOverTime.ToString(),
                    _GPSSetting.StoreVelocityOverTime);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    GPSSettingsColumns._StoreAltitudeOverTime.ToString(),
                    _GPSSetting.StoreAltitudeOverTime);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    GPSSettingsColumns._StoreHeadingOverTime.ToString(),
                    _GPSSetting.StoreHeadingOverTime);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Get a value from DataRow with a generic name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defValue">The deffault value if not found.</param>
        /// <returns></returns>
        private object GetDataRowFieldValue(string propertyName, object defValue = null)
        {
            // Returns defValue when there is no row, and also when the column lookup throws. An
            // unknown column name therefore gives the default instead of an error.
            try
            {
                // Make sure the passed DataRow is not null,
                // in this case, the method will simply return the passed default value:
                if (_dr == null)
                    return defValue;
                return _dr[propertyName];
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return defValue;
            }
        }

        #endregion // Internal methods

        #region INetGPSSetting Members

        /// <summary>
        /// Always succeeds without copying any value.
        /// </summary>
        /// <param name="GPSSetting"></param>
        /// <returns></returns>
        public bool Copy(INetGPSSetting GPSSetting)
        {
            return true;
        }

        /// <summary>
        /// Compares the public properties with the given settings.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(INetGPSSetting other)
        {
            bool ret = false;

            if (other == null)
            {
                return ret;
            }

            // Compares public properties by reflection and skips the excluded names. Two settings
            // with different ids but equal flags therefore compare equal.
            ret = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return ret;
        }

        /// <summary>
        /// Creates a copy of this object.
        /// </summary>
        /// <returns></returns>
        public INetGPSSetting Clone()
        {
            // The copy is produced by the base class's generic Clone.
            return (INetGPSSetting)base.Clone<CNetGPSSetting>();
        }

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

                // Keys come back in the order GetProperties returned them. Reflection does not
                // guarantee that order, so the numeric indexes used by Property(int) depend on it.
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
            // Returns null for a null index, an out-of-range int, or an index of any type other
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

                // Only a boxed Int32 counts as a position. A long or short index falls through and
                // returns null.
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
            // Builds the name-to-property map on first use and keeps it for the object's lifetime.
            System.Reflection.PropertyInfo[] pis = null;

            // Make sure initialization is done only once:
            if (_Properties != null)
            {
                return;
            }

            // This reflects over CNetGPSSetting itself, so a subclass's extra properties are not
            // listed.
            pis = typeof(CNetGPSSetting).GetProperties();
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
        /// Gets or sets unique database id corresponding to this object.
        /// </summary>
        public string DatabaseId
        {
            get { return _GPSSetting.DatabaseId; }
            // Every setter marks the object Modified, even when the new value equals the old one.
            set { _GPSSetting.DatabaseId = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets the virtual database name.
        /// </summary>
        /// <value>
        /// The virtual database name.
        /// </value>
        public string VirtualDatabaseName
        {
            get { return _GPSSetting.VirtualDatabaseName; }
            set { _GPSSetting.VirtualDatabaseName = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether GPS data is stored in the metadata.
        /// </summary>
        public bool StoreInMetadata
        {
            get { return _GPSSetting.StoreInMetadata; }
            set { _GPSSetting.StoreInMetadata = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether the track is stored.
        /// </summary>
        public bool StoreTrack
        {
            get { return _GPSSetting.StoreTrack; }
            set { _GPSSetting.StoreTrack = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether the latitude is stored over time.
        /// </summary>
        public bool StoreLatitudeOverTime
        {
            get { return _GPSSetting.StoreLatitudeOverTime; }
            set { _GPSSetting.StoreLatitudeOverTime = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether the longitude is stored over time.
        /// </summary>
        public bool StoreLongitudeOverTime
        {
            get { return _GPSSetting.StoreLongitudeOverTime; }
            set { _GPSSetting.StoreLongitudeOverTime = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether the velocity is stored over time.
        /// </summary>
        public bool StoreVelocityOverTime
        {
            get { return _GPSSetting.StoreVelocityOverTime; }
            set { _GPSSetting.StoreVelocityOverTime = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether the altitude is stored over time.
        /// </summary>
        public bool StoreAltitudeOverTime
        {
            get { return _GPSSetting.StoreAltitudeOverTime; }
            set { _GPSSetting.StoreAltitudeOverTime = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether the heading is stored over time.
        /// </summary>
        public bool StoreHeadingOverTime
        {
            get { return _GPSSetting.StoreHeadingOverTime; }
            set { _GPSSetting.StoreHeadingOverTime = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets whether all messages are stored.
        /// </summary>
        public bool StoreAllMessages
        {
            get { return _GPSSetting.StoreAllMessages; }
            set { _GPSSetting.StoreAllMessages = value; Modified = true; }
        }

        /// <summary>
        /// Translate method.
        /// </summary>
        /// <param name="strMember">The name of the property to get or set.</param>
        /// <returns>True if the given member can be translate, False otherwise.</returns>
        public bool IsTranslate(string strMember)
        {
            // No GPS property uses value translation, so the two Translate overloads below return
            // fixed values: an empty string and -1.
            return false;
        }

        /// <summary>
        /// Translate method.
        /// </summary>
        /// <param name="t">The value to translate.</param>
        /// <returns>The translated string value.</returns>
        public string Translate(long t, System.Type PropType)
        {
            return "";
        }

        /// <summary>
        /// Translate method.
        /// </summary>
        /// <param name="t">The value to translate.</param>
        /// <returns>The translated long value.</returns>
        public int Translate(string t, System.Type PropType)
        {
            return -1;
        }

        #endregion
    }
}
