namespace ELSAVIO.Common
{
  /// <summary>
  /// Name prefixes of setup data by mode.
  /// </summary>
  public static class SetupPrefix
  {
    /// <summary>
    /// "ProcessedData"
    /// </summary>
    public const string Processing = "ProcessedData";
    /// <summary>
    /// "MeasureData"
    /// </summary>
    public const string Acquisition = "MeasureData";
    /// <summary>
    /// "ImpactData"
    /// </summary>
    public const string Impact = "ImpactData";
  }
}
