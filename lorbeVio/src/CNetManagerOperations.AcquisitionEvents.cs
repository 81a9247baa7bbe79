using ELSAVIO.Common.Logging;
using zalteNia;
using mpNetDispatch;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    public static partial class CNetManagerOperations
    {
        // [BUSINESS-75] added skipOnLoad argument to pass to INetAddInInterface Object.OnLoad method
        public static INetAddInInterface LaunchUserAddinFile(String fileName, INetManager Manager, bool skipOnLoad = false)
        {
            INetAddInInterface Addin = null;
            String ClassName;

            try
            {


                if (Manager == null) return null;
                if (string.IsNullOrEmpty(fileName)) return null;

                ClassName = GetUserAddinClassName(fileName);
                if (string.IsNullOrEmpty(ClassName)) return null;

                String currDir = Directory.GetCurrentDirectory();

                // The current directory is switched to the add-in's folder for the load and always
                // restored in the finally block. Any dependency lookup made during the load
                // relative to the current directory then starts in the add-in's own folder.
                try
                {
                    string folder = Path.GetDirectoryName(fileName);
                    Directory.SetCurrentDirectory(folder ?? string.Empty);

                    AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;

                    // Loading from the file's bytes rather than its path leaves the file unlocked
                    // on disk, and the loaded assembly has an empty Location.
                    Assembly assembly = AppDomain.CurrentDomain.Load(File.ReadAllBytes(fileName));
                    // An add-in built for X86 is loaded but never instantiated, so the method
                    // returns null with no message shown.
                    if (GetAssemblyArchitecture(fileName) != ProcessorArchitecture.X86)
                        Addin = assembly.CreateInstance(ClassName) as INetAddInInterface;

                }
                catch (NotSupportedException x)
                {
                    MessageBox.Show("There was a problem loading the add-in. Please check the properties of the add-in's dll-file and check its security settings. Access might be limited as the file was downloaded from the internet.", "Error loading Add-In", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Error(x);
                }
                catch (Exception x)
                {
                    // A hack because AppDomains are buggy and sometimes we get a nested NotSupportedException!
                    if (x.InnerException?.GetType() == typeof(NotSupportedException))
                    {
                        MessageBox.Show("There was a problem loading the add-in. Please check the properties of the add-in's dll-file and check its security settings. Access might be limited as the file was downloaded from the internet.", "Error loading Add-In", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Logger.Error(x);
                }
                finally
                {
                    Directory.SetCurrentDirectory(currDir);
                    AppDomain.CurrentDomain.AssemblyResolve -= ResolveAssembly;
                }

                // OnLoad runs only after the directory and resolver are restored. If it throws,
                // the outer catch reports the error and the method returns null.
                if (Addin != null)

                    if (!skipOnLoad)
                        Addin.OnLoad(Manager);


            }
            catch (Exception e)
            {
                // This catches failures outside the load step, including GetUserAddinClassName and
                // OnLoad, and always clears the result.
                Logger.ErrorWithMessageBox(e, "");
                Addin = null;
            }

            return Addin;
        }

        // Adding a more generic method for
        // loading assemblies. Should be
        // one centralized implementation
        public static object LoadAssemblyFile(String fileName, string className)
        {
            object res = null;

            Logger.Debug(fileName + " - " + className);

            try
            {

                if (string.IsNullOrEmpty(fileName)) return null;
                if (string.IsNullOrEmpty(className)) return null;

                String currDir = Directory.GetCurrentDirectory();

                try
                {
                    // This is the same load sequence as LaunchUserAddinFile, but it is not tied to
                    // the add-in interface. The caller casts the returned object.
                    string folder = Path.GetDirectoryName(fileName);
                    Directory.SetCurrentDirectory(folder ?? string.Empty);

                    AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;

                    Assembly assembly = AppDomain.CurrentDomain.Load(File.ReadAllBytes(fileName));
                    // An assembly built for X86 yields null here with no message shown.
                    if (GetAssemblyArchitecture(fileName) != ProcessorArchitecture.X86)
                        res = assembly.CreateInstance(className);

                }
                catch (NotSupportedException x)
                {
                    MessageBox.Show("There was a problem loading the " + className + ". Please check the properties of the " + className + "'s dll-file and check its security settings. Access might be limited as the file was downloaded from the internet.", "Error loading " + className, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Error(x);
                }
                catch (Exception x)
                {
                    // A hack because AppDomains are buggy and sometimes we get a nested NotSupportedException!
                    if (x.InnerException?.GetType() == typeof(NotSupportedException))
                    {
                        MessageBox.Show("There was a problem loading the " + className + ". Please check the properties of the " + className + "'s dll-file and check its security settings. Access might be limited as the file was downloaded from the internet.", "Error loading " + className, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Logger.Error(x);
                }
                finally
                {
                    Directory.SetCurrentDirectory(currDir);
                    AppDomain.CurrentDomain.AssemblyResolve -= ResolveAssembly;
                }
            }
            catch (Exception e)
            {
                Logger.ErrorWithMessageBox(e, "");
                res = null;
            }

            return res;
        }

        public static void SendResetConnectionEventToViewers(INetManager Mng, List<string> ViewerTypes, INetSetup Setup)
        {
            // Every slot gets a CEventParameter instance instead of null, because the event call
            // expects a variant in each position.
            object Par1 = new CEventParameter();
            object Par2 = new CEventParameter();

            if (Mng == null) return;
            if (ViewerTypes == null) return;
            if (ViewerTypes.Count <= 0) return;
            if (Setup == null) return;
            if (Mng.Components.Count() <= 0) return;

            // The component collection is indexed from 1 to Count() inclusive. The index is boxed
            // into an object because Item takes it by reference.
            for (long i = 1; i <= Mng.Components.Count(); i++)
            {
                object j = i;
                IComponentInterface c = Mng.Components.Item(ref j);

                if (c == null) continue;

                string progId = c.ProgId;

                // The ProgId is lowercased before the lookup, so ViewerTypes must hold lowercase
                // ids or no viewer will match.
                progId = progId.ToLower();

                if (string.IsNullOrEmpty(progId)) continue;
                if (!ViewerTypes.Contains(progId)) continue;

                ((dynamic)Par1).Type = netEventParameterType.EVENT_OBJECT;
                ((dynamic)Par1).Value = Setup;

                // Par1 and Par2 are created once, and the same Par1 goes to every matching viewer.
                // A single Par2 instance fills all nine trailing slots.
                Mng.SendEvent(progId, ManagerEvent.MM_EVENT_RESET_CONNECTION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);
            }
        }

        public static void SendStartAcquisitionEventToMainframe(INetManager Mng, INetSetup Setup)
        {
            string ProgId = string.Empty;
            // Newer .NET versions don't like passing NULL for the Variation parameter,
            // so I am passing a CEventParameter as it is what mpNET expects.
            object Par1 = new CEventParameter();
            object Par2 = new CEventParameter();

            if (Mng == null) return;
            if (Setup == null) return;
            if (Mng.Components.Count() <= 0) return;

            // The mainframe is addressed by this fixed id. The event is sent only when the manager
            // has at least one component.
            ProgId = "mpnetanalyser.application";
            ProgId = ProgId.ToLower();

            ((dynamic)Par1).Type = netEventParameterType.EVENT_OBJECT;
            ((dynamic)Par1).Value = Setup;

            Mng.SendEvent(ProgId, ManagerEvent.MM_EVENT_START_ACQUISITION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);
        }
        public static void SendStartAcquisitionEventToAcquisitionConfig(INetManager Mng, INetSetup Setup)
        {
            string ProgId = string.Empty;
            // Newer .NET versions don't like passing NULL for the Variation parameter,
            // so I am passing a CEventParameter as it is what mpNET expects.
            object Par1 = new CEventParameter();
            object Par2 = new CEventParameter();

            if (Mng == null) return;
            if (Setup == null) return;
            if (Mng.Components.Count() <= 0) return;

            // This id is not lowercased, unlike the mainframe id. It is already written in
            // lowercase.
            ProgId = "mp_soa_ui_newacqconfig.application";

            ((dynamic)Par1).Type = netEventParameterType.EVENT_OBJECT;
            ((dynamic)Par1).Value = Setup;

            Mng.SendEvent(ProgId, ManagerEvent.MM_EVENT_START_ACQUISITION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);
        }
        public static void SendStartAcquisitionEventToViewers(INetManager Mng, List<string> ViewerTypes, INetSetup Setup)
        {
            long i;
            IComponentInterface c = null;
            string progId = string.Empty;
            // Newer .NET versions don't like passing NULL for the Variation parameter,
            // so I am passing a CEventParameter as it is what mpNET expects.
            object Par1 = new CEventParameter();
            object Par2 = new CEventParameter();

            if (Mng == null) return;
            if (ViewerTypes == null) return;
            if (ViewerTypes.Count <= 0) return;
            if (Setup == null) return;
            if (Mng.Components.Count() <= 0) return;

            // Count() is re-read on every pass, so components added or removed during dispatch
            // change the loop bound.
            for (i = 1; i <= Mng.Components.Count(); i++)
            {
                object j = i;
                c = Mng.Components.Item(ref j);

                if (c == null) continue;

                progId = c.ProgId;

                progId = progId.ToLower();

                if (string.IsNullOrEmpty(progId)) continue;
                if (!ViewerTypes.Contains(progId)) continue;

                ((dynamic)Par1).Type = netEventParameterType.EVENT_OBJECT;
                ((dynamic)Par1).Value = Setup;

                Mng.SendEvent(progId, ManagerEvent.MM_EVENT_START_ACQUISITION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);
                // c is cleared after each send so the loop holds no reference to the component
                // between iterations.
                c = null;
            }
        }

        public static void SendStopAcquisitionEventToViewers(INetManager Mng, List<string> ViewerTypes)
        {
            long i;
            IComponentInterface c = null;
            string progId = string.Empty;
            // Newer .NET versions don't like passing NULL for the Variation parameter,
            // so I am passing a CEventParameter as it is what mpNET expects.
            object Par1 = new CEventParameter();
            object Par2 = new CEventParameter();

            if (Mng == null) return;
            if (ViewerTypes == null) return;
            if (ViewerTypes.Count <= 0) return;
            if (Mng.Components.Count() <= 0) return;

            for (i = 1; i <= Mng.Components.Count(); i++)
            {
                object j = i;
                c = Mng.Components.Item(ref j);

                if (c == null) continue;

                progId = c.ProgId;

                progId = progId.ToLower();

                if (string.IsNullOrEmpty(progId)) continue;
                if (!ViewerTypes.Contains(progId)) continue;

                // The stop event carries no setup, so Par1 keeps its default contents.
                Mng.SendEvent(progId, ManagerEvent.MM_EVENT_STOP_ACQUISITION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);
                c = null;
            }
        }

        public static void SendStopAcquisitionEventToAcquisitionConfig(INetManager manager)
        {
            if (manager == null) return;

            string acquisitionConfigId = "mp_soa_ui_newacqconfig.application";
            // Newer .NET versions don't like passing NULL for the Variation parameter,
            // so I am passing a CEventParameter as it is what mpNET expects.
            object Par1 = new CEventParameter();
            object Par2 = new CEventParameter();

            // This method does not check whether the manager has any components before sending,
            // unlike the other senders.
            manager.SendEvent(acquisitionConfigId, ManagerEvent.MM_EVENT_STOP_ACQUISITION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);
        }

        public static void SendStopAcquisitionEventToMainframe(INetManager Mng)
        {
            string ProgId = string.Empty;
            // Newer .NET versions don't like passing NULL for the Variation parameter,
            // so I am passing a CEventParameter as it is what mpNET expects.
            object Par1 = new CEventParameter();
            object Par2 = new CEventParameter();

            if (Mng == null) return;
            // With no components, no stop event is sent at all.
            if (Mng.Components.Count() <= 0) return;

            ProgId = "mpnetanalyser.application";
            ProgId = ProgId.ToLower();
            Mng.SendEvent(ProgId, ManagerEvent.MM_EVENT_STOP_ACQUISITION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);
        }

        public static void StartNetSOAMonitoring(string strMonitoringFilename, int iPid)
        {
            if (string.IsNullOrEmpty(strMonitoringFilename)) return;

            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = strMonitoringFilename;
            // The monitored process id is the only argument passed to the monitor.
            startInfo.Arguments = iPid.ToString();
            // Output and error are not redirected: nothing reads them, so a filled pipe would
            // block the monitor. UseShellExecute is false so that CreateNoWindow keeps the monitor
            // without a console window.
            startInfo.RedirectStandardOutput = false;
            startInfo.RedirectStandardError = false;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;

            Process process = new System.Diagnostics.Process();
            process.StartInfo = startInfo;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.EnableRaisingEvents = true;

            try
            {
                // The started process is neither awaited nor kept. A start failure is logged and
                // then rethrown to the caller.
                process.Start();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        public static bool InitializeAcquisition(INetManager manager)
        {
            try
            {

                // Newer .NET versions don't like passing NULL for the Variation parameter,
                // so I am passing a CEventParameter as it is what mpNET expects.
                object Par1 = new CEventParameter();
                object Par2 = new CEventParameter();

                if (manager == null) return false;

                Logger.Info(string.Empty);

                string id = "mp_soa_cmd_acquisition.application";
                // The acquisition command component writes its answer back into Par1 through the
                // ref parameter, so Par1 is inspected after the call.
                manager.SendEvent(id, ManagerEvent.MM_EVENT_INIT_ACQUISITION, ref Par1, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2, ref Par2);

                // Returns TRUE if !no problem!
                dynamic result = Par1;
                if (result != null)
                {
                    // Only an et_Long answer is treated as a result: a non-zero Value is true.
                    // Any other type, a missing answer, or a conversion failure ends in false.
                    if (result.Type == netEventParameterType.EVENT_LONG)
                        return Convert.ToBoolean(result.Value);
                }
                return false;
            }
            catch (Exception e)
            {
                // Every failure, including one from the conversion above, is logged and
                // reported as false instead of being thrown.
                Logger.Error(e);
                return false;
            }
        }
    }
}
