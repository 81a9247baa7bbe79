/*
 * Labels for four input coupling settings, each pairing AC or DC with Flt or Gnd.
 */
namespace ELSAVIO.Common
{
  public static class CouplingConst
  {
    public const string CouplingAcFlt = "AC Flt";
    public const string CouplingDcFlt = "DC Flt";
    public const string CouplingAcGnd = "AC Gnd";
    public const string CouplingDcGnd = "DC Gnd";
  }
}
