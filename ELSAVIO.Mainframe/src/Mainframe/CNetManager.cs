/*
 * Central COM-visible manager that holds the mainframe's shared services: licensing, acquisition
 * automation, default setup, component modules and three directory watchers, handed out through
 * properties. The constructor runs Initialize, which builds a fresh module collection and clears
 * the other service references. StartViewer creates the project watcher and the shared memory, and
 * Stop closes components, closes the shared memory and runs Dispose(true). Feature checks go
 * through IsLicensed. Component tabs are driven by the TabWindows table: a lower-cased program ID
 * selects caption and tab index, and the tab index stored in each tab's Tag lets removal find the
 * tab again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AxXtremeSuiteControls;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using lorbeVio;
using XtremeSuiteControls;
using AxTabControl = AxXtremeSuiteControls.AxTabControl;
using Timer = System.Threading.Timer;

namespace ELSAVIO.Mainframe
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("36908C57-9D17-4897-9B56-7B184EFB56F7")]
    [ComVisible(true)]
    public partial class CNetManager : IDisposable, INetManager
    {
        #region Private Data Members
        private string Translate(string strText)
        {
            return strText;
        }

        public event EventHandler<IAcquisitionButtonsEventArgs> AcquisitionButtonEnabledChanged;

        public event EventHandler<IntegerEventArgs> NodeControlStatusChange;
        public event EventHandler AcquisitionStarted;
        public event EventHandler AcquisitionStopped;
        /// <summary>
        /// Backing field for AxTabControlMain; it stays null until a host assigns it, and both tab
        /// methods dereference it, so calling them earlier only logs an exception.
        /// </summary>
        AxTabControl _axTabControlMain = null;
        public AxTabControl AxTabControlMain
        {
            get { return _axTabControlMain; }
            set { _axTabControlMain = value; }
        }

        /// <summary>
        /// Adds a tab for a registered component window. The program ID is lower-cased to match the
        /// TabWindows keys, so "MPODS.Application" finds TabIndex 1 and the caption "Operating
        /// &amp;Deflection Shapes". A null handle or empty ID returns without change. An unknown ID
        /// throws KeyNotFoundException, which the catch logs, so no tab is added.
        /// </summary>
        public void AddNewComponentToTabControl(string strProgId, int? nHandle)
        {
            try
            {
                if (!nHandle.HasValue || string.IsNullOrEmpty(strProgId)) return;
                var newProgId = strProgId.ToLower();

                // TabIndex is used both as the insert position and as the last InsertItem
                // argument, and the handle is passed as the third argument.
                var newTabItem = _axTabControlMain.InsertItem(TabWindows[newProgId].TabIndex, TabWindows[newProgId].Caption, nHandle.Value, TabWindows[newProgId].TabIndex);
                // The Tag holds the TabIndex so RemoveFromTabControl can match this tab later by
                // value instead of by position, which shifts as tabs are added and removed.
                newTabItem.Tag = TabWindows[newProgId].TabIndex;
                newTabItem.Selected = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Removes the tab whose Tag equals the registered TabIndex of the given program ID;
        /// unknown or empty IDs return early. Any exception, such as a null ID or a tab whose Tag
        /// is not an int, is logged rather than thrown.
        /// </summary>
        public void RemoveFromTabControl(string strProgId)
        {
            try
            {
                var newProgId = strProgId.ToLower();
                if (string.IsNullOrEmpty(newProgId) || !TabWindows.ContainsKey(newProgId)) return;

                // The scan stops at the first match, so at most one tab is removed per call.
                for (int i = 1; i < AxTabControlMain.ItemCount; i++)
                {
                    if ((int)AxTabControlMain.Item(i).Tag == TabWindows[newProgId].TabIndex)
                    {
                        AxTabControlMain.RemoveItem(i);
                        Logger.Debug("RemoveFromTabControl: RemoveItem " + TabWindows[newProgId].Caption);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public INetLicensing Licenses
        {
            get { return licenses; }
        }

        public bool IsActionStatusHandlerSilent
        {
            get { return isActionStatusHandlerSilent; }
            set { isActionStatusHandlerSilent = value; }
        }

        /// <summary>
        /// Asks the license object about one feature number, passing the current tick count both as
        /// the time value and as the starting value of lResult. Returns false when no license
        /// object is loaded, and true only when Method22 returns true.
        /// </summary>
        public bool IsLicensed(int iFeature)
        {
            bool bIsLicensed = false;
            int lTime = Environment.TickCount;
            int lResult = Environment.TickCount;
            if (null != licenses)
            {
                if (licenses.Method22(iFeature, "2001", lTime, ref lResult))
                    bIsLicensed = true;
            }
            return bIsLicensed;
        }

        public bool IsAcquisitionLicensed()
        {
            bool bIsLicensed = false;
            if (null != licenses)
            {
                // Short-circuit OR: the first licensed feature ends the checks. With feature 23
                // licensed only one Method22 call is made, while six unlicensed features cost six
                // calls.
                if (IsLicensed(23) || IsLicensed(39) || IsLicensed(40) || IsLicensed(59) || IsLicensed(60) || IsLicensed(65))
                    bIsLicensed = true;
            }
            return bIsLicensed;
        }

        public bool IsPostProcessingLicensed()
        {
            bool bIsLicensed = false;
            if (null != licenses)
            {
                if (IsLicensed(8))
                    bIsLicensed = true;
            }
            return bIsLicensed;
        }

        public INetProjectWatcher WorkingProject
        {
            get { return projectWatcher; }
        }

        public INetProjectWatcher UserProgramDirectory
        {
            get { return userProgramWatcher; }
        }

        public INetProjectWatcher UserAddinsDirectory
        {
            get { return _NetUserAddinsWatcher; }
        }

        public INetAcquisitionAutomation Acquisition
        {
            get { return acquisition; }
        }

        public INetSetup DefaultSetup
        {
            get { return _DefaultSetup; }
            set { _DefaultSetup = value; }
        }

        public INetMainframe Mainframe
        {
            get { return netMainframe; }
            set { netMainframe = value; }
        }

        /// <summary>
        /// Drops the closed page's component from the collection by name; Remove takes its key as a
        /// ref object, hence the local copy. Pages with a null or empty name are ignored.
        /// </summary>
        public void NetComponentPageClosedEvent_OnPageClosed(object sender, INetPageViewerPageClosedEventsArgs e)
        {
            if (!string.IsNullOrEmpty(e.ComponentName))
            {
                object componentName = e.ComponentName;
                Components.Remove(ref componentName);
            }
        }

        /// <summary>
        /// Returns null until a mainframe has been assigned, as Toolbars and Menus below also do.
        /// </summary>
        public object TabSetupToolBars
        {
            get
            {
                object toolbars = null;
                if (null != netMainframe)
                    toolbars = netMainframe.TabSetupToolbar;
                return toolbars;
            }
        }

        public INetMainframeToolbars Toolbars
        {
            get { return null != netMainframe ? netMainframe.Toolbars : null; }
        }

        public INetMainFrameMenus Menus
        {
            get { return null != netMainframe ? netMainframe.Menus : null; }
        }

        public INetModules Components
        {
            get { return components; }
        }


        /// <summary>
        /// Registry of tab-hosted components keyed by lower-case program ID; callers lower-case
        /// their input before lookup, so keys must stay lower-case. TabIndex serves as insert
        /// position and as the tab Tag, so each entry needs a distinct TabIndex for removal to find
        /// the right tab.
        /// </summary>
        public Dictionary<string, (string Caption, string IconFile, int TabIndex, int ModuleType)> TabWindows { get; } = new Dictionary<string, (string Caption, string IconFile, int TabIndex, int ModuleType)>
        {
            {"mpods.application", ("Operating &Deflection Shapes", @"SOA.ico", 1, 3)},
            {"mpsdofanalysis.application", ("SDOF Analysis", @"SOA.ico",2, 3)},
            {"mpmdofanalysis.application", ("MDOF Analysis",  @"SOA.ico",13, 3)},
            {"mp_soundpower_iso9614.application", ("So&und Power", @"Sound Power.ico",3, 3)},
            {"mp_soa_editor_geometry.application", ("&Geometry Editor", @"geometryWizard.ico",4, 3)},
            {"mpcalculatortool.application", ("&Calculator", @"calculator.ico",5, 0)},
            {"mp_soa_wiz_mimosinefrf.application", ("Mimo Sin&e FRF", @"SOA.ico",6, 3)},
            {"mp_soa_wiz_massprops.application", ("M&ass Properties", @"SOA.ico",7, 1)},
            {"mp_soa_ui_rpmextractor.application", ("RPM E&xtractor", @"SOA.ico",8, 3)},
            {"mpmeasurementseditor.application", ("Measurements Editor",@"SOA.ico", 9, 3)},
            {"mpmodepropertiesviewer.application", ("Mode Properties Viewer",@"SOA.ico", 10, 3)},
            {"mp_soa_tool_audio.application", ("&Audio Replay", @"Audio.ico", 12, 3)},
            {"mpcirclefit.application", ("Circle Fit Analysis", @"SOA.ico", 14, 3)},
        };

        /// <summary>
        /// Maps each tool panel to a pair of names, the second of which follows a button naming
        /// pattern.
        /// </summary>
        public Dictionary<eToolPanels, Tuple<string, string>> ToolWindows { get; } = new Dictionary<eToolPanels, Tuple<string, string>>
        {
            {eToolPanels.OverloadWnd, Tuple.Create("OverloadBar","BtnOverloadBar")},
            {eToolPanels.TriggeringWnd,  Tuple.Create("Triggering","BtnTriggeringWindow")},
            {eToolPanels.ThroughputWnd, Tuple.Create("Throughput","BtnThroughputWindow")},
            {eToolPanels.RpmWnd, Tuple.Create("Tachometer","BtnTachometer")},
            {eToolPanels.SourcesControlWnd, Tuple.Create("Sources","BtnSourcesWindow")},
            {eToolPanels.SequencingWnd, Tuple.Create("Sequencing","BtnSequencingWindow")},
            {eToolPanels.DigitalsControlWnd, Tuple.Create("Digitals","BtnDigitalsWindow")},
            {eToolPanels.NodesInfoWnd, Tuple.Create("Nodes","BtnNodesWindow")}
        };

        INetSetup _DefaultSetup = null;

        INetModules components = null;
        INetMainframe netMainframe = null;
        int _MainframeHwnd = 0;
        INetLicensing licenses = null;
        bool cleanViewerHosterInProgress = false;
        INetAcquisitionAutomation acquisition = null;
        List<(string ProgId, int Handle, bool IsPrimaryUnit)> canDeviceInformations = new List<(string ProgId, int Handle, bool IsPrimaryUnit)>();

        MemoryMappedFile _ApplicationPathNameSharedMemory = null;
        CUnManagedSetupSqLiteWrapper unManagedSetupSqLite;
        string logfilePath;
        CNetProjectWatcher projectWatcher = null;
        CNetProjectWatcher userProgramWatcher = null;
        CNetProjectWatcher _NetUserAddinsWatcher = null;
        CNetMainLayout _NetMainLayout = null;
        bool isActionStatusHandlerSilent = false;
        public IsInsideComponentEvent _IsInsideComponentEvent = null;
        public MainWindowActionsEvent _MainWindowActionsEvent = null;

        List<AcquisitionToolType> componentAcquisitionTypes = new List<AcquisitionToolType>();
        #endregion

        #region Constructor/Destructor
        public CNetManager()
        {
            Initialize();
        }

        /// <summary>
        /// Stop already runs Dispose(true), so the following Dispose(false) does no further work,
        /// since only the disposing branch releases anything.
        /// </summary>
        ~CNetManager()
        {
            Stop();

            Dispose(false);
        }
        #endregion Constructor/Destructor

        #region Protected Member Functions

        /// <summary>
        /// Explicit disposal; suppressing finalization keeps the finalizer from running Stop again
        /// later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases held services only when bDisposing is true. Each reference is set to null after
        /// release, so a second call finds nothing left and skips every step. For example, Stop
        /// followed by Dispose hands the license features back only once.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing == true)
            {
                // Release any resouces that have been created.

                if (null != _DefaultSetup)
                    _DefaultSetup = null;
                if (null != acquisition)
                    acquisition = null;

                _IsInsideComponentEvent = null;

                _MainWindowActionsEvent = null;

                // With a network license the held features are handed back before the license
                // object goes away. The application is flagged as terminated, each feature is
                // passed to Method29 with one shared time stamp, and then the token is released
                // and the alert receiver deactivated.
                if (null != licenses)
                {
                    bool bIsNetApplication = false;
                    if (licenses.IsNetLicense() == true)
                        bIsNetApplication = true;

                    if (bIsNetApplication == true)
                    {
                        int lResult = 0;
                        int lTime = Environment.TickCount;
                        licenses.FlagApplicationTerminated();
                        licenses.Method29(10/*ACQUISITION*/, "2001", lTime, ref lResult);
                        licenses.Method29(48/*MAINFRAME_LICENSE_ACQUISITION*/, "2001", lTime, ref lResult);
                        licenses.Method29(77/*MAINFRAME_LICENSE_SYSTEM_ID*/, "2001", lTime, ref lResult);
                        licenses.Method29(85/*MAINFRAME_LICENSE_ACQUISITION_PLUS*/, "2001", lTime, ref lResult);
                        licenses.Method29(86/*MAINFRAME_LICENSE_LXI*/, "2001", lTime, ref lResult);
                        licenses.Method29(88/*MAINFRAME_LICENSE_ACQUISITION_PLUS_MULTI_DEVICE*/, "2001", lTime, ref lResult);

                        // Abort all pending transactions, if any...
                        licenses.ReleaseToken();
                        licenses.DeactivateAlertReceiver();
                    }

                    ((IDisposable)licenses).Dispose();
                    licenses = null;
                }

                // Each watcher is stopped first and its reference cleared afterwards.
                if (null != projectWatcher)
                {
                    projectWatcher.Stop();
                    projectWatcher = null;
                }

                if (null != userProgramWatcher)
                {
                    userProgramWatcher.Stop();
                    userProgramWatcher = null;
                }

                if (null != _NetUserAddinsWatcher)
                {
                    _NetUserAddinsWatcher.Stop();
                    _NetUserAddinsWatcher = null;
                }

                // The wrapper is released only when present, but the field is cleared in both
                // cases.
                if (unManagedSetupSqLite != null)
                    unManagedSetupSqLite.Release();
                unManagedSetupSqLite = null;
            }
        }

        #endregion Protected Member Functions

        #region Private Member Functions

        #region Interface Implementation
        /// <summary>
        /// Puts the manager back into its empty state: a new module collection bound to this
        /// manager, and null acquisition, setup, license, watcher, event and mainframe references.
        /// Always returns true.
        /// </summary>
        public bool Initialize()
        {
            bool bSuccessful = false;

            // Create NetModules

            components = new CNetModules(this);

            acquisition = null;
            _DefaultSetup = null;
            licenses = null;
            projectWatcher = null;
            userProgramWatcher = null;
            _NetUserAddinsWatcher = null;
            _IsInsideComponentEvent = null;
            _MainWindowActionsEvent = null;
            netMainframe = null;

            bSuccessful = true;


            return bSuccessful;
        }

        #endregion //Interface Implementation

        /// <summary>
        /// Handles the license layer ending. A new top-most form owns the message box so it shows
        /// above other windows, the event is logged, and the main window is closed when one exists.
        /// </summary>
        private void LicenseLayerHeartbeat()
        {
            System.Windows.Forms.MessageBox.Show(new System.Windows.Forms.Form { TopMost = true }, "LicenseLayer has terminated without specific reason, the application will close.");

            Logger.Error("LicenseLayer has terminated without specific reason, the application will close.");
            if (null != netMainframe)
            {
                if (null != netMainframe.Window)
                    netMainframe.Window.Close();
            }
        }

        /// <summary>Starts the viewer and enables the interface to be accessed</summary>
        public bool StartViewer()
        {
            // Creates the project watcher and drops any license reference. The result is whatever
            // creating the application path shared memory returns.
            projectWatcher = new CNetProjectWatcher();
            licenses = null; // Reset Licenses (otherwise there could be a leak)   

            return CreateApplicationPathNameSharedMemory();
        }

        public bool StopViewer()
        {
            return Stop();
        }

        /// <summary>Stops the viewer and releases the interface</summary>
        public bool Stop()
        {
            Logger.Debug(" ");
            // Errors while closing components are logged and do not halt shutdown. The shared
            // memory is still closed and Dispose(true) still runs, so Stop returns true whenever
            // it reaches its end.
            bool bIsSuccessful = false;
            // Close all components    
            try
            {
                CloseAllComponents();
            }
            catch (Exception ex)
            {
                Logger.Error($"Exception while Stop() {ex}");
            }

            CloseApplicationPathNameSharedMemory();

            Dispose(true);

            bIsSuccessful = true;

            return bIsSuccessful;
        }

        /// <summary>
        /// Returns null when IsInsideComponent returns true for the program ID with empty extra
        /// arguments. Otherwise it forwards to the six-argument overload with the same empty
        /// strings.
        /// </summary>
        public IComponentInterface CreateComponent(string strProgId, bool visible = true)
        {
            if (IsInsideComponent(strProgId, "", "", "", "")) return null;
            return CreateComponent(strProgId, visible, "", "", "", "");
        }
        #endregion Private Member Functions

    }

}
