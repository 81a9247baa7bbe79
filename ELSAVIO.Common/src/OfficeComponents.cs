/*
 * Finds, inspects and starts the desktop Office applications named by OfficeComponent. GetPath
 * maps a component to its executable name and reads that program's registered path from the App
 * Paths registry key. Launch uses that path to start the program with a quoted file argument, then
 * pins its main window above other windows. GetMajorVersion reads the major file version of any
 * executable, such as one whose path GetPath returned. The SetWindowPos constants are shared by
 * Launch and MakeTopMost.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace ELSAVIO.Common
{
    public class OfficeComponents
    {
        public enum OfficeComponent
        {
            Word,
            Excel,
            PowerPoint,
            Outlook
        }

        /// <summary>
        /// Passed to SetWindowPos as the insert-after handle; -1 places the window in the topmost
        /// band.
        /// </summary>
        private const Int32 HWND_TOPMOST = -1;
        private const Int32 HWND_NOTOPMOST = -2;
        /// <summary>
        /// Some of these flags are summed into SWP_ZORDERONLY, 0x8 + 0x10 + 0x2 + 0x1 = 0x1B, so a
        /// call made with it changes only the z-order.
        /// </summary>
        private const Int32 SWP_NOMOVE = 0x2;
        private const Int32 SWP_NOSIZE = 0x1;
        private const Int32 SWP_NOZORDER = 0x4;
        private const Int32 SWP_NOREDRAW = 0x8;
        private const Int32 SWP_NOACTIVATE = 0x10;
        private const Int32 SWP_FRAMECHANGED = 0x20;
        
        /// <summary>
        /// used to avoid losing z-order with children windows
        /// </summary>
        private const Int32 SWP_ZORDERONLY = SWP_NOREDRAW + SWP_NOACTIVATE + SWP_NOMOVE + SWP_NOSIZE;

        /// <summary>
        /// Gets the path associated with input component
        /// </summary>
        public static string GetPath(OfficeComponent Component)
        {
            // Stays empty unless a registry lookup succeeds, so callers get an empty string when
            // no path is found.
            string RetVal = string.Empty;
            string ocApplication = string.Empty;
            
            switch (Component)
            {
                case OfficeComponent.Word:
                    ocApplication = "winword.exe"; 
                    break;
                case OfficeComponent.Excel:
                    ocApplication = "excel.exe";
                    break;
                case OfficeComponent.PowerPoint:
                    ocApplication = "powerpnt.exe";
                    break;
                case OfficeComponent.Outlook:
                    ocApplication = "outlook.exe";
                    break;
            }
            
            // The per-user App Paths entry is tried first, and its unnamed default value holds the
            // full executable path; any exception leaves RetVal empty.
            RegistryKey Key = Registry.CurrentUser;
            try
            {
                Key = Key.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + ocApplication, false);
                if (Key != null)
                {
                    RetVal = Key.GetValue(string.Empty).ToString();
                }
            }
            catch { }

            Key = Registry.LocalMachine;
            // The machine-wide entry is consulted only when the per-user lookup gave nothing.
            if (string.IsNullOrEmpty(RetVal))
            {
                try
                {
                    Key = Key.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + ocApplication, false);
                    if (Key != null)
                    {
                        RetVal = Key.GetValue(string.Empty).ToString();
                    }
                }
                catch { }
            }

            if (Key != null)
            {
                Key.Close();
            }

            return RetVal;
        }

        public static Int32 GetMajorVersion(string Filename)
        {
            // Zero means the file is missing or its version data could not be read; for example, a
            // file version of 16.0.1 yields 16.
            Int32 RetVal = 0;

            if (File.Exists(Filename))
            {
                try
                {
                    RetVal = FileVersionInfo.GetVersionInfo(Filename).FileMajorPart;
                }
                catch { }
            }

            return RetVal;

        }

        /// <summary>
        /// Opens the target application and opens the supplied file. Returns True if successful
        /// </summary>
        public static bool Launch(OfficeComponent Component, string ArgumentFilename)
        {
            bool RetVal = false;
            ProcessStartInfo StartInfo = null;
            Process Proc = null;

            if (!string.IsNullOrEmpty(ArgumentFilename))
            {
                string FilePath = GetPath(Component);
                if (!string.IsNullOrEmpty(FilePath))
                {
                    StartInfo = new ProcessStartInfo();
                    StartInfo.FileName = FilePath;
                    // Embedded quotes are removed and the whole name is wrapped in quotes, so a
                    // path with spaces reaches the program as a single argument.
                    StartInfo.Arguments = "\"" + ArgumentFilename.Replace("\"", string.Empty) + "\"";
                    Proc = Process.Start(StartInfo);
                    
                    if (Proc != null)
                    {
                        // Blocks until the new process is ready for input; if it has already
                        // exited, the same start info is tried exactly once more, and a second
                        // failure returns false.
                        Proc.WaitForInputIdle();
                        if (Proc.HasExited)
                        {
                            Proc = System.Diagnostics.Process.Start(StartInfo);
                            if (Proc == null)
                                return RetVal;
                            Proc.WaitForInputIdle();
                            if (Proc.HasExited)
                                return RetVal;
                        }
                        // Success requires a main window, which is made topmost without moving or
                        // resizing and then repainted by UpdateWindow.
                        if (Proc.MainWindowHandle != IntPtr.Zero)
                        {
                            NativeMethods.SetWindowPos(Proc.MainWindowHandle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE|SWP_NOMOVE);
                            NativeMethods.UpdateWindow(Proc.MainWindowHandle);
                            RetVal = true;
                        }
                    }
                }
            }

            return RetVal;
        }

        /// <summary>
        /// Sets the window corresponding to input handle to on-top
        /// </summary>
        private static bool MakeTopMost(IntPtr Handle)
        {
            // Unlike Launch, this call also suppresses redraw and activation.
            return NativeMethods.SetWindowPos(Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_ZORDERONLY);
        }
   	}
}
