/*
 * Sequential layout of the header common to each section. It holds three int fields, a 32-byte
 * name, long offsets for the section, its header and its data, and 80 reserved bytes. The setup
 * text widths declared here carry the same names as ISectionSetup members.
 */
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace CALDAZA.SOLROTOR.Data.Recording
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SectionBaseStruct
    {
        internal const int NameBytes = 32;

        internal const int NameAlignment = 4;

        internal const int WorkspacePrefixNameBytes = 60;
        internal const int ParametersLayoutBytes = 60;
        internal const int CreatorBytes = 60;

        internal const int ReservedBytes = 80;

        public int version;

        public int type;

        public int id;

        /// <summary>
        /// Each of the 32 chars marshals as one byte (U1), so name starts at byte 12, after
        /// version, type and id.
        /// </summary>
        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = NameBytes,
            ArraySubType = UnmanagedType.U1)]
        public char[] name;

        public long offset;

        public long headerOffset;

        public long headerSize;

        public long dataOffset;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ReservedBytes, // unused
            ArraySubType = UnmanagedType.U1)]
        private byte[] reserved;
    }
}
