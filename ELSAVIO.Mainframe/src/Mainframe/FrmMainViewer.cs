/*
 * Runs the main window of a measurement viewer. It hosts a tab control with a 2D chart, a 3D
 * waterfall, an animation view and an editor tab that appears only on demand, all sized to the
 * client area of the command bars. Load builds the manager and its mainframe wrapper, starts the
 * viewer, builds menus and toolbars from the menus file and docks the project browser. Menu clicks
 * are filtered in MenuItemClick and passed to Manager.CreateComponent. The manager calls back
 * through the IsInsideComponent and HandleManagerEvent delegates set in InitializeManager. The
 * Show methods load data into the embedded controls and bring their tab to the front.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.IO;
using pelsaVio;
using ELSAVIO.Common;
using zalteNia;
using ELSAVIO.Common.Logging;

using lorbeVio;
using System.Diagnostics;
using sylaZo;
using ELSAVIO.Project;
using ELSAVIO.Common.Enums;
using AxXtremeCommandBars;
using XtremeCommandBars;
using alroTia;
using Operations = alroTia.Operations;
using mpNetDispatch;

namespace ELSAVIO.Mainframe
{
   public class FrmMainViewer : Form
   {
      /// <summary>
      /// WM_SYSCOMMAND with a WParam of SC_KEYMENU is the system command Windows sends when the
      /// menu key is pressed; WndProc checks for this pair.
      /// </summary>
      private const int WM_SYSCOMMAND = 0x0112;
      private const int SC_KEYMENU = 0xF100;

      /// <summary>
      /// Set in frmMain_Load, not in the constructor, so it stays null until the form has loaded.
      /// </summary>
      public static FrmMainViewer Instance;

      #region Variables

      private ImageList MainImageList;
      private AxXtremeCommandBars.AxImageManager MainSetupImageManager;
      private AxXtremeCommandBars.AxCommandBars MainCommandBars;
      private AxXtremeCommandBars.AxImageManager ToolImages;
      private ToolStripMenuItem MoveToStatusToolStripMenuItem;

      private StatusStrip statusStrip1;
      public ProgressBar ProgressBar;
      private TabControl tabControlMain;
      private TabPage tabPage2D;
      private TabPage tabPage3D;
      private TabPage tabPageAnim;
      private AxANIMLib.AxAnim axAnim;
      private AxMEASGRAPHLib.AxMeasGraph axMeasGraph;
      private ImageList TabImageList;
      private TabPage tabPageME;
      private AxLanleMex.AxWaterfallCtrl axWaterfall;

      /// <summary>
      /// Created in frmMain_Load before BuildMenusAndToolbars runs, which returns false while this
      /// is still null.
      /// </summary>
      private Operations mainInterfaces = null;
      private CNetMainLayout _NetMainLayout = null;
      private XtremeCommandBars.TabToolBar _TabToolBar = null;
      private CNetManager manager = null;
      private SplashScreen splashScreen = null;
      public float _RPMPreviousTarget = 0f;
      public bool _InitRpmPreviousTarget = true;
      private RunningObjectTableWrapper _rotManager = null;
      private System.ComponentModel.IContainer components = null;

      private static List<int> _cLicensesToRelease = new List<int>();

      #endregion

      /// <summary>
      /// Returns its argument unchanged; no translation is applied to the text.
      /// </summary>
      private string TT(string text)
      {
         return text;
      }

      #region Startup, Creation, Shutdown and Destruction

      /// <summary>
      /// Reading this.Handle forces WinForms to create the window handle here, so it exists before
      /// Load. The handle is registered with MainWin32Window and the COM server right after the
      /// designer setup. If InitializeComponent fails, the error is logged and rethrown, so no
      /// half-built form is returned.
      /// </summary>
      public FrmMainViewer(RunningObjectTableWrapper rotManager)
      {
         try
         {
            InitializeComponent();
         }
         catch (Exception E)
         {
            Logger.Error("Exception in FrmMainViewer");
            throw E;
         }

         // This caption holds only until the manager sends MM_EVENT_UPDATE_MAIN_CAPTION, which
         // rebuilds the title from the project file name.
         this.Text = string.Format("obnero VellaTix {0}", Application.ProductVersion);
         MainWin32Window.Instance.Set(this.Handle);
         ExeCOMServer.Instance.MainWindowHandle = this.Handle.ToInt32();
         _rotManager = rotManager;
      }

      public CNetManager Manager
      {
         get { return manager; }
         set { manager = value; }
      }

      /// <summary>
      /// The order of these steps matters. The manager must exist before StartViewer,
      /// mainInterfaces before BuildMenusAndToolbars, and the menus before the project browser
      /// panes and the MRU refresh. Any exception is logged and swallowed, so the form still loads
      /// with whatever was set up before the failure.
      /// </summary>
      private void frmMain_Load(object sender, EventArgs e)
      {
         try
         {
            Instance = this;

            int left, top, right, bottom;
            MainCommandBars.GetClientRect(out left, out top, out right, out bottom);

            // The editor tab is removed from the start. It is added back only when
            // HandleManagerEvent receives MM_EVENT_CREATE_COMPONENT for the editor component.
            tabControlMain.TabPages.Remove(tabPageME);

            // The splash screen is created before anything else can fail. frmMain_Shown checks its
            // Error flag, and frmMain_FormClosing restarts it.
            splashScreen = new SplashScreen();
            splashScreen.Error = false;
            splashScreen.Start("Start manager");

            // Must come before Manager.StartViewer below, because Manager is null until
            // InitializeManager assigns it.
            InitializeManager();

            if (!this.IsHandleCreated) Logger.Error(" ------------ FrmMainViewer handle not created! ------------");

            Manager.StartViewer();

            mainInterfaces = new Operations();
            _NetMainLayout = new CNetMainLayout();
            _NetMainLayout.Manager = Manager;

            // Runs after StartViewer, so the filter loaders are read from a manager that is
            // already started.
            FileDialogs.LoadFilterLoaders(Manager);

            splashScreen.SetStatus("Configure and create mainframe menus");
            if (!BuildMenusAndToolbars()) Logger.Error("@Load - Build Menus and Toolbars failed");

            splashScreen.SetStatus("Launch project browser");
            LaunchProjectBrowser();

            axWaterfall.wfTraceType = 7;
            axWaterfall.Title = "";
            axWaterfall.set_AxisYTypesEnumSelection(0, 4);

            // Hands the tab toolbar to the mainframe so that code reaching the form through the
            // manager can use it.
            Manager.Mainframe.TabSetupToolbar = TabSetupToolbar;
            _NetMainLayout.ToggleProjectBrowserTaskPanelVisibility();

            // Fills the most-recent-files section of the File menu once at startup; later updates
            // arrive through MM_EVENT_ADD_MRUFILE.
            RefreshMostRecentFiles(netMenuItemType.MostRecentProjectFiles);

            this.Visible = false;

            // The subscription is removed in frmMain_FormClosing, and only when WorkingProject is
            // still non-null at that point.
            Manager.WorkingProject.DirtyFlagChanged += new EventHandler(HandleDirtyFlagChanged);
            HandleDirtyFlagChanged(this, EventArgs.Empty);

            splashScreen.SetStatus("Initialization completed");

            // Settings are passed the form and event args on load; frmMain_FormClosing makes the
            // matching call on close.
            Properties.Settings.Default.OnCloseOrLoad(sender as Form, e);
         }
         catch (Exception E)
         {
            Logger.Error(E);
         }
      }

      private void LaunchProjectBrowser()
      {
         _NetMainLayout.CreateProjectBrowserDockingPanes(this, Manager, MainCommandBars);
      }

      /// <summary>
      /// Wires the manager to this form. IsInsideComponent lets the manager ask whether a ProgId is
      /// handled here, and HandleManagerEvent receives window actions such as caption updates or
      /// hosting the editor. The native window handle is given as an int.
      /// </summary>
      private void InitializeManager()
      {
         CNetMainframe mainframe = new CNetMainframe(this, MainCommandBars);

         Manager = new CNetManager();
         Manager.IsAnalyzerViewer = true;
         Manager.Mainframe = mainframe;
         Manager.LogfilePath = RegistryItem.MainLogFile;
         Manager.hWnd = this.Handle.ToInt32();
         Manager._IsInsideComponentEvent = new IsInsideComponentEvent(IsInsideComponent);
         Manager._MainWindowActionsEvent = new MainWindowActionsEvent(HandleManagerEvent);
         Manager.AxTabControlMain = new AxXtremeSuiteControls.AxTabControl();
      }

      /// <summary>
      /// Has two paths chosen by the close reason, then a shared teardown: hide, splash,
      /// unsubscribe, drop reference tables, stop the manager, force a collection. Errors in any
      /// step are logged, and the remaining steps in the try are skipped.
      /// </summary>
      private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
      {
         try
         {
            Logger.Info("FormClosing - Begin");

            // A close through Application.Exit, Windows shutdown or Task Manager is treated as
            // unexpected. Only the working folder is kept and a recovery message is shown. A user
            // close goes to the else branch, which closes the editor entry, removes the editor tab
            // and exits the project first.
            if (e.CloseReason == CloseReason.WindowsShutDown ||
                e.CloseReason == CloseReason.ApplicationExitCall ||
                e.CloseReason == CloseReason.TaskManagerClosing)
            {
               XMLUse.Current.CurrentWorkingFolder = FileDialogs.CWF;
               Logger.Error("Unexpected error occurred, no applicationlayout is saved");
               TopmostMessageBox.Show("The application will shut down now.\nPlease use recovery function to restore your data.",
                                      "Unexpected error occurred",
                                      TopmostMessageBox.MessageboxType.Error,
                                      TopmostMessageBox.MessageboxButtons.Ok,
                                      0);
            }
            else
            {
               CNetManagerOperations.RefreshBrowser(Manager, ProjectBrowserSectionType.eTabControlProject, ProjectBrowserActionType.Close, "mpmeasurementseditor.application");
               RemoveEditorTabPage(tabPageME);

               CNetFunctions functions = new CNetFunctions(Manager);
               functions.ExitProject();
            }

            this.Hide();
            Logger.Info("Mainframe hide");

            // The same splash instance from Load is started again to show progress during
            // shutdown.
            splashScreen.Start("Closing...");

            if (Manager.WorkingProject != null) Manager.WorkingProject.DirtyFlagChanged -= new EventHandler(HandleDirtyFlagChanged);

            Manager.DropAllTablesReferenceDatabase();
            Manager.Stop();

            // GC.Collect followed by GC.WaitForPendingFinalizers runs the finalizers of
            // unreachable objects before the splash is stopped and the method returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            splashScreen.Stop();
            Logger.Info("FormClosing - End");
         }
         catch (Exception E)
         {
            Logger.Error(E.Message);
         }

         // Outside the try, so the settings call still runs when a shutdown step throws.
         Properties.Settings.Default.OnCloseOrLoad(sender as Form, e);
      }

      /// <summary>
      /// If the splash reported an error during startup, the window is hidden and the method
      /// returns from inside the try. That skips both stopping the splash and the revision-history
      /// dialog below.
      /// </summary>
      private void frmMain_Shown(object sender, EventArgs e)
      {
         try
         {
            Logger.Info("Mainframe Shown");

            if (splashScreen.Error)
            {
               this.Hide();
               Logger.Error("SplashScreen error!");
               return;
            }

            Logger.Text("-------------------------   Startup completed   -------------------------", true);

            if (splashScreen != null) splashScreen.Stop();
         }
         catch (Exception E)
         {
            Logger.Error(E);
         }

         // The revision dialog is shown at every start for as long as this update file exists in
         // the what's-new folder.
         string updateFile = Path.Combine(RegistryItem.WhatsNewPath, "AnalyzerRevisionHistory_update.txt");
         if (File.Exists(updateFile))
         {
            frmRevisionInfo revisionInfo = new frmRevisionInfo(updateFile, true);
            revisionInfo.StartPosition = FormStartPosition.CenterParent;
            revisionInfo.ShowDialog(manager.Mainframe.Window);
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      #region Menus and Toolbars

      /// <summary>
      /// Returns true only when mainInterfaces exists and the menus file path is non-empty. A
      /// failed menus.Load still leaves toolbars, the status pane and the check flags set up, and
      /// the method still returns true. Exceptions are logged and rethrown to the caller; in
      /// frmMain_Load that caller logs them.
      /// </summary>
      public bool BuildMenusAndToolbars()
      {
         try
         {
            bool bRet = false;

            if (mainInterfaces != null)
            {
               CNetMenus menus = new CNetMenus();
               string sMenusFile = RegistryItem.ViewerMenusFile;

               if (!string.IsNullOrEmpty(sMenusFile))
               {
                  float screenWidth = Screen.PrimaryScreen.Bounds.Width;
                  Graphics graphics = this.CreateGraphics();
                  // Scales the static text length by screen width relative to 1920 and by 96 over
                  // the horizontal DPI. For example, 1920 px at 96 DPI gives a factor of 1, 1280
                  // px at 96 DPI gives 0.667, and 3840 px at 192 DPI gives 2 × 0.5 = 1. The factor
                  // multiplies whatever value the static holds when this runs.
                  TextLength.MRFTextLength = screenWidth / 1920f * TextLength.MRFTextLength * 96f / graphics.DpiX;

                  bool showToolbarLabels = XMLUse.Current.OptionShowToolbarLabels;
                  mainInterfaces.CreateToolbarsInit(ref MainCommandBars, ref MainSetupImageManager, ref MainImageList, showToolbarLabels);

                  if (menus.Load(sMenusFile, false, false))
                  {
                     mainInterfaces.CreateMenus(this, MainCommandBars, menus, ref MainImageList);
                  }

                  // Create a new status bar to host the progress bar.
                  MainCommandBars.StatusBar.Visible = true;
                  XtremeCommandBars.StatusBarPane commandBarsPane;
                  commandBarsPane = MainCommandBars.StatusBar.AddPane(0);
                  // The command-bar status pane hosts the WinForms ProgressBar by taking its
                  // native handle, with a pane width of 100.
                  commandBarsPane.Handle = ProgressBar.Handle.ToInt32();
                  commandBarsPane.Width = 100;

                  // From here on, menu clicks raised by mainInterfaces are routed to
                  // MenuItemClick.
                  mainInterfaces.MenuItemClickEvent = new Operations.MenuItemClickDelegate(MenuItemClick);

                  // The casts need the manager to use these concrete toolbar and menu classes. Any
                  // other implementation throws InvalidCastException, which the catch logs and
                  // rethrows.
                  CNetMainframeToolbars manTbars = (CNetMainframeToolbars)Manager.Toolbars;
                  manTbars.SetToolbar(mainInterfaces.Toolbars);
                  CNetMainFrameMenus manMenus = (CNetMainFrameMenus)Manager.Menus;
                  manMenus.SetMenuCtrl(mainInterfaces.Menus);

                  // Runs after the toolbars and menus are registered with the manager, so the
                  // initial check states apply to the created controls.
                  mainInterfaces.InitializeToolbarCheckFlags(MainCommandBars);

                  bRet = true;
               }
            }

            return bRet;
         }
         catch (Exception E)
         {
            Logger.Error(E.Message);
            throw;
         }
      }

      /// <summary>
      /// Acts only for MostRecentProjectFiles; every other type returns at once. The menus file is
      /// reloaded with the first flag set, and only the "File" section is rebuilt in the command
      /// bars.
      /// </summary>
      public void RefreshMostRecentFiles(netMenuItemType menuItemType)
      {
         if (menuItemType != netMenuItemType.MostRecentProjectFiles) return;

         CNetMenus menus = new CNetMenus();
         string filename = RegistryItem.ViewerMenusFile;
         Logger.Info("RefreshMostRecentFiles {0} from {1}", "File", filename);
         if (menus != null && menus.Load(filename, true, false))
         {
            mainInterfaces.RefreshMostRecentFilesSection(MainCommandBars, menus, ref MainImageList, "File", 10000);
         }
      }

      /// <summary>
      /// "exit" closes the form whatever the ProgId is. Any other name needs a non-empty ProgId
      /// from the fixed list, and the project ProgId is accepted only with the name "open". For
      /// example, ("Open", project ProgId) creates the project component, ("Save", project ProgId)
      /// is ignored, and ("Report", "") is only logged. The whitelist comparison is case-sensitive.
      /// </summary>
      public void MenuItemClick(string strName, string strProgId, string strArguments)
      {
         if (strName.ToLower() != "exit" && !string.IsNullOrEmpty(strProgId))
         {
            if (strProgId != "mp_soa_cmd_project.application" &&
                strProgId != "mp_soa_ui_about.application" &&
                strProgId != "mp_soa_ui_whatsnew.application" &&
                strProgId != "mp_soa_jaltero.application" &&
                strProgId != "mp_soa_ui_revisionhistory.application" &&
                strProgId != "mp_soa_ui_teamviewer.application" &&
                strProgId != "mp_soa_cmd_mrulist.application") return;

            if (strProgId == "mp_soa_cmd_project.application" && strName.ToLower() != "open") return;

            // For an MRU entry the menu name is the project name. It is passed as an extra
            // argument to the project component rather than creating the MRU ProgId itself.
            if (IsMrudList(strProgId))
            {
               if (!string.IsNullOrEmpty(strName))
               {
                  string projectName = strName;
                  Manager.CreateComponent("mp_soa_cmd_project.application", true, strArguments, projectName, "", "");
               }
            }
            else
            {
               try
               {
                  Manager.CreateComponent(strProgId, true, strArguments, "", "", "");
               }
               catch (Exception E)
               {
                  Logger.Error(E);
               }
            }
         }
         else if (strName.ToLower() == "exit")
         {
            Close();
         }
         else
         {
            Logger.Info(string.Format("From Name {0} the ProgId is empty", strName));
         }
      }

      /// <summary>
      /// Compares case-insensitively by lowering the ProgId. A null ProgId would throw here, but
      /// MenuItemClick only calls this with a non-empty one.
      /// </summary>
      private bool IsMrudList(string ProgId)
      {
         bool bRet = false;
         if (ProgId.ToLower().CompareTo("mp_soa_cmd_mrulist.application") == 0) bRet = true;
         return bRet;
      }

      /// <summary>
      /// Builds a command text used only for logging and the error message, then forwards the
      /// control to mainInterfaces. When both Category and Parameter are empty, the control Id is
      /// cast to MICommandId and its enum name is written back into Category. Later clicks on the
      /// same control then take the second branch. When both are set, they are joined with no
      /// separator and nothing is logged.
      /// </summary>
      private void MainCommandBars_Execute(object sender, _DCommandBarsEvents_ExecuteEvent e)
      {
         string command = "";

         if (string.IsNullOrEmpty(e.control.Category) && string.IsNullOrEmpty(e.control.Parameter))
         {
            MICommandId commandId = (MICommandId)e.control.Id;
            e.control.Category = commandId.ToString();
            command = e.control.Category;
            Logger.Text("---------------------- User pressed - " + command + " ----------------------", true);
         }
         else if (string.IsNullOrEmpty(e.control.Parameter))
         {
            command = e.control.Category;
            Logger.Text("---------------------- User pressed " + e.control.Caption + " (in menu) ----------------------", true);
         }
         else if (string.IsNullOrEmpty(e.control.Category))
         {
            command = e.control.Parameter;
            Logger.Text("---------------------- User pressed - " + e.control.Caption + " - (on toolbar) ----------------------", true);
         }
         else
         {
            command = e.control.Category;
            command += e.control.Parameter;
         }

         try
         {
            // A failure here is logged and shown to the user with the command text from above, and
            // is not rethrown to the command bars.
            mainInterfaces.ClicEvent_Execute(MainCommandBars, _TabToolBar, e.control);
         }
         catch (Exception E)
         {
            string message = string.Format("A problem occured executing the command \"{0}\"!", command);
            Logger.Error(message, E);
            MessageBox.Show(message);
         }
      }

      /// <summary>
      /// Reserves the status strip height at the bottom of the command-bar client area. The strip
      /// starts hidden in InitializeComponent, so by default nothing is reserved.
      /// </summary>
      private void MainCommandBars_GetClientBordersWidth(object sender, _DCommandBarsEvents_GetClientBordersWidthEvent e)
      {
         if (statusStrip1.Visible)
         {
            e.bottom = statusStrip1.Height;
         }
      }

      /// <summary>
      /// Keeps the tab control filling the area the command bars leave free. For example, a client
      /// rect of left 0, top 50, right 752, bottom 500 gives bounds (0, 50, 752, 450).
      /// </summary>
      private void MainCommandBars_ResizeEvent(object sender, EventArgs e)
      {
         int left = 0;
         int top = 0;
         int right = 0;
         int bottom = 0;
         MainCommandBars.GetClientRect(out left, out top, out right, out bottom);
         tabControlMain.SetBounds(left, top, right - left, bottom - top);
      }

      /// <summary>
      /// Keeps the View toolbar button and the matching menu check in step with two toolbars,
      /// matched by their exact titles. For the setup toolbar, visibility is read from
      /// TabSetupToolbar rather than from the event's toolbar.
      /// </summary>
      private void MainCommandBars_ToolBarVisibleChanged(object sender, _DCommandBarsEvents_ToolBarVisibleChangedEvent e)
      {
         if (e == null) return;

         if (e.toolBar.Title == "Project Browser")
         {
            INetMainframeToolbars toolbars = Manager.Toolbars;
            long toolbarId = toolbars.GetToolbarID("View");
            toolbars.SetToolbarButtonByKeyCheck(toolbarId, "BtnProjectBrowser", e.toolBar.Visible);
            mainInterfaces.SetMenuItemCheck(MainCommandBars, "ProjectBrowser", e.toolBar.Visible);
         }
         else if (e.toolBar.Title == "Setup Tabbed Toolbar")
         {
            INetMainframeToolbars toolbars = Manager.Toolbars;
            long toolbarId = toolbars.GetToolbarID("View");
            toolbars.SetToolbarButtonByKeyCheck(toolbarId, "BtnSetupToolbar", TabSetupToolbar.Visible);
            mainInterfaces.SetMenuItemCheck(MainCommandBars, "SetupWindow", TabSetupToolbar.Visible);
         }
      }

      #endregion

      #region Helper Routines (public)

      /// <summary>
      /// Returns true for an empty ProgId and for every listed ProgId, whether the case does work
      /// here or nothing. Only an unlisted ProgId returns false. Matching is on the lowercased id.
      /// Exceptions, including the FileNotFoundException raised for missing files, are logged and
      /// swallowed, and bRet stays true for a listed id.
      /// </summary>
      public bool IsInsideComponent(string strProgId, string strArguments, string strArguments2 = "", string strArguments3 = "", string strArguments4 = "")
      {
         bool bRet = true;

         try
         {
            if (strProgId.Length <= 0)
            {
               return bRet;
            }

            switch (strProgId.ToLower())
            {
               case "mpnetanalyser.application":
               case "mp_soa_cmd_cascade.application":
               case "mp_soa_cmd_autocolumns.application":
               case "mp_soa_cmd_autorows.application":
               case "mp_soa_cmd_tilehoriz.application":
               case "mp_soa_cmd_tilevert.application":
               case "mp_soa_ui_splashscreen.application":
                  break;
               case "mp_soa_cmd_closeallwindows.application":
                  break;
               case "mp_soa_cmd_arrangeintabs.application":
               case "mp_soa_cmd_arrangeincolumns.application":
               case "mp_soa_cmd_arrangeinrows.application":
                  break;
               case "mp_soa_ui_help.application":
                  break;
               case "mp_soa_ui_whatsnew.application":
                  // Opens the document through ShellStart with the system's default handler. A
                  // missing file throws FileNotFoundException, which the catch below logs.
                  FileInfo whatsNewFile = new FileInfo(Path.Combine(RegistryItem.DocumentationPath, "Whats new\\updatenote_mivaRix_56_en.pdf"));
                  if (whatsNewFile.Exists)
                     Process.Start(ShellStart(whatsNewFile.FullName));
                  else
                     throw new FileNotFoundException(whatsNewFile.FullName);
                  break;
               case "mp_soa_ui_about.application":
                  AboutBox aboutBox = new AboutBox(false);
                  aboutBox.ShowDialog(Manager.Mainframe.Window);
                  break;
               case "mp_soa_ui_revisionhistory.application":
                  frmRevisionInfo revisionInfo = new frmRevisionInfo(Path.Combine(RegistryItem.WhatsNewPath, "AnalyzerViewerRevisionHistory.txt"));
                  revisionInfo.ShowDialog(Manager.Mainframe.Window);
                  break;
               case "mp_soa_ui_licenseinfo.application":
                  break;
               case "mp_soa_jaltero.application":
                  // The executable is started directly from the binaries folder. Its absence is
                  // reported the same way as the missing document above.
                  string errorReportExe = Path.Combine(RegistryItem.BinariesPath, "galtaNix.exe");
                  if (File.Exists(errorReportExe))
                     Process.Start(errorReportExe);
                  else
                     throw new FileNotFoundException(errorReportExe);
                  break;
               case "mp_soa_ui_teamviewer.application":
                  string teamViewerUrl = "https://get.teamviewer.com/YOUR_QUICKSUPPORT_ID";
                  // The web address goes through ShellStart like the document above, so it opens
                  // in the system's default handler.
                  Process.Start(ShellStart(teamViewerUrl));
                  break;
               case "mp_soa_calibration_tool.application":
                  break;
               case "mp_soa_cmd_openproject.application":
                  break;
               case "mp_soa_cmd_project.application":
                  CNetFunctions functions = new CNetFunctions(Manager);
                  // Only a successful open clears the charts and removes the editor tab. DoEvents
                  // then lets queued window messages from the removal run before the method
                  // returns.
                  if (functions.OpenProject(strArguments2, false, false, false))
                  {
                     CleanContent();
                     RemoveEditorTabPage(tabPageME);
                     Application.DoEvents();
                  }
                  break;
               default:
                  bRet = false;
                  break;
            }

            Logger.Debug(string.Format("strProgId: {0}, return: {1}", strProgId.ToLower(), bRet));
         }
         catch (FileNotFoundException E)
         {
            Logger.Error(E);
         }
         catch (Exception E)
         {
            Logger.Error(E);
         }

         return bRet;
      }

      /// <summary>
      /// The start of a document or web address in the program the system opens it with. On Unix,
      /// Mono's shell start looks for that opener (xdg-open) but does not run it, so it is named.
      /// </summary>
      private static ProcessStartInfo ShellStart(string target)
      {
         return Environment.OSVersion.Platform == PlatformID.Unix
            ? new ProcessStartInfo("xdg-open", ProcessCreator.AddQuotesIfRequired(target))
            : new ProcessStartInfo(target) { UseShellExecute = true };
      }

      /// <summary>
      /// Dispatches manager requests by event code and always returns true, even for codes it does
      /// not handle or after an exception. The parameters are passed by ref so that a case can
      /// write a result back, as MM_EVENT_GET_APP_NAME does into varEvent1.
      /// </summary>
      public bool HandleManagerEvent(ManagerEvent managerEvent,
                                     ref CEventParameter varEvent1, ref CEventParameter varEvent2, ref CEventParameter varEvent3, ref CEventParameter varEvent4, ref CEventParameter varEvent5,
                                     ref CEventParameter varEvent6, ref CEventParameter varEvent7, ref CEventParameter varEvent8, ref CEventParameter varEvent9, ref CEventParameter varEvent10)
      {
         try
         {
            switch (managerEvent)
            {
               // Rebuilds the title as "name - subtitle - Tag". With the file "C:\data\Run1.prj",
               // subtitle "Test" and Tag "X", the name becomes "Run1" and the title "Run1 - Test -
               // X". With no file name and a current title "Run1 - Old - X", the dash at index 5
               // gives Substring(0, 4) = "Run1". The index - 1 drops the space before the dash.
               case ManagerEvent.MM_EVENT_UPDATE_MAIN_CAPTION:
                  {
                     string strCaption = "";
                     string subTitle = Convert.ToString(varEvent2.Value);
                     long index = -1;
                     string fileName = Convert.ToString(varEvent1.Value).Trim();

                     // Convert.ToString of a null object gives an empty string, so subTitle is
                     // never null, and it is only trimmed when it has text.
                     if (varEvent2.Value != null && !string.IsNullOrEmpty(subTitle)) subTitle = Convert.ToString(varEvent2.Value).Trim();

                     strCaption = Manager.Mainframe.Window.Text;

                     if (fileName.Length <= 0)
                     {
                        if (strCaption.Length > 0)
                        {
                           index = strCaption.IndexOf('-');
                           // When the current title has no dash, or starts with one, the whole
                           // current title is kept and the subtitle and Tag are appended to it.
                           if (index > 0)
                           {
                              fileName = strCaption.Substring(0, (int)(index - 1));
                              strCaption = fileName.Trim();
                           }
                        }
                     }
                     else
                     {
                        strCaption = Path.GetFileName(fileName);
                        index = strCaption.IndexOf('.');
                        if (index > 0) strCaption = strCaption.Substring(0, (int)index);
                     }

                     if (strCaption.Length > 0)
                     {
                        if (subTitle.Length > 0) strCaption = strCaption + " - " + subTitle;
                        strCaption = strCaption + " - " + Manager.Mainframe.Window.Tag?.ToString();

                        // The manager may raise this event off the UI thread, so the title is set
                        // through Invoke when the window requires it.
                        if (Manager.Mainframe.Window.InvokeRequired)
                        {
                           Manager.Mainframe.Window.Invoke(new MethodInvoker(() =>
                           {
                              Manager.Mainframe.Window.Text = strCaption;
                           }));
                        }
                        else
                        {
                           Manager.Mainframe.Window.Text = strCaption;
                        }
                     }
                  }
                  break;

               case ManagerEvent.MM_EVENT_GET_APP_NAME:
                  varEvent1.Type = netEventParameterType.EVENT_STRING;
                  varEvent1.Value = Manager.Mainframe.Window.Text;
                  break;

               case ManagerEvent.MM_EVENT_DOCKPANE_PROJECTBROWSER_INVISIBLE:
                  if (_NetMainLayout != null && _NetMainLayout.ProjectBrowser != null) _NetMainLayout.ProjectBrowserTaskPanelVisible(false);
                  break;

               // Each value is read only when its type tag matches; otherwise the default is kept.
               // The defaults are an empty title and text and a delayed show. Delayed means an 800
               // ms delay and not delayed means 0.
               case ManagerEvent.MM_EVENT_WAITINGFORM_OPEN:
                  {
                     string title = string.Empty;
                     string text = string.Empty;
                     bool delayed = true;

                     if (varEvent1.Type == netEventParameterType.EVENT_STRING) title = Convert.ToString(varEvent1.Value);
                     if (varEvent2.Type == netEventParameterType.EVENT_STRING) text = Convert.ToString(varEvent2.Value);
                     if (varEvent3.Type == netEventParameterType.EVENT_BOOLEAN) delayed = Convert.ToBoolean(varEvent3.Value);

                     WaitingWindow.SetTitleTextDelayAndShow(title, text, delayed ? 800 : 0, null);
                  }
                  break;

               case ManagerEvent.MM_EVENT_WAITINGFORM_CLOSE:
                  WaitingWindow.Hide();
                  break;

               // Enum.Parse throws ArgumentException for a name that is not a netMenuItemType
               // member, which the outer catch logs. Only MostRecentProjectFiles leads to a
               // refresh, because RefreshMostRecentFiles ignores other types.
               case ManagerEvent.MM_EVENT_ADD_MRUFILE:
                  {
                     netMenuItemType menuItemType = default(netMenuItemType);
                     if (varEvent1.Type == netEventParameterType.EVENT_STRING)
                     {
                        string menuItemTypeName = varEvent1.Value.ToString();
                        menuItemType = (netMenuItemType)Enum.Parse(typeof(netMenuItemType), menuItemTypeName);
                     }

                     if (menuItemType != netMenuItemType.Unknown) RefreshMostRecentFiles(menuItemType);
                  }
                  break;

               case ManagerEvent.MM_EVENT_CREATE_COMPONENT:
                  if (varEvent1 != null)
                  {
                     if (varEvent1.Type == netEventParameterType.EVENT_STRING)
                     {
                        string progId = varEvent1.Value.ToString();
                        // For the editor, varEvent2 carries a native window handle as an int. The
                        // control found for it is placed in the editor tab, which is added back
                        // first if it was removed. For any other component, the editor tab is only
                        // brought to the front when it is present.
                        if (progId == "mpmeasurementseditor.application")
                        {
                           int handle = (int)varEvent2.Value;
                           if (!tabControlMain.TabPages.Contains(tabPageME)) tabControlMain.TabPages.Add(tabPageME);
                           tabPageME.Controls.Add(Control.FromHandle(new IntPtr(handle)));
                        }
                        else
                        {
                           if (tabControlMain.TabPages.Contains(tabPageME)) tabControlMain.SelectTab(tabPageME);
                        }
                     }
                  }
                  break;
            }
         }
         catch (Exception E)
         {
            Logger.Error(E);
         }

         return true;
      }

      public void ResetOverloadWindow()
      {
      }

      /// <summary>
      /// Always reports false; no sequencer state is tracked in this form.
      /// </summary>
      public bool IsThroughputSequencerRunning()
      {
         return false;
      }

      #endregion

      #region Helper Routines (private)

      /// <summary>
      /// Looks the page up by the key "tabPageME", which matches the Name set in
      /// InitializeComponent. The hosted controls are cleared and messages are pumped before the
      /// page is removed. Nothing happens when the page is absent or the tab control is already
      /// disposed.
      /// </summary>
      private void RemoveEditorTabPage(TabPage tabPage)
      {
         if (tabControlMain.TabPages.Contains(tabPageME) && !tabControlMain.IsDisposed)
         {
            if (tabControlMain.TabPages["tabPageME"].Controls.Count > 0) tabControlMain.TabPages["tabPageME"].Controls.Clear();
            Application.DoEvents();
            tabControlMain.TabPages.Remove(tabPageME);
         }
      }

      /// <summary>
      /// Empties all three views (2D graph, waterfall and animation), each followed by a redraw. An
      /// error in one control is logged, and the remaining calls after it are skipped.
      /// </summary>
      private void CleanContent()
      {
         try
         {
            axMeasGraph.CleanMeasurements();
            axMeasGraph.Redraw = true;
            axWaterfall.CleanMeasurements();
            axWaterfall.RemoveAllRows();
            axWaterfall.ReDraw();
            axAnim.UpdateGeometry(null);
            axAnim.ReDraw = true;
         }
         catch (Exception E)
         {
            Logger.Error(E);
         }
      }

      private void HandleDirtyFlagChanged(object sender, EventArgs args)
      {
      }

      /// <summary>
      /// The menu-key system command is passed on only when the form itself has focus;
      /// Control.Focused is false while a child control holds focus. So pressing Alt inside a
      /// hosted control does not activate the main menu. All other messages go to the base handler.
      /// </summary>
      protected override void WndProc(ref Message m)
      {
         bool process;
         if (m.Msg == WM_SYSCOMMAND && m.WParam.ToInt32() == SC_KEYMENU)
            process = this.Focused;
         else
            process = true;

         if (process) base.WndProc(ref m);
      }

      private void frmMain_Resize(object sender, EventArgs e)
      {
      }

      private void frmMain_SizeChanged(object sender, EventArgs e)
      {
      }

      #endregion

      #region Interface Properties

      public Operations Interfaces
      {
         get { return mainInterfaces; }
      }
      public XtremeCommandBars.TabToolBar TabSetupToolbar
      {
         get { return _TabToolBar; }
      }
      public CNetMainLayout NetMainLayout
      {
         get { return _NetMainLayout; }
      }
      /// <summary>
      /// Always null; this form provides no RPM form.
      /// </summary>
      public IFormRpm RpmForm
      {
         get { return null; }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// The finally selects the 2D tab on every path, including the early returns for a null or
      /// empty collection. The collection is turned into a string by Generate and handed to the
      /// graph. Success needs that string to be non-empty.
      /// </summary>
      internal bool Show2DChartMeasurements(INetSqLiteCollection cMeasurements)
      {
         bool bRet = false;

         try
         {
            string sTempMemFilenameTable = String.Empty;
            string sDescription = String.Empty;

            if (cMeasurements == null) return false;
            if (cMeasurements.Count() <= 0) return false;

            MeasurementLinksSharedMemory objMeasurement = new MeasurementLinksSharedMemory();
            
            string sRet;
            objMeasurement.Generate(cMeasurements, MeasurementLinksSharedMemory.measurementType.msChartMeasurementType, out sRet);

           if (!string.IsNullOrEmpty(sRet))
           {
              axMeasGraph.ShowMeasurements(sRet);

               objMeasurement.Close();

               bRet = true;
            }

         }
         catch (Exception E)
         {
            Logger.Error(E);
         }
         finally
         {
            this.tabControlMain.SelectedTab = this.tabPage2D;
         }

         return bRet;
      }
      /// <summary>
      /// Same flow as Show2DChartMeasurements, but with the recorder type and without the null or
      /// empty check on the input collection. The 2D tab is selected on every path.
      /// </summary>
      internal bool Show2DChartRecorders(INetSqLiteCollection recorders)
      {
         
         bool bRet = false;
         try
         {
            MeasurementLinksSharedMemory objRecorders = new MeasurementLinksSharedMemory();
            string sRet = "";
            objRecorders.Generate(recorders, MeasurementLinksSharedMemory.measurementType.msChartRecorderType, out sRet);
            
            if (!string.IsNullOrEmpty(sRet))
            {
               this.axMeasGraph.ShowMeasurements(sRet);
               objRecorders.Close();
               bRet = true;
            }

         }
         catch (Exception E)
         {
            Logger.Error(E);
         }
         finally
         {
            this.tabControlMain.SelectedTab = this.tabPage2D;
         }

         return bRet;
      }
      /// <summary>
      /// An empty geometryId returns before the try, so neither the waiting window nor the tab
      /// switch happens. On every other path the finally hides the waiting window, shown with a
      /// 1500 ms delay, and selects the animation tab.
      /// </summary>
      internal bool ShowGeometryInAnimationChart(string geometryId, string projectId)
      {
        
         if (String.IsNullOrEmpty(geometryId)) return false;

         try
         {
            WaitingWindow.SetTitleTextDelayAndShow("Drawing Animation", string.Empty, 1500, null);

            // The third argument lists the children left out: without the workspaces only the
            // geometries of the project whose Id matches are loaded. The first match is used.
            ParentedBindingList<CNetProject> projectList = DatabaseWrapper.QueryProjects(x => x.Id == projectId, false, new List<ELSAVIO.Common.Database.Table> { ELSAVIO.Common.Database.Table.Workspaces });
            if ((projectList == null) || (projectList.Count < 1)) return false;

            CNetGeometry geometry = projectList[0].Geometries.FirstOrDefault(x => x.Id == geometryId);
            if (geometry == null) return false;

            // The project's full path name is passed to the wrapper together with the geometry,
            // and the first project in the list supplies both.
            GeometryWrapper geometryWrapper = new GeometryWrapper(geometry, projectList[0].FullPathName);
            axAnim.Geometry = geometryWrapper;
            axAnim.ReDraw = true;

            return true;
         }
         catch (Exception E)
         {
            Logger.Error(E);
            return false;
         }
         finally
         {
            WaitingWindow.Hide();
            tabControlMain.SelectedTab = this.tabPageAnim;
         }
      }
      /// <summary>
      /// Fills at most two slots: the first mode found goes to Mode and the second to Mode2. Ids
      /// with no matching mode are skipped without taking a slot. For example, ids [a, missing, b,
      /// c] give Mode = a and Mode2 = b, and c is never read. It returns true whenever the
      /// workspace is found, even if no mode matched.
      /// </summary>
      internal bool ShowModesInAnimationChart(List<string> modeIds, string workspaceId, string database)
      {
         
         if (modeIds == null || modeIds.Count < 1) {
            return false;
         }

         try
         {
            ParentedBindingList<CNetWorkspace> workspaceList = DatabaseWrapper.QueryWorkspaces(database, x => x.Id == workspaceId, null, true, true, true);
            if (workspaceList == null || workspaceList.Count < 1) return false;

            int i = 0;
            foreach (string modeId in modeIds)
            {
               CNetMode mode = workspaceList[0].Modes.FirstOrDefault(x => x.Id == modeId);
               if (mode == null) continue;

               ModeWrapper modeWrapper = new ModeWrapper(mode, database);

               if (i == 0) axAnim.Mode = modeWrapper;
               if (i == 1) axAnim.Mode2 = modeWrapper;

               axAnim.ReDraw = true;

               // The counter rises only after a mode is assigned, so the loop stops once both
               // slots are filled.
               if (++i == 2) break;
            }

            return true;
         }
         catch (Exception E)
         {
            Logger.Error(E);
            return false;
         }
         finally
         {
            tabControlMain.SelectedTab = this.tabPageAnim;
         }
      }

      #endregion

      /// <summary>
      /// Designer-generated layout. The positions and sizes of the tab control are replaced at run
      /// time by MainCommandBars_ResizeEvent. The ActiveX controls restore their state from the
      /// OcxState resources. The form and command-bar event handlers used above are wired here. The
      /// tab ImageIndex values 0 to 3 match the four image keys set on TabImageList.
      /// </summary>
      private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMainViewer));
            this.MainImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainCommandBars = new AxXtremeCommandBars.AxCommandBars();
            this.MoveToStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainSetupImageManager = new AxXtremeCommandBars.AxImageManager();
            this.ToolImages = new AxXtremeCommandBars.AxImageManager();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPage2D = new System.Windows.Forms.TabPage();
            this.axMeasGraph = new AxMEASGRAPHLib.AxMeasGraph();
            this.tabPage3D = new System.Windows.Forms.TabPage();
            this.axWaterfall = new AxLanleMex.AxWaterfallCtrl();
            this.tabPageAnim = new System.Windows.Forms.TabPage();
            this.axAnim = new AxANIMLib.AxAnim();
            this.tabPageME = new System.Windows.Forms.TabPage();
            this.TabImageList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.MainCommandBars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainSetupImageManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolImages)).BeginInit();
            this.tabControlMain.SuspendLayout();
            this.tabPage2D.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axMeasGraph)).BeginInit();
            this.tabPage3D.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWaterfall)).BeginInit();
            this.tabPageAnim.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axAnim)).BeginInit();
            this.SuspendLayout();
            // 
            // MainImageList
            // 
            this.MainImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.MainImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.MainImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // MainCommandBars
            // 
            this.MainCommandBars.Enabled = true;
            this.MainCommandBars.Location = new System.Drawing.Point(128, 26);
            this.MainCommandBars.Name = "MainCommandBars";
            this.MainCommandBars.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("MainCommandBars.OcxState")));
            this.MainCommandBars.Size = new System.Drawing.Size(24, 24);
            this.MainCommandBars.TabIndex = 6;
            this.MainCommandBars.Execute += new AxXtremeCommandBars._DCommandBarsEvents_ExecuteEventHandler(this.MainCommandBars_Execute);
            this.MainCommandBars.ResizeEvent += new System.EventHandler(this.MainCommandBars_ResizeEvent);
            this.MainCommandBars.GetClientBordersWidth += new AxXtremeCommandBars._DCommandBarsEvents_GetClientBordersWidthEventHandler(this.MainCommandBars_GetClientBordersWidth);
            this.MainCommandBars.ToolBarVisibleChanged += new AxXtremeCommandBars._DCommandBarsEvents_ToolBarVisibleChangedEventHandler(this.MainCommandBars_ToolBarVisibleChanged);
            // 
            // MoveToStatusToolStripMenuItem
            // 
            this.MoveToStatusToolStripMenuItem.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.MoveToStatusToolStripMenuItem.Name = "MoveToStatusToolStripMenuItem";
            this.MoveToStatusToolStripMenuItem.Size = new System.Drawing.Size(303, 22);
            this.MoveToStatusToolStripMenuItem.Text = "Move all information windows to status ";
            // 
            // MainSetupImageManager
            // 
            this.MainSetupImageManager.Enabled = true;
            this.MainSetupImageManager.Location = new System.Drawing.Point(98, 26);
            this.MainSetupImageManager.Name = "MainSetupImageManager";
            this.MainSetupImageManager.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("MainSetupImageManager.OcxState")));
            this.MainSetupImageManager.Size = new System.Drawing.Size(24, 24);
            this.MainSetupImageManager.TabIndex = 5;
            // 
            // ToolImages
            // 
            this.ToolImages.Enabled = true;
            this.ToolImages.Location = new System.Drawing.Point(242, 26);
            this.ToolImages.Name = "ToolImages";
            this.ToolImages.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ToolImages.OcxState")));
            this.ToolImages.Size = new System.Drawing.Size(24, 24);
            this.ToolImages.TabIndex = 14;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 519);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(752, 22);
            this.statusStrip1.TabIndex = 16;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.Visible = false;
            // 
            // ProgressBar
            // 
            this.ProgressBar.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ProgressBar.Location = new System.Drawing.Point(108, 403);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(128, 16);
            this.ProgressBar.TabIndex = 17;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPage2D);
            this.tabControlMain.Controls.Add(this.tabPage3D);
            this.tabControlMain.Controls.Add(this.tabPageAnim);
            this.tabControlMain.Controls.Add(this.tabPageME);
            this.tabControlMain.ImageList = this.TabImageList;
            this.tabControlMain.ItemSize = new System.Drawing.Size(48, 28);
            this.tabControlMain.Location = new System.Drawing.Point(98, 106);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(492, 268);
            this.tabControlMain.TabIndex = 18;
            // 
            // tabPage2D
            // 
            this.tabPage2D.Controls.Add(this.axMeasGraph);
            this.tabPage2D.ImageIndex = 0;
            this.tabPage2D.Location = new System.Drawing.Point(4, 32);
            this.tabPage2D.Name = "tabPage2D";
            this.tabPage2D.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2D.Size = new System.Drawing.Size(484, 232);
            this.tabPage2D.TabIndex = 0;
            this.tabPage2D.Text = "2D";
            this.tabPage2D.UseVisualStyleBackColor = true;
            // 
            // axMeasGraph
            // 
            this.axMeasGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axMeasGraph.Enabled = true;
            this.axMeasGraph.Location = new System.Drawing.Point(3, 3);
            this.axMeasGraph.Name = "axMeasGraph";
            this.axMeasGraph.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMeasGraph.OcxState")));
            this.axMeasGraph.Size = new System.Drawing.Size(478, 226);
            this.axMeasGraph.TabIndex = 0;
            // 
            // tabPage3D
            // 
            this.tabPage3D.Controls.Add(this.axWaterfall);
            this.tabPage3D.ImageIndex = 1;
            this.tabPage3D.Location = new System.Drawing.Point(4, 32);
            this.tabPage3D.Name = "tabPage3D";
            this.tabPage3D.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3D.Size = new System.Drawing.Size(484, 232);
            this.tabPage3D.TabIndex = 1;
            this.tabPage3D.Text = "3D";
            this.tabPage3D.UseVisualStyleBackColor = true;
            // 
            // axWaterfall
            // 
            this.axWaterfall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axWaterfall.Location = new System.Drawing.Point(3, 3);
            this.axWaterfall.Name = "axWaterfall";
            this.axWaterfall.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWaterfall.OcxState")));
            this.axWaterfall.Size = new System.Drawing.Size(478, 226);
            this.axWaterfall.TabIndex = 0;
            // 
            // tabPageAnim
            // 
            this.tabPageAnim.Controls.Add(this.axAnim);
            this.tabPageAnim.ImageIndex = 2;
            this.tabPageAnim.Location = new System.Drawing.Point(4, 32);
            this.tabPageAnim.Name = "tabPageAnim";
            this.tabPageAnim.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAnim.Size = new System.Drawing.Size(484, 232);
            this.tabPageAnim.TabIndex = 2;
            this.tabPageAnim.Text = "Animation";
            this.tabPageAnim.UseVisualStyleBackColor = true;
            // 
            // axAnim
            // 
            this.axAnim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axAnim.Enabled = true;
            this.axAnim.Location = new System.Drawing.Point(3, 3);
            this.axAnim.Name = "axAnim";
            this.axAnim.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axAnim.OcxState")));
            this.axAnim.Size = new System.Drawing.Size(478, 226);
            this.axAnim.TabIndex = 0;
            // 
            // tabPageME
            // 
            this.tabPageME.ImageIndex = 3;
            this.tabPageME.Location = new System.Drawing.Point(4, 32);
            this.tabPageME.Name = "tabPageME";
            this.tabPageME.Size = new System.Drawing.Size(484, 232);
            this.tabPageME.TabIndex = 3;
            this.tabPageME.Text = "Measurement Editor";
            this.tabPageME.UseVisualStyleBackColor = true;
            // 
            // TabImageList
            // 
            this.TabImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TabImageList.ImageStream")));
            this.TabImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TabImageList.Images.SetKeyName(0, "chart-single_24.png");
            this.TabImageList.Images.SetKeyName(1, "chart-waterfall_24.png");
            this.TabImageList.Images.SetKeyName(2, "animation_24.png");
            this.TabImageList.Images.SetKeyName(3, "meta-data_24.png");
            // 
            // FrmMainViewer
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(752, 541);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.ToolImages);
            this.Controls.Add(this.MainCommandBars);
            this.Controls.Add(this.MainSetupImageManager);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmMainViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "obnero VellaTix";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
            this.Resize += new System.EventHandler(this.frmMain_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.MainCommandBars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainSetupImageManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolImages)).EndInit();
            this.tabControlMain.ResumeLayout(false);
            this.tabPage2D.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axMeasGraph)).EndInit();
            this.tabPage3D.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWaterfall)).EndInit();
            this.tabPageAnim.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axAnim)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
      }
   }
}
