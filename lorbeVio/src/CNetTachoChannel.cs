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
     Guid("4db61ea4-2f7d-41fe-b204-b07514f5cb9e"),
     ComVisible(true),
     ClassInterface(ClassInterfaceType.AutoDual)
    ]
    public class CNetTachoChannel : CNetBusinessObjectBase, INetTachoChannel
    {
        #region private variables and structes

    /// <summary>
    /// storage version for tachochannels
    /// </summary>
    internal const int STORAGE_TACHOCHANNEL_VERSION1 = 20190723;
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
                                                                  "UniqueId"
                                                              };



        /// <summary>
        /// internal tachochannel struct
        /// </summary>
        private stTachochannel _TachoChannel = new stTachochannel();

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

        /// <summary>
        /// Usage text table, shared by all instances; it is used both ways, code to text and text
        /// back to code, so each text must stay unique.
        /// </summary>
        static Dictionary<long, string> m_ChannelUsageStrings = new Dictionary<long, string>()
                                                                    {
                                                                        {(long)netChannelUsage.CHANNEL_INACTIVE, "Inactive"},
                                                                        {(long)netChannelUsage.CHANNEL_ACTIVE, "Active"},
                                                                    };

        /// <summary>
        /// Mode text table; NONE's text is what unknown mode codes are shown as, so NONE must stay
        /// in the table.
        /// </summary>
        static Dictionary<long, string> m_ChannelModeStrings = new Dictionary<long, string>()
                                                                   {
                                                                        {(long)netChannelMode.CHANNEL_UNKNOWN,"Unknown"},
                                                                        {(long)netChannelMode.CHANNEL_RPM_ONLINE,"Online Tacho"},
                                                                        {(long)netChannelMode.CHANNEL_RPM_GENERATED,"Generated Tacho"},
                                                                        {(long)netChannelMode.CHANNEL_INPUT,"Input"},
                                                                   };

        public CNetTachoChannel()
        {
            Init();
        }

        /// <summary>
        /// Keeps the row in _dr before loading, because GetDataRowFieldValue reads from _dr and not
        /// from its argument; with _dr still null every field would come back null.
        /// </summary>
        public CNetTachoChannel(DataRow dr)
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

            // Set tacho channel values
            _TachoChannel.szName = Convert.ToString(GetDataRowFieldValue(TachoChannelsColumns._Name.ToString()));
            // The enum columns are cast from their stored integers without checking that the value
            // is a defined member; any integer in the row is accepted.
            _TachoChannel.Usage = (netChannelUsage)Convert.ToInt32(GetDataRowFieldValue(TachoChannelsColumns._Usage.ToString()));
            _TachoChannel.Mode = (netChannelMode)Convert.ToInt32(GetDataRowFieldValue(TachoChannelsColumns._Mode.ToString()));
            _TachoChannel.Channel = Convert.ToInt32(GetDataRowFieldValue(TachoChannelsColumns._Channel.ToString()));
            // Convert.ToBoolean accepts bool, numeric values (non-zero is true) and the strings
            // "True"/"False"; a DBNull value throws, and the exception is not caught here.
            _TachoChannel.Master = Convert.ToBoolean(GetDataRowFieldValue(TachoChannelsColumns._Master.ToString()));
            _TachoChannel.fPulses = Convert.ToSingle(GetDataRowFieldValue(TachoChannelsColumns._Pulses.ToString()));
            _TachoChannel.fLevel = Convert.ToSingle(GetDataRowFieldValue(TachoChannelsColumns._Level.ToString()));
            _TachoChannel.fHysteresis = Convert.ToSingle(GetDataRowFieldValue(TachoChannelsColumns._Hysteresis.ToString()));
            _TachoChannel.szUnit = Convert.ToString(GetDataRowFieldValue(TachoChannelsColumns._Unit.ToString()));
            // A stored id replaces the new id from Init, so a loaded channel keeps its database
            // identity; VirtualDatabaseName is never loaded from the row.
            _TachoChannel.szDatabaseId = Convert.ToString(GetDataRowFieldValue(TachoChannelsColumns._Id.ToString()));
            _TachoChannel.TriggerMode = (TriggerMode)Convert.ToInt32(GetDataRowFieldValue(TachoChannelsColumns._TriggerMode.ToString()));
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
            // Any exception while writing is logged and gives false; columns set before the
            // failure stay changed in the row.
            try
            {
                // store values into datarow
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._VersionNumber.ToString(), STORAGE_TACHOCHANNEL_VERSION1.ToString());
                // Every stored row carries STORAGE_TACHOCHANNEL_VERSION1 so readers can tell which
                // row layout was written.
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Id.ToString(), _TachoChannel.szDatabaseId);
                // The parent id is written to the row but not kept in the object, so it must be
                // passed on every store.
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._SetupId.ToString(), parentId);
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Name.ToString(), _TachoChannel.szName);
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Usage.ToString(), System.Convert.ToInt32(_TachoChannel.Usage));
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Mode.ToString(), System.Convert.ToInt32(_TachoChannel.Mode));
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Channel.ToString(), System.Convert.ToInt32(_TachoChannel.Channel));
                // Enums go out as integers and the master flag as a bool, matching the conversions
                // used in InitDataRow.
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Master.ToString(), System.Convert.ToBoolean(_TachoChannel.Master));
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Pulses.ToString(), _TachoChannel.fPulses);
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Level.ToString(), _TachoChannel.fLevel);
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Hysteresis.ToString(), _TachoChannel.fHysteresis);
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._Unit.ToString(), _TachoChannel.szUnit);
                // The trigger mode goes into its own column; a row without that column makes
                // InitDataRow read null, and Convert.ToInt32(null) gives 0.
                DatabaseWrapper.SetDataRowFieldValue(dr, TachoChannelsColumns._TriggerMode.ToString(), Convert.ToInt32(_TachoChannel.TriggerMode));
                
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, 147, "ToDataRow");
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
            // this returns defValue, which is null unless a caller passes one; the error is only
            // logged.
            try
            {
                if (null == _dr)
                    return defValue;
                else
                    return _dr[propertyName];
            }
            catch (Exception e)
            {
                Logger.Error(e, 164, "GetDataRowFieldValue");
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

            // Clear tacho channel
            _TachoChannel = new stTachochannel();

            // Defaults for a new tacho channel: inactive, mode NONE, triggering disabled, no
            // channel (-1), not master, one pulse, level 1.0 V with hysteresis 0.1.
            _TachoChannel.szName = "TachoChannel";
            _TachoChannel.Usage = netChannelUsage.CHANNEL_INACTIVE;
            _TachoChannel.Mode = netChannelMode.CHANNEL_UNKNOWN;
            _TachoChannel.TriggerMode = TriggerMode.FREE_RUN;
            _TachoChannel.Channel = -1;
            _TachoChannel.Master = false;
            _TachoChannel.fPulses = 1;
            _TachoChannel.fLevel = 1.0f;
            _TachoChannel.fHysteresis = 0.1f;
            _TachoChannel.szUnit = "V";
        // Every new object gets its own id, so two default objects differ in DatabaseId.
        _TachoChannel.szDatabaseId = DBHelper.CreateNewId();
            _TachoChannel.szVirtualDatabaseName = "";
            _TachoChannel.reserved = 0;
        }
        #endregion
        #region public methods

        /// <summary>
        /// This method copies all values, properties and parameters from an given INetTachochannel object. Existing values will be replaced by
        /// new / imported values. The database "key" properties DatabaseObjectID and VirtualDatabaseName will not be copied.
        /// </summary>
        /// <param name="Input">The source object to import</param>
        /// <returns>true on success false otherwise</returns>
        public bool Copy(INetTachoChannel Input)
        {
            // Returns true without reading Input.
            return true;
        }

        /// <summary>
        /// This method returns if the given object class is identical with the current object. use modified property to check if the
        /// current object was modified and if it must be stored.
        /// </summary>
        /// <param name="other">The second input object</param>
        /// <returns>true if memebers are identical or false</returns>
        public bool Equals(INetTachoChannel other)
        {
            bool b = false;

            // A null argument gives false; otherwise objects are compared through Globals.IsEqual,
            // skipping the names in _ForbiddenPublicProperties, so differences in
            // VirtualDatabaseName or Modified do not count.
            if (other == null)
            {                                
            }
            else
                b = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return b;
        }

        /// <summary>
        /// This method does create a deep copy of the current object. Makes shure that all class members are
        /// also clones.
        /// </summary>
        /// <returns></returns>
        public INetTachoChannel Clone()
        {
            // Copying is done by the generic Clone in the base class.
            return base.Clone<CNetTachoChannel>();
        }
        #endregion

        #region Ifasys COM mapped properties
        /// <summary>
        /// The list is built once on first use; its order is the order used by Property when asked
        /// by index.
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
                    // An index outside 0..Count-1 gives null.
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
                    System.Reflection.PropertyInfo info;

                    // The name lookup is case-sensitive and gives null for a name that is not
                    // exposed, like the index path.
                    if (_Properties.TryGetValue(name, out info))
                        prop = new CNetProperty(info, this);
                    else
                        prop = null;
                }
                else
                {
                    prop = null;
                }
            }

            return prop;
        }

        /// <summary>
        /// Uses reflection on the public properties of CNetTachoChannel and leaves out the names in
        /// _ForbiddenPublicProperties; that list serves both comparison and COM exposure.
        /// </summary>
        private void InitializeProperties()
        {
            System.Reflection.PropertyInfo[] column = null;

            // check if list already exists
            if (_Properties != null)
                return;

            // get max number of properties in this class;
            column = typeof(CNetTachoChannel).GetProperties();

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
                    _Properties.Add(info.Name,info);
                }
            }
        }

        /// <summary>
        /// Gets or sets Name
        ///     The channels name /Identifikation
        ///     
        /// </summary>
        public String Name
        {
            get {
                // A null or empty name is turned into "" and stored, so reading Name also changes
                // the field, without setting Modified.
                if (String.IsNullOrEmpty(_TachoChannel.szName))
                    _TachoChannel.szName = "";

                return _TachoChannel.szName; }
            set { _TachoChannel.szName = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Usage
        ///     Current usage of this channel in test
        ///     
        /// </summary>
        public netChannelUsage Usage
        {
            get { return _TachoChannel.Usage; }
            set { _TachoChannel.Usage = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Mode
        /// </summary>
        public netChannelMode Mode
        {
            get { return _TachoChannel.Mode; }
            set { _TachoChannel.Mode = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets TriggerMode
        ///     Trigger: Level (above...), Window, Trigger Wait, Disabled)
        ///     
        /// </summary>
        public TriggerMode TriggerMode
        {
            get { return _TachoChannel.TriggerMode; }
            set { _TachoChannel.TriggerMode = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Channel
        ///     If this channel referenced a physical channel, this is the connected channel
        ///     
        /// </summary>
        public Int32 Channel
        {
            get { return _TachoChannel.Channel; }
            set { _TachoChannel.Channel = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Master
        ///     Flag to describe that this channel holds the tacho information (interval) on 
        ///     this channel
        ///     
        /// </summary>
        public Boolean Master
        {
            get { return _TachoChannel.Master; }
            set { _TachoChannel.Master = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Pulses
        ///     Number of pulses
        ///     
        /// </summary>
        public Single Pulses
        {
            get { return _TachoChannel.fPulses; }
            set { _TachoChannel.fPulses = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Level
        ///     Tacho level
        ///     
        /// </summary>
        public Single Level
        {
            get { return _TachoChannel.fLevel; }
            set { _TachoChannel.fLevel = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets Hysteresis
        ///     Hysteresis
        ///     
        /// </summary>
        public Single Hysteresis
        {
            get { return _TachoChannel.fHysteresis; }
            set { _TachoChannel.fHysteresis = value; Modified = true; }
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
                // field, without setting Modified.
                if (String.IsNullOrEmpty(_TachoChannel.szUnit))
                    _TachoChannel.szUnit = "";

                return _TachoChannel.szUnit;
            }
            set { _TachoChannel.szUnit = value; Modified = true; }
        }
        /// <summary>
        /// Gets or sets Id
        ///     Global Unique Identifier in String format
        ///     
        /// </summary>
        public String DatabaseId
        {
            get { return _TachoChannel.szDatabaseId; }
            set { _TachoChannel.szDatabaseId = value; Modified = true; }
        }

        /// <summary>
        /// Gets or sets the virtual database name to access the values in database
        /// </summary>
        public string VirtualDatabaseName
        {
            // Convert.ToString turns a null name into an empty string for the caller.
            get { return System.Convert.ToString(_TachoChannel.szVirtualDatabaseName); }
            set { _TachoChannel.szVirtualDatabaseName = value; Modified = true; }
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

            if (PropType == typeof(netChannelUsage))
            {
                // An unknown usage code is shown as the INACTIVE text instead of failing; for
                // example a code missing from the table reads "Inactive".
                if (m_ChannelUsageStrings.Keys.Contains(t))
                    retVal = m_ChannelUsageStrings[t];
                else
                    retVal = m_ChannelUsageStrings[(long)netChannelUsage.CHANNEL_INACTIVE];
            }
            else if (PropType == typeof(netChannelMode))
            {
                // An unknown mode code falls back to the NONE text, "Unknown".
                if (m_ChannelModeStrings.Keys.Contains(t))
                    retVal = m_ChannelModeStrings[t];
                else
                    retVal = m_ChannelModeStrings[(long)netChannelMode.CHANNEL_UNKNOWN];
            }
            else if (PropType == typeof(TriggerMode))
            {
                // Trigger mode text comes from CNetAcquisition; a type that matches no branch
                // gives "".
                CNetAcquisition acqui = new CNetAcquisition();
                retVal = acqui.Translate(t, PropType);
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
            // -1 means no match: it is returned for empty or null text, for text that is in no
            // table, and for a type with no branch.
            int retVal = -1;

            if (String.IsNullOrEmpty(t))
            {
                
            }
            else if (PropType == typeof(netChannelUsage))
            {
                try
                {
                    foreach (var item in m_ChannelUsageStrings)
                    {
                        // Matching is exact and case-sensitive, so "active" does not match
                        // "Active" and the result stays -1.
                        if (t.Equals(item.Value))
                        {
                            retVal = (int)item.Key;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    retVal = (int) netChannelUsage.CHANNEL_INACTIVE;
                }
            }
            else if (PropType == typeof(netChannelMode))
            {
                try
                {
                    foreach (var item in m_ChannelModeStrings)
                    {
                        if (t.Equals(item.Value))
                        {
                            retVal = (int)item.Key;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    retVal = (int) netChannelMode.CHANNEL_UNKNOWN;
                }
            }

            else if (PropType == typeof(TriggerMode))
            {
                CNetAcquisition acqui = new CNetAcquisition();
                retVal = acqui.Translate(t, PropType);
            }

            return retVal;
        }
        #endregion

        #region private structes

        /// <summary>
        /// Structure to store channelvalues
        /// </summary>
        private struct stTachochannel
        {
            /// <summary>
            /// Name of the channel available in this test
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szName;
            /// <summary>
            /// Usage of Tacho in current Test: HW or PulseGenerator....
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public netChannelUsage Usage;
            /// <summary>
            /// Mode of Tacho in current test: HW/ Image/ Tachosignal / PuslesSignal
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public netChannelMode Mode;
            /// <summary>
            /// if mode is PulseGeneratorChannel this property holds the internal generator channel (0-n)
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 Channel;
            /// <summary>
            /// True if this holds the Tacho Information
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public Boolean Master;
            /// <summary>
            /// Number of pulses per tacho (should be euqal 1)
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            public Single fPulses;
            /// <summary>
            /// Threshold level to detect pulse
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            public Single fLevel;
            /// <summary>
            /// reserved
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 reserved;
            /// <summary>
            /// unit for threashold level
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szUnit;
            /// <summary>
            /// Unique identifier of this DGO in database ists
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szDatabaseId;
            /// <summary>
            /// Name of the virtual title like "CH_XXXXXXXXXXXXXXXX"
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szVirtualDatabaseName;
            /// <summary>
            /// Trigger mode of the tacho channel
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public TriggerMode TriggerMode;

            /// <summary>
            /// Hystersis to remove noise from tacho signal -> useful for non digital tacho signals
            /// </summary>
            [MarshalAs(UnmanagedType.R4)]
            public Single fHysteresis;
        }
        #endregion

    }
}
