/*
 * Fits a stored measurement setup to the frontends and channels that are available, and provides
 * small helpers around the main viewer window and its toolbars. ConfigureSetup takes the setup by
 * reference and reads it from the database only when it is null. It rebuilds the frontends first,
 * then trims or pads the input, transducer, source, tacho, temperature and strain collections. The
 * input-module frontends it collects along the way supply the transducer comments. The collection
 * componentAcquisitionTypes is the state shared by StartButtonInExternalTool,
 * ExclusiveSetupHandling and ToolUsesAcquisition: their setters add or remove entries and their
 * getters test whether an entry is present.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using zalteNia;
using lorbeVio;
using mpNetDispatch;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Hardware;
using ELSAVIO.Common.Logging;
using Timer = System.Windows.Forms.Timer;

namespace ELSAVIO.Mainframe
{
    /// <summary>Class which acts as a manager for the <see cref="Module"/></summary>
    public partial class CNetManager : IDisposable, INetManager
    {
        #region New interface

        /// <summary>
        /// Returns false without touching currentSetup when the database filename, project id or
        /// setup id is null or empty; projectId is checked here but not used afterwards. On success
        /// the setup passed in is changed in place, and a setup read from the database is handed
        /// back through the ref parameter. Nothing is caught here, so an exception from a
        /// collection goes to the caller and the closing log lines are not written.
        /// </summary>
        private bool ConfigureSetup(string databaseFilename, string projectId, string setupId, ref INetSetup currentSetup)
        {
            Logger.Info("Begin ConfigureDefaultSetup");

            var returnStatus = false;
            var callTimerIn = Environment.TickCount;
            var callTimerOut = Environment.TickCount;

            Logger.Info("ConfigureSetup  - Begin");

            try
            {
                if (String.IsNullOrEmpty(databaseFilename))
                {
                    Logger.Error("ConfigureSetup  - database filename not defined");
                    return false;
                }
                if (String.IsNullOrEmpty(projectId))
                {
                    Logger.Error("ConfigureSetup  - project id not defined");
                    return false;
                }

                if (String.IsNullOrEmpty(setupId))
                {
                    Logger.Error("ConfigureSetup  - setup id not defined");
                    return false;
                }

                // Setup is normally already read at this point and filled calculation parameters. We should use it.
                if (currentSetup == null)
                    currentSetup = CNetManagerOperations.ReadNetSetupFromDatabase(databaseFilename, setupId, UnManagedSetupSqLiteWrapper);
                // Catches the case where the database read above returned no setup.
                if (currentSetup == null)
                {
                    Logger.Error("ConfigureSetup  - ReadNetSetupFromDatabase failed");
                    return false;
                }

                // A geometry setup is turned into an impact setup before any channel checks: the
                // Geometry flag is cleared and Impact is activated.
                if (currentSetup.Geometry)
                {
                    currentSetup.Geometry = false;
                    currentSetup.Impact.Activated = true;
                }

                int hardwareFrontendCount;
                int hardwareInputChannelCount;
                int hardwareTachoChannelCount;
                int hardwareTransducerCount;
                int hardwareOutputCount;
                int hardwareTempChannelCount;
                int hardwareStrainChannelCount = 0;

                // In post-processing mode the target counts come from the setup's own collections.
                // Every trim or pad step below then compares a count with itself and changes
                // nothing. Only the frontends are rebuilt, one per input channel.
                if (currentSetup.PostProcessing.Activated)
                {
                    hardwareFrontendCount = currentSetup.Frontends.Count();
                    hardwareInputChannelCount = currentSetup.InputChannels.Count();
                    hardwareTachoChannelCount = currentSetup.TachoChannels.Count();
                    hardwareTransducerCount = currentSetup.Transducers.Count();
                    hardwareOutputCount = currentSetup.SourceChannels.Count();
                    hardwareTempChannelCount = currentSetup.TempChannels.Count();
                    hardwareStrainChannelCount = currentSetup.StrainChannels.Count();
                }
                else
                {
                    // Otherwise the counts come from the acquisition hardware, and the transducer,
                    // temperature and strain targets all reuse the input channel count. For
                    // example, hardware with 16 inputs leads to 16 transducers, 16 temperature
                    // channels and 16 strain channels.
                    hardwareFrontendCount = Acquisition.CurrentHardwareInfo.Frontends.Count();
                    hardwareInputChannelCount = Acquisition.CurrentHardwareInfo.InputChannelsCount;
                    hardwareTachoChannelCount = Acquisition.CurrentHardwareInfo.TachoChannelsCount;
                    hardwareTransducerCount = Acquisition.CurrentHardwareInfo.InputChannelsCount;
                    hardwareOutputCount = Acquisition.CurrentHardwareInfo.OutputCount;
                    hardwareTempChannelCount = Acquisition.CurrentHardwareInfo.InputChannelsCount;
                    hardwareStrainChannelCount = Acquisition.CurrentHardwareInfo.InputChannelsCount;
                }

                // These counts are taken before any Reduce or Add. setupInputChannels holds the
                // tacho channel count and setupTachoChannels holds the input channel count. Each
                // is compared below with the matching hardware count: tacho with tacho, input with
                // input.
                var setupInputChannels = currentSetup.TachoChannels.Count();
                var setupTachoChannels = currentSetup.InputChannels.Count();
                var setupTransducerCount = currentSetup.Transducers.Count();
                var setupOutputCount = currentSetup.SourceChannels.Count();
                var setupTempChannelCount = currentSetup.TempChannels.Count();
                var setupStrainChannelCount = currentSetup.StrainChannels.Count();

                // hardware frontend available for transducers
                var hardwareFrontends = new List<INetFrontend>();

                // Boxed index passed to the collections' object-keyed indexers.
                object item;
                INetFrontend frontend;
                // - check frontends
                // create new frontends if there is a post processing setup and hardware present conflict with each other
                if (currentSetup.PostProcessing.Activated)
                {
                    // The frontends are rebuilt as one synthesized input module per input channel,
                    // all with the same fixed address and model. Since Type is always
                    // INPUT_MODULE, every one of them also goes into hardwareFrontends.
                    currentSetup.Frontends.Clear();
                    for (var i = 0; i < hardwareInputChannelCount; i++)
                    {
                        frontend = new CNetFrontend()
                        {
                            LogicalAddress = "8",
                            Model = 513, // 0x00000201,
                            Module = "E1432",
                            Slot = 0,
                            Cage = 1,
                            Type = netFrontendType.INPUT_MODULE
                        };
                        if (frontend.Type == netFrontendType.INPUT_MODULE)
                            hardwareFrontends.Add(frontend);

                        // Add takes its arguments as ref objects, and Type.Missing fills the
                        // optional parameters that are not used.
                        object vitem = frontend;
                        object missing = Type.Missing;
                        currentSetup.Frontends.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }
                else
                {
                    // The setup's frontends are replaced with clones of the hardware frontends.
                    // Only input modules are recorded in hardwareFrontends, so its indexes follow
                    // the order of the input modules, not of all frontends.
                    currentSetup.Frontends.Clear();
                    for (long i1 = 0; i1 < hardwareFrontendCount; i1++)
                    {
                        // The index is boxed as a long here, while the other loops box an int.
                        item = i1;
                        frontend = Acquisition.CurrentHardwareInfo.Frontends[item];
                        if (frontend.Type == netFrontendType.INPUT_MODULE)
                            hardwareFrontends.Add(frontend);
                        // A clone, not the hardware object itself, is added to the setup.
                        object vitem = frontend.Clone();
                        object missing = Type.Missing;
                        currentSetup.Frontends.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }

                // - check input channels
                var activeChannels = GetActiveChannelCount(currentSetup.InputChannels);
                // The active count is taken before the inputs are adjusted, and zero is raised to
                // 2. A setup with no active inputs therefore still gets the warning below if fewer
                // than two channels are active afterwards.
                if (activeChannels == 0)
                    activeChannels = 2;

                // Surplus input channels are cut down to the number the hardware provides.
                if (setupTachoChannels > hardwareInputChannelCount)
                    currentSetup.InputChannels.Reduce(hardwareInputChannelCount);
                if (setupTachoChannels < hardwareInputChannelCount)
                {
                    // Each missing input channel is cloned from the hardware channel at the same
                    // index and given a new database id. It is also set inactive with a hysteresis
                    // of 0.1, so padding never raises the active count.
                    for (var i = setupTachoChannels; i < hardwareInputChannelCount; i++)
                    {
                        item = i;
                        var tmpInput = (CNetInputChannel)Acquisition.CurrentHardwareInfo.InputChannels[item];
                        var inputChannel = (CNetInputChannel)tmpInput.Clone();
                        inputChannel.DatabaseId = DBHelper.CreateNewId();
                        object vitem = inputChannel;
                        ((CNetInputChannel)vitem).Usage = InputUsage.INPUT_INACTIVE;
                        ((CNetInputChannel)vitem).Hysteresis = 0.1F;
                        object missing = Type.Missing;
                        currentSetup.InputChannels.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }


                // - check transducers
                if (setupTransducerCount > hardwareTransducerCount)
                    currentSetup.Transducers.Reduce(hardwareTransducerCount);

                // set all transducer comments to the frontend module
                for (var i = 0; i < setupTransducerCount; i++)
                {
                    item = i;
                    var transducer = currentSetup.Transducers[item];
                    if (transducer != null)
                    {
                        var comment = string.Empty;
                        // Transducer i is labelled from the i-th input-module frontend. A
                        // transducer with no matching frontend gets an empty comment.
                        if (i < hardwareFrontends.Count)
                        {
                            var writeModule = false;
                            comment = transducer.Comment;
                            if (!string.IsNullOrEmpty(comment))
                            {
                                // The existing comment is kept only when it contains a fixed
                                // marker, the transducer is in strain mode and the setup has
                                // strain channels. In every other case it is replaced with the
                                // frontend module name.
                                if (comment.IndexOf("BR810") >= 0 && transducer.InputMode == InputMode.INPUTMODE_STRAIN && currentSetup.StrainChannels.Count() > 0)
                                    writeModule = true;
                            }
                            if (!writeModule)
                            {
                                frontend = hardwareFrontends[i];
                                // For this hardware type the frontend's logical address is added
                                // to the module name, for example "module - LA:8".
                                if (Acquisition.CurrentHardwareInfo.Type == Hardware.HardwareType.Agilent)
                                    comment = string.Format("{0} - LA:{1}", frontend.Module, frontend.LogicalAddress);
                                else
                                    comment = string.Format("{0}", frontend.Module);
                            }
                        }
                        transducer.Comment = comment;
                    }
                }

                // The comment is written onto the hardware transducer itself before the clone is
                // taken, so the clone that goes into the setup carries the module name, or an
                // empty string.
                if (setupTransducerCount < hardwareTransducerCount)
                {
                    for (var i = setupTransducerCount; i < hardwareTransducerCount; i++)
                    {
                        item = i;
                        var tmpTransducer = (CNetTransducer)Acquisition.CurrentHardwareInfo.Transducers[item];
                        var comment = string.Empty;
                        if (i < hardwareFrontends.Count)
                        {
                            comment = hardwareFrontends[i].Module;
                        }
                        tmpTransducer.Comment = comment;
                        var transducer = (CNetTransducer)tmpTransducer.Clone();
                        transducer.DatabaseId = DBHelper.CreateNewId();
                        object vitem = transducer;
                        object missing = Type.Missing;
                        currentSetup.Transducers.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }

                // Warns when the adjustment left fewer active inputs than before. For example, a
                // setup with 8 active inputs on hardware with 4 inputs keeps at most 4 active. The
                // message box blocks until the user confirms it.
                var newActiveChannels = GetActiveChannelCount(currentSetup.InputChannels);
                if (newActiveChannels < activeChannels)
                {
                    var strMessage = string.Concat("Input channels of original setup (", currentSetup.Name, ") have been modfied due to hardware or license restrictions (e.g. not enough channels available).");
                    Logger.Warn(strMessage);

                    MessageBox.Show(strMessage, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                // When no input is active but channels exist, the first one is made a response
                // channel so that at least one channel takes part.
                if (newActiveChannels == 0 && currentSetup.InputChannels.Count() > 0)
                {
                    currentSetup.InputChannels[0].Usage = InputUsage.INPUT_RESPONSE;
                }

                // - check source channels
                if (setupOutputCount > hardwareOutputCount)
                    currentSetup.SourceChannels.Reduce(hardwareOutputCount);
                // Missing source channels are cloned from the hardware at the same index and given
                // new database ids.
                if (setupOutputCount < hardwareOutputCount)
                {
                    for (var i = setupOutputCount; i < hardwareOutputCount; i++)
                    {
                        item = i;
                        var tmpSource = (CNetSourceChannel)Acquisition.CurrentHardwareInfo.SourceChannels[item];
                        var source = (CNetSourceChannel)tmpSource.Clone();
                        source.DatabaseId = DBHelper.CreateNewId();
                        object vitem = source;
                        object missing = Type.Missing;
                        currentSetup.SourceChannels.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }

                // - check tacho channels
                if (setupInputChannels > hardwareTachoChannelCount)
                    currentSetup.TachoChannels.Reduce(hardwareTachoChannelCount);
                if (setupInputChannels < hardwareTachoChannelCount)
                {
                    for (var i = setupInputChannels; i < hardwareTachoChannelCount; i++)
                    {
                        item = i;
                        var tmpTacho = (CNetTachoChannel)Acquisition.CurrentHardwareInfo.TachoChannels[item];
                        var tacho = (CNetTachoChannel)tmpTacho.Clone();
                        tacho.DatabaseId = DBHelper.CreateNewId();
                        // Added tachos are numbered one after the existing ones. For example, a
                        // setup with 2 tachos on hardware with 4 gets tachos numbered 3 and 4.
                        tacho.Channel = currentSetup.TachoChannels.Count() + 1;
                        object vitem = tacho;
                        object missing = Type.Missing;
                        currentSetup.TachoChannels.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }

                // - check temp channels
                if (setupTempChannelCount > hardwareTempChannelCount)
                    currentSetup.TempChannels.Reduce(hardwareTempChannelCount);
                if (setupTempChannelCount < hardwareTempChannelCount)
                {
                    for (var i = setupTempChannelCount; i < hardwareTempChannelCount; i++)
                    {
                        item = i;
                        // Temperature channels are padded the same way as the source channels:
                        // cloned from the hardware and given a new id.
                        var tmpTemp = (CNetTempChannel)Acquisition.CurrentHardwareInfo.TempChannels[item];
                        var tacho = (CNetTempChannel)tmpTemp.Clone();
                        tacho.DatabaseId = DBHelper.CreateNewId();
                        object vitem = tacho;
                        object missing = Type.Missing;
                        currentSetup.TempChannels.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }

                // - check strain channels
                if (setupStrainChannelCount > hardwareStrainChannelCount)
                    currentSetup.StrainChannels.Reduce(hardwareStrainChannelCount);
                if (setupStrainChannelCount < hardwareStrainChannelCount)
                {
                    for (var i = setupStrainChannelCount; i < hardwareStrainChannelCount; i++)
                    {
                        item = i;
                        // Strain channels are padded the same way, up to the strain count chosen
                        // above.
                        var tmpStrain = (CNetStrainChannel)Acquisition.CurrentHardwareInfo.StrainChannels[item];
                        var strain = (CNetStrainChannel)tmpStrain.Clone();
                        strain.DatabaseId = DBHelper.CreateNewId();
                        object vitem = strain;
                        object missing = Type.Missing;
                        currentSetup.StrainChannels.Add(ref vitem, ref missing, ref missing, ref missing);
                    }
                }

                // Reached only when every step above has finished without an early return or an
                // exception.
                returnStatus = true;
            }
            finally
            {
            }
            Logger.Info("ConfigureSetup  - End");
            if (!returnStatus)
                Logger.Error("ConfigureSetup ends with false");
            else
                Logger.Info("ConfigureSetup succeeded");
            return returnStatus;
        }

        /// <summary>
        /// Counts every channel whose usage is anything other than INPUT_INACTIVE. An empty
        /// collection gives 0.
        /// </summary>
        private int GetActiveChannelCount(INetInputChannels inputChannels)
        {
            var activeChannels = 0;
            for (var item = 0; item < inputChannels.Count(); item++)
            {
                var channel = inputChannels[item];
                if (channel.Usage != InputUsage.INPUT_INACTIVE)
                    activeChannels++;
            }
            return activeChannels;
        }

        /// <summary>
        /// Maps a component ProgId to a viewer type, comparing the lower-cased ProgId with fixed
        /// names. An unmatched ProgId gives Unknown. A null ProgId throws inside ToLower, and the
        /// exception is logged with Unknown returned.
        /// </summary>
        public ELSAVIO.Common.Enums.eControlType IsViewersType(string componentprogId)
        {
            var type = ELSAVIO.Common.Enums.eControlType.Unknown;
            try
            {
                if (componentprogId.ToLower() == "mp_soa_ui_animation.application")
                    type = ELSAVIO.Common.Enums.eControlType.eAnimation;
                else if (componentprogId.ToLower() == "mp_soa_ui_waterfall.application")
                    type = ELSAVIO.Common.Enums.eControlType.eWaterfall;
                else if (componentprogId.ToLower() == "mp_soa_ui_gpsviewer.application")
                    type = ELSAVIO.Common.Enums.eControlType.eGPSViewer;
                else if (componentprogId.ToLower() == "mp_soa_ui_chart.application")
                    type = ELSAVIO.Common.Enums.eControlType.eChart;
                else if (componentprogId.ToLower() == "mp_soa_ui_multicharts.application")
                    type = ELSAVIO.Common.Enums.eControlType.eMultiCharts;
                else if (componentprogId.ToLower() == "mp_soa_ui_nyquist.application")
                    type = ELSAVIO.Common.Enums.eControlType.eNyquist;
                else if (componentprogId.ToLower() == "mpascalar.application")
                    type = ELSAVIO.Common.Enums.eControlType.eScalar;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return type;
        }

        public void CloseComponentProjectWindows()
        {
        }

        /// <summary>
        /// Fetches the <see cref="IComponentInterface" /> by its ProgId.
        /// </summary>
        private IComponentInterface ComponentByProgId(string itemKey)
        {
            // Returns the first component whose ProgId matches, ignoring case, or null when none
            // matches.
            foreach (IComponentInterface item in Components)
            {
                if (item.ProgId.ToLower() == itemKey.ToLower())
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Succeeds only when the main window is an FrmMainViewer; the result is then whatever the
        /// form returns. When the window is another kind, or the call throws, the result is false
        /// and any exception is logged. The three Show methods below follow the same pattern.
        /// </summary>
        public bool ShowMeasurementsInMainframeViewer(INetSqLiteCollection cMeasurements)
        {
            try
            {
                var myForm = this.Mainframe.Window as FrmMainViewer;
                if (myForm != null)
                {
                    return myForm.Show2DChartMeasurements(cMeasurements);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return false;
        }

        public bool ShowGeometriesInMainframeViewer(string geometryId, string projectId)
        {
            try
            {
                // The geometry and project ids are passed through unchanged to the animation
                // chart.
                var myForm = this.Mainframe.Window as FrmMainViewer;
                if (myForm != null)
                {
                    return myForm.ShowGeometryInAnimationChart(geometryId, projectId);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return false;
        }

        public bool ShowModesInMainframeViewer(List<string> modeIds, string workspaceId, string database)
        {
            try
            {
                // The mode ids, workspace and database are passed through unchanged to the
                // animation chart.
                var myForm = this.Mainframe.Window as FrmMainViewer;
                if (myForm != null)
                {
                    return myForm.ShowModesInAnimationChart(modeIds, workspaceId, database);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return false;
        }

        public bool ShowRecordersInMainframeViewer(INetSqLiteCollection recorderChannels)
        {
            try
            {
                // The recorder channels go to the 2D chart.
                var myForm = this.Mainframe.Window as FrmMainViewer;
                if (myForm != null)
                {
                    return myForm.Show2DChartRecorders(recorderChannels);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return false;
        }

        public bool AcquisitionIsRunning => false;

        public bool EnableTabbedToolbars
        {
            get
            {
                // Reads the enabled state of the setup toolbar's native window. The result is
                // false when the handle is not a valid window or when any step throws.
                var bReturn = false;
                try
                {
                    var toolbar = Mainframe.TabSetupToolbar;
                    var hwnd = new IntPtr(toolbar.hWnd);
                    if (NativeMethods.IsWindow(hwnd))
                        bReturn = NativeMethods.IsWindowEnabled(hwnd);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                return bReturn;
            }
            set
            {
                try
                {
                    // Does nothing when the toolbar handle is not a valid window. Otherwise each
                    // control is switched first and then the native window itself.
                    var toolbar = Mainframe.TabSetupToolbar;
                    var value2 = toolbar.hWnd;
                    var hwnd = new IntPtr(value2);

                    if (!NativeMethods.IsWindow(hwnd))
                        return;

                    foreach (XtremeCommandBars.CommandBarControl item in toolbar.Controls)
                        item.Enabled = value;

                    NativeMethods.EnableWindow(hwnd, value);

                    //activate/deactivate ToolbarButtons to have keyboard operation for end of recording in normal mode
                    var plToolbarID = Toolbars.GetToolbarID("Analyzer");
                    // A result of -1 means there is no Analyzer toolbar, so only the setup toolbar
                    // is changed.
                    if (plToolbarID != -1)
                    {
                        var commandBars = Toolbars.GetToolBarByBarID(plToolbarID);
                        if (commandBars != null)
                        {
                            value2 = commandBars.hWnd;
                            if (NativeMethods.IsWindow(hwnd))
                            {
                                hwnd = new IntPtr(value2);
                                NativeMethods.EnableWindow(hwnd, value);
                                // Disabling clears the recorder buttons, while enabling flushes
                                // them.
                                if (!value)
                                    Toolbars.ClearRecorderToolbarButtons();
                                else
                                    //remove all recorder toolbar buttons for resetting only this type of buttons
                                    Toolbars.FlushRecorderToolbarButtons();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        public bool IsAnalyzerViewer { get; set; }

        /// <summary>
        /// Looks up a device by exact name and bus number in tuples of name, bus and FD flag. A
        /// device that is not found gives index -1 and therefore false, and so does any exception.
        /// </summary>
        public bool IsCanDeviceFDCapable(string deviceName, int busNumber)
        {
            var fdCapable = false;
            try
            {
                var foundContainedDevice = canDeviceInformations.FindIndex(x => ((x.Item2 == busNumber) && (x.Item1 == deviceName)));

                if (foundContainedDevice >= 0 && foundContainedDevice < canDeviceInformations.Count)
                {
                    fdCapable = canDeviceInformations[foundContainedDevice].Item3;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return fdCapable;

        }

        public void ProjectBrowserTaskPanelVisible(bool status)
        {
            Logger.Debug($"Mainframe (Show browser = {status}) - Begin");

            // Does nothing until both the layout and its project browser exist.
            if (_NetMainLayout != null && _NetMainLayout.ProjectBrowser != null)
                _NetMainLayout.ProjectBrowserTaskPanelVisible(status);

            Logger.Debug($"Mainframe (Show browser = {status}) - End");
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Adds the type when tracking and removes it only if it is present when untracking. After
        /// any change to the start-button type, the Analyzer start button state is applied again.
        /// </summary>
        private void TrackUntackAcquisitionToolTypes(AcquisitionToolType toolType, bool track = true)
        {
            if (track)
                componentAcquisitionTypes.Add(toolType);
            else
            {
                if (componentAcquisitionTypes.Contains(toolType))
                    componentAcquisitionTypes.Remove(toolType);
            }

            if (toolType == AcquisitionToolType.StartButtonInExternalTool)
                AcquisitionToolStartButtonState();
        }

        /// <summary>
        /// True when at least one tracked entry equals the given type.
        /// </summary>
        private bool IsToolOfSelectedTypeRunning(AcquisitionToolType toolType)
        {
            var filteredList = componentAcquisitionTypes.Where(x => x == toolType).ToList();
            var count = filteredList.Count;

            if (count == 0)
                return false;

            return count > 0;
        }

        public virtual bool StartButtonInExternalTool
        {
            get => IsToolOfSelectedTypeRunning(AcquisitionToolType.StartButtonInExternalTool);

            // Setting this also tracks or untracks ToolUsingAcquisition. After setting it to true,
            // ToolUsesAcquisition reads true as well.
            set
            {
                //Track DashBoard
                TrackUntackAcquisitionToolTypes(AcquisitionToolType.StartButtonInExternalTool, value);
                //Track Orion
                TrackUntackAcquisitionToolTypes(AcquisitionToolType.ToolUsingAcquisition, value);
            }
        }

        public virtual bool ExclusiveSetupHandling
        {
            get => IsToolOfSelectedTypeRunning(AcquisitionToolType.ExclusiveSetupHandling);
            set => TrackUntackAcquisitionToolTypes(AcquisitionToolType.ExclusiveSetupHandling, value);
        }

        public virtual bool ToolUsesAcquisition
        {
            get => IsToolOfSelectedTypeRunning(AcquisitionToolType.ToolUsingAcquisition);
            set => TrackUntackAcquisitionToolTypes(AcquisitionToolType.ToolUsingAcquisition, value);
        }

        /// <summary>
        /// Only disables the Analyzer start button, and only while an external start button is
        /// tracked; nothing here enables it again.
        /// </summary>
        private void AcquisitionToolStartButtonState()
        {
            if (StartButtonInExternalTool)
            {
                var toolBars = Toolbars;
                var toolBarId = toolBars.GetToolbarID("Analyzer");
                toolBars.EnableToolbarButtonByKey(toolBarId, "BtnStartAcq", false);
            }
        }

        public bool AcquistionStartedByExternalTool { get; set; }

        public String AsyncEventWorkingPath => String.Empty;


        #endregion Properties
    }
}
