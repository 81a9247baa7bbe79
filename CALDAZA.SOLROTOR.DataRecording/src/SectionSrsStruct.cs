/*
 * Settings with frequency bounds, octave spacing, damping, dcOffset and drift flags, a 512-float
 * limit table and 2048 reserved bytes, for 4228 bytes in total.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionSrsStruct
  {
    internal const int NameBytes = 100;

    internal const int ReservedBytes = 2048;

    internal const int LimitRows = 128;

    internal const int LimitColumns = 4;

    public int version;

    public int activated;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    public float freqMin;

    public float freqMax;

    public float octaveSpacing;

    public float sdofDamping;

    public int dcOffset;

    public int drift;

    /// <summary>
    /// 128 * 4 matches LimitRows * LimitColumns: 2048 bytes spanning offsets 132 to 2180.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128 * 4, ArraySubType = UnmanagedType.R4)]
    public float[] limits;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
