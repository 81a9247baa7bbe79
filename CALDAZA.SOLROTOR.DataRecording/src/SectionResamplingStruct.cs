/*
 * Resampling settings: an active flag, a sample frequency and a block size after the version, each
 * four bytes, then 2048 reserved bytes, for 2064 bytes in total.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionResamplingStruct
  {
    internal const int ReservedBytes = 2048;

    public int version;

    public int active;

    public float sampleFrequency;

    public int blocksize;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
