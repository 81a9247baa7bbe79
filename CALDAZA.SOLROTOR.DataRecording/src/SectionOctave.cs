/*
 * Maps an octave-analysis settings record onto read-only properties and continues the section
 * chain from it. Get seeks, reads through Set, registers the section with the parent and logs it.
 * It then warns with Offset and the position after the read, forwards to the follower at Offset
 * and restores the stream. GetOriginal does the same without registering or warning, and GetData
 * only reads.
 */
using CALDAZA.SOLROTOR.Common.Attributes;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionOctave : ParentAndReader, ISectionOctave
    {
        #region Properties and Members with initializer

        #region ISectionBasics implementation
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

        public int Processing { get; protected set; }
        public float StartFrequency { get; protected set; }
        public float StopFrequency { get; protected set; }
        public float IntegrationTime { get; protected set; }
        [CommentaryAttribute("Use ISectionProcessing.Function")]
        public int Weighting { get; protected set; }
        public float ComputeInterval { get; protected set; }
        public int SaveInterval { get; protected set; }
        /// <summary>
        /// Set never assigns TimeWeighting, so both the property and ToString show the enum's
        /// default value.
        /// </summary>
        [CommentaryAttribute("Use ISectionProcessing.ExcitationWindowType")]
        public netTimeWeighting TimeWeighting { get; protected set; }
        [CommentaryAttribute("Use ISectionProcessing.ResponseWindowType")]
        public int PeakHold { get; protected set; }

        #endregion

        /// <summary>
        /// Reading comes before AddSection, so the section it registers and the log line hold this
        /// record's values.
        /// </summary>
        public void Get(Int64 aStreamPosition)
        {
            int sectionTypeSize = Marshal.SizeOf<SectionOctaveStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionOctaveStruct>());
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            // Set always leaves Offset at 0, so the warning prints 0 beside the position after the
            // read, and the follower is started at stream position 0.
            Logger.Warn(String.Format("Offset read and required: Try to use a calculated offset; {0}/{1}", Offset, BR.BaseStream.Position));
            Parent.NextOperation(SectionType).Get(Offset);
            Parent.DecrLogLevel();
            // Restores the caller's position after the follower chain has moved the shared reader.
            BR.BaseStream.Position = aStreamPosition;
        }
        /// <summary>
        /// Only reads: there is no registering, logging or forwarding, and the stream is left just
        /// after the record.
        /// </summary>
        public void GetData(Int64 aStreamPosition)
        {
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionOctaveStruct>());
        }
        /// <summary>
        /// Same as Get without AddSection and the warning, and the follower again starts at Offset.
        /// </summary>
        public void GetOriginal(Int64 aStreamPosition)
        {
            int sectionTypeSize = Marshal.SizeOf<SectionOctaveStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionOctaveStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            Parent.NextOperation(SectionType).Get(Offset);
            Parent.DecrLogLevel();
            BR.BaseStream.Position = aStreamPosition;
        }
        /// <summary>
        /// Only Version and the analysis fields come from the record; the name, id, offsets, sizes
        /// and Type get constant values.
        /// </summary>
        private void Set(SectionOctaveStruct sectionOctaveStruct)
        {
            Version = sectionOctaveStruct.version;
            SectionName = Enums.SectionName.SectionOctave.ToString();
            SectionId = -1;
            Offset = 0;
            Size = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            Type = null;
            Processing = sectionOctaveStruct.processing;
            StartFrequency = sectionOctaveStruct.startFrequency;
            StopFrequency = sectionOctaveStruct.stopFrequency;
            IntegrationTime = sectionOctaveStruct.integrationTime;
            Weighting = sectionOctaveStruct.weighting;
            ComputeInterval = sectionOctaveStruct.computeInterval;
            SaveInterval = sectionOctaveStruct.saveInterval;
            PeakHold = sectionOctaveStruct.peakHold;
        }

        /// <summary>
        /// Argument order must line up with indices 0 to 15 in the format text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; Processing {7};"
                + " StartFrequency {8}; StopFrequency {9}; IntegrationTime {10}; Weighting {11}; ComputeInterval {12}; SaveInterval {13};"
                + " TimeWeighting {14}; PeakHold {15};",
                GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, Processing,
                StartFrequency, StopFrequency, IntegrationTime, Weighting, ComputeInterval, SaveInterval,
                TimeWeighting, PeakHold);
        }

        /// <summary>
        /// This is the only place SectionType is assigned; it is the key given to AddSection and
        /// NextOperation.
        /// </summary>
        public SectionOctave(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionOctave;
        }
    }
}
