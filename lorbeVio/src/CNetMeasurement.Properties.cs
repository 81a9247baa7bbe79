/*
 * Presents one measurement's stored header record (_Header) and its sample arrays as typed
 * properties. Most setters write the matching header field and set Modified, and some also keep
 * related fields in step: dimension setters choose a storage unit through UnitTableService,
 * Response sets the negative-direction flag, and axis, complex and size changes resize or drop
 * arrays. X values for AXIS_ARBITRARY are generated on demand from XStart and XIncrement and
 * cached, and Size clears every cached indexer so they are rebuilt over the resized arrays. Clone
 * and DeepClone copy the measurement, and the private helpers turn FunctionType into a power flag,
 * DC offset and scaling factor.
 */
using System;
using System.IO;
using static System.Math;
using System.Collections.Generic;
using System.Linq;
using Inv = System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using zalteNia;
using System.Reflection;
using MathNet.Numerics;
using System.Numerics;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using CALDAZA.Common;
using CALDAZA.Common.UnitTableLibrary;
using CALDAZA.Common.Services.UnitTableSvc;

namespace lorbeVio
{
    public partial class CNetMeasurement : CNetBusinessObjectBase, INetMeasurement, INetBusinessObjectBase, INetSqlMeasurement, INetMeasurementStaticHeader, INetMeasurementHeaderMethods, INetDatabaseRowBusinessObject
    {
        #region Implementation of INetMeasurement
        /// <summary>
        /// Casts between the enum and the integer kept in the header, so the header holds whatever
        /// integer the enum value has.
        /// </summary>
        public FunctionType FunctionType
        {
            get {return (FunctionType)_Header.FunctionType;}
            // After the type changes, the octave type is worked out again from the first two X
            // values, which needs at least two points; with 0 or 1 points the old octave type
            // stays. Reading X[0] goes through the X indexer, so in arbitrary mode it may first
            // build the X array.
            set
            { 
                _Header.FunctionType = (int)value;
                if(_Header.lNPoints >= 2)
                    _Header.octaveType = GetOctaveTypeBasedOnXValues(_Header.octaveType, _Header.lNPoints, _Header.xAxisType, X[0], X[1]);
                Modified = true;
            }
        }
        
        /// <summary>
        /// The Response setter also writes this flag, so a later Response assignment can overwrite
        /// a value set here.
        /// </summary>
        public bool RespDofNegative
        {
            get{return _Header.boolRespDofNegative;}
            set
            {
                _Header.boolRespDofNegative = value; 
                Modified = true;
            }
        }

        public String XDimension
        {
            // A null header string is replaced by "" and stored back, so later reads, and anything
            // else that reads the header, see an empty string instead of null. The other string
            // getters below do the same.
            get { return string.IsNullOrEmpty(_Header.szXDimension) ? _Header.szXDimension = "" : _Header.szXDimension; }
            set
            {
                //StorageUnit preference for basic fields (during Edit Pref, Edit basic fields we need this)
                _Header.szXDimension = value;

                // With no storage unit yet, the dimension's default unit becomes the storage unit.
                // If the dimension has no default unit the storage unit is set to empty, and if
                // the formula is not known an error is logged and the storage unit stays blank.
                if (string.IsNullOrWhiteSpace(this.StorageUnitX))
                {
                    Dimension dimension = UnitTableService.Dimensions().GetDimensionByFormula(value);

                    if (dimension != null)
                    {
                        if (dimension.DefaultUnit != null)
                        {
                            _Header.szStorageUnitX = UnitTableService.Dimensions().GetDimensionByFormula(value).DefaultUnit.Name.ToString();
                        }
                        else
                        {
                            _Header.szStorageUnitX = string.Empty;
                        }
                    }
                    else
                    {
                        Logger.Error("Set_XDimension = " + value + ". Invalid Dimension.");
                    }
                }
                else
                {
                    // With a storage unit already set, it is kept when its own dimension has the
                    // new formula. Otherwise it is replaced by the new dimension's default unit,
                    // or by empty when there is none. If the current storage unit is not found in
                    // the unit table, it is left unchanged.
                    Dimension dimension = UnitTableService.Dimensions().GetDimensionByUnitName(this.StorageUnitX);

                    if (dimension != null)
                    {
                        if (dimension.Formula != _Header.szXDimension)
                        {
                            _Header.szStorageUnitX = UnitTableService.Dimensions().GetDimensionByFormula(_Header.szXDimension)?.DefaultUnit?.Name ?? string.Empty;
                        }
                    }
                }
                Modified = true;
            }
        }

