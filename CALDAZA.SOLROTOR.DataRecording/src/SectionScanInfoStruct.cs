/*
 * Holds a version, an overload status and a range, with no reserved tail, so adding a field
 * changes its size.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionScanInfoStruct
  {
    public int version;

    public OverloadStatus OverloadStatus;

    public float range;
  }
}
