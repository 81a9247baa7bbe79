/*
 * Collects what is needed to place one measurement into a byte layout: a header structure, a
 * signal range structure and a block of parameter bytes. Inititalize stores the measurement and
 * clears all three caches. Each part is then built on first request by InitHeader, InitSignalRange
 * or GetParametersToBytes, and a flag stops it from being built again. Building the parameters
 * also writes their count and byte length into the cached header, so header bytes taken before the
 * parameters are requested still hold the values copied from the measurement header. MemorySize
 * builds all three parts and adds the size of the sample data.
 */
using System;
using System.Text;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums; 
using ELSAVIO.Common.Logging;
using zalteNia;
using CALDAZA.Common.Services.UnitTableSvc;
using CALDAZA.Common.UnitTableLibrary;
using System.Runtime.InteropServices;

namespace lorbeVio
{
    public class CNetTransferMeasurement
    {
        /// <summary>
        /// Cached header; _bHeader records that it has been filled from _Measurement.
        /// </summary>
        private CNetShareMemoryManager.structMeasurement _stNetMeasurementHeader = new CNetShareMemoryManager.structMeasurement();
        private bool _bHeader = false;
        private stNetSignalRange _stNetSignalRange = new stNetSignalRange();
        private bool _bSignalRange = false;
        /// <summary>
        /// Stays null until the parameters are built; _bParameters records that this has happened.
        /// </summary>
        private byte[] _Parameters = null;
        private bool _bParameters = false;

        private INetMeasurement _Measurement = null;

        public CNetTransferMeasurement()
        {
            _stNetMeasurementHeader = new CNetShareMemoryManager.structMeasurement();
            _stNetSignalRange = new stNetSignalRange();
            _Parameters = null;
            _bHeader = false;
            _bSignalRange = false;
            _bParameters = false;
            _Measurement = null;
        }

        /// <summary>
        /// A null measurement returns false and leaves the current state in place. Otherwise every
        /// cache and flag is cleared, so parts built for a previous measurement are not reused for
        /// the new one.
        /// </summary>
        public bool Inititalize(INetMeasurement Measurement)
        {
            bool bRetValue = false;
            if (Measurement == null) { }
            else
            {
                _Measurement = Measurement;
                _stNetMeasurementHeader = new CNetShareMemoryManager.structMeasurement();
                _stNetSignalRange = new stNetSignalRange();
                _Parameters = null;
                _bHeader = false;
                _bSignalRange = false;
                _bParameters = false;
                bRetValue = true;
            }
            return bRetValue;
        }

        /// <summary>
        /// Turns null or empty into an empty string. Otherwise it takes the bytes of the string in
        /// the process default encoding, reads those bytes as UTF-8 and decodes the result as a
        /// normal string.
        /// </summary>
        private static string Utf8ToUtf16(string utf8String)
        {
            if (string.IsNullOrEmpty(utf8String))
                utf8String = "";

                /**************************************************************
               * Create Byte Array and copy data
               **************************************************************/
                byte[] utf8Bytes = System.Text.Encoding.Default.GetBytes(utf8String);

                /**************************************************************
                * Perform the conversion from one encoding to the other
                **************************************************************/
                byte[] utf16Bytes = System.Text.Encoding.Convert(Encoding.UTF8, Encoding.Unicode, utf8Bytes);

                /**************************************************************
               *  Convert the new byte[] into a char[] and then into a string
               **************************************************************/
                return System.Text.Encoding.Unicode.GetString(utf16Bytes);
            }

        /// <summary>
        /// The flag is set whatever CopyToNetStructure returns, so a copy that failed partway is
        /// not retried on later requests.
        /// </summary>
        private bool InitHeader()
        {
            bool bRetValue = false;

            if (_Measurement == null){}
            else
            {
                // Copy information from Net object to unmanaged structure
                CopyToNetStructure(_Measurement, ref _stNetMeasurementHeader);
                _bHeader = true;
                bRetValue = true;
            }
            return bRetValue;
        }

