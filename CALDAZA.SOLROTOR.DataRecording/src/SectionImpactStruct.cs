/*
 * Impact section record: version, then an int activated flag that ISectionImpact exposes as bool,
 * followed by 2048 reserved bytes.
 */
using System.Runtime.InteropServices;

// ReSharper disable InconsistentNaming

namespace CALDAZA.SOLROTOR.Data.Recording
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct SectionImpactStruct
    {
        internal const int ReservedBytes = 2048;

        public int version;

        public int activated;

        [MarshalAs(
            UnmanagedType.ByValArray,
            SizeConst = ReservedBytes,
            ArraySubType = UnmanagedType.U1)]
        private byte[] reserved; // unused
    }
}
