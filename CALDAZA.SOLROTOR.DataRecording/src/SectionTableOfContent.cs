/*
 * Reads one table-of-content entry, a TOCS struct giving a section's type, id, name, offset, size,
 * and header and data offsets. The entry is registered with Parent, and then the reader for that
 * section is started at the recorded Offset. SectionType comes from the entry, so each entry can
 * lead to a different next operation. Get restores the stream position, so the caller moves to the
 * next entry by adding the struct size itself.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionTableOfContent : ParentAndReader, ISectionBasics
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
        public System.Type Type { get; protected set; }
        
        public void Get(long aStreamPosition)
        {
            int lengthOfReadBytes = Marshal.SizeOf<TOCS>();
            BR.BaseStream.Position = aStreamPosition;
            // Set must run before AddSection, because AddSection receives SectionType and
            // SectionName, which only Set fills in.
            Set(Parent.GetFromBinaryReader<TOCS>());
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);

            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, lengthOfReadBytes);
            // The section is read at the absolute Offset stored in the entry, not at the position
            // just after the entry.
            Parent.NextOperation(SectionType).Get(Offset);
            Parent.DecrLogLevel();
            BR.BaseStream.Position = aStreamPosition;
        }

        public void GetData(long aStreamPosition) { }
        
        private void Set(TOCS tocs)
        {
            Version = tocs.version;

            // The cast is not range-checked, so an unknown type code becomes an enum value with no
            // name.
            SectionType = (Enums.SectionName)tocs.type;
            SectionId = tocs.id;
            SectionName = SOT.ToString(tocs.name);
            Offset = tocs.offset;
            Size = tocs.size;
            HeaderOffset = tocs.headerOffset;
            HeaderSize = tocs.headerSize;
            DataOffset = tocs.dataOffset;

            Type = null;
        }
        
        private void GetSections()
        {
            TableOfContent tableOfContent = new TableOfContent(Parent);
            tableOfContent.Get(Offset);
        }

        public override string ToString()
        {
            return string.Format("{0}: Version {1}; SectionType {2}; SectionId {3}; SectionName {4}; Offset {5}; Size {6}; HeaderOffset {7}; HeaderSize {8}; DataOffset {9}",
                GetType().Name, Version, SectionType, SectionId, SectionName, Offset, Size, HeaderOffset, HeaderSize, DataOffset);
        }

        public SectionTableOfContent(SOT parent) : base(parent) { }
    }
}
