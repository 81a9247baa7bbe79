/*
 * Time filter settings: a filter type, start and stop frequencies, ripple and an eight-byte order,
 * then 2048 reserved bytes. Four-byte packing lets order start at any multiple of four.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionTimeFilterStruct
  {
    internal const int ReservedBytes = 2048;

    public int version;

    public TimeFilter type;

    public float startFrequency;

    public float stopFrequency;

    public float ripple;

    public long order;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
