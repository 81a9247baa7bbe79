/*
 * Acts as the project browser's COM-visible component. It creates the browser form, answers
 * manager events and starts the recorder processing components. Refresh requests are turned into a
 * ProjectBrowserForm.ActionEventArgs and assigned to the form's Action. The calling thread then
 * waits at most 500 ms on that object's CountdownEvent, and the shared stopwatch times each
 * refresh. Recorder files are imported into the master database through an x86 COM layer inside
 * one transaction, and the browser is then told to insert them. Create must run before the refresh
 * events do anything, because it is what sets Form.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using mpNetDispatch;
using zalteNia;
using lorbeVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// AutoDual makes .NET generate a dual COM class interface from the public members, so adding,
    /// removing or reordering public members changes what existing COM callers bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("CD99EBEE-DA02-444b-882A-B424D3ADB034")]
    [ComVisible(true)]
    public class Component : ComponentBase, IComponentInterface
    {
        #region Fields

        /// <summary>
        /// Stays null until the first WriteProperties call, which builds it through
        /// PreparePersistencies; after that the same object is written every time.
        /// </summary>
        private CNetPersistencies _NetPersistencies;
        /// <summary>
        /// Shared by the two refresh branches of OnEvent to time each round trip to the form;
        /// AddRecorderLink declares its own local stopwatch with the same name, which hides this
        /// one.
        /// </summary>
        private Stopwatch sw = new Stopwatch();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// This is the value that the IComponentInterface.Version property and WriteProperties
        /// report.
        /// </summary>
        public Component()
        {
            base.Version = "v1.1";
        }

        #endregion Constructors

        #region Methods

        #region [Public]

        /// <summary>
        /// Component is set before Instance is read, so the form already finds this component when
        /// its instance is obtained; Create returns false only when Instance yields null.
        /// </summary>
        public override bool Create()
        {
            Logger.Debug(String.Empty);

            ProjectBrowserForm.Component = this;
            base.Form = ProjectBrowserForm.Instance;

            return (base.Form != null);
        }

        /// <summary>
        /// Event Function
        /// </summary>
        public void OnEvent(ManagerEvent managerEvent, ref object pvarEvent1, ref object pvarEvent2, ref object pvarEvent3, ref object pvarEvent4, ref object pvarEvent5, ref object pvarEvent6, ref object pvarEvent7, ref object pvarEvent8, ref object pvarEvent9, ref object pvarEvent10)
        {
            try
            {
                // The full parameter list is logged before the manager check, so even events that
                // are then ignored leave a trace.
                Logger.Debug(String.Format("{0}, Event: {1}, {2}", ProgId, managerEvent.ToString(), zalteNia.Events.GetParametersString(pvarEvent1, pvarEvent2, pvarEvent3, pvarEvent4, pvarEvent5, pvarEvent6, pvarEvent7, pvarEvent8, pvarEvent9, pvarEvent10)));

                // Without a manager no event is handled at all, including the application-exit
                // query.
                if (base.Manager == null)
                    return;

                // The "as" casts give null for any argument that is not a CEventParameter, instead
                // of throwing.
                var varEvent1 = pvarEvent1 as CEventParameter;
                var varEvent2 = pvarEvent2 as CEventParameter;
                var varEvent3 = pvarEvent3 as CEventParameter;
                var varEvent4 = pvarEvent4 as CEventParameter;

                // This is null when Form is unset (Create not run yet) or is some other kind of
                // window; the refresh branches check for that.
                var projectBrowserForm = base.Form as ProjectBrowserForm;

                switch (managerEvent)
                {
                    // CEventParameter is a reference object, so setting Type and Value here
                    // changes the object the caller passed in. The caller reads boolean true as
                    // this component's answer.
                    case ManagerEvent.MM_EVENT_APPLICATION_EXIT:
                        {
                            if (varEvent1 != null)
                            {
                                varEvent1.Type = netEventParameterType.EVENT_BOOLEAN;
                                varEvent1.Value = true;
                            }
                            break;
                        }

                    // Parameter 1 carries the section and parameter 3 the action, both as boxed
                    // integers; parameters 2 and 4 carry ids whose meaning depends on the
                    // section/action pair.
                    case ManagerEvent.MM_EVENT_REFRESH_PROJECTBROWSER:
                        {
                            if (varEvent1.Value == null || varEvent3.Value == null)
                            {
                                Logger.Warn(String.Format("MM_EVENT_REFRESH_PROJECTBROWSER: One or more of 'varEvent{{1|3}}.Value' are 'null': CHANGE THE INVOKATION PARAMETERS!"));
                                Logger.Warn(String.Format("  -> varEvent{{1|2|3}}.Value: {0}; {1}; {2}", varEvent1.Value, varEvent2.Value, varEvent3.Value));
                                break;
                            }

                            if (projectBrowserForm != null)
                            {
                                try
                                {
                                    // Each Value must unbox to the enum type. A value boxed as
                                    // another type throws InvalidCastException, which the catch
                                    // below logs, so no refresh happens.
                                    var section = (ProjectBrowserSectionType)varEvent1.Value;
                                    var action = (ProjectBrowserActionType)varEvent3.Value;
                                    var strId = String.Empty;
                                    var strItemId = String.Empty;

                                    // With parameter 2 null, both ids stay empty, even for the
                                    // pairs that read parameter 4. Example: eWorkspaces+Update
                                    // puts parameter 2 into strId, while eWorkspaces+Refresh puts
                                    // it into strItemId.
                                    if (varEvent2.Value != null)
                                    {
                                        if (((section == ProjectBrowserSectionType.eWorkspaces) && (action == ProjectBrowserActionType.Update)))
                                        {
                                            // A direct cast rather than "as": a non-string Value
                                            // throws and ends in the catch below instead of
                                            // passing through as null.
                                            strId = (String)varEvent2.Value;
                                        }

                                        else if (((section == ProjectBrowserSectionType.eWorkspaces) && (action == ProjectBrowserActionType.Refresh)))
                                        {
                                            strItemId = (String)varEvent2.Value;
                                        }

                                        else if ((section == ProjectBrowserSectionType.eRecorders) && (action == ProjectBrowserActionType.Refresh))
                                        {
                                            // both ids stay empty
                                        }

                                        else if (((section == ProjectBrowserSectionType.eReports) && (action == ProjectBrowserActionType.SelectNode)) ||
                                                 ((section == ProjectBrowserSectionType.eMeasurements) && (action == ProjectBrowserActionType.SelectNode)) ||
                                                 ((section == ProjectBrowserSectionType.eChannels) && (action == ProjectBrowserActionType.Refresh)) ||
                                                 ((section == ProjectBrowserSectionType.eChannels) && (action == ProjectBrowserActionType.Add)))
                                        {
                                            // These four pairs take their item id from parameter
                                            // 4, yet still need parameter 2 to be non-null to
                                            // reach this test. A null parameter 4 value gives a
                                            // null strItemId rather than an empty one.
                                            strItemId = (String)varEvent4.Value;
                                        }

                                        else if (((section == ProjectBrowserSectionType.eWorkspaces) && (action == ProjectBrowserActionType.SelectNode)) ||
                                                 ((section == ProjectBrowserSectionType.eLayouts) && (action == ProjectBrowserActionType.Expand)) ||
                                                 ((section == ProjectBrowserSectionType.eRequests) && (action == ProjectBrowserActionType.SelectNode)))
                                        {
                                            // Any pair not listed above falls to the else branch
                                            // and puts parameter 2 into strId. Example:
                                            // eSetups+Update, as sent by ActivateDefaultSetup,
                                            // gets strId = the master database value.
                                            strItemId = (String)varEvent2.Value;
                                        }

                                        else
                                        {
                                            strId = (String)varEvent2.Value;
                                        }
                                    }

                                    Logger.Trace(String.Format("vvvvvvvvvvv MM_EVENT_REFRESH_PROJECTBROWSER vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv"));
                                    Logger.Trace(String.Format("----------> Event: Section '{0}' & Action '{1}'", section, action));

                                    // The stopwatch is restarted here, so only the hand-off and
                                    // the wait are timed, not the parameter checks above.
                                    sw.Restart();

                                    var actionEventArgs = new ProjectBrowserForm.ActionEventArgs(section, action, strId, strItemId);
                                    // Assigning Action is how the request reaches the form;
                                    // nothing else is passed to it.
                                    projectBrowserForm.Action = actionEventArgs;

                                    // The wait ends when the countdown is set or after 500 ms,
                                    // whichever comes first. After a timeout the form may still be
                                    // working, so the logged time is then only the time waited.
                                    WaitUntilCountdownEventIsSet(actionEventArgs.CountdownEvent);

                                    sw.Stop();

                                    Logger.Trace(String.Format("-----------> MM_EVENT_REFRESH_PROJECTBROWSER: {0:mm\\:ss\\.fff} seconds; ThreadId {1}", sw.Elapsed, Thread.CurrentThread.ManagedThreadId));
                                    Logger.Trace(String.Format("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^"));
                                }
                                catch (Exception Ex)
                                {
                                    Logger.Error(Ex);
                                }
                            }
                            else
                            {
                                // Reached when Form is not a ProjectBrowserForm; the event is
                                // dropped and only a warning is logged.
                                Logger.Warn(string.Format("Window is not a 'ProjectBrowserForm'; Window -> '{0}'", Form.GetType()));
                            }

                            break;
                        }
                    // Takes no parameters: it always refreshes the setups section and uses the
                    // two-argument constructor, so no ids are passed.
                    case ManagerEvent.MM_EVENT_REFRESH_BROWSERSETUPS:
                        {
                            if (projectBrowserForm != null)
                            {
                                var section = ProjectBrowserSectionType.eSetups;
                                var action = ProjectBrowserActionType.Refresh;

                                Logger.Trace(String.Format("vvvvvvvvvvv MM_EVENT_REFRESH_BROWSERSETUPS vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv"));

                                sw.Restart();
                                var actionEventArgs = new ProjectBrowserForm.ActionEventArgs(section, action);
                                projectBrowserForm.Action = actionEventArgs;

                                WaitUntilCountdownEventIsSet(actionEventArgs.CountdownEvent);

                                sw.Stop();

                                Logger.Trace(String.Format("-----------> MM_EVENT_REFRESH_BROWSERSETUPS: {0:mm\\:ss\\.fff} seconds; ThreadId {1}", sw.Elapsed, Thread.CurrentThread.ManagedThreadId));
                                Logger.Trace(String.Format("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^"));
                            }

                            break;
                        }

                    // Parameter 1 carries the workspace id and parameter 2 a single recorder file
                    // path, both as strings; the boolean result is written back into parameter 3.
                    case ManagerEvent.MM_EVENT_ADD_RECORDER_LINK:
                        {
                            string workspaceId = string.Empty, strDatabaseKeyProject = string.Empty;
                            List<string> RecorderFiles;

                            if (varEvent1.Value == null || varEvent2.Value == null)
                            {
                                Logger.Warn(string.Format("[MM_EVENT_ADD_RECORDER_LINK] One or more of 'varEvent{{1|2}}.Value' are 'null': CHANGE THE INVOKATION PARAMETERS!"));
                                Logger.Warn(string.Format("  -> varEvent{{1|2}}.Value: {0}; {1}", varEvent1.Value, varEvent2.Value));
                                break;
                            }
                            // A parameter whose Type is not EVENT_STRING is ignored, so its
                            // variable stays empty and the emptiness check below stops the event
                            // with a warning.
                            if (varEvent1.Type == netEventParameterType.EVENT_STRING) // workspace id
                                workspaceId = varEvent1.Value.ToString();
                            if (varEvent2.Type == netEventParameterType.EVENT_STRING) // recorder filename
                                strDatabaseKeyProject = varEvent2.Value.ToString();
                            if (string.IsNullOrEmpty(workspaceId) || string.IsNullOrEmpty(strDatabaseKeyProject))
                            {
                                Logger.Warn(string.Format("[MM_EVENT_ADD_RECORDER_LINK] workspaceId={0} ; RecorderFile={1}", workspaceId, strDatabaseKeyProject));
                                break;
                            }
                            // AddRecorderLink takes a list, and this event always supplies exactly
                            // one file.
                            RecorderFiles = new List<string>();
                            RecorderFiles.Add(strDatabaseKeyProject);

                            // The result is written into the caller's third parameter object. It
                            // is false when any guard, validation or import in AddRecorderLink
                            // fails.
                            varEvent3.Type = netEventParameterType.EVENT_BOOLEAN;
                            varEvent3.Value = AddRecorderLink(workspaceId, RecorderFiles);
                        }
                        break;

                    default:
                        // Unknown events are only logged; the parameters are left as they came in.
                        Logger.Debug(string.Format("Event {0} not supported.", managerEvent));
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, then "throw;" rethrows the same exception with its
                // original stack, so the caller still sees the failure.
                Logger.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// The WaitOne result is ignored and IsSet is read instead. The countdown event is disposed
        /// only when set; after a timeout it is left alone, because a later Signal on a disposed
        /// CountdownEvent throws ObjectDisposedException.
        /// </summary>
        private void WaitUntilCountdownEventIsSet(CountdownEvent countdownEvent, int timeout = 500)
        {
            countdownEvent.WaitHandle.WaitOne(timeout);
            if (countdownEvent.IsSet)
                countdownEvent.Dispose();
        }

        /// <summary>
        /// Forwards to the manager's main frame; Manager must be non-null here, because this method
        /// does not check it.
        /// </summary>
        internal void SetProgressBarValue(int value)
        {
            this.Manager.Mainframe.SetProgressBarValue(value);
        }

        /// <summary>
        /// Same forwarding as SetProgressBarValue, also with no null check on Manager.
        /// </summary>
        internal void ResetProgressBar()
        {
            this.Manager.Mainframe.ResetProgress();
        }

        public bool CanMultiInstance
        {
            // Always false.
            get { return false; }
        }

        /// <summary>
        /// Builds the object that WriteProperties stores under "Persistencies", with a fixed name
        /// and version string.
        /// </summary>
        private void PreparePersistencies()
        {
            Logger.Debug(String.Empty);

            int intTrace = 0;

            _NetPersistencies = new CNetPersistencies();
            _NetPersistencies.Name = String.Format("Browser:Settings");
            _NetPersistencies.Version = "02022015";

            // The counter runs 0 then 1 and stops at 2, so exactly two empty traces are added.
            while (intTrace < 2)
            {
                var objTrace = new CNetTrace();
                _NetPersistencies.Traces.Add(objTrace);
                intTrace++;
            }
        }

        /// <summary>
        /// Write object properties
        /// </summary>
        public void WriteProperties(INetStorage NetStorage, eLayoutOptions WriteOptions)
        {
            Logger.Debug(String.Empty);

            // With no storage, nothing is written and the persistencies object is not created
            // either.
            if (NetStorage == null)
                return;

            // Create persistencies object if it does not exist
            if (_NetPersistencies == null)
                PreparePersistencies();

            // Check persistencies object
            if (_NetPersistencies == null)
                return;

            // HasFlag is true only when every bit of the given flag is set in WriteOptions; either
            // Settings or All qualifies. Reading is left entirely to the base class through
            // ReadProperties below.
            if (WriteOptions.HasFlag(eLayoutOptions.Settings) || WriteOptions.HasFlag(eLayoutOptions.All))
            {
                // Write object attributes
                NetStorage.WriteAttribute("ProgId", ProgId);
                NetStorage.WriteAttribute("Name", Name);
                NetStorage.WriteAttribute("Version", Version);

                // Write persistencies element
                NetStorage.WriteElement("Persistencies", _NetPersistencies);
            }
        }

        /// <summary>
        /// Activate Setup
        /// </summary>
        public bool ActivateDefaultSetup(string strSetupId, bool UpdateProjectBrowser = false)
        {
            // Runs three manager steps in order and returns false at the first one that fails;
            // only when both earlier steps succeed does the result of
            // ConfigureAcquisitionProcesses count. It uses ProjectBrowserForm.Component, which
            // Create sets to this instance.
            Logger.Debug(String.Empty);

            bool rv = false;

            // Without a project id from the reference database, nothing is refreshed or
            // configured.
            var db = DBH.GetDatabaseProjectIdFromReferenceDB();
            var loadToMaster = true;
            var component = ProjectBrowserForm.Component;

            // check
            if (String.IsNullOrEmpty(db))
                return rv;

            if (component.Manager == null)
                return rv;

            // update browser
            RefreshBrowser(ProjectBrowserSectionType.eSetups, ProjectBrowserActionType.Update, VMPDB.DatabaseMaster);

            // strSetupId is passed by ref, so ConfigureDefaultSetup may replace it, and the
            // replaced id is the one that gets activated next.
            if (!component.Manager.ConfigureDefaultSetup(VMPDB.DatabaseMaster, db, ref strSetupId))
                return false;

            // activate configuration
            if (!component.Manager.ActivateDefaultSetup(strSetupId, false, VMPDB.DatabaseMaster, db, loadToMaster))
                return false;

            return component.Manager.ConfigureAcquisitionProcesses();
        }

        /// <summary>
        /// Activate Layout
        /// </summary>
        public void ActivateLayout(string currentDatabase, string layoutName)
        {
            Logger.Debug(String.Empty);

            string databaseKey = currentDatabase;
            string strLayoutName = layoutName;

            // The layout is loaded from the current project first; LayoutOpen then opens it with
            // all options, as an MDI layout that is added to history.
            base.Manager.LoadLayoutFromCurrentProject(databaseKey, strLayoutName);

            var layoutOptions = eLayoutOptions.All;

            var layoutFlags = eLayoutFlags.MdiLayout
                                | eLayoutFlags.AddToHistory;

            base.Manager.LayoutOpen(
                layoutOptions,
                layoutFlags,
                RegistryItem.ConfigDefaultsCurrentLayoutsFile);
        }

        /// <summary>
        /// Save Layout
        /// </summary>
        public void SaveLayout(string layoutName)
        {
            Logger.Debug("SaveLayout");

            string strLayoutName = layoutName;
            // Passes an empty string as the first argument together with the given name.
            base.Manager.SaveCurrentLayoutToProject("", strLayoutName);
        }

        /// <summary>
        /// Save Current Layout
        /// </summary>
        public void SaveCurrentLayout(string aLayoutName)
        {
            Logger.Debug("SaveCurrentLayout");
            // Same call as SaveLayout plus two extra arguments, an empty string and true.
            base.Manager.SaveCurrentLayoutToProject("", aLayoutName, "", true);
        }

        /// <summary>
        /// Refresh browser content
        /// </summary>
        public void RefreshBrowser(
            ProjectBrowserSectionType Section = ProjectBrowserSectionType.eAll,
            ProjectBrowserActionType Action = ProjectBrowserActionType.Refresh,
            String strWorkingCopy = "")
        {
            // Builds the event parameters in the form OnEvent's refresh branch expects and calls
            // it directly on the calling thread. The call therefore blocks for up to 500 ms, and
            // does nothing when Manager is null.
            Logger.Debug(String.Empty);

            object Event1, Event2, Event3, Event4;

            // Each slot gets its own new parameter object. Event4 gets neither Type nor Value, so
            // the sections that read parameter 4 see whatever default it holds.
            Event1 = new mpNetDispatch.CEventParameter();
            Event2 = new mpNetDispatch.CEventParameter();
            Event3 = new mpNetDispatch.CEventParameter();
            Event4 = new mpNetDispatch.CEventParameter();

            ((dynamic)Event1).Type = netEventParameterType.EVENT_LONG;
            ((dynamic)Event1).Value = (int)Section;

            ((dynamic)Event2).Type = netEventParameterType.EVENT_STRING;
            ((dynamic)Event2).Value = strWorkingCopy;

            ((dynamic)Event3).Type = netEventParameterType.EVENT_LONG;
            ((dynamic)Event3).Value = (int)Action;

            // The same Event4 object is passed by ref for slots 4 through 10.
            OnEvent(ManagerEvent.MM_EVENT_REFRESH_PROJECTBROWSER,
                ref Event1, ref Event2, ref Event3, ref Event4, ref Event4, ref Event4, ref Event4, ref Event4, ref Event4, ref Event4);
        }

        public void RecordersProcessSetup(string pathRecorderFile)
        {
            // Runs synchronously on the caller's thread, including any dialog it shows.
            DoRecordersProcessSetup(pathRecorderFile);
        }

        public void RecordersProcessExecute(string[] pathRecorderFile)
        {
            // Starts the work as a task and returns at once. The returned Task is discarded, so
            // exceptions from DoRecordersProcessExecute never reach the caller.
            Task.Factory.StartNew(() => DoRecordersProcessExecute(pathRecorderFile), CancellationToken.None);
        }

        public void RecordersRPMExtractor(String pathRecorderFile)
        {
            // Both license checks must pass; if either is missing, the user gets a dialog and the
            // tool is not launched.
            if (!Manager.IsLicensed(8)
                || !Manager.IsLicensed(33))
            {
                Logger.Info(@"RPM-Extractor is not licensed, cancel creation");

                MessageBox.Show(@"RPM-Extractor is not licensed on this computer!", @"Missing license feature",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            CNetManagerOperations.LaunchRPMExtractorTool(Manager, pathRecorderFile);
        }

        /// <summary>
        /// Executes the Process Setup of the MpRecorders interface.
        /// </summary>
        public void DoRecordersProcessSetup(String pathRecorderFile)
        {
            // Sends MM_EVENT_RECORDER_PROCESS_SETUP to a separately created recorder-actions
            // component, with the file path in the first parameter, and then shuts that component
            // down. Nothing is sent when there is no manager or path, or when a tool is using
            // acquisition.
            const String strProgId = "mprecorderactions.application";
            const bool LoadDirectly = false;

            // Check manager object
            if (base.Manager == null)
                return;

            if (String.IsNullOrEmpty(pathRecorderFile))
                return;

            if (base.Manager.ToolUsesAcquisition)
            {
                System.Windows.Forms.MessageBox.Show("Please close all external tools and try again.", "Operation not allowed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // With LoadDirectly false, the manager creates the component. The other branch binds
            // late to the COM ProgID, sets its manager, sends the event, then stops and releases
            // it.
            if (LoadDirectly)
            {
                // Try to access object using type
                Type objManagerType = Type.GetTypeFromProgID(strProgId);
                if (objManagerType == null)
                    throw new InvalidComObjectException((String.Concat(strProgId, ": type can not be validated")));

                // Activate component instance
                object objComponent = Activator.CreateInstance(objManagerType);
                if (objComponent != null)
                {
                    // Set object manager
                    objManagerType.InvokeMember("IMMComponent_Manager", BindingFlags.SetProperty, null, objComponent, new object[] { base.Manager });

                    // Empty event parameter
                    object eventParameterEmpty = new CEventParameter() { Type = netEventParameterType.EVENT_INTEGER };
                    object eventParameterString = new CEventParameter() { Type = netEventParameterType.EVENT_STRING, Value = pathRecorderFile } ;

                    // Do message
                    objManagerType.InvokeMember("IMMComponent_OnEvent", BindingFlags.InvokeMethod, null, objComponent,
                        new object[] {
                            ManagerEvent.MM_EVENT_RECORDER_PROCESS_SETUP,
                            eventParameterString,
                            eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty
                        });
                }

                // Stop and release component
                if (objManagerType != null && objComponent != null)
                {
                    // Stop component
                    objManagerType.InvokeMember("IMMComponent_Stop", BindingFlags.InvokeMethod, null, objComponent, null);

                    // Release object
                    CNetComFunctions.ReleaseActiveXExe(objComponent);
                }
            }
            else
            {
                // Use of ProcessModules
                IComponentInterface nmComponent = null;

                // Try to create component
                try
                {
                    // Creation failures are logged and swallowed; with a null component, no event
                    // is sent and no error reaches the caller.
                    nmComponent = base.Manager.CreateComponent(strProgId, false);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                if (nmComponent != null)
                {
                    // Empty event parameter
                    object eventParameterEmpty = new CEventParameter { Type = netEventParameterType.EVENT_INTEGER };
                    object eventParameterString = new CEventParameter() { Type = netEventParameterType.EVENT_STRING, Value = pathRecorderFile };

                    nmComponent.OnEvent(ManagerEvent.MM_EVENT_RECORDER_PROCESS_SETUP,
                                        ref eventParameterString,
                                        ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty);

                    // Closed right after the event returns, so the component lives only for this
                    // one call.
                    nmComponent.Close();
                }
            }
        }

        /// <summary>
        /// Works like DoRecordersProcessSetup but sends MM_EVENT_RECORDER_PROCESS_EXECUTE with all
        /// file names packed into one string. A null or empty array returns before any component is
        /// created.
        /// </summary>
        public void DoRecordersProcessExecute(String[] RecorderFiles)
        {
            StringBuilder strbOpcodeRecorderFilename;
            String strOpcodeRecorderFilename = String.Empty;
            const bool LoadDirectly = false;

            const String strProgId = "mprecorderactions.application"; // MPRECORDERACTIONSLib.Application

            // Check manager object
            if (base.Manager == null)
                return;

            if (RecorderFiles == null)
                return;

            if (RecorderFiles.Length == 0)
                return;

            // Build buffer label
            strbOpcodeRecorderFilename = new StringBuilder();
            if (strbOpcodeRecorderFilename == null)
                return;

            // Example: for files a and b the string is
            // "<RecorderChannels>\n<RecorderChannel>\n<Filename>a</Filename></RecorderChannel>\n",
            // then the same for b, then "</RecorderChannels>". Names are inserted as given.
            strbOpcodeRecorderFilename.Append("<RecorderChannels>\n");
            for (int i = 0; i < RecorderFiles.Length; i++)
            {
                String RecorderFilename = RecorderFiles[i];

                strbOpcodeRecorderFilename.Append("<RecorderChannel>\n");
                strbOpcodeRecorderFilename.Append(String.Format(@"<Filename>{0}</Filename>", RecorderFilename));
                strbOpcodeRecorderFilename.Append("</RecorderChannel>\n");
            }
            strbOpcodeRecorderFilename.Append(@"</RecorderChannels>");

            // Get Recorders String
            strOpcodeRecorderFilename = strbOpcodeRecorderFilename.ToString();

            if (String.IsNullOrEmpty(strOpcodeRecorderFilename))
                return;

            // The branch choice is the same as in DoRecordersProcessSetup, because LoadDirectly is
            // again a constant false.
            if (LoadDirectly)
            {
                // Try to access object using type
                Type objManagerType = Type.GetTypeFromProgID(strProgId);
                if (objManagerType == null)
                    throw new InvalidComObjectException((String.Concat(strProgId, ": type can not be validated")));

                // Activate component instance
                object objComponent = Activator.CreateInstance(objManagerType);
                if (objComponent != null)
                {
                    // Set object manager
                    objManagerType.InvokeMember("IMMComponent_Manager", BindingFlags.SetProperty, null, objComponent, new object[] { base.Manager });

                    // Empty event parameter
                    object eventParameterEmpty = new mpNetDispatch.CEventParameter() { Type = netEventParameterType.EVENT_INTEGER };
                    object eventParameterString = new mpNetDispatch.CEventParameter() { Type = netEventParameterType.EVENT_STRING, Value = strOpcodeRecorderFilename };

                    // Do message
                    objManagerType.InvokeMember("IMMComponent_OnEvent", BindingFlags.InvokeMethod, null, objComponent,
                        new object[] {
                            ManagerEvent.MM_EVENT_RECORDER_PROCESS_EXECUTE,
                            eventParameterString,
                            eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty, eventParameterEmpty
                        });
                }

                // Stop and release component
                if (objManagerType != null && objComponent != null)
                {
                    // Stop component
                    objManagerType.InvokeMember("IMMComponent_Stop", BindingFlags.InvokeMethod, null, objComponent, null);

                    // Release object
                    CNetComFunctions.ReleaseActiveXExe(objComponent);
                }
            }
            else
            {
                // Use of ProcessModules
                IComponentInterface nmComponent = null;

                // Try to create component
                try
                {
                    // As in the setup path, a failed creation is only logged and the files are
                    // never sent.
                    nmComponent = base.Manager.CreateComponent(strProgId, false);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                if (nmComponent != null)
                {
                    // Empty event parameter
                    object eventParameterEmpty = new mpNetDispatch.CEventParameter { Type = netEventParameterType.EVENT_INTEGER };
                    object eventParameterString = new mpNetDispatch.CEventParameter() { Type = netEventParameterType.EVENT_STRING, Value = strOpcodeRecorderFilename };

                    nmComponent.OnEvent(ManagerEvent.MM_EVENT_RECORDER_PROCESS_EXECUTE,
                                        ref eventParameterString,
                                        ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty, ref eventParameterEmpty);

                    nmComponent.Close();
                }
            }
        }

        #endregion [Public]

        #region [Internal]

        /// <summary>
        /// Validates every file first and rejects the whole batch on the first invalid one. Inside
        /// one transaction, rows of this workspace with the same full path are deleted before each
        /// import. The work stops at the first failed import and is rolled back; otherwise it is
        /// committed and the browser is refreshed. The method returns true only when the layer was
        /// open and every import succeeded.
        /// </summary>
        public bool AddRecorderLink(string workspaceId, List<string> RecorderFiles)
        {
            var rv = false;
            dynamic UnManagedRecorderLayer = null;
            string filePath = "", fileErrorMessage = "";

            // Each guard returns false before the COM layer is created, so nothing needs releasing
            // yet.
            if (this.Form == null)
                return rv;

            if (String.IsNullOrEmpty(workspaceId))
                return rv;

            if (RecorderFiles == null)
                return rv;

            if (RecorderFiles.Count <= 0)
                return rv;

            // This local stopwatch hides the class-level sw, so OnEvent's timing is not disturbed
            // by this method.
            var sw = new Stopwatch();

            try
            {
                var pb = this.Form as ProjectBrowserForm;
                int bitness;

                sw.Restart();

                // Instanciate Managed UnManaged Layer ActiveX
                UnManagedRecorderLayer = ELSAVIO.Common.CNetComFunctions.CreateX86ComLibrary("UnManagedMeasurementSqlite.Layer", out bitness);

                // (D) Test availability
                foreach (var RecorderFile in RecorderFiles)
                {
                    var recordCount = 0;
                    var timeblocks = 0;
                    // Both counts come back by ref. Trace: recordCount 0 and timeblocks 3 give the
                    // path, then "contains time data with arbitray x-axis and has no time data to
                    // be used as recorder", then the "Import File" hint.
                    if (!UnManagedRecorderLayer.IsValidRecorderFile(RecorderFile, ref recordCount, ref timeblocks)) // arbitrary
                    {
                        if (recordCount == 0)
                        {
                            fileErrorMessage = string.Format("'{0}'{1}", RecorderFile, Environment.NewLine);
                            if (timeblocks > 0)
                                fileErrorMessage += "contains time data with arbitray x-axis and ";
                            fileErrorMessage += "has no time data to be used as recorder";
                        }
                        else
                        {
                            fileErrorMessage += "cannot be used as recorder";
                        }

                        fileErrorMessage += ". Please use 'Import File' function.";
                        Logger.Error(fileErrorMessage);
                        MessageBox.Show(MainWin32Window.Get(), fileErrorMessage, "Add Recorder Link", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                        // Returns false before the database is opened; the finally block still
                        // closes and releases the layer.
                        return rv;
                    }
                }

                // (1st) Open database
                UnManagedRecorderLayer.Open(VMPDB.DatabaseMaster);
                Logger.Trace($"1: {sw.Elapsed:c}");
                sw.Restart();

                #region (A) Query recorder records of workspace 

                List<DataRow> Dataset = null;
                // The workspace's existing recorder rows come from the in-memory view model, not
                // from the layer. Ids are compared as strings, and Dataset stays null if the
                // Recorders table is missing.
                var myDataTable = VMPDB.ViewModel.Tables[Table.Recorders.ToString()];
                if (myDataTable != null)
                {
                    var dataTableEx = myDataTable.Rows.OfType<DataRow>();
                    if (dataTableEx != null)
                    {
                        Dataset = dataTableEx.Where(x => x[RecordersColumns._WorkspaceId.ToString()].ToString() == workspaceId).ToList();
                    }
                }

                #endregion (A) Query recorder records of workspace

                // (2nd) Check model accessability
                if (UnManagedRecorderLayer.IsOpen)
                {
                    // (3rd) Begin Transaction
                    UnManagedRecorderLayer.BeginTransaction();

                    #region (B) Replace existing recorders of workspace and add recorders to model and workspace

                    foreach (var RecorderFile in RecorderFiles)
                    {
                        // Deleting rows with the same full path first means adding a file that is
                        // already linked replaces its rows instead of duplicating them.
                        if (Dataset.Any(x => x[RecordersColumns._FullPathName.ToString()].ToString() == RecorderFile))
                        {
                            // Get Recorder Keys
                            var RecorderKeys = Dataset.Where(x => x[RecordersColumns._FullPathName.ToString()].ToString() == RecorderFile).ToList();

                            var opMoveRestoreDelete = new OpMoveRestoreDelete();
                            opMoveRestoreDelete.DoTask(ProjectBrowserForm.Instance, VMPDB.DatabaseMaster, Enums.Operations.Delete, Table.Recorders, RecorderKeys);
                        }

                        // filePath records the file being imported, so the catch message names the
                        // file that was in progress.
                        filePath = RecorderFile;
                        rv = UnManagedRecorderLayer.ImportRecorder(workspaceId, RecorderFile);
                        // The first failed import ends the loop with rv false, which makes the
                        // code below roll back the imports done so far.
                        if (!rv)
                            break;
                    }
                    Logger.Trace($"2: {sw.Elapsed:c}");
                    sw.Restart();

                    if (rv)
                    {
                        // (4th) commit
                        UnManagedRecorderLayer.Commit();
                        Logger.Trace($"3: {sw.Elapsed:c}");
                        sw.Restart();
                    }
                    else
                    { 
                        // (4th) Rollback
                        UnManagedRecorderLayer.Rollback();
                    }

                    #endregion (B) Replace existing recorders of workspace and add recorders to model and workspace
                }

                // The refresh is sent only after a commit. The workspace id goes in as the item
                // id, with a null id, and the wait is capped at 500 ms.
                if (rv)
                {
                    var EA = new ProjectBrowserForm.ActionEventArgs(
                        ProjectBrowserSectionType.eRecorders,
                        ProjectBrowserActionType.Insert,
                        null,
                        workspaceId);

                    // (R) Refresh Browser
                    pb.Action = EA;
                    WaitUntilCountdownEventIsSet(EA.CountdownEvent);

                    // Update Time
                    Logger.Trace($"4: {sw.Elapsed:c}");
                    sw.Restart();
                }
            }
            catch (Exception ex)
            {
                // The message embeds the whole exception text. rv keeps its value, so an exception
                // after the commit (for example during the refresh) still returns true.
                fileErrorMessage = string.Format("'{0}'{1} is not a valid recorder file.{1}{1}{2}", filePath, Environment.NewLine, ex);
                Logger.Error(fileErrorMessage);
                MessageBox.Show(MainWin32Window.Get(), fileErrorMessage, "Add Recorder Link", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                // This block runs on every path once the layer exists, including the early return
                // after a failed validation, so it is always closed and then released.
                if (UnManagedRecorderLayer != null)
                {
                    // (6th) Close model
                    UnManagedRecorderLayer.Close();

                    // Release InvokeMember method library object
                    if (UnManagedRecorderLayer != null)
                        ELSAVIO.Common.CNetComFunctions.ReleaseX86ComLibrary(UnManagedRecorderLayer);
                    UnManagedRecorderLayer = null;

                    // DEBUG
                    Logger.Trace($"5: {sw.Elapsed:c}");
                    sw.Restart();
                }
            }

            return rv;
        }
        #endregion [Internal]

        #endregion Methods

        #region IComponentInterface

        /// <summary>
        /// These explicit interface members only forward to ComponentBase, so callers that use the
        /// interface see the base values.
        /// </summary>
        string IComponentInterface.Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        string IComponentInterface.ProgId
        {
            get { return base.ProgId; }
        }

        string IComponentInterface.Version
        {
            get { return base.Version; }
        }

        bool IComponentInterface.Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        INetManager IComponentInterface.Manager
        {
            get { return base.Manager; }
        }

        int IComponentInterface.hWnd
        {
            get { return base.hWnd; }
        }

        object IComponentInterface.Object
        {
            get { return base.Object; }
        }

        bool IComponentInterface.Close()
        {
            // Closing goes through the base class; this component adds nothing of its own.
            return base.Close();
        }

        void IComponentInterface.ReadProperties(INetStorage NetStorage, eLayoutOptions ReadOptions)
        {
            // Reading properties is left entirely to the base class, while WriteProperties above
            // is implemented here.
            base.ReadProperties(NetStorage, ReadOptions);
        }

        #endregion IComponentInterface
    }
}
