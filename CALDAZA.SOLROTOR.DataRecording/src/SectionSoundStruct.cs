/*
 * Sound measurement settings: intensity, power and transmission-loss flags, density and segment
 * geometry, a 256-float sound pressure table, a standard, radius, length, width and height, six
 * nested segments and microphone settings, then 912 reserved bytes. Offsets are fixed up to the
 * pressure table, which spans 136 to 1160.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionSoundStruct
  {
    internal const int NameBytes = 100;

    internal const int ReservedBytes = 912;

    internal const int LimitRows = 128;

    internal const int LimitColumns = 2;

    public int version;

    public int activated;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    public int soundIntensity;

    public int soundPower;

    public int soundTransmissionLoss;

    public float density;

    public float distance;

    public float segmentHeight;

    public float segmentWidth;

    /// <summary>
    /// No ArraySubType is given; the float elements marshal as four-byte values, 128 * 2 = 256 of
    /// them.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = LimitRows * LimitColumns)]
    public float[] soundPressureLevel;

    public ISO_374x standard;

    public int surface;

    public int reflectingPlanes;

    public float radius;

    public float length;

    public float width;

    public float height;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3 * 2, ArraySubType = UnmanagedType.Struct)]
    public Segment[] segments;

    public int mikes;

    public int mikePos;

    public int roving;


    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;

    /// <summary>
    /// Three four-byte fields make each segment 12 bytes, so the six-element segments array
    /// occupies 72 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    internal struct Segment
    {
      private int used;
      private float height;
      private float width;
    }
  }
}
