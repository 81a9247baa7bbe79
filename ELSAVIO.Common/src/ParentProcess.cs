using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Validates that the parent process name matches a known acceptable parent
    /// </summary>
    public static class ParentProcess
    {
        public enum ProcessName
        {
            mpAnalyzer,
            mpModeProperties,
            mpMeasurementsEditor,
            mpUnitTableEditor
        }

        /// <summary>
        /// The table is built once, before first use; only the two editors are listed, so any other
        /// process name fails the check.
        /// </summary>
        static ParentProcess()
        {
            Dictionary<string, List<string>> allowdParents = new Dictionary<string, List<string>>();
            allowdParents.Add(ProcessName.mpModeProperties.ToString(),
                              new List<string>() { ProcessName.mpAnalyzer.ToString(), "devenv", "msvsmon" });
            // The ".vshost" names cover the debugging host process, alongside the development
            // environment and remote debugger as parents.
            allowdParents.Add(ProcessName.mpModeProperties.ToString() + ".vshost",
                              new List<string>() { ProcessName.mpAnalyzer.ToString(), "devenv", "msvsmon" });
            allowdParents.Add(ProcessName.mpMeasurementsEditor.ToString(),
                              new List<string>() { ProcessName.mpAnalyzer.ToString(), "devenv", "msvsmon" });
            allowdParents.Add(ProcessName.mpMeasurementsEditor.ToString() + ".vshost",
                              new List<string>() { ProcessName.mpAnalyzer.ToString(), "devenv", "msvsmon" });
            AllowdParents = allowdParents;
        }

        /// <summary>
        /// mapping of Process'es and their Allowed Parents
        /// </summary>
        static Dictionary<string, List<string>> AllowdParents;

        /// <summary>
        /// determine if current process's parent's Name is in our Allowed list
        /// </summary>
        /// <returns>True if parent process is a on the list of allowed processes for the executing process.Name</returns>
        public static bool IsValid()
        {
            Process currentProcess = Process.GetCurrentProcess();
            int processId = currentProcess.Id;
         
            // The process id is an integer, so formatting it into the WMI query cannot alter the
            // query text.
            ManagementObjectSearcher mos = new ManagementObjectSearcher("root\\cimv2",
                                                    string.Format("select ParentProcessId from Win32_Process where ProcessId = {0}", processId));
            ManagementObjectCollection.ManagementObjectEnumerator mo = mos.Get().GetEnumerator();
            // The result of MoveNext is not checked; if no row is returned, reading Current
            // throws.
            mo.MoveNext();
            
            // WMI reports the id as an unsigned integer, so it is unboxed as uint before
            // conversion; this throws if the parent has already exited.
            Process Parent = Process.GetProcessById( (int)(uint)mo.Current["ParentProcessId"]);
            // Names are matched exactly, without extension and case-sensitively.
            return AllowdParents.ContainsKey(currentProcess.ProcessName) && AllowdParents[currentProcess.ProcessName].Contains(Parent.ProcessName);
        }
    }
}
