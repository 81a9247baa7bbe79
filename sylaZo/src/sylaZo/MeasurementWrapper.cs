/*
 * Makes a .NET measurement (the CNetMeasurement base) usable through the CMeasurement and
 * IMeasurement interfaces, and exposes the class to COM. Data comes in through constructors that
 * copy every header field and data array from either a COM CMeasurement or a CNetMeasurement. Data
 * goes out through ToCMeasurement, which builds a new "mm_office.measurement" COM object from the
 * current state. Arithmetic and signal operations convert each CMeasurement argument into a
 * wrapper, run the base .NET operation and wrap the result again; clone, copy and shared-memory
 * calls instead run on a fresh object from ToCMeasurement. The dimension setters keep storage
 * units consistent with the unit table, LinearUnitY derives an unsquared Y unit for power
 * functions, and Fields and Parameters lazily cache COM collections.
 */
using LibWorkspace;
using zalteNia;
using lorbeVio;
using CALDAZA.Common.Services.UnitTableSvc;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CALDAZA.Common.UnitTableLibrary;

namespace sylaZo
{
    /// <summary>
    /// Measurement COM Wrapper
    /// </summary>
    [Guid("9BC1C0EE-66F0-4F16-838B-BE4FC8F0A75D")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class MeasurementWrapper : CNetMeasurement, IMeasurement, CMeasurement
    {
        /// <summary>
        /// Cache behind the Fields property. It holds the COM Fields collection once it has been
        /// created, or whatever the Fields setter last stored. Null means the next read creates a
        /// new one.
        /// </summary>
        private dynamic fields;
        /// <summary>
        /// Cache behind the Parameters getter. It holds the COM Parameters collection, which is
        /// filled from base.Parameters while it is empty and then returned on every later read.
        /// </summary>
        private dynamic parameters;

        /// <summary>
        /// Constructor to ensure the base constructor is called
        /// </summary>
        public MeasurementWrapper() : base()
        {
        }

        /// <summary>
        /// Constructor from CMeasurement
        /// </summary>
        /// <param name="cMeasurement"></param>
        public MeasurementWrapper(CMeasurement cMeasurement)
        {
            // All copies share this one try block. The first property that throws stops the
            // copying, the properties after it keep their defaults, and the exception is only
            // logged, never rethrown to the code calling the constructor.
            try
            {
                // Copy the measurement vars
                this.AcousticWeighting = cMeasurement.AcousticWeighting;
                this.Averages = cMeasurement.Averages;
                // Goes through the wrapper's dynamic AveragingType setter, which casts the COM
                // value to the .NET AverageType enum before storing it in the base.
                AveragingType = cMeasurement.AveragingType;
                this.AveragingParameter = cMeasurement.AveragingParameter;
                this.BandwidthCorrectionFactor = cMeasurement.BandwidthCorrectionFactor;
                this.octaveType = cMeasurement.octaveType;
                this.ChannelFileID = cMeasurement.ChannelFileID;
                this.CheckOnUnicId = cMeasurement.CheckOnUnicId;
                this.Complex = cMeasurement.Complex;
                this.CompressionFactor = cMeasurement.CompressionFactor;
                this.Id = cMeasurement.Id;
                this.dBRef = cMeasurement.dBRef;
                this.Environment = cMeasurement.Environment;
                this.FileSamples = cMeasurement.FileSamples;
                this.ForceExponentialParameter = cMeasurement.ForceExponentialParameter;
                this.FunctionQualifier = cMeasurement.FunctionQualifier;
                // The COM side exposes the function type through a get_FunctionType accessor
                // method. Its result goes to the dynamic FunctionType property, whose setter casts
                // it to the .NET FunctionType enum.
                FunctionType = cMeasurement.get_FunctionType();
                this.IsUncompleted = cMeasurement.IsUncompleted;
                this.IsUsefullData = cMeasurement.IsUsefullData;
                this.MeasurementTime = cMeasurement.MeasurementTime;
                // MODIFIED and OVERLOAD are the wrapper's COM-named properties. They map onto the
                // base Modified flag and the base Overload value, with an enum cast for OVERLOAD.
                MODIFIED = cMeasurement.MODIFIED;
                this.Name = cMeasurement.Name;
                OVERLOAD = cMeasurement.OVERLOAD;
                // Uses the wrapper's Parameters setter. It turns each COM parameter into a
                // CNetParameter wrapped in a ParameterWrapper and appends it to base.Parameters.
                Parameters = cMeasurement.Parameters;
                // The dynamic Parent setter casts the value to INetBusinessObjectBase. If that
                // cast fails, the exception ends the copy here and the catch below logs it.
                Parent = cMeasurement.Parent;
                this.Power = cMeasurement.Power;
                this.Reference = cMeasurement.Reference;
                this.ReferenceChannel = cMeasurement.ReferenceChannel;
                this.Response = cMeasurement.Response;
                this.ResponseChannel = cMeasurement.ResponseChannel;
                this.RPM = cMeasurement.RPM;
                // Size must be assigned before the Y data block further down, because the Y arrays
                // are copied only when this.Size is above zero.
                this.Size = cMeasurement.Size;
                this.SoftwareRevision = cMeasurement.SoftwareRevision;
                // Storage units are copied before XDimension and YDimension are set below. Those
                // setters keep a non-empty storage unit unless its dimension formula differs from
                // the new dimension. This order therefore lets a mismatched source unit be
                // replaced by the new dimension's default unit.
                this.StorageUnitX = cMeasurement.StorageUnitX;
                this.StorageUnitY = cMeasurement.StorageUnitY;
                this.TestId = cMeasurement.TestId;
                // This takes the source's stored Y unit, not its derived LinearUnitY.
                this.UnitY = cMeasurement.StorageUnitY;
                this.UnitZ = cMeasurement.UnitZ;
                this.UserId = cMeasurement.UserId;
                this.VirtualDatabaseName = cMeasurement.VirtualDatabaseName;
                this.WindowParameter = cMeasurement.WindowParameter;
                WindowType = cMeasurement.WindowType;
                // XAxisType is assigned before the XArray check, so the comparison below reads the
                // copied axis type rather than the default one.
                XAxisType = cMeasurement.XAxisType;

                // Only copy the XArray data if the measurement is not an equidistant axis type
                if ((mmAxisType)XAxisType != mmAxisType.AXIS_EQUIDISTANT)
                {
                    XArray = cMeasurement.XArray;
                }

                // Runs the XDimension setter. It looks up the dimension in the unit table, stores
                // a DimensionWrapper in XdDimension, and may fill or replace StorageUnitX.
                this.XDimension = cMeasurement.XDimension;
                this.XIncrement = cMeasurement.XIncrement;
                this.XStart = cMeasurement.XStart;
                // Runs the YDimension setter, which has no try block of its own. A unit table
                // failure there lands in this constructor's catch and skips every copy after it.
                this.YDimension = cMeasurement.YDimension;
                // Example: a source with Size 0 leaves YRealArray and YImagArray untouched. With
                // Size 512 and Complex true, both arrays are taken; with Complex false, only the
                // real part is taken.
                if (this.Size > 0)
                {
                    YRealArray = cMeasurement.YRealArray;
                    if (this.Complex) { this.YImagArray = cMeasurement.YImagArray; }
                }
                this.Z = cMeasurement.Z;
                this.ZDimension = cMeasurement.ZDimension;
                this.OriginWorkspace = cMeasurement.OriginWorkspace;

                // Copied through the wrapper's Usage setter, which casts the COM mmInputUsage
                // value to the .NET InputUsage enum.
                this.Usage = cMeasurement.Usage;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the caller receives a partly filled
                // wrapper rather than an exception.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Constructor from INetMeasurement
        /// </summary>
        /// <param name="netMeasurement"></param>
        public MeasurementWrapper(INetMeasurement netMeasurement)
        {
            // The cast to CNetMeasurement runs outside the try block in SetMeasurementParameters.
            // An INetMeasurement of any other class therefore throws InvalidCastException to the
            // caller.
            SetMeasurementParameters((CNetMeasurement)netMeasurement);
        }

        /// <summary>
        /// Constructor from CNetMeasurement
        /// </summary>
        /// <param name="netMeasurement"></param>
        public MeasurementWrapper(CNetMeasurement netMeasurement)
        {
            SetMeasurementParameters(netMeasurement);
        }

        /// <summary>
        /// Copies the header, properties and data of a .NET measurement into this one, field by
        /// field, for both the INetMeasurement and the CNetMeasurement constructors. As in the COM
        /// constructor, one try covers every assignment, so the first failure stops the rest and is
        /// only logged.
        /// </summary>
        private void SetMeasurementParameters(CNetMeasurement netMeasurement)
        {
            try
            {
                // Copy the measurement vars
                this.AcousticWeighting = netMeasurement.AcousticWeighting;
                this.Averages = netMeasurement.Averages;
                // Unlike the COM constructor, this path assigns the .NET AverageType directly,
                // with no conversion between the two enum libraries.
                this.AverageType = netMeasurement.AverageType;
                this.AveragingParameter = netMeasurement.AveragingParameter;
                this.BandwidthCorrectionFactor = netMeasurement.BandwidthCorrectionFactor;
                this.OctaveType = netMeasurement.OctaveType;
                this.ChannelFileID = netMeasurement.ChannelFileID;
                this.CheckOnUnicId = netMeasurement.CheckOnUnicId;
                this.ClsidLoader = netMeasurement.ClsidLoader;
                this.Complex = netMeasurement.Complex;
                this.CompressionFactor = netMeasurement.CompressionFactor;
                this.Id = netMeasurement.Id;
                this.dBRef = netMeasurement.dBRef;
                this.Environment = netMeasurement.Environment;
                this.FileSamples = netMeasurement.FileSamples;
                this.ForceExponentialParameter = netMeasurement.ForceExponentialParameter;
                this.FunctionQualifier = netMeasurement.FunctionQualifier;
                this.FunctionType = netMeasurement.FunctionType;
                this.Id = netMeasurement.Id;
                this.IsUncompleted = netMeasurement.IsUncompleted;
                this.IsUsefullData = netMeasurement.IsUsefullData;
                this.MeasurementTime = netMeasurement.MeasurementTime;
                this.MODIFIED = netMeasurement.Modified;
                this.Name = netMeasurement.Name;
                this.Overload = netMeasurement.Overload;
                // Assigned to base.Parameters directly, bypassing the wrapper's Parameters setter.
                // The source's Parameters value is set as it is, instead of being converted from
                // COM parameters and appended.
                base.Parameters = netMeasurement.Parameters;
                this.Parent = netMeasurement.Parent;
                this.Power = netMeasurement.Power;
                this.Prefix = netMeasurement.Prefix;
                // Moves the source's property collection across by passing the result of its
                // GetProperties to this object's SetProperties.
                this.SetProperties(netMeasurement.GetProperties());
                this.Reference = netMeasurement.Reference;
                this.ReferenceChannel = netMeasurement.ReferenceChannel;
                this.RespDofNegative = netMeasurement.RespDofNegative;
                this.Response = netMeasurement.Response;
                this.ResponseChannel = netMeasurement.ResponseChannel;
                this.RPM = netMeasurement.RPM;
                // Set on base, so the wrapper's own SignalRange member, typed as the COM
                // CSignalRange, is not involved.
                base.SignalRange = netMeasurement.SignalRange;
                this.Size = netMeasurement.Size;
                this.SoftwareRevision = netMeasurement.SoftwareRevision;
                // As in the COM constructor, storage units come before XDimension and YDimension,
                // so those setters can compare them with the new dimensions.
                this.StorageUnitX = netMeasurement.StorageUnitX;
                this.StorageUnitY = netMeasurement.StorageUnitY;
                this.StorageVersion = netMeasurement.StorageVersion;
                this.TestId = netMeasurement.TestId;
                this.UniqueId = netMeasurement.UniqueId;
                this.UnitX = netMeasurement.UnitX;
                this.UnitY = netMeasurement.UnitY;
                this.UnitZ = netMeasurement.UnitZ;
                // The .NET Usage value is cast to the COM mmInputUsage type that the wrapper's
                // Usage setter takes. That setter then casts it back to InputUsage for the base.
                this.Usage = (mmInputUsage)netMeasurement.Usage;
                this.UserId = netMeasurement.UserId;
                this.VersionNumber = netMeasurement.VersionNumber;
                this.VirtualDatabaseName = netMeasurement.VirtualDatabaseName;
                this.WeightingType = netMeasurement.WeightingType;
                this.WindowParameter = netMeasurement.WindowParameter;
                this.WindowType = netMeasurement.WindowType;
                this.X = netMeasurement.X;
                // This path copies XArray for every axis type, and both Y arrays whatever Size and
                // Complex are. The COM constructor applies conditions to both.
                this.XArray = netMeasurement.XArray;
                XAxisType = netMeasurement.XAxisType;
                this.XDimension = netMeasurement.XDimension;
                this.XIncrement = netMeasurement.XIncrement;
                this.XStart = netMeasurement.XStart;
                this.YDimension = netMeasurement.YDimension;
                this.YImag = netMeasurement.YImag;
                this.YImagArray = netMeasurement.YImagArray;
                this.YReal = netMeasurement.YReal;
                this.YRealArray = netMeasurement.YRealArray;
                this.Z = netMeasurement.Z;
                this.ZDimension = netMeasurement.ZDimension;
                this.OriginWorkspace = netMeasurement.OriginWorkspace;
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the wrapper keeps whatever was copied before the failure.
                ELSAVIO.Common.Logging.Logger.Error(ex);
            }
        }

        #region Extented INetMeasurement properties

        /// <summary>
        /// Convert a Net measurement to a CMeasurement
        /// This is a bit of a hack as a lot of the CMeasurement methods were recreated.
        /// </summary>
        /// <returns></returns>
        public LibWorkspace.IMeasurement ToIMeasurement()
        {
            // Returns the COM object built by ToCMeasurement, typed as the IMeasurement interface.
            return ToCMeasurement();
        }

        /// <summary>
        /// A new workspace measurement (mm_office.measurement) holding this measurement's header
        /// and data, for the CMeasurement methods the wrapper hands on.
        /// </summary>
        public CMeasurement ToCMeasurement()
        {
            // Late-bound creation by ProgID. If "mm_office.measurement" is not registered, this
            // call throws and no object is returned.
            var cMeasurement = (CMeasurement)Microsoft.VisualBasic.Interaction.CreateObject("mm_office.measurement");

            cMeasurement.Name = Name;
            // The COM setter takes the function type by reference as an object. The .NET enum is
            // therefore first cast to mmFunctionType and boxed into a local.
            object functionType = (mmFunctionType)base.FunctionType;
            cMeasurement.set_FunctionType(ref functionType);
            cMeasurement.AcousticWeighting = AcousticWeighting;
            cMeasurement.Averages = Averages;
            cMeasurement.AveragingType = base.AverageType;
            cMeasurement.AveragingParameter = AveragingParameter;
            cMeasurement.BandwidthCorrectionFactor = BandwidthCorrectionFactor;
            cMeasurement.octaveType = octaveType;
            cMeasurement.ChannelFileID = ChannelFileID;
            cMeasurement.CheckOnUnicId = CheckOnUnicId;
            cMeasurement.Complex = Complex;
            cMeasurement.CompressionFactor = CompressionFactor;
            cMeasurement.Id = Id;
            cMeasurement.dBRef = dBRef;
            cMeasurement.Environment = Environment;
            cMeasurement.FileSamples = FileSamples;
            cMeasurement.ForceExponentialParameter = ForceExponentialParameter;
            cMeasurement.FunctionQualifier = FunctionQualifier;
            cMeasurement.IsUncompleted = IsUncompleted;
            cMeasurement.IsUsefullData = IsUsefullData;
            cMeasurement.MeasurementTime = MeasurementTime;
            cMeasurement.OVERLOAD = OVERLOAD;
            cMeasurement.Power = Power;
            cMeasurement.Reference = Reference;
            cMeasurement.ReferenceChannel = ReferenceChannel;
            cMeasurement.Response = Response;
            cMeasurement.ResponseChannel = ResponseChannel;
            cMeasurement.RPM = RPM;
            cMeasurement.SoftwareRevision = SoftwareRevision;
            cMeasurement.StorageUnitX = StorageUnitX;
            cMeasurement.StorageUnitY = StorageUnitY;
            cMeasurement.TestId = TestId;
            cMeasurement.UnitZ = UnitZ;
            cMeasurement.UserId = UserId;
            cMeasurement.VirtualDatabaseName = VirtualDatabaseName;
            cMeasurement.WindowParameter = WindowParameter;
            cMeasurement.WindowType = base.WindowType;
            cMeasurement.XAxisType = (mmAxisType)base.XAxisType;
            cMeasurement.XDimension = XDimension;
            cMeasurement.YDimension = YDimension;
            cMeasurement.ZDimension = ZDimension;
            cMeasurement.XStart = XStart;
            cMeasurement.XIncrement = XIncrement;
            cMeasurement.Z = Z;
            cMeasurement.OriginWorkspace = OriginWorkspace;
            cMeasurement.Usage = Usage;
            // Size is written before the Y data, and it also decides below whether YArray is
            // called at all.
            cMeasurement.Size = Size;
            // Matches the copy constructor. An equidistant X axis is sent only as XStart and
            // XIncrement, while other axis types also get the explicit XArray.
            if ((mmAxisType)XAxisType != mmAxisType.AXIS_EQUIDISTANT)
            {
                cMeasurement.XArray = base.XArray;
            }
            if (Size > 0)
            {
                object realValues = base.YRealArray;
                // For a real-valued measurement the imaginary argument is null. YArray then
                // receives only the real values, Size and the Y dimension formula.
                object imagValues = Complex ? base.YImagArray : null;
                cMeasurement.YArray(ref realValues, Size, ref imagValues, YDimension);
            }
            // MODIFIED is the last write. The copied flag is therefore what the new object ends up
            // with, whatever the setters above do to it.
            cMeasurement.MODIFIED = MODIFIED;

            return cMeasurement;
        }

        /// <summary>
        /// Hides the inherited XDimension. Setting it also updates XdDimension, and possibly
        /// StorageUnitX, from the unit table.
        /// </summary>
        public string XDimension
        {
            get
            {
                return base.XDimension;
            }
            set
            {
                // The base value is stored first, so it stays set even when the lookups below
                // throw. The lookup on the next line reads it back through the getter.
                base.XDimension = value;

                try
                {
                    // Finds the dimension whose formula equals the new XDimension. The result
                    // drives both XdDimension and any replacement of the storage unit.
                    Dimension dimensionByFormula = base.UnitTableService.Dimensions().GetDimensionByFormula(XDimension);

                    // This test is getting a little bloated, so here's what we are looking for
                    // 1. X Dimension updated in the UnitTable
                    // 2. Either :
                    //    a) X Storage Unit is not specified at all or
                    //    b) X Formula isn't set in the UnitTableService.
                    //      If b), then Storage Unit is set without XDimension being set properly
                    DimensionWrapper dw = new DimensionWrapper(dimensionByFormula);
                    XdDimension = dw;
                    // With no storage unit yet, the new dimension's default unit is used. Example:
                    // if the dimension found for the new formula has default unit "s" and
                    // StorageUnitX is blank, StorageUnitX becomes "s". A dimension without a
                    // default unit gives an empty string, and an unknown formula only logs an
                    // error.
                    if (string.IsNullOrWhiteSpace(this.StorageUnitX))
                    {
                        Dimension dimDance = base.UnitTableService.Dimensions().GetDimensionByFormula(value);
                        if (dimDance != null)
                        {
                            if (dimDance.DefaultUnit != null)
                                this.StorageUnitX = base.UnitTableService.Dimensions().GetDimensionByFormula(value).DefaultUnit.Name.ToString();
                            else
                                this.StorageUnitX = string.Empty;
                        }
                        else
                        {
                            ELSAVIO.Common.Logging.Logger.Error("Set_XDimension = " + value + ". Invalid Dimension.");
                        }
                    }
                    else
                    {
                        // Check the X Dimension formula to make sure it is equal to the set storage units
                        // If not, set the storage units to the XDimension default
                        Dimension dim = base.UnitTableService.Dimensions().GetDimensionByUnitName(base.StorageUnitX);

                        // If the x storage unit exists, and the dimension of that x unit
                        // does not match the new x dimension, set the x storage unit to the default x dimension unit
                        if (dim != null && dim.Formula != dimensionByFormula.Formula)
                        {
                            base.StorageUnitX = dimensionByFormula.DefaultUnit.Name;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logged only; XDimension keeps the new value set at the top of the setter.
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Hides the inherited YDimension with the same unit table bookkeeping as XDimension, plus
        /// a default for an empty formula. It has no try block, so unit table errors reach the
        /// caller.
        /// </summary>
        public string YDimension
        {
            get
            {
                return base.YDimension;
            }
            set
            {
                base.YDimension = value;
                UnitTableService unitTable = new UnitTableService();

                // Get the new dimension formula
                // Default to magnitude (dimension "1") unless a formula is specified
                if (base.YDimension.Length <= 0) base.YDimension = "1";
                Dimension dimensionByFormula = base.UnitTableService.Dimensions().GetDimensionByFormula(YDimension);
                DimensionWrapper dw = new DimensionWrapper(dimensionByFormula);
                // YdDimension is what get_YdDimensionV2 returns to COM callers.
                YdDimension = dw;

                // Ensure the y storage unit is set "just in case"
                if (string.IsNullOrWhiteSpace(this.StorageUnitY))
                {
                    Dimension dimDance = base.UnitTableService.Dimensions().GetDimensionByFormula(value);
                    if (dimDance != null)
                    {
                        if(dimDance.DefaultUnit != null)
                            this.StorageUnitY = base.UnitTableService.Dimensions().GetDimensionByFormula(value).DefaultUnit.Name.ToString();
                        else
                            this.StorageUnitY = string.Empty;
                    }
                    else
                    {
                        ELSAVIO.Common.Logging.Logger.Error("Set_YDimension = " + value + ". Invalid Dimension.");
                    }
                }
                else
                {
                    // Check the Y Dimension formula to make sure it is equal to the set storage units
                    // If not, set the storage units to the YDimension default
                    Dimension dim = base.UnitTableService.Dimensions().GetDimensionByUnitName(base.StorageUnitY);

                    // If the y storage unit exists, and the dimension of that y unit
                    // does not match the new y dimension, set the y storage unit to the default y dimension unit
                    if (dim != null && dim.Formula != dimensionByFormula.Formula)
                    {
                        base.StorageUnitY = dimensionByFormula.DefaultUnit.Name;
                    }
                }
            }
        }
        #endregion

        public CMeasurement AcousticIntensity(float MicrophoneSpacing, float MediumDensity)
        {
            throw new NotImplementedException();
        }

        public CMeasurement Add(CMeasurement Object2, ref object Type)
        {
            throw new NotImplementedException();
        }

        public void ZDimensionInfo(ref string pbstrName, ref string pbstrFormula, ref int plDimFlags, ref int plDatabaseID)
        {
            throw new NotImplementedException();
        }

        public void YDimensionInfo(ref string pbstrName, ref string pbstrFormula, ref int plDimFlags, ref int plDatabaseID)
        {
            throw new NotImplementedException();
        }

        public void YArray(ref object RealValues, int Size, ref object ImagData, string Dimension)
        {
            throw new NotImplementedException();
        }

        public string Clip(string bstrFormat)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each clone, copy and shared-memory call builds a fresh COM object with ToCMeasurement
        /// and runs the COM method on it. The result reflects this wrapper's state at the moment of
        /// the call.
        /// </summary>
        public CMeasurement Clone()
        {
            return ToCMeasurement().Clone();
        }

        public CMeasurement CloneHeaderOnly()
        {
            return ToCMeasurement().CloneHeaderOnly();
        }

        public CMeasurement CloneHeaderOnlyV2(object pUnitTable)
        {
            return ToCMeasurement().CloneHeaderOnlyV2(pUnitTable);
        }

        public CMeasurement CloneV2(object pUnitTable)
        {
            return ToCMeasurement().CloneV2(pUnitTable);
        }

        /// <summary>
        /// Like SaveToSharedMemory, this runs on a COM object newly built by ToCMeasurement.
        /// </summary>
        public bool CloseSharedMemory(string sharedMemoryName)
        {
            return ToCMeasurement().CloseSharedMemory(sharedMemoryName);
        }

        /// <summary>
        /// Pattern shared by the binary operations. Each COM argument is copied into a
        /// MeasurementWrapper so that the base .NET operation can take it as a CNetMeasurement. The
        /// .NET result is then wrapped again through the CNetMeasurement constructor so it can be
        /// returned as a CMeasurement.
        /// </summary>
        public CMeasurement Coherence(CMeasurement AutoPower1, CMeasurement AutoPower2)
        {
            CNetMeasurement x = new MeasurementWrapper(AutoPower1);
            CNetMeasurement y = new MeasurementWrapper(AutoPower2);

            return (CMeasurement)new MeasurementWrapper(base.Coherence(x, y));
        }

        public CMeasurement ComplexAdd(float RealPart, float ImaginaryPart)
        {
            // The base Add takes arrays, so the single real part and the single imaginary part are
            // each passed as one-element arrays.
            return (CMeasurement)new MeasurementWrapper(base.Add(new float[] { RealPart }, new float[] { ImaginaryPart }));
        }

        public CMeasurement ComplexConjugate()
        {
            return (CMeasurement)new MeasurementWrapper(base.CalcComplexConjugate());
        }

        public CMeasurement ComplexMultiply(float RealPart, float ImaginaryPart)
        {
            throw new NotImplementedException();
        }

        public CMeasurement Compress(int lCompressBlocksize)
        {
            return (CMeasurement)new MeasurementWrapper(base.Compress(lCompressBlocksize));
        }

        public CMeasurement Concatenate(CMeasurement Object2)
        {
            CNetMeasurement x = new MeasurementWrapper(Object2);

            return (CMeasurement)new MeasurementWrapper(base.Concatenate(x));
        }

        /// <summary>
        /// The argument is converted into a wrapper first, and then the base Copy brings it into
        /// this measurement.
        /// </summary>
        public void Copy(CMeasurement pObject)
        {
            CNetMeasurement x = new MeasurementWrapper(pObject);

            base.Copy(x);
        }

        public void CopyHeader(CMeasurement pObject)
        {
            CNetMeasurement x = new MeasurementWrapper(pObject);

            base.CopyHeader(x);
        }

        public CMeasurement Differentiate()
        {
            return (CMeasurement)new MeasurementWrapper(base.Differentiate());
        }

        public CMeasurement Divide(CMeasurement Object2)
        {
            CNetMeasurement x = new MeasurementWrapper(Object2);


            return (CMeasurement)new MeasurementWrapper(base.Divide(x));
        }

        public CMeasurement Fft()
        {
            return (CMeasurement)new MeasurementWrapper(base.FFT());
        }

        public CMeasurement Frf(CMeasurement AutoPower, object Type)
        {
            CNetMeasurement x = new MeasurementWrapper(AutoPower);

            // The COM Type argument arrives as an object and is cast to FrfMode, so it must hold a
            // value that unboxes to that enum.
            return (CMeasurement)new MeasurementWrapper(base.FRF(x, (ELSAVIO.Common.Enums.FrfMode)Type));
        }

        /// <summary>
        /// The COM indexed-property accessors get_Amplitude, get_Phase, get_X, get_YImag and
        /// get_YReal forward the index to the matching base member.
        /// </summary>
        public float get_Amplitude(int Index)
        {
            return base.Amplitude(Index);
        }

        /// <summary>
        /// Dynamic so that COM code can pass any boxed value. The setter casts it to the .NET
        /// FunctionType enum, and the getter returns the base value unchanged.
        /// </summary>
        public dynamic FunctionType
        {
            get
            {
                return base.FunctionType;
            }
            set
            {
                base.FunctionType = (FunctionType)((FunctionType)(value));
            }
        }

        object IMeasurement.get_FunctionType()
        {
            // COM callers of get_FunctionType receive the value as the library's mmFunctionType
            // enum.
            return (LibWorkspace.mmFunctionType)FunctionType;
        }

        public void set_FunctionType(ref object pType)
        {
            // Routed through the FunctionType property, so the same cast to the .NET enum applies.
            FunctionType = (FunctionType)pType;
        }

        public object get_LinearUnitYd(string bstrPreferredUnit)
        {
            throw new NotImplementedException();
        }

        public float get_Phase(int Index)
        {
            return base.Phase(Index);
        }

        public string get_Property(string bstrName)
        {
            // The named property is cast to CNetProperty and its Value is turned into a string. A
            // property with a null Value throws NullReferenceException here.
            return ((CNetProperty)base.Property(bstrName)).Value.ToString();
        }

        public string get_PropertyName(int lIndex)
        {
            // Looks the property up by position instead of by name.
            return base.Property(lIndex).Name;
        }

        public float get_X(int Index)
        {
            return base.X[Index];
        }

        public object get_XArrayInUserUnit()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the DimensionWrapper stored by the XDimension setter; the unit table argument
        /// plays no part.
        /// </summary>
        public object get_XdDimensionV2(object pUnitTable)
        {
            return XdDimension;
        }

        public float get_XInUserUnit(int Index)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Clamping example with Size 10. Start 8 and count 5 gives count 2, returning the values
        /// at 8 and 9. Start -3 and count 4 becomes start 0, count 4. Any start of 10 or more
        /// returns null, and a negative count gives an empty array.
        /// </summary>
        public object get_XSectionArray(int start, int count)
        {
            // A measurement without an XArray yields null instead of an array.
            if (XArray == null)
            {
                return null;
            }

            // Start is checked against Size before any clamping, so an out-of-range start returns
            // null rather than an empty array.
            if (start >= Size)
            {
                return null;
            }

            if (start < 0)
            {
                start = 0;
            }

            if (count > (Size - start))
            {
                count = (Size - start);
            }

            if (count < 0)
            {
                count = 0;
            }

            // The result is a new float array of count elements. The source array must hold at
            // least start plus count elements, or Array.Copy throws.
            Array returnValues = Array.CreateInstance(typeof(float), count);
            Array.Copy((Array)XArray, start, returnValues, 0, count);
            return returnValues;

        }

        /// <summary>
        /// Returns the DimensionWrapper stored by the YDimension setter; the unit table argument
        /// plays no part.
        /// </summary>
        public object get_YdDimensionV2(object pUnitTable)
        {
            return YdDimension;
        }

        public float get_YImag(int Index)
        {
            return base.YImag[Index];
        }

        /// <summary>
        /// Same clamping rules as get_XSectionArray, applied to YImagArray and bounded by Size.
        /// </summary>
        public object get_YImagSectionArray(int start, int count)
        {
            if (YImagArray == null)
            {
                return null;
            }

            if (start >= Size)
            {
                return null;
            }

            if (start < 0)
            {
                start = 0;
            }

            if (count > (Size - start))
            {
                count = (Size - start);
            }

            if (count < 0)
            {
                count = 0;
            }

            Array returnValues = Array.CreateInstance(typeof(float), count);
            Array.Copy((Array)YImagArray, start, returnValues, 0, count);
            return returnValues;
        }

        public float get_YReal(int Index)
        {
            return base.YReal[Index];
        }

        public object get_YRealArrayInUserUnit()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Same clamping rules again, applied to YRealArray.
        /// </summary>
        public object get_YRealSectionArray(int start, int count)
        {
            if (YRealArray == null)
            {
                return null;
            }

            if (start >= Size)
            {
                return null;
            }

            if (start < 0)
            {
                start = 0;
            }

            if (count > (Size - start))
            {
                count = (Size - start);
            }

            if (count < 0)
            {
                count = 0;
            }

            Array returnValues = Array.CreateInstance(typeof(float), count);
            Array.Copy((Array)YRealArray, start, returnValues, 0, count);
            return returnValues;
        }

        public object get_ZdDimensionV2(object pUnitTable)
        {
            throw new NotImplementedException();
        }

        public void GetXValues(int lOffset, int lSamples, ref float pfX)
        {
            throw new NotImplementedException();
        }

        public void GetYImagValues(int lOffset, int lSamples, ref float pfImag)
        {
            throw new NotImplementedException();
        }

        public void GetYRealValues(int lOffset, int lSamples, ref float pfReal)
        {
            throw new NotImplementedException();
        }

        public void GetYValues(int lOffset, int lSamples, ref float pfReal, ref float pfImag)
        {
            throw new NotImplementedException();
        }

        public CMeasurement Histogram(int NumberOfClasses, float MinimumValue, float MaximumValue)
        {
            return (CMeasurement)new MeasurementWrapper(base.Histogram(NumberOfClasses, MinimumValue, MaximumValue));
        }

        public void HistogramAdd(CMeasurement pObjHistogram)
        {
            CNetMeasurement x = new MeasurementWrapper(pObjHistogram);

            // The COM histogram is converted into a wrapper, and the base HistogramAdd combines it
            // into this measurement.
            base.HistogramAdd(x);
        }

        public void InPlaceComplexFourierTransform()
        {
            throw new NotImplementedException();
        }

        public void InPlaceComplexMultiply(float fReal, float fImag)
        {
            throw new NotImplementedException();
        }

        public float get_YRealInUserUnit(int Index)
        {
            throw new NotImplementedException();
        }

        public void InPlaceEnergySpectralDensity()
        {
            throw new NotImplementedException();
        }

        public void InPlaceProbabilityDensity()
        {
            throw new NotImplementedException();
        }

        public CMeasurement Integrate()
        {
            return (CMeasurement)new MeasurementWrapper(base.Integrate());
        }

        public CMeasurement jwn(int exponent)
        {
            throw new NotImplementedException();
        }

        public bool LoadXmlHeader(string bstrXmlFilename)
        {
            throw new NotImplementedException();
        }

        public void Location(string bstrFilename,
                bool bProjectFile,
                string bstrStgWorkspaceName,
                string bstrStgName,
                int lVersionNumber)
        {
            throw new NotImplementedException();
        }

        public CMeasurement Multiply(CMeasurement Object2)
        {
            CNetMeasurement x = new MeasurementWrapper(Object2);

            return (CMeasurement)new MeasurementWrapper(base.Multiply(x));
        }

        public CMeasurement Octave(mmOctave lOctaveType)
        {
            throw new NotImplementedException();
        }

        public void Optimize()
        {
            throw new NotImplementedException();
        }

        public void PropertyPut(string bstrFunctName, string bstrValue)
        {
            typeof(CNetMeasurement).GetProperties();
            base.GetProperties()[bstrFunctName].SetValue(bstrFunctName, bstrValue);
        }

        public CMeasurement Psd(CMeasurement Object2)
        {
            throw new NotImplementedException();
        }

        public void ReadData(int lStart, int lPoints)
        {
            throw new NotImplementedException();
        }

        public void ReadDataSOT(int lStart, int lPoints)
        {
            throw new NotImplementedException();
        }

        public void ReadDataSOV(int lCompression, float fXStart, float fXEnd)
        {
            throw new NotImplementedException();
        }

        public void ReadYRealArray(ref float fValues, int cValues, int lDataOffset)
        {
            throw new NotImplementedException();
        }

        public bool SaveToSharedMemory(string sharedMemoryName)
        {
            return ToCMeasurement().SaveToSharedMemory(sharedMemoryName);
        }

        public CMeasurement ScalarAdd(float Scalar)
        {
            // The scalar operations call the base overloads that take a single float, and wrap the
            // result like the other operations.
            return (CMeasurement)new MeasurementWrapper(base.Add(Scalar));
        }

        public CMeasurement ScalarMultiply(float Scalar)
        {
            return (CMeasurement)new MeasurementWrapper(base.Multiply(Scalar));
        }

        public void set_StorageUnitXV2(object pUnitTable, string value)
        {
            throw new NotImplementedException();
        }

        public void set_StorageUnitYV2(object pUnitTable, string value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes straight into the base X collection at the given index; set_YImag and set_YReal
        /// do the same for the Y collections.
        /// </summary>
        public void set_X(int Index, float pfVal)
        {
            base.X[Index] = pfVal;
        }

        public void set_XArrayInUserUnit(ref object pvarData)
        {
            throw new NotImplementedException();
        }

        public void set_XDimensionV2(string dim, object value)
        {
            throw new NotImplementedException();
        }

        public void set_XInUserUnit(int Index, float pfVal)
        {
            throw new NotImplementedException();
        }

        public void set_YDimensionV2(string dim, object value)
        {
            throw new NotImplementedException();
        }

        public void set_YImag(int Index, float pImag)
        {
            base.YImag[Index] = pImag;
        }

        public void set_YReal(int Index, float pReal)
        {
            base.YReal[Index] = pReal;
        }

        public void set_YRealArrayInUserUnit(ref object pvarData)
        {
            throw new NotImplementedException();
        }

        public void set_YRealInUserUnit(int Index, float pfVal)
        {
            throw new NotImplementedException();
        }

        public void set_ZDimensionV2(string dim, object value)
        {
            throw new NotImplementedException();
        }

        public void SetXValues(int lOffset, int lSamples, ref float pfX)
        {
            throw new NotImplementedException();
        }

        public void SetYValues(int lOffset, int lSamples, ref float pfReal, ref float pfImag)
        {
            throw new NotImplementedException();
        }

        public CMeasurement sqr()
        {
            return (CMeasurement)new MeasurementWrapper(base.SQR());
        }

        public float Rms3(int aStartIndex, int anEndIndex, int aScaleMode)
        {
            // The integer scale mode from COM is cast to the ScaleMode2 enum without a range
            // check.
            return base.Rms3(aStartIndex, anEndIndex, (ScaleMode2)aScaleMode);
        }

        public CMeasurement Subtract(CMeasurement Object2)
        {
            CNetMeasurement x = new MeasurementWrapper(Object2);

            return (CMeasurement)new MeasurementWrapper(base.Subtract(x));
        }

        public CMeasurement SumDifferentiate()
        {
            throw new NotImplementedException();
        }

        public CMeasurement SumIntegrate()
        {
            throw new NotImplementedException();
        }

        public string Translate(int lID)
        {
            // Passes typeof(FunctionType) to the base Translate along with the ID.
            return base.Translate(lID, typeof(FunctionType));
        }

        /// <summary>
        /// The string is compared case-sensitively with the enum member names WEIGHTING_A,
        /// WEIGHTING_C and WEIGHTING_Z. Anything else gives WEIGHTING_OFF.
        /// </summary>
        public CMeasurement WeightingFunction(string bstrWeightingType)
        {
            WeightingType mmWtgType = WeightingType.WEIGHTING_OFF;

            if (WeightingType.WEIGHTING_A.ToString() == bstrWeightingType)
            {
                mmWtgType = WeightingType.WEIGHTING_A;
            }
            else if (WeightingType.WEIGHTING_C.ToString() == bstrWeightingType)
            {
                mmWtgType = WeightingType.WEIGHTING_C;
            }

            // At most one of the three name comparisons can match, so this separate check never
            // overrides A or C.
            if (WeightingType.WEIGHTING_Z.ToString() == bstrWeightingType)
            {
                mmWtgType = WeightingType.WEIGHTING_Z;
            }


            // The chosen weighting goes to the base WeightingFunction, and the result is wrapped
            // as a new measurement.
            return (CMeasurement)new MeasurementWrapper(base.WeightingFunction(mmWtgType));
        }

        public CMeasurement WhiteNoise()
        {
            return (CMeasurement)new MeasurementWrapper(base.WhiteNoise());
        }

        public CMeasurement Window()
        {
            return (CMeasurement)new MeasurementWrapper(base.Window());
        }

        public void WriteYRealArray(ref float fValues, int cValues, int lDataOffset)
        {
            throw new NotImplementedException();
        }

        public void XDimensionInfo(ref string pbstrName, ref string pbstrFormula, ref int plDimFlags, ref int plDatabaseID)
        {
            throw new NotImplementedException();
        }

        public void WriteYRealSafeArray(ref object arrValues, int lSrcOffset, int cValues, int lDestOffset)
        {
            throw new NotImplementedException();
        }

        public void WriteYImagSafeArray(ref object arrValues, int lSrcOffset, int cValues, int lDestOffset)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Set-only from .NET code. The explicit IMeasurement.AveragingType below supplies the
        /// getter and routes COM writes back here for the cast to AverageType.
        /// </summary>
        public dynamic AveragingType
        {
            set
            {
                base.AverageType = (AverageType)(value);
            }
        }

        object IMeasurement.AveragingType
        {
            get { return base.AverageType; }
            // Writing through the interface calls the dynamic setter above, so COM values get the
            // same cast.
            set { AveragingType = value; }
        }

        public bool DataAvailable
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /*
         * The CMeasurement object contains a CDataBlocks array.
         */
        public CDataBlocks DataBlocks
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /*
         * The CMeasurement object contains a CFields array.
         */
        public CFields Fields
        {
            // Created lazily, using the Fields collection of a new "mm_office.measurement" COM
            // object. This throws when that ProgID is not registered.
            get
            {
                if (this.fields == null)
                {
                    this.fields = ((dynamic)Microsoft.VisualBasic.Interaction.CreateObject("mm_office.measurement")).Fields;
                }

                return this.fields;

            }
            set
            {
                // Storing null here makes the next read create a new collection.
                this.fields = value;
            }
        }

        public string Filename
        {
            get
            {
                // The getter always returns an empty string.
                return "";
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// This returns the parsed linear unit of Y.
        /// It handles things like converting 'G^2/Hz' to 'G^2'
        /// </summary>
        public string LinearUnitY
        {
            // Only the autopower and PSD function types count as power functions; every other type
            // gets the plain preferred unit from getLinearUnitY. Values written to this property
            // are discarded, because it is always derived from the function type, the dimensions
            // and UnitY.
            get
            {
                string undefined = "";
                bool powerFunction = false;
                bool psdFunction = false;
                string str = "";
                Unit unitY;

                // Power and auto-Power measurements need unit y based upon the unity squared
                switch (this.FunctionType)
                {
                    case ELSAVIO.Common.Enums.FunctionType.FTYPE_AUTOPOWER:
                        powerFunction = true;
                        break;

                    case ELSAVIO.Common.Enums.FunctionType.FTYPE_PSD:
                        powerFunction = true;
                        psdFunction = true;
                        break;

                    default:
                        // This is here explicitly to silence a VS meta-data warning.
                        break;
                }

                // str is always empty here, so getLinearUnitY gets no preferred unit name. It
                // falls back to UnitY or to the dimension's own preferred unit.
                unitY = getLinearUnitY(YDimension, UnitY, XDimension, powerFunction, psdFunction, str);
                if (unitY != null)
                {
                    undefined = unitY.Name;
                }

                // An unknown dimension or an unmatched unit name leads to a null Unit, and so to
                // an empty string.
                return undefined;
            }
            set
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Resolves the Y dimension by name, then by formula, and as a last resort adds a new
        /// dimension with that name. For non-power functions it returns that dimension's preferred
        /// unit. For power functions it halves the dimension code exponents, after first adding the
        /// X exponents for a PSD, and registers a dimension with the halved exponents. It then
        /// returns that dimension's unit matching the Y unit name with the squaring marker removed,
        /// or null.
        /// </summary>
        private Unit getLinearUnitY(string yDimensionName, string yUnit, string xDimensionName, bool powerFunction, bool psdFunction, string prefunit)
        {
            Unit undefined = null;
            bool notPSDUnit = false;
            UnitTableService unitTable = new UnitTableService();

            // Check the inputs
            Dimension dimension = unitTable.UnitTable().Dimensions.GetDimensionByName(yDimensionName);
            Dimension pXDimension = null;

            if (dimension == null)
            {
                dimension = unitTable.UnitTable().Dimensions.GetDimensionByFormula(yDimensionName);
            }

            if (dimension == null)
            {
                // When neither lookup finds the Y dimension, a new Dimension named after the input
                // is added. The check that follows returns null if Add yields none.
                dimension = unitTable.UnitTable().Dimensions.Add(new Dimension() { Name = yDimensionName });
            }

            if (dimension == null)
                return undefined;

            if (!powerFunction)
            {
                // Non-power path: the unit comes from the dimension's PreferredUnit, given the
                // preferred name and the Y unit.
                undefined = dimension.PreferredUnit(prefunit, yUnit);
                return undefined;
            }

            // Get the exponents for the dimension codes
            int[] codeExponents = dimension.CodeExponents;
            int force = codeExponents[0];
            int length = codeExponents[1];
            int time = codeExponents[2];
            int electriccurrent = codeExponents[3];
            int temperature = codeExponents[4];
            int amount = codeExponents[5];
            int luminousIntensity = codeExponents[6];
            int analogelectric = codeExponents[7];
            int digital = codeExponents[8];

            // This second set stays zero unless the function is a PSD, so for autopower the
            // halving below uses the Y exponents alone.
            int length2 = 0;
            int time2 = 0;
            int electriccurrent2 = 0;
            int temperature2 = 0;
            int amount2 = 0;
            int luminousIntensity2 = 0;
            int analogelectric2 = 0;
            int digital2 = 0;
            int force2 = 0;

            // For a PSD, the X dimension is resolved the same way as the Y dimension: by name,
            // then by formula, then by adding a new one.
            if (psdFunction)
            {
                // Check the specified length units
                pXDimension = unitTable.UnitTable().Dimensions.GetDimensionByName(xDimensionName);
                if (pXDimension == null)
                {
                    pXDimension = unitTable.UnitTable().Dimensions.GetDimensionByFormula(xDimensionName);
                }

                if (pXDimension == null)
                {
                    pXDimension = unitTable.UnitTable().Dimensions.Add(new Dimension() { Name = xDimensionName });
                }

                if (pXDimension == null)
                    return undefined;

                // Add the xDimension to the base unit
                var xCodeExponents = pXDimension.CodeExponents;
                force2 = xCodeExponents[0];
                length2 = xCodeExponents[1];
                time2 = xCodeExponents[2];
                electriccurrent2 = xCodeExponents[3];
                temperature2 = xCodeExponents[4];
                amount2 = xCodeExponents[5];
                luminousIntensity2 = xCodeExponents[6];
                analogelectric2 = xCodeExponents[7];
                digital2 = xCodeExponents[8];
            }

            // We need the Base X unit of x divided by 2 and the base Y unit of y divided by two
            int calculatedForce = (force + force2) / 2;
            int calculatedLength = (length + length2) / 2;
            int calculatedTime = (time + time2) / 2;
            int calculatedElectriccurrent = (electriccurrent + electriccurrent2) / 2;
            int calculatedTemperature = (temperature + temperature2) / 2;
            int calculatedAmount = (amount + amount2) / 2;
            int calculatedLuminousIntensity = (luminousIntensity + luminousIntensity2) / 2;
            int calculatedAnalogelectric = (analogelectric + analogelectric2) / 2;
            int calculatedDigital = (digital + digital2) / 2;

            // Put the calculated SI Parts into an array
            codeExponents[0] = calculatedForce;
            codeExponents[1] = calculatedLength;
            codeExponents[2] = calculatedTime;
            codeExponents[3] = calculatedElectriccurrent;
            codeExponents[4] = calculatedTemperature;
            codeExponents[5] = calculatedAmount;
            codeExponents[6] = calculatedLuminousIntensity;
            codeExponents[7] = calculatedAnalogelectric;
            codeExponents[8] = calculatedDigital;

            // Put the Y dimension name with the square root y dimension SI Parts to get the appropriate output unit
            Dimension unityDimension = unitTable.UnitTable().Dimensions.Add(new Dimension() { CodeExponents = codeExponents });

            if (unityDimension != null)
            {
                // Preferred unit is the best set either by the user or by the measurement
                unityDimension.PreferredUnit(prefunit, yUnit);
                // Get the Y unit by name
                string yName = prefunit;
                if (UnitY != "")
                {
                    yName = UnitY;
                }

                if (yName == "")
                {
                    Unit doohickey = dimension.PreferredUnit(prefunit, yUnit);
                    if (doohickey != null)
                    {
                        yName = doohickey.Name;
                    }
                }

                // The unit name is cut at its squaring marker. A plain "^2" or "²" at index
                // greater than 0 keeps the text before the marker. A bracketed ")2" or ")²"
                // keeps the text up to and including the ")".
                int ww = yName.IndexOf("^2");

                // Remove indexing to make up the power definition for power related functions
                //The "²" causes squared units to fail to resolve
                // (i.e. g²/Hz ->??)(/hz not detected)
                if (ww < 0)
                    ww = yName.IndexOf("²");
                // The test is ww > 0, not >= 0, so a marker at the very start of the name is not
                // cut. Example: "g^2" becomes "g", and "g²/Hz" becomes "g".
                if (ww > 0)
                {
                    yName = yName.Substring(0, ww);
                }
                else
                {
                    ww = yName.IndexOf(")2");

                    if (ww < 0)
                        ww = yName.IndexOf(")²");

                    if (ww > 0)
                    {
                        // Example: "(m/s)2" becomes "(m/s)", and the bracket step below then
                        // reduces it to "m/s".
                        ww++;
                        yName = yName.Substring(0, ww);
                    }
                    else
                    {
                        // Last fallback: the first "2" after position 0 cuts the name, so "m2"
                        // becomes "m".
                        ww = yName.IndexOf("2");
                        if (ww < 0)
                            ww = yName.IndexOf("²");
                        if (ww > 0)
                        {
                            yName = yName.Substring(0, ww);
                        }
                    }
                }

                // When a ")" remains, the text before it is kept, and of that only the part after
                // the last "(".
                ww = yName.IndexOf(")");
                // Example: "(m/s)^2" is cut to "(m/s)" above and to "(m/s" here. ReverseFind then
                // locates "(" at 0, so the name becomes "m/s". A ")" at index 0 is left alone.
                if (ww > 0)
                {
                    yName = yName.Substring(0, ww);
                    ww = ReverseFind(yName, '(');
                    if (ww >= 0)
                    {
                        // The start index works out to ww plus one and the length to the rest of
                        // the string, so this keeps exactly the text after the last "(".
                        yName = yName.Substring(yName.Length - (yName.Length - ww - 1), yName.Length - ww - 1);
                    }
                }

                // Find the matching unit
                Units units = unityDimension.Units;
                if (units != null)
                {
                    long count = units.Count;
                    long index = 0;
                    // Linear scan through the new dimension's units. The name comparison ignores
                    // case, so "G" matches a unit named "g". The first match wins, and no match
                    // leaves the result null.
                    while (index < count && !notPSDUnit)
                    {
                        Unit unit2 = units[index];
                        if (unit2 != null && (string.Compare(unit2.Name, yName, true) == 0))
                        {
                            undefined = unit2;
                            break;
                        }
                        index = index + 1;
                    }
                }
            }

            return undefined;
        }

        /// <summary>
        /// Returns the index of the last occurrence of c in str, or -1. Because i runs from the
        /// end, IndexOf(c, i) first succeeds at the last c. Example: ReverseFind("a(b(c", '(')
        /// returns 3.
        /// </summary>
        private int ReverseFind(string str, char c)
        {
            int index = -1;
            for (int i = str.Length - 1; i >= 0; i--)
            {
                index = str.IndexOf(c, i);
                if (index != -1)
                {
                    break;
                }
            }
            return index;
        }

        public string MeasShmLink
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public CMeasurements Measurements
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// COM-style name for the base Modified flag; reads and writes pass straight through.
        /// </summary>
        public bool MODIFIED
        {
            get
            {
                return this.Modified;
            }
            set
            {
                this.Modified = value;
            }
        }

        public mmRangeInfo OVERLOAD
        {
            set
            {
                // Converted between the COM mmRangeInfo enum and the .NET RangeInfo enum by
                // casting, so the numeric value carries over unchanged.
                this.Overload = (RangeInfo)value;
            }
            get
            {
                return (mmRangeInfo)this.Overload;
            }
        }

        public CParameters Parameters
        {
            set
            {
                // Each item is read late-bound for its Name and Value only. The items are appended
                // to base.Parameters, and nothing already there is removed first.
                foreach (dynamic parameter in value)
                {
                    CNetParameter netParameter = new CNetParameter
                    {
                        Name = parameter.Name,
                        Value = parameter.Value
                    };

                    object wrapper = new ParameterWrapper(netParameter);
                    object missing = System.Type.Missing;
                    // System.Type.Missing fills the three optional by-reference arguments of this
                    // COM-style Add.
                    base.Parameters.Add(ref wrapper, ref missing, ref missing, ref missing);
                }
            }
            get {
                // Lazily creates an empty COM Parameters collection from "mm_office.measurement",
                // which throws if the ProgID is missing.
                if (parameters == null)
                {
                    this.parameters = ((dynamic)Microsoft.VisualBasic.Interaction.CreateObject("mm_office.measurement")).Parameters;
                }

                // base.Parameters is copied into the COM collection only while that collection is
                // empty. Once it is filled, later reads return the same collection even if
                // base.Parameters has changed.
                if (parameters.Count == 0)
                {
                    foreach (INetParameter parameter in base.Parameters)
                    {
                        try
                        {
                            LibWorkspace.CParameter parameterTmp = (dynamic)Microsoft.VisualBasic.Interaction.CreateObject("mm_office.parameter");
                            // Parameters with a null Value are skipped.
                            if (parameter.Value != null)
                            {
                                parameterTmp.Name = parameter.Name;
                                parameterTmp.Value = parameter.Value;
                                parameters.Add(parameterTmp);
                            }
                        }
                        //This catch is in case there are non-existent parameter names.
                        catch (Exception ex)
                        {
                            // A failure on one parameter is logged, and the loop moves on to the
                            // next.
                            ELSAVIO.Common.Logging.Logger.Error(ex);
                        }
                    }
                }

                return this.parameters;
            }
        }

        /// <summary>
        /// Casts from the specific parent class type (e.g., CNetMeasurement) to the abstract base class type (e.g., CNetBusinessObjectBase)
        /// </summary>
        public dynamic Parent
        {
            set
            {
                // The cast throws InvalidCastException when the value does not implement
                // INetBusinessObjectBase.
                base.Parent = (INetBusinessObjectBase)value;
            }
            get
            {
                // Any exception while reading the base Parent is logged and turned into a null
                // result.
                try
                {
                    return base.Parent;
                }
                catch (Exception ex)
                {
                    ELSAVIO.Common.Logging.Logger.Error(ex);
                    return null;
                }
            }
        }

        public int PropertiesCount
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public CSignalRange SignalRange
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Unit Dimension of Z
        /// </summary>
        public object ZdDimension { get; set; }

        /// <summary>
        /// The YRealArray holds the raw Y data.
        /// </summary>
        public dynamic YRealArray
        {
            set
            {
                base.YRealArray = value;
            }
            get
            {
                return base.YRealArray;
            }
        }

        /// <summary>
        /// I don't know how to support Pointer.
        /// You can't dereference an IntPtr, and we can't create several of the types that usually go in here.
        /// </summary>
        public dynamic YRealArrayPointer
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// We never did implement IEnumerable for many things.
        /// Simplify by setting it to be the float array.
        /// </summary>
        public dynamic YImagArray
        {
            set
            {
                base.YImagArray = value;
            }
            get
            {
                return base.YImagArray;
            }
        }

        /// <summary>
        /// Unit Dimension of Y
        /// </summary>
        public object YdDimension { get; set; }

        /// <summary>
        /// Unit Dimension of X
        /// </summary>
        public object XdDimension { get; set; }

        /// <summary>
        /// This just needs casting from object.
        /// </summary>
        public dynamic WindowType
        {
            set
            {
                // Set-only. Reading through the explicit IMeasurement.WindowType below returns
                // base.WindowType, and writes made there come back through this cast.
                base.WindowType = (WindowType)value;
            }
        }

        object IMeasurement.WindowType
        {
            get { return base.WindowType; }
            set { WindowType = value; }
        }

        /// <summary>
        /// This one is easy too.
        /// We shoud know by now that ala citation 97031, the object may be based around a float array.
        /// </summary>
        public dynamic XArray
        {
            set
            {
                base.XArray = value;
            }
            get
            {
                return base.XArray;
            }
        }

        /// <summary>
        /// Cast to proper type
        /// </summary>
        public dynamic XAxisType
        {
            get
            {
                return base.XAxisType;
            }
            set
            {
                // The setter casts to AxisType. The getter returns the base enum, which the copy
                // constructor and ToCMeasurement cast to mmAxisType for their equidistant check.
                base.XAxisType = (AxisType)value;
            }
        }

        public mmInputUsage Usage
        {
            set
            {
                // Usage is cast both ways between mmInputUsage and InputUsage, keeping the numeric
                // value.
                base.Usage = (InputUsage)value;
            }
            get
            {
                return (mmInputUsage)base.Usage;
            }
        }

        public string Workspace
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Tag
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Don't think this actually does anything in WPF.
        /// Overriding isn't working anyway, so it's reimplemented. 
        /// </summary>
        /// <param name="Pointer"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        public bool UnitTablePointer(int Pointer, int pid)
        {
            throw new NotImplementedException();
        }

        public bool UnitTablePointer(dynamic Pointer, int pid)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// We should only have to do this once, because the unit table of this should gets destroyed.
        /// </summary>
        /// <param name="Pointer"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        public bool UnitTablePointerFor64(dynamic Pointer, int pid)
        {
            // Returns true without using either argument.
            return true;
        }

        public bool CopyV2(object pUnitTable, CMeasurement pMeasurementOut, bool headerOnly)
        {
            // Runs CopyV2 on a fresh COM object from ToCMeasurement, writing into the supplied
            // pMeasurementOut.
            return ToCMeasurement().CopyV2(pUnitTable, pMeasurementOut, headerOnly);
        }

        public string DatabaseId
        {
            get
            {
                // DatabaseId is another name for Id; both read and write the same value.
                return this.Id;
            }
            set
            {
                this.Id = value;
            }
        }

        public void UpdateOASPL()
        {
            throw new NotImplementedException();
        }

        public mmOctave octaveType
        {
            set
            {
                // COM-cased alias of base OctaveType, with enum casts between mmOctave and Octave.
                // The copy constructor and ToCMeasurement use this alias.
                base.OctaveType = (Octave)value;
            }
            get
            {
                return (mmOctave)base.OctaveType;
            }
        }

        public bool put_YRealSectionArray(ref object pvarData, int lOffset, int lSamples)
        {
            throw new NotImplementedException();
        }

        public bool put_YImagSectionArray(ref object pvarData, int lOffset, int lSamples)
        {
            throw new NotImplementedException();
        }

        public bool put_XSectionArray(ref object pvarData, int lOffset, int lSamples)
        {
            throw new NotImplementedException();
        }

        public bool LoadFromSharedMemory(string SharedMemoryName, ref object varHeaderOnly)
        {
            throw new NotImplementedException();
        }

        public void WriteXSafeArray(ref object arrValues, int lSrcOffset, int cValues, int lDestOffset)
        {
            throw new NotImplementedException();
        }

        bool IMeasurement.ReadExternalData(int lStart, int lPoints)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// In the wrapper, this is undefined. Set to base.
        /// </summary>
        /// <param name="pbstrWorkspaceId"></param>
        string IMeasurement.WorkspaceId
        {
            // Inside an explicit interface member, the simple name WorkspaceId refers to the
            // class's inherited WorkspaceId member, not back to this one.
            get { return WorkspaceId; }
            set { WorkspaceId = value; }
        }
    }
}
