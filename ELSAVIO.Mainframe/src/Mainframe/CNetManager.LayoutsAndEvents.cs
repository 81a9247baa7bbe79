/*
 * Handles layout storage in the project's SQLite database, event subscription and raising for
 * tools and controls, RPM form setup and loading the default measurement setup. Layouts go both
 * ways through an XML file: loading queries the layouts table and writes the first match to that
 * file, and saving first writes the live layout to the file and then stores the file in the
 * database. Every Add method unsubscribes before subscribing, and the acquisition Invoke methods
 * raise nothing unless ToolUsesAcquisition is set. ConfigureDefaultSetup locks input on the main
 * window while it reads the setup, reconciles its sample frequency or post processing file, and
 * writes it back, and it may restart itself with the creator default setup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CALDAZA;
using ELSAVIO;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.Mainframe;
using tallaTra;
using mpNetDispatch;
using pelsaVio;
using zalteNia;
using lorbeVio;
using solviRa;
using XtremeCommandBars;
using XtremeDockingPane;
using XtremeSuiteControls;
using Timer = System.Windows.Forms.Timer;

namespace ELSAVIO.Mainframe
{
    public partial class CNetManager : INetManager, IDisposable 
    {
        #region private methods

        /// <summary>
        /// Sends the offline snapshot request event to each component whose ProgId matches a file
        /// based viewer. Returns true whenever the Components collection is not empty, even if no
        /// component matched, and false when it is empty.
        /// </summary>
        private bool DoViewersOfflineSnapshotRequest()
        {
            bool a = false;
            IComponentInterface comp;
            string progID = string.Empty;
            List<string> lstViewerProgIDs = new List<string>();
            long i = 0;
            object p = new CEventParameter();
            object p1 = new CEventParameter();
            // pFalse is the only parameter given a type and value, and it goes in the second
            // argument slot of OnEvent. The other slots get untyped CEventParameter objects.
            object pFalse = new CEventParameter();
            ((dynamic)pFalse).Type = netEventParameterType.EVENT_BOOLEAN;
            ((dynamic)pFalse).Value = -1;

            //List of file based viewer tools
            lstViewerProgIDs.Add("mp_soa_ui_chart.application");
            // Matching uses the lowercased ProgId, so the entries in this list must also be
            // lowercase.
            lstViewerProgIDs.Add("mp_soa_ui_multicharts.application");
            //Loop through components 
            if (Components.Count() > 0)
            {
                // The collection is indexed from 1 to Count inclusive. For example, with 3
                // components the loop visits 1, 2 and 3.
                for (i = 1; i <= Components.Count(); i++)
                {
                    // Item takes its index as an object by ref, so the long counter is boxed into
                    // k on each pass.
                    object k = i;
                    comp = Components.Item(ref k);
                    if (comp != null)
                    {
                        progID = comp.ProgId;
                        // Lowercasing makes the match ignore case, so a component reporting any
                        // casing of a listed id still receives the event.
                        progID = progID.ToLower();
                        if (!string.IsNullOrEmpty(progID))
                        {
                            if (lstViewerProgIDs.Contains(progID))
                            {
                                // p1 and the shared p fill the remaining argument slots without a
                                // type or value, and the same p instance is passed eight times.
                                comp.OnEvent(ManagerEvent.MM_EVENT_OFFLINESNAPSHOTREQUESTS, ref p1, ref pFalse, ref p, ref p, ref p, ref p, ref p, ref p, ref p, ref p);
                            }
                        }
                        comp = null;
                    }
                }
                a = true;
            }
            return a;
        }
        #endregion

        /// <summary>
        /// Returns the name of the layout written to the XML file. Returns "" when no row comes
        /// back, or when any step throws, after the error is logged. Empty arguments fall back to
        /// the configured current layouts file and the reference database.
        /// </summary>
        public string LoadLayoutFromCurrentProject(string strDatabase = "", string strLayoutName = "", string strXMLFileName = "")
        {
            CNetSqLiteDatabase database = null;
            string layoutName = "";
            string filename = string.IsNullOrEmpty(strXMLFileName) ? RegistryItem.ConfigDefaultsCurrentLayoutsFile : strXMLFileName;
            // The target file is deleted first, so a stale layout from an earlier call cannot be
            // taken as this call's result when no row is written.
            if (File.Exists(filename)) File.Delete(filename);

            if (string.IsNullOrEmpty(strDatabase)) strDatabase = DBH.GetDatabaseFilenameFromReferenceDB();
            try
            {
                database = new CNetSqLiteDatabase();
                // Initialize or Connect failures are turned into exceptions so that they reach the
                // catch block, get logged and return "", while finally still closes the database.
                if (!database.Initialize()) throw new Exception("SqLiteDatabase.Initialize");
                if (!database.Connect(strDatabase)) throw new Exception("SqLiteDatabaseSource.Connect: " + strDatabase);

                //Get all layout data for the given database
                List<string> dateFrom = new List<string>();
                List<string> dateTo = new List<string>();
                List<string> layoutNames = new List<string>();
                List<string> checksums = new List<string>();

                // The first query pairs "_Name" in layoutNames with the requested layout name in
                // checksums. When no name is given, the "this_is_the_current_layout" placeholder
                // is used instead.
                layoutNames.Add("_Name");
                checksums.Add(string.IsNullOrEmpty(strLayoutName) ? "this_is_the_current_layout" : strLayoutName);

                CNetSqLiteQueries sqliteQueries = database.Layouts.BuildSqlQueries(dateFrom, dateTo, layoutNames, checksums);
                CNetSqLiteQueryResults sqliteResults = database.Layouts.GetSqLiteResults(sqliteQueries);
                // When the named query returns nothing, it is rebuilt with all four filter lists
                // empty, and the first row of that second result set is used instead.
                if (sqliteResults.Count == 0)
                {
                    dateFrom.Clear();
                    dateTo.Clear();
                    layoutNames.Clear();
                    checksums.Clear();
                    sqliteQueries = database.Layouts.BuildSqlQueries(dateFrom, dateTo, layoutNames, checksums);
                    sqliteResults = database.Layouts.GetSqLiteResults(sqliteQueries);
                }
                // Only the first result is written to the file and its name returned; the break
                // ends the loop after one row.
                foreach (CNetSqLiteQueryResult result in sqliteResults)
                {
                    //We are only going to look for the first value returned, we only need 1
                    CNetSqLiteLayouts.CManagedSqLiteLayout sqliteLayout = database.Layouts.WriteDatToXML(result, filename);
                    layoutName = sqliteLayout.Name;
                    break;
                }
                return layoutName;
            }
            catch (Exception e)
            {
                Logger.Error(e, 3140, "LoadLayoutFromCurrentProject");
                return "";
            }
            finally
            {
                // Runs on every path, including a failed Initialize or Connect, so the connection
                // is released before the method returns.
                if (database != null) database.Close();
            }
        }

        /// <summary>
        /// Writes the live layout to the XML file through LayoutSave, then stores that file in the
        /// database. When bAdd is false it updates the existing layout; when true it adds a new one
        /// and refreshes the layouts section of the project browser. Returns silently if LayoutSave
        /// fails, and exceptions are logged, not rethrown.
        /// </summary>
        public void SaveCurrentLayoutToProject(string xmlFile = "", string strLayoutName = "", string strDatabase = "", bool bAdd = false, bool bEdit = true)
        {
            CNetSqLiteDatabase database = null;
            try
            {
                if (string.IsNullOrEmpty(strDatabase)) strDatabase = DBH.GetDatabaseFilenameFromReferenceDB();
                if (string.IsNullOrEmpty(xmlFile)) xmlFile = RegistryItem.ConfigDefaultsCurrentLayoutsFile;

                // Writes all options and attributes plus the control flag. A false result stops
                // the method before any database object is created.
                if (!LayoutSave(eLayoutOptions.All,
                    eLayoutFlags.WriteCurrentVersionAttributes | eLayoutFlags.WriteStandardAttributes | eLayoutFlags.WriteOptions |
                    eLayoutFlags.Control, xmlFile, -1)) return;

                database = new CNetSqLiteDatabase();
                // The update path passes strLayoutName as given, even when it is empty.
                if (!bAdd)
                {
                    // update current layout
                    database.UpdateLayoutData(xmlFile, strLayoutName, strDatabase);
                }
                else
                {
                    // add new layout
                    string layoutId = database.AddLayout(xmlFile, strLayoutName, strDatabase);
                    // bEdit chooses what the browser refresh is given: the new layout id when
                    // true, the database filename when false.
                    if (bEdit) CNetManagerOperations.RefreshBrowser(this, ProjectBrowserSectionType.eLayouts, ProjectBrowserActionType.Refresh, layoutId);
                    else CNetManagerOperations.RefreshBrowser(this, ProjectBrowserSectionType.eLayouts, ProjectBrowserActionType.Refresh, strDatabase);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 3190, "SaveCurrentLayoutToProject");
            }
            finally
            {
                if (database != null) database.Close();
            }
        }

        /// <summary>
        /// The result comes only from saving a new CreateLayout() object to strFilename with the
        /// given flags. layoutOptions and nPaneId do not reach that call.
        /// </summary>
        public bool LayoutSave(eLayoutOptions layoutOptions, eLayoutFlags layoutFlags, string strFilename, int nPaneId = -1)
        {
            bool ok = false;
            ok = CreateLayout().Save(strFilename, layoutFlags);
            return ok;
        }

        public string LogfilePath
        {
            get
            {
                return this.logfilePath;
            }
            set
            {
                this.logfilePath = value;
            }
        }
        #region methods

        /// <summary>
        /// Does nothing when no reference database path is configured or the file is missing;
        /// otherwise every table in it is dropped.
        /// </summary>
        public void DropAllTablesReferenceDatabase()
        {
            string strFilePathNameReferenceDB = RegistryItem.ReferenceDatabaseFile;
            if (string.IsNullOrEmpty(strFilePathNameReferenceDB) || !File.Exists(strFilePathNameReferenceDB)) return;
            DBH.DropAllTables(strFilePathNameReferenceDB);
        }

        #endregion

        public bool RetrieveOnlineSavedMeasurementsNeededByExternalTool { get; set; }

        #region events
        /// <summary>
        /// Calls Remove first, so calling Add twice for the same object leaves one subscription and
        /// the handler runs once per event. If the object does not implement
        /// IAcquisitionNotification, the cast throws and the error is logged. Remove logs that
        /// failure as well, so it is recorded twice and nothing is subscribed.
        /// </summary>
        public void AddAcquisitionButtonEnabledChanged(System.Object classAsObject)
        {
            try
            {
                RemoveAcquisitionButtonEnabledChanged(classAsObject);
                Logger.Info(string.Format("Add {0}", classAsObject.GetType().Name));
                IAcquisitionNotification handler = (IAcquisitionNotification)classAsObject;
                AcquisitionButtonEnabledChanged += new EventHandler<IAcquisitionButtonsEventArgs>(handler.HandleAcquisitionButtonEnabledChanged);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3296, "AddAcquisitionButtonEnabledChanged");
            }
        }

        /// <summary>
        /// Unsubscribing works because a new delegate for the same target and method matches the
        /// stored one. Removing a handler that was never added leaves the event unchanged.
        /// </summary>
        public void RemoveAcquisitionButtonEnabledChanged(System.Object classAsObject)
        {
            try
            {
                Logger.Info(string.Format("Remove {0}", classAsObject.GetType().Name));
                IAcquisitionNotification handler = (IAcquisitionNotification)classAsObject;
                AcquisitionButtonEnabledChanged -= new EventHandler<IAcquisitionButtonsEventArgs>(handler.HandleAcquisitionButtonEnabledChanged);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3310, "RemoveAcquisitionButtonEnabledChanged");
            }
        }

        /// <summary>
        /// Uses the same remove-then-add pattern as the acquisition events. The object must
        /// implement INodeControlStatusChange.
        /// </summary>
        public void AddNodeControlEvent(System.Object classAsObject)
        {
            try
            {
                RemoveNodeControlEvent(classAsObject);
                Logger.Info(string.Format("Add {0}", classAsObject.GetType().Name));
                INodeControlStatusChange handler = (INodeControlStatusChange)classAsObject;
                NodeControlStatusChange += new EventHandler<IntegerEventArgs>(handler.HandleNodeControlStatusChange);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3328, "AddNodeControlEvent");
            }
        }

        public void RemoveNodeControlEvent(System.Object classAsObject)
        {
            try
            {
                Logger.Info(string.Format("Remove {0}", classAsObject.GetType().Name));
                INodeControlStatusChange handler = (INodeControlStatusChange)classAsObject;
                NodeControlStatusChange -= new EventHandler<IntegerEventArgs>(handler.HandleNodeControlStatusChange);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3342, "RemoveNodeControlEvent");
            }
        }

        /// <summary>
        /// update the GUI on Mainframe
        /// </summary>
        public void InvokeAcquisitionButtonsEvent(string button, bool enabled)
        {
            try
            {
                // Nothing is raised for tools that do not use acquisition. If a handler throws,
                // the remaining handlers in the invocation list are skipped, and the exception is
                // logged here.
                if (!ToolUsesAcquisition) return;
                if (AcquisitionButtonEnabledChanged != null)
                {
                    AcquisitionButtonEnabledChanged(this, new AcquisitionButtonsEventArgs(button, enabled));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 3361, "InvokeAcquisitionButtonsEvent");
            }
        }

        /// <summary>
        /// Unlike the acquisition Invoke methods, this one has no ToolUsesAcquisition check and no
        /// try/catch, so a handler exception reaches the caller.
        /// </summary>
        public void InvokeNodeControlEvent(int status)
        {
            if (NodeControlStatusChange != null)
            {
                NodeControlStatusChange(this, new IntegerEventArgs(status));
            }
        }
        #endregion

        #region RPM Form
        public void InitializeRpmForm()
        {
            try
            {
                IFormRpm frmRpm = Mainframe.RpmForm;
                // Off the UI thread, the method calls itself again on the form's thread through
                // the blocking Invoke and returns. In that second call InvokeRequired is false, so
                // the initialization runs once, on the UI thread.
                if (frmRpm.InvokeRequired)
                {
                    var d = new MethodInvoker(InitializeRpmForm);
                    frmRpm.Invoke(d);
                    return;
                }
                // The as cast gives null when FindPane returns something other than a Pane, and
                // that null is passed to Initialize together with DefaultSetup.
                XtremeDockingPane.Pane pane = Mainframe.MainDockingPaneManager.FindPane(10) as XtremeDockingPane.Pane;
                frmRpm.Initialize(DefaultSetup, pane);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3390, "InitializeRpmForm");
            }
        }
        #endregion

        public void ResetOverloadWindow()
        {

        }

        public void SendActionStatus(INetActionStatusInfo info)
        {

        }

        public void SendOverallStatus(INetOverallInfo info)
        {

        }

        public void SendAveragesStatus(INetAveragesInfo info)
        {

        }

        public void ShowTriggeringPane(bool visible)
        {

        }

        public void AddCurrentRpmsChangedEvent(object classAsObject)
        {

        }

        public void RemoveCurrentRpmsChangedEvent(object classAsObject)
        {

        }

        public void UpdateNodesInfoPanel(string node)
        {

        }

        public IUnManagedSetupSqLiteWrapper UnManagedSetupSqLiteWrapper
        {
            // Created on first access and stored in unManagedSetupSqLite, so later calls and the
            // setup read and write calls share one instance.
            get { return unManagedSetupSqLite ?? (unManagedSetupSqLite = new CUnManagedSetupSqLiteWrapper()); }
        }

        public void InvokeAcquisitionStarted()
        {
            try
            {
                // Same guard as InvokeAcquisitionButtonsEvent: nothing is raised for tools that do
                // not use acquisition, and handler exceptions are logged.
                if (!ToolUsesAcquisition) return;
                if (AcquisitionStarted != null) AcquisitionStarted(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3537, "InvokeAcquisitionStarted");
            }
        }

        /// <summary>
        /// Remove-then-add keeps one HandleAcquisitionStarted subscription per object.
        /// </summary>
        public void AddAcquisitionStartedEvent(System.Object classAsObject)
        {
            try
            {
                RemoveAcquisitionStartedEvent(classAsObject);
                Logger.Info(string.Format("Add {0}", classAsObject.GetType().Name));
                IAcquisitionNotification handler = (IAcquisitionNotification)classAsObject;
                AcquisitionStarted += new EventHandler(handler.HandleAcquisitionStarted);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3554, "AddAcquisitionStartedEvent");
            }
        }

        public void RemoveAcquisitionStartedEvent(System.Object classAsObject)
        {
            try
            {
                Logger.Info(string.Format("Remove {0}", classAsObject.GetType().Name));
                IAcquisitionNotification handler = (IAcquisitionNotification)classAsObject;
                AcquisitionStarted -= new EventHandler(handler.HandleAcquisitionStarted);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3568, "RemoveAcquisitionStartedEvent");
            }
        }

        public void InvokeAcquisitionStopped()
        {
            try
            {
                // Same guard and logging as InvokeAcquisitionStarted.
                if (!ToolUsesAcquisition) return;
                if (AcquisitionStopped != null) AcquisitionStopped(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3584, "InvokeAcquisitionStopped");
            }
        }

        /// <summary>
        /// Remove-then-add keeps one HandleAcquisitionStopped subscription per object.
        /// </summary>
        public void AddAcquisitionStoppedEvent(System.Object classAsObject)
        {
            try
            {
                RemoveAcquisitionStoppedEvent(classAsObject);
                Logger.Info(string.Format("Add {0}", classAsObject.GetType().Name));
                IAcquisitionNotification handler = (IAcquisitionNotification)classAsObject;
                AcquisitionStopped += new EventHandler(handler.HandleAcquisitionStopped);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3601, "AddAcquisitionStoppedEvent");
            }
        }

        public void RemoveAcquisitionStoppedEvent(System.Object classAsObject)
        {
            try
            {
                Logger.Info(string.Format("Remove {0}", classAsObject.GetType().Name));
                IAcquisitionNotification handler = (IAcquisitionNotification)classAsObject;
                AcquisitionStopped -= new EventHandler(handler.HandleAcquisitionStopped);
            }
            catch (Exception e)
            {
                Logger.Error(e, 3615, "RemoveAcquisitionStoppedEvent");
            }
        }

        /// <summary>
        /// Loads the setup into DefaultSetup, configures it through ConfigureSetup and writes it
        /// back to the database. Input on the main window stays blocked until the finally block
        /// runs. Exceptions are not caught here and reach the caller after input is unblocked. When
        /// setupId is empty, the database's default setup is marked and its id is returned through
        /// the ref.
        /// </summary>
        public bool ConfigureDefaultSetup(string databaseFilename, string projectId, ref string setupId)
        {
            Logger.Info("Begin ConfigureDefaultSetup");
            bool ok;
            Logger.Info("ConfigureAcquisitionProcesses  - Begin");
            IntPtr wnd = new IntPtr(ExeCOMServer.Instance.MainWindowHandle);

            try
            {
                CNetInputLocker.Block(wnd, true);
                // Ensures there is an object to Clean; the cleaned instance is then replaced by
                // the one read from the database.
                if (DefaultSetup == null) DefaultSetup = new CNetSetup();
                DefaultSetup.Clean();
                Logger.Info("ConfigureAcquisitionProcesses  - DefaultSetup is now cleaned");
                if (string.IsNullOrEmpty(setupId))
                {
                    DBH.SetDefaultSetup(databaseFilename);
                    setupId = DBH.GetDefaultSetupId(databaseFilename);
                }
                DefaultSetup = CNetManagerOperations.ReadNetSetupFromDatabase(databaseFilename, setupId, UnManagedSetupSqLiteWrapper);
                if (DefaultSetup == null)
                {
                    Logger.Error("ConfigureAcquisitionProcesses  - ReadNetSetupFromDatabase failed");
                    return false;
                }
                // A setup read with Geometry set is switched to Impact: Geometry is cleared and
                // Impact activated.
                if (DefaultSetup.Geometry)
                {
                    DefaultSetup.Geometry = false;
                    DefaultSetup.Impact.Activated = true;
                }
                // add first to make sure we have a valid sample frequency
                Acquisition.CurrentHardwareInfo.SampleFrequency = DefaultSetup.Acquisition.SampleFrequency;

                if (!DefaultSetup.PostProcessing.Activated)
                {
                    // Assigning the frequency to the hardware info may change it to a value the
                    // hardware supports. For example, if 50000 is requested and 51200 is read
                    // back, the setup adopts 51200 so the setup and the hardware agree.
                    if (DefaultSetup.Acquisition.SampleFrequency != Acquisition.CurrentHardwareInfo.SampleFrequency)
                    {
                        Logger.Debug(
                            string.Format(
                                "Requested sample frequency {0} changed to supported sample frequency {1}",
                                DefaultSetup.Acquisition.SampleFrequency, Acquisition.CurrentHardwareInfo.SampleFrequency));
                        DefaultSetup.Acquisition.SampleFrequency = Acquisition.CurrentHardwareInfo.SampleFrequency;
                    }
                }
                else
                {
                    bool switchToCreatorDefault = false;
                    if (string.IsNullOrEmpty(DefaultSetup.PostProcessing.Filename))
                    {
                        TopmostMessageBox.Show(
                            string.Format(
                                "Setup '{0}' doesn't contain a file for post processing.{1}{1}Switching to default 'measure' setup.",
                                DefaultSetup.Name, Environment.NewLine), "Post Processing Filename Missing");
                        switchToCreatorDefault = true;
                    }
                    else
                    {
                        // A post processing file that no longer exists at its stored path is
                        // looked for by file name in the database's folder. For example, a stored
                        // path ending in run.dat is retried as run.dat next to the database, and
                        // the setup keeps that path if the file is found there.
                        if (!File.Exists(DefaultSetup.PostProcessing.Filename))
                        {
                            string fname = Path.GetFileName(DefaultSetup.PostProcessing.Filename);
                            string dirpath = Path.GetDirectoryName(databaseFilename);
                            // fallback to same folder where the database exists
                            string corrected = Path.Combine(dirpath, fname);
                            if (!File.Exists(corrected))
                            {
                                TopmostMessageBox.Show(
                                    string.Format(
                                        "Post processing file '{0}' not found.{1}{1}Switching to default 'measure' setup.",
                                        DefaultSetup.PostProcessing.Filename, Environment.NewLine), "Post Processing Filename Missing");
                                switchToCreatorDefault = true;
                            }
                            else DefaultSetup.PostProcessing.Filename = corrected;
                        }
                    }
                    // The fallback marks the creator's default measure setup as default and
                    // restarts the whole method with it. It uses the project id from the reference
                    // database, not the projectId argument. The inner call locks and unlocks input
                    // itself before this call's finally block unlocks it again.
                    if (switchToCreatorDefault)
                    {
                        setupId = DBH.GetCreatorDefaultMeasureSetupId(databaseFilename);
                        DBH.SetDefaultSetup(databaseFilename, setupId);
                        ok = ConfigureDefaultSetup(databaseFilename, DBH.GetDatabaseProjectIdFromReferenceDB(), ref setupId);
                        CNetManagerOperations.RefreshBrowser(this, ProjectBrowserSectionType.eSetups, ProjectBrowserActionType.Refresh);
                        return ok;
                    }
                    // With post processing, the setup's frequency is applied to the hardware info
                    // again and is not compared with it.
                    Acquisition.CurrentHardwareInfo.SampleFrequency = DefaultSetup.Acquisition.SampleFrequency;
                }
                // The ref parameter needs an INetSetup variable, so DefaultSetup is copied into a
                // local. The database write that follows uses DefaultSetup, not this local.
                INetSetup upsss = DefaultSetup;
                if (!(ConfigureSetup(databaseFilename, projectId, DefaultSetup.DatabaseId, ref upsss)))
                {
                    Logger.Error("ConfigureDefaultSetup  - ConfigureSetup failed");
                    return false;
                }
                CNetManagerOperations.WriteNetSetupToDatabase(DefaultSetup, databaseFilename, projectId, UnManagedSetupSqLiteWrapper);
                ok = true;
            }
            finally
            {
                CNetInputLocker.Block(wnd, false);
            }
            Logger.Info("ConfigureAcquisitionProcesses  - End");
            if (!ok) Logger.Error("ConfigureDefaultSetup ends with false");
            else Logger.Info("ConfigureDefaultSetup succeeded");

            return ok;
        }

        /// <summary>
        /// Starts with a null setup that the four-argument overload fills through ref. Returns
        /// false if configuration fails or leaves it null; otherwise returns the result of writing
        /// it to the database.
        /// </summary>
        public bool ConfigureSetup(string databaseFilename, string projectId, string setupId)
        {
            INetSetup upss = null;
            if (!(ConfigureSetup(databaseFilename, projectId, setupId, ref upss))) return false;
            if (upss == null) return false;
            return CNetManagerOperations.WriteNetSetupToDatabase(upss, databaseFilename, projectId, UnManagedSetupSqLiteWrapper);
        }
    }
}
