/*
 * A version plus two 64-bit values, all private, using default sequential layout.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
  internal struct SectionParameterV3
  {
    private int version;

    private ulong name;

    private ulong value;
  }
}
