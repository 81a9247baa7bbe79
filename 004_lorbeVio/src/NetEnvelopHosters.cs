using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// Decides whether a .NET component or add-in must run in an envelope, the component hoster
    /// process (mpNetComponentHoster.exe), because its assembly is built for another processor
    /// architecture than this process; and cleans up hosters left behind.
    /// </summary>
    public static class NetEnvelopHosters
    {
        public enum envelopType
        {
            envelopNone,
            envelopX86,
            envelopX64
        }

        /// <summary>
        /// An assembly bound to x86 or x64 needs an envelope when this process runs the other
        /// architecture; AnyCPU and unreadable files need none.
        /// </summary>
        public static envelopType IsEnvelopRequiredFromFilename(string fileName)
        {
            try
            {
                var architecture = AssemblyName.GetAssemblyName(fileName).ProcessorArchitecture;
                if (architecture == ProcessorArchitecture.X86 && Environment.Is64BitProcess) return envelopType.envelopX86;
                if (architecture == ProcessorArchitecture.Amd64 && !Environment.Is64BitProcess) return envelopType.envelopX64;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return envelopType.envelopNone;
        }

        public static bool IsEnvelopRequiredFromProgId(string progId)
        {
            string fileName = GetComponentAssemblyFileName(progId);
            return !string.IsNullOrEmpty(fileName) && IsEnvelopRequiredFromFilename(fileName) != envelopType.envelopNone;
        }

        /// <summary>
        /// The assembly file that COM registration gives for the ProgId (its class's CodeBase), or
        /// an empty string.
        /// </summary>
        public static string GetComponentAssemblyFileName(string progId)
        {
            try
            {
                string clsid = Registry.ClassesRoot.OpenSubKey(progId + @"\CLSID")?.GetValue(null) as string;
                if (string.IsNullOrEmpty(clsid)) return string.Empty;
                string codeBase = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\InprocServer32")?.GetValue("CodeBase") as string;
                if (string.IsNullOrEmpty(codeBase)) return string.Empty;
                return new Uri(codeBase).LocalPath;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// The full name of the assembly's first public class that carries a ProgId.
        /// </summary>
        public static string GetComponentAssemblyClassName(string fileName)
        {
            try
            {
                return Assembly.LoadFrom(fileName).GetExportedTypes()
                    .FirstOrDefault(t => t.IsClass && t.GetCustomAttributes(typeof(ProgIdAttribute), false).Any())?.FullName ?? string.Empty;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// The full name of the add-in class (an INetAddInInterface) in the assembly.
        /// </summary>
        public static string GetAddinAssemblyClassName(string fileName)
        {
            var types = CNetClassMethods.GetSubclassesOfAssembly(fileName, new List<Type> { typeof(INetAddInInterface) });
            return types?.FirstOrDefault()?.FullName ?? string.Empty;
        }

        /// <summary>
        /// Ends the hoster process with this id if it still runs; -1 or a gone process is ignored.
        /// </summary>
        public static void CleanZombie(int pid)
        {
            if (pid <= 0) return;
            try
            {
                var process = Process.GetProcessById(pid);
                if (!process.HasExited) process.Kill();
            }
            catch (ArgumentException)
            {
                // no such process any more
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
    }
}
