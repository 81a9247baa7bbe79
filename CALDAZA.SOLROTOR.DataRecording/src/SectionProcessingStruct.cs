/*
 * Fixed-layout record of averaging, windowing, overload, roving, double-hit and result-size
 * settings, ending in 2032 reserved bytes. The first eight fields are four bytes each, which
 * places nbClasses at offset 32; offsets after the enum fields depend on those enums' underlying
 * types.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>
  /// Represent the Processing section encapsulated in a custom struct.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionProcessingStruct
  {
    /// <summary>
    /// Size of the reserved tail; changing it changes the total block size.
    /// </summary>
    internal const int ReservedBytes = 2032;

    public int version;

    public int function;

    public int averageType;

    public int averageNumber;

    public int maxAverageNumber;

    public float averageParameter;

    public float overlapPercent;

    public float offset;

    public int nbClasses;

    public ExtremalClass extremalClass;

    public WindowType responseWindowType;

    public float responseWindowParameter;

    public WindowType excitationWindowType;

    public float excitationWindowParameter;

    public OverloadAction overloadAction;

    public int overloadRetryCount;

    public int displayRefreshCount;

    public RovingMode rovingMode;

    /// <summary>
    /// This flag is stored as a four-byte int; narrowing it would shift every later field and the
    /// reserved block.
    /// </summary>
    public int doubleHitDetectionEnabled;

    public int doubleHitAutoCorrect;

    public float doubleHitToleranceFactor;

    public int correctDC;

    public int computeAverageNumber;

    public int nbOfResults;

    public int measurementSize;

    public int measurementBlocksize;

    public int listMode;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
