namespace CALDAZA.SOLROTOR.Data.Recording.Enums
{
  /// <summary>
  /// Specifies the Sections of a SOT like a TableOfContent, TachoChannel and more.
  /// </summary>
  public enum SectionName
  {
    /// <summary>
    /// A Section of the Type NextTOC.
    /// </summary>
    NEXT_TOC_SECTION = 1,

    /// <summary>
    /// A Section of the Type Free.
    /// </summary>
    FREE_SECTION = 2,

    /// <summary>
    /// A Section of the Type CompressedDataSection.
    /// </summary>
    COMPRESS_DATA_SECTION = 4,

    /// <summary>
    /// A Section of the Type MeasurementSection.
    /// </summary>
    MEASUREMENTS_SECTION = 5,

    /// <summary>
    /// A Section of the Type SubmeasurementSection.
    /// </summary>
    SUBMEASUREMENTS_SECTION = 6,

    /// <summary>
    /// A Section of the Type MeasurementSection.
    /// </summary>
    MEASUREMENT_SECTION = 7,

    /// <summary>
    /// A Section of the Type SubmeasurementSection.
    /// </summary>
    SUBMEASUREMENT_SECTION = 8,

    /// <summary>
    /// A Section of the Type MeasurementHeaderSection.
    /// </summary>
    MEAS_HEADER_SECTION = 9,

    /// <summary>
    /// A Section of the Type MeasurementDataSection.
    /// </summary>
    MEAS_DATA_SECTION = 10,

    /// <summary>
    /// A Section of the Type X-Axis of a MeasurementSection.
    /// </summary>
    MEAS_X_SECTION = 11,

    /// <summary>
    /// A Section of the Type Y-Axis of a MeasurementSection.
    /// </summary>
    MEAS_Y_SECTION = 12,

    /// <summary>
    /// A Section of the Type StaticInfoSection.
    /// </summary>
    STATIC_INFO_SECTION = 13,

    /// <summary>
    /// A Section of the Type RecorderSection.
    /// </summary>
    RECORDER_SECTION = 14,

    /// <summary>
    /// A List of ChannelSetups.
    /// </summary>
    SETUPS_SECTION = 15,

    /// <summary>
    /// A ChannelSetup.
    /// </summary>
    SETUP_SECTION = 16,

    /// <summary>
    /// A List of ChannelInputs.
    /// </summary>
    INPUTS_SECTION = 17,

    /// <summary>
    /// A ChannelInput.
    /// </summary>
    INPUT_SECTION = 18,

    /// <summary>
    /// A List of ChannelParameters.
    /// </summary>
    PARAMETERS_SECTION = 19,

    /// <summary>
    /// A ChannelParameter.
    /// </summary>
    PARAMETER_SECTION = 20,

    /// <summary>
    /// A List of ChannelOutputs.
    /// </summary>
    OUTPUTS_SECTION = 21,

    /// <summary>
    /// A SectionOutputChannel.
    /// </summary>
    OUTPUT_SECTION = 22,

    /// <summary>
    /// A SectionAcquisition.
    /// </summary>
    ACQUISITION_SECTION = 23,

    /// <summary>
    /// A List of TachoChannels.
    /// </summary>
    RPMS_SECTION = 24,

    /// <summary>
    /// A SectionRpmChannel.
    /// </summary>
    RPM_SECTION = 25,

    /// <summary>
    /// A SectionThroughput.
    /// </summary>
    THROUGHPUT_SECTION = 26,

    /// <summary>
    /// A SectionProcessing.
    /// </summary>
    PROCESSING_SECTION = 27,

    /// <summary>
    /// A SectionPostProcessing.
    /// </summary>
    POSTPROCESSING_SECTION = 28,

    /// <summary>
    /// A SectionOctavePostProcessing.
    /// </summary>
    OCTAVE_SECTION = 29,

    /// <summary>
    /// A SectionResampling.
    /// </summary>
    RESAMPLING_SECTION = 30,

    /// <summary>
    /// A SectionSaving.
    /// </summary>
    SAVING_SECTION = 31,

    /// <summary>
    /// A SectionRecorderInfo.
    /// </summary>
    RECORDER_HEADER_SECTION = 43,

