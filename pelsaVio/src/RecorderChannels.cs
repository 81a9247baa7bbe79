/*
 * Stores and restores recorder channel records in a SQLite table through a CNetSqLiteDatabase that
 * the caller assigns to Database first. The nested RecorderChannel holds one row of settings plus
 * up to three float arrays, and Clear gives every field its default. AddRecorderChannel flattens a
 * record into paired column-name and value lists via PrepareInsertUpdateStatement and hands them
 * to CNetSqLiteWrapper.AddSqLite, with arrays turned into byte blobs and SignalRange and
 * Parameters serialized. GetRecorderChannel reverses this: it starts from a cleared record and
 * overwrites only the columns present in a query result. CreateTables and
 * GetRecorderChannelTableFieldNames handle table creation and column listing.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Data.SQLite;
using System.Runtime.InteropServices;

using velleNo;

namespace pelsaVio
{
    /// <summary>
    /// Exposed to COM with an automatically generated dual class interface and a fixed GUID, so COM
    /// clients bind to this class's public members; the members marked ComVisible(false) further
    /// down are left out of that interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Guid("5A793C51-1999-4794-971E-DE3ADBFE1C13")]
    public class RecorderChannels
    {

        /// <summary>
        /// This is a container for recorder channels.
        /// </summary>

        [Table(Name = "RecorderChannels")]
        public class RecorderChannel
        {
            /// <summary>
            /// Version stamp kept as one integer constant; _VERSION below points at the stamp
            /// currently in force.
            /// </summary>
            private static readonly int _VERSION1 = 20150715;
            /// <summary>
            /// Static readonly fields initialize in textual order, so _VERSION1 already holds
            /// 20150715 when it is copied here; declaring _VERSION above _VERSION1 would make it
            /// read 0.
            /// </summary>
            private static readonly int _VERSION = RecorderChannels.RecorderChannel._VERSION1;

            /// <summary>
            /// Only reports the class-wide stamp; nothing in this file copies it into the
            /// per-record VersionNumber column.
            /// </summary>
            public static int Version
            {
                get
                {
                    return RecorderChannels.RecorderChannel._VERSION;
                }
            }

            /// <summary>
            /// The Column attributes name each column with a leading underscore, but
            /// PrepareInsertUpdateStatement and GetRecorderChannel address columns by the bare
            /// property name ("Id", not "_Id"), so renaming a property means updating those string
            /// literals as well.
            /// </summary>
            [Column(Name = "_Id")]
            public string Id { get; set; }

            [Column(Name = "_RecorderId")]
            public string RecorderId { get; set; }

            [Column(Name = "_Name")]
            public string Name { get; set; }

            /// <summary>
            /// Clear sets this to 1000; GetRecorderChannel reads it with a direct (int) cast, so
            /// the stored value must come back boxed as exactly Int32.
            /// </summary>
            [Column(Name = "_FunctionType")]
            public int FunctionType { get; set; } // _FunctionType

            [Column(Name = "_RespDofNegative")]
            public bool RespDofNegative { get; set; } // _RespDofNegative

            /// <summary>
            /// Clear sets both ResponseChannel and ReferenceChannel to -1, which is also what a
            /// read keeps when the column is absent from the query result.
            /// </summary>
            [Column(Name = "_ResponseChannel")]
            public int ResponseChannel { get; set; } // _ResponseChannel

            [Column(Name = "_Response")]
            public string Response { get; set; }

            [Column(Name = "_ReferenceChannel")]
            public int ReferenceChannel { get; set; } // _ReferenceChannel

            [Column(Name = "_Reference")]
            public string Reference { get; set; }

            /// <summary>
            /// Besides describing the axis, this value decides whether XArray is saved at all:
            /// PrepareInsertUpdateStatement skips XArray while XAxisType equals 1100, the value
            /// Clear assigns.
            /// </summary>
            [Column(Name = "_XAxisType")]
            public int XAxisType { get; set; } // _XAxisType

            [Column(Name = "_XStart")]
            public float XStart { get; set; } // _XStart

            [Column(Name = "_XIncrement")]
            public float XIncrement { get; set; } // _XIncrement

            [Column(Name = "_XDimension")]
            public string XDimension { get; set; }

            [Column(Name = "_UnitX")]
            public string UnitX { get; set; }

            [Column(Name = "_Size")]
            public int Size { get; set; } // _Size

            /// <summary>
            /// Gates storage of YImagArray: the imaginary part is written only when this is true,
            /// although GetRecorderChannel reads YImagArray whenever the column holds a blob.
            /// </summary>
            [Column(Name = "_Complex")]
            public bool Complex { get; set; } // _Complex

            [Column(Name = "_YDimension")]
            public string YDimension { get; set; }

            [Column(Name = "_UnitY")]
            public string UnitY { get; set; }

            [Column(Name = "_AverageType")]
            public int AverageType { get; set; } // _AverageType

            [Column(Name = "_AveragingParameter")]
            public float AveragingParameter { get; set; } // _AveragingParameter

            [Column(Name = "_Averages")]
            public int Averages { get; set; } // _Averages

            [Column(Name = "_Overlap")]
            public float Overlap { get; set; } // _Overlap

            [Column(Name = "_WindowType")]
            public int WindowType { get; set; } // _WindowType

            [Column(Name = "_WindowParameter")]
            public float WindowParameter { get; set; } // _WindowParameter

            [Column(Name = "_MeasurementTime")]
            public string MeasurementTime { get; set; }

            [Column(Name = "_TestId")]
            public string TestId { get; set; }

            [Column(Name = "_FunctionQualifier")]
            public string FunctionQualifier { get; set; }

            [Column(Name = "_AcousticWeighting")]
            public string AcousticWeighting { get; set; }

            [Column(Name = "_Environment")]
            public string Environment { get; set; }

            [Column(Name = "_UserId")]
            public string UserId { get; set; }

            [Column(Name = "_Order")]
            public float Order { get; set; } // _Order

            [Column(Name = "_RPM")]
            public float RPM { get; set; } // _RPM

            [Column(Name = "_Z")]
            public float Z { get; set; } // _Z

            [Column(Name = "_ZDimension")]
            public string ZDimension { get; set; }

            [Column(Name = "_UnitZ")]
            public string UnitZ { get; set; }

            [Column(Name = "_winForceExponentialParameter")]
            public float winForceExponentialParameter { get; set; }

            [Column(Name = "_BandwidthCorrectionFactor")]
            public float BandwidthCorrectionFactor { get; set; } // _BandwidthCorrectionFactor

            [Column(Name = "_OctaveType")]
            public int OctaveType { get; set; }

            [Column(Name = "_Power")]
            public int Power { get; set; } // _Power

            [Column(Name = "_Overload")]
            public int Overload { get; set; } // _Overload

            [Column(Name = "_StorageUnitX")]
            public string StorageUnitX { get; set; }

            [Column(Name = "_StorageUnitY")]
            public string StorageUnitY { get; set; }

            [Column(Name = "_ClsidLoader")]
            public string ClsidLoader { get; set; }

            [Column(Name = "_ChannelFileID")]
            public string ChannelFileID { get; set; } // _ChannelFileID

            [Column(Name = "_IsUncompleted")]
            public bool IsUncompleted { get; set; } // _IsUncompleted

            [Column(Name = "_IsUsefullData")]
            public bool IsUsefullData { get; set; } // _IsUsefullData

            [Column(Name = "_CompressionFactor")]
            public float CompressionFactor { get; set; } // _CompressionFactor

            [Column(Name = "_CheckOnUnicId")]
            public bool CheckOnUnicId { get; set; } // _CheckOnUnicId

            [Column(Name = "_FileSamples")]
            public int FileSamples { get; set; } // _FileSamples

            [Column(Name = "_Usage")]
            public int Usage { get; set; } // _Usage

            [Column(Name = "_SoftwareRevision")]
            public string SoftwareRevision { get; set; }

            [Column(Name = "_OriginWorkspace")]
            public string OriginWorkspace { get; set; } // _OriginWorkspace

            [Column(Name = "_dBRef")]
            public float dBRef { get; set; } // _dBRef

            /// <summary>
            /// Clear sets 105; on read, a null field value is skipped, so the record keeps 105
            /// instead of failing the (int) cast.
            /// </summary>
            [Column(Name = "_WeightingType")]
            public int WeightingType { get; set; } // _WeightingType

            [Column(Name = "_ForceExponentialParameter")]
            public float ForceExponentialParameter { get; set; } // _ForceExponentialParameter


            /// A SignalRange object provides properties for range settings of 
            /// single channel measurements.

            [Column(Name = "_SignalRange")]
            private CNetSqLiteMeasurements.CManagedSqLiteSignalRange _signalRange = new CNetSqLiteMeasurements.CManagedSqLiteSignalRange();

            /// <summary>
            /// Saved under the "SignalRange" column as the result of Serialize and restored with
            /// Deserialize on read. The setter accepts any instance, but
            /// PrepareInsertUpdateStatement calls Serialize on it, so it must not be null when a
            /// record is saved.
            /// </summary>
            public CNetSqLiteMeasurements.CManagedSqLiteSignalRange SignalRange
            {
                get
                {
                    return this._signalRange;
                }
                set
                {
                    this._signalRange = value;
                }
            }

            /// A Parameters object provides a generic method for user- or instrument-defined 
            /// properties on a single channel measurement.

            [Column(Name = "_Parameters")]
            private CNetSqLiteMeasurements.CManagedSqLiteParameters _parameters = new CNetSqLiteMeasurements.CManagedSqLiteParameters();

            /// <summary>
            /// Handled exactly like SignalRange: serialized on save, deserialized on read only when
            /// the column holds a byte array, and it must be non-null when AddRecorderChannel is
            /// called.
            /// </summary>
            public CNetSqLiteMeasurements.CManagedSqLiteParameters Parameters
            {
                get
                {
                    return this._parameters;
                }
                set
                {
                    this._parameters = value;
                }
            }

            /// <summary>
            /// Saved as a blob of raw float bytes only when non-null and XAxisType is not 1100;
            /// otherwise the column is left out of the insert and a later read leaves this null.
            /// </summary>
            [Column(Name = "_XArray")]
            public float[] XArray { get; set; }

            /// <summary>
            /// Saved whenever it is non-null, independent of XAxisType and Complex; on read, a blob
            /// shorter than four bytes leaves it null.
            /// </summary>
            [Column(Name = "_YRealArray")]
            public float[] YRealArray { get; set; }

            /// <summary>
            /// Saved only when Complex is true and the array is non-null, so setting YImagArray on
            /// a record with Complex false stores nothing.
            /// </summary>
            [Column(Name = "_YImagArray")]
            public float[] YImagArray { get; set; }

            /// <summary>
            /// Not touched by Clear, so a new record carries 0 here until the caller assigns a
            /// value; it is the first column PrepareInsertUpdateStatement emits.
            /// </summary>
            [Column(Name = "_VersionNumber")]
            public int VersionNumber { get; set; }

            /// <summary>
            /// Clear sets 0x09; read back with a (long) cast, so the field value must come back
            /// boxed as Int64.
            /// </summary>
            [Column(Name = "_NameId")]
            public long NameId { get; set; }

            /// <summary>
            /// Default comes from ProjectBrowserHelper.FlagsDefaultValue; like NameId it is read
            /// back with a direct (long) cast.
            /// </summary>
            [Column(Name = "_Flags")]
            public long Flags { get; set; }

            /// <summary>
            /// Typed as object so it can hold DBNull.Value, the default from Clear; the value is
            /// passed to the insert as-is and read back without conversion, so callers may get
            /// DBNull instead of a string.
            /// </summary>
            [Column(Name = "_GroupName")]
            public object GroupName { get; set; } // Group name to make a common reference of channels

            /// <summary>
            /// Resets the data structure to its initial values.
            /// </summary>
            public void Clear()
            {
                // Every property except VersionNumber is reset here, so adding a property means
                // adding a default here too, or new and re-read records inherit the CLR default
                // instead.
                this.Id = string.Empty;
                this.RecorderId = string.Empty;
                this.Name = string.Empty;
                this.FunctionType = 1000;
                this.RespDofNegative = false;
                this.ResponseChannel = -1;
                this.Response = string.Empty;
                this.ReferenceChannel = -1;
                this.Reference = string.Empty;
                // With XAxisType at 1100 a freshly cleared record never stores XArray, even if
                // XArray is filled later, unless XAxisType is also changed.
                this.XAxisType = 1100;
                this.XStart = 0.0f;
                // XStart 0 with XIncrement 1 gives an axis of 0, 1, 2, … when no explicit XArray
                // is present.
                this.XIncrement = 1.0f;
                this.XDimension = string.Empty;
                this.UnitX = string.Empty;
                this.Size = 0;
                // Complex false here means YImagArray is not saved for default records.
                this.Complex = false;
                this.YDimension = string.Empty;
                this.UnitY = string.Empty;
                this.AverageType = 1200;
                this.AveragingParameter = 0.0f;
                this.Averages = 0;
                this.Overlap = 0.0f;
                this.WindowType = 1301;
                // The integer literal 1 is widened to 1.0f for the float property.
                this.WindowParameter = 1;
                this.MeasurementTime = string.Empty;
                this.TestId = string.Empty;
                this.FunctionQualifier = string.Empty;
                // AcousticWeighting is the one string property whose default is not empty.
                this.AcousticWeighting = "Off";
                this.Environment = string.Empty;
                this.UserId = string.Empty;
                this.Order = 0;
                this.RPM = 0;
                this.Z = 0;
                this.ZDimension = string.Empty;
                this.UnitZ = string.Empty;
                this.winForceExponentialParameter = 0;
                this.BandwidthCorrectionFactor = 1;
                this.OctaveType = 0;

                // Power and BandwidthCorrectionFactor default to 1 and Overload to 0.
                this.Power = 1;
                this.Overload = 0;
                this.StorageUnitX = string.Empty;
                this.StorageUnitY = string.Empty;
                this.ClsidLoader = string.Empty;
                this.ChannelFileID = string.Empty;
                this.IsUncompleted = false;
                this.IsUsefullData = false;
                // CompressionFactor defaults to 1.0f.
                this.CompressionFactor = 1.0f;
                this.CheckOnUnicId = false;
                this.FileSamples = 0;
                this.Usage = 0;
                this.SoftwareRevision = string.Empty;
                this.OriginWorkspace = string.Empty;
                this.dBRef = 0;
                // This default survives a read whenever the WeightingType column is missing or
                // holds null.
                this.WeightingType = 105;
                this.ForceExponentialParameter = 0;
                // New instances replace the SignalRange and Parameters objects rather than
                // resetting them, so any object a caller still holds from before Clear keeps its
                // old contents and is detached from this record.
                this.SignalRange = new CNetSqLiteMeasurements.CManagedSqLiteSignalRange();
                this.Parameters = new CNetSqLiteMeasurements.CManagedSqLiteParameters();

                // Null arrays are what keep the blob columns out of the insert in
                // PrepareInsertUpdateStatement.
                this.XArray = null;
                this.YRealArray = null;
                this.YImagArray = null;

                this.NameId = 0x09;
                this.Flags = ProjectBrowserHelper.FlagsDefaultValue;
                // DBNull.Value rather than null, so the insert passes a database null for
                // GroupName.
                this.GroupName = System.DBNull.Value;
            }
            /// <summary>
            /// Default constructor. Initializes the private instance variable with its class defaults.
            /// </summary>
            public RecorderChannel()
            {
                // All defaults live in Clear; the field initializers of _signalRange and
                // _parameters run first and are then replaced by the fresh instances Clear
                // assigns.
                this.Clear();
            }
        }

        /// <summary>
        /// Matches the Table attribute name and is the name GetRecorderChannelTableFieldNames uses;
        /// AddRecorderChannel instead takes its table name from the caller.
        /// </summary>
        public static string TableName
        {
            get
            {
                return "RecorderChannels";
            }
        }

        /// <summary>
        /// Returns an empty string when either Database or its Session is missing; it always
        /// reports the main session's file, even when GetRecorderChannel would use the references
        /// session.
        /// </summary>
        public string DatabaseFilename
        {
            get
            {
                // Both checks are needed: a Database with no open Session would otherwise throw on
                // FileName.
                if (this.Database != null && this.Database.Session != null)
                    return this.Database.Session.FileName;

                return string.Empty;
            }
        }

        /// <summary>
        /// Contains the global database containing all RecorderChannels records.
        /// </summary>
        private CNetSqLiteDatabase _Database = null;

        /// <summary>
        /// External property to set up the internal database.
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get
            {
                return _Database;
            }
            set
            {
                _Database = value;
            }
        }

        /// <summary>
        /// Creates the table to store recorder channels.
        /// </summary>
        public bool CreateTables()
        {
            // The CREATE statement text comes from ProjectBrowserHelper, so the column set of the
            // table is defined there, not by the Column attributes in this class.
            string sql = ProjectBrowserHelper.RecorderChannelsTableCreate;

            // Database and its Session must be set before this call; a null Database throws
            // NullReferenceException here, since this method does no null check.
            using (SQLiteCommand cmd = new SQLiteCommand(sql, this.Database.Session))
            {
                // Returns true only when ExecuteNonQuery reports exactly 0 affected rows; a
                // failing statement raises an SQLiteException instead of returning false.
                return cmd.ExecuteNonQuery() == 0;
            }
        }

        /// <summary>
        /// Add a new recorderChannel entry to the database.
        /// </summary>
        /// <param name="recorderChannel">
        /// The recorderChannel object to add to the database.
        /// </param>
        /// <param name="strTable">
        /// The table to work on.
        /// </param>
        /// <returns>
        /// Returns true if everything is correct, false otherwise.
        /// </returns>
        public bool AddRecorderChannel(RecorderChannel recorderChannel, string strTable)
        {
            // Returns false without touching the database when strTable is null or empty or when
            // no database session exists; otherwise the result is whatever AddSqLite reports.
            bool result = false;
            List<string> columnNames = new List<string>();
            List<object> columnValues = new List<object>();

            // strTable is used as given, so a caller may write to a table other than TableName.
            if (!string.IsNullOrEmpty(strTable))
            {
                // Short-circuit order matters: the record is only flattened once a session is
                // known to exist, and a null recorderChannel throws inside
                // PrepareInsertUpdateStatement, which in this file always returns true.
                if (this._Database != null && this._Database.Session != null && this.PrepareInsertUpdateStatement(recorderChannel, ref columnNames, ref columnValues))
                {
                    // Column names and values are passed as two parallel lists; AddSqLite relies
                    // on index i of one matching index i of the other.
                    result = CNetSqLiteWrapper.AddSqLite(this._Database.Session, strTable, columnNames, columnValues, null, false);
                }
            }

            return result;
        }

        /// <summary>
        /// Prepares the values from the recorderChannel class for the sql command.
        /// </summary>
        /// <param name="recorderChannel">
        /// The recorderChannel object to set up.
        /// </param>
        /// <param name="cNames">
        /// The list of column names to work on. It includes string based information.
        /// </param>
        /// <param name="cValues">
        /// The list of values to fill with data. It includes numerical based information.
        /// </param>
        /// <returns>
        /// True if everything is correct, false otherwise.
        /// </returns>
        [ComVisible(false)]
        private bool PrepareInsertUpdateStatement(RecorderChannel recorderChannel, ref List<string> cNames, ref List<object> cValues)
        {
            // Both ref lists are replaced outright, so anything the caller placed in them
            // beforehand is discarded.
            cNames = new List<string>();
            cValues = new List<object>();

            // Each call adds one name and one value together to keep the two lists aligned; a new
            // column must be added as a pair, and its name must match what GetRecorderChannel
            // looks up.
            cNames.Add("VersionNumber"); cValues.Add(recorderChannel.VersionNumber);
            cNames.Add("Id"); cValues.Add(recorderChannel.Id);
            cNames.Add("RecorderId"); cValues.Add(recorderChannel.RecorderId);
            cNames.Add("Name"); cValues.Add(recorderChannel.Name);
            cNames.Add("FunctionType"); cValues.Add(recorderChannel.FunctionType);
            cNames.Add("RespDofNegative"); cValues.Add(recorderChannel.RespDofNegative);
            cNames.Add("ResponseChannel"); cValues.Add(recorderChannel.ResponseChannel);
            cNames.Add("Response"); cValues.Add(recorderChannel.Response);
            cNames.Add("ReferenceChannel"); cValues.Add(recorderChannel.ReferenceChannel);
            cNames.Add("Reference"); cValues.Add(recorderChannel.Reference);
            cNames.Add("XAxisType"); cValues.Add(recorderChannel.XAxisType);
            cNames.Add("XStart"); cValues.Add(recorderChannel.XStart);
            cNames.Add("XIncrement"); cValues.Add(recorderChannel.XIncrement);
            cNames.Add("XDimension"); cValues.Add(recorderChannel.XDimension);
            cNames.Add("UnitX"); cValues.Add(recorderChannel.UnitX);
            cNames.Add("Size"); cValues.Add(recorderChannel.Size);
            cNames.Add("Complex"); cValues.Add(recorderChannel.Complex);
            cNames.Add("YDimension"); cValues.Add(recorderChannel.YDimension);
            cNames.Add("UnitY"); cValues.Add(recorderChannel.UnitY);
            cNames.Add("AverageType"); cValues.Add(recorderChannel.AverageType);
            cNames.Add("AveragingParameter"); cValues.Add(recorderChannel.AveragingParameter);
            cNames.Add("Averages"); cValues.Add(recorderChannel.Averages);
            cNames.Add("Overlap"); cValues.Add(recorderChannel.Overlap);
            cNames.Add("WindowType"); cValues.Add(recorderChannel.WindowType);
            cNames.Add("WindowParameter"); cValues.Add(recorderChannel.WindowParameter);
            cNames.Add("MeasurementTime"); cValues.Add(recorderChannel.MeasurementTime);
            cNames.Add("TestId"); cValues.Add(recorderChannel.TestId);
            cNames.Add("FunctionQualifier"); cValues.Add(recorderChannel.FunctionQualifier);
            cNames.Add("AcousticWeighting"); cValues.Add(recorderChannel.AcousticWeighting);
            cNames.Add("Environment"); cValues.Add(recorderChannel.Environment);
            cNames.Add("UserId"); cValues.Add(recorderChannel.UserId);
            cNames.Add("Order"); cValues.Add(recorderChannel.Order);
            cNames.Add("RPM"); cValues.Add(recorderChannel.RPM);
            cNames.Add("Z"); cValues.Add(recorderChannel.Z);
            cNames.Add("ZDimension"); cValues.Add(recorderChannel.ZDimension);
            cNames.Add("UnitZ"); cValues.Add(recorderChannel.UnitZ);
            cNames.Add("winForceExponentialParameter"); cValues.Add(recorderChannel.winForceExponentialParameter);
            cNames.Add("BandwidthCorrectionFactor"); cValues.Add(recorderChannel.BandwidthCorrectionFactor);
            cNames.Add("OctaveType"); cValues.Add(recorderChannel.OctaveType);
            cNames.Add("Power"); cValues.Add(recorderChannel.Power);
            cNames.Add("Overload"); cValues.Add(recorderChannel.Overload);
            cNames.Add("StorageUnitX"); cValues.Add(recorderChannel.StorageUnitX);
            cNames.Add("StorageUnitY"); cValues.Add(recorderChannel.StorageUnitY);
            cNames.Add("ClsidLoader"); cValues.Add(recorderChannel.ClsidLoader);
            cNames.Add("ChannelFileID"); cValues.Add(recorderChannel.ChannelFileID);
            cNames.Add("IsUncompleted"); cValues.Add(recorderChannel.IsUncompleted);
            cNames.Add("IsUsefullData"); cValues.Add(recorderChannel.IsUsefullData);
            cNames.Add("CompressionFactor"); cValues.Add(recorderChannel.CompressionFactor);
            cNames.Add("CheckOnUnicId"); cValues.Add(recorderChannel.CheckOnUnicId);
            cNames.Add("FileSamples"); cValues.Add(recorderChannel.FileSamples);
            cNames.Add("Usage"); cValues.Add(recorderChannel.Usage);
            cNames.Add("SoftwareRevision"); cValues.Add(recorderChannel.SoftwareRevision);
            cNames.Add("OriginWorkspace"); cValues.Add(recorderChannel.OriginWorkspace);
            cNames.Add("dBRef"); cValues.Add(recorderChannel.dBRef);
            cNames.Add("WeightingType"); cValues.Add(recorderChannel.WeightingType);
            cNames.Add("ForceExponentialParameter"); cValues.Add(recorderChannel.ForceExponentialParameter);
            // SignalRange and Parameters are stored through their own Serialize results;
            // GetRecorderChannel only restores them when the column comes back as a byte array.
            cNames.Add("SignalRange"); cValues.Add(recorderChannel.SignalRange.Serialize());
            cNames.Add("Parameters"); cValues.Add(recorderChannel.Parameters.Serialize());

            // array - do not add it if it is not filled with data
            if (recorderChannel.XAxisType != 1100)
                if (recorderChannel.XArray != null)
                {
                    // Example: XAxisType 1100 with a 512-element XArray writes no XArray column,
                    // so reading the row back yields XArray null; with any other XAxisType the 512
                    // floats are stored as a blob via ConvertFloatToByteArray.
                    cNames.Add("XArray");
                    cValues.Add(CNetSqLiteWrapper.ConvertFloatToByteArray(recorderChannel.XArray));
                }

            // Only the null check applies here, so an empty YRealArray is still written, as a
            // zero-length blob that GetRecorderChannel turns back into null.
            if (recorderChannel.YRealArray != null)
            {
                cNames.Add("YRealArray");
                cValues.Add(CNetSqLiteWrapper.ConvertFloatToByteArray(recorderChannel.YRealArray));
            }

            // complex array - do not add it if it is not filled with data
            if (recorderChannel.Complex == true)
            {
                // Both conditions are required: Complex true and a non-null YImagArray.
                if (recorderChannel.YImagArray != null)
                {
                    cNames.Add("YImagArray");
                    cValues.Add(CNetSqLiteWrapper.ConvertFloatToByteArray(recorderChannel.YImagArray));
                }
            }


            // These three always follow the optional array columns, so their list positions move
            // by up to three depending on which arrays were added.
            cNames.Add("NameId"); cValues.Add(recorderChannel.NameId);
            cNames.Add("Flags"); cValues.Add(recorderChannel.Flags);
            // GroupName goes in as the raw object, DBNull.Value for default records.
            cNames.Add("GroupName"); cValues.Add(recorderChannel.GroupName);
            // No path returns false, so AddRecorderChannel's result depends on the session checks
            // and AddSqLite alone.
            return true;
        }

        /// <summary>
        /// Gets a recorderChannel entry out of an sql command result.
        /// </summary>
        /// <param name="cQueryResult">
        /// The sql command result with the data to restore.
        /// </param>
        /// <returns>
        /// Returns the recorderChannel object with all its data.
        /// </returns>
        public RecorderChannel GetRecorderChannel(CNetSqLiteQueryResult cQueryResult)
        {
            // Data base action result as objects
            System.Object cValueObject;
            // Reused for each blob column below.
            byte[] cValueByteArray;

            // Array analysis
            float[] tmpArrayFloat;
            // cSize ends up as the element count: blob length divided by cSize1, the four bytes of
            // one float.
            long cSize;  // Pointer step size
            long cSize1; // Pointer step of one array element

            // Stays null if the method returns early because no database or session is available.
            RecorderChannel cRecorderChannel = null;
            int nFieldIndex = -1;

            // Active database
            SQLiteConnection cDatabaseSession = null;

            // Guarantees, that the cDatabaseSession is either on a real or a global reference  
            if (this._Database == null)
                return null;

            // The main session is the default source.
            cDatabaseSession = this._Database.Session;

            // When the references database is in use, its session is the one checked instead.
            if (this._Database.ReferencesDatabaseUsed)
                cDatabaseSession = this._Database.References.Session;

            // Session exists ?
            if (null == cDatabaseSession)
                return null;

            //___________________________________________________________________________________
            // Actions to read parts of Recorder tables

            cRecorderChannel = new RecorderChannel();

            // Read parameter fields
            nFieldIndex = cQueryResult.Contains("VersionNumber");
            // Each field follows the same pattern: Contains returns the column index or -1. Direct
            // casts such as (int) and (string) unbox, so they only succeed when FieldValues
            // returns exactly that type; an Int64 or DBNull value throws InvalidCastException, and
            // a null value throws for int but gives null for string.
            if (nFieldIndex != -1)
                cRecorderChannel.VersionNumber = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Id");
            if (nFieldIndex != -1)
                cRecorderChannel.Id = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("RecorderId");
            if (nFieldIndex != -1)
                cRecorderChannel.RecorderId = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Name");
            if (nFieldIndex != -1)
                cRecorderChannel.Name = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("FunctionType");
            if (nFieldIndex != -1)
                cRecorderChannel.FunctionType = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("RespDofNegative");
            // RespDofNegative, IsUncompleted, IsUsefullData and CheckOnUnicId go through
            // CNetSqLiteDatabase.GetAsBool instead of a cast.
            if (nFieldIndex != -1)
                cRecorderChannel.RespDofNegative = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("ResponseChannel");
            if (nFieldIndex != -1)
                cRecorderChannel.ResponseChannel = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Response");
            if (nFieldIndex != -1)
                cRecorderChannel.Response = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("ReferenceChannel");
            if (nFieldIndex != -1)
                cRecorderChannel.ReferenceChannel = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Reference");
            if (nFieldIndex != -1)
                cRecorderChannel.Reference = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("XAxisType");
            if (nFieldIndex != -1)
                cRecorderChannel.XAxisType = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("XStart");
            // Float columns use Convert.ToSingle, which accepts any numeric boxed type (a stored
            // double or integer converts), unlike the direct casts used for int and string
            // columns.
            if (nFieldIndex != -1)
                cRecorderChannel.XStart = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("XIncrement");
            if (nFieldIndex != -1)
                cRecorderChannel.XIncrement = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("XDimension");
            if (nFieldIndex != -1)
                cRecorderChannel.XDimension = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("UnitX");
            if (nFieldIndex != -1)
                cRecorderChannel.UnitX = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Size");
            if (nFieldIndex != -1)
                cRecorderChannel.Size = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Complex");
            // Unlike the other boolean columns, Complex uses a direct (bool) cast, so the field
            // value must come back boxed as Boolean.
            if (nFieldIndex != -1)
                cRecorderChannel.Complex = (bool)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("YDimension");
            if (nFieldIndex != -1)
                cRecorderChannel.YDimension = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("UnitY");
            if (nFieldIndex != -1)
                cRecorderChannel.UnitY = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("AverageType");
            if (nFieldIndex != -1)
                cRecorderChannel.AverageType = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("AveragingParameter");
            if (nFieldIndex != -1)
                cRecorderChannel.AveragingParameter = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("Averages");
            if (nFieldIndex != -1)
                cRecorderChannel.Averages = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Overlap");
            if (nFieldIndex != -1)
                cRecorderChannel.Overlap = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("WindowType");
            if (nFieldIndex != -1)
                cRecorderChannel.WindowType = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("WindowParameter");
            if (nFieldIndex != -1)
                cRecorderChannel.WindowParameter = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("MeasurementTime");
            if (nFieldIndex != -1)
                cRecorderChannel.MeasurementTime = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("TestId");
            if (nFieldIndex != -1)
                cRecorderChannel.TestId = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("FunctionQualifier");
            if (nFieldIndex != -1)
                cRecorderChannel.FunctionQualifier = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("AcousticWeighting");
            if (nFieldIndex != -1)
                cRecorderChannel.AcousticWeighting = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Environment");
            if (nFieldIndex != -1)
                cRecorderChannel.Environment = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("UserId");
            if (nFieldIndex != -1)
                cRecorderChannel.UserId = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Order");
            if (nFieldIndex != -1)
                cRecorderChannel.Order = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("RPM");
            if (nFieldIndex != -1)
                cRecorderChannel.RPM = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("Z");
            if (nFieldIndex != -1)
                cRecorderChannel.Z = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("ZDimension");
            if (nFieldIndex != -1)
                cRecorderChannel.ZDimension = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("UnitZ");
            if (nFieldIndex != -1)
                cRecorderChannel.UnitZ = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("winForceExponentialParameter");
            if (nFieldIndex != -1)
                cRecorderChannel.winForceExponentialParameter = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("BandwidthCorrectionFactor");
            if (nFieldIndex != -1)
                cRecorderChannel.BandwidthCorrectionFactor = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("OctaveType");
            // OctaveType alone among the int columns uses Convert.ToInt32, so a stored Int64 or
            // other numeric type is accepted here.
            if (nFieldIndex != -1)
                cRecorderChannel.OctaveType = Convert.ToInt32(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("Power");
            if (nFieldIndex != -1)
                cRecorderChannel.Power = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Overload");
            if (nFieldIndex != -1)
                cRecorderChannel.Overload = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("StorageUnitX");
            if (nFieldIndex != -1)
                cRecorderChannel.StorageUnitX = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("StorageUnitY");
            if (nFieldIndex != -1)
                cRecorderChannel.StorageUnitY = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("ClsidLoader");
            if (nFieldIndex != -1)
                cRecorderChannel.ClsidLoader = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("ChannelFileID");
            if (nFieldIndex != -1)
                cRecorderChannel.ChannelFileID = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("IsUncompleted");
            if (nFieldIndex != -1)
                cRecorderChannel.IsUncompleted = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("IsUsefullData");
            if (nFieldIndex != -1)
                cRecorderChannel.IsUsefullData = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("CompressionFactor");
            if (nFieldIndex != -1)
                cRecorderChannel.CompressionFactor = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("CheckOnUnicId");
            if (nFieldIndex != -1)
                cRecorderChannel.CheckOnUnicId = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("FileSamples");
            if (nFieldIndex != -1)
                cRecorderChannel.FileSamples = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Usage");
            if (nFieldIndex != -1)
                cRecorderChannel.Usage = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("SoftwareRevision");
            if (nFieldIndex != -1)
                cRecorderChannel.SoftwareRevision = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("OriginWorkspace");
            if (nFieldIndex != -1)
                cRecorderChannel.OriginWorkspace = (string)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("dBRef");
            if (nFieldIndex != -1)
                cRecorderChannel.dBRef = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("WeightingType");
            // WeightingType is the only scalar column with a null check; a null value leaves the
            // default 105 in place.
            if (nFieldIndex != -1)
                if (cQueryResult.FieldValues(nFieldIndex) != null)
                    cRecorderChannel.WeightingType = (int)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("ForceExponentialParameter");
            if (nFieldIndex != -1)
                cRecorderChannel.ForceExponentialParameter = System.Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

            nFieldIndex = cQueryResult.Contains("SignalRange");
            if (nFieldIndex != -1)
            {
                // A missing, null or non-byte-array value leaves the fresh SignalRange that Clear
                // created.
                cValueObject = cQueryResult.FieldValues(nFieldIndex);
                if (cValueObject != null)
                    if (cValueObject.GetType() == typeof(System.Byte[]))
                    {
                        cValueByteArray = (byte[])cValueObject;
                        if (cValueByteArray != null)
                            cRecorderChannel.SignalRange.Deserialize(cValueByteArray);
                    }
            }

            nFieldIndex = cQueryResult.Contains("Parameters");
            if (nFieldIndex != -1)
            {
                // Same handling as SignalRange: only a byte array reaches Parameters.Deserialize.
                cValueObject = cQueryResult.FieldValues(nFieldIndex);
                if (cValueObject != null)
                    if (cValueObject.GetType() == typeof(System.Byte[]))
                    {
                        cValueByteArray = (byte[])cValueObject;
                        if (cValueByteArray != null)
                            cRecorderChannel.Parameters.Deserialize(cValueByteArray);
                    }
            }

            nFieldIndex = cQueryResult.Contains("XArray");
            if (nFieldIndex != -1)
            {
                cValueObject = cQueryResult.FieldValues(nFieldIndex);
                if (cValueObject != null)
                    if (cValueObject.GetType() == typeof(System.Byte[]))
                    {
                        cValueByteArray = (byte[])cValueObject;
                        if (cValueByteArray != null)
                        {
                            // An empty blob leaves XArray null, matching how the field looks when
                            // it was never saved.
                            if (cValueByteArray.Length != 0)
                            {
                                cSize1 = sizeof(float);
                                // Example: a 2048-byte blob gives cSize 2048 / 4 = 512 floats; a
                                // blob of 1 to 3 bytes gives cSize 0 and XArray stays null.
                                cSize = cValueByteArray.Length / cSize1;

                                if (cSize > 0)
                                {
                                    tmpArrayFloat = new float[cSize];
                                    // BlockCopy copies the full blob length into a float array of
                                    // cSize elements, so the blob length must be a multiple of
                                    // four; a 10-byte blob gives an 8-byte target and BlockCopy
                                    // throws ArgumentException.
                                    System.Buffer.BlockCopy(cValueByteArray, 0, tmpArrayFloat, 0, cValueByteArray.Length);
                                    cRecorderChannel.XArray = tmpArrayFloat;
                                }
                            }
                        }
                    }
            }

            // Decoded exactly like XArray, with the same rule that the blob length be a multiple
            // of four.
            nFieldIndex = cQueryResult.Contains("YRealArray");
            if (nFieldIndex != -1)
            {
                cValueObject = cQueryResult.FieldValues(nFieldIndex);
                if (cValueObject != null)
                    if (cValueObject.GetType() == typeof(System.Byte[]))
                    {
                        cValueByteArray = (byte[])cValueObject;
                        if (cValueByteArray != null)
                        {
                            if (cValueByteArray.Length != 0)
                            {
                                cSize1 = sizeof(float);
                                cSize = cValueByteArray.Length / cSize1;

                                if (cSize > 0)
                                {
                                    tmpArrayFloat = new float[cSize];
                                    System.Buffer.BlockCopy(cValueByteArray, 0, tmpArrayFloat, 0, cValueByteArray.Length);
                                    cRecorderChannel.YRealArray = tmpArrayFloat;
                                }
                            }
                        }
                    }
            }

            // Read whenever a blob is present, without checking the Complex flag that controls
            // whether it is written.
            nFieldIndex = cQueryResult.Contains("YImagArray");
            if (nFieldIndex != -1)
            {
                cValueObject = cQueryResult.FieldValues(nFieldIndex);
                if (cValueObject != null)
                    if (cValueObject.GetType() == typeof(System.Byte[]))
                    {
                        cValueByteArray = (byte[])cValueObject;
                        if (cValueByteArray != null)
                        {
                            if (cValueByteArray.Length != 0)
                            {
                                cSize1 = sizeof(float);
                                cSize = cValueByteArray.Length / cSize1;

                                if (cSize > 0)
                                {
                                    tmpArrayFloat = new float[cSize];
                                    System.Buffer.BlockCopy(cValueByteArray, 0, tmpArrayFloat, 0, cValueByteArray.Length);
                                    cRecorderChannel.YImagArray = tmpArrayFloat;
                                }
                            }
                        }
                    }
            }

            nFieldIndex = cQueryResult.Contains("NameId");
            if (nFieldIndex != -1)
                cRecorderChannel.NameId = (long)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("Flags");
            if (nFieldIndex != -1)
                cRecorderChannel.Flags = (long)cQueryResult.FieldValues(nFieldIndex);

            nFieldIndex = cQueryResult.Contains("GroupName");
            // Copied without conversion, so GroupName may be DBNull, a string or whatever object
            // FieldValues returns.
            if (nFieldIndex != -1)
                cRecorderChannel.GroupName = cQueryResult.FieldValues(nFieldIndex);

            // Never null once past the early returns; absent columns simply keep their defaults.
            return cRecorderChannel;
        }

        /// <summary>
        /// Returns a list of the current tabel field names.
        /// </summary>
        /// <returns>
        /// The list of the tabel field names.
        /// </returns>
        [ComVisible(false)]
        public System.Collections.Generic.List<string> GetRecorderChannelTableFieldNames(bool bHeaderOnly)
        {
            // Returned empty when there is no database or no setter object is registered for
            // RecorderChannel.
            System.Collections.Generic.List<string> tmpTableFieldNames = new System.Collections.Generic.List<string>();
            CNetReflection<RecorderChannel> reflection = null;
            dynamic cObjectSetters;

            // Get the current setter fields
            if (this._Database != null)
            {
                // GetObjectSetters returns a dynamic value that is expected to be a CNetReflection
                // of RecorderChannel.
                cObjectSetters = this._Database.GetObjectSetters(typeof(RecorderChannels.RecorderChannel));

                if (cObjectSetters != null)
                {
                    // An explicit cast, so a setter object of any other type throws
                    // InvalidCastException here.
                    reflection = ((CNetReflection<RecorderChannels.RecorderChannel>)cObjectSetters);
                    // bHeaderOnly true lists the class's property names from reflection; false
                    // asks the database for the columns actually present in the RecorderChannels
                    // table, which may differ from the class's properties.
                    if (bHeaderOnly == true)
                        foreach (System.Reflection.PropertyInfo cProperty in reflection.PropertyInfos)
                        {
                            // These are the bare property names, the same form
                            // PrepareInsertUpdateStatement uses, not the underscored names from
                            // the Column attributes.
                            string cPropertyName = cProperty.Name;
                            tmpTableFieldNames.Add(cPropertyName);
                        }
                    else
                        return this._Database.GetTableFieldNames(RecorderChannels.TableName);

                }
            }

            // Holds the property names when bHeaderOnly was true, otherwise it is still empty
            // here.
            return tmpTableFieldNames;
        }

    }
}
