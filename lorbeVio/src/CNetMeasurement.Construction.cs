/*
 * Builds CNetMeasurement objects from four sources: an empty default, a database DataRow, a
 * managed header struct with sample arrays, or an unmanaged header struct that is first converted
 * to the managed layout. Every path goes through the parameterless Init, which resets the arrays
 * and fills _Header with defaults, a fresh Id and empty parameter and signal-range objects; the
 * other paths then overwrite those defaults. A reflection layer copies _Header field by field to
 * and from other header structures, cutting strings to their MarshalAs sizes. Header, Name and
 * VirtualDatabaseName write into _Header and set Modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using zalteNia;
using System.Data;
using System.Data.SQLite;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using System.IO.MemoryMappedFiles;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;
using FunctionType = ELSAVIO.Common.Enums.FunctionType;

namespace lorbeVio
{
    public partial class CNetMeasurement :
        CNetBusinessObjectBase,
        zalteNia.INetMeasurement,
        zalteNia.INetBusinessObjectBase,
        zalteNia.INetSqlMeasurement,
        zalteNia.INetMeasurementStaticHeader,
        zalteNia.INetMeasurementHeaderMethods,
        zalteNia.INetDatabaseRowBusinessObject
    {
        #region PRIVATE MEMBERS

        #region CONSTANTS AND ENUMS

        //components version
        private string STORAGE_MEASUREMENT_HEADER_VERSION1 = "20120422";

        #endregion

        #region FIELDS

        /// <summary>
        /// Signal range of this measurement; Init replaces it with an empty object, and the DataRow
        /// and struct paths then replace it again.
        /// </summary>
        CNetSignalRange _SignalRange = null;

        /// <summary>
        /// Lower-case names of the header properties whose numeric value maps to an enumeration:
        /// function, x-axis, window, averaging and weighting type.
        /// </summary>
        List<string> _TranslateProperties = new List<string>() { "functiontype", "xaxistype", "windowtype", "averagetype", "weightingtype" };

        /// <summary>
        /// Property names listed here mark internal or structural members, as opposed to ordinary
        /// header values.
        /// </summary>
        List<string> _ForbiddenPublicProperties = new List<string>()
        {
            "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified",
            "Parameters", "Parent", "Id", "UniqueId", "Measurements", "Properties",
            "Prefix", "XArray", "YRealArray", "YImagArray", "X", "YReal", "YImag"
        };

        /// <summary>
        /// Created by Init with this measurement as owner, so it is never null after any
        /// constructor has run Init.
        /// </summary>
        CNetParameters _Parameters = null;
        Dictionary<string, PropertyInfo> _Properties = null;

        /// <summary>
        /// Source row for the DataRow constructor; InitDataRow and GetByteArray read every column
        /// from it. It is marked NonSerialized, so it is left out of serialization.
        /// </summary>
        [NonSerialized] DataRow _dr = null;

        //User-side memory
        float[] _fXArray = null;
        /// <summary>
        /// Real part of the Y samples; the imaginary part below is only loaded when the header says
        /// Y is complex.
        /// </summary>
        float[] _fYRealArray = null;
        float[] _fYImagArray = null;
        float[] _fYArray = null;

        /// <summary>
        /// Indexer wrappers for the sample arrays; Init sets all three to null together with the
        /// float arrays.
        /// </summary>
        CIndexer _xArray = null;
        CIndexer _yRealArray = null;
        CIndexer _yImagArray = null;


        /// <summary>
        /// Replaced as a whole by every Init path, so values set here before Init runs do not
        /// survive.
        /// </summary>
        stNetMeasurementHeader _Header = new stNetMeasurementHeader();

        #endregion

        /// <summary>
        /// Marked NonSerialized so the mapped file handle is never written out with the object.
        /// </summary>
        [NonSerialized] MemoryMappedFile m_MemFile = null;

        readonly int DefaultBlockSize = 1024;

        #endregion

        #region LISTS ACCESSORS

        /// <summary>
        /// Maps each weighting type to its static list of weight values; WEIGHTING_OFF has no
        /// entry, so looking it up with the indexer throws KeyNotFoundException.
        /// </summary>
        private Dictionary<WeightingType, List<double>> CollectionWeightValueLists = new Dictionary<WeightingType, List<double>>()
        {
            { WeightingType.WEIGHTING_A, CNetMeasurement.WeightTypeA },
            { WeightingType.WEIGHTING_B, CNetMeasurement.WeightTypeB },
            { WeightingType.WEIGHTING_C, CNetMeasurement.WeightTypeC },
            { WeightingType.WEIGHTING_Z, CNetMeasurement.WeightTypeZ }
        };

        #endregion

        #region CONSTRUCTORS / DESTRUCTOR

        /// <summary>
        /// Starts from the defaults set by Init and then sets Size to 1, so an empty measurement
        /// reports one point.
        /// </summary>
        public CNetMeasurement() : base()
        {
            Init();
            Size = 1;
        }

        /// <summary>
        /// Loads the header and, unless headerOnly is true, the sample arrays from a row. Any
        /// exception is logged rather than thrown, so the caller may get an object that is only
        /// partly filled.
        /// </summary>
        public CNetMeasurement(DataRow dr, bool headerOnly = false)
        {
            try
            {
                // The row must be stored before InitDataRow runs, because InitDataRow and
                // GetByteArray read from _dr.
                this._dr = dr;
                InitDataRow(headerOnly);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Takes a ready managed header and its sample arrays; Init keeps an array only when its
        /// length equals Header.lNPoints.
        /// </summary>
        public CNetMeasurement(stNetMeasurementHeader Header, stNetSignalRange SignalRange, Dictionary<string, string> Parameters, float[] XSamples, float[] YRealSamples, float[] YImagSamples)
        {
            Init(Header, SignalRange, Parameters, XSamples, YRealSamples, YImagSamples);
        }

        /// <summary>
        /// Converts the unmanaged header first, then reuses the managed Init. The signal range
        /// comes straight from the unmanaged header.
        /// </summary>
        public CNetMeasurement(stUnManagedNetMeasurementHeader Header, Dictionary<string, string> Parameters, float[] XSamples, float[] YRealSamples, float[] YImagSamples)
        {
            stNetMeasurementHeader newHeader = InitUnManaged(Header);

            Init(newHeader, Header.SignalRange, Parameters, XSamples, YRealSamples, YImagSamples);
        }

        /// <summary>
        /// The finalizer releases the shared memory owned by this object.
        /// </summary>
        ~CNetMeasurement()
        {
            SharedMemoryClose();
        }

        #endregion

        #region INIT

        /// <summary>
        /// Gives back an empty string for null or empty input, and also when decoding throws,
        /// because result starts as "" and the error is only logged.
        /// </summary>
        private static string DecodeFromUtf8(string utf8_String)
        {
            string result = "";

            if (string.IsNullOrEmpty(utf8_String))
                return result;

            try
            {
                // Turns each character back into its byte in the default encoding and then reads
                // those bytes as UTF-8. For example, with a one-byte code page such as
                // Windows-1252, the two characters "Ã©" become bytes C3 A9, which decode to "é".
                byte[] bytes = Encoding.Default.GetBytes(utf8_String);

                result = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Build a managed stNetMeasurementHeader from an unmanaged stUnManagedNetMeasurementHeader structure
        /// </summary>
        private stNetMeasurementHeader InitUnManaged(stUnManagedNetMeasurementHeader Header)
        {
            // Each text field is passed through DecodeFromUtf8, each enum name through Translate,
            // and dimension codes through CNetDimension.GetFormula. Fields that have no unmanaged
            // source are set to fixed defaults.
            stNetMeasurementHeader newHeader = new stNetMeasurementHeader();

            newHeader.szName = DecodeFromUtf8(Header.szName);
            // A new database id is always created, so two headers built from the same unmanaged
            // header get different ids.
            newHeader.szDatabaseId = DBHelper.CreateNewId();
            newHeader.szVirtualDatabaseName = "";
            newHeader.FunctionType = Translate(Header.FunctionType, typeof(FunctionType));
            newHeader.boolRespDofNegative = Header.boolRespDofNegative;
            newHeader.sRespChan = Header.sRespChan;
            newHeader.szRespLabel = DecodeFromUtf8(Header.szRespLabel);
            newHeader.sRefChan = Header.sRefChan;
            newHeader.szRefLabel = DecodeFromUtf8(Header.szRefLabel);
            newHeader.xAxisType = Translate(Header.szxAxisType, typeof(AxisType));
            newHeader.fXStart = Header.fXStart;
            newHeader.fXIncr = Header.fXIncr;
            newHeader.szXDimension = DecodeFromUtf8(CNetDimension.GetFormula(Header.ulXDim));
            newHeader.szXUnit = DecodeFromUtf8(Header.szXUnit);
            newHeader.lNPoints = Header.lNPoints; ;
            newHeader.boolYComplex = Header.boolYComplex;
            newHeader.szYDimension = DecodeFromUtf8(CNetDimension.GetFormula(Header.ulYDim));
            newHeader.szYUnit = DecodeFromUtf8(Header.szYUnit);
            newHeader.AverageType = Translate(Header.szavgType, typeof(AverageType));
            newHeader.fAvgParam = Header.fAvgParam;
            newHeader.siAvgCount = Header.siAvgCount;
            newHeader.fOverlap = Header.fOverlap;
            newHeader.WindowType = Translate(Header.szwinType, typeof(WindowType));
            newHeader.fWinParam = Header.fWinParam;
            // measTime is an OLE Automation date, a double counting days with the fraction as time
            // of day; it is stored as an ISO text string.
            DateTime ConvertDate = DateTime.FromOADate(Header.measTime);
            newHeader.szMeasTime = CNetDateTime.ConvertDateTimeToIsoString(ConvertDate);
            newHeader.szTestId = DecodeFromUtf8(Header.szTestId);
            newHeader.szFunctionQualifier = DecodeFromUtf8(Header.szFunctionQualifier);
            newHeader.szAcousticWeighting = DecodeFromUtf8(Header.szAcousticWeighting);
            newHeader.szEnvironment = DecodeFromUtf8(Header.szEnvironment);
            newHeader.szUserId = DecodeFromUtf8(Header.szUserId);
            newHeader.fOrder = Header.fOrder;
            newHeader.fRPM = Header.fRPM;
            newHeader.fZ = Header.fZ;
            newHeader.szZDimension = DecodeFromUtf8(CNetDimension.GetFormula(Header.ulZDim));
            newHeader.szZUnit = "";
            newHeader.lNbParameters = Header.lNbParameters;
            // The unmanaged byte count is cast to int; a value above int.MaxValue would not fit.
            newHeader.lParametersByteCount = (int)Header.lParametersByteCount;
            newHeader.fBandwidthCorrectionFactor = Header.fBandwidthCorrectionFactor;
            newHeader.lPower = Header.lPower;
            newHeader.Overload = Header.Overload;
            newHeader.szStorageUnitX = DecodeFromUtf8(Header.szStorageUnitX);
            newHeader.szStorageUnitY = DecodeFromUtf8(Header.szStorageUnitY);
            newHeader.szClsidLoader = "";
            newHeader.szChannelFileID = "";
            newHeader.bIsUncompleted = false;
            newHeader.bIsUsefullData = Header.bIsUsefullData;
            newHeader.fCompressionFactor = 1;
            newHeader.bCheckOnUnicId = false;
            // The file sample count is taken from the point count, because the unmanaged header
            // has no separate count for it.
            newHeader.lFileSamples = Header.lNPoints;
            newHeader.Usage = (InputUsage)Header.lUsage;
            newHeader.szOriginWorkspace = "";
            newHeader.fdBRef = Header.fdBRef;
            newHeader.octaveType = Header.octaveType;

            return newHeader;
        }

        /// <summary>
        /// Reads a binary column of the current row. It returns null when the lookup gives null; a
        /// value that is not a byte[] makes the cast throw InvalidCastException.
        /// </summary>
        public byte[] GetByteArray(string propName)
        {
            object objValue = null;

            objValue = DatabaseWrapper.GetDataRowFieldValue(_dr, propName, null);

            if (objValue == null)
                return null;

            byte[] blobValue = (byte[])objValue;

            return blobValue;
        }


        /// <summary>
        /// Init runs first so every field has a default, then each header field is read from its
        /// column. Convert.ToInt32, ToSingle and ToBoolean turn a null lookup into 0 or false, and
        /// Convert.ToString turns it into "". If an exception occurs part way, the fields already
        /// read keep their values, the rest keep the defaults, and the error is only logged.
        /// </summary>
        private void InitDataRow(bool headerOnly)
        {
            try
            {
                Init();

                _Header.szVirtualDatabaseName = "";

                // The software revision is taken from the running build, not from the row.
                _Header.szSoftwareRevision = GetSoftwareRevision();

                _Header.szName = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Name.ToString(), null));

                // Replaces the Id that Init created with the stored one. _strUniqueId still holds
                // the id made by Init.
                Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Id.ToString(), null));

                Id = Id;
                _Header.FunctionType = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._FunctionType.ToString(), null));
                _Header.boolRespDofNegative = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._RespDofNegative.ToString(), null));
                _Header.sRespChan = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._ResponseChannel.ToString(), null));
                _Header.szRespLabel = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Response.ToString(), null));
                _Header.sRefChan = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._ReferenceChannel.ToString(), null));
                _Header.szRefLabel = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Reference.ToString(), null));
                _Header.xAxisType = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._XAxisType.ToString(), null));
                _Header.fXStart = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._XStart.ToString(), null));
                _Header.fXIncr = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._XIncrement.ToString(), null));
                _Header.szXDimension = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._XDimension.ToString(), null));
                _Header.szXUnit = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._UnitX.ToString(), null));
                _Header.lNPoints = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Size.ToString(), null));
                _Header.boolYComplex = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Complex.ToString(), null));
                _Header.szYDimension = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._YDimension.ToString(), null));
                _Header.szYUnit = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._UnitY.ToString(), null));
                _Header.AverageType = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._AverageType.ToString(), null));
                _Header.fAvgParam = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._AveragingParameter.ToString(), null));
                _Header.siAvgCount = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Averages.ToString(), null));
                _Header.fOverlap = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Overlap.ToString(), null));
                _Header.WindowType = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._WindowType.ToString(), null));
                _Header.fWinParam = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._WindowParameter.ToString(), null));
                _Header.szMeasTime = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._MeasurementTime.ToString(), null));
                _Header.szTestId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._TestId.ToString(), null));
                _Header.szFunctionQualifier = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._FunctionQualifier.ToString(), null));
                _Header.szAcousticWeighting = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._AcousticWeighting.ToString(), null));
                _Header.szEnvironment = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Environment.ToString(), null));
                _Header.szUserId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._UserId.ToString(), null));
                _Header.fOrder = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Order.ToString(), null));
                _Header.fRPM = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._RPM.ToString(), null));
                _Header.fZ = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Z.ToString(), null));
                _Header.szZDimension = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._ZDimension.ToString(), null));
                _Header.szZUnit = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._UnitZ.ToString(), null));

                //Measurement parameters
                byte[] byteArray = null;
                byteArray = GetByteArray(MeasurementsColumns._Parameters.ToString());

                // The parameters blob is read into the _Parameters object that Init created. The
                // count fields are updated only when ReadBlob returns false; for example, a
                // 40-byte blob then gives lParametersByteCount 41.
                if (byteArray != null && byteArray.Length > 0)
                {
                    if (_Parameters.ReadBlob(byteArray) == false)
                    {
                        _Header.lParametersByteCount = byteArray.Length + 1;
                        _Header.lNbParameters = _Parameters.Count();
                    }
                }

                //Measurement signal range
                byteArray = GetByteArray(MeasurementsColumns._SignalRange.ToString());
                // A non-null signal-range blob replaces the default range with a new one read from
                // it; an empty array still creates and reads a new range.
                if (byteArray != null)
                {
                    _SignalRange = new CNetSignalRange();
                    _SignalRange.ReadBlob(byteArray);
                };

                // This and the following fields come after the blobs, so a failure while reading a
                // blob leaves them at their Init defaults.
                _Header.fBandwidthCorrectionFactor = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._BandwidthCorrectionFactor.ToString(), null));
                _Header.lPower = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Power.ToString(), null));
                _Header.Overload = (RangeInfo)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Overload.ToString(), null));
                _Header.szStorageUnitX = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._StorageUnitX.ToString(), null));
                _Header.szStorageUnitY = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._StorageUnitY.ToString(), null));
                _Header.szClsidLoader = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._ClsidLoader.ToString(), null));
                _Header.szChannelFileID = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._ChannelFileID.ToString(), null));
                _Header.bIsUncompleted = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._IsUncompleted.ToString(), null));
                _Header.bIsUsefullData = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._IsUsefullData.ToString(), null));
                _Header.fCompressionFactor = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._CompressionFactor.ToString(), null));
                _Header.bCheckOnUnicId = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._CheckOnUnicId.ToString(), null));
                _Header.lFileSamples = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._FileSamples.ToString(), null));
                _Header.Usage = (InputUsage)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._Usage.ToString(), null));
                _Header.szOriginWorkspace = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._OriginWorkspace.ToString(), null));
                _Header.fdBRef = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._dBRef.ToString(), null));
                _Header.octaveType = (Octave)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, MeasurementsColumns._OctaveType.ToString(), null));

                // Older rows may have no file sample count. For example, FileSamples 0 with Size
                // 512 gives lFileSamples 512.
                if (_Header.lFileSamples <= 0 && _Header.lNPoints > 0)
                    _Header.lFileSamples = _Header.lNPoints;

                // load vectors only when needed, like for the viewer
                if (headerOnly)
                    return;

                //X Series
                if (_Header.xAxisType != (int)AxisType.AXIS_UNKNWON)
                    XArray = DatabaseWrapper.GetRealArray(_dr, MeasurementsColumns._XArray.ToString());

                // Only the Y real array is loaded every time. The X array needs a known axis type,
                // and the Y imaginary array needs boolYComplex.
                YRealArray = DatabaseWrapper.GetRealArray(_dr, MeasurementsColumns._YRealArray.ToString());

                if (_Header.boolYComplex)
                    YImagArray = DatabaseWrapper.GetRealArray(_dr, MeasurementsColumns._YImagArray.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The revision is the build number from the current XMLUse settings.
        /// </summary>
        private static string GetSoftwareRevision()
        {
            // File version number
            return XMLUse.Current.BuildNumber;
        }

        /// <summary>
        /// Copies the raw bytes of the floats in machine byte order, four bytes each; 3 floats give
        /// 12 bytes. A null array throws when Length is read.
        /// </summary>
        private static byte[] ConvertFloatToByteArray(float[] floats)
        {
            // The byte count floats.Length * 4 is computed as int, so an array of more than
            // int.MaxValue / 4 elements overflows.
            byte[] bytes = new byte[floats.Length * 4];

            Buffer.BlockCopy(floats, 0, bytes, 0, bytes.Length);

            return bytes;
        }

        /// <summary>
        /// Always returns true. Init resets everything first, then the given header replaces the
        /// default header as a whole, including the version number that Init set.
        /// </summary>
        private bool Init(stNetMeasurementHeader Header, stNetSignalRange SignalRange, Dictionary<string, string> Parameters, float[] XSamples, float[] YRealSamples, float[] YImagSamples)
        {
            INetParameter parameterval = null;
            // Type.Missing fills the optional arguments of the COM-style Add, which takes every
            // argument by ref.
            object objNull = System.Type.Missing;

            Init();

            // Size is set from the header's point count before the header is assigned.
            Size = Header.lNPoints; // set the sekf.Size property. This is the Number of data points.

            _Header = Header;
            _SignalRange = new CNetSignalRange(SignalRange);

            //Parameters
            if (Parameters != null && Parameters.Count > 0)
            {
                // Each dictionary entry becomes one named parameter. Because a dictionary has
                // unique keys, no duplicate names come from this input.
                foreach (KeyValuePair<string, string> kvp in Parameters)
                {
                    parameterval = new CNetParameter { Name = kvp.Key, Value = kvp.Value };
                    object objP = parameterval;
                    _Parameters.Add(ref objP, ref objNull, ref objNull, ref objNull);
                }
            }

            // A sample array is kept only when its length equals lNPoints; for example, lNPoints
            // 1024 with 1000 X samples leaves XArray null. The imaginary part also needs
            // boolYComplex to be true.
            if (XSamples != null && XSamples.Length == Header.lNPoints)
                XArray = XSamples;

            if (YRealSamples != null && YRealSamples.Length == Header.lNPoints)
                YRealArray = YRealSamples;

            if (YImagSamples != null && YImagSamples.Length == Header.lNPoints && Header.boolYComplex)
                YImagArray = YImagSamples;

            return true;
        }

        /// <summary>
        /// Runs the SQL against a new SQLite connection opened from the given connection string and
        /// loads the result into a DataTable. On any error it logs and returns the table as filled
        /// so far, which may be empty, so callers cannot tell a failure from an empty result.
        /// </summary>
        public static DataTable GetDataTable(string sql, string dbConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                // The second argument tells SQLite to parse the connection string with the
                // framework parser; the using blocks close the command and connection even when an
                // exception is thrown.
                using (SQLiteConnection cnn = new SQLiteConnection(dbConnection, true))
                {
                    cnn.Open();
                    using (SQLiteCommand mycommand = new SQLiteCommand(cnn))
                    {

                        mycommand.CommandText = sql;
                        SQLiteDataReader reader = mycommand.ExecuteReader();
                        dt.Load(reader);
                        reader.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return dt;
        }

        /// <summary>
        /// Initialize to default the measurement header
        /// called from the builldin case
        /// Additional steps will have to be done after to set specific value in the header structure
        /// </summary>
        private bool Init()
        {
            // Marks the object as new and unmodified, so a measurement built by any constructor
            // starts in that state unless later code changes it.
            Modified = false;
            IsNew = true;

            _fXArray = null;
            _fYRealArray = null;
            _fYImagArray = null;

            _xArray = null;
            _yRealArray = null;
            _yImagArray = null;

            _strUniqueId = "";

            _Header = new stNetMeasurementHeader();
            // The version constant is a text of digits turned into an int; Convert.ToInt32 throws
            // if it is ever changed to text that is not a number.
            _Header.lVersionNumber = Convert.ToInt32(STORAGE_MEASUREMENT_HEADER_VERSION1);
            _Header.sRespChan = -1;
            _Header.fdBRef = 0;
            _Header.szRespLabel = "";
            _Header.sRefChan = -1;
            _Header.szRefLabel = "";
            _Header.szName = "";
            _Header.fBandwidthCorrectionFactor = 1;
            _Header.octaveType = Octave.OCTAVE_OFF;
            _Header.fWinParam = 1;
            _Header.fForceExponentialParameter = 0;
            _Header.fXStart = 0;
            _Header.fXIncr = 1;
            _Header.fAvgParam = 0;
            // -1 is the average count default, as -1 is for the response and reference channels
            // above.
            _Header.siAvgCount = -1;
            _Header.fOverlap = 0;
            _Header.lPower = 1;
            // The default time uses local time in "yyyy-MM-dd HH:mm:ss" format. DataRow loading
            // replaces it with the stored text, and the unmanaged path replaces it with its own
            // ISO conversion.
            _Header.szMeasTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            _Header.szTestId = "";
            _Header.szFunctionQualifier = "";
            _Header.szAcousticWeighting = "Off";
            _Header.szEnvironment = "";
            _Header.szUserId = "";
            _Header.fOrder = 0;
            _Header.fRPM = 0;
            _Header.fZ = 0;
            _Header.FunctionType = (int)FunctionType.FTYPE_CUSTOM;
            _Header.xAxisType = (int)AxisType.AXIS_UNKNWON;
            _Header.WindowType = (int)WindowType.WIN_UNIFORM;
            _Header.AverageType = (int)AverageType.AVG_UNKNOWN;
            _Header.WeightingType = WeightingType.WEIGHTING_OFF;
            _Header.Overload = RangeInfo.IN_RANGE;

            // A new id is made on every call, so each Init path that does not replace Id gets a
            // unique one.
            Id = DBHelper.CreateNewId();
            _Header.bIsUsefullData = true;
            _Header.fCompressionFactor = 1;

            // I don't want to trigger the body property setup, so I use the private member strUniqueID
            _strUniqueId = Id;

            // Parameters and signal range are recreated here, so an earlier Init's contents are
            // dropped.
            _Parameters = new CNetParameters(this);
            _SignalRange = new CNetSignalRange();

            // need the prefix field, as the pattern BO is not using virtual functions.
            this.Prefix = "Measurement";

            return true;
        }

        #endregion

        #region SHARED MEMORY METHODS

        // This method copy field by field the specified STRUCT to the needed Net structure (if size for header match with types)

        /// <summary>
        /// Copy the given structure into the managed stNetMeasurementHeader structure (only if fields match in types and names)
        /// </summary>
        /// <param name="NetMeasurementHeader">The source structure</param>
        /// <returns>True if copy successfull, false otherwise</returns>
        public bool CopyFromNetStructure(
            ref object NetMeasurementHeader)
        {
            // Copies a boxed header into _Header by matching fields by position. The two types
            // must have the same field count and the same field names in the same order, or a
            // message box is shown and false is returned. Strings are cut to the MarshalAs
            // SizeConst of the matching _Header field.
            System.Reflection.FieldInfo[] source_fields;
            System.Reflection.FieldInfo[] target_fields;

            bool result = false;

            if (NetMeasurementHeader == null)
                return result;

            source_fields = _Header.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance); // Get fields of source structure

            if (source_fields == null)
                return result;

            target_fields = NetMeasurementHeader.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance); // same for target

            if (target_fields == null)
                return result;

            // verify same number of fields
            if (source_fields.Count() != target_fields.Count())
            {
                MessageBox.Show("stNetSignaleRange structure not matching CNetSignalRange object");
                return result;
            }

            long index = 0;
            // _Header is a struct, so SetValue on it directly would change a temporary copy.
            // Boxing once, setting all fields on the box and unboxing at the end keeps the
            // changes.
            object boxedHeader = _Header;

            foreach (var field in target_fields)
            {
                if (source_fields[index].Name != field.Name)
                {
                    MessageBox.Show("stNetSignaleRange structure not same fields order compared to CNetSignalRange object");
                    return result;
                }

                object fval = field.GetValue(NetMeasurementHeader);
                // The value is read from the source object; its GetType call needs a non-null
                // value.
                if (fval.GetType() == typeof(String)) // in case of String, we need to take care of the size
                {
                    string val1 = Convert.ToString(fval);

                    object[] attributes = source_fields[index].GetCustomAttributes(typeof(MarshalAsAttribute), false);
                    // String fields of _Header are expected to carry a MarshalAs attribute;
                    // indexing attributes[0] throws when there is none.
                    MarshalAsAttribute MyType = attributes[0] as MarshalAsAttribute;
                    long l = MyType.SizeConst;

                    // Longer strings are cut to the fixed size. For example, SizeConst 32 with a
                    // 40-character name keeps the first 32 characters.
                    if (l < val1.Length)
                        val1 = val1.Substring(0, (int)l);

                    fval = val1;
                }

                source_fields[index].SetValue(boxedHeader, fval);

                index++;
            }

            _Header = (stNetMeasurementHeader)boxedHeader;

            result = true;

            return result;
        }

        // copy managed to universal header
        public bool CopyToNetStructure(ref object NetMeasurementHeader)
        {
            // Copies _Header into a boxed header object by field name. Fields found only on one
            // side are skipped, and each value is converted to the target field type with
            // Convert.ChangeType. It returns true once both field lists are read, whatever was
            // copied.
            System.Reflection.FieldInfo[] target_fields;
            System.Reflection.FieldInfo[] source_fields;

            bool result = false;

            if (NetMeasurementHeader == null)
                return result;

            target_fields = NetMeasurementHeader.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (target_fields == null)
                return result;

            // map field names to fields
            Dictionary<string, FieldInfo> MapUnManagedFieldNames = target_fields.Select((value, index) => new { value, index }).
                ToDictionary(pair => pair.value.Name, pair => pair.value);

            source_fields = _Header.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (source_fields == null)
                return result;

            // map field names to fields
            Dictionary<string, FieldInfo> MapManagedFieldNames =
                source_fields.Select((value, index) => new { value, index }).
                ToDictionary(pair => pair.value.Name, pair => pair.value);

            foreach (string key in MapManagedFieldNames.Keys)
            {
                // The managed side always contains the key because the loop runs over its keys, so
                // only the unmanaged lookup can rule a field out.
                if (MapManagedFieldNames.Keys.Contains(key) &&
                    MapUnManagedFieldNames.Keys.Contains(key))
                {
                    FieldInfo targetField = null;
                    FieldInfo sourceField = null;

                    sourceField = MapManagedFieldNames[key];
                    targetField = MapUnManagedFieldNames[key];

                    if (sourceField != null && targetField != null)
                    {
                        // ChangeType throws when a value cannot be converted, for example a text
                        // that is not a number going into a numeric field, and the exception goes
                        // to the caller.
                        object valToCopy = Convert.ChangeType(sourceField.GetValue(_Header), targetField.FieldType);

                        if (valToCopy != null)
                        {
                            if (valToCopy.GetType() == typeof(String)) // in case of String, we need to take care of the size
                            {
                                string val1 = Convert.ToString(valToCopy);

                                // String fields of the target are expected to carry a MarshalAs
                                // attribute; without it, indexing attributes[0] throws.
                                object[] attributes = targetField.GetCustomAttributes(typeof(MarshalAsAttribute), false);
                                MarshalAsAttribute MyType = attributes[0] as MarshalAsAttribute;
                                long l = MyType.SizeConst;

                                if (l < val1.Length)
                                    val1 = val1.Substring(0, (int)l);

                                valToCopy = val1;
                            }
                            // SetValue writes into the boxed instance the caller passed in, so the
                            // caller sees the change through its object reference.
                            targetField.SetValue(NetMeasurementHeader, valToCopy);
                        }
                    }
                }
            }

            result = true;

            return result;
        }

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Returns a copy of the header struct, so changing fields on the returned value does not
        /// change _Header. Setting a whole header marks the object Modified.
        /// </summary>
        internal stNetMeasurementHeader Header
        {
            get
            {
                return _Header;
            }

            set
            {
                _Header = value;

                Modified = true;
            }
        }

        /// <summary>
        /// Passes straight through to the inherited flags field without touching Modified.
        /// </summary>
        public long Flags
        {
            get
            {
                return flags;
            }
            set
            {
                flags = value;
            }
        }

        /// <summary>
        /// Reads and writes the database id stored in the header; unlike Name, it does not set
        /// Modified.
        /// </summary>
        public string FixedId
        {
            get { return _Header.szDatabaseId; }
            set { _Header.szDatabaseId = value; }
        }
        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }
        /// <summary>
        /// The getter turns a null name into "" and stores it without setting Modified, so reading
        /// Name can change _Header.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(_Header.szName))
                    _Header.szName = ""; // because on the unmanaged c++ layer, it is better to have intialized object there.

                return _Header.szName;
            }
            set
            {
                _Header.szName = value;

                Modified = true;
            }
        }
        /// <summary>
        /// Setting the virtual database name marks the object Modified, as the Name setter does.
        /// </summary>
        public string VirtualDatabaseName
        {
            get { return _Header.szVirtualDatabaseName; }
            set
            {
                _Header.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        #endregion
    }
}
