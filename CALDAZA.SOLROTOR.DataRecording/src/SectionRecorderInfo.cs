/*
 * Reads the recorder settings section from a fixed-size SectionRecorderInputStruct and works out
 * the CLR type of the recorded samples from its data size code. Get registers this object with
 * Parent and passes the position after the struct to the next operation without reading the
 * struct. GetData reads at a given position. GetOriginal reads, logs and hands on, then restores
 * the stream position. The constructor fixes SectionType to SectionInfoRecorder.
 */
using System;
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionRecorderInfo : ParentAndReader, ISectionRecorderInfo
    {
        public int Version { get; protected set; }
        public SectionName SectionType { get; protected set; }
        public int SectionId { get; protected set; }
        public string SectionName { get; protected set; }
        public long Offset { get; protected set; }
        public long Size { get; protected set; }
        public long HeaderOffset { get; protected set; }
        public long HeaderSize { get; protected set; }
        public long DataOffset { get; protected set; }
        public Type Type { get; protected set; }
        public bool Enabled { get; protected set; }
        public DataSize DataSize { get; protected set; }
        public double AcquisitionTime { get; protected set; }
        public float ScalingFactor { get; protected set; }

        /// <summary>
        /// The next operation starts at aStreamPosition plus the struct size. No values are read
        /// here, so the logged text shows the last values that were set, or the defaults.
        /// </summary>
        public void Get(long aStreamPosition)
        {
            int lengthOfReadBytes = System.Runtime.InteropServices.Marshal.SizeOf<SectionRecorderInputStruct>();
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, lengthOfReadBytes);
            Parent.NextOperation(SectionType).Get(aStreamPosition + lengthOfReadBytes);
            Parent.DecrLogLevel();
        }
        public void GetData(long aStreamPosition)
        {
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionRecorderInputStruct>());
        }

        public void GetOriginal(long aStreamPosition)
        {
            int lengthOfReadBytes = System.Runtime.InteropServices.Marshal.SizeOf<SectionRecorderInputStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionRecorderInputStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, lengthOfReadBytes);
            // After the read, the hand-off uses the position BR has reached, and the original
            // position is restored afterwards.
            Parent.NextOperation(SectionType).Get(BR.BaseStream.Position);
            Parent.DecrLogLevel();
            BR.BaseStream.Position = aStreamPosition;
        }
        
        private void Set(SectionRecorderInputStruct sectionRecorderInputStruct)
        {
            Version = sectionRecorderInputStruct.version;

            SectionName = Enums.SectionName.SectionInfoRecorder.ToString();
            SectionId = -1;
            Size = 0;
            Offset = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            // Code 0 maps to short, DATA_SIZE_32 to int, DATA_SIZE_FLOAT32 to float, and any other
            // code to byte. Whoever sizes elements with Marshal.SizeOf therefore gets 2, 4, 4 or 1
            // bytes.
            Type = sectionRecorderInputStruct.dataSize == 0 ? typeof(short) : sectionRecorderInputStruct.dataSize == DataSize.DATA_SIZE_32 ? typeof(int) : sectionRecorderInputStruct.dataSize == DataSize.DATA_SIZE_FLOAT32 ? typeof(float) : typeof(byte);

            // Any nonzero byte counts as enabled.
            Enabled = sectionRecorderInputStruct.enabled == 0 ? false : true;
            DataSize = sectionRecorderInputStruct.dataSize;
            AcquisitionTime = sectionRecorderInputStruct.acquisitionTime;
            ScalingFactor = sectionRecorderInputStruct.scalingFactor;         
        }

        public override string ToString()
        {
            // AcquisitionTime is shown as an OLE Automation date; FromOADate throws
            // ArgumentException for out-of-range values, so logging in GetOriginal can fail on
            // such data.
            return string.Format("{0}: Version {1}; Enabled {2}; DataSize {3}; AcquisitionTime {4}; ScalingFactor {5}",
                GetType().Name, Version, Enabled, DataSize, DateTime.FromOADate(AcquisitionTime), ScalingFactor);
        }

        public SectionRecorderInfo(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionInfoRecorder;
        }
    }
}
