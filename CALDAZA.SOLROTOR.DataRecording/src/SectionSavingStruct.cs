/*
 * Fixed-layout saving options: nine four-byte integer fields from version to saveBlockDataToDisk,
 * then percentile, an FRF mode and two envelope limits, ending in 2012 reserved bytes. The nine
 * integers fill offsets 0 to 36, so percentile starts at 36.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionSavingStruct
  {
    internal const int NameBytes = 32;

    internal const int ReservedBytes = 2012;

    public int version;

    public int saveToDisk;

    public int everyAverages;

    public int delayTime;

    public int createTimeHistory;

    public int saveTimeHistoryToDisk;

    public int saveTimeHistoryToWorkspace;

    public int saveBlockDataToWorkspace;

    public int saveBlockDataToDisk;

    public float percentile;

    public FrfMode frf;

    public float envLow;

    public float envHigh;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    private byte[] reserved;
  }
}
