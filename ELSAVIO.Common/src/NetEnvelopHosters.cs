using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Logging;
using Microsoft.Win32;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Decides whether a .NET component or add-in must run in a separate hoster process (the
    /// "envelope", mpNetComponentHoster.exe) because its assembly is built for another processor
    /// architecture than this process. Also finds the classes the hoster creates and ends hosters
    /// left behind.
    /// </summary>
    public static class NetEnvelopHosters
    {
        public enum envelopType
        {
            envelopNone = 0,
            envelopX86 = 1,
            envelopX64 = 2
        }

        public static envelopType IsEnvelopRequiredFromProgId(string progId)
        {
            return IsEnvelopRequiredFromFilename(GetComponentAssemblyFileName(progId));
        }

        /// <summary>
        /// An assembly bound to x86 or x64 needs an envelope when this process runs the other
        /// architecture; AnyCPU, missing and unreadable files need none.
        /// </summary>
        public static envelopType IsEnvelopRequiredFromFilename(string fileName)
        {
            try
            {
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                    return envelopType.envelopNone;
                var architecture = AssemblyName.GetAssemblyName(fileName).ProcessorArchitecture;
                if (architecture == ProcessorArchitecture.X86 && Environment.Is64BitProcess) return envelopType.envelopX86;
                if (architecture == ProcessorArchitecture.Amd64 && !Environment.Is64BitProcess) return envelopType.envelopX64;
            }
            catch (Exception)
            {
                // Not a .NET assembly.
            }
            return envelopType.envelopNone;
        }

        /// <summary>
        /// The assembly registered for the ProgId (its class id's CodeBase), or an empty string.
        /// </summary>
        public static string GetComponentAssemblyFileName(string progId)
        {
            try
            {
                using (var clsidKey = Registry.ClassesRoot.OpenSubKey(progId + @"\CLSID"))
                {
                    var clsid = clsidKey?.GetValue(null) as string;
                    if (string.IsNullOrEmpty(clsid))
                        return string.Empty;
                    using (var serverKey = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + clsid + @"\InprocServer32"))
                    {
                        var codeBase = serverKey?.GetValue("CodeBase") as string;
                        return string.IsNullOrEmpty(codeBase) ? string.Empty : new Uri(codeBase).LocalPath;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// The first public class of the assembly that carries a ProgId.
        /// </summary>
        public static string GetComponentAssemblyClassName(string assemblyFileName)
        {
            return FirstClassName(assemblyFileName, t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Length > 0);
        }

        /// <summary>
        /// The first public class of the add-in assembly that implements the add-in interface.
        /// </summary>
        public static string GetAddinAssemblyClassName(string fileName)
        {
            return FirstClassName(fileName, t => t.GetInterfaces().Any(i => i.Name == "INetAddInInterface"));
        }

        /// <summary>
        /// Ends the hoster process with this id, if it still runs (-1: none was started).
        /// </summary>
        public static void CleanZombie(int pid)
        {
            if (pid <= 0)
                return;
            try
            {
                using (var process = Process.GetProcessById(pid))
                {
                    if (!process.HasExited)
                        process.Kill();
                }
            }
            catch (ArgumentException)
            {
                // Already gone.
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        private static string FirstClassName(string assemblyFileName, Func<Type, bool> match)
        {
            try
            {
                if (string.IsNullOrEmpty(assemblyFileName) || !File.Exists(assemblyFileName))
                    return string.Empty;
                var type = Assembly.LoadFrom(assemblyFileName).GetExportedTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && match(t));
                return type == null ? string.Empty : type.FullName;
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
                return string.Empty;
            }
        }
    }
}
