/*
 * Per-input recording block: an enabled flag, the sample encoding, acquisition time and scaling
 * factor, then 2048 reserved bytes, for 2072 bytes in total.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = ScalingFactorAlignment)]
  internal struct SectionRecorderInputStruct
  {
    /// <summary>
    /// Scaling factor alignment. It must be a power of 2.
    /// </summary>
    internal const int ScalingFactorAlignment = 4;

    internal const int ReservedBytes = 2048;

    public int version;

    public int enabled;

    public Enums.DataSize dataSize;

    /// <summary>
    /// Under four-byte packing this double starts at offset 12; natural eight-byte alignment would
    /// put it at 16.
    /// </summary>
    public double acquisitionTime;

    public float scalingFactor;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
