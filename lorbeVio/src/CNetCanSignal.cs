/*
 * Represents one CAN signal definition whose values all live in a single private struct. Init
 * fills that struct with defaults, the row constructor then overwrites it from a database row, and
 * ToDataRow writes it back to a row. The row constructor stores the row first, because every field
 * read in InitDataRow goes through GetDataRowFieldValue, which reads that stored row. Each public
 * setter changes one struct field and sets Modified. A fixed list of excluded names keeps
 * bookkeeping properties out of the reflected list used by Properties and Property, and that list
 * is also handed to the Equals comparison.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;


namespace lorbeVio
{
    [Guid("b77db8ef-5ce3-467e-bb68-0d85e6a0c914"),
     ClassInterface(ClassInterfaceType.AutoDual),
     ComVisible(true)]
    public class CNetCanSignal : CNetBusinessObjectBase, zalteNia.INetCanSignal, zalteNia.INetBusinessObjectBase
    {
        #region STORAGE VERSION

        /// <summary>
        /// Initial version. 05.07.2021
        /// </summary>
        /// <remarks>yyyymmdd</remarks>
        public const int STORAGE_CANSIGNAL_VERSION1 = 20210429;

        #endregion



        #region FORBIDDEN PUBLIC PROPERTIES (NOT TO BE COMPARED)

        /// <summary>
        /// Names skipped by InitializeProperties and passed to Globals.IsEqual by Equals. Entries
        /// must match property names exactly, case included, because List.Contains compares strings
        /// ordinally.
        /// </summary>
        private System.Collections.Generic.List<string> _ForbiddenPublicProperties =
            new System.Collections.Generic.List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };

        /// <summary>
        /// List of properties of basically numeric type, whoms values can be translated from a peoperty value type to Long
        /// It is also directly tested in IsTranslate() method. If you extend the list, please adapt it as well. 07.07.2021
        /// </summary>
        private System.Collections.Generic.List<string> _TranslateProperties =
            new System.Collections.Generic.List<string>() { "messageformat", "interpolation", "endianess", "valuetype" };

        #endregion




        #region STRUCT

        /// <summary>
        /// Holds every signal value; Init replaces the whole struct, so nothing set before an Init
        /// call survives it.
        /// </summary>
        private stCanSignal _CanSignal = new stCanSignal();

        /// <summary>
        /// One field per stored column plus the two identifiers; the MarshalAs attributes declare
        /// the unmanaged type each field maps to when marshaled.
        /// </summary>
        struct stCanSignal
        {

            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;                          //Saves the version of this database entry

            [MarshalAs(UnmanagedType.I4)]
            public int busNumber;
            [MarshalAs(UnmanagedType.BStr)]
            public string messageName;
            [MarshalAs(UnmanagedType.I4)]
            public long messageId;
            [MarshalAs(UnmanagedType.I4)]
            public ELSAVIO.Common.Enums.CanSignalMessageFormat messageFormat;
            [MarshalAs(UnmanagedType.BStr)]
            public string channelName;
            [MarshalAs(UnmanagedType.BStr)]
            public string displayName;
            [MarshalAs(UnmanagedType.I4)]
            public ELSAVIO.Common.Enums.CanSignalInterpolation interpolation;
            [MarshalAs(UnmanagedType.BStr)]
            public string unitDBC;
            [MarshalAs(UnmanagedType.BStr)]
            public string unit;
            [MarshalAs(UnmanagedType.I4)]
            public int startBit;
            [MarshalAs(UnmanagedType.I4)]
            public int lengthBits;
            [MarshalAs(UnmanagedType.I4)]
            public ELSAVIO.Common.Enums.CanSignalEndianess endianess;
            [MarshalAs(UnmanagedType.I4)]
            public ELSAVIO.Common.Enums.CanSignalValueType valueType;
            [MarshalAs(UnmanagedType.R8)]
            public double unitFactor;
            [MarshalAs(UnmanagedType.R8)]
            public double unitOffset;
            [MarshalAs(UnmanagedType.R4)]
            public float updateRate;
            [MarshalAs(UnmanagedType.BStr)]
            public string DatabaseId;
            [MarshalAs(UnmanagedType.BStr)]
            public string VirtualDatabaseName;

            [MarshalAs(UnmanagedType.I4)]
            public int multiplexerLengthBits;
            [MarshalAs(UnmanagedType.I4)]
            public int multiplexerStartBit;
            [MarshalAs(UnmanagedType.I4)]
            public ELSAVIO.Common.Enums.CanSignalEndianess multiplexerEndianess;     
            [MarshalAs(UnmanagedType.I4)]
            public ELSAVIO.Common.Enums.CanSignalValueType multiplexerValueType;
            [MarshalAs(UnmanagedType.I4)]
            public int multiplexerValue;                   

        }

        #endregion



        /// <summary>
        /// Name-to-PropertyInfo cache, null until the first Properties or Property call builds it,
        /// then reused for the life of the object.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, System.Reflection.PropertyInfo> _Properties = null;
        /// <summary>
        /// Row the object was loaded from; stays null for the parameterless constructor, in which
        /// case GetDataRowFieldValue returns its default for every column.
        /// </summary>
        System.Data.DataRow _dr = null;


      
        #region CONSTRUCTION / ACCESS / INITIALIZATION
        public CNetCanSignal() { Init(); }
        public CNetCanSignal(System.Data.DataRow dr)
        {
            // Must come before InitDataRow, since GetDataRowFieldValue reads _dr and would
            // otherwise return null for every column.
            _dr = dr;
            InitDataRow(dr);
        }
        private void InitDataRow(System.Data.DataRow dr)
        {
            // Resets to defaults first, which also creates a fresh DatabaseId and clears Modified;
            // the row values then overwrite those defaults, except VirtualDatabaseName, which has
            // no column and stays empty.
            Init();
            // A missing column makes the lookup in GetDataRowFieldValue throw, which it logs
            // before returning null; Convert.ToString(null) then gives an empty string and
            // Convert.ToInt32(null) gives 0. With a null row the same happens to every field,
            // DatabaseId and updateRate included, so none of Init's defaults survive.
            _CanSignal.DatabaseId = Convert.ToString(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._Id.ToString()));
            _CanSignal.lVersionNumber = Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._VersionNumber.ToString()));
            _CanSignal.busNumber = Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._BusNumber.ToString()));
            _CanSignal.messageName = Convert.ToString(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MessageName.ToString()));
            _CanSignal.messageId = Convert.ToInt64(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MessageId.ToString()));
            // The stored integer is cast straight to the enum with no range check, so a number
            // without a named member is kept as it is.
            _CanSignal.messageFormat = (ELSAVIO.Common.Enums.CanSignalMessageFormat)Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MessageFormat.ToString()));
            _CanSignal.channelName = Convert.ToString(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._ChannelName.ToString()));
            _CanSignal.displayName = Convert.ToString(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._DisplayName.ToString()));
            _CanSignal.unitDBC = Convert.ToString(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._UnitDBC.ToString()));
            _CanSignal.unit = Convert.ToString(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._Unit.ToString()));
            _CanSignal.startBit = Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._StartBit.ToString()));
            _CanSignal.lengthBits = Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._LengthBits.ToString()));
            _CanSignal.endianess = (ELSAVIO.Common.Enums.CanSignalEndianess)Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._Endianess.ToString()));
            _CanSignal.valueType = (ELSAVIO.Common.Enums.CanSignalValueType)Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._ValueType.ToString()));
            _CanSignal.updateRate = Convert.ToSingle(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._UpdateRate.ToString()));
            _CanSignal.unitFactor = Convert.ToDouble(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._UnitFactor.ToString()));
            _CanSignal.unitOffset = Convert.ToDouble(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._UnitOffset.ToString()));
            _CanSignal.interpolation = (ELSAVIO.Common.Enums.CanSignalInterpolation)Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._Interpolation.ToString()));
            _CanSignal.multiplexerStartBit = Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerStartBit.ToString()));
            _CanSignal.multiplexerLengthBits = Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerLengthBits.ToString()));
            _CanSignal.multiplexerEndianess = (ELSAVIO.Common.Enums.CanSignalEndianess)Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerEndianess.ToString()));
            _CanSignal.multiplexerValueType = (ELSAVIO.Common.Enums.CanSignalValueType)Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerValueType.ToString()));
            _CanSignal.multiplexerValue = Convert.ToInt32(GetDataRowFieldValue(ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerValue.ToString()));
        }
        //Object will be associated with a project database
        //parentId is the id from the datarow the channel is associated with in the sensor table
        //Function will transfer the property values into channel datarow (project database). 09.07.2021
        public bool ToDataRow(System.Data.DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType, string parentId, string databaseId = "")
        {
            // Writes each struct field into the matching column of dr and returns true when all
            // writes succeed. On an exception it logs and returns false, leaving the columns
            // already written in place.
            try
            {
                // A non-empty databaseId replaces the object's own id before writing, so the
                // object keeps the new id afterwards; an empty one keeps the current id.
                if (!string.IsNullOrEmpty(databaseId)) 
                    _CanSignal.DatabaseId = databaseId;

                // Writes the constant as text, not the version number held in the struct.
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._VersionNumber.ToString(), STORAGE_CANSIGNAL_VERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._Id.ToString(), _CanSignal.DatabaseId);
                // parentId goes into the SetupId column, tying this row to the row whose id the
                // caller passes.
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._SetupId.ToString(), parentId);
                // Enum fields below are converted to their integer values, so the row holds
                // numbers, which InitDataRow casts back to the enums.
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._BusNumber.ToString(), Convert.ToInt32(_CanSignal.busNumber));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MessageName.ToString(), _CanSignal.messageName);
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MessageId.ToString(), Convert.ToInt64(_CanSignal.messageId));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MessageFormat.ToString(), Convert.ToInt32(_CanSignal.messageFormat));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._ChannelName.ToString(), _CanSignal.channelName);
                // Writes the raw field, so an empty display name is stored empty even though the
                // DisplayName getter would return ChannelName, unless that getter was read earlier
                // and filled the field.
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._DisplayName.ToString(), _CanSignal.displayName);
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._UnitDBC.ToString(), _CanSignal.unitDBC);
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._Unit.ToString(), _CanSignal.unit);
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._StartBit.ToString(), Convert.ToInt32(_CanSignal.startBit));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._LengthBits.ToString(), Convert.ToInt32(_CanSignal.lengthBits));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._Endianess.ToString(), Convert.ToInt32(_CanSignal.endianess));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._ValueType.ToString(), Convert.ToInt32(_CanSignal.valueType));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._UpdateRate.ToString(), _CanSignal.updateRate);
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._UnitFactor.ToString(), _CanSignal.unitFactor);
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._UnitOffset.ToString(), _CanSignal.unitOffset);
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._Interpolation.ToString(), Convert.ToInt32(_CanSignal.interpolation));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerStartBit.ToString(), Convert.ToInt32(_CanSignal.multiplexerStartBit));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerLengthBits.ToString(), Convert.ToInt32(_CanSignal.multiplexerLengthBits));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerEndianess.ToString(), Convert.ToInt32(_CanSignal.multiplexerEndianess));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerValueType.ToString(), Convert.ToInt32(_CanSignal.multiplexerValueType));
                DatabaseWrapper.SetDataRowFieldValue(dr, ELSAVIO.Common.Database.CanSignalsColumns._MultiplexerValue.ToString(), Convert.ToInt32(_CanSignal.multiplexerValue));
                return true;
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 183, "ToDataRow");
            }
            return false;
        }

        //DataRow Value Functions
        private object GetDataRowFieldValue(string propertyName, object defValue = null)
        {
            // Returns the value of column propertyName from _dr, or defValue (null unless given)
            // when there is no row or the lookup throws, for example for an unknown column name; a
            // DBNull stored in the row is returned as it is.
            try
            {
                if (_dr == null) return defValue;
                return _dr[propertyName];
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 200, "GetDataRowFieldValue");
                return defValue;
            }
        }


        /// <summary>
        /// Sets the values a new signal starts with and clears Modified; both constructors call it,
        /// and each call generates a new DatabaseId through DBHelper.CreateNewId.
        /// </summary>
        private void Init()
        {
            // Cleared first; the assignments below write the struct directly rather than through
            // the setters, so they don't set Modified again.
            Modified = false;
            _CanSignal = new stCanSignal();
            _CanSignal.lVersionNumber = STORAGE_CANSIGNAL_VERSION1;
            _CanSignal.busNumber = 0;
            _CanSignal.messageName = "";
            _CanSignal.messageId = 0;
            _CanSignal.messageFormat = ELSAVIO.Common.Enums.CanSignalMessageFormat.Standard;
            _CanSignal.channelName = "";
            _CanSignal.displayName = "";
            _CanSignal.interpolation = ELSAVIO.Common.Enums.CanSignalInterpolation.SampleHoldType;
            _CanSignal.unitDBC = "";
            _CanSignal.unit = "";
            _CanSignal.startBit = 0;
            _CanSignal.lengthBits = 0;
            _CanSignal.endianess = ELSAVIO.Common.Enums.CanSignalEndianess.Intel;
            _CanSignal.valueType = ELSAVIO.Common.Enums.CanSignalValueType.UnsignedType;
            _CanSignal.unitFactor = 0.0;
            _CanSignal.unitOffset = 0.0;
            _CanSignal.updateRate = 10;
            _CanSignal.multiplexerLengthBits = 0;
            _CanSignal.multiplexerStartBit = 0;
            _CanSignal.multiplexerEndianess = ELSAVIO.Common.Enums.CanSignalEndianess.Intel;
            _CanSignal.multiplexerValueType = ELSAVIO.Common.Enums.CanSignalValueType.UnsignedType;
            _CanSignal.multiplexerValue = 0;
            _CanSignal.DatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
            _CanSignal.VirtualDatabaseName = "";
        }


        #endregion




        #region INetBusinessObjectBase Interface

        public bool Copy(zalteNia.INetCanSignal CanSignal)
        {
            return true;
        }

        //https://docs.microsoft.com/en-us/dotnet/api/system.iequatable-1?view=net-5.0
        public bool Equals(zalteNia.INetCanSignal other)
        {
            // Returns false for null; otherwise returns the result of Globals.IsEqual on this
            // object and other, handing it the excluded-name list.
            bool Equals = false;
            if (other == null) return Equals;

            Equals = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return Equals;
        }



        public zalteNia.INetCanSignal Clone()
        {
            // Delegates to the base class's generic Clone with this concrete type and returns the
            // copy through the signal interface.
            return (zalteNia.INetCanSignal)base.Clone<CNetCanSignal>();
        }

        #endregion



        #region INetProperties Interface

        public string[] Properties
        {
            get
            {
                // Builds the cache on first use; each call returns a new array of the cached
                // names, without the excluded ones.
                InitializeProperties();  //maintains all public properties with the right order
                return _Properties.Keys.ToArray();
            }
        }
        public zalteNia.INetProperty Property(object Index)
        {
            // Looks up a property by position or by name and wraps its PropertyInfo, together with
            // this object, in a new CNetProperty.
            CNetProperty ThisProp = null;
            int idx = 0;
            string name = "";
            System.Type typeIndexInt = typeof(System.Int32);
            System.Type typeIndexString = typeof(System.String);

            InitializeProperties();
            if (_Properties == null) return ThisProp;


            if (Index != null)
            {
                System.Type typeIndex = Index.GetType();
                // Exact type match: only a boxed Int32 counts as a position, so a long or short
                // index falls through both branches and yields null. Example: if the list has 20
                // entries, Index 3 gives the fourth property, while Index 20 or -1 gives null.
                if (typeIndex.Equals(typeIndexInt))
                {
                    idx = Convert.ToInt32(Index);
                    if ((idx >= 0) && (idx < _Properties.Count))
                    {
                        System.Reflection.PropertyInfo info = _Properties.Values.ElementAt(idx);
                        ThisProp = new CNetProperty(info, this);
                    }
                }
                else if (typeIndex.Equals(typeIndexString))
                {
                    name = (string)Index;
                    // A name not in the dictionary, including any excluded name such as "Id",
                    // makes the indexer throw KeyNotFoundException; the lookup is case-sensitive.
                    System.Reflection.PropertyInfo info = _Properties[name];
                    ThisProp = new CNetProperty(info, this);
                }
            }

            return ThisProp;
        }

        /// <summary>
        /// order the public properties the same way as in PropertyInfo[] p = typeof(CNetCanSignal).GetProperties()
        /// to ensure a property owner independent sorting 
        /// </summary>
        private void InitializeProperties()
        {
            // Fills _Properties once from the public properties that reflection reports for
            // CNetCanSignal, inherited ones included, skipping the excluded names; the early
            // return below makes later calls cheap.
            System.Reflection.PropertyInfo[] p = null;

            if (_Properties != null) return;     // for runtime optimization

            p = typeof(CNetCanSignal).GetProperties();
            if (p == null) return;

            _Properties = new System.Collections.Generic.Dictionary<string, System.Reflection.PropertyInfo>();

            foreach (System.Reflection.PropertyInfo info in p)
            {
                if (!_ForbiddenPublicProperties.Contains(info.Name))
                {
                    _Properties.Add(info.Name, info);
                }
            }
        }

        #endregion




        #region PUBLIC AND PRIVATE PROPERTIES

        /// <summary>
        /// Backs the Id column; Init and InitDataRow set the field directly, and ToDataRow may
        /// replace it.
        /// </summary>
        public string DatabaseId
        {
            get { return _CanSignal.DatabaseId; }
            set { _CanSignal.DatabaseId = value; Modified = true; }
        }

        /// <summary>
        /// Not read or written by the row methods; only this setter and Init change it.
        /// </summary>
        public string VirtualDatabaseName
        {
            get { return _CanSignal.VirtualDatabaseName; }
            set { _CanSignal.VirtualDatabaseName = value; Modified = true; }
        }


        //Interpret whether data member type is long and if strMember value has a translation. 07.07.2021
        public bool IsTranslate ( string strMember )
        {
            // Lowercases the name and checks it against the translate list. "ValueType" or
            // "VALUETYPE" returns true and "BusNumber" returns false; a null name throws
            // NullReferenceException from ToLower.
            string sMem = strMember.ToLower ();
            return _TranslateProperties.Contains ( sMem );
        }

        public string Translate(long t, System.Type PropType)
        {
            // Both overloads delegate to EnumTranslate with the property type: this one maps a
            // long to a string, and the other maps a string back to a value that it casts to int.
            return ELSAVIO.Common.Enums.EnumTranslate.Translate(t, PropType);
        }
        public int Translate(string t, System.Type PropType)
        {
            return (int)ELSAVIO.Common.Enums.EnumTranslate.Translate(t, PropType);
        }
       

        #endregion

        #region PUBLIC PROPERTIES




        public int BusNumber
        {
            // Each setter below writes its struct field and sets Modified, even when the new value
            // equals the old one; each getter just reads the field, except DisplayName.
            set { _CanSignal.busNumber = value; Modified = true; }
            get { return _CanSignal.busNumber; }
        }
        public string MessageName
        {
            set { _CanSignal.messageName = value; Modified = true; }
            get { return _CanSignal.messageName; }
        }
        public long MessageID
        {
            set { _CanSignal.messageId = value; Modified = true; }
            get { return _CanSignal.messageId; }
        }
        public ELSAVIO.Common.Enums.CanSignalMessageFormat MessageFormat
        {
            set { _CanSignal.messageFormat = value; Modified = true; }
            get { return _CanSignal.messageFormat; }
        }
        public string ChannelName
        {
            set { _CanSignal.channelName = value; Modified = true; }
            get { return _CanSignal.channelName; }
        }
        public string DisplayName
        {
            set { _CanSignal.displayName = value; Modified = true; }
            get
            {
                // An empty or null display name is replaced by ChannelName and stored in the field
                // without setting Modified, so from then on it no longer follows ChannelName.
                // Example: displayName "" and ChannelName "EngineSpeed" returns "EngineSpeed";
                // setting ChannelName to "Rpm" afterwards leaves DisplayName at "EngineSpeed".
                if (string.IsNullOrEmpty(_CanSignal.displayName)) _CanSignal.displayName = ChannelName;
                return _CanSignal.displayName;
            }
        }
        public ELSAVIO.Common.Enums.CanSignalInterpolation Interpolation
        {
            set { _CanSignal.interpolation = value; Modified = true; }
            get { return _CanSignal.interpolation; }
        }
        public string UnitDBC
        {
            set { _CanSignal.unitDBC = value; Modified = true; }
            get { return _CanSignal.unitDBC; }
        }
        public string Unit
        {
            set { _CanSignal.unit = value; Modified = true; }
            get { return _CanSignal.unit; }
        }
        public int StartBit
        {
            set { _CanSignal.startBit = value; Modified = true; }
            get { return _CanSignal.startBit; }
        }
        public int LengthBits
        {
            set { _CanSignal.lengthBits = value; Modified = true; }
            get { return _CanSignal.lengthBits; }
        }
        public ELSAVIO.Common.Enums.CanSignalEndianess Endianess
        {
            set { _CanSignal.endianess = value; Modified = true; }
            get { return _CanSignal.endianess; }
        }
        public ELSAVIO.Common.Enums.CanSignalValueType ValueType
        {
            set { _CanSignal.valueType = value; Modified = true; }
            get { return _CanSignal.valueType; }
        }

        /// <summary>
        /// Scaling values kept exactly as set; Init starts both at 0.0 and they are read from and
        /// written to the row as doubles.
        /// </summary>
        public double UnitFactor
        {
            set { _CanSignal.unitFactor = value; Modified = true; }
            get { return _CanSignal.unitFactor; }
        }
        public double UnitOffset
        {
            set { _CanSignal.unitOffset = value; Modified = true; }
            get { return _CanSignal.unitOffset; }
        }
        public float UpdateRate
        {
            set { _CanSignal.updateRate = value; Modified = true; }
            get { return _CanSignal.updateRate; }
        }

        /// <summary>
        /// The multiplexer properties hold their own start bit, length, endianess, value type and
        /// value; Init starts them at 0, Intel and unsigned.
        /// </summary>
        public int MultiplexerLengthBits
        {
            set { _CanSignal.multiplexerLengthBits = value; Modified = true; }
            get { return _CanSignal.multiplexerLengthBits; }
        }
        public int MultiplexerStartBit
        {
            set { _CanSignal.multiplexerStartBit = value; Modified = true; }
            get { return _CanSignal.multiplexerStartBit; }
        }
        public ELSAVIO.Common.Enums.CanSignalEndianess MultiplexerEndianess
        {
            set { _CanSignal.multiplexerEndianess = value; Modified = true; }
            get { return _CanSignal.multiplexerEndianess; }
        }
        public ELSAVIO.Common.Enums.CanSignalValueType MultiplexerValueType
        {
            set { _CanSignal.multiplexerValueType = value; Modified = true; }
            get { return _CanSignal.multiplexerValueType; }
        }
        public int MultiplexerValue
        {
            set { _CanSignal.multiplexerValue = value; Modified = true; }
            get { return _CanSignal.multiplexerValue; }
        }

     

        #endregion


    }
}
