namespace ELSAVIO.Common
{
  /// <summary>
  /// Various types of SetupType.
  /// </summary>
  public static class SetupType
  {
    /// <summary>
    /// We call this stand-measure mode.
    /// </summary>
    public const string StdMeasure = "Measure";

    /// <summary>
    /// For post processing.
    /// </summary>
    public const string PostProcessing = "Post Process";

    /// <summary>
    /// For running PC impact tool.
    /// </summary>
    public const string Impact = "Impact";

    /// <summary>
    /// For running intensity Wizard.
    /// </summary>
    public const string IntensityWizard = "Intensity Wizard";

    /// <summary>
    /// For running Acoustic Intensity Wizard.
    /// </summary>
    public const string AcousticIntensityWizard = "Acoustic Intensity wizard";

    /// <summary>
    /// For running Rotate analysis.
    /// </summary>
    public const string Rotate = "Rotate";

    /// <summary>
    /// For Sine reduction
    /// </summary>
    public const string SineReduction = "Sine Reduction";

    /// <summary>
    /// For shock response
    /// </summary>
    public const string ShockResponse = "Shock response";

    /// <summary>
    /// For running Stepped Sine.
    /// </summary>
    public const string SteppedSine = "Stepped Sine";

    /// <summary>
    /// For running ShockCapture.
    /// </summary>
    public const string ShockCapture = "Shock Capture";

    /// <summary>
    /// Same text as ToolbarSetup.SoundPowerItem.
    /// </summary>
    public const string SoundPowerType = "Sound Power";
  }
}
