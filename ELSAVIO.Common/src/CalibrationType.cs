namespace ELSAVIO.Common
{
  /// <summary>
  /// Names of sensitivity formulas, stored as text.
  /// </summary>
  public static class CalibrationType
  {
    /// <summary>
    ///   Definition of the sensitivity formula using EngUnits per Volts
    ///   EU/V
    /// </summary>
    public const string CalibrationTypeEuPerV = "EU/V";

    /// <summary>
    ///   Definition of the sensitivity formula using Millivolts per EngUnit
    ///   mV/EU
    /// </summary>
    public const string CalibrationTypeMvPerEu = "mV/EU";
  }
}
