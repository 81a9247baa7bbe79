/*
 * Throughput recording settings: a 400-byte file name, an auto-increment flag, a length, then
 * activation, period, interval and sequencing values, then 2032 reserved bytes.
 */
using System.Runtime.InteropServices;
using CALDAZA.SOLROTOR.Data.Recording;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionThroughputStruct
  {
    internal const int FileNameBytes = 400;

    internal const int ReservedBytes = 2032;

    public int version;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = FileNameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] filename;

    public int autoIncrement;

    /// <summary>
    /// Starts at offset 408, already a multiple of eight, so packing adds no padding; activated
    /// follows at 416.
    /// </summary>
    public double length;

    public int activated;

    public int period;

    public int interval;

    public int fake;

    public int sequencingActivated;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
