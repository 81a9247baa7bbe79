/*
 * Shows one shared progress window on its own background thread. A show call creates the form,
 * starts a thread and blocks on EWH until that thread has made the form's handle. The thread then
 * waits out any delay, shows the form and pumps messages until the refresh timer is stopped and
 * nulled. Hide and the static setters act on the single Instance, and Hide posts its work to the
 * form's thread with BeginInvoke. RequestToCloseForm marks a close started by a hide; a close
 * without it runs OnAbort. On close, focus returns to the parent form or to the main window handle
 * read from shared memory.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace ELSAVIO.Common
{
    public class WaitingWindow : Form
    {
        /// <summary>
        /// Milliseconds the show thread waits before displaying the window. It is consumed once
        /// and reset to zero.
        /// </summary>
        private static int Delay_ = 0;
        /// <summary>
        /// Refresh period in milliseconds for the Forms timer that RunShow creates.
        /// </summary>
        private static readonly int Interval_ = 100;
        /// <summary>
        /// Set by SetProgressBarStyle and put back to Marquee on every new show.
        /// </summary>
        private static ProgressBarStyle ProgressbarStyle_ = ProgressBarStyle.Marquee;
        /// <summary>
        /// Form to center over, keep disabled during a modal run and refocus on close. SetParent
        /// never clears it, so a show without a parent keeps the previous one.
        /// </summary>
        private static Form Parent_ = null;

        /// <summary>
        /// Thread hosting the form and its message pump; a new one is started for each freshly
        /// created Instance.
        /// </summary>
        private static Thread WaitingThread;

        /// <summary>
        /// RunShowDialog enters it with TryEnter, so a second modal run that finds it held shows
        /// nothing.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// Callback run when the window is closed without a hide having requested it.
        /// </summary>
        private static Action OnAbort { get; set; } = null;
        /// <summary>
        /// Chooses the thread body in WaitingThreadCreate and the close route in Hide;
        /// ShowWaitingWindow sets it to Show before starting a thread.
        /// </summary>
        private static ShowAs UseShowAs { get; set; } = ShowAs.ShowDialog;

        public enum ShowAs
        {
            ShowDialog,
            Show
        }
        //holding thread's code

        private static Timer WaitingOnRequestClosureTimer;

        /// <summary>
        /// Set by the hide paths before the form closes. WaitingFormClosing checks it to skip
        /// OnAbort, and the modal closure timer polls it.
        /// </summary>
        private bool RequestToCloseForm
        {
            get;
            set;
        }

        //is Forms.Timer -> a clock ticking off the time (don’t confuse with the fast System.Timers.Timer, nor with System.Threading.Timer)
        private static Timer WaitingFormsTimer;

        //will be seen from the outside :-/
        public static WaitingWindow Instance;

        /// <summary>
        /// Auto-reset and initially set. ShowWaitingWindow resets it and blocks until RunShow sets
        /// it after making the handle. Hide resets it and, when its work is posted to the form's
        /// thread, leaves the set to HideShow or HideShowDialog running there.
        /// </summary>
        private static EventWaitHandle EWH { get; } = new EventWaitHandle(true, EventResetMode.AutoReset);

        /// <summary>
        /// True from the start of a show until the form closes, or until a show or hide finds no
        /// usable Instance. While it is true and Instance is set, a further show only changes the
        /// label text.
        /// </summary>
        public static bool Active { get; private set; } = false;


        /// <summary>
        /// Private: instances come only from ShowWaitingWindow, which stores the one in use in
        /// Instance.
        /// </summary>
        private WaitingWindow()
            : base()
        {
            Application.EnableVisualStyles();
            // required for the windows forms designer
            this.InitializeComponent();
        }

        //launching the class with waitingform
        private static void WaitingThreadCreate()
        {
            // The form is created on the caller's thread; RunShow makes its handle on the waiting
            // thread, RunShowDialog leaves it to whichever thread first shows it.
            switch (UseShowAs)
            {
                case ShowAs.ShowDialog:
                    WaitingThread = new Thread(RunShowDialog) { Name = "WaitingWindowShowDialog" };
                    WaitingThread.Start(Instance);
                    break;
                case ShowAs.Show:
                    WaitingThread = new Thread(RunShow) { Name = "WaitingWindowShow" };
                    WaitingThread.Start();
                    break;
            }

        }
        # region MODAL

        /// <summary>
        /// Modal body. If the form's handle belongs to another thread, it reposts itself there and
        /// returns. Otherwise it disables the parent, starts a 250 ms timer that closes the form
        /// once RequestToCloseForm is set, and blocks in ShowDialog. Once past the repost check,
        /// the finally blocks re-enable the parent and then dispose Instance and set it to null, so
        /// the next show builds a new window.
        /// </summary>
        private static void RunShowDialog(object argument)
        {
            if (Instance == null)
                return;
            if (!Instance.IsDisposed && Instance.InvokeRequired)
            {
                Instance.BeginInvoke((MethodInvoker)delegate
                {
                    RunShowDialog(argument);
                });
                Thread.Sleep(50);
                return;
            }
            try
            {
                if (!(argument is Form form) || form.IsDisposed)
                    return;

                // When another thread holds the lock, nothing is shown here, yet the outer finally
                // still disposes and clears Instance.
                if (Monitor.TryEnter(lockObject))
                {
                    try
                    {
                        if (Parent_ != null)
                            Parent_.Enabled = false;
                        if (!form.Visible)
                        {
                            // A Forms timer ticks through the message loop of the thread that
                            // created it, which ShowDialog runs below, so the Close in its tick
                            // runs on the form's own thread.
                            WaitingOnRequestClosureTimer = new Timer { Interval = 250 };
                            WaitingOnRequestClosureTimer.Tick += (x, y) =>
                            {
                                if (Instance != null)
                                    if (Instance.Disposing || Instance.IsDisposed || !Instance.Visible)
                                        return;
                                    else
                                    {
                                        // Stopped while checking so ticks do not pile up, and
                                        // restarted when no close has been requested yet, which
                                        // keeps the polling going every 250 ms.
                                        WaitingOnRequestClosureTimer?.Stop();

                                        if (!Instance.RequestToCloseForm)
                                        {
                                            WaitingOnRequestClosureTimer?.Start();
                                            return;
                                        }

                                        if (!Instance.IsDisposed)
                                        {
                                            if (Instance.InvokeRequired)
                                            {
                                                Instance.BeginInvoke((MethodInvoker)delegate
                                                {
                                                    Instance.Close();
                                                });
                                                Thread.Sleep(50);
                                                return;
                                            }
                                            Instance.Close();
                                        }
                                    }
                            };
                            WaitingOnRequestClosureTimer.Start();
                            if (!form.IsDisposed)
                                form.ShowDialog();
                        }
                        if (!form.IsDisposed)
                        {
                            if (Parent_ != null)
                                Parent_.Enabled = true;
                            Logger.Info("Show waiting window as TopMost");
                            form.TopMost = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    finally
                    {
                        if (Parent_ != null)
                            Parent_.Enabled = true;
                        // Pulse requires the lock to be held, so it must come before Exit.
                        Monitor.Pulse(lockObject);
                        Monitor.Exit(lockObject);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (Instance != null)
                {
                    if (!Instance.IsDisposed)
                        Instance.Dispose();
                    Instance = null;
                }
            }
        }
        #endregion
        #region FAST
        /// <summary>
        /// Fast body. It prepares a refresh timer and creates the handle, then releases the waiting
        /// caller through EWH in the finally even if that setup throws. Next it waits out Delay_,
        /// shows the form and keeps pumping messages until HideShow stops and nulls
        /// WaitingFormsTimer. Any exception after the setup is swallowed and ends the thread.
        /// </summary>
        private static void RunShow()
        {
            try
            {
                EWH.Reset();

                WaitingFormsTimer = new Timer { Interval = Interval_ };
                WaitingFormsTimer.Tick += (x, y) =>
                {
                    if (Instance == null || Instance.Disposing || Instance.IsDisposed)
                        return;

                    Instance.Refresh();
                };

                // The handle is made here, before the caller goes on, so the form belongs to this
                // thread from the start and Hide always hands its work to this thread's loop.
                _ = Instance.Handle;
            }
            finally
            {
                EWH.Set();
            }

            try
            {
                // The delay is waited out pumping this thread's messages, so a Hide posted
                // meanwhile closes the window before it ever shows.
                for (var until = Environment.TickCount + Delay_; WaitingFormsTimer != null && Environment.TickCount - until < 0; Thread.Sleep(10))
                    Application.DoEvents();

                Delay_ = 0;

                if (WaitingFormsTimer != null)
                {
                    try
                    {
                        ShowInstanceWindow();
                    }
                    catch (InvalidOperationException ex)
                    {
                        Logger.Warn(ex);

                        // One retry after an InvalidOperationException; a second failure falls to
                        // the outer catch and the thread ends.
                        ShowInstanceWindow();
                    }
                }

                if (WaitingFormsTimer != null)
                {
                    WaitingFormsTimer.Start();

                    // Busy pump. HideShow, posted to this thread and run from DoEvents, disables
                    // and nulls the timer, which ends the loop and with it the thread.
                    while (WaitingFormsTimer != null && WaitingFormsTimer.Enabled)
                        Application.DoEvents();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Clears Active when there is no usable window, so the next show does not take the
        /// text-only branch.
        /// </summary>
        private static void ShowInstanceWindow()
        {
            if (Instance == null || Instance.Disposing || Instance.IsDisposed)
            {
                Active = false;
                return;
            }

            ((Form)Instance).Show();
        }

        private static void HideInstanceWindow()
        {
            if (Instance == null || Instance.Disposing || Instance.IsDisposed)
            {
                Active = false;
                return;
            }

            // Set first so that WaitingFormClosing sees a requested close and skips OnAbort.
            Instance.RequestToCloseForm = true;
            ((Form)Instance).Hide();
            Instance.Close();
        }

        /// <summary>
        /// Resets the bar to Marquee, then closes the window by the route UseShowAs picks. Off the
        /// form's thread, the work is posted with BeginInvoke and the posted call sets EWH once it
        /// has run. On the form's thread, the work runs directly and the finally sets EWH. The
        /// early returns still pass through that finally, where workedOnHandle keeps it from
        /// setting EWH too soon.
        /// </summary>
        public static void Hide()
        {
            Logger.Debug("WaitingWindow - Hide");

            if (Instance == null)
                return;

            if (Instance.IsDisposed)
                return;

            var workedOnHandle = false;

            try
            {
                if (Instance.InvokeRequired)
                    Instance.BeginInvoke((MethodInvoker)delegate
                    {
                        if (Instance != null && !Instance.IsDisposed)
                            Instance.ProgressBar.Style = ProgressBarStyle.Marquee;
                    });
                else
                    Instance.ProgressBar.Style = ProgressBarStyle.Marquee;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            try
            {
                EWH.Reset();

                try
                {
                    switch (UseShowAs)
                    {
                        case ShowAs.ShowDialog:
                            if (Instance.InvokeRequired)
                            {
                                workedOnHandle = true;
                                Instance.BeginInvoke((MethodInvoker)delegate
                                {
                                    HideShowDialog(false);
                                });
                                return;
                            }
                            HideShowDialog(true);
                            break;
                        case ShowAs.Show:
                            if (Instance.InvokeRequired)
                            {
                                workedOnHandle = true;
                                Instance.BeginInvoke((MethodInvoker)delegate
                                {
                                    HideShow(false);
                                });
                                return;
                            }
                            HideShow(true);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            finally
            {
                if (!workedOnHandle)
                    EWH.Set();
            }
        }

        /// <summary>
        /// Only raises RequestToCloseForm; the modal closure timer then closes the form within
        /// about 250 ms. EWH is set here only for the posted call, whose flag is false.
        /// </summary>
        private static void HideShowDialog(bool skipArmEvent = true)
        {
            Logger.Debug("WaitingWindow - HideShowDialog");

            try
            {
                if (Instance != null && !Instance.IsDisposed)
                    while (true)
                        try
                        {
                            Instance.RequestToCloseForm = true;
                            break;
                        }
                        catch (Exception)
                        {
                            //ingore error, try again, causes exception if window not visible
                        }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                if (!skipArmEvent)
                    EWH.Set();
            }
        }
        /// <summary>
        /// Must run on the form's thread: stopping and nulling WaitingFormsTimer ends RunShow's
        /// delay and pump loops, and HideInstanceWindow closes the form. With skipArmEvent false,
        /// as when posted by Hide, EWH is set at the end even if these steps throw.
        /// </summary>
        private static void HideShow(bool skipArmEvent = true)
        {
            Logger.Debug("WaitingWindow - HideShow");

            try
            {
                if (WaitingFormsTimer != null)
                {
                    WaitingFormsTimer.Stop();
                    WaitingFormsTimer.Dispose();
                    WaitingFormsTimer = null;
                }

                HideInstanceWindow();
            }
            finally
            {
                if (!skipArmEvent)
                    EWH.Set();
            }
        }

        /// <summary>
        /// Three cases. An active window only gets the new label text, and the title, delay, parent
        /// and callback are ignored. A window that is no longer active but not yet disposed is
        /// reused with the new title, text and parent, and no new thread is started. Otherwise a
        /// new form and thread are made, and the call blocks until the thread has created the
        /// handle.
        /// </summary>
        private static void ShowWaitingWindow(string aTitle, string aText, int aDelay, Form parent, Action onCloseAction = null)
        {
            Logger.Debug("WaitingWindow - ShowWaitingWindow");
            if (Active && Instance != null)
            {
                Instance.Label.Text = aText;
                return;
            }

            ProgressbarStyle_ = ProgressBarStyle.Marquee;

            Active = true;

            try
            {
                {
                    UseShowAs = ShowAs.Show;

                    OnAbort = onCloseAction;

                    try
                    {
                        if (Instance != null && !Instance.Disposing && !Instance.IsDisposed)
                        {
                            Instance.Text = aTitle;
                            Instance.Label.Text = aText;

                            SetParent(parent);
                        }
                        else
                        {
                            EWH.Reset();

                            Instance = new WaitingWindow { Text = aTitle, RequestToCloseForm = false };

                            Instance.Label.Text = aText;

                            Delay_ = aDelay;

                            SetParent(parent);

                            WaitingThreadCreate();

                            // Returns once the waiting thread has made the form's handle.
                            EWH.WaitOne();
                        }
                    }
                    finally
                    {
                        // The WaitOne above consumes the auto-reset signal; setting it here leaves
                        // EWH signaled after every show, including the reuse branch.
                        EWH.Set();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public static void SetTopMost(bool topMost)
        {
            Logger.Debug("WaitingWindow - SetTopMost");
            if (Instance == null || Instance.Disposing || Instance.IsDisposed)
                return;
            Instance.TopMost = topMost;
        }

        /// <summary>
        /// These overloads pass the current Delay_, which RunShow sets back to zero after each
        /// wait, so they normally show at once.
        /// </summary>
        public static void Show() => ShowWaitingWindow(string.Empty, string.Empty, Delay_, null, null);
        /// <summary>
        /// Control.FromHandle returns null for a handle that is not a control of this process, and
        /// the as cast gives null for controls that are not forms. A null parent keeps the previous
        /// Parent_.
        /// </summary>
        public static void Show(IWin32Window aParentHandle) => ShowWaitingWindow(string.Empty, string.Empty, Delay_, Control.FromHandle(aParentHandle.Handle) as Form, null);
        public static void Show(Form aParentForm) => ShowWaitingWindow(string.Empty, string.Empty, Delay_, aParentForm, null);
        public static void SetTextAndShow(string aText, Form aParentForm = null) => ShowWaitingWindow(string.Empty, aText, Delay_, aParentForm, null);
        public static void SetTitleAndShow(string aTitle, Form aParentForm = null) => ShowWaitingWindow(aTitle, string.Empty, Delay_, aParentForm, null);
        public static void SetTitleTextAndShow(string aTitle, string aText = "", Form aParentForm = null) => ShowWaitingWindow(aTitle, aText, Delay_, aParentForm, null);
        /// <summary>
        /// aDelay is in milliseconds and is waited out on the waiting thread, not on the caller's.
        /// </summary>
        public static void SetTitleTextDelayAndShow(string aTitle, string aText = "", int aDelay = 0, Form aParentForm = null) => ShowWaitingWindow(aTitle, aText, aDelay, aParentForm, null);
        public static void SetTitleTextDelayOnCloseAndShow(string aTitle, string aText = "", int aDelay = 0, Form aParentForm = null, Action aOnCloseAction = null) => ShowWaitingWindow(aTitle, aText, aDelay, aParentForm, aOnCloseAction);

        #region inheritance
        /// <summary>
        /// Clearing Active lets the next show create or reuse a window instead of only updating the
        /// text.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Active = false;
        }
        #endregion

        #region properties
        public static void SetText(string aText)
        {
            if (Instance == null || Instance.Disposing || Instance.IsDisposed)
                return;

            Instance.Label.Text = aText;
        }
        private static void SetParent(Form aParentForm = null)
        {
            try
            {
                if (aParentForm != null)
                    Parent_ = aParentForm;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Centers over a visible parent, otherwise over the size of the primary screen's working
        /// area. A parent at (200, 100) sized 800 by 600 with a 500 by 100 window gives (200 + 400
        /// - 250, 100 + 300 - 50) = (350, 350). A 1920 by 1040 working area gives (710, 470). Any
        /// exception yields (0, 0).
        /// </summary>
        private Point CalculateLocation()
        {
            try
            {
                Point p;
                if (Parent_ != null && Parent_.Visible)
                {
                    p = Parent_.DesktopLocation;
                    p = new Point(p.X + ((Parent_.Width / 2) - (Instance.Width / 2)), p.Y + ((Parent_.Height / 2) - (Instance.Height / 2)));
                    return p;
                }

                var workableArea = Screen.PrimaryScreen.WorkingArea;
                return new Point((workableArea.Width - Instance.Width) / 2, (workableArea.Height - Instance.Height) / 2);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new Point();
            }
        }

        /// <summary>
        /// Switches to Blocks because a marquee bar shows no value.
        /// </summary>
        public static void SetProgressBarMaximum(int aValue)
        {
            try
            {
                if (Instance == null || Instance.Disposing || Instance.IsDisposed)
                    return;

                Instance.ProgressBar.Maximum = aValue;
                Instance.ProgressBar.Style = ProgressBarStyle.Blocks;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Clamps into the bar's range before assigning, because a Value outside Minimum to Maximum
        /// throws. With a range of 0 to 100, 150 becomes 100 and -5 becomes 0.
        /// </summary>
        public static void SetProgressBarValue(int aValue)
        {
            try
            {
                if (Instance == null || Instance.Disposing || Instance.IsDisposed)
                    return;

                Instance.ProgressBar.Style = ProgressBarStyle.Blocks;

                if (aValue < Instance.ProgressBar.Minimum)
                    aValue = Instance.ProgressBar.Minimum;

                if (aValue > Instance.ProgressBar.Maximum)
                    aValue = Instance.ProgressBar.Maximum;

                Instance.ProgressBar.Value = aValue;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Only stores the style; the bar itself is not changed here.
        /// </summary>
        public static void SetProgressBarStyle(ProgressBarStyle aStyle)
        {
            try
            {
                ProgressbarStyle_ = aStyle;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region events
        /// <summary>
        /// Runs before the form first appears, so it opens already centered.
        /// </summary>
        private void WaitingFormLoad(object sender, EventArgs e)
        {
            try
            {
                if (Instance == null || Instance.Disposing || Instance.IsDisposed)
                    return;

                Instance.Location = CalculateLocation();
                Instance.DesktopLocation = Instance.Location;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return;
        }
        /// <summary>
        /// The early return when Instance is another non-null window means OnAbort runs only on a
        /// user close of the current window or after the singleton has already been cleared.
        /// </summary>
        private void WaitingFormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a parent whose runtime type is exactly Form is made topmost.
            if (Parent_ != null && Parent_.GetType() == typeof(Form))
                Parent_.TopMost = true;

            if (e.CloseReason != CloseReason.UserClosing)
                return;

            if (Instance != null && Instance != this)
                return;

            // A set RequestToCloseForm means a hide started this close, so the abort callback is
            // skipped.
            if (OnAbort != null && !RequestToCloseForm)
            {
                OnAbort();
            }
        }

        /// <summary>
        /// Hands the foreground to the parent when its handle exists, otherwise to the main window
        /// handle from shared memory. A zero handle, as on a failed read, does nothing.
        /// </summary>
        private void WaitingFormClosed(object sender, FormClosedEventArgs e)
        {
            IntPtr hwnd = IntPtr.Zero;

            if (Parent_?.IsHandleCreated == true)
                hwnd = Parent_.Handle;
            else
                hwnd = new IntPtr(MainframeWindowHandle);

            if (hwnd != IntPtr.Zero)
                NativeMethods.SetForegroundWindow(hwnd);
        }
        /// <summary>
        /// Reads the same layout as IWin32MainframeWnd.GetMainWindowHandle, a ushort length at
        /// offset 0 and ASCII digits from offset 2; any failure returns 0.
        /// </summary>
        private int MainframeWindowHandle
        {
            get
            {
                var rc = 0;
                try
                {
                    var txtToRead = "0";
                    using (var mmfile = MemoryMappedFile.OpenExisting("1752B261-7B34-4beb-865A-527BD839DD54"))
                    {
                        using (var accessor = mmfile.CreateViewAccessor())
                        {
                            byte[] bytes = new byte[accessor.ReadUInt16(0)];
                            accessor.ReadArray(2, bytes, 0, bytes.Length);
                            txtToRead = Encoding.ASCII.GetString(bytes);
                        }
                    }
                    rc = Convert.ToInt32(txtToRead);
                }
                catch (Exception)
                {
                }

                return rc;
            }
        }
        #endregion



        #region form code

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;


        private ProgressBar ProgressBar;
        private Label Label;
        private System.Windows.Forms.TableLayoutPanel FlowLayoutPanel;


        /// <summary>
        /// Builds a progress bar above a label in a one-column table docked to the bottom, and
        /// wires the Load, FormClosing and FormClosed handlers that the static code depends on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitingWindow));
            this.ProgressBar = new ProgressBar();
            this.Label = new System.Windows.Forms.Label();
            this.FlowLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ProgressBar
            // 
            this.ProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgressBar.Location = new System.Drawing.Point(3, 3);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(478, 20);
            this.ProgressBar.Style = ProgressBarStyle.Marquee;
            this.ProgressBar.TabIndex = 1;
            // 
            // Label
            // 
            this.Label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label.Location = new System.Drawing.Point(3, 26);
            this.Label.Name = "Label";
            this.Label.Size = new System.Drawing.Size(478, 26);
            this.Label.TabIndex = 2;
            this.Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FlowLayoutPanel
            // 
            this.FlowLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FlowLayoutPanel.Controls.Add(this.ProgressBar);
            this.FlowLayoutPanel.Controls.Add(this.Label);
            this.FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FlowLayoutPanel.Location = new System.Drawing.Point(0, 10);
            this.FlowLayoutPanel.Name = "FlowLayoutPanel";
            this.FlowLayoutPanel.RowCount = 1;
            this.FlowLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.FlowLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.FlowLayoutPanel.Size = new System.Drawing.Size(484, 52);
            this.FlowLayoutPanel.TabIndex = 3;
            // 
            // WaitingWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(484, 62);
            this.Controls.Add(this.FlowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WW";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WaitingFormLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WaitingFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WaitingFormClosed);
            this.FlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
