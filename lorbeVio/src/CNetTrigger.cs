using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    [
        Guid("a3b85f5b-06dc-4d11-821a-fc0f8ade3843"),
        ComVisible(true),
        ClassInterface(ClassInterfaceType.AutoDual)
    ]
    public class CNetTrigger : CNetBusinessObjectBase, INetTrigger
    {
        #region private variables and structes

        /// <summary>
        /// storage version for trigger channels
        /// </summary>
        internal const int STORAGE_TRIGGERCHANNEL_VERSION1 = 20200511;
        /// <summary>
        /// List with public properties that are not be compared
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>
            {
                "Database",
                "DatabaseActivity",
                "VirtualDatabaseName",
                "Modified",
                "Parent",
                "Id",
                "Properties",
                "Prefix",
#pragma warning disable IDE1006 // Naming Styles
                "UniqueId"
#pragma warning restore IDE1006 // Naming Styles
            };

        /// <summary>
        /// Properties translated into Human readable values. Contains only lower case values!
        /// </summary>
        private List<string> _TranslateProperties = new List<string>
                                                        {
                                                            "usage",
                                                            "mode",
                                                            "channeltype"
                                                        };

        /// <summary>
        /// internal channel trigger struct
        /// </summary>
        private stTrigger _Trigger = new stTrigger();

        /// <summary>
        /// List of properties of this object (ref. Properties() )
        /// </summary>
        private Dictionary<string, System.Reflection.PropertyInfo> _Properties;

        /// <summary>
        /// Datarow to get data from (if any)
        /// </summary>
        private DataRow _dr = null;
        #endregion

        #region constructors

        public CNetTrigger()
        {
            Init();
        }

        /// <summary>
        /// Keeps the row in _dr before loading, because GetDataRowFieldValue reads from _dr and not
        /// from its argument; with _dr still null every field would come back null.
        /// </summary>
        public CNetTrigger(DataRow dr)
        {
            _dr = dr;
            InitDataRow(dr);
        }

        /// <summary>
        /// Initialize the object with values from given datarow
        /// </summary>
        /// <param name="dr">Datarow to init this object</param>
        private void InitDataRow(DataRow dr)
        {
            //Init with default values.
            Init();

            // Set trigger values
            _Trigger.Mode = (TriggerMode)Convert.ToInt32(GetDataRowFieldValue(TriggersColumns._Mode.ToString()));
            // Channel, Level, Pretrigger, Hysteresis, Unit and the id are read straight from the
            // row; a DBNull value makes Convert.ToInt32 or Convert.ToSingle throw, and nothing
            // here catches that, so the constructor fails rather than keeping the defaults set by
            // Init.
            _Trigger.Channel = Convert.ToInt32(GetDataRowFieldValue(TriggersColumns._Channel.ToString()));
            _Trigger.Level = Convert.ToSingle(GetDataRowFieldValue(TriggersColumns._Level.ToString()));
            _Trigger.Pretrigger = Convert.ToSingle(GetDataRowFieldValue(TriggersColumns._Pretrigger.ToString()));
            _Trigger.Hysteresis = Convert.ToSingle(GetDataRowFieldValue(TriggersColumns._Hysteresis.ToString()));
            _Trigger.Unit = Convert.ToString(GetDataRowFieldValue(TriggersColumns._Unit.ToString()));
            // When the row holds an id, it replaces the fresh id that Init created, so a loaded
            // trigger keeps its database identity; Usage and VirtualDatabaseName are never read
            // from the row and keep their Init values.
            _Trigger.DatabaseId = Convert.ToString(GetDataRowFieldValue(TriggersColumns._Id.ToString()));
        }


        /// <summary>
        /// Convert current instance to datarow. Method need to store the object into the database table. (channel)
        ///     
        /// </summary>
        /// <param name="dr">Datarow to store  values</param>
        /// <param name="commitType">type of commit</param>
        /// <param name="parentId">id of parent (test)</param>
        /// <returns>true on success or false</returns>
        public bool ToDataRow(DataRow dr, eCommitType commitType, String parentId)
        {
            // Any exception while writing a column is logged and turns into false, so a caller
            // must check the result; columns written before the failure stay changed in the row.
            try
            {
                // store values into datarow
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._VersionNumber.ToString(), STORAGE_TRIGGERCHANNEL_VERSION1.ToString());

                // store values from object into new datarow (update with commit changes!)
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._Id.ToString(), _Trigger.DatabaseId);
                // The parent id is written to the row but is not kept in the object, so a parent
                // id is needed on every store.
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._SetupId.ToString(), parentId);
                // Enums are stored as their integer values; InitDataRow casts those integers back,
                // so renumbering TriggerMode members changes what stored rows mean.
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._Mode.ToString(), System.Convert.ToInt32(_Trigger.Mode));
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._Channel.ToString(), System.Convert.ToInt32(_Trigger.Channel));
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._Level.ToString(), _Trigger.Level);
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._Pretrigger.ToString(), _Trigger.Pretrigger);
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._Hysteresis.ToString(), _Trigger.Hysteresis);
                DatabaseWrapper.SetDataRowFieldValue(dr, TriggersColumns._Unit.ToString(), _Trigger.Unit);

                // Usage and VirtualDatabaseName are not written, so they do not survive a store
                // and reload.
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, 123, "ToDataRow");
            }

            return false;
        }

        #endregion

        #region private helper methods

        /// <summary>
        /// Get a field value from datarow if available.
        /// </summary>
        /// <param name="propertyName">requestet property</param>
        /// <param name="defValue">default value</param>
        /// <returns>fieldvalue or default</returns>
        private object GetDataRowFieldValue(string propertyName, object defValue = null)
        {
            // With no row, or when the indexer throws (for example on an unknown column name),
            // this returns defValue, which is null unless a caller passes one; a missing column is
            // logged, not raised.
            try
            {
                if (null == _dr)
                    return defValue;
                else
                    return _dr[propertyName];
            }
            catch (Exception e)
            {
                Logger.Error(e, 140, "GetDataRowFieldValue");
            }
            // return default
            return defValue;

        }
        #endregion
        #region private methods

        /// <summary>
        /// Create a new "empty" object. Use this method to intialize a new object and
        ///     clear all internal data structer.
        ///     
        /// </summary>
        private void Init()
        {
            // Modified is cleared first and the property setters are bypassed, so a freshly
            // initialised or freshly loaded object does not count as changed.
            Modified = false;

            // Clear trigger
            _Trigger = new stTrigger();

            // Defaults for a new trigger: inactive, disabled, no channel (-1), level 1.0 V with no
            // hysteresis and no pretrigger.
            _Trigger.Usage = netChannelUsage.CHANNEL_INACTIVE;
            _Trigger.Mode = TriggerMode.FREE_RUN;
            _Trigger.Channel = -1;
            _Trigger.Level = 1.0f;
            _Trigger.Hysteresis = 0.0f;
            _Trigger.Pretrigger = 0.0f;
            _Trigger.Unit = "V";
            // Every new object gets its own id, so two default objects differ in DatabaseId.
            _Trigger.DatabaseId = DBHelper.CreateNewId();
            _Trigger.VirtualDatabaseName = "";
        }
        #endregion
        #region public methods

        /// <summary>
        /// This method copies all values, properties and parameters from an given INetTrigger object.
        ///     Existing values will be replaced by new / imported values. 
        /// </summary>
        /// <param name="Input">The source object to import</param>
        /// <returns>true on success false otherwise</returns>
        public bool Copy(INetTrigger Input)
        {
            // Returns true without reading Input.
            return true;
        }

        /// <summary>
        /// This method returns if the given object class is identical with the current object.
        ///     use modified property to check if the current object was modified and
        ///     if it must be stored.
        ///     
        /// </summary>
        /// <param name="other">The second input object</param>
        /// <returns>true if memebers are identical or false</returns>
        public bool Equals(INetTrigger other)
        {
            bool b = false;

            // A null argument gives false; otherwise the objects are compared through
            // Globals.IsEqual, skipping the names in _ForbiddenPublicProperties, so two triggers
            // with different Modified flags or VirtualDatabaseName can still compare equal.
            if (other == null)
            {                
            }
            else
                b = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return b;
        }

        /// <summary>
        /// This method does create a deep copy of the current object. Make shure that all class members are
        /// also clones.
        /// </summary>
        /// <returns></returns>
        public INetTrigger Clone()
        {
            // Copying is done by the generic Clone in the base class.
            return base.Clone<CNetTrigger>();
        }
        #endregion
        #region Ifasys COM mapped properties

        /// <summary>
        /// The name list is built once on first use and then reused; its order is the order used by
        /// Property when asked by index.
        /// </summary>
        public string[] Properties
        {
            get
            {
                InitializeProperties();
                if (_Properties != null)
                    return _Properties.Keys.ToArray();
                else
                    return null;
            }
        }

        /// <summary>
        /// expose object properties to external objects using COM. This method return an Ifsys object that hold
        /// the needed information or an empty object type with no MemberName! (if property not exist)
        /// </summary>
        /// <param name="Index">Type of Index is variant. Can be an int as index or a string with property name to access</param>
        /// <returns>Ifsysteq property object</returns>
        public INetProperty Property(object Index)
        {
            // Index may arrive as an int (position in the Properties list) or a string (property
            // name); a null or any other type gives null.
            CNetProperty prop = null;
            int i = 0;
            string name = "";
            System.Type inttype = typeof(int);
            System.Type stringtype = typeof(string);

            InitializeProperties();

            if (_Properties == null)
                return null;

            if (Index != null)
            {
                // check type of request
                System.Type t = Index.GetType();

                if (t.Equals(inttype))
                {
                    // requested by index -> find propertyindex by ID
                    i = Convert.ToInt32(Index);
                    // An index outside 0..Count-1 gives null; with, say, 7 exposed properties, 7
                    // and -1 both give null.
                    if (i >= 0 && i < _Properties.Count)
                    {
                        // create a class member information / get class member
                        var info = _Properties.Values.ElementAt(i);
                        prop = new CNetProperty(info, this);
                    }
                    else
                        prop = null;
                }
                else if (t.Equals(stringtype))
                {
                    // return property item by value name 
                    // return listindex by value
                    name = (string)Index;

                    // create a class member information / get class member
                    var info = _Properties[name];

                    // The lookup by name is case-sensitive and throws KeyNotFoundException for a
                    // name that is not exposed, unlike the index path which returns null.
                    prop = new CNetProperty(info, this);
                }
                else
                {
                    prop = null;
                }
            }

            return prop;
        }

        /// <summary>
        /// Uses reflection on the public properties of CNetTrigger and leaves out the names in
        /// _ForbiddenPublicProperties; the same list serves both comparison and COM exposure, so
        /// adding a name hides it in both places.
        /// </summary>
        private void InitializeProperties()
        {
            System.Reflection.PropertyInfo[] column = null;

            // check if list already exists
            if (_Properties != null)
                return;

            // get max number of properties in this class;
            column = typeof(CNetTrigger).GetProperties();

            if (column == null)
                return;

            // Create new property list
            _Properties = new Dictionary<string, System.Reflection.PropertyInfo>();

            // read all public properties, and check if property is allowed for external access
            foreach (var info in column)
            {
                // check if this property will be exposed to external objects
                if (!_ForbiddenPublicProperties.Contains(info.Name))
                {
                    // exponse this member to external object
                    _Properties.Add(info.Name, info);
                }
            }
        }

        /// <summary>
        /// Gets or sets Mode
        /// </summary>
        public TriggerMode Mode
        {
            get { return _Trigger.Mode; }
            set { _Trigger.Mode = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Channel
        ///     Abstract channel information. -1 means first channel .... n
        ///     
        /// </summary>
        public Int32 Channel
        {
            get { return _Trigger.Channel; }
            set { _Trigger.Channel = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Level
        ///     Trigger level
        ///     
        /// </summary>
        public Single Level
        {
            get { return _Trigger.Level; }
            set { _Trigger.Level = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Hysteresis
        ///     Hysteresis
        ///     
        /// </summary>
        public Single Hysteresis
        {
            get { return _Trigger.Hysteresis; }
            set { _Trigger.Hysteresis = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Unit
        ///     Unit of this object
        ///     
        /// </summary>
        public String Unit
        {
            get
            {
                // A null unit is turned into "" and stored, so reading Unit also changes the
                // stored field, without setting Modified.
                if (String.IsNullOrEmpty(_Trigger.Unit))
                    _Trigger.Unit = "";

                return _Trigger.Unit;
            }
            set { _Trigger.Unit = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Id
        ///     Global Unique Identifier in String format
        ///     
        /// </summary>
        public String DatabaseId
        {
            get { return _Trigger.DatabaseId; }
            set { _Trigger.DatabaseId = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets the virtual database name to access the values in database
        /// </summary>
        public string VirtualDatabaseName
        {
            // Convert.ToString turns a null name into an empty string for the caller.
            get { return System.Convert.ToString(_Trigger.VirtualDatabaseName); }
            set { _Trigger.VirtualDatabaseName = value; Modified = true; }
        }

        /// <summary>
        /// method to test if limit is translated
        /// </summary>
        /// <param name="strMember">the members name (independent of case)</param>
        /// <returns>true if translated</returns>
        public bool IsTranslate(String strMember)
        {
            // ToLower is used because _TranslateProperties holds only lower-case names; a null
            // strMember throws here.
            var strMemberLower = strMember.ToLower();

            bool b = _TranslateProperties.Contains(strMemberLower);

            return b;
        }

        /// <summary>
        /// Translate a memeber enum into a human readable string
        /// </summary>
        /// <param name="t">the technical value</param>
        /// <param name="PropType">Type to search. Needed because of class hirarchy
        ///                         to prevent double translation (different class memers are of same type!</param>
        /// <returns></returns>
        public string Translate(long t, Type PropType)
        {
            string retVal = "";

            // Each type is handed to the class that owns its text table; an unknown type yields
            // "".
            if (PropType == typeof(netChannelUsage))
            {
                var chan = new CNetTachoChannel();
                retVal = chan.Translate(t, PropType);
            }
            else if (PropType == typeof(TriggerMode))
            {
                CNetAcquisition acqui = new CNetAcquisition();
                retVal = acqui.Translate(t, PropType);
            }
            else if (PropType == typeof(netFrontendType))
            {
                CNetFrontend front = new CNetFrontend();
                retVal = front.Translate(t, PropType);
            }

            return retVal;
        }

        /// <summary>
        /// Translate a memeber enum into a human readable string
        /// </summary>
        /// <param name="t">the technical value</param>
        /// <param name="PropType">Type to search. Needed because of class hirarchy
        ///                         to prevent double translation (different class memers are of same type!</param>
        /// <returns></returns>
        public int Translate(string t, Type PropType)
        {
            // -1 is returned for an empty or null text and for a type that has no branch.
            int retVal = -1;

            if (String.IsNullOrEmpty(t))
            {
                
            }
            else if (PropType == typeof(netChannelUsage))
            {
                var chan = new CNetTachoChannel();
                retVal = chan.Translate(t, PropType);
            }
            else if (PropType == typeof(TriggerMode))
            {
                CNetAcquisition acqui = new CNetAcquisition();
                retVal = acqui.Translate(t, PropType);
            }
            else if (PropType == typeof(netFrontendType))
            {
                CNetFrontend front = new CNetFrontend();
                retVal = front.Translate(t, PropType);
            }
            return retVal;
        }
        #endregion
        #region private members

        /// <summary>
        /// Gets or sets Pretrigger
        ///     Pretrigger value
        ///     
        /// </summary>
        public Single Pretrigger
        {
            // Like the other setters, this marks the object as modified even when the value did
            // not change.
            get { return _Trigger.Pretrigger; }
            set { _Trigger.Pretrigger = value; Modified = true; }
        }
        #endregion

        #region private structes

        /// <summary>
        ///  Structure to store Trigger values in memory
        /// </summary>
        private struct stTrigger
        {
            /// <summary>
            /// Channel usage: text like Unused or Closed...
            /// </summary>
            [ MarshalAs(UnmanagedType.I4)]
            public netChannelUsage Usage;
            /// <summary>
            /// Mode of trigger: Start on Level, Window...
            /// </summary>
            [ MarshalAs(UnmanagedType.I4)]
            public TriggerMode Mode;
            /// <summary>
            /// channle to use as trigger
            /// </summary>
            [ MarshalAs(UnmanagedType.I4)]
            public Int32 Channel;
            /// <summary>
            /// Level ( > _Trigger.Level ) event is generated
            /// </summary>
            [ MarshalAs(UnmanagedType.R4)]
            public Single Level;
            /// <summary>
            /// Hystersis
            /// </summary>
            [ MarshalAs(UnmanagedType.R4)]
            public Single Hysteresis;
            /// <summary>
            /// PreTrigger value
            /// </summary>
            [ MarshalAs(UnmanagedType.R4)]
            public Single Pretrigger;
            /// <summary>
            /// Unit of trigger level
            /// </summary>
            [ MarshalAs(UnmanagedType.BStr)]
            public String Unit;

            /// <summary>
            /// Corresponding Id in Database
            /// </summary>
            [ MarshalAs(UnmanagedType.BStr)]
            public String DatabaseId;
            /// <summary>
            /// temporary name of database for virtual data
            /// </summary>
            [ MarshalAs(UnmanagedType.BStr)]
            public String VirtualDatabaseName;
        }
        #endregion
    }
}
