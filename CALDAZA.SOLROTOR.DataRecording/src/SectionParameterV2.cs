/*
 * Parameter record with a 150-byte name and a 256-byte value; 4 + 150 + 256 + 50 = 460 bytes, the
 * same total as SectionParameterV1, with the 50 reserved bytes making up the difference.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionParameterV2
  {
    internal const int NameBytes = 150;

    internal const int ValueBytes = 256;

    internal const int ReservedBytes = 50;

    public int version;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ValueBytes, ArraySubType = UnmanagedType.U1)]
    public char[] value;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