        /// <summary>
        /// Fills the header structure from the measurement, which must be a CNetMeasurement or the
        /// cast throws. Text fields pass through Utf8ToUtf16, enum values go through EnumTranslate,
        /// and dimension formulas are looked up in the unit table for their DimCode. An exception
        /// is logged and returns false, and fields assigned before it stay set.
        /// </summary>
        public bool CopyToNetStructure(INetMeasurement meas, ref CNetShareMemoryManager.structMeasurement netMeasurementHeader)
        {
            bool bRetValue = false;

            try
            {
                Dimension objDimension;
                UnitTableService svc = new UnitTableService();

                netMeasurementHeader.szName = Utf8ToUtf16(((CNetMeasurement)meas).Header.szName);
                netMeasurementHeader.FunctionType = EnumTranslate.Translate(((CNetMeasurement)meas).Header.FunctionType, typeof(ELSAVIO.Common.Enums.FunctionType));

                netMeasurementHeader.bIsUsefullData = ((CNetMeasurement)meas).Header.bIsUsefullData;
                netMeasurementHeader.boolRespDofNegative = ((CNetMeasurement)meas).Header.boolRespDofNegative;
                netMeasurementHeader.sRespChan            =  (short)((CNetMeasurement)meas).Header.sRespChan;
                netMeasurementHeader.szRespLabel          = Utf8ToUtf16 (((CNetMeasurement)meas).Header.szRespLabel);
                netMeasurementHeader.sRefChan             =  (short)((CNetMeasurement)meas).Header.sRefChan;
                netMeasurementHeader.szRefLabel           = Utf8ToUtf16 (((CNetMeasurement)meas).Header.szRefLabel);     
                netMeasurementHeader.szxAxisType          =  EnumTranslate.Translate((long)((CNetMeasurement)meas).XAxisType, typeof(ELSAVIO.Common.Enums.AxisType));
                netMeasurementHeader.fXStart              = ((CNetMeasurement)meas).Header.fXStart;
                netMeasurementHeader.fXIncr               = ((CNetMeasurement)meas).Header.fXIncr;
                // This fixed code stays in place when the X dimension formula is empty or the unit
                // table has no match. The Y and Z dimensions below follow the same rule.
                netMeasurementHeader.ulXDim               =  -294967296;
                if (!string.IsNullOrEmpty(((CNetMeasurement)meas).Header.szXDimension))
                {
                    objDimension = svc.Dimensions().GetDimensionByFormula(((CNetMeasurement)meas).Header.szXDimension);
                    if (objDimension != null)
                        netMeasurementHeader.ulXDim = objDimension.DimCode;
                }
                // An empty unit leaves whatever szXUnit already held rather than clearing it;
                // szYUnit below behaves the same way.
                if (!string.IsNullOrEmpty(((CNetMeasurement)meas).Header.szXUnit))
                    netMeasurementHeader.szXUnit          =  Utf8ToUtf16(((CNetMeasurement)meas).Header.szXUnit);
                netMeasurementHeader.lNPoints             = ((CNetMeasurement)meas).Header.lNPoints;
                netMeasurementHeader.boolYComplex         =  ((CNetMeasurement)meas).Header.boolYComplex;
                netMeasurementHeader.ulYDim               =  -294967296;
                if (!string.IsNullOrEmpty(((CNetMeasurement)meas).Header.szYDimension))
                {
                    objDimension = svc.Dimensions().GetDimensionByFormula(((CNetMeasurement)meas).Header.szYDimension);
                    if (objDimension != null)
                        netMeasurementHeader.ulYDim = objDimension.DimCode;
                }
                if (!string.IsNullOrEmpty(((CNetMeasurement)meas).Header.szYUnit))
                    netMeasurementHeader.szYUnit = Utf8ToUtf16(((CNetMeasurement)meas).Header.szYUnit);
                netMeasurementHeader.szavgType = EnumTranslate.Translate((long)((CNetMeasurement)meas).AverageType, typeof(ELSAVIO.Common.Enums.AverageType));
                netMeasurementHeader.fAvgParam = (float)((CNetMeasurement)meas).Header.fAvgParam;
                netMeasurementHeader.siAvgCount = ((CNetMeasurement)meas).Header.siAvgCount;
                netMeasurementHeader.fOverlap = (float) ((CNetMeasurement)meas).Header.fOverlap;
                netMeasurementHeader.szwinType = EnumTranslate.Translate((long)((CNetMeasurement)meas).WindowType, typeof(ELSAVIO.Common.Enums.WindowType));
                netMeasurementHeader.fWinParam = (float)((CNetMeasurement)meas).Header.fWinParam;
                // The ISO time text is converted to a DateTime and stored as an OLE Automation
                // date, a double counting days from the OLE epoch.
                DateTime measTime = CNetDateTime.ConvertIsoStringToDateTime(((CNetMeasurement)meas).Header.szMeasTime);
                netMeasurementHeader.measTime = measTime.ToOADate();
                netMeasurementHeader.szTestId = Utf8ToUtf16(((CNetMeasurement)meas).Header.szTestId);
                netMeasurementHeader.szFunctionQualifier = Utf8ToUtf16(((CNetMeasurement)meas).Header.szFunctionQualifier);
                netMeasurementHeader.szAcousticWeighting = Utf8ToUtf16(((CNetMeasurement)meas).Header.szAcousticWeighting);
                netMeasurementHeader.szEnvironment = Utf8ToUtf16(((CNetMeasurement)meas).Header.szEnvironment);
                netMeasurementHeader.szUserId = Utf8ToUtf16(((CNetMeasurement)meas).Header.szUserId);
                netMeasurementHeader.lParametersByteCount = (uint)((CNetMeasurement)meas).Header.lParametersByteCount;
                netMeasurementHeader.fOrder = (float)((CNetMeasurement)meas).Header.fOrder;
                netMeasurementHeader.fRPM = (float)((CNetMeasurement)meas).Header.fRPM;
                netMeasurementHeader.fZ = (float)((CNetMeasurement)meas).Header.fZ;
                netMeasurementHeader.ulZDim = -294967296;
                if (!string.IsNullOrEmpty(((CNetMeasurement)meas).Header.szZDimension))
                {
                    objDimension = svc.Dimensions().GetDimensionByFormula(((CNetMeasurement)meas).Header.szZDimension);
                    if (objDimension != null)
                        netMeasurementHeader.ulZDim = objDimension.DimCode;
                }
                netMeasurementHeader.lNbParameters = (int)((CNetMeasurement)meas).Header.lNbParameters;
                netMeasurementHeader.fBandwidthCorrectionFactor = (float)((CNetMeasurement)meas).Header.fBandwidthCorrectionFactor;
                netMeasurementHeader.lPower = ((CNetMeasurement)meas).Header.lPower;
                netMeasurementHeader.Overload = ((CNetMeasurement)meas).Header.Overload;
                netMeasurementHeader.szStorageUnitX                 = Utf8ToUtf16(((CNetMeasurement)meas).Header.szStorageUnitX);
                netMeasurementHeader.szStorageUnitY = Utf8ToUtf16(((CNetMeasurement)meas).Header.szStorageUnitY);
                netMeasurementHeader.octaveType = ((CNetMeasurement)meas).Header.octaveType;
 
                bRetValue = true;
            }
            catch (System.Exception Ex)
            {
                Logger.Error(Ex, 522, "CopyToNetStructure");
            }
            return bRetValue;
            }


