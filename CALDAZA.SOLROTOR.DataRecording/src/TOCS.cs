using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>
  /// One section entry, 164 bytes with Pack = 4. offset starts at byte 44 without padding.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct TOCS
  {
    internal const int SizeOfName = 32;

    /// <summary>
    /// Section's name alignment.
    /// Ensureing that the struct has the good alignment when using LayoutKind.Sequential combined with marshalling. 
    /// Must be a power of 2.
    /// </summary>
    internal const int NameAlignment = 4;

    internal const int ReservedBytes = 80;

    public int version;

    public int type;

    public int id;

    /// <summary>
    /// Holds 32 bytes of single-byte characters. The array must hold at least SizeOfName elements
    /// when marshalled.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = SizeOfName, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    /// <summary>
    /// The five 8-byte fields here locate the section, its header and its data in the file.
    /// </summary>
    public long offset;

    public long size;

    public long headerOffset;

    public long headerSize;

    public long dataOffset;

    /// <summary>
    /// Pads the entry to its fixed 164 bytes.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
