/*
 * Holds the settings of one input channel, read from a fixed-size SectionInputChannelStruct and
 * copied field by field into properties. Get does not read the struct. It registers this object
 * with Parent, logs, and hands the position just past the struct to the next operation for
 * SectionType. GetData only seeks and fills the properties. GetOriginal reads, logs and hands on,
 * then puts the stream back where it started. The constructor fixes SectionType to
 * SectionInputChannel, so Parent.NextOperation is always asked about this section kind.
 */
using System;
using ELSAVIO.Common.Enums;
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionInputChannel : ParentAndReader, ISectionInputChannel
    {
        public int Version { get; protected set; }
        public Enums.SectionName SectionType { get; protected set; }
        public int SectionId { get; protected set; }
        public string SectionName { get; protected set; }
        /// <summary>
        /// Set always writes zero to Offset through DataOffset and null to Type, because the
        /// channel struct has no such values.
        /// </summary>
        public long Offset { get; protected set; }
        public long Size { get; protected set; }
        public long HeaderOffset { get; protected set; }
        public long HeaderSize { get; protected set; }
        public long DataOffset { get; protected set; }
        public Type Type { get; protected set; }
        public InputUsage Usage { get; protected set; }
        public InputMode InputMode { get; protected set; }
        public string Name { get; protected set; }
        public Coupling Coupling { get; protected set; }
        public Differential Differential { get; protected set; }
        public float Range { get; protected set; }
        public float PreGain { get; protected set; }
        public InputWeighting Weighting { get; protected set; }
        /// <summary>
        /// Holds the struct's own offset field, which is separate from the section Offset above.
        /// </summary>
        public float OffsetInputChannel { get; protected set; }
        public float BridgeExcitation { get; protected set; }
        public string SerialNumber { get; protected set; }
        public string Model { get; protected set; }
        public float Sensitivity { get; protected set; }
        public string Unit { get; protected set; }
        public string CalibrationType { get; protected set; }
        /// <summary>
        /// ToString converts CalibrationDate with DateTime.FromOADate but prints the other double
        /// date fields, such as CalibrationDue and MasterCalDate, as raw numbers.
        /// </summary>
        public double CalibrationDate { get; protected set; }
        public double CalibrationDue { get; protected set; }
        public string Comment { get; protected set; }
        public int Tacho { get; protected set; }
        public bool TachoMaster { get; protected set; }
        public float TachoPulses { get; protected set; }
        public float TachoLevel { get; protected set; }
        public int TachoMode { get; protected set; }
        public string TachoUnit { get; protected set; }
        /// <summary>
        /// This property hides the System.DateTime type inside the class, which is why ToString
        /// writes System.DateTime.FromOADate in full.
        /// </summary>
        public double DateTime { get; protected set; }
        public float CalibrationValue { get; protected set; }
        public float CalibrationBlocksize { get; protected set; }
        public float CalibrationSampleFrequency { get; protected set; }
        public double MasterCalDate { get; protected set; }
        public double MasterCalDue { get; protected set; }
        public float MasterCalSensitivity { get; protected set; }
        public string MasterCalComment { get; protected set; }
        public string CalibrationComment { get; protected set; }
        public string OriginWorkspace { get; protected set; }
        public Int16 RespChannel { get; protected set; }
        public string RespLabel { get; protected set; }
        public Int16 RefChannel { get; protected set; }
        public string RefLabel { get; protected set; }
        
        /// <summary>
        /// The next section is taken to start right after this struct: a struct of N bytes at
        /// position P sends P + N to the next operation. Because Set is not called here, ToString
        /// logs whatever values GetData or GetOriginal set last, or the defaults.
        /// </summary>
        public void Get(Int64 aStreamPosition)
        {
            int lengthOfReadBytes = System.Runtime.InteropServices.Marshal.SizeOf<SectionInputChannelStruct>();
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, lengthOfReadBytes);
            Parent.NextOperation(SectionType).Get(aStreamPosition + lengthOfReadBytes);
            Parent.DecrLogLevel();
        }
        public void GetData(Int64 aStreamPosition)
        {
            // The stream must sit at the start of the struct before the struct is read, so the
            // caller's position is overwritten.
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionInputChannelStruct>());
        }

        /// <summary>
        /// Unlike Get, the next operation starts wherever BR stands after the struct is read, not
        /// at a computed offset.
        /// </summary>
        public void GetOriginal(Int64 aStreamPosition)
        {
            int lengthOfReadBytes = System.Runtime.InteropServices.Marshal.SizeOf<SectionInputChannelStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionInputChannelStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, lengthOfReadBytes);
            Parent.NextOperation(SectionType).Get(BR.BaseStream.Position);
            Parent.DecrLogLevel();
            // Restoring the position lets the caller continue as if nothing had been read.
            BR.BaseStream.Position = aStreamPosition;
        }

        /// <summary>
        /// Only the fields the struct carries are copied. SectionName comes from the enum text, and
        /// SectionId is set to -1 to show that no table-of-content id belongs to it.
        /// </summary>
        private void Set(SectionInputChannelStruct sectionInputChannelStruct)
        {
            Version = sectionInputChannelStruct.version;
            SectionName = Enums.SectionName.SectionInputChannel.ToString();
            SectionId = -1;
            Offset = 0;
            Size = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            Type = null;
            Usage = sectionInputChannelStruct.usage;
            InputMode = sectionInputChannelStruct.inputMode;
            // SOT.ToString turns each text field of the struct into a string; the same helper is
            // used for every text property below.
            Name = SOT.ToString(sectionInputChannelStruct.name);
            Coupling = sectionInputChannelStruct.coupling;
            Differential = sectionInputChannelStruct.differential;
            Range = sectionInputChannelStruct.range;
            PreGain = sectionInputChannelStruct.preGain;
            Weighting = sectionInputChannelStruct.weighting;
            OffsetInputChannel = sectionInputChannelStruct.offset;
            BridgeExcitation = sectionInputChannelStruct.BridgeExcitation;
            SerialNumber = SOT.ToString(sectionInputChannelStruct.serialNumber);
            Model = SOT.ToString(sectionInputChannelStruct.model);
            Sensitivity = sectionInputChannelStruct.sensitivity;
            Unit = SOT.ToString(sectionInputChannelStruct.unit);
            CalibrationType = SOT.ToString(sectionInputChannelStruct.calibrationType);
            CalibrationDate = sectionInputChannelStruct.calibrationDate;
            CalibrationDue = sectionInputChannelStruct.calibrationDue;
            Comment = SOT.ToString(sectionInputChannelStruct.comment);
            Tacho = sectionInputChannelStruct.tacho;
            TachoPulses = sectionInputChannelStruct.tachoPulses;
            // Any nonzero value counts as true, so 1 and 255 both mark the tacho master.
            TachoMaster = sectionInputChannelStruct.tachoMaster == 0 ? false : true;
            TachoLevel = sectionInputChannelStruct.tachoLevel;
            TachoMode = sectionInputChannelStruct.tachoMode;
            TachoUnit = SOT.ToString(sectionInputChannelStruct.tachoUnit);
            DateTime = sectionInputChannelStruct.dateTime;
            CalibrationValue = sectionInputChannelStruct.calibrationValue;
            CalibrationBlocksize = sectionInputChannelStruct.calibrationBlocksize;
            CalibrationSampleFrequency = sectionInputChannelStruct.calibrationSampleFrequency;
            MasterCalDate = sectionInputChannelStruct.masterCalDate;
            MasterCalDue = sectionInputChannelStruct.masterCalDue;
            MasterCalSensitivity = sectionInputChannelStruct.masterCalSensitivity;
            MasterCalComment = SOT.ToString(sectionInputChannelStruct.masterCalComment);
            CalibrationComment = SOT.ToString(sectionInputChannelStruct.calibrationComment);
            OriginWorkspace = SOT.ToString(sectionInputChannelStruct.originWorkspace);
            RespChannel = sectionInputChannelStruct.respChannel;
            RespLabel = SOT.ToString(sectionInputChannelStruct.respLabel);
            RefChannel = sectionInputChannelStruct.refChannel;
            RefLabel = SOT.ToString(sectionInputChannelStruct.refLabel);                      
        }

        public override string ToString()
        {
            // The format has 45 placeholders, numbered 0 to 44, and the argument list must follow
            // the same order; a new property needs both a placeholder and an argument. FromOADate
            // throws ArgumentException for a CalibrationDate outside the OLE Automation range, so
            // logging can fail on such data.
            return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; Usage {7}; InputMode {8}; Name {9}; Coupling {10}; Differential {11}; Range {12}; PreGain {13}; Weighting {14}; OffsetInputChannel {15}; SerialNumber {16}; Model {17}; Sensitivity {18}; Unit {19}; CalibrationType {20}; CalibrationDate {21}; CalibrationDue {22}; Comment {23}; Tacho {24}; TachoPulses {25}; TachoLevel {26}; tachoMode {27}; tachoUnit {28}; DateTime {29}; CalibrationValue {30}; CalibrationBlocksize {31}; CalibrationSampleFrequency {32}; MasterCalDate {33}; MasterCalDue {34}; MasterCalSensitivity {35}; MasterCalComment {36}; CalibrationComment {37}; OriginWorkspace {38}; RespChannel {39}; RespLabel {40}; RefChannel {41}; RefLabel {42}; BridgeExcitation {43}; TachoMaster {44};",
                GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, Usage, InputMode, Name, Coupling, Differential, Range, PreGain, Weighting, OffsetInputChannel, SerialNumber, Model, Sensitivity, Unit, CalibrationType, System.DateTime.FromOADate(CalibrationDate), CalibrationDue, Comment, Tacho, TachoPulses, TachoLevel, TachoMode, TachoUnit, DateTime, CalibrationValue, CalibrationBlocksize, CalibrationSampleFrequency, MasterCalDate, MasterCalDue, MasterCalSensitivity, MasterCalComment, CalibrationComment, OriginWorkspace, RespChannel, RespLabel, RefChannel, RefLabel, BridgeExcitation, TachoMaster);
        }

        public SectionInputChannel(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionInputChannel;
        }
    }
}
