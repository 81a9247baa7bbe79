/*
 * Helpers that drive other application components through an INetManager. They send
 * project-browser refresh events, filter and focus user add-ins held in tuple lists, launch the
 * RPM extractor and the scripted user-programming component, and map acquisition configuration tab
 * captions to page ids from an XML file. Both launchers follow one pattern: scan
 * Manager.Components by 1-based index for a matching ProgId, create the component when none
 * matches, then call Execute with CEventParameter arguments. The script launcher first opens a
 * CNetUserScriptWatcher connection and hands it to a background STA thread, which polls until the
 * script component's process is gone, reports any script error and closes the connection. Several
 * methods catch exceptions and log them through Logger.Error instead of rethrowing.
 */
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using mpNetDispatch;
using velleNo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;

namespace lorbeVio
{
    public static partial class CNetManagerOperations
    {
        #region Public

        #region Browser

        /// <summary>
        /// Shortcut for a Modes/Added refresh. Because RefreshBrowser treats eModes with Added as a
        /// location add, the database id is sent both as the database id and as the location
        /// parameter.
        /// </summary>
        public static void RefreshBrowserModesAdded(
            INetManager manager,
            string projectDatabaseID)
        {
            RefreshBrowser(manager,
                ProjectBrowserSectionType.eModes,
                ProjectBrowserActionType.Added,
                projectDatabaseID);
        }

        /// <summary>
        /// Refreshes the project browser.
        /// </summary>
        public static void RefreshBrowser(
            INetManager manager,
            ProjectBrowserSectionType Section = ProjectBrowserSectionType.eAll,
            ProjectBrowserActionType Action = ProjectBrowserActionType.Refresh,
            string databaseId = "")
        {
            // The try covers parameter setup and SendEvent, so any exception is logged with code
            // 1396 and swallowed, and the caller never sees a failure.
            try
            {
                // The parameters are typed as object because SendEvent takes them by ref, and they
                // are filled through dynamic. The one ReturnValue object is passed in all six
                // trailing slots.
                object ReturnValue = new CEventParameter();
                object SectionParam = new CEventParameter();
                object ActionParam = new CEventParameter();
                object DatabaseIdParam = new CEventParameter();
                // LocationAddParam stays an unset CEventParameter unless the added-section case
                // below fills it.
                object LocationAddParam = new CEventParameter();

                // A null manager returns silently after the parameter objects are built, so no
                // event is sent.
                if (manager == null) return;

                ((dynamic)SectionParam).Type = netEventParameterType.EVENT_INTEGER;
                ((dynamic)SectionParam).Value = (int)Section;

                ((dynamic)DatabaseIdParam).Type = netEventParameterType.EVENT_STRING;
                ((dynamic)DatabaseIdParam).Value = databaseId;

                ((dynamic)ActionParam).Type = netEventParameterType.EVENT_INTEGER;
                ((dynamic)ActionParam).Value = (int)Action;

                // Only user programs or modes being added carry a location. For example, Section
                // eModes, Action Added and databaseId "X" send "X" in both DatabaseIdParam and
                // LocationAddParam, while eModes with Refresh leaves the location empty.
                if ((Section == ProjectBrowserSectionType.eUserPrograms
                    || Section == ProjectBrowserSectionType.eModes)
                    && Action == ProjectBrowserActionType.Added)
                {
                    ((dynamic)LocationAddParam).Type = netEventParameterType.EVENT_STRING;
                    ((dynamic)LocationAddParam).Value = databaseId;
                }

                // eUserData goes to the setups refresh event. Every other section, including the
                // default eAll, goes to the project browser refresh event.
                ManagerEvent managerEventToUse = Section == ProjectBrowserSectionType.eUserData
                    ? ManagerEvent.MM_EVENT_REFRESH_BROWSERSETUPS
                    : ManagerEvent.MM_EVENT_REFRESH_PROJECTBROWSER;

                // The receiving component is named by its ProgId string. Arguments go in the order
                // section, database id, action, location, then the return slots.
                manager.SendEvent(
                    "mp_soa_ui_browser.application",
                    managerEventToUse,
                    ref SectionParam,
                    ref DatabaseIdParam,
                    ref ActionParam,
                    ref LocationAddParam,
                    ref ReturnValue,
                    ref ReturnValue,
                    ref ReturnValue,
                    ref ReturnValue,
                    ref ReturnValue,
                    ref ReturnValue);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 1396, "RefreshBrowser");
            }
        }
        #endregion Browser