        /// <summary>
        /// Returns null without a measurement. Otherwise it builds the header on first use and
        /// serializes it; the parameter fields hold their final values only if GetParametersToBytes
        /// or MemorySize has already run.
        /// </summary>
        public byte[] GetHeaderToBytes()
        {
            byte[] bv = null;
            if (_Measurement == null) {}
            else
            {
                if(!_bHeader) InitHeader();
                bv = UnManagedBusinessDataLayer.StructureToByteArray(_stNetMeasurementHeader);
            }
            return bv;
        }

        /// <summary>
        /// Without a measurement this returns a default-initialized header.
        /// </summary>
        public CNetShareMemoryManager.structMeasurement GetHeader()
        {
            CNetShareMemoryManager.structMeasurement mh = new CNetShareMemoryManager.structMeasurement();
            if (_Measurement == null) { }
            else
            {
                if (!_bHeader) InitHeader();
                mh = _stNetMeasurementHeader;
            }
            return mh;
        }



        /// <summary>
        /// The cached structure is passed as an object so the signal range's CopyToNetStructure can
        /// fill it through the reference, and it is read back afterwards. Without a measurement
        /// nothing changes and the flag stays false.
        /// </summary>
        private bool InitSignalRange()
        {
            bool bRetValue = false;
            object SignalRange = null;
            if (_Measurement == null) {}
            else
            {
                SignalRange = _stNetSignalRange;
                _Measurement.SignalRange.CopyToNetStructure(ref SignalRange);
                _stNetSignalRange = (stNetSignalRange)SignalRange;
                _bSignalRange = true;
                bRetValue = true;
            }
            return bRetValue;
        }