        public System.String YDimension
        {
            get{return string.IsNullOrEmpty(_Header.szYDimension) ? (_Header.szYDimension = "") : _Header.szYDimension ;}
            set
            {
                //StorageUnit preference for basic fields (during Edit Pref, Edit basic fields we need this)
                _Header.szYDimension = value;
                // Follows the same storage-unit rules as XDimension, applied to StorageUnitY.
                if (string.IsNullOrWhiteSpace(this.StorageUnitY))
                {
                    Dimension dimension = UnitTableService.Dimensions().GetDimensionByFormula(value);

                    if (dimension != null)
                    {
                        if (dimension.DefaultUnit != null)
                        {
                            _Header.szStorageUnitY = UnitTableService.Dimensions().GetDimensionByFormula(value).DefaultUnit.Name.ToString();
                        }
                        else
                        {
                            _Header.szStorageUnitY = string.Empty;
                        }
                    }
                    else
                    {
                        Logger.Error("Set_YDimension = " + value + ". Invalid Dimension.");
                    }
                }
                else
                {
                    // The existing Y storage unit survives only when its dimension's formula
                    // equals the new Y dimension. It is also kept when the unit cannot be resolved
                    // at all.
                    Dimension dimension = UnitTableService.Dimensions().GetDimensionByUnitName(this.StorageUnitY);

                    if (dimension != null)
                    {
                        if (dimension.Formula != _Header.szYDimension)
                        {
                            _Header.szStorageUnitY = UnitTableService.Dimensions().GetDimensionByFormula(_Header.szYDimension)?.DefaultUnit?.Name ?? string.Empty;
                        }
                    }
                }
                Modified = true;
            }
            
        }

        public String ZDimension
        {
            get{return string.IsNullOrEmpty(_Header.szZDimension) ? (_Header.szZDimension = "") : _Header.szZDimension;}
            set
            { 
                _Header.szZDimension = value; 
                Modified = true;
            }
        }

        public String TestId
        {
            get{return string.IsNullOrEmpty(_Header.szTestId) ? (_Header.szTestId = "") : _Header.szTestId;}
            set
            {
                _Header.szTestId = value;
                Modified = true;
            }
        }

        public String FunctionQualifier
        {
            get{return string.IsNullOrEmpty(_Header.szFunctionQualifier) ? (_Header.szFunctionQualifier = "") : _Header.szFunctionQualifier;}
            set
            { 
                 _Header.szFunctionQualifier = value;
                Modified = true;
            }
        }

        public String Response
        {
            // Like the other string getters, this stores "" back into the header when the label is
            // null.
            get{return string.IsNullOrEmpty(_Header.szRespLabel) ? (_Header.szRespLabel = "") : _Header.szRespLabel;}
            set
               {
                   // A label ending in "-" turns RespDofNegative on, and any other non-empty label
                   // turns it off. An empty or null label leaves the flag as it was.
                   _Header.szRespLabel = value; 
                   if(!String.IsNullOrEmpty(value))
                        _Header.boolRespDofNegative = value.EndsWith("-");
                   Modified = true;
               }
        }

        public int ResponseChannel
        {
            get{return _Header.sRespChan;}
            set
            { 
                _Header.sRespChan = value; 
                Modified = true;
            }
        }

        public String Reference
        {
            get{return string.IsNullOrEmpty(_Header.szRefLabel) ? (_Header.szRefLabel = "") : _Header.szRefLabel;}
            set
            { 
                _Header.szRefLabel = value; 
                Modified = true;
            }
        }

        public int ReferenceChannel
        {
            get{return _Header.sRefChan;}
            set
            { 
                _Header.sRefChan = value; 
                Modified = true;
            }
        }

        public AxisType XAxisType
        {
            get {return (AxisType)_Header.xAxisType;}
            set 
			{ 
                // A non-arbitrary axis gets a stored X array sized to the point count, keeping
                // existing leading values. The arbitrary axis drops both the array and its
                // indexer, so the X and XArray getters rebuild them from XStart and XIncrement.
                _Header.xAxisType = (int)value;

                if(_Header.xAxisType != (int)ELSAVIO.Common.Enums.AxisType.AXIS_ARBITRARY)
                {
                    if(_fXArray == null)
                        _fXArray = new float[_Header.lNPoints];
                    else
                        System.Array.Resize<float>(ref _fXArray, _Header.lNPoints);
                }
                else if(_Header.xAxisType == (int)ELSAVIO.Common.Enums.AxisType.AXIS_ARBITRARY)
                {
                    _fXArray = null;
                    _xArray = null;
                }
                 
                Modified = true;
            }
        }

        public float XStart
        {
            get{return _Header.fXStart;}
            set 
			{
                _Header.fXStart = value; 
                // Clearing the cached X array and its indexer makes the next X or XArray read
                // rebuild them from the new start value.
                if (_Header.xAxisType == (int)ELSAVIO.Common.Enums.AxisType.AXIS_ARBITRARY)
                {
                    _fXArray = null;
                    _xArray = null;
                }
                
                Modified = true;
            }
        }
        