        #region User Addin Helpers
        /// <summary>
        /// Replaces the caller's variable with a new list that holds only tuples whose add-in
        /// reports isClosed as false. Because the parameter is ref, the caller sees the filtered
        /// copy and the old list object keeps its entries. Every tuple needs a non-null Item2, or
        /// the filter throws NullReferenceException.
        /// </summary>
        public static void CleanupClosedExtendedUserAddins(ref List<Tuple<string, INetAddInExtendeded, INetApplicationHoster, int>> addins)
        {
            // Remove empty hosters.
            // Sadly there's a GUI resource leak because one of the Items in the tuple is a obnero instance 
            // running on this main thread, so there's no solution for freeing this up other than closing the host (application itself.             
            addins = addins.Where(item => item.Item2.isClosed == false).ToList();

            return;
        }

        /// <summary>
        /// Answers whether another instance of the named add-in may be opened. With no open
        /// instance under that filename it returns true; otherwise it returns CanMultiInstance of
        /// the first open match in list order. Filenames are compared exactly and case-sensitively.
        /// </summary>
        public static bool IsMultiInstanceUserAddin(in List<Tuple<string, INetAddInExtendeded, INetApplicationHoster, int>> addins, string addinFilename)
        {
            bool canMultiInstance = true; // default

            // The query is deferred, so Any and First each enumerate the list again.
            IEnumerable<INetAddInExtendeded> addin = addins.Where(item => item.Item1 == addinFilename &&
                                                                              item.Item2.isClosed == false).Select(item => item.Item2);
            if (!addin.Any()) return true;
            var singleAddin = addin.First();

            canMultiInstance = singleAddin.CanMultiInstance;
            return canMultiInstance;
        }

        /// <summary>
        /// Raises the window of the first open add-in registered under addinFilename. It does
        /// nothing when no open match exists or the add-in reports a Handle of 0.
        /// </summary>
        public static void BringSingleInstanceUserAddinToTop(in List<Tuple<string, INetAddInExtendeded, INetApplicationHoster, int>> addins, string addinFilename)
        {
            IEnumerable<INetAddInExtendeded> addin = addins.Where(item => item.Item1 == addinFilename &&
                                                                                   item.Item2.isClosed == false).Select(item => item.Item2);
            if (addin == null) return;
            if (!(addin.Count() > 0)) return;
            var singleAddin = addin.First();
            if (singleAddin.Handle == 0) return;

            // Handle is an integer window handle, wrapped in an IntPtr so it can be passed to the
            // native calls.
            IntPtr hUserAddin = new IntPtr(singleAddin.Handle);
            if (hUserAddin != IntPtr.Zero)
            {
                // The window is first moved to the top of the z-order, then focused, then
                // activated in the foreground.
                NativeMethods.BringWindowToTop(hUserAddin);
                NativeMethods.SetFocus(hUserAddin);//set focus this thread
                NativeMethods.SetForegroundWindow(hUserAddin);//set focus other thread
            }
        }
        #endregion


        /// <summary>
        /// Checks input Type if it inherits INetAddInExtendeded (i.e. is newer, with multi instance and unloading).
        /// </summary>
        public static bool IsExtendedUserAddinModel(ref INetAddInInterface addin)
        {
            bool isExtendedUserAddinModel = false;
            try
            {
                // Compares the runtime type's implemented interfaces against INetAddInExtendeded
                // by exact Type identity. A null addin throws in GetType; that exception is caught
                // and logged with code 1474, and the method returns false.
                Type t = addin.GetType();
                var myInterfaces = t.GetInterfaces();
                foreach (var i in myInterfaces)
                {
                    if (i == typeof(INetAddInExtendeded))
                    {
                        isExtendedUserAddinModel = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 1474, "IsExtendedUserAddinModel");
            }
            return isExtendedUserAddinModel;
        }

        /// <summary>
        /// Reads an assembly's processor architecture from its metadata through
        /// AssemblyName.GetAssemblyName. It returns None for a null or empty path, a missing file,
        /// or any file that call rejects, such as a native DLL.
        /// </summary>
        private static ProcessorArchitecture GetAssemblyArchitecture(string filename)
        {
            var info = ProcessorArchitecture.None;

            if (string.IsNullOrEmpty(filename)) return info;
            if (!File.Exists(filename)) return info;
            try
            {
                var assemblyName = AssemblyName.GetAssemblyName(filename);
                info = assemblyName.ProcessorArchitecture;
            }
            catch (Exception)
            {
                info = ProcessorArchitecture.None;
            }
            return info;
        }

        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly MyAssembly = null;
            string name = (new AssemblyName(args.Name)).Name;
            if (string.IsNullOrEmpty(name))
            {
                return MyAssembly;
            }
            /* filename search is using simple fixed string as dll name, eg LMSnatcher5_anyCPU
            This can cause issues if UseLatest_as_AnalyzerOv3_UserAddin() seleects not a dll (...Addin_Wrapper.dll) */

            string FilePath = Path.Combine(RegistryItem.BinariesPath, name + ".dll");
            Logger.Info($"<ResolveAssembly> Looking for assembly: {FilePath}");
            MyAssembly = Assembly.LoadFile(FilePath);
            return MyAssembly;
        }

