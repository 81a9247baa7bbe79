/*
 * Caption strings for the main window's toolbars, docking panes and menus, grouped by region. Some
 * texts repeat across groups: the File toolbar and File menu both read "File", and the View
 * toolbar shares "View" with gstrLayoutView. A lookup by caption alone can therefore match more
 * than one element.
 */
namespace ELSAVIO.Common
{
  public static class NamingToolbarsMenusPanes
  {
    #region Name of ToolBars

    public const string gstrLogoToolbar = "Logo";
    /// <summary>
    /// The member name says Workspace, but the caption is "File".
    /// </summary>
    public const string gstrWorkspaceToolbar = "File";
    public const string gstrAnalyzerToolbar = "Analyzer";
    public const string gstrToolToolbar = "Tool";
    public const string gstrLayoutToolbar = "Layout";
    public const string gstrViewToolbar = "View";
    public const string gstrHelpToolbar = "Help";
    /// <summary>
    /// "DummyToolbar" is a caption in the same form as the real toolbar names.
    /// </summary>
    public const string gstrDummyToolbar = "DummyToolbar";
    /// <summary>
    /// This caption names the setup toolbar whose item names live in ToolbarSetup.
    /// </summary>
    public const string gstrSetupTabbedToolbar = "Setup Tabbed Toolbar";

    #endregion

    #region Name of Panes

    public const string gstrProjectBrowserDockPane = "Project Browser";
    public const string gstrSourceControlDockPane = "Sources Control";
    /// <summary>
    /// This pane caption, "Normal Mode Tuning", equals ToolbarSetup.NormalModeTuningItem.
    /// </summary>
    public const string gstrNmtSourceControlDockPane = "Normal Mode Tuning";

    /// <summary>
    /// The indicator, capture, throughput, RPM, node point, digital IO and GPS entries are further
    /// pane captions alongside the browser and source control panes.
    /// </summary>
    public const string gstrPeakIndicator = "Peak Indicator";
    public const string gstrOverallIndicator = "Overall Indicator";
    public const string gstrShockCapture = "Shock Capture Tool";
    public const string gstrThroughput = "Throughput info";
    public const string gstrRpm = "RPM Info";
    public const string gstrNodePointControl = "Node Point Control";
    public const string gstrDigitalControlDockPane = "Digital IO Control";
    public const string gstrGPSStatusDockPane = "GPS Status";

    #endregion

    #region Name of Menus

    /// <summary>
    /// File
    /// </summary>
    public const string gstrFileMenu = "File";
    /// <summary>
    /// Setup
    /// </summary>
    public const string gstrSetupMenu = "Setup";
    /// <summary>
    /// Analysis
    /// </summary>
    public const string gstrAnalysisMenu = "Analysis";
    /// <summary>
    /// Tools
    /// </summary>
    public const string gstrToolMenu = "Tools";
    /// <summary>
    /// Applications
    /// </summary>
    public const string gstrApplicationsMenu = "Applications";
    /// <summary>
    /// Layout
    /// </summary>
    public const string gstrLayoutMenu = "Layout";
    /// <summary>
    /// Windwos
    /// </summary>
    public const string gstrWindowsMenu = "Windwos";
    /// <summary>
    /// Help
    /// </summary>
    public const string gstrHelpMenu = "Help";
    /// <summary>
    /// "View"
    /// </summary>
    public const string gstrLayoutView = "View";
    /// <summary>
    /// Add-Ins
    /// </summary>
    public const string gstrAddInsMenu = "Add-Ins";

    #endregion
  }
}