        public float XIncrement
        {
            get{return _Header.fXIncr;}
            set
            {
                _Header.fXIncr = value;
                // Clearing the cached X array and its indexer makes the next X or XArray read
                // rebuild them from the new increment.
                if (_Header.xAxisType == (int)ELSAVIO.Common.Enums.AxisType.AXIS_ARBITRARY)
                {
                    _fXArray = null;
                    _xArray = null;
                }
                
                Modified = true;
            }
        }
        
        public String UnitX
        {
            get{return string.IsNullOrEmpty(_Header.szXUnit) ? (_Header.szXUnit = "") : _Header.szXUnit;}
            set{ 
                _Header.szXUnit = value; 
                Modified = true;
            }
        }
        
        
        public String UnitY
        {
            get{return string.IsNullOrEmpty(_Header.szYUnit) ? (_Header.szYUnit = "") : _Header.szYUnit;}
            set
            { 
                _Header.szYUnit = value; 
                Modified = true;
            }
        }
        
        public String StorageUnitX
        {
            // Like the other string getters, this stores "" back into the header when the field is
            // null.
            get{ return string.IsNullOrEmpty(_Header.szStorageUnitX) ? (_Header.szStorageUnitX ="") :  _Header.szStorageUnitX;}
            set
            { 
                _Header.szStorageUnitX = value; 
                Modified = true;
            }
        }

        public String StorageUnitY
        {
            get
            { 
                return string.IsNullOrEmpty(_Header.szStorageUnitY) ? (_Header.szStorageUnitY = "") : _Header.szStorageUnitY;
            }
            set
            { 
                _Header.szStorageUnitY = value; 
                Modified = true;
            }
        }
        
        
        [Inv.ComVisible(false)]
        public IIndexer<int, float> X
        {
            // In arbitrary mode the cached X array is filled with evenly spaced values. For
            // example, XStart 0, XIncrement 2.5 and 4 points give 0, 2.5, 5, 7.5. In either mode
            // the indexer is created once over _fXArray and _bModified, passed by reference, and
            // reused until Size, XAxisType, XStart or XIncrement clear it.
            get
            { 
			    if (_Header.xAxisType == (int)AxisType.AXIS_ARBITRARY)
				{
					if(_fXArray == null)
					{
						_fXArray = new float[_Header.lNPoints];
						for (int i = 0; i < _Header.lNPoints; i++)
						{
							_fXArray[i] = _Header.fXStart + _Header.fXIncr*i;
						}					 
					}
					if (_xArray == null)
					{
						_xArray = new CIndexer(ref _fXArray, ref _bModified);
					}
					return _xArray;
				}
				else
				{
					// Outside arbitrary mode no values are generated, so the indexer wraps
					// whatever _fXArray holds.
					if (_xArray == null)
					{
						_xArray = new CIndexer(ref _fXArray, ref _bModified);
					}
					return _xArray;
				}
			}
            // The assigned value is cast to CIndexer, so any other IIndexer implementation throws
            // InvalidCastException. Null is accepted and makes the next read create a new indexer.
            set{ _xArray = (CIndexer)value; }
        }

        public float[] XArray
        {
            // Produces the same generated values as the X getter in arbitrary mode but creates no
            // indexer. Outside that mode it returns the stored array, which may be null.
            get
            {
                if(_Header.xAxisType == (int)AxisType.AXIS_ARBITRARY)
                {
					if(_fXArray == null) 
					{
						_fXArray = new float[_Header.lNPoints];
						for (int i = 0; i < _Header.lNPoints; i++)
						{
							_fXArray[i] = _Header.fXStart + _Header.fXIncr*i;
						}					 
					}
                }
                return _fXArray;
            }
            // Assigning here replaces only the raw array. An existing X indexer is not recreated
            // by this setter.
            set{ _fXArray = value;}
        }

        public float[] YArray
        {
            get
            {
                // The magnitude array is computed once and cached until Size changes; for complex
                // data each point is sqrt(re² + im²), e.g. 3 and 4 give 5. For real data it is the
                // same array object as YRealArray, so writes to one show in the other.
                if(_fYArray == null)
                {
                    if(!Complex)
                        _fYArray = YRealArray;
                    else
                    {
                        _fYArray = new float[Size];
                        for(int i = 0; i < Size; i++)
                        {
                            _fYArray[i] = Convert.ToSingle(Sqrt(Pow(YRealArray[i], 2) + Pow(YImagArray[i], 2)));
                        }
                    }
                }
                return _fYArray;
            }
            set{ _fYArray = value;}
        }

        public byte[] GetDatabaseXArray
        {
            // Converts the stored field as it is. Unlike XArray, it does not generate the evenly
            // spaced arbitrary-mode values first.
            get{return Converter.ConvertFloatArrayToByteArray(_fXArray);}
        }
        
        
        