        /// <summary>
        /// Launches the RPM extractor tool
        /// </summary>        
        /// <returns></returns>
        public static bool LaunchRPMExtractorTool(
            INetManager Manager,
            string filename)
        {
            bool Result = false;
            IComponentInterface Component = null;
            IComponentInterface test = null;
            bool Found = false;
            long i = 0;
            long Count = 0;
            // Index is a boxed object because Components.Item and Remove take it by ref.
            object Index = null;

            CEventParameter CommandLine = new CEventParameter();

            if (Manager == null) return Result;
            Logger.Info($"LaunchRPMExtractorTool {filename}");

            // Components is indexed from 1 to Count inclusive, and the scan stops at the first
            // matching component.
            Count = Manager.Components.Count();
            for (i = 1; i <= Count; i++)
            {
                Index = i;
                test = Manager.Components.Item(ref Index);
                if (test != null)
                {
                    try
                    {
                        // ProgIds are compared case-insensitively by upper-casing both sides.
                        if (test.ProgId.ToUpper() == ("mp_soa_ui_rpmextractor.application").ToUpper())
                        {
                            Component = test;
                            Found = true;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // A component whose ProgId cannot be read is removed, and Count is read
                        // again so the loop bound follows the shorter collection.
                        Manager.Components.Remove(ref Index);
                        Count = Manager.Components.Count();
                    }

                }
            }

            // A new component is created only when the scan found no live match. It may still be
            // null, in which case the method returns false.
            if (!Found) Component = Manager.CreateComponent("mp_soa_ui_rpmextractor.application", false, "", "", "", "");

            if (Component != null)
            {
                // The extractor is made visible before Execute, and the filename is passed
                // unquoted as the only argument.
                Component.Visible = true;
                CommandLine.Type = netEventParameterType.EVENT_STRING;
                CommandLine.Value = $"{filename}";
                try
                {
                    Component.Execute(CommandLine, null, null, null, null, null, null, null, null, null);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(MLS.TT("Couldn't execute {0}"), filename));
                    Logger.Error(ex, 1582, "LaunchRPMExtractorTool");
                }
                // Result reports only that a component was obtained. An Execute failure is shown
                // and logged, but the method still returns true.
                Result = true;
            }

            return Result;
        }

