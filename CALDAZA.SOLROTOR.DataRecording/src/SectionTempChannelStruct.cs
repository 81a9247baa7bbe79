/*
 * Temperature channel block: ranges, thermocouple and RTD settings, excitation values and three
 * coefficients a, b and c, then calibration text, a date value, a comment and 2048 reserved bytes.
 * Its offsets match SectionStrainChannelStruct, for 2364 bytes in total.
 */
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionTempChannelStruct
  {
    internal const int CalibrationTypeBytes = 50;

    internal const int CommentBytes = 200;

    internal const int ReservedBytes = 2048;

    public int version;

    public float minRange;

    public float maxRange;

    public int thermoCoupleType;

    public int aCJCSource;

    public float aCJCValue;

    public int aRTDType;

    public float ro;

    public int configuration;

    public int iexSource;

    public float iexValue;

    public float a;

    public float b;

    public float c;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = CalibrationTypeBytes, ArraySubType = UnmanagedType.U1)]
    public char[] calibrationType;

    /// <summary>
    /// The text before this field ends at offset 106, so two padding bytes place this double at
    /// 108.
    /// </summary>
    public double calibrationDate;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = CommentBytes, ArraySubType = UnmanagedType.U1)]
    public char[] comment;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
