/*
 * Maps an acquisition settings record in a binary stream onto read-only properties, then passes
 * control to the reader the parent picks for the next section. Get registers and logs this section
 * from the current property values and forwards to the record start plus its size, without reading
 * anything. GetData seeks and fills the properties. GetOriginal reads, logs and forwards, then
 * restores the stream. All three move the position of the parent's shared reader BR, and Set is
 * the only place record values reach the properties.
 */
using CALDAZA.SOLROTOR.Common.Attributes;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionAcquisition : ParentAndReader, ISectionAcquisition
    {
        #region Properties and Members with initializer

        #region ISectionBasics implementation
        /// <summary>
        /// Of these basics only Version comes from the record: Set puts SectionId at -1, the
        /// offsets and sizes at 0 and Type at null, and only the constructor sets SectionType.
        /// </summary>
        public int Version { get; protected set; }
        public SectionName SectionType { get; protected set; }
        public int SectionId { get; protected set; }
        public String SectionName { get; protected set; }
        public Int64 Offset { get; protected set; }
        public Int64 Size { get; protected set; }
        public Int64 HeaderOffset { get; protected set; }
        public Int64 HeaderSize { get; protected set; }
        public Int64 DataOffset { get; protected set; }
        public System.Type Type { get; protected set; }
        #endregion
        #region IParentAndReader implementation
        #endregion

        [CommentaryAttribute("This member is converted to float to be compatible with api 1.x.")]
        public float SampleFrequency { get; protected set; }
        [CommentaryAttribute("This member is converted to float to be compatible with api 1.x.")]
        public float CenterFreq { get; protected set; }
        public TriggerMode TriggerMode { get; protected set; }
        public int TriggerChannel { get; protected set; }
        public Single TriggerLevel { get; protected set; }
        public Single TriggerDelay { get; protected set; }
        public int Blocksize { get; protected set; }
        public bool GapFree { get; protected set; }
        public float AutoRangePercent { get; protected set; }
        public ArmMode ArmMode { get; protected set; }
        public int ComputationBlocksize { get; protected set; }
        public int AcquisitionBlocksize { get; protected set; }
        public bool DigitalAC { get; protected set; }
        public DataFormat DataFormat { get; protected set; }
        public float XIncrement { get; protected set; }

        #endregion

        /// <summary>
        /// Get does not read the stream, so AddSection and the log line carry record values only if
        /// GetData or GetOriginal already ran on this instance.
        /// </summary>
        public void Get(Int64 aStreamPosition)
        {
            var sectionTypeSize = Marshal.SizeOf<SectionAcquisitionStruct>();
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            // The follower's start is computed, not read: a start of 1000 and a 64-byte struct
            // give 1064, and Get itself never seeks BR.
            Parent.NextOperation(SectionType).Get(aStreamPosition + sectionTypeSize);
            Parent.DecrLogLevel();
        }
        /// <summary>
        /// Seeks and fills the properties without registering, logging or forwarding, and leaves
        /// the stream wherever the struct read stops.
        /// </summary>
        public void GetData(Int64 aStreamPosition)
        {
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionAcquisitionStruct>());
        }
        /// <summary>
        /// Unlike Get, the follower starts at the position the read leaves, so the two methods
        /// agree only if the read consumes exactly Marshal.SizeOf bytes.
        /// </summary>
        public void GetOriginal(Int64 aStreamPosition)
        {
            var sectionTypeSize = Marshal.SizeOf<SectionAcquisitionStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionAcquisitionStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            Parent.NextOperation(SectionType).Get(BR.BaseStream.Position);
            Parent.DecrLogLevel();
            // Puts the shared reader back at the caller's position, however far the follower chain
            // moved it.
            BR.BaseStream.Position = aStreamPosition;
        }

        /// <summary>
        /// Assigns every property except SectionType.
        /// </summary>
        private void Set(SectionAcquisitionStruct sectionAcquisitionStruct)
        {
            Version = sectionAcquisitionStruct.version;
            SectionName = Enums.SectionName.SectionAcquisition.ToString();
            SectionId = -1;
            Size = 0;
            Offset = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            Type = null;
            SampleFrequency = sectionAcquisitionStruct.sampleFrequency;
            CenterFreq = sectionAcquisitionStruct.centerFreq;
            TriggerMode = sectionAcquisitionStruct.triggerMode;
            TriggerChannel = sectionAcquisitionStruct.triggerChannel;
            TriggerLevel = sectionAcquisitionStruct.triggerLevel;
            TriggerDelay = sectionAcquisitionStruct.triggerDelay;
            Blocksize = sectionAcquisitionStruct.blocksize;
            // Any nonzero value, for example 1 or 255, becomes true, and only 0 gives false;
            // DigitalAC below follows the same rule.
            GapFree = sectionAcquisitionStruct.gapFree != 0 ? true : false;
            AutoRangePercent = sectionAcquisitionStruct.autoRangePercent;
            ArmMode = sectionAcquisitionStruct.armMode;
            ComputationBlocksize = sectionAcquisitionStruct.computationBlocksize;
            AcquisitionBlocksize = sectionAcquisitionStruct.acquisitionBlocksize;
            DigitalAC = sectionAcquisitionStruct.digitalAC != 0 ? true : false;
            DataFormat = sectionAcquisitionStruct.dataFormat;
            XIncrement = sectionAcquisitionStruct.xIncrement;
        }

        /// <summary>
        /// The argument order must match indices 0 to 21 in the format text, so a new property has
        /// to be added to both.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6};" +
        			" SampleFrequency {7}; CenterFreq {8}; TriggerMode {9}; TriggerChannel {10}; TriggerLevel {11}; TriggerDelay {12}; Blocksize {13};"
        			+ " GapFree {14}; AutoRangePercent {15}; ArmMode {16}; ComputationBlocksize {17};"
        			+ " AcquisitionBlocksize {18}; DigitalAC {19}; DataFormat {20}; XIncrement {21}",
                GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
                SampleFrequency, CenterFreq, TriggerMode, TriggerChannel, TriggerLevel, TriggerDelay, Blocksize,
                GapFree, AutoRangePercent, ArmMode,
                ComputationBlocksize, AcquisitionBlocksize, DigitalAC, DataFormat, XIncrement);
        }

        /// <summary>
        /// SectionType is set only here because Set never assigns it; it is the key passed to
        /// AddSection and NextOperation.
        /// </summary>
        public SectionAcquisition(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionAcquisition;
        }

    };
}
