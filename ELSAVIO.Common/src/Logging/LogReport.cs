/*
 * Each LogReport holds one log entry: the message text in a growable buffer, its severity, the
 * local time of creation, the managed thread id and the calling class, method and source line. Two
 * constructors find the call site by walking a fresh stack trace a fixed number of frames upward,
 * and the third takes file, function and line from its caller. Text can be appended later through
 * Add or the + operator, and ToString renders the single line that Logger writes to the log file.
 * Every constructor catches and drops any exception, so fields not yet assigned when one occurs
 * keep their defaults.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace ELSAVIO.Common.Logging
{
    /// <summary>
    /// Instances are created only inside this assembly, because all constructors are internal, and
    /// are read back through the internal properties below.
    /// </summary>
    public class LogReport
    {
        #region Fields & Constants 

        /// <summary>
        /// Source line of the call site; stays 0 when the frame carries no line information, as
        /// GetFileLineNumber returns 0 without debug symbols.
        /// </summary>
        private int callingLine;
        /// <summary>
        /// Kept as a StringBuilder so Add and the + operator can extend the message after
        /// construction.
        /// </summary>
        private StringBuilder report;
        /// <summary>
        /// Severity of the entry; printed by name in ToString and compared by Logger to decide on
        /// blank lines and pop-ups.
        /// </summary>
        private Levels level;
        /// <summary>
        /// Local time taken at construction, so it marks when the report was built rather than when
        /// it reached the file.
        /// </summary>
        private DateTime timeStamp;
        private int threadId;
        /// <summary>
        /// Start as empty strings so ToString prints an empty segment instead of failing when no
        /// frame could be resolved.
        /// </summary>
        private string callingClass = string.Empty;
        private string callingMethod = string.Empty;
        #endregion

        #region Constructors & destructors

        /// <summary>
        /// Takes the call site from the stack: frame 0 is this constructor, frame 1 the Logger
        /// method that built it, frame 2 that method's caller. For App.Foo calling
        /// Logger.Trace(string), frame 2 is Foo. With shorter stacks it falls back to frame 1, then
        /// frame 0.
        /// </summary>
        internal LogReport(string report, Levels level)
        {
            try
            {
                // Passing true asks for file and line information, without which GetFileLineNumber
                // below could only return 0.
                StackTrace stackTrace = new StackTrace(true);

                if (stackTrace != null)
                {
                    stackTrace.GetFrames();
                    StackFrame stackFrame;
                    MethodBase methodBase;

                    // Three frames are needed before index 2 exists; each branch below repeats the
                    // same extraction on a lower frame.
                    if (stackTrace.FrameCount >= 3)
                    {
                        stackFrame = stackTrace.GetFrame(2);
                        if (stackFrame != null)
                        {
                            methodBase = stackFrame.GetMethod();
                            if (methodBase != null)
                            {
                                if (methodBase.DeclaringType != null)
                                {
                                    // DeclaringType can be null for a method not declared in a
                                    // type, so the class name is left empty in that case.
                                    callingClass = methodBase.DeclaringType.ToString();
                                }
                                callingMethod = methodBase.Name;
                            }

                            // Read even when the method could not be resolved, so a report can
                            // carry a line number with empty class and method names.
                            callingLine = stackFrame.GetFileLineNumber();
                        }
                    }
                    else if (stackTrace.FrameCount >= 2)
                    {
                        stackFrame = stackTrace.GetFrame(1);
                        if (stackFrame != null)
                        {
                            methodBase = stackFrame.GetMethod();
                            if (methodBase != null)
                            {
                                if (methodBase.DeclaringType != null)
                                {
                                    callingClass = methodBase.DeclaringType.ToString();
                                }
                                callingMethod = methodBase.Name;
                            }

                            callingLine = stackFrame.GetFileLineNumber();
                        }
                    }
                    else if (stackTrace.FrameCount >= 1)
                    {
                        stackFrame = stackTrace.GetFrame(0);
                        if (stackFrame != null)
                        {
                            methodBase = stackFrame.GetMethod();
                            if (methodBase != null)
                            {
                                if (methodBase.DeclaringType != null)
                                {
                                    callingClass = methodBase.DeclaringType.ToString();
                                }
                                callingMethod = methodBase.Name;
                            }

                            callingLine = stackFrame.GetFileLineNumber();
                        }
                    }
                }

                // These assignments come after the stack walk, inside the same try, so a failure
                // there skips them too.
                this.Report = new StringBuilder(report);
                this.Level = level;
                this.TimeStamp = DateTime.Now.ToLocalTime();
                this.ThreadId = Thread.CurrentThread.ManagedThreadId;
            }
            catch(Exception exception)
            { }
        }

        /// <summary>
        /// Uses the location the caller passes in instead of walking the stack; the file path is
        /// shortened to its parent folder plus file name.
        /// </summary>
        internal LogReport(string report, string file, string function, int line, Levels level)
        {
            try
            {
                // Splitting on both separators handles paths in either style. For
                // "C:\src\Ui\Main.cs" the parts are C:, src, Ui and Main.cs, so callingClass
                // becomes "Ui" plus the platform separator plus "Main.cs".
                var pnames = file.Split('\\', '/');
                // A path with no separator has only one part, so the file name alone is used.
                this.callingClass = pnames.Length >= 2
                    ? pnames[pnames.Length - 2] + System.IO.Path.DirectorySeparatorChar + Path.GetFileName(file)
                    : Path.GetFileName(file);
                // Function and line are stored as given, with no check for null or range.
                this.callingMethod = function;
                this.callingLine = line;
                this.Report = new StringBuilder(report);
                this.Level = level;
                this.TimeStamp = DateTime.Now.ToLocalTime();
                this.ThreadId = Thread.CurrentThread.ManagedThreadId;
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Builds the text with string.Format and reads the call site from frame 3 for
        /// ErrorException, otherwise frame 2. ErrorException reports are built inside
        /// Logger.CreateExceptionReport, which adds a frame: App.Foo, then Logger.Error(Exception),
        /// then CreateExceptionReport, then this constructor, so frame 3 is Foo.
        /// </summary>
        internal LogReport(string reportFormat, Levels level, params object[] arg)
        {
            try
            {
                StackTrace stackTrace = new StackTrace(true);
                int _stackPointer = level == Levels.ErrorException ? 3 : 2;
                // Frames, methods and declaring types are used without null checks; if any is
                // missing the exception lands in the catch and all later assignments are skipped.
                this.callingClass = stackTrace.GetFrame(_stackPointer).GetMethod().DeclaringType.ToString();
                this.callingMethod = stackTrace.GetFrame(_stackPointer).GetMethod().Name;
                this.callingLine = stackTrace.GetFrame(_stackPointer).GetFileLineNumber();
                // A format string with more placeholders than arguments makes string.Format throw,
                // which is caught the same way.
                this.Report = new StringBuilder(string.Format(reportFormat, arg));
                this.Level = level;
                this.TimeStamp = DateTime.Now.ToLocalTime();
                this.ThreadId = Thread.CurrentThread.ManagedThreadId;
            }
            catch(Exception exception)
            { }
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Every member is a single bit and the values rise with severity, so Logger can filter by
        /// plain numeric comparison, such as Debug (2) lower than Info (4).
        /// </summary>
        [Flags]
        public enum Levels
        {
            /// <summary>
            /// Trace log level.
            /// </summary>
            Trace = 0x0001,
            /// <summary>
            /// Debug log level.
            /// </summary>
            Debug = 0x0002,
            /// <summary>
            /// Info log level.
            /// </summary>
            Info = 0x0004,
            /// <summary>
            /// Warn log level.
            /// </summary>
            Warn = 0x0008,
            /// <summary>
            /// Error log level.
            /// </summary>
            Error = 0x0010,
            /// <summary>
            /// Error exception log level.
            /// </summary>
            ErrorException = 0x0020,
            /// <summary>
            /// Fatal log level.
            /// </summary>
            Fatal = 0x0040
        }

        #endregion
        /// <summary>
        /// Adds the specified report to the log report.
        /// </summary>
        /// <param name="addReport">The report that shall be added.</param>
        internal void Add(string addReport)
        {
            // Appends with no separator or newline between the old and the new text.
            this.Report.Append(addReport);
        }

        /// <summary>
        /// Adds the specified report (addReport) to the specified logReport object
        /// </summary>
        /// <param name="logReport">The log report.</param>
        /// <param name="addReport">The report that shall be added.</param>
        /// <returns>Returns the log reoprt object</returns>
        public static LogReport operator +(LogReport logReport, string addReport)
        {
            // Changes the given instance and returns it, so report += "text" keeps the same
            // object; a null report is returned unchanged as null.
            if (logReport != null)
                logReport.Add(addReport);
            return logReport;
        }

        #region Properties and getter methods


        /// <summary>
        /// The setters are private, so only the constructors assign these values.
        /// </summary>
        internal StringBuilder Report
        {
            get { return this.report; }
            private set { this.report = value; }
        }

        internal Levels Level
        {
            get { return this.level; }
            private set { this.level = value; }
        }

        internal DateTime TimeStamp
        {
            get { return this.timeStamp; }
            private set { this.timeStamp = value; }
        }

        internal int ThreadId
        {
            get { return this.threadId; }
            private set { this.threadId = value; }
        }

        internal string CallingMethod
        {
            get { return this.callingMethod; }
        }

        internal string CallingClass
        {
            get { return this.callingClass; }
        }

        internal int CallingLine
        {
            get { return this.callingLine; }
        }

        /// <summary>
        /// Gets the complete Log Report in print format.
        /// </summary>
        public override string ToString()
        {
          return string.Format("{0} [{1}] {2}{4}[{5}].[{6}@{7}] {3}",
            TimeStamp.ToString("yyyy.MM.dd HH:mm:ss.fff"),
            ThreadId.ToString("000"),
            Level,
            Report,
            "\t",
            callingClass,
            callingMethod,
            callingLine);
        }

        #endregion
    }
}