    /// <summary>
    /// A SectionStrains.
    /// </summary>
    STRAINS_SECTION = 47,

    /// <summary>
    /// A SectionTemps.
    /// </summary>
    TEMPS_SECTION = 48,

    /// <summary>
    /// A SectionStrainChannel.
    /// </summary>
    STRAIN_SECTION = 58,

    /// <summary>
    /// A SectionTempChannel.
    /// </summary>
    TEMP_SECTION = 59,

    /// <summary>
    /// The section info recorder
    /// </summary>
    SectionInfoRecorder = 9998,

    /// <summary>
    /// The section setup data
    /// </summary>
    SectionSetupData = 9999,

    /// <summary>
    /// The section input channel
    /// </summary>
    SectionInputChannel = 10000,

    /// <summary>
    /// The section acquisition
    /// </summary>
    SectionAcquisition = 10001,

    /// <summary>
    /// The section throughput
    /// </summary>
    SectionThroughput = 10002,

    /// <summary>
    /// The section processing
    /// </summary>
    SectionProcessing = 10003,

    /// <summary>
    /// The section post processing
    /// </summary>
    SectionPostProcessing = 10004,

    /// <summary>
    /// The section octave
    /// </summary>
    SectionOctave = 10005,

    /// <summary>
    /// The section resampling
    /// </summary>
    SectionResampling = 10006,

    /// <summary>
    /// The section saving
    /// </summary>
    SectionSaving = 10007,

    /// <summary>
    /// The section SRS
    /// </summary>
    SectionSRS = 10008,

    /// <summary>
    /// The section stepped sine
    /// </summary>
    SectionSteppedSine = 10009,

    /// <summary>
    /// The section shock capture
    /// </summary>
    SectionShockCapture = 10010,

    /// <summary>
    /// The section strain channel
    /// </summary>
    SectionStrainChannel = 10011,

    /// <summary>
    /// The section impact
    /// </summary>
    SectionImpact = 10012,

    /// <summary>
    /// The section sound
    /// </summary>
    SectionSound = 10013,

    /// <summary>
    /// The section temp channel
    /// </summary>
    SectionTempChannel = 10014,

    /// <summary>
    /// The section time filter
    /// </summary>
    SectionTimeFilter = 10015,

    /// <summary>
    /// The section tacho channel
    /// </summary>
    SectionTachoChannel = 10016,

    /// <summary>
    /// The section tacho channel rpm channel
    /// </summary>
    SectionTachoChannelRPMChannel = 10017,

    /// <summary>
    /// The section tacho channel cola channel
    /// </summary>
    SectionTachoChannelColaChannel = 10018,

    /// <summary>
    /// A Section of the Type RecorderInputSection.
    /// </summary>
    RECORDER_INPUT_SECTION = 10025,

    /// <summary>
    /// A Section of the Type Timefilter.
    /// </summary>
    TIMEFILTER_SECTION = 10026,

    /// <summary>
    /// A Section of the Type RecorderTachoSection.
    /// </summary>
    RECORDER_TACHO_SECTION = 10027,

    /// <summary>
    /// A Section of the Type MainSotSection.
    /// </summary>
    MAIN_SOT_SECTION = 50,

    /// <summary>
    /// A Section of the Type TestDefSection.
    /// </summary>
    TESTDEF_SECTION = 51,

    /// <summary>
    /// A Section of the Type TestDefHeaderSection.
    /// </summary>
    TESTDEF_HEADER_SECTION = 52,

    /// <summary>
    /// A Section of the Type TestDefDataSection.
    /// </summary>
    TESTDEF_DATA_SECTION = 53,

    /// <summary>
    /// A Section of the Type SrsSection.
    /// </summary>
    SRS_SECTION = 55,

    /// <summary>
    /// A Section of the Type Stepped Sine Section.
    /// </summary>
    STEPPEDSINE_SECTION = 56,

    /// <summary>
    /// A Section of the Type ShockCaptureSection.
    /// </summary>
    SHOCKCAPTURE_SECTION = 57,

    /// <summary>
    /// A Section of the Type ImpactProcessingSection.
    /// </summary>
    IMPACT_SECTION = 60,

    /// <summary>
    /// A Section of the Type SoundProcessingSection.
    /// </summary>
    SOUND_SECTION = 61,
  }
}
