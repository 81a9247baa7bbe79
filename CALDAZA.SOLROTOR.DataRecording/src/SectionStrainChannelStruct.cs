/*
 * Strain channel block: ranges, bridge configuration and excitation, gage values, gain, filter and
 * offset, then calibration text, a date value, a comment and 2048 reserved bytes, for 2364 bytes
 * in total.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionStrainChannelStruct
  {
    internal const int CalibrationTypeBytes = 50;

    internal const int CommentBytes = 200;

    internal const int ReservedBytes = 2048;

    public int version;

    public float minRange;

    public float maxRange;

    public int config;

    public int vexSource;

    public float vexValue;

    public float gageFactor;

    public float initBridgeVoltage;

    public float gageResistance;

    public float poissonRatio;

    public float leadWireResistance;

    public float gain;

    public float lowPassFilter;

    public float offset;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = CalibrationTypeBytes, ArraySubType = UnmanagedType.U1)]
    public char[] calibrationType;

    /// <summary>
    /// The calibration type ends at offset 106, so four-byte packing adds two padding bytes and
    /// this double starts at 108; comment then starts at 116.
    /// </summary>
    public double calibrationDate;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = CommentBytes, ArraySubType = UnmanagedType.U1)]
    public char[] comment;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
