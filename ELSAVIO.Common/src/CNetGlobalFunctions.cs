/*
 * Display names for measurement functions, including time records, auto and cross powers, PSDs,
 * FRFs, shock response spectra, octaves, loudness and sound intensity results. Many have a
 * counterpart that adds the "Avg " prefix.
 */
namespace ELSAVIO.Common
{
  public static class CNetGlobalFunctions
  {
    /// <summary>
    /// Stripping "Avg " from strAvgTimes gives "Time Record", which differs in case from strTime,
    /// "Time record".
    /// </summary>
    public const string strRawTime = "Raw Time Record";
    public const string strWindowTime = "Windowed Time Record";
    public const string strFilteredTime = "Filtered Time Record";
    public const string strAvgTimes = "Avg Time Record";
    public const string strAutoPower = "Autopower";
    public const string strAvgAutoPower = "Avg Autopower";
    public const string strPsd = "PSD";
    public const string strAvgPsd = "Avg PSD";
    public const string strCrossPower = "Crosspower";
    public const string strAvgCrossPower = "Avg Crosspower";
    public const string strAvgODSFRF = "Avg ODS-FRF";
    public const string strAvgCrossHalfPower = "Avg CrossHalfPSD";
    public const string strAvgSpectrum = "Avg Spectrum";
    public const string strAvgSynchronousSpectrum = "Avg Synchronous Spectrum";
    public const string strAvgSRS = "Avg SRS";
    /// <summary>
    /// The three composite SRS names differ from their Avg counterparts only by the "Avg " prefix.
    /// </summary>
    public const string gstrSRSCompositePositive = "SRS Comp.Pos.";
    public const string gstrSRSCompositeNegative = "SRS Comp.Neg.";
    public const string gstrSRSCompositeAbsolute = "SRS Comp.Abs.(Maximax)";
    public const string gstrAvgSRSCompositePositive = "Avg SRS Comp.Pos.";
    public const string gstrAvgSRSCompositeNegative = "Avg SRS Comp.Neg.";
    public const string gstrAvgSRSCompositeAbsolute = "Avg SRS Comp.Abs.(Maximax)";
    /// <summary>
    /// This text is "Avg Cross PSD" while strCrossPsd is "Cross-PSD", so the two can't be matched
    /// by adding or removing the prefix.
    /// </summary>
    public const string strAvgCrossPSD = "Avg Cross PSD";
    public const string strAvgFrfH = "Avg FRF-H";
    public const string strPrincipalForces = "Principal Input Spectra";
    public const string strExcitationCoherence = "Excitation Coherence";
    public const string strOctave = "Octave";
    public const string strAvgOctave = "Avg Octave";
    public const string strTimeAndWindow = "Time + Window";
    public const string strFrfCoherence = "FRF + Coherence";
    public const string strCrossPsd = "Cross-PSD";
    /// <summary>
    /// This value has no space, unlike most names here.
    /// </summary>
    public const string gstrComplexSpectrum = "ComplexSpectrum";
    public const string gstrHilbertFrequency = "Hilbert Frequency";
    public const string gstrHilbertAmplitude = "Hilbert Amplitude";
    /// <summary>
    /// gstrSoundIntensity and strSoundIntensity hold identical text, so either name matches the
    /// same string.
    /// </summary>
    public const string gstrSoundIntensity = "Sound Pressure/Sound Intensity";
    public const string strSpecificLoudness = "Specific Loudness";
    public const string strTransientLoudness = "Transient Loudness";
    public const string strSpecificLoudnessTH = "Specific Loudness Time History";
    public const string strTransientLoudnessTH = "Transient Loudness Time History";
    public const string strPercentileTH = "Percentile Time History";
    public const string strSharpnessTH = "Sharpness Time History";
    public const string strIntelligibility = "Articulation Index";
    public const string strExtendedAI = "Extended AI";
    public const string strSoundIntensity = "Sound Pressure/Sound Intensity";
    public const string strSoundPower = "Sound Power";
    public const string strSoundTransmissionLoss = "Sound Transmission Loss";
    public const string strSoundDpl0 = "Pressure-residual intensity index";
    /// <summary>
    /// The text "None" marks the absence of a measurement function.
    /// </summary>
    public const string strNoneMeasFunction = "None";
    public const string strOffline = "Offline";
    public const string strOverall = "Overall";
    public const string strTime = "Time record";
  }
}
