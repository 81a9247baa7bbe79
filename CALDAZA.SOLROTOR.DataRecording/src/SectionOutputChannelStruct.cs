/*
 * Fixed-size block describing an output source: its usage, mode, level, sine and sweep settings, a
 * file name and control values, with 1600 reserved bytes at the end. Fields are laid out in
 * declaration order with at most four-byte alignment, so moving or retyping a field shifts every
 * later offset.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionOutputChannelStruct
  {
    internal const int NameBytes = 50;

    internal const int FileNameBytes = 50;

    internal const int ReservedBytes = 1600;

    public int version;

    public SourceUsage usage;

    /// <summary>
    /// Marshaled as one-byte elements; the array must have exactly 50 elements for marshaling to
    /// succeed, and the same holds for filename.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    public SourceMode mode;

    public float level;

    public int burstPercent;

    public float rampTime;

    public float sineFrequency;

    public float sinePhase;

    public float bandwidth;

    public float startPhase;

    public float startFrequency;

    public float endFrequency;

    public SweepType sweepType;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = FileNameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] filename;

    public float sweepRate;

    public int sweepTime;

    public int ctrlChannel;

    public float ctrlDamping;

    public float ctrlStart;

    public float ctrlMin;

    public float ctrlMax;

    public float ctrlFactor;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
