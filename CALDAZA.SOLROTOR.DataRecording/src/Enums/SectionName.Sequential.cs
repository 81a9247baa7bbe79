/*
 * Gives each kind of section a fixed integer identifier. Every member has an explicit value, so
 * reordering or inserting members leaves existing values unchanged, while editing a value changes
 * which integer means which name. Two negative members sit below the zero-based range, and the
 * values run without gaps from -2 to 66.
 */
namespace CALDAZA.SOLROTOR.Data.Recording.Enums
{
  internal enum SectionName
  {
    /// <summary>
    /// At -2 this is not the default value: a zero-initialised SectionName field reads as
    /// FREE_SECTION, not None.
    /// </summary>
    None = -2,
    NEXT_TOC_SECTION = -1,

    FREE_SECTION = 0,
    COMPRESS_DATA_SECTION = 1,
    MEASUREMENTS_SECTION = 2,
    SUBMEASUREMENTS_SECTION = 3,
    MEASUREMENT_SECTION = 4,
    SUBMEASUREMENT_SECTION = 5,
    MEAS_HEADER_SECTION = 6,
    MEAS_DATA_SECTION = 7,
    MEAS_X_SECTION = 8,
    MEAS_Y_SECTION = 9,
    STATIC_INFO_SECTION = 10,
    RECORDER_SECTION = 11,
    SETUPS_SECTION = 12,
    SETUP_SECTION = 13,
    INPUTS_SECTION = 14,
    INPUT_SECTION = 15,
    PARAMETERS_SECTION = 16,
    PARAMETER_SECTION = 17,
    OUTPUTS_SECTION = 18,
    OUTPUT_SECTION = 19,
    ACQUISITION_SECTION = 20,
    RPMS_SECTION = 21,
    RPM_SECTION = 22,
    THROUGHPUT_SECTION = 23,
    PROCESSING_SECTION = 24,
    POSTPROCESSING_SECTION = 25,
    OCTAVE_SECTION = 26,
    RESAMPLING_SECTION = 27,
    SAVING_SECTION = 28,
    RECORDER_HEADER_SECTION = 29,
    RECORDER_INPUT_SECTION = 30,
    RECORDER_TACHO_SECTION = 31,
    MAIN_SOT_SECTION = 32,
    TESTDEF_SECTION = 33,
    TESTDEF_HEADER_SECTION = 34,
    TESTDEF_DATA_SECTION = 35,
    SRS_SECTION = 36,
    STEPPEDSINE_SECTION = 37,
    SHOCKCAPTURE_SECTION = 38,
    STRAINS_SECTION = 39,
    STRAIN_SECTION = 40,
    IMPACT_SECTION = 41,
    SOUND_SECTION = 42,
    TEMPS_SECTION = 43,
    TEMP_SECTION = 44,
    TIMEFILTER_SECTION = 45,
    /// <summary>
    /// A second, PascalCase run from 46 to 66 repeats many section kinds under new numbers; for
    /// example, the strain kind is 40 as STRAIN_SECTION and 62 as SectionStrainChannel.
    /// </summary>
    SectionInfoRecorder = 46,
    SectionSetupData = 47,
    SectionInputChannel = 48,
    SectionAcquisition = 49,
    SectionTachoChannel = 50,
    SectionTachoChannelRPMChannel = 51,
    SectionTachoChannelColaChannel = 52,
    SectionThroughput = 53,
    SectionProcessing = 54,
    SectionPostProcessing = 55,
    SectionOctave = 56,
    SectionResampling = 57,
    SectionSaving = 58,
    SectionSRS = 59,
    SectionSteppedSine = 60,
    SectionShockCapture = 61,
    SectionStrainChannel = 62,       /*< Strain section   */
    SectionImpact = 63,   /*< Impact section   */
    SectionSound = 64,                /*< Sound section    */
    SectionTempChannel = 65,      /*< Temperature section */
    SectionTimeFilter = 66,      /*< Time Filter section */
  } ;
}