        public byte[] GetSignalRangeToBytes()
        {
            // There is no measurement check here: with no measurement, InitSignalRange does
            // nothing and the default structure is serialized.
            if (!_bSignalRange) InitSignalRange();
            byte[] bSignalRange  = UnManagedBusinessDataLayer.StructureToByteArray(_stNetSignalRange);
            return bSignalRange;
        }

        public stNetSignalRange GetSignalRange()
        {
            stNetSignalRange sr = new stNetSignalRange();
            if (!_bSignalRange) InitSignalRange();
            sr = _stNetSignalRange;
            return sr;
        }


        /// <summary>
        /// Init Parameters into the global _Parameters private byte Array
        /// </summary>
        /// <returns></returns>
        public byte[] GetParametersToBytes()
        {
            // Returns null without a measurement. The header is built before the count and byte
            // length are stored in it, because a later InitHeader would overwrite them with the
            // measurement header's own values.
            if (_Measurement == null) { }
            else if(!_bParameters)
            {
                if (!_bHeader) InitHeader();
                _Parameters = GetParametersToByteArray(_Measurement);
                _stNetMeasurementHeader.lNbParameters = _Measurement.Parameters.Count();
                _stNetMeasurementHeader.lParametersByteCount = (uint)_Parameters.Length;
                _bParameters = true;
            }
            return _Parameters;
        }