        [Inv.ComVisible(false)]
        public IIndexer<int, float> YReal
        {
            get
            {
                // Created lazily over _fYRealArray and _bModified, passed by reference. Size sets
                // it back to null so it is recreated over the resized array.
                if(_yRealArray == null)
                {
                    _yRealArray = new CIndexer(ref _fYRealArray, ref _bModified);
                }
                return _yRealArray;
            }
            // Must be a CIndexer or null, because of the cast.
            set{ _yRealArray = (CIndexer)value;}
        }
        
        public float[] YRealArray
        {
            // Assigning a new array here leaves the cached YReal indexer and the YArray magnitude
            // untouched. Size's setter is what clears those.
            get{ return _fYRealArray;}
            set{ _fYRealArray = value;}
        }

        [Inv.ComVisible(false)]
        public byte[] GetDatabaseYRealArray
        {
            get{return Converter.ConvertFloatArrayToByteArray(_fYRealArray);}
        }
        
        public IIndexer<int, float> YImag
        {
            get
            {
                // Created lazily in the same way as YReal, over _fYImagArray.
                if(_yImagArray == null)
                {
                    _yImagArray = new CIndexer(ref _fYImagArray, ref _bModified);
                }
                return _yImagArray;
            }
            set{ _yImagArray = (CIndexer)value;}
        }
        
        public float[] YImagArray
        {
            get{ return _fYImagArray;}
            set{ _fYImagArray = value;}
        }
        
        public byte[] GetDatabaseYImagArray
        {
            get{return Converter.ConvertFloatArrayToByteArray(_fYImagArray);}
        }
        
        public bool Complex
        {
            get{ return _Header.boolYComplex;}
            set{ 
                 _Header.boolYComplex= value;                 

                // Turning complex on makes sure an imaginary array of the current point count
                // exists, keeping leading values when one is already there. Turning it off
                // discards the imaginary data.
                if (_Header.boolYComplex)
                {
                    if(_fYImagArray == null)
                        _fYImagArray = new float[_Header.lNPoints];
                    else
                        System.Array.Resize<float>(ref _fYImagArray, _Header.lNPoints);
                }
                else
                    _fYImagArray = null;

                // A magnitude already cached in YArray is not cleared here, so it keeps its
                // earlier value until Size is set.
                Modified = true;
                }
        }
   
        public ELSAVIO.Common.Enums.AverageType AverageType
        {
            get {return (ELSAVIO.Common.Enums.AverageType)_Header.AverageType;}
            set 
			{ 
                _Header.AverageType = (int)value;
                Modified = true;
            }
        }

        public Single AveragingParameter
        {
            get {return _Header.fAvgParam;}
            set
			{
                _Header.fAvgParam = value;
                Modified = true;
            }
        }
        
        public int Averages
        {
            get {return _Header.siAvgCount;}
            set
			{
                _Header.siAvgCount = value;
                Modified = true;
            }
        }

        public Single Overlap
        {
            get {return _Header.fOverlap;}
            set{ 
                _Header.fOverlap = value;
                Modified = true;
            }
        }

        public ELSAVIO.Common.Enums.WindowType WindowType
        {
            get {return (ELSAVIO.Common.Enums.WindowType)_Header.WindowType;}
            set
            { 
                _Header.WindowType = (int)value;
                Modified = true;
            }
        }

        public Single WindowParameter
        {
            get {return _Header.fWinParam;}
            set{ 
                _Header.fWinParam = value;
                Modified = true;
            }
        }
        
        public System.DateTime MeasurementTime
        { get {
                // The time is held in the header as an ISO-format string, and CNetDateTime
                // converts it in both directions on each access.
                DateTime retVal =  CNetDateTime.ConvertIsoStringToDateTime(_Header.szMeasTime);
                return retVal;
                } 
            set{
                _Header.szMeasTime = CNetDateTime.ConvertDateTimeToIsoString(value);
                Modified = true;
               }
        }
        
        public String AcousticWeighting
        {
            get{return string.IsNullOrEmpty(_Header.szAcousticWeighting) ? (_Header.szAcousticWeighting = "") : _Header.szAcousticWeighting;}
            set{ 
                _Header.szAcousticWeighting = value;
                Modified = true;
            }
        }

        public WeightingType WeightingType
        {
            // The enum is stored directly in the header, with no integer cast as used for the
            // other enum properties.
            get{ return _Header.WeightingType;}
            set{ 
                _Header.WeightingType = value;
                Modified = true;
                }
        }

        public String UserId
        {
            get{return string.IsNullOrEmpty(_Header.szUserId) ? (_Header.szUserId = "") : _Header.szUserId;}
            set{ 
                _Header.szUserId = value; 
                Modified = true;
            }
        }

        public INetParameters Parameters
        {
            get { return _Parameters; }
            // Casts to CNetParameters, so other INetParameters implementations throw
            // InvalidCastException.
            set{ _Parameters = (CNetParameters)value;}
        }

