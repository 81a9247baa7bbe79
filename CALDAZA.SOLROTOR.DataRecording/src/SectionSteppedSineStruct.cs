/*
 * Stepped-sine settings: start, end and increment frequencies, delay, averaging, a stepped type,
 * and an nmt flag with bandwidth, then 2040 reserved bytes. The 100-byte name spans offsets 8 to
 * 108, so freqStart starts at 108 and averaging at 124.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionSteppedSineStruct
  {
    internal const int NameBytes = 100;

    internal const int ReservedBytes = 2040;

    public int version;

    public int activated;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    public float freqStart;

    public float freqEnd;

    public float freqIncr;

    public float delay;

    public float averaging;

    public SteppedType SteppedType;

    public int nmtActivated;

    public float nmtBandwith;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
