/*
 * Holds one transducer's settings in a private struct and exposes them as COM-visible properties
 * whose setters raise the inherited Modified flag. Both constructors start from Init's defaults;
 * the DataRow constructor then overwrites most fields from the row, though not the serial number
 * or virtual database name. ToDataRow writes those same fields back, with a version stamp and a
 * parent id, into a row the caller supplies. Properties and Property give reflection-based access
 * to public properties outside the forbidden-name list, and Equals hands that same list to
 * Globals.IsEqual. Translate converts InputMode values to and from their display strings through
 * CNetInputChannel's table.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace lorbeVio
{
    /// <summary>
    /// AutoDual makes COM generate a dual class interface from this class's public members, and the
    /// fixed Guid is the COM class id, so changing it changes the identity under which COM clients
    /// find the class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("D62B97FA-508E-4a05-BBA5-424465CF5A7D"),
    ComVisible(true)]
    public class CNetTransducer : CNetBusinessObjectBase, zalteNia.INetTransducer
    {
        #region ////////////// CONSTANTS

        //Current storage Version
        internal const int STORAGE_TRANSDUCER_VERSION1 = 20130319;
        /// <summary>
        /// ToDataRow stamps VERSION2 into every row it writes; InitDataRow does not read the
        /// version column back.
        /// </summary>
        internal const int STORAGE_TRANSDUCER_VERSION2 = 20150319;

        #endregion //////////// CONSTANTS

        #region ////////////// MEMBERS

        /// <summary>
        /// This is a list of all public properties that SHOULD NOT be
        /// part automatic (reflection) processes like comparing transducers
        /// or generic copy procedures.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };
        /// <summary>
        /// All transducer state lives in this struct field, and every property reads or writes it
        /// directly. Because the field is a value type, assignments such as _Transducer.szModel =
        /// value change the field in place.
        /// </summary>
        private stTransducer _Transducer = new stTransducer();
        /// <summary>
        /// Built lazily by InitializeProperties on the first call to Properties or Property, and
        /// null until then; property name maps to reflection info.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Kept only so InitDataRow can read it; ToDataRow writes to whatever row it is given, not
        /// to this one.
        /// </summary>
        private DataRow _dr = null;
        #endregion ////////// MEMBERS

        #region ////////////// CONSTRUCTION/DESTRUCTION

        /// <summary>
        /// Produces a transducer with Init's defaults and a freshly generated database id, with
        /// Modified left false.
        /// </summary>
        public CNetTransducer()
        {
            Init();
        }

        public CNetTransducer(DataRow dr)
        {
            // Must be stored before InitDataRow runs, because InitDataRow reads every field from
            // _dr.
            _dr = dr;
            InitDataRow();
        }

        private void InitDataRow()
        {
            // Init runs first so that fields with no column here (serial number, virtual database
            // name) still get defaults, and Modified ends up false. If a lookup yields null,
            // Convert turns it into "" or 0, so the field gets an empty string or zero rather than
            // Init's default.
            Init();
            _Transducer.szModel = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._Model.ToString(), null));
            // The stored integer is cast straight to the enum with no range check, so a value with
            // no matching InputMode member is kept as it is.
            _Transducer.InputMode = (InputMode)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._InputMode.ToString(), null));
            _Transducer.fSensitivity = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._Sensitivity.ToString(), null));
            _Transducer.szUnit = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._Unit.ToString(), null));
            _Transducer.szCalibrationType = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._CalibrationType.ToString(), null));
            _Transducer.szComment = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._Comment.ToString(), null));
            _Transducer.fCalibrationValue = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._CalibrationValue.ToString(), null));
            _Transducer.fCalibrationBlocksize = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._CalibrationBlocksize.ToString(), null));
            _Transducer.fCalibrationSampleFrequency = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._CalibrationSampleFrequency.ToString(), null));
            _Transducer.fMasterCalSensitivity = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._MasterCalSensitivity.ToString(), null));
            _Transducer.szMasterCalComment = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._MasterCalComment.ToString(), null));
            _Transducer.szCalibrationComment = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._CalibrationComment.ToString(), null));
            _Transducer.szCalibrationDate = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._CalibrationDate.ToString(), null));
            _Transducer.szCalibrationDue = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._CalibrationDue.ToString(), null));
            _Transducer.szMasterCalDate = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._MasterCalDate.ToString(), null));
            _Transducer.szMasterCalDue = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._MasterCalDue.ToString(), null));
            // The id read from the row replaces the one Init generated, so a loaded transducer
            // keeps its stored identity.
            _Transducer.szDatabaseId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, TransducersColumns._Id.ToString(), null));
        }

        /// <summary>
        /// Writes every persisted field into the caller's row, with parentId going into the SetupId
        /// column. Returns true on success; on any exception it logs and returns false, and any
        /// columns set before the failure stay set. Serial number and virtual database name are not
        /// written, which matches what InitDataRow reads back. Modified is not reset here.
        /// </summary>
        public bool ToDataRow(DataRow dr, eCommitType commitType, string parentId)
        {
            bool ret;
            try
            {
                // The version constant is stored as its decimal string form.
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._VersionNumber.ToString(), STORAGE_TRANSDUCER_VERSION2.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._Id.ToString(), _Transducer.szDatabaseId);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._SetupId.ToString(), parentId);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._Model.ToString(), _Transducer.szModel);
                // The enum is stored as its integer value, matching the integer-to-enum cast in
                // InitDataRow.
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._InputMode.ToString(), Convert.ToInt32(_Transducer.InputMode));
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._Sensitivity.ToString(), _Transducer.fSensitivity);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._Unit.ToString(), _Transducer.szUnit);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._CalibrationType.ToString(), _Transducer.szCalibrationType);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._Comment.ToString(), _Transducer.szComment);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._CalibrationValue.ToString(), _Transducer.fCalibrationValue);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._CalibrationBlocksize.ToString(), _Transducer.fCalibrationBlocksize);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._CalibrationSampleFrequency.ToString(), _Transducer.fCalibrationSampleFrequency);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._MasterCalSensitivity.ToString(), _Transducer.fMasterCalSensitivity);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._MasterCalComment.ToString(), _Transducer.szMasterCalComment);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._CalibrationComment.ToString(), _Transducer.szCalibrationComment);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._CalibrationDate.ToString(), _Transducer.szCalibrationDate);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._CalibrationDue.ToString(), _Transducer.szCalibrationDue);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._MasterCalDate.ToString(), _Transducer.szMasterCalDate);
                DatabaseWrapper.SetDataRowFieldValue(dr, TransducersColumns._MasterCalDue.ToString(), _Transducer.szMasterCalDue);
                ret = true;
            }
            catch (Exception e)
            {
                // Logs the exception and reports failure to the caller instead of letting the
                // exception propagate.
                Logger.Error(e, 167, "ToDataRow");
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Sets every struct field to a default, for example sensitivity 1000 with unit "g" and
        /// calibration type "mV/EU". Each of the four dates is today's local time as an ISO string;
        /// since DateTime.Now is read once per field, the four values can differ by a few ticks.
        /// </summary>
        private void Init()
        {
            Modified = false;
            _Transducer.szSerialNumber = "";
            _Transducer.szModel = "";
            _Transducer.InputMode = InputMode.INPUTMODE_ICP;
            _Transducer.fSensitivity = 1000f;
            _Transducer.szUnit = "g";
            _Transducer.szCalibrationType = "mV/EU";
            _Transducer.szCalibrationDate = CNetDateTime.ConvertDateTimeToIsoString(DateTime.Now);
            _Transducer.szCalibrationDue = CNetDateTime.ConvertDateTimeToIsoString(DateTime.Now);
            _Transducer.szComment = "";
            _Transducer.fCalibrationValue = 0.0f;
            _Transducer.fCalibrationBlocksize = 1024.0f;
            _Transducer.fCalibrationSampleFrequency = 1024.0f;
            _Transducer.szMasterCalDate = CNetDateTime.ConvertDateTimeToIsoString(DateTime.Now);
            _Transducer.szMasterCalDue = CNetDateTime.ConvertDateTimeToIsoString(DateTime.Now);
            _Transducer.fMasterCalSensitivity = 1.0f;
            _Transducer.szMasterCalComment = "";
            _Transducer.szCalibrationComment = "";
            // Each Init call takes a new id from DBHelper.CreateNewId, and the DataRow path then
            // replaces it with the stored id.
            _Transducer.szDatabaseId = DBHelper.CreateNewId();
            _Transducer.szVirtualDatabaseName = "";
        }
        #endregion ////////// CONSTRUCTION

        #region ////////////// INTERFACES

        public bool Copy(zalteNia.INetTransducer Input)
        {
            return true;
        }

        /// <summary>
        /// Returns names in the dictionary's key order. Property(int) indexes the same dictionary's
        /// Values, and a Dictionary's keys and values enumerate in matching order, so name i here
        /// corresponds to Property(i).
        /// </summary>
        public string[] Properties
        {
            get
            {
                // Make sure that properties have been initialized
                InitializeProperties();

                // Return names of all public properties as a string array
                return _Properties.Keys.ToArray<string>();
            }
        }

        /// <summary>
        /// Looks up one property either by position (an Int32) or by name (a string). The type test
        /// is an exact match, so an Int16, Int64 or any other index type falls through both
        /// branches and returns null. For example, Property(0) returns a wrapper over the first
        /// entry that Properties lists.
        /// </summary>
        public zalteNia.INetProperty Property(object Index)
        {
            // Local declaration(s)
            CNetProperty prop = null;
            Int32 i = 0;
            string sPropName = "";
            Type t = typeof(Int32);
            Type t2 = typeof(string);

            // Make sure that properties have been initialized
            InitializeProperties();

            // This can be null only when GetProperties returned null, because InitializeProperties
            // returns before creating the dictionary in that case.
            if (_Properties == null)
                return null;

            if (Index == null)
            {
                return null;
            }
            else
            {
                Type t1 = Index.GetType();

                if (t1.Equals(t))
                {
                    i = Convert.ToInt32(Index);
                    // Rejects positions outside 0..Count-1; with 17 exposed properties, 17 or -1
                    // returns null.
                    if (i < 0 || i >= _Properties.Count)
                        return null;
                    PropertyInfo pi = _Properties.Values.ElementAt(i);
                    prop = new CNetProperty(pi, this);
                }
                else if (t1.Equals(t2))
                {
                    sPropName = (string)Index;
                    // The dictionary indexer throws KeyNotFoundException for a name that is
                    // absent, including any forbidden name such as "Id", instead of returning
                    // null.
                    PropertyInfo pi = _Properties[sPropName];
                    prop = new CNetProperty(pi, this);
                }
            }

            return prop;
        }

        /// <summary>
        /// Runs its body once, and returns at once when the dictionary already exists. It reflects
        /// over typeof(CNetTransducer) rather than GetType(), so a derived type's extra properties
        /// are not included.
        /// </summary>
        private void InitializeProperties()
        {
            // Local declaration(s)
            PropertyInfo[] propinfo = null;

            // Get the properties of this class
            if (_Properties != null)
                return;
            // GetProperties() returns public properties, including inherited ones, so base-class
            // properties need to be listed in _ForbiddenPublicProperties to be kept out.
            propinfo = typeof(CNetTransducer).GetProperties();

            // Make sure no nulls are returned or have members
            if (propinfo == null)
                return;

            // Initialize "all-public-properties" dictionary
            _Properties = new Dictionary<string, PropertyInfo>();

            // Add all public property info objects to the "all-public-properties" collection
            foreach (PropertyInfo pi in propinfo)
            {
                // Only include properties that are not marked as forbidden
                if (!_ForbiddenPublicProperties.Contains(pi.Name))
                {
                    // A name in _ForbiddenPublicProperties, such as "Properties" itself, is
                    // skipped, so it can be neither listed nor fetched by name.
                    _Properties.Add(pi.Name, pi);
                }
            }
        }

        #endregion ////////// INTERFACES

        #region ////////////// PROPERTIES

        /// <summary>
        /// Like the other string getters here, it turns a null backing value into "" and stores it
        /// back, so callers never get null, and this normalization does not set Modified. The
        /// serial number is neither read from nor written to a DataRow.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                if (string.IsNullOrEmpty(_Transducer.szSerialNumber)) _Transducer.szSerialNumber = "";
                return _Transducer.szSerialNumber;
            }
            set
            {
                _Transducer.szSerialNumber = value;
                Modified = true;
            }
        }

        public string Model
        {
            get
            {
                if (string.IsNullOrEmpty(_Transducer.szModel)) _Transducer.szModel = "";
                return _Transducer.szModel;
            }
            set
            {
                _Transducer.szModel = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Setters here, and on every other property, mark the object modified even when the new
        /// value equals the old one.
        /// </summary>
        public InputMode InputMode
        {
            get
            {
                return _Transducer.InputMode;
            }
            set
            {
                _Transducer.InputMode = value;
                Modified = true;
            }
        }

        public float Sensitivity
        {
            get
            {
                return _Transducer.fSensitivity;
            }
            set
            {
                _Transducer.fSensitivity = value;
                Modified = true;
            }
        }

        public string Unit
        {
            get
            {
                if (string.IsNullOrEmpty(_Transducer.szUnit)) _Transducer.szUnit = "";
                return _Transducer.szUnit;
            }
            set
            {
                _Transducer.szUnit = value;
                Modified = true;
            }
        }

        public string CalibrationType
        {
            get
            {
                if (string.IsNullOrEmpty(_Transducer.szCalibrationType)) _Transducer.szCalibrationType = "";
                return _Transducer.szCalibrationType;
            }
            set
            {
                _Transducer.szCalibrationType = value;
                Modified = true;
            }
        }

        /// <summary>
        /// The date is kept as an ISO string; the getter parses it on each read and the setter
        /// formats the value through CNetDateTime before storing it.
        /// </summary>
        public DateTime CalibrationDate
        {
            get
            {
                DateTime dt = CNetDateTime.ConvertIsoStringToDateTime(_Transducer.szCalibrationDate);
                return dt;
            }
            set
            {
                _Transducer.szCalibrationDate = CNetDateTime.ConvertDateTimeToIsoString(value);
                Modified = true;
            }
        }

        public DateTime CalibrationDue
        {
            get
            {
                DateTime dt = CNetDateTime.ConvertIsoStringToDateTime(_Transducer.szCalibrationDue);
                return dt;
            }
            set
            {
                _Transducer.szCalibrationDue = CNetDateTime.ConvertDateTimeToIsoString(value);
                Modified = true;
            }
        }

        public string Comment
        {
            get
            {
                if (string.IsNullOrEmpty(_Transducer.szComment)) _Transducer.szComment = "";
                return _Transducer.szComment;
            }
            set
            {
                _Transducer.szComment = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Defaults to 0 in Init; a value loaded from a row can also come in as 0 through the
        /// Convert path.
        /// </summary>
        public float CalibrationValue
        {
            get
            {
                return _Transducer.fCalibrationValue;
            }
            set
            {
                _Transducer.fCalibrationValue = value;
                Modified = true;
            }
        }

        public float CalibrationBlocksize
        {
            get
            {
                return _Transducer.fCalibrationBlocksize;
            }
            set
            {
                _Transducer.fCalibrationBlocksize = value;
                Modified = true;
            }
        }

        public float CalibrationSampleFrequency
        {
            get
            {
                return _Transducer.fCalibrationSampleFrequency;
            }
            set
            {
                _Transducer.fCalibrationSampleFrequency = value;
                Modified = true;
            }
        }

        public DateTime MasterCalDate
        {
            get
            {
                DateTime dt = CNetDateTime.ConvertIsoStringToDateTime(_Transducer.szMasterCalDate);
                return dt;
            }
            set
            {
                _Transducer.szMasterCalDate = CNetDateTime.ConvertDateTimeToIsoString(value);
                Modified = true;
            }
        }

        public DateTime MasterCalDue
        {
            get
            {
                DateTime dt = CNetDateTime.ConvertIsoStringToDateTime(_Transducer.szMasterCalDue);
                return dt;
            }
            set
            {
                _Transducer.szMasterCalDue = CNetDateTime.ConvertDateTimeToIsoString(value);
                Modified = true;
            }
        }

        public float MasterCalSensitivity
        {
            get
            {
                return _Transducer.fMasterCalSensitivity;
            }
            set
            {
                _Transducer.fMasterCalSensitivity = value;
                Modified = true;
            }
        }

        public string MasterCalComment
        {
            get
            {
                if (string.IsNullOrEmpty(_Transducer.szMasterCalComment)) _Transducer.szMasterCalComment = "";
                return _Transducer.szMasterCalComment;
            }
            set
            {
                _Transducer.szMasterCalComment = value;
                Modified = true;
            }
        }

        public string CalibrationComment
        {
            get
            {
                if (string.IsNullOrEmpty(_Transducer.szCalibrationComment)) _Transducer.szCalibrationComment = "";
                return _Transducer.szCalibrationComment;
            }
            set
            {
                _Transducer.szCalibrationComment = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Unlike the string properties above, this getter returns the raw field without null
        /// normalization. The value is written to the _Id column, and "DatabaseId" is not in the
        /// forbidden list, so it is visible through Properties and takes part in Equals.
        /// </summary>
        public string DatabaseId
        {
            get
            {
                return _Transducer.szDatabaseId;
            }
            set
            {
                _Transducer.szDatabaseId = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Not persisted by ToDataRow, and listed as forbidden, so it is left out of reflection
        /// access and is passed to Globals.IsEqual with the other forbidden names.
        /// </summary>
        public string VirtualDatabaseName
        {
            get
            {
                return _Transducer.szVirtualDatabaseName;
            }
            set
            {
                _Transducer.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        #endregion ////////// PROPERTIES

        #region ////////////// METHODS

        /// <summary>
        /// Returns false for null; otherwise the result comes from Globals.IsEqual, which receives
        /// the forbidden-name list as an array. This overload takes the interface type and does not
        /// override object.Equals.
        /// </summary>
        public bool Equals(zalteNia.INetTransducer other)
        {
            bool bIsEqual = false;

            if (other != null)
                bIsEqual = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());

            return bIsEqual;
        }

        public zalteNia.INetTransducer Clone()
        {
            // Relies on the generic Clone of the base business object, instantiated for this
            // concrete type.
            return base.Clone<CNetTransducer>();
        }

        /// <summary>
        /// Only InputMode is handled: the numeric value is used as a key into
        /// CNetInputChannel.m_InputModeStrings. For any other type it returns "".
        /// </summary>
        public String Translate(Int64 t, Type PropType)
        {
            String strRet = "";
            if (PropType == typeof(InputMode))
            {
                strRet = CNetInputChannel.m_InputModeStrings[t];
            }
            return strRet;
        }


        /// <summary>
        /// Reverse of the other Translate: it scans the InputMode string table and returns the key
        /// of the first entry whose text equals t (an ordinal, case-sensitive compare). It returns
        /// -1 for null or empty input, for a type other than InputMode, or when nothing matches.
        /// </summary>
        public Int32 Translate(String t, Type PropType)
        {
            int iRet = -1;
            if (String.IsNullOrEmpty(t))
            {
            }
            else if (PropType == typeof(InputMode))
            {
                foreach (KeyValuePair<Int64, String> kvp in CNetInputChannel.m_InputModeStrings)
                {
                    if (t.Equals(kvp.Value))
                    {
                        // The Int64 key is narrowed to int for the return value.
                        iRet = (int)kvp.Key;
                        break;
                    }
                }
            }
            return iRet;
        }


        #endregion ////////// METHODS

        #region ////////////// COPIED TYPES
        /// <summary>
        /// Plain container for all transducer fields. The MarshalAs attributes describe how each
        /// field is marshalled, with strings as BSTRs, the enum as a 4-byte integer and the floats
        /// as 4-byte reals.
        /// </summary>
        private struct stTransducer
        {
            [MarshalAs(UnmanagedType.BStr)]
            public string szSerialNumber;
            [MarshalAs(UnmanagedType.BStr)]
            public string szModel;
            [MarshalAs(UnmanagedType.I4)]
            public InputMode InputMode;
            [MarshalAs(UnmanagedType.R4)]
            public float fSensitivity;
            [MarshalAs(UnmanagedType.BStr)]
            public string szUnit;
            [MarshalAs(UnmanagedType.BStr)]
            public string szCalibrationType;
            [MarshalAs(UnmanagedType.BStr)]
            public string szComment;
            [MarshalAs(UnmanagedType.R4)]
            public float fCalibrationValue;
            [MarshalAs(UnmanagedType.R4)]
            public float fCalibrationBlocksize;
            [MarshalAs(UnmanagedType.R4)]
            public float fCalibrationSampleFrequency;
            [MarshalAs(UnmanagedType.R4)]
            public float fMasterCalSensitivity;
            [MarshalAs(UnmanagedType.BStr)]
            public string szMasterCalComment;
            [MarshalAs(UnmanagedType.BStr)]
            public string szCalibrationComment;
            [MarshalAs(UnmanagedType.BStr)]
            public string szCalibrationDate;
            [MarshalAs(UnmanagedType.BStr)]
            public string szCalibrationDue;
            [MarshalAs(UnmanagedType.BStr)]
            public string szMasterCalDate;
            [MarshalAs(UnmanagedType.BStr)]
            public string szMasterCalDue;
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;
            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        }
        #endregion ////////// COPIED TYPES
    }
}
