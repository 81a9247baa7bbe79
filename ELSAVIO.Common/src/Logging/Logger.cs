/*
 * Logger is a static facade that turns calls into LogReport lines in one append-mode file shared
 * across processes through a system-wide named mutex. WriteDebugLog prepares it: OpenMutex gets
 * the mutex handle, DeleteOlderFiles prunes the log folder, SetLogFile opens the stream and sets
 * the level; Store calls WriteDebugLog itself when no stream is open yet. Trace, Debug, Info and
 * Logging drop reports below LogLevel, whereas Warn, Error and TraceUserPressed always store, and
 * the Error variants save a screenshot first. When the mutex is not free in time, Store queues the
 * report in logReports for the next successful write, and any write failure closes the stream
 * through CloseDebugWriter. Most methods catch and drop their own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ELSAVIO.Common.Logging
{
    /// <summary>
    /// This class logs the messages with level
    /// </summary>
    public static class Logger
    {
        #region Constants & variables

        private const int ThresholdCount = 20000;
        private const int MaxCount = 18000;
        private const int HeadLines = 350;
        /// <summary>
        /// Set by WriteDebugLog from the settings file; when true, Store pops up a box for Error,
        /// ErrorException and Fatal reports.
        /// </summary>
        public static bool showMessageBoxOnErrors = false;
        /// <summary>
        /// Reports that could not get the file mutex in time; every access takes a Monitor lock on
        /// this list, and the queue is written before the next report so file order follows arrival
        /// order.
        /// </summary>
        private static readonly List<LogReport> logReports = new List<LogReport>();

        /// <summary>
        /// Full path of the current log file as set by SetLogFile; CreateScreenshot saves images
        /// into its directory.
        /// </summary>
        public static string localFilename;
        /// <summary>
        /// Null whenever no log file is open; Store then opens one, while Text, StartProgramLog and
        /// StopProgramLog simply write nothing.
        /// </summary>
        private static FileStream fileStream;
        private static StreamWriter streamWriter;
        private static ScreenshotCreator screenshotCreator = new ScreenshotCreator();

        /// <summary>
        /// A named mutex is visible to all processes in the session, so separate instances writing
        /// the same file take turns through it.
        /// </summary>
        private const string mutexName = "LoggerSOAnalyzerMutex";
        private static Mutex mutex = null;
        /// <summary>
        /// Outcome flags of the latest OpenMutex call, reset at its start.
        /// </summary>
        private static bool doesNotExist = false;
        private static bool unauthorized = false;
        private static bool mutexWasCreated = false;

        #endregion

        #region properties
        /// <summary>
        /// Threshold used by IgnoreThisLevel; it is 0 until set, so at first no level is filtered.
        /// </summary>
        public static LogReport.Levels LogLevel { get; set; }

        #endregion

        /// <summary>
        /// Gets a handle to the shared mutex and leaves it unowned. If none exists it is created
        /// already owned, with an ACL that denies this user Modify and Synchronize and allows
        /// ReadPermissions and ChangePermissions. If opening was refused, the Deny entry is swapped
        /// for an Allow and the mutex reopened with full rights. Otherwise the handle is waited on
        /// once, and finally releases whatever ownership was taken.
        /// </summary>
        public static void OpenMutex()
        {
            // Starts true because creating the mutex as owned takes the lock without a wait, and
            // the finally block must release it.
            bool hasLock = true;
            try
            {
                doesNotExist = false;
                unauthorized = false;
                mutexWasCreated = false;
                try
                {
                    // TryOpenExisting returns false when no mutex has this name and throws
                    // UnauthorizedAccessException when one exists but the requested rights are
                    // denied, which leads to the unauthorized branch.
                    if (!Mutex.TryOpenExisting(mutexName, out mutex))
                    {
                        doesNotExist = true;
                    }
                    else
                    {
                        doesNotExist = false;
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    unauthorized = true;
                }

                if (doesNotExist)
                {
                    string user = Environment.UserDomainName + "\\" + Environment.UserName;
                    MutexSecurity mutexSecurity = new MutexSecurity();
                    // Because of this Deny entry, later default-rights opens by the same user are
                    // refused and take the unauthorized branch below.
                    MutexAccessRule rule = new MutexAccessRule(user, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Deny);
                    mutexSecurity.AddAccessRule(rule);
                    rule = new MutexAccessRule(user, MutexRights.ReadPermissions | MutexRights.ChangePermissions, AccessControlType.Allow);
                    mutexSecurity.AddAccessRule(rule);
                    // The first argument requests initial ownership; mutexWasCreated reports
                    // whether this call made the mutex or found one made in the meantime.
                    mutex = new Mutex(true, mutexName, out mutexWasCreated, mutexSecurity);

                    // Another process created the mutex between the check and this call; the
                    // method returns here, though finally still runs.
                    if (!mutexWasCreated)
                    {
                        return;
                    }
                }
                else if (unauthorized)
                {
                    try
                    {
                        // Opening with only ReadPermissions and ChangePermissions matches the
                        // Allow entry set by the creator, so the ACL can be read and rewritten.
                        mutex = Mutex.OpenExisting(mutexName, MutexRights.ReadPermissions | MutexRights.ChangePermissions);
                        MutexSecurity mutexSecurity = mutex.GetAccessControl();

                        string user = Environment.UserDomainName + "\\" + Environment.UserName;
                        MutexAccessRule rule = new MutexAccessRule(user, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Deny);
                        // RemoveAccessRule drops the Deny entry for Modify and Synchronize, and
                        // the Allow entry added next lets the final OpenExisting request default
                        // rights.
                        mutexSecurity.RemoveAccessRule(rule);

                        rule = new MutexAccessRule(user, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
                        mutexSecurity.AddAccessRule(rule);
                        mutex.SetAccessControl(mutexSecurity);

                        //reopen mutex with new rights
                        mutex = Mutex.OpenExisting(mutexName);
                    }
                    catch (UnauthorizedAccessException uae)
                    {
                        // If even the permission-only open is refused, the method gives up with
                        // whatever handle mutex held before.
                        return;
                    }
                }
                if (!mutexWasCreated)
                {
                    try
                    {
                        // Without a timeout this blocks until no other holder owns the mutex, so
                        // startup waits for any write in progress elsewhere.
                        hasLock = mutex.WaitOne();
                    }
                    catch (UnauthorizedAccessException uae)
                    {
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                // Where the user's account cannot be named in an ACL (Mono), the lock is made without one.
                if (mutex == null) { mutex = new Mutex(false, mutexName); hasLock = false; }
                return;
            }
            finally
            {
                // Releasing here leaves the process holding a handle but not the lock; each write
                // later takes and releases it on its own.
                if (mutex != null && hasLock)
                {
                    mutex.ReleaseMutex();
                }
            }

        }

        #region Error, Fehlermeldung, Error / Fehlermeldung, ErrorType

        /// <summary>
        /// Creates the exception report and ads the file name and line.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="level">The level.</param>
        /// <returns></returns>
        private static LogReport CreateExceptionReport(Exception exception, LogReport.Levels level, string info)
        {
            // A non-empty info becomes a trailing "(Info:…)" part; TargetSite is the method where
            // the exception was thrown. Callers pass string.Empty rather than null, as a null info
            // would throw on Length.
            if (info.Length > 0)
                return new LogReport("{0} failed: {1} (Info:{2})", level, exception.TargetSite, GetExceptionMessage(exception), info);

            return new LogReport("{0} failed: {1}", level, exception.TargetSite, GetExceptionMessage(exception));
        }

        /// <summary>
        /// Gets the exception message.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <returns></returns>
        public static string GetExceptionMessage(Exception e)
        {
            // Follows InnerException recursively, appending each as " InnerException: " plus its
            // own full text, so nesting two deep produces three texts in a row.
            var result = e.ToString();
            if (e.InnerException != null) result += " InnerException: " + GetExceptionMessage(e.InnerException);
            return result;
        }

        #endregion

        #region "Tracelevel - user pressed"
        /// <summary>
        /// The TraceUserPressed overloads store directly without the level check, so these lines
        /// are written at every LogLevel. Stack frame 2 is the caller of TraceUserPressed, since
        /// the report is built inside it.
        /// </summary>
        public static void TraceUserPressed(Control control, DataGridViewButtonColumn button)
        {
            try
            {
                if (button != null)
                    Logger.Store(new LogReport(">> User pressed {0}-menuItem ({1}) on {2} <<", LogReport.Levels.Trace,
                        button.Text, button.Name, control.Name));
                else
                    Logger.Store(new LogReport(">> User pressed unknown item on {0} <<", LogReport.Levels.Trace,
                       control.Name));
            }
            catch (Exception exception)
            {
                // A null control throws on control.Name; the failure is logged at ErrorException
                // level, which also takes a screenshot.
                Logger.Error(exception);
            }
        }

        public static void TraceUserPressed(Control control, ToolStripItem menuItem)
        {
            try
            {
                if (menuItem != null)
                    Logger.Store(new LogReport(">> User pressed {0}-menuItem ({1}) on {2} <<", LogReport.Levels.Trace,
                        menuItem.Text, menuItem.Name, control.Name));
                else
                    Logger.Store(new LogReport(">> User pressed unknown item on {0} <<", LogReport.Levels.Trace,
                       control.Name));
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        public static void TraceUserPressed(Control control, Button button)
        {
            try
            {
                if (button != null)
                    Logger.Store(new LogReport(">> User pressed {0}-button ({1}) on {2} <<", LogReport.Levels.Trace,
                        button.Text, button.Name, control.Name));
                else
                    Logger.Store(new LogReport(">> User pressed unknown item on {0} <<", LogReport.Levels.Trace,
                       control.Name));
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        public static void TraceUserPressed(Control control, Control clickedControl)
        {
            try
            {
                if (clickedControl != null)
                    Logger.Store(new LogReport(">> User pressed {0} ({1}) on {2} <<", LogReport.Levels.Trace,
                        clickedControl.Text, clickedControl.Name, control.Name));
                else
                    Logger.Store(new LogReport(">> User pressed unknown item on {0} <<", LogReport.Levels.Trace,
                       control.Name));
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        public static void TraceUserPressed(Control control, System.Windows.Forms.KeyEventArgs args)
        {
            try
            {
                // KeyCode is formatted by name through string.Format, giving for example
                // "key=Enter".
                if (args != null)
                    Logger.Store(new LogReport(">> User pressed key={0} on {1} <<", LogReport.Levels.Trace,
                        args.KeyCode, control.Name));
                else
                    Logger.Store(new LogReport(">> User pressed unknown item on {0} <<", LogReport.Levels.Trace,
                       control.Name));
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        public static void TraceUserAction(Control control, string description)
        {
            try
            {
                // The description is inserted as a format argument, so braces inside it are
                // printed literally.
                Logger.Store(new LogReport(">> User action on form/control = {0}: {1}", LogReport.Levels.Trace, control.Name, description));
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }
        #endregion

        #region "Tracelevel - other"

        /// <summary>
        /// Log the trace information in Trace level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void Trace(string report)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Trace)) return;
            // Stack frame 2 of the single-text constructor is the caller of Trace.
            Store(new LogReport(report, LogReport.Levels.Trace));
        }
        public static void Trace(System.Type t)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Trace)) return;
            // GetTypeInfo runs before Store and throws on a null type, outside any catch in this
            // method.
            Store(new LogReport(GetTypeInfo(t), LogReport.Levels.Trace));
        }

        /// <summary>
        /// This function logs the formatted data.
        /// eg : { Logger.Trace( "{0},{1}",param1,param2); }
        /// </summary>
        /// <param name="reportFormat">The report format.</param>
        /// <param name="arg">The arg.</param>
        public static void Trace(string reportFormat, params object[] arg)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Trace)) return;
            // Frame index 2 applies here because Trace level is not ErrorException.
            Store(new LogReport(reportFormat, LogReport.Levels.Trace, arg));
        }



        #endregion

        #region "Debuglevel"

        /// <summary>
        /// Log the Debug information in Debug level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void Debug(string report)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Debug)) return;
            Store(new LogReport(report, LogReport.Levels.Debug));
        }
        public static void Debug(System.Type t)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Debug)) return;
            // The multi-line type description is stored as one report, so only its first line
            // follows the timestamp prefix.
            Store(new LogReport(GetTypeInfo(t), LogReport.Levels.Debug));
        }

        /// <summary>
        /// This function logs the formatted data.
        /// eg : { Logger.Debug( "{0},{1}",param1,param2); }
        /// </summary>
        /// <param name="reportFormat">The report format.</param>
        /// <param name="arg">The arg.</param>
        public static void Debug(string reportFormat, params object[] arg)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Debug))
                return;
            Store(new LogReport(reportFormat, LogReport.Levels.Debug, arg));
        }



        #endregion

        #region "Text"

        /// <summary>
        /// Writes logs strings (without date, line or component) with a newline.
        /// </summary>
        /// <param name="textLine">Text line</param>
        /// <param name="withDateStamp">Write date timestamp in front</param>
        public static void Text(string textLine, bool withDateStamp = false)
        {
          // Writes a raw line with no level check and no LogReport formatting, and only into an
          // already open stream.
          try
          {
            if (fileStream != null && streamWriter != null)
            {
              try
              {
                // Waits at most 100 ms; if the lock is not free the line is dropped, not queued as
                // Store does.
                if (mutex.WaitOne(100))
                {
                  // Other processes may have appended since the last write, so the position is
                  // moved to the current end first.
                  fileStream.Position = fileStream.Length;
                  if (withDateStamp)
                  {
                    streamWriter.WriteLine(DateTime.Now.ToLocalTime().ToString("yyyy.MM.dd HH:mm:ss.fff") + " " + textLine);
                  }
                  else
                  {
                    streamWriter.WriteLine(textLine);
                  }
                  // Release mutex
                  mutex.ReleaseMutex();
                }
              }
              catch (Exception ex)
              {
                // Closing sets both stream fields to null; the next Store call reopens the file
                // through WriteDebugLog.
                CloseDebugWriter();
              }
            }
          }
          catch (Exception exception)
          {
            
          }
        }
        #endregion

        #region "Infolevel"

        /// <summary>
        /// Log the error in info level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void Info(string report = "")
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Info)) return;

            Store(new LogReport(report, LogReport.Levels.Info));
        }

        /// <summary>
        /// Stores the text, logs a second Info line noting the box, then shows a MessageBox that
        /// blocks the calling thread until closed.
        /// </summary>
        public static void InfoWithMessageBox(string report)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Info)) return;

            Store(new LogReport(report, LogReport.Levels.Info));

            // This nested call records InfoWithMessageBox as its call site, not the original
            // caller.
            Logger.Info("Info-MessageBox shown.");

            MessageBox.Show(report);
        }

        /// <summary>
        /// This function logs the formatted data.
        /// eg : { Logger.Info( "{0},{1}",param1,param2); }
        /// </summary>
        /// <param name="reportFormat">The report format.</param>
        /// <param name="arg">The arg.</param>
        public static void Info(string reportFormat, params object[] arg)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(LogReport.Levels.Info))
                return;
            Store(new LogReport(reportFormat, LogReport.Levels.Info, arg));
        }

        #endregion

        #region "Warningllevel"


        /// <summary>
        /// Log the warnings in Warning level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void Warn(string report = "")
        {
            // Passing the text as an argument to "{0}" keeps braces inside it from being parsed as
            // placeholders. There is no level check here or in the other Warn and Error methods.
            Store(new LogReport("{0}", LogReport.Levels.Warn, report));
        }

        /// <summary>
        /// This function logs the formatted data.
        /// eg : { Logger.Warn( "{0},{1}",param1,param2); }
        /// </summary>
        /// <param name="reportFormat">The report format.</param>
        /// <param name="arg">The arg.</param>
        public static void Warn(string reportFormat, params object[] args)
        {
            // Prepends a placeholder "#{n} " whose index n equals the argument count, then grows
            // the array by one null slot that formats as empty. Warn("x={0}", 5) becomes "#{1}
            // x={0}" with [5, null] and prints "# x=5".
            string newReportFormat = "#{" + args.Length + "} " + reportFormat;
            Array.Resize(ref args, args.Length + 1);

            // The # marker therefore starts every formatted warning and error line built this way.
            Store(new LogReport(newReportFormat, LogReport.Levels.Warn, args));
        }

        /// <summary>
        /// Logging in WarnLevel with exception
        /// </summary>
        /// <param name="exception">The exception</param>
        public static void Warn(Exception exception)
        {
            // Warn level makes the constructor use frame 2, which inside CreateExceptionReport is
            // this method rather than its caller.
            Store(CreateExceptionReport(exception, LogReport.Levels.Warn, string.Empty));
        }


        #endregion

        #region "ErrorLevel"

        /// <summary>
        /// Log the error in Error level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void Error(string report = "")
        {
            // The screenshot is taken before storing, so a slow or failing capture delays the log
            // line but never prevents it.
            CreateScreenshot();
            Store(new LogReport("{0}", LogReport.Levels.Error, report));
        }

        /// <summary>
        /// Log the error in Error level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void ErrorWithMessageBox(string report, string title = "Error")
        {
            CreateScreenshot();
            // Store waits up to 1000 ms for the mutex at Error level, longer than for other
            // levels.
            Store(new LogReport("{0}", LogReport.Levels.Error, report));

            Logger.Info("Error-MessageBox shown.");

            // The box appears after both log lines are written.
            TopmostMessageBox.Show(report, title, TopmostMessageBox.MessageboxType.Error, TopmostMessageBox.MessageboxButtons.Ok);
        }

        /// <summary>
        /// Log the error in ErrorException level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void ErrorWithMessageBox(Exception exception, string title = "", [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string caller = null)
        {
            CreateScreenshot();
            Store(CreateExceptionReport(exception, LogReport.Levels.ErrorException, Environment.NewLine + "[Logged from line " + lineNumber + " in " + caller + "]"));

            Logger.Info("Error-MessageBox shown.");

            // The box shows only the exception's Message; the full text with inner exceptions goes
            // to the log.
            TopmostMessageBox.Show(exception.Message, title);
        }

        /// <summary>
        /// This function logs the formatted data.
        /// eg : { Logger.Error("{0},{1}", param1 , param2); }
        /// </summary>
        /// <param name="reportFormat">The report format.</param>
        /// <param name="arg">The arg.</param>
        /// 
        public static void Error(string reportFormat, params object[] args)
        {
            CreateScreenshot();

            // Same extra-slot placeholder trick as the formatted Warn; a null args array would
            // throw on Length here.
            string newReportFormat = "#{" + args.Length + "} " + reportFormat;
            Array.Resize(ref args, args.Length + 1);

            Store(new LogReport(newReportFormat, LogReport.Levels.Error, args));
        }

        /// <summary>
        /// Log the error in ErrorException level.
        /// </summary>
        /// <param name="report">The report message.</param>
        public static void Error(Exception exception, [CallerLineNumber] int lineNumber = 0, [CallerMemberName] string caller = null)
        {
            CreateScreenshot();
            // ErrorException level makes the constructor skip one more frame to reach the caller
            // of this method.
            Store(CreateExceptionReport(exception, LogReport.Levels.ErrorException, Environment.NewLine + "[Logged from line " + lineNumber + " in " + caller + "]"));
        }

        /// <summary>
        /// Log the error in ErrorException level with additional information.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="exception">The exception.</param>
        public static void Error(string info, Exception exception)
        {
            CreateScreenshot();
            // An empty info yields the short "{0} failed: {1}" form without the Info part.
            Store(CreateExceptionReport(exception, LogReport.Levels.ErrorException, info));
        }
        #endregion

        /// <summary>
        /// Logs a report with an explicitly given source file, function and line.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="report"></param>
        /// <param name="file"></param>
        /// <param name="function"></param>
        /// <param name="line"></param>
        /// 
        public static void Logging(LogReport.Levels level, string report, string file, string function, int line)
        {
            // If Log level setting is more specific, return.
            if (IgnoreThisLevel(level)) return;

            // Uses the constructor with explicit file, function and line, so no stack frames are
            // read.
            Store(new LogReport(report, file, function, line, level));
        }

        public static string GetFrameworkVersions()
        {
            try
            {
                // Lists the subkey names under the NDP setup key joined with "; "; if the key is
                // missing or reading it throws, the fixed fallback text below is returned.
                var ndpV4Key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");
                if (ndpV4Key != null)
                {
                    string[] frameworks = ndpV4Key.GetSubKeyNames();
                    return string.Join("; ", frameworks);
                }
            }
            catch (Exception e)
            {
                //Cannot read RegKey => access denied!
            }

            return "LocalMachine RegKey blocked!";
        }

        /// <summary>
        /// Writes a startup banner with user, hardware, OS, framework and locale details; nothing
        /// is written unless the stream is already open.
        /// </summary>
        public static void StartProgramLog(string version)
        {
            try
            {
                if (fileStream != null && streamWriter != null)
                {
                    // lockTaken tells the catch block whether ownership must be released before
                    // closing the stream.
                    bool lockTaken = false;
                    try
                    {
                        if (mutex.WaitOne(100))
                        {
                            lockTaken = true;
                            fileStream.Position = fileStream.Length;
                            streamWriter.WriteLine();
                            streamWriter.WriteLine(@"************************************************************************");
                            // RegistryItem.MainframeAnalyzer picks which of two titles the banner
                            // shows.
                            if (RegistryItem.MainframeAnalyzer)
                            {
                                streamWriter.WriteLine($"\t\tStart Fabrikam Analyzer ({version})");
                            }
                            else
                            {
                                streamWriter.WriteLine($"\t\tStart Fabrikam Analyzer Viewer ({version})");
                            }
                            streamWriter.WriteLine();

                            //Print user and domain infos
                            var currentUser = WindowsIdentity.GetCurrent();
                            // WindowsIdentity.GetCurrent describes the account this process runs
                            // under.
                            streamWriter.WriteLine($"Domain\\Username: {currentUser.Name}");
                            var wp = new WindowsPrincipal(currentUser);
                            streamWriter.WriteLine($"Is Administrator: {wp.IsInRole(WindowsBuiltInRole.Administrator)}");
                            streamWriter.WriteLine($"Is User: {wp.IsInRole(WindowsBuiltInRole.User)}");

                        //--- Hier die neuen Zeilen mit den gewünschten Info's ---

                        streamWriter.WriteLine();
                            streamWriter.WriteLine(HardwareInfo.GetBaseBoard());
                            streamWriter.WriteLine(HardwareInfo.GetProcessor());
                            streamWriter.WriteLine(HardwareInfo.GetGpuNames());
                            streamWriter.WriteLine(HardwareInfo.GetDiskDrive());
                            streamWriter.WriteLine(HardwareInfo.GetPhysicalMemory());
                            streamWriter.WriteLine();

                            streamWriter.WriteLine($"OS Version: {Environment.OSVersion} (64Bit: {Environment.Is64BitOperatingSystem})");
                            // GetFrameworkVersions catches its own errors, so a blocked registry
                            // key shows the fallback text rather than ending the banner.
                            streamWriter.WriteLine($"Installed .Net versions: {GetFrameworkVersions()}");
                            streamWriter.WriteLine(HardwareInfo.GetTimeZone());
                            streamWriter.WriteLine($"System language: {System.Globalization.CultureInfo.CurrentCulture.EnglishName}");
                            streamWriter.WriteLine($"System country: {System.Globalization.RegionInfo.CurrentRegion.EnglishName}");

                            streamWriter.WriteLine(@"************************************************************************");
                            streamWriter.WriteLine();
                            // Release mutex
                            lockTaken = false;
                            // lockTaken is cleared before the release, so an exception thrown by
                            // ReleaseMutex itself does not trigger a second release in the catch.
                            mutex.ReleaseMutex();
                        }
                    }
                    catch (Exception ex)
                    {
                        if (lockTaken)
                            mutex.ReleaseMutex();
                        CloseDebugWriter();
                    }
                }
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// Writes a shorter closing banner with the same open-stream, 100 ms lock and
        /// close-on-failure pattern.
        /// </summary>
        public static void StopProgramLog()
        {
            try
            {
                if (fileStream != null && streamWriter != null)
                {
                    try
                    {
                        if (mutex.WaitOne(100))
                        {
                            fileStream.Position = fileStream.Length;
                            streamWriter.WriteLine();
                            streamWriter.WriteLine(@"***************************************");
                            streamWriter.WriteLine(@"            Stop Fabrikam Analyzer           ");
                            streamWriter.WriteLine(@"***************************************");
                            streamWriter.WriteLine();
                            // Release mutex
                            mutex.ReleaseMutex();
                        }
                    }
                    catch (Exception ex)
                    {
                        // There is no ownership flag here, so the mutex is not released before the
                        // stream is closed.
                        CloseDebugWriter();
                    }
                }
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// If possible, create a screenshot of the desktop (only the current screen if more than one monitor is connected)
        /// </summary>
        private static void CreateScreenshot()
        {
            try
            {
                // A null image means no capture was made and nothing is saved.
                var screenshot = screenshotCreator.CreateScreenshotAndReturnImage();
                if (screenshot == null) return;

                if (string.IsNullOrWhiteSpace(localFilename))
                {
                    // Fills localFilename with the default path so the screenshot has a folder
                    // even before any log file was opened.
                    localFilename = RegistryItem.MainLogFile;
                }

                var logFilePath = Path.GetDirectoryName(localFilename);

                // The file name uses the current second, e.g. yyyyMMdd_HHmmss followed by
                // _Screenshot.png, next to the log file.
                screenshot.Save(Path.Combine(logFilePath, $"{DateTime.Now.ToString("yyyyMMdd_HHmmss")}_Screenshot.png"), ImageFormat.Png);

                screenshot.Dispose();
            }
            catch (Exception exception)
            {

            }
        }

        /// <summary>
        /// Stores the specified log report with filename, method and line.
        /// </summary>
        /// <param name="logReport">The log report.</param>
        private static void Store(LogReport logReport)
        {
            // Writes one report and first any queued ones, under the shared mutex; if the mutex is
            // not free in time, the report is queued instead.
            try
            {
                if (fileStream == null)
                {
                    // Lazy setup on first use: the default file is opened and LogLevel is set to
                    // Debug, replacing any level set earlier.
                    WriteDebugLog("", LogReport.Levels.Debug);
                }

                // If setup failed, the report is dropped without notice.
                if (fileStream != null && fileStream.CanWrite && streamWriter != null)
                {
                    bool lockTaken = false;
                    try
                    {
                        int time;
                        // Plain Error reports wait up to one second; all other levels,
                        // ErrorException and Fatal included, wait 100 ms.
                        if (logReport.Level == LogReport.Levels.Error)
                            time = 1000;
                        else
                            time = 100;
                        if (mutex.WaitOne(time))
                        {
                            lockTaken = true;
                            fileStream.Position = fileStream.Length;
                            //There are loggings in list!
                            if (logReports.Count > 0)
                            {
                                try
                                {
                                    // The Monitor lock guards the list against threads queuing in
                                    // the else branch while it is written and cleared.
                                    Monitor.Enter(logReports);

                                    foreach (LogReport logReportInList in logReports)
                                    {
                                        streamWriter.WriteLine(logReportInList.ToString());
                                    }

                                    // Clearing inside the lock ensures every queued report is
                                    // written once and no new one is lost between write and clear.
                                    logReports.Clear();
                                }
                                catch (Exception e) { }
                                finally
                                {
                                    Monitor.Pulse(logReports);
                                    Monitor.Exit(logReports);
                                }

                            }

                            //Show MessageBoxes for serious errors
                            if (logReport.Level == LogReport.Levels.Fatal ||
                                logReport.Level == LogReport.Levels.ErrorException ||
                                logReport.Level == LogReport.Levels.Error ||
                                logReport.Level == LogReport.Levels.Warn)
                            {

                                //Append an empty line
                                streamWriter.WriteLine("");
                                // Warn and more severe reports are framed by empty lines to stand
                                // out in the file.
                                streamWriter.WriteLine(logReport.ToString());
                                streamWriter.WriteLine("");

                                //If turned on in settings: show messagebox to user with info about exception!
                                if (showMessageBoxOnErrors &&
                                   (logReport.Level == LogReport.Levels.Fatal ||
                                    logReport.Level == LogReport.Levels.ErrorException ||
                                    logReport.Level == LogReport.Levels.Error))
                                {
                                    // Warn is excluded here, so warnings never raise the pop-up;
                                    // the box appears while the mutex is still held.
                                    TopmostMessageBox.Show("Check log for more information!\r\n\r\n" + logReport.ToString(),
                                        "Error occurred (debug warning)", TopmostMessageBox.MessageboxType.Info, TopmostMessageBox.MessageboxButtons.Ok);
                                    System.Media.SystemSounds.Beep.Play();
                                }
                            }
                            else
                            {
                                //write normal log text
                                streamWriter.WriteLine(logReport.ToString());
                            }

                            // Release mutex
                            lockTaken = false;
                            mutex.ReleaseMutex();
                        }
                        else
                        {
                            //enqueue logReports while mutex is unavailable
                            Monitor.Enter(logReports);
                            // The report waits here until a later Store gets the lock or
                            // SetLogFile flushes the queue; if neither happens it is never
                            // written.
                            logReports.Add(logReport);
                            Monitor.Pulse(logReports);
                            Monitor.Exit(logReports);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The mutex is released before closing so other processes are not left
                        // waiting on a lock owned by a failed writer.
                        if (lockTaken)
                            mutex.ReleaseMutex();
                        CloseDebugWriter();
                    }
                }
            }
            catch (Exception exception) { }
        }

        /// <summary>
        /// Writes the debug log to a file
        /// </summary>
        /// <param name="filename">The file name.</param>
        public static void WriteDebugLog(string filename = "", LogReport.Levels logLevel = LogReport.Levels.Debug)
        {
            // Order matters: OpenMutex provides the handle the later waits need, and
            // DeleteOlderFiles runs before SetLogFile because it prunes only while the target file
            // does not yet exist.
            try
            {
                OpenMutex();

                // An empty or blank name means the default path from RegistryItem.MainLogFile.
                if (string.IsNullOrWhiteSpace(filename))
                {
                    //try get default log path from RegistryItem
                    filename = RegistryItem.MainLogFile;
                }

                //Delete older files automatically TO USE LESS STORAGE
                DeleteOlderFiles(filename);

                //Set log file to store from now on
                SetLogFile(filename, logLevel);

                //read settings from settings file
                if (File.Exists(RegistryItem.ConfigSettingsXmlPathFile))
                {
                    // The setting is read only when the settings file exists; otherwise pop-ups
                    // stay off.
                    showMessageBoxOnErrors = XMLUse.Current.OptionShowMessageBoxOnErrors;
                }
                else
                {
                    showMessageBoxOnErrors = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs only when the given log file is missing, so pruning happens at most once per new
        /// log file. It scans every file in that folder, screenshots included.
        /// </summary>
        private static void DeleteOlderFiles(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    var dirPath = Path.GetDirectoryName(fileName);
                    if (Directory.Exists(dirPath))
                    {
                        string[] files = Directory.GetFiles(dirPath);

                        List<FileInfo> mainLogs = new List<FileInfo>();

                        foreach (var item in files)
                        {
                            var file = new FileInfo(item);

                            //limit License.log and Dongle.log to 30mb
                            if (file.Name == "License.log" || file.Name == "Dongle.log")
                            {
                                // 30 MB here is 31,457,280 bytes; License.log and Dongle.log above
                                // that size are deleted whole, whatever their age.
                                var maxSize = 1024 * 1024 * 30;//30mb
                                if (file.Length > maxSize)
                                {
                                    file.Delete();
                                }
                            }
                            else if (file.Name.EndsWith("mivaRix.log"))
                            {
                                // Collect main logs; the last five in the list are always kept
                                mainLogs.Add(file);
                            }
                            else if (file.LastAccessTime < DateTime.Now.AddDays(-14) &&
                                     file.Name != "Installation.log")
                            {
                                // Any other file not accessed for 14 days is deleted, except
                                // Installation.log.
                                file.Delete();
                            }
                        }

                        //delete older main logs
                        for (int i = mainLogs.Count - 6; i >= 0; i--)
                        {
                            if (mainLogs[i].LastAccessTime < DateTime.Now.AddDays(-14))
                            {
                                mainLogs[i].Delete();
                            }
                        }
                    }
                }
            }
            catch (Exception exception) {
                var innerException = exception.InnerException;
            }
        }

        private static void SetLogFile(string fileName, LogReport.Levels logLevel = LogReport.Levels.Trace)
        {
            try
            {
                // Setting the level here means every call through WriteDebugLog also resets the
                // filter.
                LogLevel = logLevel;

                // Stored as a full path so CreateScreenshot can take its directory.
                localFilename = Path.GetFullPath(fileName);

                if (fileStream != null)
                {
                    // Closes any previous file first, so the logger writes to only one file at a
                    // time.
                    CloseDebugWriter();
                }

                if (!File.Exists(fileName) && !Directory.Exists(fileName))
                {
                    // Creates the missing folder; a bare file name has no directory part, and that
                    // case ends in the catch with no stream.
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                }

                //open logfile stream for writing - can be seen in OS-filebrowser :)
                fileStream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                streamWriter = new StreamWriter(fileStream);
                // AutoFlush pushes each line to the file before the mutex is released, so buffered
                // text cannot land after another process's lines.
                streamWriter.AutoFlush = true;

                //LogReports where written into list before! - write them first
                if (logReports.Count > 0)
                {
                    try
                    {
                        // Here the list lock is taken before the mutex, while Store takes the
                        // mutex first.
                        Monitor.Enter(logReports);
                        //Mutex for file access
                        if (mutex.WaitOne(100))
                        {
                            foreach (LogReport logReport in logReports)
                            {
                                streamWriter.WriteLine(logReport.ToString());
                            }

                            logReports.Clear();

                            // Release mutex
                            mutex.ReleaseMutex();
                        }
                    }
                    catch (Exception e) { }
                    finally
                    {
                        Monitor.Pulse(logReports);
                        Monitor.Exit(logReports);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sets the log level by its name.
        /// </summary>
        /// <param name="logLevelName">LogLevel as string.</param>
        /// <returns>If successfull</returns>
        public static bool SetLogLevel(string logLevelName)
        {
            // Always returns true; an unknown name still sets LogLevel, to Info, after the error
            // box.
            LogLevel = GetLogLevelByString(logLevelName);
            return true;
        }

        public static LogReport.Levels GetLogLevelByString(string logLevel)
        {
            // "verbose" in any letter case maps to Debug; a null name throws here, before the try.
            if (logLevel.ToLower().Equals("verbose"))
                return LogReport.Levels.Debug;

            try
            {
                //try to parse the string value logLevel to a enum
                LogReport.Levels myLogLevel = (LogReport.Levels)Enum.Parse(typeof(LogReport.Levels), logLevel);
                return myLogLevel;
            }
            catch (KeyNotFoundException keyNotFoundException)
            {
                ErrorWithMessageBox("The log level \"" + logLevel + "\" does not exist.");
                return LogReport.Levels.Info;
            }
            catch (Exception exception)
            {
                // An unknown name makes Enum.Parse throw ArgumentException, which ends here: an
                // error box, then Info.
                ErrorWithMessageBox(exception.Message, "Error");
                return LogReport.Levels.Info;
            }
        }

        /// <summary>
        /// return if program has a default mail client 
        /// </summary>
        /// <returns></returns>
        public static bool HasDefaultMailClient()
        {
            try
            {
                // Reads the default value of the mailto open command key; a missing key yields
                // null, and only a non-empty string counts as a mail client.
                return !string.IsNullOrEmpty((string)Registry.GetValue(@"HKEY_CLASSES_ROOT\mailto\shell\open\command", "", null));
            }
            catch (Exception e)
            {

            }
            return false;
        }

        #region helper & Utils

        /// <summary>
        /// Close the connection to the log file and release locks
        /// </summary>
        public static void CloseDebugWriter()
        {
            try
            {
                if (streamWriter != null)
                {
                    // The writer is disposed first so its buffer is flushed before the stream
                    // closes.
                    streamWriter.Dispose();
                    streamWriter = null;
                }

                if (fileStream != null)
                {
                    fileStream.Dispose();
                    // Both fields are nulled so every other method sees the closed state, and
                    // Store reopens on its next call.
                    fileStream = null;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Determines whether [is required log level (level)].
        /// Returns level is less significant than the level Logger is set to.
        /// </summary>
        /// <param name="aLevel">Level of Ignore This.</param>
        /// <returns>
        ///   <c>true</c> if [is required log level (level)] otherwise, <c>false</c>.
        /// </returns>
        private static bool IgnoreThisLevel(LogReport.Levels aLevel)
        {
            // Compares numeric values: with LogLevel Info (4), Trace (1) and Debug (2) are
            // ignored. A combined level such as Info|Warn (12) also ignores Info and Warn, letting
            // only Error (16) and above through.
            return aLevel < LogLevel;
        }

        /// <summary>
        /// Lists the type's names, assembly, base type, namespace and module, then its public
        /// interfaces, properties, methods, fields and events, one per line; a null type throws.
        /// </summary>
        public static string GetTypeInfo(System.Type t)
        {
            var result = new StringBuilder();

            result.AppendLine("Type: " + t.FullName);
            result.AppendLine("Assembly: " + t.Assembly.FullName);
            result.AppendLine("Assembly qualified: " + t.AssemblyQualifiedName);
            // BaseType is null for interfaces and for Object, so the null-conditional leaves that
            // line empty instead of throwing.
            result.AppendLine("Base Type: " + t.BaseType?.FullName);
            result.AppendLine("Namespace: " + t.Namespace);
            result.AppendLine($"Module: {t.Module}");

            // Interfaces
            result.AppendLine("Interfaces:");
            foreach (var aInterface in t.GetInterfaces())
            {
                result.AppendLine("  - " + aInterface.FullName);
            }

            // Properties
            result.AppendLine("Properties:");
            foreach (var property in t.GetProperties())
            {
                result.AppendLine("  - " + property.Name + " (" + property.PropertyType.FullName + ")");
            }

            // Methods
            result.AppendLine("Methods:");
            foreach (var method in t.GetMethods())
            {
                result.AppendLine("  - " + method.Name + " (" + method.ReturnType.FullName + ")");
            }

            // Fields
            result.AppendLine("Fields:");
            foreach (var field in t.GetFields())
            {
                result.AppendLine("  - " + field.Name + " (" + field.FieldType.FullName + ")");
            }

            // Events
            result.AppendLine("Events:");
            foreach (var eventInfo in t.GetEvents())
            {
                result.AppendLine("  - " + eventInfo.Name + " (" + eventInfo.EventHandlerType.FullName + ")");
            }

            return result.ToString();
        }

        #endregion
    }
}
