/*
 * Display names for setup items, grouped in one region. They run from general settings through
 * channel types, acquisition and processing stages and application-specific setups, to save,
 * automation, GPS, CAN-Bus and sequencing items. Several texts match SetupType values, though not
 * all exactly.
 */
namespace ELSAVIO.Common
{
  public static class ToolbarSetup
  {
    #region Setup Item name

    public const string StandardItem = "Standard";
    public const string AdvancedItem = "Advanced";
    /// <summary>
    /// The caption is "Config" although the member name mentions Analyser.
    /// </summary>
    public const string ConfigAnalyserItem = "Config";
    public const string MetadataItem = "Metadata";
    public const string TransducersItem = "Transducers";
    public const string InputsItem = "Inputs";
    public const string TachosItem = "Tachos";
    public const string StrainsItem = "Strains";
    public const string TempsItem = "Temperatures";
    public const string SourcesItem = "Sources";
    public const string AcquisitionItem = "Acquisition";           
    public const string FilteringItem = "Filtering";           
    public const string ResamplingItem = "Resampling";
    public const string ProcessingItem = "Processing";
    public const string AcousticItem = "Acoustic";
    /// <summary>
    /// RotateItem, SinRedItem, ShockCaptureItem, SteppedSineItem and ImpactItem hold the same text
    /// as the matching SetupType constants.
    /// </summary>
    public const string RotateItem = "Rotate";
    public const string SinRedItem = "Sine Reduction";
    /// <summary>
    /// "Shock Response" differs in case from SetupType.ShockResponse, "Shock response", so a
    /// case-sensitive comparison between them fails.
    /// </summary>
    public const string SRSItem = "Shock Response";
    public const string ShockCaptureItem = "Shock Capture";
    public const string SteppedSineItem = "Stepped Sine";
    public const string NormalModeTuningItem = "Normal Mode Tuning";
    public const string ImpactItem = "Impact";
    /// <summary>
    /// The caption for this responses selector item is "Points".
    /// </summary>
    public const string ResponsesSelectorItem = "Points";
    public const string ThroughputItem = "Throughput";
    /// <summary>
    /// "Post-Processing" differs from SetupType.PostProcessing, which is "Post Process".
    /// </summary>
    public const string PostProcessingItem = "Post-Processing";


    public const string SaveItem = "Save";
    public const string PostAutomationItem = "PostAutomation";
    public const string GPSItem = "GPS";
    public const string CANBusItem = "CAN-Bus";
    /// <summary>
    /// MeasureItem matches SetupType.StdMeasure, and SoundPowerItem matches
    /// SetupType.SoundPowerType.
    /// </summary>
    public const string MeasureItem = "Measure";
    public const string SoundPowerItem = "Sound Power";
    public const string SequencingItem = "Sequencing";

    #endregion
  }
}