        #region User Programming
        /// <summary>
        /// Launches Scripted Measurements Routines
        /// </summary>
        /// <returns></returns>
        public static bool LaunchUserScriptFile(
            INetManager Manager,
            string strFilename,
            out string ErrorText,
            out int ErrorLine)
        {
            bool Result = false;
            IComponentInterface Component = null;
            IComponentInterface test = null;
            bool Found = false;
            long i = 0;
            long Count = 0;
            object Index = null;
            CEventParameter CommandLine = new CEventParameter();
            CEventParameter EntryPoint = new CEventParameter();
            CEventParameter TimeOut = new CEventParameter();
            CEventParameter Return = new CEventParameter();
            // The watcher's connection guards against a second script running at the same time.
            // Every path that ends with Result false closes that connection at the end of the
            // method.
            CNetUserScriptWatcher uScriptWatcher = new CNetUserScriptWatcher();
            string strFile = "";
            string ErrorString = "";

            ErrorText = "";
            ErrorLine = 0;

            bool ConnectionExists = false;
            // When CreateConnection fails and ConnectionExists is true, another script holds the
            // connection and the user is told. A failure for any other reason, or a null Manager,
            // returns false without a message.
            if (!uScriptWatcher.CreateConnection(out ConnectionExists))
            {
                if (ConnectionExists) MessageBox.Show(MainWin32Window.Get(), "A script is already running.\n" +
                                                      "Please close it first.", MLS.TT("User Programming"),
                                                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (Manager != null)
            {
                // The caller gives the name without an extension. For example, "Measure1" becomes
                // UserScriptsPath\Measure1.bas.
                strFile = System.IO.Path.Combine(RegistryItem.UserScriptsPath, $"{strFilename}.bas");
                Logger.Info($"LaunchUserScriptFile {strFile}");

                // show notice message that "User Programming" will be deprecated and replaced by UserAddins, if the notice file is found
                // disable the message by deleting the notice file.
                string confirmationFile = Path.Combine(RegistryItem.WhatsNewPath, "UserProgramming_deprecated_Info.txt");
                // The notice appears on every launch while the file exists, and it is shown before
                // the script's existence is checked.
                if (File.Exists(confirmationFile))
                {
                    var dr = MessageBox.Show("'User programming' will be replaced by addins in future versions of obnero Analyzer. Please plan accordingly.\r\n\r\nIf you are using this feature and need a replacement, contact our support at 'support@vendor.example'\r\n\r\nThank you for your understanding.\r\n\r\nPress 'Cancel' to not show this message again.",
                                             "Notice: Feature Deprecation",
                                             MessageBoxButtons.OKCancel,
                                             MessageBoxIcon.Warning);
                    if (dr == DialogResult.Cancel)
                        File.Delete(confirmationFile);
                }
                // A missing script is reported to the log, in a dialog and through ErrorText.
                // Result stays false, so the watcher connection is closed below.
                if (!System.IO.File.Exists(strFile))
                {
                    ErrorString = string.Format(MLS.TT("{0} does not exist"), strFile);
                    Logger.Error(ErrorString);
                    MessageBox.Show(MainWin32Window.Get(), ErrorString, MLS.TT("User Programming"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorText = ErrorString;
                }
                else
                {
                    Count = Manager.Components.Count();
                    for (i = 1; i <= Count; i++)
                    {
                        Index = i;
                        test = Manager.Components.Item(ref Index);
                        if (test != null)
                        {
                            try
                            {
                                // This uses the same scan as the RPM extractor launcher: a
                                // case-insensitive ProgId match, with unreadable entries removed.
                                if (test.ProgId.ToUpper() == ("mp_soa_tool_userprog.application").ToUpper())
                                {
                                    Component = test;
                                    Found = true;
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                                Manager.Components.Remove(ref Index);
                                Count = Manager.Components.Count();
                            }
                        }
                    }

                    if (!Found) Component = Manager.CreateComponent("mp_soa_tool_userprog.application", false, "", "", "", "");

                    if (Component != null)
                    {
                        CommandLine.Type = netEventParameterType.EVENT_STRING;
                        // The path is wrapped in quotes so that a path with spaces reaches the
                        // component as one argument.
                        CommandLine.Value = $"\"{strFile}\"";
                        EntryPoint.Type = netEventParameterType.EVENT_STRING;
                        EntryPoint.Value = "";
                        TimeOut.Type = netEventParameterType.EVENT_INTEGER;
                        // The entry point is empty, TimeOut is -1, and Return starts as false; the
                        // component's boolean result is read back from Return after Execute.
                        TimeOut.Value = -1;
                        Return.Type = netEventParameterType.EVENT_BOOLEAN;
                        Return.Value = false;
                        try
                        {
                            Component.Execute(CommandLine, EntryPoint, TimeOut, Return, null, null, null, null, null, null);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(MainWin32Window.Get(), string.Format(MLS.TT("Couldn't execute {0}"), strFile));
                            Logger.Error(ex, 1693, "LaunchUserScriptFile");
                        }

                        // Convert.ToBoolean interprets whatever Return.Value holds after Execute;
                        // an Execute exception leaves it false.
                        Result = Convert.ToBoolean(Return.Value);
                        //Now watch for things like the ActivateMainWindow and errors that are put in the command line
                        ErrorText = "";
                        ErrorLine = 0;
                        // The main window and the component are set on the watcher before the
                        // thread starts, because the watcher loop returns at once if Component is
                        // null.
                        uScriptWatcher.MainFrame = Manager.Mainframe.Window;
                        uScriptWatcher.Component = Component;
                        // The watcher is captured as dynamic and passed to a method taking object,
                        // which casts it back to CNetUserScriptWatcher.
                        dynamic dynNetUserScriptWatcher = uScriptWatcher;
                        var thread = new System.Threading.Thread(() =>
                        {
                            LaunchUserScriptWatcher(dynNetUserScriptWatcher);
                        });
                        // SetApartmentState must be called before Start, so the thread runs in a
                        // single-threaded apartment.
                        thread.SetApartmentState(System.Threading.ApartmentState.STA);
                        thread.Start();

                        // HACK: fake pass return value still executed after user watcher launched thread
                        Result = true;
                    }
                }
            }

            // On failure the connection is closed here. On success the watcher thread owns it and
            // closes it when monitoring ends.
            if (!Result)
            {
                if (uScriptWatcher != null) uScriptWatcher.CloseConnection();
            }
            return Result;
        }

        /// <summary>
        /// Runs on the STA thread started by LaunchUserScriptFile. Every 100 ms it looks up the
        /// user-programming component's process id, and it leaves the loop once the lookup returns
        /// -1. It then reads the watcher's error information, shows it only for error code -1, and
        /// releases the component and connection.
        /// </summary>
        private static void LaunchUserScriptWatcher(object objArgument)
        {
            // THIS MEMBER IS EXECUTED ASYNCRONOUSLY FROM THE mp_soa_tool.userprog.application
            //   VB6 OBJECT EXECUTE PROCEDURE


            int ErrorCode = 0;
            int ErrorLine = -1;
            string ErrorMessage = string.Empty;
            var Interval = 100;
            bool monitor = true;
            CNetUserScriptWatcher uScriptWatcher = (CNetUserScriptWatcher)objArgument;
            int pid = -1;
            pid = VB6Component.GetComponentPid("mp_soa_tool_userprog.application");

            if (uScriptWatcher == null) return;
            if (uScriptWatcher.Component == null) return;
            while (monitor)
            {
                pid = VB6Component.GetComponentPid("mp_soa_tool_userprog.application");
                // If the pid is -1 then the mp_soa_tool.userprog.application VB6 component has already been
                // run to completion. It's okay to exit the monitor loop.
                if (pid == -1) monitor = false;

                if (!monitor)
                {
                    if (uScriptWatcher.IsCompleted) monitor = false;
                }
                // DoEvents pumps this thread's messages between polls, then Sleep waits the 100 ms
                // interval.
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(Interval);
            }

            uScriptWatcher.GetInformation(ref ErrorCode, ref ErrorLine, ref ErrorMessage);
            if (ErrorCode == -1)
            {
                if (!string.IsNullOrEmpty(ErrorMessage) || ErrorLine > 0)
                {
                    string ES = string.Format(MLS.TT("{0} Line:{1}"), ErrorMessage, ErrorLine);
                    Logger.Error(ES);
                    MessageBox.Show(MainWin32Window.Get(), ES, MLS.TT("User Programming"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // The component reference is cleared before the connection is closed, so the watcher
            // holds no component afterwards.
            uScriptWatcher.Component = null;
            uScriptWatcher.CloseConnection();
            return;
        }

        #endregion User Programming

        #region Acquisition Config

        /// <summary>
        /// Maps a tab caption to that tab's Id attribute from the acquisition configuration XML.
        /// The caption itself is returned when the file is missing, no Tab matches, a matching tab
        /// has no Id, or any exception is caught and logged.
        /// </summary>
        public static string GetAcquisitionConfigPageId(string caption)
        {
            string id = caption;
            try
            {
                var netRegistry = new CNetRegistry();
                XDocument doc = null;
                var filepath = netRegistry.AcquisitionConfigXmlFile;
                if (File.Exists(filepath))
                    doc = XDocument.Load(filepath);

                if (doc == null) return id;

                // Descendants finds Tab elements at any depth in document order, so the first
                // match that has an Id wins.
                var tabs = from itabItem in doc.Descendants("Tab")
                           select itabItem;

                foreach (var itab in tabs)
                {
                    string itabCaption = string.Empty;
                    if (itab.Attributes("Caption").Any())
                    {
                        itabCaption = itab.Attribute("Caption").Value;

                        // Captions are compared case-insensitively through ToLower, so
                        // "Measurement" matches a Caption of "MEASUREMENT".
                        if (itabCaption.ToLower() == caption.ToLower())
                        {
                            // A matching tab without an Id is skipped, and the scan continues with
                            // later tabs.
                            if (itab.Attributes("Id").Any())
                            {
                                id = itab.Attribute("Id").Value;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"GetAcquisitionConfigPageId: {ex}");
            }
            return id;
        }
        #endregion Acquisition Config
        #endregion Public
    }
}
