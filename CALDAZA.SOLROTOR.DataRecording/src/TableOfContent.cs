/*
 * Reads the table-of-content header, a TOC struct. When the header passes a sanity check, the
 * NumberOfDefinedSections entries that follow it are read in turn, each through a
 * SectionTableOfContent. Otherwise only an end marker is logged. In both cases the stream position
 * is restored before Get returns.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class TableOfContent : ParentAndReader, ITableOfContent
    {
        public int Version { get; protected set; }
        public int NumberOfDefinedSections { get; protected set; }
        public long Size { get; protected set; }

        public void Get(long aStreamPosition)
        {
            int lengthOfReadBytes = Marshal.SizeOf<TOC>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<TOC>());

            // Version must exceed 20000101, and the entries must fit in the bytes left after the
            // header. Example: 300 bytes left and a 64-byte entry give 300 / 64 = 4, so at most 4
            // sections are accepted.
            if (Version > 20000101 && NumberOfDefinedSections > 0
                && NumberOfDefinedSections <= (BR.BaseStream.Length - BR.BaseStream.Position) / Marshal.SizeOf<TOCS>())
            {
                Parent.DoLog(GetType().Name, ToString(), aStreamPosition, lengthOfReadBytes);
                GetSections(BR.BaseStream.Position);
                Parent.DecrLogLevel();
            }
            else
            {
                // A failed check logs an end marker and reads no entries.
                Parent.DoLog(GetType().Name, "--- End ---", aStreamPosition, lengthOfReadBytes);
                Parent.DecrLogLevel();
            }
            BR.BaseStream.Position = aStreamPosition;
        }
        public void GetData(long aStreamPosition) {}

        private void Set(TOC toc)
        {
            Version = toc.version;
            NumberOfDefinedSections = toc.numberOfDefinedSections;
            Size = toc.size;
        }

        private void GetSections(long aStreamPosition)
        {
            for (int n = 0; n < NumberOfDefinedSections; n++)
            {
                SectionTableOfContent tocs = new SectionTableOfContent(Parent);
                tocs.Get(aStreamPosition);
                // Entries are contiguous. Each SectionTableOfContent.Get puts the stream back at
                // its start, so the position is moved forward by the entry size here rather than
                // read from the stream.
                aStreamPosition += Marshal.SizeOf<TOCS>();
            }
        }

        public override string ToString()
        {
            return string.Format("{0}: Version {1}; NumberOfDefinedSections {2}; Size {3}",
                GetType().Name, Version, NumberOfDefinedSections, Size);
        }

        public TableOfContent(SOT parent) : base(parent) { }
    }
}
