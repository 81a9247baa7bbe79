namespace renveNia
{
    partial class frmTableSizePicker
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Gets the mouse cursor position.
        /// </summary>
        public static System.Drawing.Point GetCursorPosition()
        {
            ELSAVIO.Common.NativeMethods.POINT cursorPos;

            ELSAVIO.Common.NativeMethods.GetCursorPos(out cursorPos);

            return cursorPos;
        }

        public event TableSizePickerViewer.TableSizePickerSelectionHandler _TableSizePickerSelection;
        public event TableSizePickerViewer.TableSizePickerCancelHandler _TableSizePickerCancel;

        public frmTableSizePicker(int Top, int Left, int hWndCommandBar)
        {
            InitializeComponent();

            this.tableSizePickerViewer1.TableSizePickerSelection = new TableSizePickerViewer.TableSizePickerSelectionHandler(this.MyTablePickerSelectionHandler);
            this.tableSizePickerViewer1.TableSizePickerCancel = new TableSizePickerViewer.TableSizePickerCancelHandler(this.MyTablePickerCancelHandler);

            this.DoubleBuffered = true;
            this._Top = Top;
            this._Left = Left;
            this._hWndCommandBar = hWndCommandBar;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        }
        void frmTableSizePicker_Shown(object sender, System.EventArgs e)
        {
        }

        public TableSizePickerViewer.TableSizePickerSelectionHandler TableSizePickerSelection
        {
            get { return _TableSizePickerSelection; }
            set { _TableSizePickerSelection = value; }
        }
        public TableSizePickerViewer.TableSizePickerCancelHandler TableSizePickerCancel
        {
            get { return _TableSizePickerCancel; }
            set { _TableSizePickerCancel = value; }
        }
        public void MyTablePickerCancelHandler(object sender, TableSizePickerEventArgs e)
        {
            if (_TableSizePickerCancel == null) return;
            _TableSizePickerCancel(sender, e);
        }
        public void MyTablePickerSelectionHandler(object sender, TableSizePickerEventArgs e)
        {
            if (_TableSizePickerSelection == null) return;
            _TableSizePickerSelection(sender, e);
        }

        private void frmTableSizePicker_Load(object sender, System.EventArgs e)
        {
            this.Visible = false;

            this.DoubleBuffered = true;

            tableSizePickerViewer1.WndParent = this;
            tableSizePickerViewer1.hWndCommandBar = this._hWndCommandBar;

            // Set the location after all initialization is done.
            this.Location = new System.Drawing.Point(_Left, _Top);
        }
        public bool IsAcquisitionRunning
        {
            get
            {
                return _IsAcquisitionRunning;
            }
            set
            {
                _IsAcquisitionRunning = value;
                this.tableSizePickerViewer1.IsAcquisitionRunning = this._IsAcquisitionRunning;
            }
        }

        private int _Top;
        private int _Left;
        private int _hWndCommandBar;
        private bool _IsAcquisitionRunning;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tableSizePickerViewer1 = new renveNia.TableSizePickerViewer();
            this.SuspendLayout();
            // 
            // tableSizePickerViewer1
            // 
            this.tableSizePickerViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableSizePickerViewer1.Location = new System.Drawing.Point(0, 0);
            this.tableSizePickerViewer1.MaxColumns = 8;
            this.tableSizePickerViewer1.MaxRows = 8;
            this.tableSizePickerViewer1.Name = "tableSizePickerViewer1";
            this.tableSizePickerViewer1.Size = new System.Drawing.Size(196, 216);
            this.tableSizePickerViewer1.TabIndex = 0;
            this.tableSizePickerViewer1.TableSizePickerCancel = null;
            this.tableSizePickerViewer1.TableSizePickerSelection = null;
            // 
            // frmTableSizePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(196, 216);
            this.Controls.Add(tableSizePickerViewer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmTableSizePicker";
            this.Text = "Form1";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmTableSizePicker_Load);
            this.Shown += new System.EventHandler(this.frmTableSizePicker_Shown);
            this.ResumeLayout(false);
        }
        #endregion

        private TableSizePickerViewer tableSizePickerViewer1;
    }
}
