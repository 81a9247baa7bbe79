/*
 * Table-of-contents header: a version, the number of defined sections and a 64-bit size at offset
 * 8, then 80 reserved bytes, for 96 bytes in all.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct TOC
    {
        internal const int ReservedBytes = 80;

        public int version;

        public int numberOfDefinedSections;

        public long size;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
        private byte[] reserved;
    }
}
