namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    public partial class MeasurementsEditorForm
    {
        #region Windows Designer-Generated Code
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasurementsEditorForm));
            this.ToolStrip = new tallaTra.ToolStripEx.ToolStripEx();
            this.ToolStripButtonSaveAndClose = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButtonCancel = new System.Windows.Forms.ToolStripButton();
            this.ToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.TabPageHeaderAndMetaData = new System.Windows.Forms.TabPage();
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.LabelMetaData = new System.Windows.Forms.Label();
            this.FDLVHeader = new BrightIdeasSoftware.FastDataListView4MeasurementsEditor();
            this.FDLVMetaData = new BrightIdeasSoftware.FastDataListView4MeasurementsEditor();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.TabPageData = new System.Windows.Forms.TabPage();
            this.FDLVData = new BrightIdeasSoftware.FastDataListView4MeasurementsEditor();
            this.PanelFormGripper = new System.Windows.Forms.Panel();
            this.ToolStrip.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.TabPageHeaderAndMetaData.SuspendLayout();
            this.TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FDLVHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FDLVMetaData)).BeginInit();
            this.TabPageData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FDLVData)).BeginInit();
            this.PanelFormGripper.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolStrip
            // 
            this.ToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.ToolStrip.ClickThrough = true;
            this.ToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButtonSaveAndClose,
            this.ToolStripButtonSave,
            this.ToolStripButtonCancel,
            this.ToolStripSeparator,
            this.ToolStripButtonHelp});
            this.ToolStrip.Location = new System.Drawing.Point(0, 328);
            this.ToolStrip.MinimumSize = new System.Drawing.Size(0, 30);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.ToolStrip.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ToolStrip.Size = new System.Drawing.Size(972, 30);
            this.ToolStrip.TabIndex = 2;
            this.ToolStrip.Text = "ToolStrip";
            // 
            // ToolStripButtonSaveAndClose
            // 
            this.ToolStripButtonSaveAndClose.Enabled = false;
            this.ToolStripButtonSaveAndClose.Image = ((System.Drawing.Image)(ELSAVIO.ProjectBrowser.Properties.Resources.checkmark_16));
            this.ToolStripButtonSaveAndClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonSaveAndClose.Name = "ToolStripButtonSaveAndClose";
            this.ToolStripButtonSaveAndClose.Size = new System.Drawing.Size(96, 27);
            this.ToolStripButtonSaveAndClose.Text = "Save && Close";
            this.ToolStripButtonSaveAndClose.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.ToolStripButtonSaveAndClose.ToolTipText = "Save & Close";
            this.ToolStripButtonSaveAndClose.Click += new System.EventHandler(this.ToolStripButtonSaveAndClose_Click);
            // 
            // ToolStripButtonSave
            // 
            this.ToolStripButtonSave.Enabled = false;
            this.ToolStripButtonSave.Image = ((System.Drawing.Image)(ELSAVIO.ProjectBrowser.Properties.Resources.checkmark_16));
            this.ToolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonSave.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.ToolStripButtonSave.Name = "ToolStripButtonSave";
            this.ToolStripButtonSave.Size = new System.Drawing.Size(51, 30);
            this.ToolStripButtonSave.Text = "Save";
            this.ToolStripButtonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.ToolStripButtonSave.ToolTipText = "Save";
            this.ToolStripButtonSave.Click += new System.EventHandler(this.ToolStripButtonSave_Click);
            // 
            // ToolStripButtonCancel
            // 
            this.ToolStripButtonCancel.Image = ((System.Drawing.Image)(ELSAVIO.ProjectBrowser.Properties.Resources.cancel_16));
            this.ToolStripButtonCancel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripButtonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonCancel.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.ToolStripButtonCancel.Name = "ToolStripButtonCancel";
            this.ToolStripButtonCancel.Size = new System.Drawing.Size(63, 30);
            this.ToolStripButtonCancel.Text = "Cancel";
            this.ToolStripButtonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.ToolStripButtonCancel.ToolTipText = "Cancel";
            this.ToolStripButtonCancel.Click += new System.EventHandler(this.ToolStripButtonCancel_Click);
            // 
            // ToolStripSeparator
            // 
            this.ToolStripSeparator.Name = "ToolStripSeparator";
            this.ToolStripSeparator.Size = new System.Drawing.Size(6, 30);
            // 
            // ToolStripButtonHelp
            // 
            this.ToolStripButtonHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ToolStripButtonHelp.Image = ((System.Drawing.Image)(ELSAVIO.ProjectBrowser.Properties.Resources.help_16));
            this.ToolStripButtonHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonHelp.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.ToolStripButtonHelp.Name = "ToolStripButtonHelp";
            this.ToolStripButtonHelp.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.ToolStripButtonHelp.Size = new System.Drawing.Size(52, 30);
            this.ToolStripButtonHelp.Text = "Help";
            this.ToolStripButtonHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.ToolStripButtonHelp.ToolTipText = "Help";
            this.ToolStripButtonHelp.Click += new System.EventHandler(this.ToolStripButtonHelp_Click);
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.TabPageHeaderAndMetaData);
            this.TabControl.Controls.Add(this.TabPageData);            
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.ItemSize = new System.Drawing.Size(48, 25);
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Margin = new System.Windows.Forms.Padding(4);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(972, 328);
            this.TabControl.TabIndex = 3;
            this.TabControl.SelectedIndexChanged += new System.EventHandler(this.HandleTabControl_SelectedIndexChanged);
            this.TabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDown);
            this.TabControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.PreviewKeyDown);
            this.TabControl.VisibleChanged += new System.EventHandler(this.MeasurementsEditorForm_VisibleChanged);
            // 
            // TabPageHeaderAndMetaData
            // 
            this.TabPageHeaderAndMetaData.AutoScroll = true;
            this.TabPageHeaderAndMetaData.Controls.Add(this.TableLayoutPanel);
            this.TabPageHeaderAndMetaData.Location = new System.Drawing.Point(4, 29);
            this.TabPageHeaderAndMetaData.Name = "TabPageHeaderAndMetaData";
            this.TabPageHeaderAndMetaData.Size = new System.Drawing.Size(964, 295);
            this.TabPageHeaderAndMetaData.TabIndex = 0;
            this.TabPageHeaderAndMetaData.Text = "Header & Metadata";
            this.TabPageHeaderAndMetaData.UseVisualStyleBackColor = true;
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.AutoSize = true;
            this.TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.TableLayoutPanel.ColumnCount = 2;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.TableLayoutPanel.Controls.Add(this.LabelMetaData, 1, 0);
            this.TableLayoutPanel.Controls.Add(this.FDLVHeader, 0, 1);
            this.TableLayoutPanel.Controls.Add(this.FDLVMetaData, 1, 1);
            this.TableLayoutPanel.Controls.Add(this.LabelHeader, 0, 0);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Name = "TableLayoutPanel";
            this.TableLayoutPanel.RowCount = 2;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(964, 295);
            this.TableLayoutPanel.TabIndex = 0;
            // 
            // LabelMetaData
            // 
            this.LabelMetaData.AutoSize = true;
            this.LabelMetaData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelMetaData.Location = new System.Drawing.Point(485, 3);
            this.LabelMetaData.Margin = new System.Windows.Forms.Padding(3);
            this.LabelMetaData.Name = "LabelMetaData";
            this.LabelMetaData.Size = new System.Drawing.Size(476, 13);
            this.LabelMetaData.TabIndex = 3;
            this.LabelMetaData.Text = "Metadata";
            this.LabelMetaData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FDLVHeader
            // 
            this.FDLVHeader.AutoGenerateColumns = false;
            this.FDLVHeader.BackColor = System.Drawing.SystemColors.Window;
            this.FDLVHeader.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.FDLVHeader.CellEditUseWholeCell = false;
            this.FDLVHeader.DataSource = null;
            this.FDLVHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDLVHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.FDLVHeader.FullRowSelect = true;
            this.FDLVHeader.GridLines = true;
            this.FDLVHeader.HideSelection = false;
            this.FDLVHeader.Location = new System.Drawing.Point(3, 22);
            this.FDLVHeader.Name = "FDLVHeader";
            this.FDLVHeader.SelectColumnsMenuStaysOpen = false;
            this.FDLVHeader.SelectColumnsOnRightClick = false;
            this.FDLVHeader.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.FDLVHeader.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            this.FDLVHeader.SelectedForeColor = System.Drawing.Color.White;
            this.FDLVHeader.ShowGroups = false;
            this.FDLVHeader.Size = new System.Drawing.Size(476, 270);
            this.FDLVHeader.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.FDLVHeader.TabIndex = 1;
            this.FDLVHeader.UnfocusedSelectedBackColor = System.Drawing.Color.White;
            this.FDLVHeader.UnfocusedSelectedForeColor = System.Drawing.Color.Black;
            this.FDLVHeader.UseCellFormatEvents = true;
            this.FDLVHeader.UseCompatibleStateImageBehavior = false;
            this.FDLVHeader.UseHotItem = true;
            this.FDLVHeader.UseOverlays = false;
            this.FDLVHeader.UseTranslucentHotItem = true;
            this.FDLVHeader.View = System.Windows.Forms.View.Details;
            this.FDLVHeader.VirtualMode = true;
            this.FDLVHeader.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_CellEditFinished);
            this.FDLVHeader.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_CellEditFinishing);
            this.FDLVHeader.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_CellEditStarting);
            this.FDLVHeader.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_CellEditValidating);
            this.FDLVHeader.CellOver += new System.EventHandler<BrightIdeasSoftware.CellOverEventArgs> (this.FDLV_CellOver);
            this.FDLVHeader.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs> (this.FDLVHeader_FormatCell);
            // 
            // FDLVMetaData
            //             
            this.FDLVMetaData.AutoGenerateColumns = false;
            this.FDLVMetaData.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.FDLVMetaData.CellEditUseWholeCell = false;
            this.FDLVMetaData.DataSource = null;
            this.FDLVMetaData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDLVMetaData.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.FDLVMetaData.FullRowSelect = true;
            this.FDLVMetaData.GridLines = true;
            this.FDLVMetaData.HideSelection = false;
            this.FDLVMetaData.Location = new System.Drawing.Point(485, 22);
            this.FDLVMetaData.Name = "FDLVMetaData";
            this.FDLVMetaData.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            this.FDLVMetaData.SelectedForeColor = System.Drawing.Color.White;
            this.FDLVMetaData.ShowFilterMenuOnRightClick = false;
            this.FDLVMetaData.ShowGroups = false;
            this.FDLVMetaData.Size = new System.Drawing.Size(476, 270);
            this.FDLVMetaData.TabIndex = 0;
            this.FDLVMetaData.UnfocusedSelectedBackColor = System.Drawing.Color.White;
            this.FDLVMetaData.UnfocusedSelectedForeColor = System.Drawing.Color.Black;
            this.FDLVMetaData.UseCellFormatEvents = true;
            this.FDLVMetaData.UseCompatibleStateImageBehavior = false;
            this.FDLVMetaData.UseHotItem = true;
            this.FDLVMetaData.UseOverlays = false;
            this.FDLVMetaData.UseTranslucentHotItem = true;
            this.FDLVMetaData.View = System.Windows.Forms.View.Details;
            this.FDLVMetaData.VirtualMode = true;
            this.FDLVMetaData.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_CellEditFinished);
            this.FDLVMetaData.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_MetaDataCellEditFinishing);
            this.FDLVMetaData.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_CellEditStarting);
            this.FDLVMetaData.CellEditValidating += new BrightIdeasSoftware.CellEditEventHandler(this.FDLV_CellEditValidating);
            this.FDLVMetaData.CellClick += new System.EventHandler<BrightIdeasSoftware.CellClickEventArgs>(this.FDLVMetaData_CellClick);
            this.FDLVMetaData.CellOver += new System.EventHandler<BrightIdeasSoftware.CellOverEventArgs> (this.FDLV_CellOver);
            this.FDLVMetaData.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs> (this.FDLVMetaData_FormatCell);            
            this.FDLVMetaData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FDLVMetaData_MouseDown);
            // 
            // LabelHeader
            // 
            this.LabelHeader.AutoSize = true;
            this.LabelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelHeader.Location = new System.Drawing.Point(3, 3);
            this.LabelHeader.Margin = new System.Windows.Forms.Padding(3);
            this.LabelHeader.Name = "LabelHeader";
            this.LabelHeader.Size = new System.Drawing.Size(476, 13);
            this.LabelHeader.TabIndex = 2;
            this.LabelHeader.Text = "Header";
            this.LabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TabPageData
            // 
            this.TabPageData.AutoScroll = true;
            this.TabPageData.Controls.Add(this.FDLVData);
            this.TabPageData.Location = new System.Drawing.Point(4, 29);
            this.TabPageData.Name = "TabPageData";
            this.TabPageData.Size = new System.Drawing.Size(964, 295);
            this.TabPageData.TabIndex = 1;
            this.TabPageData.Text = "Data";
            this.TabPageData.UseVisualStyleBackColor = true;
            // 
            // FDLVData
            // 
            this.FDLVData.AutoGenerateColumns = false;
            this.FDLVData.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            this.FDLVData.CellEditUseWholeCell = false;
            this.FDLVData.DataSource = null;
            this.FDLVData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FDLVData.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.FDLVData.FullRowSelect = true;
            this.FDLVData.GridLines = true;
            this.FDLVData.HideSelection = false;
            this.FDLVData.Location = new System.Drawing.Point(0, 0);
            this.FDLVData.Name = "FDLVData";
            this.FDLVData.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            this.FDLVData.SelectedForeColor = System.Drawing.Color.White;
            this.FDLVData.ShowFilterMenuOnRightClick = false;
            this.FDLVData.ShowGroups = false;
            this.FDLVData.Size = new System.Drawing.Size(964, 295);
            this.FDLVData.TabIndex = 0;
            this.FDLVData.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            this.FDLVData.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            this.FDLVData.UseCompatibleStateImageBehavior = false;
            this.FDLVData.UseNotifyPropertyChanged = true;
            this.FDLVData.UseOverlays = false;
            this.FDLVData.View = System.Windows.Forms.View.Details;
            this.FDLVData.VirtualMode = true;
            this.FDLVData.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.FDLVMeasurementsData_CellEditFinished);
            this.FDLVData.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.FDLVMeasurementsData_CellEditFinishing);
            this.FDLVData.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.FDLVMeasurementsData_CellEditStarting);
            this.FDLVData.CellOver += new System.EventHandler<BrightIdeasSoftware.CellOverEventArgs> (this.FDLV_CellOver);            
            // 
            // PanelFormGripper
            // 
            this.PanelFormGripper.BackColor = System.Drawing.Color.Transparent;
            this.PanelFormGripper.Controls.Add(this.TabControl);
            this.PanelFormGripper.Controls.Add(this.ToolStrip);
            this.PanelFormGripper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelFormGripper.Location = new System.Drawing.Point(0, 0);
            this.PanelFormGripper.Name = "PanelFormGripper";
            this.PanelFormGripper.Size = new System.Drawing.Size(972, 358);
            this.PanelFormGripper.TabIndex = 1;
            // 
            // MeasurementsEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(972, 358);
            this.Controls.Add(this.PanelFormGripper);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.VisibleChanged += new System.EventHandler(this.MeasurementsEditorForm_VisibleChanged);            
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));            
            this.Name = "MeasurementsEditorForm";
            this.Text = "Measurements Editor [ add Workspace & Name(s) of measurement(s)]";
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.TabControl.ResumeLayout(false);
            this.TabPageHeaderAndMetaData.ResumeLayout(false);
            this.TabPageHeaderAndMetaData.PerformLayout();
            this.TableLayoutPanel.ResumeLayout(false);
            this.TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FDLVHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FDLVMetaData)).EndInit();
            this.TabPageData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FDLVData)).EndInit();
            this.PanelFormGripper.ResumeLayout(false);
            this.PanelFormGripper.PerformLayout();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.TabControl TabControlBig
        {
            get { return this.TabControl; }
            set { this.TabControl = value; }
        }


        /// <summary>
        /// Sets the event handlers of this form to the client area.
        /// </summary>
        private void SetMeasurementsEditorEventHandler()
        {
            foreach (System.Windows.Forms.ListView listView in ListViews)
            {
                listView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ItemSelectionChanged);
                listView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUpUpdate);
            }

            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            
            InitDataTableEventHandling();
        }

        /// <summary>
        /// Remove the event handlers of this form from the client area.
        /// </summary>
        private void RemoveMeasurementsEditorEventHandler()
        {
            foreach (System.Windows.Forms.ListView listView in ListViews)
            {
                listView.ItemSelectionChanged -= new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ItemSelectionChanged);
                listView.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnKeyUpUpdate);
            }

            this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.FormClosed -= new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
        }

        #endregion
    }
}
