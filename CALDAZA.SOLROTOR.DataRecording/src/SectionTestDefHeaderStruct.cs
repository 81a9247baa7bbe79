/*
 * Test definition header: an eight-byte version, a 100-byte file name, a 64-bit data size and 2048
 * reserved bytes. dataSize starts at offset 108, and the block totals 2164 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionTestDefHeaderStruct
  {
    internal const int FileNameBytes = 100;

    internal const int ReservedBytes = 2048;

    public long version;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100, ArraySubType = UnmanagedType.U1)]
    public char[] filename;

    public UInt64 dataSize;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
