/*
 * Shock capture settings: pulse peak and duration, two limit counts and two limit tables, a
 * reference type and two low-pass values, then 2036 reserved bytes, for 5244 bytes in total.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionShockCaptureStruct
  {
    internal const int NameBytes = 100;

    internal const int ReservedBytes = 2036;

    internal const int LimitRows = 128;

    internal const int LimitColumns = 3;

    public int version;

    public int activated;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    public float pulsePeak;

    public float pulseDuration;

    public int upperLimitsCount;

    public int lowerLimitsCount;

    /// <summary>
    /// SizeConst repeats LimitRows * LimitColumns as literals: 384 floats, or 1536 bytes, spanning
    /// offsets 124 to 1660. lowerLimits follows at 1660.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128 * 3, ArraySubType = UnmanagedType.R4)]
    public float[] upperLimits;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128 * 3, ArraySubType = UnmanagedType.R4)]
    public float[] lowerLimits;

    public int refType;

    public float lowPassExc;

    public float lowPassResp;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
