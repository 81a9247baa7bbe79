/*
 * Ends surrogate processes recorded by CNetComFunctions.CreateX86ComLibrary and other leftover
 * hoster processes. CleanUpDllHosters reads each PID file from the analyzer temp path and kills
 * the process only if that PID still belongs to a running dllhost. It then deletes the file and
 * afterwards logs every dllhost still running. CleanUpComponentHosters kills processes by a name
 * fragment instead of by recorded PID, and the log's command lines come from a WMI query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Diagnostics;
using System.Management;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
    public static class CNetDllHosterManager
    {
        static public void CleanUpDllHosters()
        {
            Logger.Info("CleanUpDllHosters - Begin");
            String strTempPath = PathExtensions.GetAnalyzerTempPath();
            String pattern = "mpMonitoringSoaNET-DllHoster-*.xml";
            // The pattern must match the names GenerateDllHosterFilename produces, or recorded
            // processes are never found.
            String[] files = System.IO.Directory.GetFiles(strTempPath.TrimEnd('\\'), pattern);

            if (files.Length != 0)
            {
                foreach (String file in files)
                {
                    // Each file has its own try, so a malformed file or a failed kill is logged
                    // and the loop moves on to the next file.
                    try
                    {
                        Logger.Info("Current file: " + file);
                        Int32 procID1 = GetDllHosterID(file);
                        // GetDllHosterID returns -1 when the file holds no DllHoster element, so
                        // only positive PIDs are checked and killed.
                        if (procID1 > 0)
                        {
                            if (IsProcessIdExists(procID1))
                            {
                                KillProcess(procID1);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    // The file is deleted whether or not its process was found or killed, so each
                    // PID is handled at most once. A delete error is outside the try and ends the
                    // whole method.
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }

                // Runs only when at least one PID file was found.
                CheckRemainingDLLHosts();
            }
            Logger.Info("CleanUpDllHosters - End");
        }

        /// <summary>
        /// We do not do any killing here because we preserve any other DLLHost Processes
        /// </summary>
        /// <param name="ProcessId"></param>
        /// <returns></returns>
        static Boolean IsProcessIdExists(Int32 ProcessId)
        {
            Boolean bRetVal = false;
            Process[] oRunningProcesses = Process.GetProcesses();
            if (oRunningProcesses != null)
            {
                foreach (Process process in oRunningProcesses)
                {
                    // The PID must still belong to a running process whose name contains dllhost,
                    // so a PID the system has reused for another program is not reported as alive.
                    // An exception from HasExited is left to the caller's per-file catch.
                    if (process.Id == ProcessId && process.ProcessName.ToLower().Contains("dllhost") && !process.HasExited)
                    {
                        Logger.Info("Process: " + process.ProcessName.ToString() + " with ID: " + ProcessId.ToString() + " is still running. CommandLine: " + GetProcessCommandLine(process));
                        bRetVal = true;
                        break;
                    }
                }
            }
            return bRetVal;
        }

        static void CheckRemainingDLLHosts()
        {
            try
            {
                Process[] runningProcesses = Process.GetProcesses();
                if (runningProcesses != null)
                {
                    foreach (Process process in runningProcesses)
                    {
                        // Logs every running dllhost, including ones this code never recorded;
                        // nothing is killed here.
                        if (process.ProcessName.ToLower().Contains("dllhost"))
                        {
                            Logger.Info("Process: " + process.ProcessName.ToString() + " with ID: " + process.Id.ToString() + " has not been shut down. CommandLine: " + GetProcessCommandLine(process));
                        }
                    }
                }
                else
                {
                    Logger.Info("No DLLHosts running anymore.");
                }
            }
            catch ( Exception ex )
            {
                Logger.Error( ex );
            }
        }

        /// <summary>
        /// Kills every running process whose name contains the hoster name fragment, whoever
        /// started it. A failed Kill is logged and the loop continues, but an exception from
        /// HasExited is caught only by the outer try, which ends the loop.
        /// </summary>
        static public void CleanUpComponentHosters()
        {
            try
            {
                Process[] runningProcesses = Process.GetProcesses();
                if (runningProcesses != null)
                {
                    foreach (Process process in runningProcesses)
                    {
                        if (process.ProcessName.ToLower().Contains("mpnetcomponenthoster"))
                        {
                            Logger.Info("Process: " + process.ProcessName.ToString() + " with ID: " + process.Id.ToString() + " has not been shut down. CommandLine: " + GetProcessCommandLine(process));

                            if (!process.HasExited)
                            {
                                try
                                {
                                    process.Kill();

                                }
                                catch (Exception ex)
                                {
                                    Logger.Info(ex.Message);
                                }
                            }
                        }
                    }
                }
                else
                {
                    Logger.Info("No mpNetComponentHoster running anymore.");
                }
            }
            catch ( Exception ex )
            {
                Logger.Error( ex );
            }
        }

        /// <summary>
        /// Extension method that returns the executable path and a space, then the CommandLine of
        /// each Win32_Process row with this PID, each followed by a space. Any failure, for example
        /// MainModule being unreadable for a process of the other bitness or without access, yields
        /// a fixed placeholder text instead.
        /// </summary>
        static String GetProcessCommandLine(this Process process)
        {
            try
            {
                var commandLine = new StringBuilder(process.MainModule.FileName);
                commandLine.Append(" ");

                using (var searcher = new ManagementObjectSearcher(
                    "SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id))
                {
                    foreach (var @object in searcher.Get())
                    {
                        commandLine.Append(@object["CommandLine"]);
                        commandLine.Append(" ");
                    }
                }

                return commandLine.ToString();
            }
            catch (Exception)
            {
                return "could not be retrieved";
            }
        }

        /// <summary>
        /// Loads the file and returns the Id of the first DllHoster element, for example 340 for a
        /// file that SaveDllHosterPIDToXML wrote with that PID; returns -1 if no such element
        /// exists. Unreadable XML, a missing Id element or a non-numeric Id throws, and
        /// CleanUpDllHosters catches that per file.
        /// </summary>
        private static Int32 GetDllHosterID(String strXml)
        {
            Int32 iRetVal = -1;
            XDocument xDoc = null;
            if (!String.IsNullOrEmpty(strXml))
            {
                xDoc = XDocument.Load(strXml);
                if (xDoc != null)
                {
                    IEnumerable<XElement> DllHosters = from DllHostersxml in xDoc.Descendants("DllHoster") select DllHostersxml;
                    if (DllHosters != null)
                    {

                        foreach (XElement xlm in DllHosters)
                        {
                            iRetVal = Convert.ToInt32(xlm.Element("Id").Value);
                            break;
                        }
                    }
                }
            }
            xDoc = null;
            return iRetVal;
        }

        /// <summary>
        /// Looks the PID up again and kills the process if it has not exited. GetProcessById throws
        /// ArgumentException when the process is already gone, and that is logged. Other errors,
        /// such as a denied Kill, propagate to the caller's per-file catch.
        /// </summary>
        static void KillProcess(Int32 ProcId)
        {
            Logger.Info("KillProcess - " + ProcId.ToString());
            try
            {
                Process process = Process.GetProcessById(ProcId);
                if (process != null)
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                }
            }
            catch ( ArgumentException ex )
            {
                Logger.Error( ex );
            }
        }
    }
}
