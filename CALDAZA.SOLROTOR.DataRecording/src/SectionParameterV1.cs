/*
 * Name and value parameter record: a version, a 100-byte name, a 100-byte value and 256 reserved
 * bytes, laid end to end for 4 + 100 + 100 + 256 = 460 bytes with no padding.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionParameterV1
  {
    internal const int NameBytes = 100;

    internal const int ValueBytes = 100;

    internal const int ReservedBytes = 256;

    public int version;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ValueBytes, ArraySubType = UnmanagedType.U1)]
    public char[] value;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