        #endregion
        
        #region INetMeasurement Existing non interface members
        public INetMeasurement Clone()
        {
            // Copying the real and imaginary arrays gives the clone its own sample buffers, so
            // editing one measurement's Y data does not change the other. Every other field is as
            // base.Clone left it.
            CNetMeasurement clone = base.Clone<CNetMeasurement>();
            //shallow cloning the arrays using deep clone, as there could be null sometims, causing  serialization exception
            if (this.YImagArray != null)
                clone.YImagArray = (float[]) this.YImagArray.Clone();
            if(this.YRealArray != null)
                clone.YRealArray = (float[]) this.YRealArray.Clone();
            return clone;
        }

        /// <summary>
        /// Deep copies by serializing this measurement with BinaryFormatter into memory and reading
        /// it back, so the whole object graph must be serializable.
        /// </summary>
        public INetMeasurement DeepClone()
        {
            try
            {
                //Creat a memory steam used for deep clone
                MemoryStream memStm = new MemoryStream();
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(memStm, this);
                memStm.Position = 0;
                CNetMeasurement memObj = (CNetMeasurement)serializer.Deserialize(memStm);
                // The copy is marked new and given a fresh id from DBHelper, so it is treated as a
                // separate record and not as the source measurement.
                memObj.IsNew = true;
                memObj.Id = DBHelper.CreateNewId(); // replacing cloned object id with new Guid
                memObj.Id = memObj.Id;
                return memObj;
            }
            catch (SerializationException ex)
            {
                // Only SerializationException is logged before being rethrown. Other exceptions
                // pass out without logging.
                Logger.Error("Failed to serialize.", ex);
                throw;
            }
        }

        /// <summary>
        /// Returns 1 for the auto-power, impulse, signal-to-noise and output-power function types
        /// and 0 for all others. Any exception is logged and yields 0.
        /// </summary>
        private int GetPowerFlag()
        {
            try
            {
                switch(this.FunctionType)
                {
                    case FunctionType.FTYPE_AUTOPOWER:
                    case FunctionType.FTYPE_AUTO_SPECTRUM_BUFFERED:
                    case FunctionType.FTYPE_IMPULSE_RESP:
                    case FunctionType.FTYPE_IMAGINARY_IMPULSE:
                    case FunctionType.FTYPE_RESPONSE_SN_RATIO:
                    case FunctionType.FTYPE_RESPONSE_RMS_SN_RATIO:
                    case FunctionType.FTYPE_COHERENT_OUTPUT_POWER:
                    case FunctionType.FTYPE_OUTPUT_POWER:
                    return Convert.ToInt32(true); // power down flag
                    default:
                    return Convert.ToInt32(false); // power down flag
                }
            }   
            catch(Exception ex)
            {
                Logger.Error(ex);
                return Convert.ToInt32(false);
            }
        }

