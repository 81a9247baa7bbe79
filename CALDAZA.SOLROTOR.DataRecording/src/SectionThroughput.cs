/*
 * Maps a throughput recording record onto read-only properties and continues the section chain.
 * The record holds a file name, length, period, interval and several flags. Get seeks, reads, logs
 * and warns, forwards to the follower at Offset and restores the stream. It never calls
 * AddSection, so this reader does not register its section with the parent. GetOriginal does the
 * same without the warning, and GetData only reads.
 */
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Logging;
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionThroughput : ParentAndReader, ISectionThroughput
    {
        #region Properties and Members with initializer

        /// <summary>
        /// Only Version among these basics comes from the record: Set resets the rest to -1, 0 or
        /// null, and the constructor sets SectionType.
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
        public String Filename { get; protected set; }
        public bool AutoIncrement { get; protected set; }
        public double Length { get; protected set; }
        public bool Activated { get; protected set; }
        public int Period { get; protected set; }
        public int Interval { get; protected set; }
        public bool SequencingActivated { get; protected set; }
        public bool Fake { get; protected set; }

        #endregion

        public void Get(Int64 aStreamPosition)
        {
            var sectionTypeSize = Marshal.SizeOf<SectionThroughputStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionThroughputStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            // Because Set leaves Offset at 0, the warning logs 0 beside the position after the
            // read, and the follower is started at stream position 0.
            Logger.Warn(String.Format("Offset read and required: Try to use a calculated offset; {0}/{1}", Offset, BR.BaseStream.Position));
            Parent.NextOperation(SectionType).Get(Offset);
            Parent.DecrLogLevel();
            // Restores the caller's position after the follower chain has moved the shared reader.
            BR.BaseStream.Position = aStreamPosition;
        }
        /// <summary>
        /// Reads without logging or forwarding, and the stream stays after the record.
        /// </summary>
        public void GetData(Int64 aStreamPosition)
        {
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionThroughputStruct>());
        }
        /// <summary>
        /// Identical to Get except that the warning is missing; neither method calls AddSection.
        /// </summary>
        public void GetOriginal(Int64 aStreamPosition)
        {
            var sectionTypeSize = Marshal.SizeOf<SectionThroughputStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionThroughputStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            Parent.NextOperation(SectionType).Get(Offset);
            Parent.DecrLogLevel();
            BR.BaseStream.Position = aStreamPosition;
        }
        private void Set(SectionThroughputStruct sectionThroughputStruct)
        {
            Version = sectionThroughputStruct.version;
            SectionName = Enums.SectionName.SectionThroughput.ToString();
            SectionId = -1;
            Offset = 0;
            Size = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            Type = null;
            // SOT.ToString turns the filename field into a String, as in the post-processing
            // reader.
            Filename = SOT.ToString(sectionThroughputStruct.filename);
            // AutoIncrement, Activated, SequencingActivated and Fake all map nonzero values, for
            // example 1 or 2, to true and 0 to false.
            AutoIncrement = sectionThroughputStruct.autoIncrement != 0 ? true : false;
            Length = sectionThroughputStruct.length;
            Activated = sectionThroughputStruct.activated != 0 ? true : false;
            Period = sectionThroughputStruct.period;
            Interval = sectionThroughputStruct.interval;
            SequencingActivated = sectionThroughputStruct.sequencingActivated != 0 ? true : false;
            Fake = sectionThroughputStruct.fake != 0 ? true : false;
        }

        /// <summary>
        /// Indices 0 to 14 must line up with the argument list.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6};"
                + " Filename {7}; AutoIncrement {8}; Length {9}; Activated {10}; Period {11}; Interval {12};"
                + " SequencingActivated {13}; Fake {14}",
                GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
                Filename, AutoIncrement, Length, Activated, Period, Interval, SequencingActivated, Fake);
        }

        /// <summary>
        /// SectionType is set only here, and NextOperation receives it to choose the follower.
        /// </summary>
        public SectionThroughput(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionThroughput;
        }
    }
}
