/*
 * Tacho channel block holding an RPM channel and a cola channel by value, followed by a date
 * value, a 100-byte origin workspace name, a rotate method and 1668 reserved bytes. Both nested
 * structs are embedded inline, so their sizes directly shift dateTime and every field after it.
 * Each nested struct has its own four-byte packing and fixed text arrays, and neither has a
 * version or reserved tail of its own.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionTachoChannelStruct
  {
    internal const int OriginWorkspaceBytes = 100;

    internal const int ReservedBytes = 1668;

    public int version;

    /// <summary>
    /// The order of these fields, not the order in which the nested types are declared, sets the
    /// layout: the RPM block starts at offset 4, ahead of the cola block.
    /// </summary>
    public SectionRPMChannelStruct rpmChannel;

    public SectionColaChannelStruct colaChannel;

    /// <summary>
    /// Under four-byte packing this double needs only four-byte alignment after the nested blocks.
    /// </summary>
    public double dateTime;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = OriginWorkspaceBytes, ArraySubType = UnmanagedType.U1)]
    public char[] originWorkspace;

    public RotateMethod rotateMethod;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;

    /// <summary>
    /// Starts with a 100-byte name, which puts channel at offset 100 and nbPulseByRevolution at 104
    /// within this block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct SectionColaChannelStruct
    {
      internal const int NameBytes = 100;

      internal const int OrdersBytes = 50;

      internal const int HarmonicsBytes = 50;

      [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
      public char[] name;

      public int channel;

      public float nbPulseByRevolution;

      public ConditionsMode conditionsMode;

      public RpmMode intervalMode;

      public float timeInterval;

      public RpmMode endMode;

      public RpmMode startMode;

      public float startTime;

      public float endTime;

      public float orderResolution;

      public int activated;

      /// <summary>
      /// orders and harmonics must each have exactly 50 one-byte elements to marshal.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = OrdersBytes, ArraySubType = UnmanagedType.U1)]
      public char[] orders;

      public float startFreq;

      public float endFreq;

      public float freqStep;

      [MarshalAs(UnmanagedType.ByValArray, SizeConst = HarmonicsBytes, ArraySubType = UnmanagedType.U1)]
      public char[] harmonics;

      public float triggerLevel;

      public float freqPoints;

      public FreqMode freqMode;

      public float windowBandWidthLimit;

      public WindowType windowType;

      public float Hysteresis;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct SectionRPMChannelStruct
    {
      internal const int NameBytes = 100;

      internal const int OrdersBytes = 50;

      [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
      public char[] name;

      public int channel;

      public float nbPulseByRevolution;

      public float rpmRange;

      public RpmSaveMode rpmSaveMode;

      public ConditionsMode conditionsMode;

      public RpmMode intervalMode;

      public float timeInterval;

      public float rpmIncrement;

      public RpmMode endMode;

      public RpmMode startMode;

      public float endRPM;

      public float startRPM;

      public float startTime;

      public float endTime;

      public int rpmRangeEnable;

      public float orderResolution;

      public int activated;

      public int triggerChannel;

      public TriggerMode triggerMode;

      public float triggerLevel;

      public TriggerSignal triggerSignal;

      public float triggerDelay;

      /// <summary>
      /// As the last field, these 50 bytes end the RPM block, whose size is then rounded up to a
      /// multiple of four.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = OrdersBytes, ArraySubType = UnmanagedType.U1)]
      public char[] orders;
    }
  }
}