        private double GetDcOffset()
        {
            try
            {
                // The offset comes from the first amplitude value and depends on the function type
                // group. Other function types, and any exception, give 0.
                switch(this.FunctionType)
                {
                    case FunctionType.FTYPE_RESPONSE_VOLTAGE:
                    case FunctionType.FTYPE_RESPONSE_VELOCITY:
                    case FunctionType.FTYPE_REFERENCE_VOLTAGE:
                    case FunctionType.FTYPE_RESPONSE_CURRENT:
                    case FunctionType.FTYPE_REFERENCE_CURRENT:
                    case FunctionType.FTYPE_RESPONSE_DISPLACEMENT:
                    case FunctionType.FTYPE_RMS_VOLTAGE:
                    // Voltage, velocity, current and displacement types square the first
                    // amplitude. For example, 3 gives 9.
                    return Pow(this.Amplitude(0), 2);

                    case FunctionType.FTYPE_IMPULSE_RESP:
                    case FunctionType.FTYPE_IMAGINARY_IMPULSE:
                    case FunctionType.FTYPE_COHERENT_OUTPUT_POWER:
                    // For example, an amplitude of 4, a BandwidthCorrectionFactor of 1.5 and an
                    // XIncrement of 0.5 give 4 × 1.5 × 0.5 × 2 = 6.
                    return this.Amplitude(0) * (this.BandwidthCorrectionFactor * this.XIncrement * 2);

                    case FunctionType.FTYPE_RESPONSE_SN_RATIO:
                    case FunctionType.FTYPE_RESPONSE_RMS_SN_RATIO:
                    return this.Amplitude(0) * this.BandwidthCorrectionFactor;

                    case FunctionType.FTYPE_AUTOPOWER:
                    case FunctionType.FTYPE_AUTO_SPECTRUM_BUFFERED:
                    case FunctionType.FTYPE_OUTPUT_POWER:
                    return this.Amplitude(0);

                    default:
                    return 0;
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the scaling factor for the current FunctionType, using count for counting and
        /// order types and scaleMode2 for voltage-like and power types. Any exception is logged and
        /// yields 1.
        /// </summary>
        private float GetFunctionFactor(int count, ScaleMode2 scaleMode2)
        {
            try
            {
                switch(this.FunctionType)
                {
                    case FunctionType.FTYPE_COUNT: 
                    case FunctionType.FTYPE_MAX_SPECTRUM: 
                    case FunctionType.FTYPE_PEAK_MODE:
                    case FunctionType.FTYPE_ORDER:
                    case FunctionType.FTYPE_FIRST_PEAK_TRACK:
                    case FunctionType.FTYPE_SECOND_PEAK_TRACK:
                    case FunctionType.FTYPE_THIRD_PEAK_TRACK:
                    case FunctionType.FTYPE_FOURTH_PEAK_TRACK:
                    case FunctionType.FTYPE_FIFTH_PEAK_TRACK:
                    case FunctionType.FTYPE_ORDER_TRACK_MAGNITUDE:
                    case FunctionType.FTYPE_ORDER_TRACK_MAGNITUDE_VS_RPM:
                    case FunctionType.FTYPE_ORDER_TRACK_PHASE_RIPPLE:
                    case FunctionType.FTYPE_ORDER_TRACK_PHASE_RIPPLE_VS_RPM:
                    case FunctionType.FTYPE_ORDER_AUTO_THRESHOLDED:
                    // Uses float division, so count 4 gives 0.25, and count 0 gives positive
                    // infinity with no exception.
                    return 1f/count;
                    
                    case FunctionType.FTYPE_RESPONSE_VOLTAGE:
                    case FunctionType.FTYPE_RESPONSE_VELOCITY:
                    case FunctionType.FTYPE_REFERENCE_VOLTAGE:
                    case FunctionType.FTYPE_RESPONSE_CURRENT:
                    case FunctionType.FTYPE_REFERENCE_CURRENT:
                    case FunctionType.FTYPE_RESPONSE_DISPLACEMENT:
                    case FunctionType.FTYPE_RMS_VOLTAGE:
                        // The divisor is the bandwidth correction times 1 for PeakPeak, 2 for
                        // Peak, 8 for Rms, and 2 otherwise. For example, with a factor of 1.5, Rms
                        // gives 1/12 ≈ 0.0833.
                        switch(scaleMode2)
                        {
                            case ScaleMode2.PeakPeak:
                            return 1f / (this.BandwidthCorrectionFactor * 1);
                            case ScaleMode2.Peak:
                            return 1f/ (this.BandwidthCorrectionFactor * 2);
                            case ScaleMode2.Rms:
                            return 1f/ (this.BandwidthCorrectionFactor * 8);
                            default:
                            return 1f / (this.BandwidthCorrectionFactor * 2);
                        };
                    
                    case FunctionType.FTYPE_IMPULSE_RESP:
                    case FunctionType.FTYPE_IMAGINARY_IMPULSE:
                    case FunctionType.FTYPE_COHERENT_OUTPUT_POWER:
                    return this.XIncrement;
                    
                    case FunctionType.FTYPE_RESPONSE_SN_RATIO:
                    case FunctionType.FTYPE_RESPONSE_RMS_SN_RATIO:
                    // Signal-to-noise types use the square of the X step. For example, an
                    // XIncrement of 0.5 gives 0.25.
                    return this.XIncrement * this.XIncrement;
                    
                    case FunctionType.FTYPE_AUTOPOWER:
                    case FunctionType.FTYPE_AUTO_SPECTRUM_BUFFERED:
                    case FunctionType.FTYPE_OUTPUT_POWER:
                    int power = 0;
                    switch(scaleMode2)
                    {
                        case ScaleMode2.PeakPeak: power = 1; break;
                        case ScaleMode2.Peak: power = 2; break;
                        case ScaleMode2.Rms: power = 8; break;
                        default: power = 2; break;
                    }
                    // Power types use the same 1, 2 or 8 divisor as the voltage group, except that
                    // a time-sample-number X axis always gives 1.
                    return this.XAxisType != AxisType.AXIS_TIME_SAMPLE_NUMBER ? 1f / (this.BandwidthCorrectionFactor * power) : 1;

                    case FunctionType.FTYPE_ACCELERANCE:
                    case FunctionType.FTYPE_ADMITTANCE:
                    case FunctionType.FTYPE_COMPLIANCE:
                    case FunctionType.FTYPE_MECH_P_IMPEDANCE:
                    case FunctionType.FTYPE_TRANSMISSIBILITY:
                    case FunctionType.FTYPE_QUOTIENT_ABS:
                    case FunctionType.FTYPE_QUOTIENT_PHASE:
                    case FunctionType.FTYPE_PRODUCT_ABS:
                    case FunctionType.FTYPE_PRODUCT_PHASE:
                    case FunctionType.FTYPE_NUMERIC_EXPRESSION:
                    case FunctionType.FTYPE_COHERENCE:
                    case FunctionType.FTYPE_INTERNAL_USE_ONLY3:
                    case FunctionType.FTYPE_INTERNAL_USE_ONLY4:
                    // Ratio, product, expression and coherence types are not rescaled.
                    return 1;

                    default:
                    // count × BandwidthCorrectionFactor is a float product. For example, count 2
                    // and a factor of 1.5 give 1/3. A zero product gives infinity and not an
                    // exception.
                    return 1 / (count * this.BandwidthCorrectionFactor);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return 1;
            }
        }

        // Returns true if dim matches specified value
        private bool IsXDimensionSpecialValue(String xOrYDimension, String compareValue)
        {
            try
            {
                bool ret = false;

                {
                    // Looks up the dimension for the formula and compares its Name to compareValue
                    // with case-sensitive string equality. An unknown formula, or any exception,
                    // returns false.
                    Dimension dim = UnitTableService.Dimensions().GetDimensionByFormula(xOrYDimension);
                    if(dim == null) return ret;
                    if(dim.Name == compareValue) return true;
                
                }
                return false;
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        #endregion 

        #region Implementation of INetSqlMeasurement
        
        public int Size
        {
            get{ return _Header.lNPoints;}
            set
            { 
                // Changing the point count resizes every data array to match, keeping leading
                // values, and drops the cached indexers and magnitude array so they are recreated
                // over the new arrays.
                _Header.lNPoints = value;

                // For example, growing from 4 to 6 points turns a real array of 1,2,3,4 into
                // 1,2,3,4,0,0, and shrinking to 2 keeps 1,2. A missing real array is created
                // filled with zeros.
                if(_fYRealArray != null)
                    System.Array.Resize<float>(ref _fYRealArray, _Header.lNPoints);
                else
                    _fYRealArray = new float[_Header.lNPoints];

                // The current Complex flag decides whether an imaginary array is resized or
                // dropped, so Complex should be set before Size when both change.
                if (Complex)
                {
                    if(_fYImagArray == null)
                        _fYImagArray = new float[_Header.lNPoints];
                    else
                        System.Array.Resize<float>(ref _fYImagArray, _Header.lNPoints);
                }
                else
                    _fYImagArray = null;

                // Only non-arbitrary axes keep a stored X array. In arbitrary mode the array is
                // dropped so X or XArray regenerate it at the new length.
                if(_Header.xAxisType != (int)AxisType.AXIS_ARBITRARY)
                {
                    if(_fXArray == null)
                        _fXArray = new float[_Header.lNPoints];
                    else
                        System.Array.Resize<float>(ref _fXArray, _Header.lNPoints);
                }
                else if(_Header.xAxisType == (int)AxisType.AXIS_ARBITRARY)
                {
                    _fXArray = null;
                }

                //eventhough reset/set to null; underlying memory not updated
                _xArray = null; 
                _yRealArray       = null; 
                _yImagArray       = null; 
                // Dropping the cached magnitude makes the next YArray read recompute it over the
                // resized arrays.
                _fYArray          = null;

                Modified = true;
            }
        }
        
        public float Order
        {
            get{ return _Header.fOrder;}
            set{ 
                _Header.fOrder = value;
                Modified = true;
            }
        }

        public float RPM
        {
            get{ return _Header.fRPM;}
            set{ 
                _Header.fRPM = value;
                Modified = true;
            }
        }

        public float Z
        {
            get{ return _Header.fZ;}
            set
            {
                _Header.fZ = value;
                Modified = true;
            }
        }

        public String UnitZ
        {
            get{return string.IsNullOrEmpty(_Header.szZUnit) ? (_Header.szZUnit= "") : _Header.szZUnit;}
            set{ 
                _Header.szZUnit = value;  
                Modified = true;
            }
        }

        public float BandwidthCorrectionFactor
        {
            get{return _Header.fBandwidthCorrectionFactor;}
            set
            {
                _Header.fBandwidthCorrectionFactor = value;
                Modified = true;   
            }
        }

        public string Environment
        {
            // This setter and the ones down to Power assign the header field without setting
            // Modified, so a change made only through them does not flag the measurement as
            // modified.
            get { return string.IsNullOrEmpty(_Header.szEnvironment) ? _Header.szEnvironment = "" : _Header.szEnvironment; }
            set { _Header.szEnvironment = value; }
        }
        
        public string ClsidLoader
        {
            get { return string.IsNullOrEmpty(_Header.szClsidLoader) ? _Header.szClsidLoader = "" : _Header.szClsidLoader; }
            set { _Header.szClsidLoader = value; }
        }
        
        public string ChannelFileID
        {
            get { return string.IsNullOrEmpty(_Header.szChannelFileID) ? _Header.szChannelFileID = "" : _Header.szChannelFileID; }
            set { _Header.szChannelFileID = value; }
        }
        
        public bool IsUncompleted
        {
            get { return _Header.bIsUncompleted; }
            set { _Header.bIsUncompleted = value; }
        }
        
        public bool IsUsefullData
        {
            get { return _Header.bIsUsefullData; }
            set { _Header.bIsUsefullData = value; }
        }

        public float CompressionFactor
        {
            get { return _Header.fCompressionFactor; }
            set { _Header.fCompressionFactor = value; }
        }

        public bool CheckOnUnicId
        {
            get { return _Header.bCheckOnUnicId; }
            set { _Header.bCheckOnUnicId = value; }
        }

        public int Power
        {
            get { return _Header.lPower; }
            set { _Header.lPower = value; }
        }
        
        public int FileSamples
        {
            // A positive stored count is returned as is. When none is stored, Size is used only if
            // CompressionFactor is exactly 1, and any other factor throws NotImplementedException.
            // For example, a stored 0, factor 1 and Size 1024 give 1024.
            get { if (_Header.lFileSamples > 0) return _Header.lFileSamples; else { if(this.CompressionFactor == 1) return Size; else throw new NotImplementedException("CNetMeasurement is in an unexpected compressed state"); } }
            set { _Header.lFileSamples = value; }
        }

        public ELSAVIO.Common.Enums.RangeInfo Overload
        {
            get { return _Header.Overload; }
            set { _Header.Overload = value; }
        }
        
        public String WorkspaceName
        {
            // Prefers the parent workspace's name. Any failure there, including a parent that is
            // not a CNetWorkspace, is ignored, and the locally stored name is used instead. The
            // result is never null.
            get{ 
                 String workspaceName = String.Empty;
                 try{
                    if(this.Parent != null)
                    {
                        workspaceName = ((CNetWorkspace)Parent).Name;
                    }
                 }catch(Exception){}
                 if(!string.IsNullOrEmpty(workspaceName)) return workspaceName;

                 workspaceName  = this.workspaceName;
                 if (string.IsNullOrEmpty(workspaceName)) workspaceName = "";
                 return  workspaceName;
               }
            set{ this.workspaceName = value;
                Modified = true;
            }
        }
        
        public String WorkspaceId
        {
            // Derived only from the parent, so the setter discards any assigned value.
            get { return this.Parent == null? string.Empty : this.Parent.Id; }
            set { return; }
        }
        
        public String OriginWorkspace
        {
            get{ return string.IsNullOrEmpty(_Header.szOriginWorkspace) ? (_Header.szOriginWorkspace = "") : _Header.szOriginWorkspace;}
            set{ 
                _Header.szOriginWorkspace = value;
                Modified = true;
            }
        }
        
        public ELSAVIO.Common.Enums.InputUsage Usage
        { 
            get{ return _Header.Usage; }
            set{ _Header.Usage = value; 
                Modified = true;
            }
        }
       
        public String SoftwareRevision
        {
            get{return string.IsNullOrEmpty(_Header.szSoftwareRevision) ? (_Header.szSoftwareRevision = "") : _Header.szSoftwareRevision;}
            set{
                _Header.szSoftwareRevision = value; 
                Modified = true;
            }
        }

        public float dBRef
        {
            get { return _Header.fdBRef; }
            set{ _Header.fdBRef = value; 
                Modified = true;
            }
        }

        public float ForceExponentialParameter
        {
            get { return _Header.fForceExponentialParameter; }
            set { _Header.fForceExponentialParameter = value; Modified = true; }
        }
        #endregion

        #region Deprecated Methods and Properties

        public INetSignalRange SignalRange
        {
            get { return _SignalRange; }
            // Casts to CNetSignalRange, so other implementations throw InvalidCastException.
            set { _SignalRange = (CNetSignalRange)value; }
        }

        public object Tag
        {
            // Plain auto-property that is not part of the header and does not set Modified.
            get;
            set;
        }

        public String Translate(long t, Type PropType)
        {
            return EnumTranslate.Translate(t, PropType);            
        }

        public int Translate(String t, Type PropType)
        {
            // Returns the translated value cast to int.
            return (int)EnumTranslate.Translate(t, PropType);            
        }

        #endregion

        #region zalteNia.INetDatabaseRowBusinessObject Members

        public string[] Properties
        {
            get
            {
                // InitializeProperties runs before each read, so the returned array is a fresh
                // snapshot of the current dictionary's keys.
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        public void SetProperties(Dictionary<string, PropertyInfo> dictionary)
        {
            // Stores the dictionary that is passed in without copying it, and GetProperties hands
            // back that same instance, so the caller and this object share it.
            _Properties = dictionary;
        }

        public Dictionary<string, PropertyInfo> GetProperties()
        {
            return _Properties;
        }

        #endregion
    }//end of class
}//end of namespace
