/*
 * ProgID-style identifiers for the program's panes, commands, tools, wizards and analysis
 * applications. Each is a lowercase name ending in .application. Many share the mp_soa_ prefix
 * followed by a segment such as ui, cmd, tool or wiz; others use shorter mp or mpnet forms. As
 * const values they are compiled into every assembly that references them.
 */
namespace ELSAVIO.Common
{
  public static class ComponentsIDs
  {
    public const string TransducerTableProgId = "mp_soa_ui_transducertable.application";
    public const string HelpProgId = "mp_soa_ui_help.application";
    public const string WhatsNewProgId = "mp_soa_ui_whatsnew.application";
    public const string ErrorReportProgId = "mp_soa_error_report.application";
    public const string TeamviewerProgId = "mp_soa_ui_teamviewer.application";
    public const string AboutProgId = "mp_soa_ui_about.application";
    public const string RevisionHistoryProgId = "mp_soa_ui_revisionhistory.application";
    public const string LicenceInfoProgId = "mp_soa_ui_licenseinfo.application";
    public const string SplashProgId = "mp_soa_ui_splashscreen.application";
    public const string AcqActionsProgId = "mp_soa_cmd_acquisition.application";
    public const string RpmExtractorProgId = "mp_soa_ui_rpmextractor.application";
    /// <summary>
    /// AcqLayoutManagerProgId and LayoutProgId hold the same value, so both names point to one
    /// component, and a lookup by value cannot tell which name was meant.
    /// </summary>
    public const string AcqLayoutManagerProgId = "mp_soa_cmd_layout.application";
    public const string ActiveMDIListProgId = "mp_soa_cmd_mdilist.application";
    public const string SaveProjectProgId = "mp_soa_cmd_projectsave.application";
    public const string SaveAsProjectProgId = "mp_soa_cmd_projectsaveas.application";
    public const string BrowserProgId = "mp_soa_ui_browser.application";
    public const string UnitsProgId = "mp_soa_ui_units.application";
    public const string GeometryEditorProgId = "mp_soa_editor_geometry.application";
    /// <summary>
    /// PagesAreaProgId and Viewer2DProgId use the mpnet prefix rather than mp_soa_.
    /// </summary>
    public const string PagesAreaProgId = "mpnetpagesarealayout.application";
    public const string OpenProjectProgId = "mp_soa_cmd_openproject.application";
    public const string LayoutProgId = "mp_soa_cmd_layout.application";
    public const string CmdUserScriptProgId = "mp_soa_cmd_userscripts.application";
    public const string CmdUserAddInsProgId = "mp_soa_cmd_useraddins.application";
    public const string CmdCheckUserScriptProgId = "mp_soa_cmd_checkuserscripts.application";
    public const string CmdQuickUserScriptProgId = "mp_soa_cmd_quickuserscripts.application";
    public const string CmdUserMruListProgId = "mp_soa_cmd_mrulist.application";
    /// <summary>
    /// CmdUserTaskSetup, CalibrationTool and ShuntCalibrationTool have no ProgId suffix in their
    /// names but hold values of the same form.
    /// </summary>
    public const string CmdUserTaskSetup = "mp_soa_cmd_task_setup_layout.application";
    public const string CalibrationTool = "mp_soa_calibration_tool.application";
    public const string ShuntCalibrationTool = "mp_soa_shuntcalibration_tool.application";
    public const string Viewer2DProgId = "mpnetchart.application";
    public const string MultiChartsProgId = "mp_soa_ui_multicharts.application";
    public const string NyquistChartProgId = "mp_soa_ui_nyquist.application";
    public const string ChartProgId = "mp_soa_ui_chart.application";
    public const string GPSViewerProgId = "mp_soa_ui_gpsviewer.application";
    public const string AnimationProgId = "mp_soa_ui_animation.application";
    public const string WaterfallProgId = "mp_soa_ui_waterfall.application";
    /// <summary>
    /// ScalarChartProgId's value starts with mpa rather than mp_soa_.
    /// </summary>
    public const string ScalarChartProgId = "mpascalar.application";
    public const string ShakerQualificationProgId = "mp_soa_shakerqualification.application";
    public const string QuickReportProgId = "mp_soa_quickreport.application";
    /// <summary>
    /// Several member names end in Id rather than ProgId, yet their values follow the same
    /// .application pattern.
    /// </summary>
    public const string ProjectActionsId = "mp_soa_cmd_project.application";
    public const string CalculatorProgId = "mp_soa_tool_calc.application";
    public const string AudioReplayProgId = "mp_soa_tool_audio.application";
    public const string UserScriptingProgId = "mp_soa_tool_userprog.application";
    public const string SaveCurrentLayoutId = "mp_soa_layout_savecurrentlayout.application";
    /// <summary>
    /// The gstrAnalyzer members from cascade through close-all windows are window-arrangement
    /// commands under mp_soa_cmd_.
    /// </summary>
    public const string gstrAnalyzerCascadeProgId = "mp_soa_cmd_cascade.application";
    public const string gstrAnalyzerAutoColumns = "mp_soa_cmd_autocolumns.application";
    public const string gstrAnalyzerAutoRows = "mp_soa_cmd_autorows.application";
    public const string gstrAnalyzerTileHoriz = "mp_soa_cmd_tilehoriz.application";
    public const string gstrAnalyzerTileVert = "mp_soa_cmd_tilevert.application";
    public const string gstrAnalyzerCloseAllWindows = "mp_soa_cmd_closeallwindows.application";
    /// <summary>
    /// Both the member name and the value spell analyser with an s, unlike the gstrAnalyzer members
    /// around it.
    /// </summary>
    public const string gstrAnalyserProgId = "mpnetanalyser.application";
    /// <summary>
    /// The two sound power entries differ only by their ISO suffix, iso9614 versus iso374x.
    /// </summary>
    public const string SoundPowerISO9614ProgId = "mp_soundpower_iso9614.application";
    public const string SoundPowerISO374xProgId = "mp_soundpower_iso374x.application";
    public const string TriggerLevelToolProgId = "mp_triggerleveltool.application";
    public const string WindowToolProgId = "mp_windowtool.application";
    public const string BalancingToolProgId = "mp_balancingtool.application";
    public const string SharedMemoryServerProgId = "mp_soa_cmd_sharedmemoryserver.application";
    public const string ImpedanceTubeProgId = "mp_impedancetube.application";
    /// <summary>
    /// These three arrange commands follow the same mp_soa_cmd_ pattern as the cascade and tile
    /// commands above.
    /// </summary>
    public const string gstrAnalyzerArrangeInTabs = "mp_soa_cmd_arrangeintabs.application";
    public const string gstrAnalyzerArrangeInColumns = "mp_soa_cmd_arrangeincolumns.application";
    public const string gstrAnalyzerArrangeInRows = "mp_soa_cmd_arrangeinrows.application";
    public const string ODSProgId = "mpods.application";
    public const string SDOFProgId = "mpsdofanalysis.application";
    public const string MDOFProgId = "mpmdofanalysis.application";
    public const string MimoSineProgId = "mp_soa_wiz_mimosinefrf.application";
    public const string MassPropsProgId = "mp_soa_wiz_massprops.application";
    /// <summary>
    /// CalculatorToolId and CalculatorProgId hold different values, mpcalculatortool versus
    /// mp_soa_tool_calc, so they name two separate components.
    /// </summary>
    public const string CalculatorToolId = "mpcalculatortool.application";
    /// <summary>
    /// MeasurementsEditorId and ModePropertiesViewerId share their names with PipeClient and
    /// PipeHost members.
    /// </summary>
    public const string MeasurementsEditorId = "mpmeasurementseditor.application";
    public const string ModePropertiesViewerId = "mpmodepropertiesviewer.application";
    public const string OptionsProgId = "mp_soa_ui_options.application";
    public const string AcquisitionConfigProgId = "mp_soa_ui_newacqconfig.application";
    public const string AutoRangeProgId = "mpautorange.application";
    public const string CircleFitProgId = "mpcirclefit.application";
    public const string RecorderActionsProgId = "mprecorderactions.application";
    public const string ShockReductionAnalysisProgId = "mpshockreduction.application";
    public const string TimeFreqAnalysisProgId = "mptimefreqanalysis.application";
    public const string TachoSplineFitProgId = "mptachosplinefit.application";
    public const string RpmSpectralMapProgId = "mprpmspectralmap.application";
    public const string FrequencyOrderTrackingProgId = "mpfrequencyordertracking.application";
    public const string OrbitPlottingProgId = "mporbitplotting.application";
    public const string ModalModelValidationProgId = "mpmmodalmodelvalidation.application";
  }
}
