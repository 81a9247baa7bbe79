// Stand-in for the measurement object of the workspace COM server (ProgId mm_office.measurement,
// coclass interface LibWorkspace.CMeasurement), which sylaZo's MeasurementWrapper creates for its
// Fields and Parameters and fills in ToCMeasurement. It holds the header, the properties and the
// X/Y data it is given and copies them in Clone and Copy. The server's analysis engine (transforms,
// averaging, weighting, octaves, unit conversion, reading files, databases and shared memory) is
// not rebuilt: those members throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    [ProgId("mm_office.measurement")]
    public class CMeasurementClass : CMeasurement
    {
        private float[] x = new float[0];
        private float[] yReal = new float[0];
        private float[] yImag = new float[0];
        private object functionType = mmFunctionType.FTYPE_UNKNOWN;
        private CFields fields = new CFieldsClass();
        private CParameters parameters = new CParametersClass();
        private CMeasurements measurements = new CMeasurementsClass();
        private List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();

        public string Name { get; set; }
        public string Response { get; set; }
        public int ResponseChannel { get; set; }
        public string Reference { get; set; }
        public int ReferenceChannel { get; set; }
        public object XAxisType { get; set; } = mmAxisType.AXIS_EQUIDISTANT;
        public float XStart { get; set; }
        public float XIncrement { get; set; }
        public string XDimension { get; set; }
        public string YDimension { get; set; }
        public string ZDimension { get; set; }
        public string StorageUnitX { get; set; }
        public string StorageUnitY { get; set; }
        public string UnitZ { get; set; }
        // The Y unit as stored; the engine's linear unit of power and PSD functions is not rebuilt.
        public string LinearUnitY { get { return StorageUnitY; } }
        public object XdDimension { get; set; }
        public object YdDimension { get; set; }
        public object ZdDimension { get; set; }
        public int Size { get; set; }
        public bool Complex { get; set; }
        public object AveragingType { get; set; }
        public float AveragingParameter { get; set; }
        public int Averages { get; set; }
        public float Overlap { get; set; }
        public object WindowType { get; set; }
        public float WindowParameter { get; set; }
        public DateTime MeasurementTime { get; set; }
        public string TestId { get; set; }
        public string FunctionQualifier { get; set; }
        public string AcousticWeighting { get; set; }
        public string Environment { get; set; }
        public string UserId { get; set; }
        public object Parent { get; set; }
        public bool MODIFIED { get; set; }
        public float Order { get; set; }
        public float RPM { get; set; }
        public float Z { get; set; }
        public float BandwidthCorrectionFactor { get; set; }
        public int Power { get; set; }
        public bool IsUncompleted { get; set; }
        public int FileSamples { get; set; }
        public bool IsUsefullData { get; set; }
        public float CompressionFactor { get; set; }
        public mmRangeInfo OVERLOAD { get; set; }
        public string ClsidLoader { get; set; }
        public string ChannelFileID { get; set; }
        public bool CheckOnUnicId { get; set; }
        public string Id { get; set; }
        public string Workspace { get; set; }
        public string Tag { get; set; }
        public string MeasShmLink { get; set; }
        public mmInputUsage Usage { get; set; }
        public string SoftwareRevision { get; set; }
        public bool DataAvailable { get; set; }
        public string OriginWorkspace { get; set; }
        public float dBRef { get; set; }
        public float ForceExponentialParameter { get; set; }
        public string DatabaseId { get; set; }
        public string WorkspaceId { get; set; }
        public string VirtualDatabaseName { get; set; }
        public string Filename { get; set; }
        public mmOctave octaveType { get; set; }
        public CParameters Parameters { get { return parameters; } }
        public CFields Fields { get { return fields; } }
        public CMeasurements Measurements { get { return measurements; } }
        public CSignalRange SignalRange { get { return null; } }
        public CDataBlocks DataBlocks { get { return null; } }

        public object get_FunctionType() { return functionType; }
        public void set_FunctionType(ref object pType) { functionType = pType; }

        // The data: X values (for axes that are not equidistant) and the real and imaginary Y values.
        public object XArray { get { return x; } set { x = (float[])value; } }
        public float this[int Index] { get { return x[Index]; } set { x[Index] = value; } }
        public object YRealArray { get { return yReal; } }
        public object YImagArray { get { return yImag; } }
        public object YRealArrayPointer { get { return yReal; } }

        public void YArray(ref object RealValues, int Size, ref object ImagData, string Dimension)
        {
            yReal = ((float[])RealValues).Take(Size).ToArray();
            yImag = ImagData is float[] imag ? imag.Take(Size).ToArray() : new float[Size];
            this.Size = Size;
            YDimension = Dimension;
        }

        public float get_YReal(int Index) { return yReal[Index]; }
        public void set_YReal(int Index, float pReal) { yReal[Index] = pReal; }
        public float get_YImag(int Index) { return yImag[Index]; }
        public void set_YImag(int Index, float pImag) { yImag[Index] = pImag; }

        public void SetYValues(int lOffset, int lSamples, ref float pfReal, ref float pfImag) { throw new NotSupportedException(); }
        public void GetYValues(int lOffset, int lSamples, ref float pfReal, ref float pfImag) { throw new NotSupportedException(); }
        public void GetYRealValues(int lOffset, int lSamples, ref float pfReal) { throw new NotSupportedException(); }
        public void GetYImagValues(int lOffset, int lSamples, ref float pfImag) { throw new NotSupportedException(); }
        public void SetXValues(int lOffset, int lSamples, ref float pfX) { throw new NotSupportedException(); }
        public void GetXValues(int lOffset, int lSamples, ref float pfX) { throw new NotSupportedException(); }
        public void ReadYRealArray(ref float fValues, int cValues, int lDataOffset) { throw new NotSupportedException(); }
        public void WriteYRealArray(ref float fValues, int cValues, int lDataOffset) { throw new NotSupportedException(); }
        public object get_XSectionArray(int lOffset, int lSamples) { throw new NotSupportedException(); }
        public object get_YRealSectionArray(int lOffset, int lSamples) { throw new NotSupportedException(); }
        public object get_YImagSectionArray(int lOffset, int lSamples) { throw new NotSupportedException(); }
        public bool put_XSectionArray(ref object pvarData, int lOffset, int lSamples) { throw new NotSupportedException(); }
        public bool put_YRealSectionArray(ref object pvarData, int lOffset, int lSamples) { throw new NotSupportedException(); }
        public bool put_YImagSectionArray(ref object pvarData, int lOffset, int lSamples) { throw new NotSupportedException(); }
        public void WriteXSafeArray(ref object arrValues, int lSrcOffset, int cValues, int lDestOffset) { throw new NotSupportedException(); }
        public void WriteYRealSafeArray(ref object arrValues, int lSrcOffset, int cValues, int lDestOffset) { throw new NotSupportedException(); }
        public void WriteYImagSafeArray(ref object arrValues, int lSrcOffset, int cValues, int lDestOffset) { throw new NotSupportedException(); }

        // The named properties of the measurement, in the order they were put.
        public string get_Property(string bstrName) { return properties.FirstOrDefault(p => p.Key == bstrName).Value; }
        public int PropertiesCount { get { return properties.Count; } }
        public string get_PropertyName(int lIndex) { return properties[lIndex].Key; }

        public void PropertyPut(string bstrFunctName, string bstrValue)
        {
            int index = properties.FindIndex(p => p.Key == bstrFunctName);
            if (index < 0) properties.Add(new KeyValuePair<string, string>(bstrFunctName, bstrValue));
            else properties[index] = new KeyValuePair<string, string>(bstrFunctName, bstrValue);
        }

        public CMeasurement Clone()
        {
            var clone = (CMeasurementClass)CloneHeaderOnly();
            clone.x = (float[])x.Clone();
            clone.yReal = (float[])yReal.Clone();
            clone.yImag = (float[])yImag.Clone();
            return clone;
        }

        public CMeasurement CloneHeaderOnly()
        {
            var clone = (CMeasurementClass)MemberwiseClone();
            clone.x = new float[0];
            clone.yReal = new float[0];
            clone.yImag = new float[0];
            clone.fields = (CFields)fields.Clone();
            clone.parameters = (CParameters)parameters.Clone();
            clone.measurements = new CMeasurementsClass();
            clone.properties = new List<KeyValuePair<string, string>>(properties);
            return clone;
        }

        public CMeasurement CloneV2(object pUnitTable) { return Clone(); }
        public CMeasurement CloneHeaderOnlyV2(object pUnitTable) { return CloneHeaderOnly(); }

        public void Copy(CMeasurement pObject)
        {
            CopyFrom((CMeasurementClass)pObject.Clone());
        }

        public void CopyHeader(CMeasurement pObject)
        {
            var header = (CMeasurementClass)pObject.CloneHeaderOnly();
            header.x = x;
            header.yReal = yReal;
            header.yImag = yImag;
            CopyFrom(header);
        }

        public bool CopyV2(object pUnitTable, CMeasurement pMeasurementOut, bool headerOnly)
        {
            ((CMeasurementClass)pMeasurementOut).CopyFrom((CMeasurementClass)(headerOnly ? CloneHeaderOnly() : Clone()));
            return true;
        }

        private void CopyFrom(CMeasurementClass source)
        {
            foreach (var field in typeof(CMeasurementClass).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            {
                field.SetValue(this, field.GetValue(source));
            }
        }

        // The analysis engine.
        public string Translate(int lID) { throw new NotSupportedException(); }
        public string Clip(string bstrFormat) { throw new NotSupportedException(); }
        public CMeasurement Add(CMeasurement Object2, ref object Type) { throw new NotSupportedException(); }
        public CMeasurement Subtract(CMeasurement Object2) { throw new NotSupportedException(); }
        public CMeasurement Multiply(CMeasurement Object2) { throw new NotSupportedException(); }
        public CMeasurement Divide(CMeasurement Object2) { throw new NotSupportedException(); }
        public CMeasurement Fft() { throw new NotSupportedException(); }
        public CMeasurement ComplexConjugate() { throw new NotSupportedException(); }
        public CMeasurement Psd(CMeasurement Object2) { throw new NotSupportedException(); }
        public CMeasurement Frf(CMeasurement AutoPower, object Type) { throw new NotSupportedException(); }
        public CMeasurement Coherence(CMeasurement AutoPower1, CMeasurement AutoPower2) { throw new NotSupportedException(); }
        public CMeasurement Window() { throw new NotSupportedException(); }
        public CMeasurement WhiteNoise() { throw new NotSupportedException(); }
        public CMeasurement ScalarMultiply(float Scalar) { throw new NotSupportedException(); }
        public CMeasurement ScalarAdd(float Scalar) { throw new NotSupportedException(); }
        public CMeasurement ComplexMultiply(float RealPart, float ImaginaryPart) { throw new NotSupportedException(); }
        public CMeasurement ComplexAdd(float RealPart, float ImaginaryPart) { throw new NotSupportedException(); }
        public CMeasurement Integrate() { throw new NotSupportedException(); }
        public CMeasurement Differentiate() { throw new NotSupportedException(); }
        public float get_Amplitude(int Index) { throw new NotSupportedException(); }
        public float get_Phase(int Index) { throw new NotSupportedException(); }
        public float Rms() { throw new NotSupportedException(); }
        public float Rms2(int StartIndex, int EndIndex) { throw new NotSupportedException(); }
        public float Rms3(int StartIndex, int EndIndex, int Scale) { throw new NotSupportedException(); }
        public CMeasurement Histogram(int NumberOfClasses, float MinimumValue, float MaximumValue) { throw new NotSupportedException(); }
        public void HistogramAdd(CMeasurement pObjHistogram) { throw new NotSupportedException(); }
        public CMeasurement SumIntegrate() { throw new NotSupportedException(); }
        public CMeasurement SumDifferentiate() { throw new NotSupportedException(); }
        public CMeasurement jwn(int exponent) { throw new NotSupportedException(); }
        public CMeasurement AcousticIntensity(float MicrophoneSpacing, float MediumDensity) { throw new NotSupportedException(); }
        public CMeasurement WeightingFunction(string bstrWeightingType) { throw new NotSupportedException(); }
        public void InPlaceEnergySpectralDensity() { throw new NotSupportedException(); }
        public void InPlaceProbabilityDensity() { throw new NotSupportedException(); }
        public void InPlaceComplexFourierTransform() { throw new NotSupportedException(); }
        public void InPlaceComplexMultiply(float fReal, float fImag) { throw new NotSupportedException(); }
        public CMeasurement Octave(mmOctave octaveType) { throw new NotSupportedException(); }
        public CMeasurement sqr() { throw new NotSupportedException(); }
        public CMeasurement Concatenate(CMeasurement Object2) { throw new NotSupportedException(); }
        public CMeasurement Compress(int lCompressBlocksize) { throw new NotSupportedException(); }
        public void Optimize() { throw new NotSupportedException(); }
        public void UpdateOASPL() { throw new NotSupportedException(); }
        public float get_XInUserUnit(int Index) { throw new NotSupportedException(); }
        public void set_XInUserUnit(int Index, float pfVal) { throw new NotSupportedException(); }
        public object get_XArrayInUserUnit() { throw new NotSupportedException(); }
        public void set_XArrayInUserUnit(ref object pvarData) { throw new NotSupportedException(); }
        public float get_YRealInUserUnit(int Index) { throw new NotSupportedException(); }
        public void set_YRealInUserUnit(int Index, float pfVal) { throw new NotSupportedException(); }
        public object get_YRealArrayInUserUnit() { throw new NotSupportedException(); }
        public void set_YRealArrayInUserUnit(ref object pvarData) { throw new NotSupportedException(); }
        public object get_LinearUnitYd(string bstrPreferredUnit) { throw new NotSupportedException(); }
        public void XDimensionInfo(ref string pbstrName, ref string pbstrFormula, ref int plDimFlags, ref int plDatabaseID) { throw new NotSupportedException(); }
        public void YDimensionInfo(ref string pbstrName, ref string pbstrFormula, ref int plDimFlags, ref int plDatabaseID) { throw new NotSupportedException(); }
        public void ZDimensionInfo(ref string pbstrName, ref string pbstrFormula, ref int plDimFlags, ref int plDatabaseID) { throw new NotSupportedException(); }
        public void set_XDimensionV2(string dim, object p1) { throw new NotSupportedException(); }
        public void set_YDimensionV2(string dim, object p1) { throw new NotSupportedException(); }
        public void set_ZDimensionV2(string dim, object p1) { throw new NotSupportedException(); }
        public object get_XdDimensionV2(object pUnitTable) { throw new NotSupportedException(); }
        public object get_YdDimensionV2(object pUnitTable) { throw new NotSupportedException(); }
        public object get_ZdDimensionV2(object pUnitTable) { throw new NotSupportedException(); }
        public void set_StorageUnitXV2(object pUnitTable, string p1) { throw new NotSupportedException(); }
        public void set_StorageUnitYV2(object pUnitTable, string p1) { throw new NotSupportedException(); }
        public bool UnitTablePointer(object pdispUnitTable, int pid) { throw new NotSupportedException(); }
        public bool UnitTablePointerFor64(object pUnitTable, int pid) { throw new NotSupportedException(); }
        public void ReadData(int lStart, int lPoints) { throw new NotSupportedException(); }
        public void ReadDataSOT(int lStart, int lPoints) { throw new NotSupportedException(); }
        public void ReadDataSOV(int lCompression, float fXStart, float fXEnd) { throw new NotSupportedException(); }
        public bool ReadExternalData(int lStart, int lPoints) { throw new NotSupportedException(); }
        public void Location(string bstrFilename, bool bProjectFile, string bstrStgWorkspaceName, string bstrStgName, int lVersionNumber) { throw new NotSupportedException(); }
        public bool LoadXmlHeader(string bstrXmlFilename) { throw new NotSupportedException(); }
        public bool SaveToSharedMemory(string SharedMemoryName) { throw new NotSupportedException(); }
        public bool LoadFromSharedMemory(string SharedMemoryName, ref object varHeaderOnly) { throw new NotSupportedException(); }
        public bool CloseSharedMemory(string SharedMemoryName) { throw new NotSupportedException(); }
    }
}
