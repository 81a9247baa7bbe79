/*
 * Reads one fixed-layout record of processing settings from a binary stream into read-only
 * properties, then passes control to whatever reader the parent picks for the next section. Get
 * reads at the current stream position, registers the section, logs it and chains onward;
 * GetOriginal seeks, logs and chains, then moves the stream back; GetData only seeks and fills.
 * All three pass the marshalled struct through Set. The parent's BinaryReader and its log level
 * are shared state: both chaining methods call DecrLogLevel only after the chained reader returns.
 */
using CALDAZA.SOLROTOR.Common.Attributes;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    /// <summary>
    /// Represents the section Processing of the embedded binary file stored in SOLROTOR Documents.
    /// </summary>
    internal class SectionProcessing : ParentAndReader, ISectionProcessing
    {
        #region Properties and Members with initializer

        #region ISectionBasics implementation
        public int Version { get; protected set; }
        /// <summary>
        /// The constructor sets SectionType and Set never changes it, so NextOperation always gets
        /// the same key whatever the record holds.
        /// </summary>
        public SectionName SectionType { get; protected set; }
        public int SectionId { get; protected set; }
        public String SectionName { get; protected set; }
        /// <summary>
        /// These location fields stay 0 and Type stays null after Set, so the record's stream
        /// position exists only as the argument passed to AddSection and DoLog.
        /// </summary>
        public Int64 Offset { get; protected set; }
        public Int64 Size { get; protected set; }
        public Int64 HeaderOffset { get; protected set; }
        public Int64 HeaderSize { get; protected set; }
        public Int64 DataOffset { get; protected set; }
        public System.Type Type { get; protected set; }
        #endregion
        #region IParentAndReader implementation
        #endregion

        /// <summary>
        /// Function, AverageType and ListMode stay raw integers, while the window, overload, roving
        /// and extremal fields arrive from the struct already typed as enums.
        /// </summary>
        public int Function { get; protected set; }
        public int AverageType { get; protected set; }
        [CommentaryAttribute("In case of peak hold it contains the peak distance")]
        public int AverageNumber { get; protected set; }
        public int MaxAverageNumber { get; protected set; }
        [CommentaryAttribute("With type == Function.IIR, Exponential or Peak Hold it contains the averaging time)")]
        [CommentaryAttribute("With type == Fuction.Autocorrelation, it depends on where it is used. If it is used by:")]
        [CommentaryAttribute("SNA recorder, it contains the mirror frequency")]
        [CommentaryAttribute("2 channel RTA, it contains the wrap around frequency")]
        [CommentaryAttribute("otherwise it is unused")]
        public float AverageParameter { get; protected set; }
        public float OverlapPercent { get; protected set; }
        public float OffsetData { get; protected set; }
        public int NbClasses { get; protected set; }
        public ExtremalClass ExtremalClass { get; protected set; }
        public WindowType ResponseWindowType { get; protected set; }
        public float ResponseWindowParameter { get; protected set; }
        public WindowType ExcitationWindowType { get; protected set; }
        public float ExcitationWindowParameter { get; protected set; }
        public OverloadAction OverloadAction { get; protected set; }
        public int OverloadRetryCount { get; protected set; }
        public int DisplayRefreshCount { get; protected set; }
        public RovingMode RovingMode { get; protected set; }
        public int ListMode { get; protected set; }
        /// <summary>
        /// The record stores these flags as integers; any non-zero value reads as true, so both 1
        /// and 255 give true.
        /// </summary>
        public bool DoubleHitDetectionEnabled { get; protected set; }
        public bool DoubleHitAutoCorrect { get; protected set; }
        public float DoubleHitToleranceFactor { get; protected set; }
        public bool CorrectDC { get; protected set; }
        public int ComputeAverageNumber { get; protected set; }
        public int NbOfResults { get; protected set; }
        public int MeasurementSize { get; protected set; }
        public int MeasurementBlocksize { get; protected set; }

        #endregion

        /// <summary>
        /// Unlike most readers, this one does not seek first: it reads from wherever the stream
        /// currently is and assumes that equals aStreamPosition. The position is not restored
        /// afterwards.
        /// </summary>
        public void Get(Int64 aStreamPosition)
        {
            // Marshal.SizeOf measures the struct's unmanaged layout, including any padding, so
            // this one number is both the logged length and the step to the next section.
            var sectionTypeSize = Marshal.SizeOf<SectionProcessingStruct>();
            // If the stream is not at aStreamPosition, this record is read from the wrong place,
            // but it is still registered and chained as if it sat at aStreamPosition.
            Set(Parent.GetFromBinaryReader<SectionProcessingStruct>());
            // The section is keyed by aStreamPosition, the value passed in, not by the position
            // the bytes actually came from.
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
            // Logging comes before the chained call, so this record is logged before the next
            // reader runs.
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            // The next section is taken to follow this record directly. For example, with the
            // record at 1000 and a marshalled size of 120, the next reader starts at 1120.
            Parent.NextOperation(SectionType).Get(aStreamPosition + sectionTypeSize);
            // This runs only after the whole chain started above returns; an exception in the
            // chain skips it.
            Parent.DecrLogLevel();
        }
        /// <summary>
        /// Only fills the properties; there is no registration and no chaining.
        /// </summary>
        public void GetData(Int64 aStreamPosition)
        {
            // Seeking first makes the record come from aStreamPosition; the stream is then left
            // after the bytes GetFromBinaryReader consumed.
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionProcessingStruct>());
        }
        /// <summary>
        /// Like Get, this chains directly after the record, but it restores the stream
        /// position afterwards.
        /// </summary>
        public void GetOriginal(Int64 aStreamPosition)
        {
            var sectionTypeSize = Marshal.SizeOf<SectionProcessingStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionProcessingStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            // The next reader starts at the same place Get would choose, but this path never calls
            // AddSection, so this record is not registered with the parent.
            Parent.NextOperation(SectionType).Get(aStreamPosition + sectionTypeSize);
            Parent.DecrLogLevel();
            // The stream returns to the start of this record after the whole chain finishes, not
            // to wherever it stood before the call.
            BR.BaseStream.Position = aStreamPosition;
        }
        /// <summary>
        /// Copies the record into the properties. The integer flags become bool when they are
        /// non-zero, and the basic section fields are reset to -1, 0 or null.
        /// </summary>
        private void Set(SectionProcessingStruct sectionProcessingStruct)
        {
            Version = sectionProcessingStruct.version;
            // The name comes from the enum member, not from the record, so it is the same text for
            // every record read.
            SectionName = Enums.SectionName.SectionProcessing.ToString();
            // Set always gives -1 here, so no value from the record identifies the section.
            SectionId = -1;
            Offset = 0;
            Size = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            Type = null;
            Function = sectionProcessingStruct.function;
            AverageType = sectionProcessingStruct.averageType;
            AverageNumber = sectionProcessingStruct.averageNumber;
            MaxAverageNumber = sectionProcessingStruct.maxAverageNumber;
            AverageParameter = sectionProcessingStruct.averageParameter;
            OverlapPercent = sectionProcessingStruct.overlapPercent;
            // The record field named offset goes to OffsetData, not to the section Offset, which
            // stays 0.
            OffsetData = sectionProcessingStruct.offset;
            NbClasses = sectionProcessingStruct.nbClasses;
            ExtremalClass = sectionProcessingStruct.extremalClass;
            ResponseWindowType = sectionProcessingStruct.responseWindowType;
            ResponseWindowParameter = sectionProcessingStruct.responseWindowParameter;
            ExcitationWindowType = sectionProcessingStruct.excitationWindowType;
            ExcitationWindowParameter = sectionProcessingStruct.excitationWindowParameter;
            OverloadAction = sectionProcessingStruct.overloadAction;
            OverloadRetryCount = sectionProcessingStruct.overloadRetryCount;
            DisplayRefreshCount = sectionProcessingStruct.displayRefreshCount;
            RovingMode = sectionProcessingStruct.rovingMode;
            ListMode = sectionProcessingStruct.listMode;
            // The ternary gives the same result as the comparison alone; only zero maps to false.
            DoubleHitDetectionEnabled = sectionProcessingStruct.doubleHitDetectionEnabled != 0 ? true : false;
            DoubleHitAutoCorrect = sectionProcessingStruct.doubleHitAutoCorrect != 0 ? true : false;
            DoubleHitToleranceFactor = sectionProcessingStruct.doubleHitToleranceFactor;
            CorrectDC = sectionProcessingStruct.correctDC != 0 ? true : false;
            ComputeAverageNumber = sectionProcessingStruct.computeAverageNumber;
            NbOfResults = sectionProcessingStruct.nbOfResults;
            MeasurementSize = sectionProcessingStruct.measurementSize;
            MeasurementBlocksize = sectionProcessingStruct.measurementBlocksize;
        }

        /// <summary>
        /// The result is the message passed to DoLog. It formats 33 values, {0} to {32}, so adding
        /// a property means adding both a placeholder and an argument in the same position.
        /// ListMode comes last, out of declaration order, and the header and data offsets are left
        /// out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6};" +
        " Function {7}; AverageType {8}; AverageNumber {9}; MaxAverageNumber {10}; AverageParameter {11}; OverlapPercent {12}; OffsetData {13};"
        + " NbClasses {14}; ExtremalClass {15}; ResponseWindowType {16}; ResponseWindowParameter {17}; ExcitationWindowType {18};"
        + " ExcitationWindowParameter {19}; OverloadAction {20}; OverloadRetryCount {21}; DisplayRefreshCount {22};"
        + " RovingMode {23}; DoubleHitDetectionEnabled {24}; DoubleHitAutoCorrect {25}; DoubleHitToleranceFactor {26}; CorrectDC {27}; ComputeAverageNumber {28}; NbOfResults {29}; MeasurementSize {30}; MeasurementBlocksize {31}; ListMode {32}; ",
                GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
                Function, AverageType, AverageNumber, MaxAverageNumber, AverageParameter, OverlapPercent, OffsetData,
                NbClasses, ExtremalClass, ResponseWindowType, ResponseWindowParameter, ExcitationWindowType,
                ExcitationWindowParameter, OverloadAction, OverloadRetryCount, DisplayRefreshCount,
                RovingMode, DoubleHitDetectionEnabled, DoubleHitAutoCorrect, DoubleHitToleranceFactor, CorrectDC,
                ComputeAverageNumber, NbOfResults, MeasurementSize, MeasurementBlocksize, ListMode);

        }

        /// <summary>
        /// Only SectionType is set here; every other property keeps its default until Get, GetData
        /// or GetOriginal calls Set.
        /// </summary>
        public SectionProcessing(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionProcessing;
        }
    }
}
