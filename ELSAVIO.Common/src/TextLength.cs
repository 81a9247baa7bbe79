namespace ELSAVIO.Common
{
  /// <summary>
  /// The TextLength
  /// </summary>
  public static class TextLength
  {
    /// <summary>
    /// The MRFTextLength
    /// </summary>
    public static float MRFTextLength = 90.0f;
  }
}
