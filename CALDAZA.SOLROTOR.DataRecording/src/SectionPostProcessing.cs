/*
 * Maps a replay post-processing record onto read-only properties and continues the section chain.
 * The record holds a replay start and stop value, a file name and an activation flag. Get reads,
 * registers, logs, warns and forwards to the follower at Offset, then puts the stream back.
 * GetOriginal skips registering and the warning, and GetData only reads.
 */
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Logging;
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionPostProcessing : ParentAndReader, ISectionPostProcessing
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

        public float ReplayStart { get; protected set; }
        public float ReplayStop { get; protected set; }
        public String Filename { get; protected set; }
        public bool Activated { get; protected set; }

        #endregion

        /// <summary>
        /// Reading comes before AddSection, so the section it registers and the log line hold this
        /// record's values.
        /// </summary>
        public void Get(Int64 aStreamPosition)
        {
            int sectionTypeSize = Marshal.SizeOf<SectionPostProcessingStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionPostProcessingStruct>());
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            // Offset is 0 after every Set, so the warning shows 0 beside the position after the
            // read, and the follower starts at position 0.
            Logger.Warn(String.Format("Offset read and required: Try to use a calculated offset; {0}/{1}", Offset, BR.BaseStream.Position));
            Parent.NextOperation(SectionType).Get(Offset);
            Parent.DecrLogLevel();
            // Puts the shared reader back at the caller's position, however far the follower chain
            // moved it.
            BR.BaseStream.Position = aStreamPosition;
        }
        /// <summary>
        /// Reads only, and leaves the stream where the struct read ends.
        /// </summary>
        public void GetData(Int64 aStreamPosition)
        {
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionPostProcessingStruct>());
        }
        /// <summary>
        /// Like Get, but without AddSection or the warning.
        /// </summary>
        public void GetOriginal(Int64 aStreamPosition)
        {
            int sectionTypeSize = Marshal.SizeOf<SectionPostProcessingStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionPostProcessingStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            Parent.NextOperation(SectionType).Get(Offset);
            Parent.DecrLogLevel();
            BR.BaseStream.Position = aStreamPosition;
        }
        /// <summary>
        /// The replay range, file name and flag come from the record; the basics are reset to -1, 0
        /// or null.
        /// </summary>
        private void Set(SectionPostProcessingStruct sectionPostProcessingStruct)
        {
            Version = sectionPostProcessingStruct.version;
            SectionName = Enums.SectionName.SectionPostProcessing.ToString();
            SectionId = -1;
            Offset = 0;
            Size = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            Type = null;
            ReplayStart = sectionPostProcessingStruct.replayStart;
            ReplayStop = sectionPostProcessingStruct.replayStop;
            // SOT.ToString turns the record's filename field into a String, as it does in the
            // setup and throughput readers.
            Filename = SOT.ToString(sectionPostProcessingStruct.filename);
            // A nonzero value, for example 1 or 7, means activated, and only 0 gives false.
            Activated = sectionPostProcessingStruct.activated != 0 ? true : false;
        }

        /// <summary>
        /// Indices 0 to 10 must line up with the argument list.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6};"
        	+ " ReplayStart {7}; ReplayStop {8}; Filename {9}; Activated {10}",
                GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, 
                ReplayStart, ReplayStop, Filename, Activated);
        }

        /// <summary>
        /// SectionType is set once here and Set leaves it alone; it is the key for AddSection and
        /// NextOperation.
        /// </summary>
        public SectionPostProcessing(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionPostProcessing;
        }
    }
}
