/*
 * Builds a SOT reader for one recorder file, plus the map that tells the file walk how to read
 * each section type. The constructor only stores paths and sizes and creates the Sections
 * dictionary; no file is opened until ReadConfiguration calls GetBinaryReader. ReadConfiguration
 * then calls Init before TableOfContent.Get(0). This order matters because NextOperation looks
 * each section type up in SectionUsesStruct and returns a NoOperation for any type missing from
 * it. In that map, types such as SETUPS_SECTION, INPUTS_SECTION and SectionSaving get a
 * TableOfContent handler, and single sections such as SETUP_SECTION or PROCESSING_SECTION get
 * their own reader class. Since the map is a collection initializer, it calls Add for each entry,
 * so listing a section type twice makes Init throw ArgumentException.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
  #region libraries
  using CALDAZA.SOLROTOR.Data.Recording.Enums;
  using System;
  using System.Collections.Generic;
  using System.IO;

  #endregion

  /// <summary>
  /// 
  /// </summary>
  public partial class SOT
  {
    #region constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SOT"/> class.
    /// </summary>
    /// <param name="recorderFullPathName">Name of the recorder full path.</param>
    public SOT(string recorderFullPathName)
    {
      // The path is kept as given and is used in three places: GetFileStream opens it with
      // FileMode.Open and FileAccess.ReadWrite on first use, the begin and end log lines show its
      // file name, and GetRecorders writes both the name and the full path.
      this.RecorderFullPathName = recorderFullPathName;

      // Path.ChangeExtension replaces only the last extension, so "run1.rec" becomes "run1.sov",
      // and a path without an extension gets ".sov" appended. In the shown code this file is never
      // opened; only its size is used, which GetRecorders writes to the _OverviewFileSize column.
      this.OverviewFullPathName = Path.ChangeExtension(recorderFullPathName, "sov");

      // A missing recorder file does not fail here: the size becomes 0, and the failure comes
      // later, when GetFileStream opens the path with FileMode.Open. ReadConfiguration logs this
      // size against BytesRead. For example, with 10000 bytes on disk and 9800 bytes counted
      // through DoLog, it reports 200 bytes missing.
      this.RecorderFileSize = File.Exists(this.RecorderFullPathName) ? new FileInfo(this.RecorderFullPathName).Length : 0;
      // This size is measured once, at construction. A missing overview file gives 0 and is not
      // treated as an error.
      this.OverviewFileSize = File.Exists(this.OverviewFullPathName) ? new FileInfo(this.OverviewFullPathName).Length : 0;

      // Sections must exist before ReadConfiguration runs, because the file walk fills it through
      // AddSection. It is keyed by stream position, so a second section at the same position
      // replaces the first instead of throwing. PrepareFor later sorts it by position and groups
      // it by section type into LookupSections, and GetSection scans its values and expects
      // exactly one match.
      this.Sections = new Dictionary<Int64, Tuple<SectionName, string, ISectionBasics, Int64>>();
    }

    /// <summary>
    /// Inits this instance.
    /// </summary>
    private void Init()
    {
      // walkthrough defines structure as TOC, so top level which sections to expect
      this.SectionUsesStruct = new Dictionary<SectionName, IGetTableOfContentOrSection>()
      {
        // toc return types
        { SectionName.MEASUREMENTS_SECTION, new TableOfContent(this) },
        { SectionName.RECORDER_SECTION, new TableOfContent(this) },
        { SectionName.SETUPS_SECTION, new TableOfContent(this) },
        {
          SectionName.SETUP_SECTION, new SectionSetup(this)
        },
        { SectionName.INPUTS_SECTION, new TableOfContent(this) },
        {
          SectionName.INPUT_SECTION, new SectionInputChannel(this)
        },
        { SectionName.PARAMETERS_SECTION, new TableOfContent(this) },
        { SectionName.OUTPUTS_SECTION, new TableOfContent(this) },
        {
          SectionName.ACQUISITION_SECTION, new SectionAcquisition(this)
        },
        { SectionName.RPMS_SECTION, new TableOfContent(this) },
        {
          SectionName.PROCESSING_SECTION, new SectionProcessing(this)
        },
        {
          SectionName.SAVING_SECTION, new SectionSaving(this)
        },
        {
          SectionName.RECORDER_HEADER_SECTION, new SectionRecorderInfo(this)
        },
        { SectionName.STRAINS_SECTION, new TableOfContent(this) },
        { SectionName.TEMPS_SECTION, new TableOfContent(this) },
        { SectionName.SectionInfoRecorder, new TableOfContent(this) },
        { SectionName.SectionSetupData, new TableOfContent(this) },
        {
          SectionName.SectionInputChannel, new SectionNoSubsequentOperation(this)
        },
        {
          SectionName.SectionAcquisition, new SectionNoSubsequentOperation(this)
        },
        {
          SectionName.SectionProcessing, new SectionNoSubsequentOperation(this)
        },
        { SectionName.SectionSaving, new TableOfContent(this) },


      };

      Dictionary<SectionName, IGetTableOfContentOrSection> listOfPossibleTOCEntries =
        new Dictionary<SectionName, IGetTableOfContentOrSection>();

      {
        listOfPossibleTOCEntries.Add(SectionName.NEXT_TOC_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.FREE_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.COMPRESS_DATA_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.MEASUREMENTS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.SUBMEASUREMENTS_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.MEASUREMENT_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.SUBMEASUREMENT_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.MEAS_HEADER_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.MEAS_DATA_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.MEAS_X_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.MEAS_Y_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.STATIC_INFO_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.RECORDER_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.SETUPS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(
          SectionName.SETUP_SECTION, new SectionSetup(this)
        );
        listOfPossibleTOCEntries.Add(SectionName.INPUTS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(
          SectionName.INPUT_SECTION, new SectionInputChannel(this)
        );
        listOfPossibleTOCEntries.Add(SectionName.PARAMETERS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.PARAMETER_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.OUTPUTS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.OUTPUT_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(
          SectionName.ACQUISITION_SECTION, new SectionAcquisition(this)
        );
        listOfPossibleTOCEntries.Add(SectionName.RPMS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.RPM_SECTION, new SectionTachoChannel(this));
        listOfPossibleTOCEntries.Add(SectionName.THROUGHPUT_SECTION, new SectionThroughput(this));
        listOfPossibleTOCEntries.Add(
          SectionName.PROCESSING_SECTION, new SectionProcessing(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.POSTPROCESSING_SECTION, new SectionPostProcessing(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.OCTAVE_SECTION, new SectionOctave(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.RESAMPLING_SECTION, new SectionResampling(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.SAVING_SECTION, new SectionSaving(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.RECORDER_HEADER_SECTION, new SectionRecorderInfo(this)
        );
        listOfPossibleTOCEntries.Add(SectionName.RECORDER_INPUT_SECTION, new SectionDataRecorderInput(this));
        listOfPossibleTOCEntries.Add(SectionName.RECORDER_TACHO_SECTION, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.MAIN_SOT_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.TESTDEF_SECTION, new SectionTestDef(this));
        listOfPossibleTOCEntries.Add(SectionName.TESTDEF_HEADER_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.TESTDEF_DATA_SECTION, new SectionNotImplemented(this));
        listOfPossibleTOCEntries.Add(SectionName.SRS_SECTION, new SectionSRS(this));
        listOfPossibleTOCEntries.Add(SectionName.STEPPEDSINE_SECTION, new SectionSteppedSine(this));
        listOfPossibleTOCEntries.Add(SectionName.SHOCKCAPTURE_SECTION, new SectionShockCapture(this));
        listOfPossibleTOCEntries.Add(SectionName.STRAINS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.STRAIN_SECTION, new SectionStrainChannel(this));
        listOfPossibleTOCEntries.Add(SectionName.IMPACT_SECTION, new SectionImpact(this));
        listOfPossibleTOCEntries.Add(SectionName.SOUND_SECTION, new SectionSound(this));
        listOfPossibleTOCEntries.Add(SectionName.TEMPS_SECTION, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.TEMP_SECTION, new SectionTempChannel(this));
        listOfPossibleTOCEntries.Add(SectionName.TIMEFILTER_SECTION, new SectionTimeFilter(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionInfoRecorder, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionSetupData, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(
          SectionName.SectionInputChannel, new SectionNoSubsequentOperation(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.SectionAcquisition, new SectionNoSubsequentOperation(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.SectionThroughput, new SectionNoSubsequentOperation(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.SectionProcessing, new SectionNoSubsequentOperation(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.SectionPostProcessing, new SectionNoSubsequentOperation(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.SectionOctave, new SectionNoSubsequentOperation(this)
        );
        listOfPossibleTOCEntries.Add(
          SectionName.SectionResampling, new SectionNoSubsequentOperation(this)
        );
        listOfPossibleTOCEntries.Add(SectionName.SectionSaving, new TableOfContent(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionSRS, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionSteppedSine, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionShockCapture, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionStrainChannel, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionImpact, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionSound, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionTempChannel, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionTimeFilter, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionTachoChannel, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionTachoChannelRPMChannel, new SectionNoSubsequentOperation(this));
        listOfPossibleTOCEntries.Add(SectionName.SectionTachoChannelColaChannel, new SectionNoSubsequentOperation(this));
      }
    }
    #endregion
  }
}
