/*
 * Accounts for the test definition section without parsing it. Get takes the TESTDEF_SECTION size
 * from Parent, logs it as the number of bytes read and calls DecrLogLevel. GetData only logs an
 * error.
 */
using System;
using ELSAVIO.Common.Logging;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionTestDef : ParentAndReader, ISectionBasics
    {
        public int Version { get; protected set; }
        public Enums.SectionName SectionType { get; protected set; }
        public int SectionId { get; protected set; }
        public string SectionName { get; protected set; }
        public long Offset { get; protected set; }
        public long Size { get; protected set; }
        public long HeaderOffset { get; protected set; }
        public long HeaderSize { get; protected set; }
        public long DataOffset { get; protected set; }
        public Type Type { get; protected set; }
        
        public void Get(Int64 aStreamPosition)
        {
            // The byte count comes from the registered section entry. The stream is neither moved
            // nor read.
            long numberOfBytesToRead = Parent.GetSection(Enums.SectionName.TESTDEF_SECTION).Size;
            Parent.DoLog(GetType().Name, string.Format("--- End {0}: (Read {1} bytes) ---", ToString(), numberOfBytesToRead), aStreamPosition, numberOfBytesToRead);
            Parent.DecrLogLevel();
        }
        public void GetData(Int64 aStreamPosition)
        {
            Logger.Error("NotImplemented");
        }

        public SectionTestDef(SOT parent) : base(parent) {}
    }
}