        /// <summary>
        /// Lays the parameters out as name, NUL, value, NUL, one after another, in ASCII, where any
        /// character outside ASCII becomes '?'. A first pass adds up the size and a second pass
        /// copies the bytes. For example, ("A","12") and ("B","") give A 0 1 2 0 B 0 0, which is 8
        /// bytes. With no measurement the result is null, and with no parameters it is an empty
        /// array.
        /// </summary>
        private byte[] GetParametersToByteArray(INetMeasurement Measurement) 
        {
            byte[] bParametersAll = null;
            Int64 iNbTotalBytes = 0;
            byte[] bRes = null;
            byte[] bVal = null;
            Int32 iBytesCopied = 0;
            string szRes = string.Empty;
            string szVal = string.Empty;
            
            if (Measurement == null ) { }
            else
            {
                //calc nb bytes
                foreach (CNetParameter param in Measurement.Parameters)
                {
                    szRes = param.Name;
                    szVal = param.Value;     
                    //res
                    bRes = System.Text.Encoding.ASCII.GetBytes(szRes);
                    //Val
                    if (string.IsNullOrEmpty(szVal))
                        szVal = ""; // allow empty comments
                    bVal = System.Text.Encoding.ASCII.GetBytes(szVal);
                    // add the terminating NULL char
                    iNbTotalBytes = iNbTotalBytes + bRes.Length + 1;
                    iNbTotalBytes = iNbTotalBytes + bVal.Length + 1;
                }

                //will hold all the params transposed into bytes contatenated
                bParametersAll = new byte[iNbTotalBytes];

                //copy all bytes
                foreach (CNetParameter param in Measurement.Parameters)
                {
                    szRes = param.Name;
                    szVal = param.Value;

                    //res
                    bRes = System.Text.Encoding.ASCII.GetBytes(szRes);

                    //Val
                    if (string.IsNullOrEmpty(szVal))
                        szVal = ""; // allow empty comments
                    bVal = System.Text.Encoding.ASCII.GetBytes(szVal);

                    // A parameter with an empty name is counted in the first pass but not copied,
                    // so its reserved bytes stay zero at the end of the array.
                    if (bRes != null && bRes.Length > 0)
                    {
                        Buffer.BlockCopy(bRes, 0, bParametersAll, iBytesCopied, bRes.Length);
                        iBytesCopied = iBytesCopied + bRes.Length + 1;
                        Buffer.BlockCopy(bVal, 0, bParametersAll, iBytesCopied, bVal.Length);
                        iBytesCopied = iBytesCopied + bVal.Length + 1;
                    }
                }
            }
            return bParametersAll;
        }

        /// <summary>
        /// Copies the string's UTF-16 code units into bytes as they sit in memory, two bytes per
        /// character.
        /// </summary>
        static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Reverse of GetBytes: every two bytes become one character.
        /// </summary>
        static string GetString(byte[] bytes)
        {
            char[] chars = new char[bytes.Length / sizeof(char)];
            Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }

        /// <summary>
        /// Total byte count for one measurement: the header layout, the signal range structure, the
        /// parameter bytes and the sample data. Getting it builds any part that is not yet cached,
        /// including the parameters together with their count and byte length in the header.
        /// </summary>
        public long MemorySize
        {
            get
            {
                long lMemorySize = 0;
                if (_Measurement == null) return lMemorySize;
                if (!_bHeader) InitHeader();
                // The size is taken from the stUnManagedNetMeasurementHeader layout, not from the
                // cached structMeasurement.
                lMemorySize += Marshal.SizeOf(typeof(stUnManagedNetMeasurementHeader));

                if (!_bSignalRange) InitSignalRange();
                lMemorySize += Marshal.SizeOf(typeof(stNetSignalRange));

                // Runs after InitHeader above, so the count and byte length written here remain in
                // the cached header, just as in GetParametersToBytes.
                if (!_bParameters)
                {
                    _Parameters = GetParametersToByteArray(_Measurement);
                    _stNetMeasurementHeader.lNbParameters = _Measurement.Parameters.Count();
                    _stNetMeasurementHeader.lParametersByteCount = (uint)_Parameters.Length;

                    _bParameters = true;
                }
                if(_Parameters != null)
                    lMemorySize += _Parameters.Length;

                long lDataSize = 0;
                // Each point takes one float for Y, or two when complex, plus one float for X
                // unless the axis is equidistant. For example, 1000 complex points on a
                // non-equidistant axis give 1000 × 4 = 4000, then 8000, then 12000 bytes.
                lDataSize = _stNetMeasurementHeader.lNPoints * Marshal.SizeOf(typeof(float));
                if (_stNetMeasurementHeader.boolYComplex) lDataSize = lDataSize * 2;
                if (_stNetMeasurementHeader.szxAxisType != EnumTranslate.Translate((long)ELSAVIO.Common.Enums.AxisType.AXIS_EQUIDISTANT, typeof(ELSAVIO.Common.Enums.AxisType)))
                    lDataSize = lDataSize + _stNetMeasurementHeader.lNPoints * Marshal.SizeOf(typeof(float));
                lMemorySize += lDataSize;
                return lMemorySize;
            }
        }
    }
}
