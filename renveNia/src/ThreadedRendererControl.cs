/*
 * Puts a placeholder control on a form and, while acquisition runs, shows the table-size picker in
 * a separate top-most form placed over the placeholder on screen, with its own message loop on an
 * STA thread. Setting IsAcquisitionRunning hides or shows the embedded viewer, closes any popup
 * when acquisition stops, and arms a one-shot flag. The next OnPaint consumes that flag and calls
 * CreatePickerControl if acquisition is running. That method passes position and handlers to the
 * worker thread through ThreadData, waits until the form's handle exists, then moves and shows the
 * form.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using ELSAVIO.Common.Logging;

namespace renveNia
{
    class ThreadedRendererControl
    {
        public ThreadedRendererControl()
        {
        }
    }

    public class TableSizePicker : UserControl
    {

        /// <summary>
        /// Passed to the worker thread. The caller fills the position, the command-bar handle and
        /// the handlers; the worker fills Window and WindowHandle and then sets EV[0], so those two
        /// must not be read before the wait returns.
        /// </summary>
        public class ThreadData
        {
            public int Top;
            public int Left;
 
            public AutoResetEvent[] EV;

            public frmTableSizePicker Window;
            public int WindowHandle;

            public int hWndCommandBar;

            public TableSizePickerViewer.TableSizePickerSelectionHandler TableSizePickerSelection;
            public TableSizePickerViewer.TableSizePickerCancelHandler TableSizePickerCancel;
        }

        /// <summary>
        /// The popup form and its raw window handle are cleared together when the popup is closed
        /// or found gone; a handle of zero means no popup.
        /// </summary>
        private frmTableSizePicker _frm;
        private int _frmHandle;

        private TableSizePickerViewer _TableSizePickerViewer;

        private int _hWndCommandBar;
        /// <summary>
        /// _CreatePickerControl is true while a popup exists or is being created, which blocks a
        /// second one. _DrawingAllowed is the one-shot request that IsAcquisitionRunning sets and
        /// OnPaint consumes.
        /// </summary>
        private bool _CreatePickerControl;
        private bool _IsAcquisitionRunning;
        private bool _DrawingAllowed;

        private System.ComponentModel.IContainer components = null;

        // WM_NCACTIVATE in User32.
        private const Int32 WM_NCACTIVATE = 134;
        public bool drag;
        public bool enab;

        /// <summary>
        /// Gets the mouse cursor position on the screen.
        /// </summary>
        public static System.Drawing.Point GetCursorPosition()
        {
            ELSAVIO.Common.NativeMethods.POINT cursorPos;

            ELSAVIO.Common.NativeMethods.GetCursorPos(out cursorPos);

            return cursorPos;
        }


        public event TableSizePickerViewer.TableSizePickerSelectionHandler _TableSizePickerSelection;
        public event TableSizePickerViewer.TableSizePickerCancelHandler _TableSizePickerCancel;

        /// <summary>
        /// Fixed at 8 and used here only to size the placeholder in SetBoundsCore.
        /// </summary>
        private int _iMaxRows = 8;
        private int _iMaxColumns = 8;

        public TableSizePicker()
        {
            InitializeComponent();
            // Opaque style, a transparent back colour and the transparent extended style let what
            // lies behind the placeholder show through, since the control paints nothing itself.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);
            BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Setting a handler also forwards it to the embedded viewer once Load has created it;
        /// values set earlier are copied when IsAcquisitionRunning is set.
        /// </summary>
        public TableSizePickerViewer.TableSizePickerSelectionHandler TableSizePickerSelection
        {
            get { return _TableSizePickerSelection; }
            set 
            {
                _TableSizePickerSelection = value;

                if (_TableSizePickerViewer != null)
                {
                    _TableSizePickerViewer.TableSizePickerSelection = value;
                }
            }
        }
        public TableSizePickerViewer.TableSizePickerCancelHandler TableSizePickerCancel
        {
            get { return _TableSizePickerCancel; }
            set 
            {
                _TableSizePickerCancel = value;

                if (_TableSizePickerViewer != null)
                {
                    _TableSizePickerViewer.TableSizePickerCancel = value;
                }
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Uses the same size formula as the viewer, so the placeholder matches the popup moved
            // over it: 8 by 8 gives 196 by 216.
            base.SetBoundsCore(x, y, TableSizePickerViewer.CalcWidth(_iMaxColumns, Width), TableSizePickerViewer.CalcHeight(_iMaxRows, Height), specified);
        }

        private void TableSizePicker_Load(object sender, System.EventArgs e)
        {
            // The viewer starts hidden and is shown only when IsAcquisitionRunning is set to
            // false.
            _TableSizePickerViewer = new TableSizePickerViewer();

            _TableSizePickerViewer.Dock = DockStyle.Fill;
            _TableSizePickerViewer.Visible = false;

            this.Controls.Add(_TableSizePickerViewer);
        }

        private void TableSizePicker_VisibleChanged(object sender, System.EventArgs e)
        {
            bool visible = this.Visible;
        }

        public int hWndCommandBar
        {
            get
            {
                return _hWndCommandBar;
            }
            set
            {
                _hWndCommandBar = value;
            }
        }

        /// <summary>
        /// Returns true once the popup is created, placed and shown. Any exception is logged and
        /// the method returns false, so OnPaint clears its flag.
        /// </summary>
        private bool CreatePickerControl()
        {
            bool blnSuccess = false;

            try
            {
                ThreadData d = new ThreadData();
                // The screen position of the control's top-left corner, where the popup goes.
                Point p = this.PointToScreen(System.Drawing.Point.Empty);
                Point cursorPosition = GetCursorPosition();

                d.Top = p.Y;
                d.Left = p.X;
                d.TableSizePickerSelection = _TableSizePickerSelection;
                d.TableSizePickerCancel = _TableSizePickerCancel;
                d.hWndCommandBar = _hWndCommandBar;

                d.EV = new AutoResetEvent[1];
                d.EV[0] = new AutoResetEvent(false);

                // The form is built on this STA thread, so its window and message loop belong to
                // that thread and not to the caller.
                Thread thr = new Thread(new ParameterizedThreadStart(StartNewStaThread));
                thr.SetApartmentState(ApartmentState.STA);
                thr.Start(d);

                // Blocks until the worker has stored the form and its handle.
                WaitHandle[] hs = d.EV;
                WaitHandle.WaitAll(hs);

                d.EV[0] = null;
                d.EV = null;
                _frm = d.Window;
                // The form belongs to the worker thread, so Invoke marshals property changes onto
                // that thread when they come from another one.
                if (_frm.InvokeRequired)
                {
                    _frm.Invoke(new MethodInvoker(delegate() { _frm.Visible = false; }));
                }
                else
                {
                    _frm.Visible = false;
                }
                _frmHandle = d.WindowHandle;

                Application.DoEvents();

                // Makes the popup cover the placeholder exactly, in screen coordinates.
                ELSAVIO.Common.NativeMethods.MoveWindow(new IntPtr(_frmHandle), p.X, p.Y, this.ClientRectangle.Width, this.ClientRectangle.Height, true);

                _frm.IsAcquisitionRunning = _IsAcquisitionRunning;
                if (_frm.InvokeRequired)
                {
                    _frm.Invoke(new MethodInvoker(delegate() { _frm.Visible = true; }));
                }
                else
                {
                    _frm.Visible = true;
                }

                blnSuccess = true;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 182, "CreatePickerControl");
            }

            return blnSuccess;
        }

        /// <summary>
        /// Runs on the worker thread: creates the form, copies the handlers, publishes the form and
        /// its handle, releases the waiting caller, then runs the form's message loop until the
        /// form closes.
        /// </summary>
        private void StartNewStaThread(object param)
        {
            ThreadData threadData = (ThreadData)param;

            frmTableSizePicker frmHost = new frmTableSizePicker(threadData.Top, threadData.Left, threadData.hWndCommandBar);

           if (frmHost != null)
			{
                frmHost.TableSizePickerSelection = threadData.TableSizePickerSelection;
                frmHost.TableSizePickerCancel = threadData.TableSizePickerCancel;

                if (frmHost.IsHandleCreated)
                {
                    frmHost.Visible = false;
                }

                threadData.Window = frmHost;
                // Reading Handle creates the window if needed, so the handle is valid before the
                // caller is released.
                threadData.WindowHandle = frmHost.Handle.ToInt32();
                threadData.EV[0].Set();
                // Blocks this thread for the popup's lifetime; a selection, a cancel or the
                // pointer leaving closes the form and ends the loop.
                Application.Run(frmHost);
            }

            frmHost = null;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle = createParams.ExStyle | 0x20;     // WS_EX_TRANSPARENT

                return createParams;
           }
        }

        /// <summary>
        /// Left empty so no background is painted over what lies behind the control.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// First drops stale popup state: a creation flag with no handle, or a handle that is no
        /// longer a window, such as after the popup closed itself. Then, at most once per
        /// IsAcquisitionRunning assignment, it creates a popup if acquisition is running and none
        /// exists.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_CreatePickerControl && _frmHandle == 0)
            {
                _CreatePickerControl = false;
            }

            if (_CreatePickerControl && _frmHandle != 0 && !ELSAVIO.Common.NativeMethods.IsWindow(new IntPtr(_frmHandle)))
            {
                _frm = null;
                _frmHandle = 0;
                _CreatePickerControl = false;
            }

            if (_DrawingAllowed)
            {
                _DrawingAllowed = false;

                if (_IsAcquisitionRunning && !_CreatePickerControl)
                {
                    _CreatePickerControl = true;

                    if (!CreatePickerControl())
                    {
                        // A failure clears the flag, so the next IsAcquisitionRunning assignment
                        // can retry.
                        _CreatePickerControl = false;
                    }
                }
            }
        }

        private void TableSizePicker_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// Must be set only after Load, because the setter dereferences the viewer created there.
        /// True hides the viewer and lets the next paint open the popup; false shows the viewer and
        /// closes any popup.
        /// </summary>
        public bool IsAcquisitionRunning
        {
            get
            {
                return _IsAcquisitionRunning;
            }
            set
            {
                _IsAcquisitionRunning = value;
                _TableSizePickerViewer.Visible = !_IsAcquisitionRunning;
                _TableSizePickerViewer.TableSizePickerSelection = _TableSizePickerSelection;
                _TableSizePickerViewer.TableSizePickerCancel = _TableSizePickerCancel;

                if (!_IsAcquisitionRunning && _frm != null)
                {
                    if (ELSAVIO.Common.NativeMethods.IsWindow(new IntPtr(_frmHandle)))
                    {
                        frmTableSizePicker frm = _frm;
                        // BeginInvoke posts Close to the popup's own thread without waiting; the
                        // references below are cleared at once either way.
                        frm.BeginInvoke(new MethodInvoker(delegate() { frm.Close(); }));
                    }
                    _frm = null;
                    _frmHandle = 0;
                    _CreatePickerControl = false;
                }

                {
                    Application.DoEvents();
                    // Armed after pending messages have run; OnPaint consumes it.
                    _DrawingAllowed = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TableSizePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TableSizePicker";
            this.Load += new System.EventHandler(this.TableSizePicker_Load);
            this.VisibleChanged += new System.EventHandler(this.TableSizePicker_VisibleChanged);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
