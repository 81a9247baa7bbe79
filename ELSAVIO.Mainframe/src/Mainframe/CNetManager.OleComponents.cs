/*
 * Manages out-of-process COM components for the mainframe. It finds registered components by prog
 * id, launches their server executables, activates and names new instances, and classifies viewer
 * ids and manager events. IsComponentAvailable walks the components collection field, asks each
 * matching entry through SendEvent whether it is still alive, and removes entries that are not
 * alive or that throw. StartOLEComponent and CreateOLEComponent share one handshake: reuse a
 * running process of the same name, or start the executable with a fresh GUID as its only argument
 * and poll a named event of that name until it is signalled or the child exits.
 * GetLinkOLEComponent reads a prog id from a memory map named after a process, such as the one
 * StartOLEComponent returns, and activates it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using lorbeVio;
using mpNetDispatch;

namespace ELSAVIO.Mainframe
{
    public partial class CNetManager : IDisposable, INetManager
    {
        /// <summary>
        /// Returns true with the first live component whose ProgId matches componentId ignoring
        /// case, along with its CanMultiInstance flag. Matching entries that report themselves not
        /// alive are removed and the search goes on. Both out values are reset first, so on false
        /// component is null and canMultiInstance is false.
        /// </summary>
        private bool IsComponentAvailable(string componentId, out IComponentInterface component, out bool canMultiInstance)
        {
            bool success = false;
            long reflectioncount;
            dynamic varItem;
            dynamic varIndex;
            // isChecked carries the answer back from SendEvent by reference. The single nullEvent
            // instance fills all nine unused parameter slots.
            dynamic isChecked = new CEventParameter();
            dynamic nullEvent = new CEventParameter();
            component = null;
            canMultiInstance = false;
            // The count is read once here and re-read only after a removal, so the loop bound
            // follows the collection as it shrinks.
            reflectioncount = components.Count();
            varIndex = null;

            // Components are walked by a 1-based index, so the loop runs from 1 through the
            // current count. After a removal in the catch the count is re-read and decremented
            // while i still advances, so the item that slides into the removed slot is not
            // re-checked in this pass. Removing an unchecked match steps i back instead.
            for (long i = 1; i <= reflectioncount; i++)
            {
                try
                {
                    // varIndex is passed by ref to both Item and Remove, so it must hold the
                    // current index before either call.
                    varIndex = i;
                    varItem = components.Item(ref varIndex);

                    if (varItem != null)
                    {
                            // Calling ToUpper on both sides makes the prog id match
                            // case-insensitive.
                            if (varItem.ProgId.ToUpper() == componentId.ToUpper())
                            {
                                // Component is checked
                                isChecked.Value = false;

                                // Value is preset to false, so a handler that never answers leaves
                                // the component treated as not alive and removed.
                                isChecked.Type = netEventParameterType.EVENT_BOOLEAN;
                                SendEvent(componentId, ManagerEvent.MM_EVENT_GET_WINDOW_LIFETIME, ref isChecked, ref nullEvent, ref nullEvent, ref nullEvent, ref nullEvent, ref nullEvent, ref nullEvent, ref nullEvent, ref nullEvent, ref nullEvent);

                                // Convert.ToBoolean reads the reply the event handler wrote into
                                // isChecked; true ends the search with this entry.
                                if (Convert.ToBoolean(isChecked.Value))
                                {
                                    success = true;
                                    component = varItem;
                                    canMultiInstance = varItem.CanMultiInstance;
                                    break;
                                }

                                components.Remove(ref varIndex);
                                reflectioncount = components.Count();
                                // Stepping i back cancels the loop's increment, so the entry that
                                // moves into the freed slot is checked next. Example: count 3, and
                                // a dead match at index 2 is removed. The count becomes 2, i drops
                                // to 1 and then advances to 2, which now holds the former third
                                // entry.
                                i--;
                            }
                    }
                }
                catch (Exception)
                {
                    components.Remove(ref varIndex);
                    reflectioncount = components.Count();
                    reflectioncount--;
                }
            }

            return success;
        }

        /// <summary>
        /// Returns true when the lower-cased id occurs anywhere inside the fixed acquisition-config
        /// prog id. Both the full "MP_SOA_UI_NewAcqConfig.Application" and a fragment such as
        /// "newacqconfig" pass, and a null componentId throws from ToLower.
        /// </summary>
        private bool IsAcqConfigComponent(string componentId)
        {
            bool success = false;
            string temp = componentId.ToLower();
            const string ACQCONFIG_PROGID = "mp_soa_ui_newacqconfig.application";

            // The constant is searched for the argument, so an id longer than the constant never
            // matches.
            if (ACQCONFIG_PROGID.Contains(temp) == false)
                return success;

            success = true;
            return success;
        }

        /// <summary>
        /// Returns a process running the executable at filename, starting it first if no process
        /// with its base name is running. Returns null if none exists afterward, or if anything
        /// throws, which is logged.
        /// </summary>
        private System.Diagnostics.Process StartOLEComponent(string filename)
        {
            bool success = false;
            System.Diagnostics.Process procInstance = null;
            string eventName = Guid.NewGuid().ToString();
            System.Threading.EventWaitHandle evt = null;

            try
            {
                String name = System.IO.Path.GetFileNameWithoutExtension(filename);
                // Processes are matched by base file name only, so any process with that name
                // counts, wherever its executable lives.
                System.Diagnostics.Process[] aprocesses = System.Diagnostics.Process.GetProcessesByName(name);

                if (aprocesses.Length > 0)
                    success = true;

                if (success == false)
                {
                    // The event is created before the child starts, so a signal sent right after
                    // launch is not lost. ManualReset keeps the event signalled once it is set.
                    evt = CNetNamedEvents.OpenOrCreate(eventName, false, System.Threading.EventResetMode.ManualReset);

                    System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo();
                    pi.FileName = filename;
                    // The event name is the only command-line argument, which tells the child
                    // which event to signal when it is ready.
                    pi.Arguments = eventName;
                    // Output and error are redirected and read asynchronously below, which keeps
                    // the child from blocking on a full pipe while this thread polls.
                    pi.RedirectStandardOutput = true;
                    pi.RedirectStandardError = true;
                    pi.UseShellExecute = false;
                    pi.CreateNoWindow = true;

                    System.Diagnostics.Process proc = new System.Diagnostics.Process();
                    proc.StartInfo = pi;
                    proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    proc.EnableRaisingEvents = true;

                    proc.Start();
                    proc.BeginOutputReadLine();
                    proc.BeginErrorReadLine();

                    // This wait has no timeout, so the caller blocks until the started process
                    // signals the named event or exits. A child that stays alive without signalling
                    // hangs this thread.
                    while (!evt.WaitOne(100) && !proc.HasExited) { }

                    // The process list is refreshed after the handshake. If the child exited and
                    // no other process of that name runs, the list is empty and null is returned.
                    aprocesses = System.Diagnostics.Process.GetProcessesByName(name);
                    if (aprocesses.Length > 0)
                        success = true;
                }

                // When several processes share the name, the first one GetProcessesByName returns
                // is used, and that order is not specified.
                if (success)
                    procInstance = aprocesses[0];
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // The finally releases the named event on every path. On the reuse path evt stays
                // null, so this step is skipped.
                if (evt != null)
                {
                    evt.Close();
                    evt.Dispose();
                }
            }

            return procInstance;
        }

        /// <summary>
        /// Ensures the local server for componentProgId is running, then activates a new COM
        /// instance through the prog id, initializes it with this manager and gives it a generated
        /// name. Failures are logged.
        /// </summary>
        private IComponentInterface CreateOLEComponent(string componentProgId)
        {
            bool success = false;
            IComponentInterface comp = null;
            string commandLine = Guid.NewGuid().ToString();
            System.Threading.EventWaitHandle evt = null;

            try
            {
                // calculate the filename of our component
                var clsid = CNet64BitComActivator.FindGuidFromProgID(componentProgId);
                // The CLSID's local-server location serves two purposes: it is the executable to
                // launch, and without its extension it is the process name to look for.
                var outputLocation = CNet64BitComActivator.FindLocalServer32(clsid);

                var filename = Path.GetFileNameWithoutExtension(outputLocation);
                System.Diagnostics.Process[] aprocesses = System.Diagnostics.Process.GetProcessesByName(filename);

                // test if this process is already loaded. 
                if (aprocesses.Length > 0)
                    success = true;

                if (success == false)
                {
                    // Same handshake as StartOLEComponent: a GUID-named manual-reset event is
                    // created before launch and passed as the only argument.
                    evt = CNetNamedEvents.OpenOrCreate(commandLine, false, System.Threading.EventResetMode.ManualReset);

                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = outputLocation,
                        Arguments = commandLine,
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };

                    var process = new System.Diagnostics.Process
                    {
                        StartInfo = psi
                    };
                    process.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    process.EnableRaisingEvents = true;
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    // The wait has no timeout; activation is tried once the server process signals
                    // the GUID-named event passed on its command line, or once it exits.
                    while (!evt.WaitOne(100) && !process.HasExited) { }

                    // success depends only on a process of that name existing after the wait, not
                    // on whether the event was signalled.
                    aprocesses = System.Diagnostics.Process.GetProcessesByName(filename);
                    if (aprocesses.Length > 0)
                        success = true;
                }

                if (success)
                {
                    // using Activator
                    var typ = Type.GetTypeFromProgID(componentProgId);
                    // Activation goes through COM by prog id, so the instance comes from the
                    // registered server, not from the process object above.
                    comp = (IComponentInterface)Activator.CreateInstance(typ);
                    // Initialize runs before naming. GenerateName is given the Components
                    // collection and the prog id, and a blank result is turned into an exception
                    // that the catch logs.
                    comp.Initialize(this, componentProgId);
                    string name = Globals.GenerateName(Components, componentProgId);
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        throw new InvalidOperationException("componentName is empty");
                    }

                    comp.Name = name;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (evt != null)
                {
                    evt.Close();
                    evt.Dispose();
                }
            }
            return comp;
        }

        /// <summary>
        /// Activates the component whose prog id a running process has published in a memory map
        /// named after that process. Returns null for a null process, an empty stored length or any
        /// failure; failures are logged.
        /// </summary>
        private IComponentInterface GetLinkOLEComponent(System.Diagnostics.Process proc)
        {
            IComponentInterface ret = null;
            string mapname = string.Empty;
            ushort len = 0;

            try
            {
                if (proc == null)
                    return ret;

                // The map name is the process name followed by a fixed GUID suffix, so the
                // publishing side must use exactly the same name. OpenExisting throws when no such
                // map exists, and that ends in the catch.
                mapname = proc.ProcessName + "_B8491754-602A-481e-A583-9A4332A83EFC";
                using (MemoryMappedFile mmf = MemoryMappedFile.OpenExisting(mapname))
                {
                    if (mmf != null)
                    {
                        // The map layout is a 16-bit length at offset 0, followed by that many
                        // ASCII bytes of prog id starting at offset 2.
                        using (var viewLen = mmf.CreateViewAccessor(0, 2))
                        {
                            viewLen.Read(0, out len);
                        }

                        if (len > 0)
                        {
                            // Example: a stored length of 24 maps bytes 2 through 25 and decodes
                            // them as a 24-character prog id.
                            using (var viewdata = mmf.CreateViewAccessor(2, len))
                            {
                                var buffer = new byte[len];
                                viewdata.ReadArray(0, buffer, 0, len);
                                // ASCII decoding turns any byte above 127 into '?', so the
                                // published prog id must be plain ASCII.
                                var progId = System.Text.Encoding.ASCII.GetString(buffer);

                                if (!string.IsNullOrEmpty(progId))
                                {
                                    // using Activator
                                    var typ = Type.GetTypeFromProgID(progId);
                                    // As in CreateOLEComponent, the object is initialized with
                                    // this manager and then named from the Components collection.
                                    // A blank name throws and is logged.
                                    ret = (IComponentInterface)Activator.CreateInstance(typ);
                                    ret.Initialize(this, progId);
                                    string name = Globals.GenerateName(Components, progId);
                                    if (string.IsNullOrWhiteSpace(name))
                                    {
                                        throw new InvalidOperationException("componentName is empty");
                                    }
                                    ret.Name = name;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return ret;
        }

        bool AlertComponentCreatedtoVb6World(string ComponentName)
        {
            bool success = false;

            success = true;


            return success;
        }

        /// <summary>
        /// Copies the marshalled layout of obj into a managed byte array. Its size is
        /// Marshal.SizeOf(obj), so obj must be a type with a marshallable layout. Passing false to
        /// StructureToPtr skips freeing old content in the unmanaged block before it is written;
        /// that block comes straight from AllocHGlobal and is not initialized.
        /// </summary>
        private static byte[] StructureToByteArray(object obj)
        {
            int len = System.Runtime.InteropServices.Marshal.SizeOf(obj);
            byte[] arr = new byte[len];
            IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(len);
            System.Runtime.InteropServices.Marshal.StructureToPtr(obj, ptr, false);
            System.Runtime.InteropServices.Marshal.Copy(ptr, arr, 0, len);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);
            return arr;
        }

        /// <summary>
        /// Asks the viewers manager to close the page hosted in the given window handle. Returns
        /// false without calling it when there is no viewers manager, the handle is zero, or the
        /// handle no longer names a window.
        /// </summary>
        public bool ClosePage(int PanehWnd)
        {
            if (netMainframe.ViewersManager == null)
                return false;

            if (PanehWnd == 0)
                return false;

            // The int handle is widened to IntPtr for the Win32 IsWindow check, which rejects
            // handles of destroyed windows.
            if (!NativeMethods.IsWindow(new IntPtr(PanehWnd)))
                return false;

            return netMainframe.ViewersManager.ClosePage(this, PanehWnd);
        }

        public bool IsDockPaneViewerTypes(string id)
        {
            eControlType ctrlType;
            return IsDockPaneViewerTypes(id, out ctrlType);
        }

        /// <summary>
        /// Maps a viewer prog id to its control type. The dictionary uses the default
        /// case-sensitive comparer, so ids must match the lower-case entries exactly, unlike the
        /// case-insensitive match in IsComponentAvailable. A null id throws from ContainsKey.
        /// </summary>
        public static bool IsDockPaneViewerTypes(string id, out eControlType ctrlType)
        {
            bool success = false;
            // On a miss, ctrlType keeps the enum's default value and the method returns false.
            ctrlType = new eControlType();

            // The lookup table is rebuilt on every call.
            Dictionary<string, eControlType> viewers = new Dictionary<string, eControlType>
            {
                { "mp_soa_ui_chart.application", eControlType.eChart },
                { "mp_soa_ui_waterfall.application", eControlType.eWaterfall },
                { "mp_soa_ui_gpsviewer.application", eControlType.eGPSViewer },
                { "mp_soa_ui_multicharts.application", eControlType.eMultiCharts },
                { "mp_soa_ui_animation.application", eControlType.eAnimation },
                { "mp_soa_ui_nyquist.application", eControlType.eNyquist },
                { "mpascalar.application", eControlType.eScalar }
            };

            if (viewers.ContainsKey(id))
            {
                ctrlType = viewers[id];
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Forwards to the _IsInsideComponentEvent handler and answers false when none is attached.
        /// Arguments the caller leaves out default to empty strings.
        /// </summary>
        private bool IsInsideComponent(string strProgId, string strArguments = "", string strArguments2 = "", string strArguments3 = "", string strArguments4 = "")
        {
            if (_IsInsideComponentEvent == null)
                return false;

            return _IsInsideComponentEvent(strProgId, strArguments, strArguments2, strArguments3, strArguments4);
        }

        /// <summary>
        /// Returns true only for the events named in the case labels. An event that should count as
        /// a main-window action needs its own label here, because every other value falls to
        /// default and returns false.
        /// </summary>
        public bool IsMainWindowActions(ManagerEvent managerEvent)
        {
            bool retBool = true;

            switch (managerEvent)
            {
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_SET_TIME:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_CALIBRATE:
                case ManagerEvent.MM_EVENT_NET_SOUND_LEVEL_METER_CALIBRATE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_SET_CURSOR_RANGES:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_WATERFALL_LOAD:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_SOUND:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_PICTURE:
                case ManagerEvent.MM_EVENT_NET_IS_DOCUMENT_LINKED_TO_DATA:
                case ManagerEvent.MM_EVENT_NET_VIEWER_AUTO:
                case ManagerEvent.MM_EVENT_NET_VIEWER_SET_ANIMATION_SPEED:
                case ManagerEvent.MM_EVENT_NET_VIEWER_SET_CURSOR_MODE:
                case ManagerEvent.MM_EVENT_NET_VIEWER_PLAY:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_PLAY_LIVE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_CHECK_SYNC:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_AUTO:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_SET_MODE:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_SET_AUTO_CLEAR_RETRIGGER:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_GET_DATA_FROM_RETRIGGER:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_SET_AUTO_CLEAR:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_SET_CURSOR_MODE:
                case ManagerEvent.MM_EVENT_NET_PARTIAL_VIEWER_AUTO_SYNC:
                case ManagerEvent.MM_EVENT_NET_SET_FRACTIONAL_OCTAVE_POSITION:
                case ManagerEvent.MM_EVENT_NET_SYNC_FRACTIONAL_OCTAVE_CURSOR:
                case ManagerEvent.MM_EVENT_NET_AUDIO_PLAYER_PLAY:
                case ManagerEvent.MM_EVENT_NET_AUDIO_PLAYER_STOP:
                case ManagerEvent.MM_EVENT_NET_AUDIO_PLAYER_LOOP:
                case ManagerEvent.MM_EVENT_NET_AUDIO_PLAYER_SET_POS:
                case ManagerEvent.MM_EVENT_NET_AUDIO_PLAYER_SET_RANGE:
                case ManagerEvent.MM_EVENT_NET_GET_CHART_FLAGS:
                case ManagerEvent.MM_EVENT_NET_SET_CHART_FLAGS:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_POS_INCREMENT:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_POS_INCREMENT_PAR:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_POS_DECREMENT:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_POS_DECREMENT_PAR:
                case ManagerEvent.MM_EVENT_NET_SCALES_RESET:
                case ManagerEvent.MM_EVENT_NET_SCALES_RESET_PAR:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_RANGE:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_RANGE_PAR:
                case ManagerEvent.MM_EVENT_NET_SCALES_AUTOFIT_AXES_Y:
                case ManagerEvent.MM_EVENT_NET_SCALES_AUTOFIT_AXES_Y_PAR:
                case ManagerEvent.MM_EVENT_NET_SCALES_AUTOFIT_Y:
                case ManagerEvent.MM_EVENT_NET_SCALES_AUTOFIT_Y_PAR:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_POS_RELATIVE:
                case ManagerEvent.MM_EVENT_NET_SCALES_SET_POS_RELATIVE_PAR:
                case ManagerEvent.MM_EVENT_MP_SET_REFRESH_SCREEN:
                case ManagerEvent.MM_EVENT_MP_GET_REFRESH_SCREEN:
                case ManagerEvent.MM_EVENT_MP_GET_PROJECT_INFO:
                case ManagerEvent.MM_EVENT_MP_GET_DESCRIPTION:
                case ManagerEvent.MM_EVENT_MP_SET_DESCRIPTION:
                case ManagerEvent.MM_EVENT_MP_GET_CALIBRATOR:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_UFF_IMPORT_RANGE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_MOVE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_RESIZE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_ROTATE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_DISP:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_INC_DISP:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_OFFSET:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_INC_OFFSET:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_SET_POSIT:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_IMAGE_INC_POSIT:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_VOLUME_RATE_IMPORT:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_VOLUME_RATE_IMPORT_XY:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_GET_DISPLACEMENT:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_GET_OFFSET:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_GET_ROTATION_ANGLE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_GET_POSITION_ANGLE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_GET_RADIUS:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_SET_FOCUS:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_SET_AVERAGE:
                case ManagerEvent.MM_EVENT_NET_CHART_VIEWER_SET_AUTO_SCALE:
                case ManagerEvent.MM_EVENT_UPDATE_MAIN_CAPTION:
                case ManagerEvent.MM_EVENT_GET_APP_NAME:
                case ManagerEvent.MM_EVENT_DOCKPANE_PROJECTBROWSER_INVISIBLE:
                case ManagerEvent.MM_EVENT_WAITINGFORM_OPEN:
                case ManagerEvent.MM_EVENT_WAITINGFORM_CLOSE:
                case ManagerEvent.MM_EVENT_ADD_MRUFILE:
                case ManagerEvent.MM_EVENT_CREATE_COMPONENT:
                    
                    break;

                default:
                    retBool = false;
                    break;
            }

            return retBool;
        }

        /// <summary>
        /// Hands the event and its ten parameters to the _MainWindowActionsEvent handler, and
        /// returns false when none is attached. The parameters are passed by reference, so values
        /// the handler writes come back to the caller.
        /// </summary>
        private bool DoMainWindowActions(ManagerEvent managerEvent, ref CEventParameter varEvent1, ref CEventParameter varEvent2,
            ref CEventParameter varEvent3, ref CEventParameter varEvent4, ref CEventParameter varEvent5,
            ref CEventParameter varEvent6, ref CEventParameter varEvent7, ref CEventParameter varEvent8,
            ref CEventParameter varEvent9, ref CEventParameter varEvent10)
        {
            if (_MainWindowActionsEvent == null)
                return false;

            return _MainWindowActionsEvent(managerEvent, ref varEvent1, ref varEvent2,
                ref varEvent3, ref varEvent4, ref varEvent5, ref varEvent6, ref varEvent7,
                ref varEvent8, ref varEvent9, ref varEvent10);

        }
    }
}
