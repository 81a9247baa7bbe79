/*
 * Replay settings block: start and stop values, a 300-byte file name and an activation flag, then
 * 2048 reserved bytes. filename starts at offset 12, activated at 312, and the block totals 2364
 * bytes.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionPostProcessingStruct
  {
    internal const int FileNameBytes = 300;

    internal const int ReservedBytes = 2048;

    public int version;

    public float replayStart;

    public float replayStop;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = FileNameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] filename;

    public int activated;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
