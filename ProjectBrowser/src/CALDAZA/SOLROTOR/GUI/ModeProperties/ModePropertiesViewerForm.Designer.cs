using BrightIdeasSoftware;
using tallaTra.ToolStripEx;
using System.ComponentModel;
using System.Windows.Forms;
using ELSAVIO.ProjectBrowser.Properties;


namespace CALDAZA.SOLROTOR.GUI.ModeProperties
{
    // In the Designer.cs all the stuff is done manually to have better control over the runtime GUI

    partial class ModePropertiesViewerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region GUI Variables

        // FastDataListViews
        private FastDataListView FDLVShapes;
        private FastDataListView FDLVParticipations;

        // ToolStrip
        private ToolStripEx ToolStrip;
        private ToolStripButton ToolStripButtonClose;
        private ToolStripButton ToolStripButtonHelp;

        // TabControl and associated TabPages
        private TabControl TabControl;
        private TabPage TabPageShapes;
        private TabPage TabPageParticipations;

        // Panel
        private Panel PanelFormGripper;

        #endregion

        #region GUI Methods

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ModePropertiesViewerForm));
            ToolStrip = new ToolStripEx();
            ToolStripButtonClose = new ToolStripButton();
            ToolStripButtonHelp = new ToolStripButton();
            TabControl = new TabControl();
            TabPageShapes = new TabPage();
            FDLVShapes = new FastDataListView();
            TabPageParticipations = new TabPage();
            FDLVParticipations = new FastDataListView();
            PanelFormGripper = new Panel();
            ToolStrip.SuspendLayout();
            TabControl.SuspendLayout();
            TabPageShapes.SuspendLayout();
            ((ISupportInitialize)(FDLVShapes)).BeginInit();
            TabPageParticipations.SuspendLayout();
            ((ISupportInitialize)(FDLVParticipations)).BeginInit();
            PanelFormGripper.SuspendLayout();
            SuspendLayout();
            // 
            // ToolStrip
            // 
            ToolStrip.Dock = DockStyle.Bottom;
            ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            ToolStrip.Items.AddRange(new ToolStripItem[] {  ToolStripButtonClose, ToolStripButtonHelp });
            ToolStrip.Location = new System.Drawing.Point(0, 335);
            ToolStrip.Margin = new Padding(0, 2, 0, 0);
            ToolStrip.MinimumSize = new System.Drawing.Size(0, 30);
            ToolStrip.Name = "ToolStrip";
            ToolStrip.RenderMode = ToolStripRenderMode.Professional;
            ToolStrip.RightToLeft = RightToLeft.Yes;
            ToolStrip.Size = new System.Drawing.Size(766, 30);
            ToolStrip.TabIndex = 1;
            ToolStrip.Text = "ToolStrip";
            // 
            // ToolStripButtonClose
            // 
            ToolStripButtonClose.Image = global::ELSAVIO.ProjectBrowser.Properties.Resources.checkmark_16;
            ToolStripButtonClose.ImageScaling = ToolStripItemImageScaling.None;
            ToolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            ToolStripButtonClose.Margin = new Padding(0, 0, 5, 0);
            ToolStripButtonClose.Name = "ToolStripButtonClose";
            ToolStripButtonClose.Size = new System.Drawing.Size(62, 30);
            ToolStripButtonClose.Text = "Close";
            ToolStripButtonClose.TextImageRelation = TextImageRelation.TextBeforeImage;
            ToolStripButtonClose.ToolTipText = "Close";
            ToolStripButtonClose.Click += ToolStripButtonSaveAndClose_Click;
            // 
            // ToolStripButtonHelp
            // 
            ToolStripButtonHelp.Alignment = ToolStripItemAlignment.Right;
            ToolStripButtonHelp.Image = global::ELSAVIO.ProjectBrowser.Properties.Resources.help_16;
            ToolStripButtonHelp.ImageScaling = ToolStripItemImageScaling.None;
            ToolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            ToolStripButtonHelp.Margin = new Padding(0, 0, 5, 0);
            ToolStripButtonHelp.Name = "ToolStripButtonHelp";
            ToolStripButtonHelp.RightToLeft = RightToLeft.Yes;
            ToolStripButtonHelp.Size = new System.Drawing.Size(58, 30);
            ToolStripButtonHelp.Text = "Help";
            ToolStripButtonHelp.TextImageRelation = TextImageRelation.TextBeforeImage;
            ToolStripButtonHelp.ToolTipText = "Help";
            ToolStripButtonHelp.Click += ToolStripButtonHelp_Click;
            // 
            // TabControl
            // 
            TabControl.Controls.Add(TabPageShapes);
            TabControl.Controls.Add(TabPageParticipations);
            TabControl.Dock = DockStyle.Fill;
            TabControl.ItemSize = new System.Drawing.Size(48, 25);
            TabControl.Location = new System.Drawing.Point(0, 0);
            TabControl.Margin = new Padding(4);
            TabControl.Name = "TabControl";
            TabControl.SelectedIndex = 0;
            TabControl.Size = new System.Drawing.Size(766, 335);
            TabControl.TabIndex = 0;
            TabControl.SelectedIndexChanged += HandleTabControl_SelectedIndexChanged;
            TabControl.KeyDown += KeyDown;
            TabControl.PreviewKeyDown += PreviewKeyDown;
            // 
            // TabPageShapes
            // 
            TabPageShapes.Controls.Add(FDLVShapes);
            TabPageShapes.Location = new System.Drawing.Point(4, 29);
            TabPageShapes.Name = "TabPageShapes";
            TabPageShapes.Size = new System.Drawing.Size(758, 302);
            TabPageShapes.TabIndex = 0;
            TabPageShapes.Text = "Shapes";
            TabPageShapes.UseVisualStyleBackColor = true;
            // 
            // FDLVShapes
            // 
            FDLVShapes.Activation = System.Windows.Forms.ItemActivation.OneClick;
            FDLVShapes.AutoGenerateColumns = false;
            FDLVShapes.CellEditUseWholeCell = false;
            FDLVShapes.DataSource = null;
            FDLVShapes.Dock = DockStyle.Fill;
            FDLVShapes.FullRowSelect = true;
            FDLVShapes.GridLines = true;
            FDLVShapes.Location = new System.Drawing.Point(0, 0);
            FDLVShapes.Name = "FDLVShapes";
            FDLVShapes.ShowGroups = false;
            FDLVShapes.Size = new System.Drawing.Size(758, 302);
            FDLVShapes.TabIndex = 1;
            FDLVShapes.UseCompatibleStateImageBehavior = false;
            FDLVShapes.View = System.Windows.Forms.View.Details;
            FDLVShapes.VirtualMode = true;
            // 
            // TabPageParticipations
            // 
            TabPageParticipations.Controls.Add(FDLVParticipations);
            TabPageParticipations.Location = new System.Drawing.Point(4, 29);
            TabPageParticipations.Name = "TabPageParticipations";
            TabPageParticipations.Size = new System.Drawing.Size(758, 302);
            TabPageParticipations.TabIndex = 1;
            TabPageParticipations.Text = "Participations";
            TabPageParticipations.UseVisualStyleBackColor = true;
            // 
            // FDLVParticipations
            // 
            FDLVParticipations.AutoGenerateColumns = false;
            FDLVParticipations.CellEditUseWholeCell = false;
            FDLVParticipations.DataSource = null;
            FDLVParticipations.Dock = DockStyle.Fill;
            FDLVParticipations.FullRowSelect = true;
            FDLVParticipations.GridLines = true;
            FDLVParticipations.Location = new System.Drawing.Point(0, 0);
            FDLVParticipations.Name = "FDLVParticipations";
            FDLVParticipations.ShowGroups = false;
            FDLVParticipations.Size = new System.Drawing.Size(758, 302);
            FDLVParticipations.TabIndex = 1;
            FDLVParticipations.UseCompatibleStateImageBehavior = false;
            FDLVParticipations.UseNotifyPropertyChanged = true;
            FDLVParticipations.View = System.Windows.Forms.View.Details;
            FDLVParticipations.VirtualMode = true;
            // 
            // PanelFormGripper
            // 
            PanelFormGripper.BackColor = System.Drawing.Color.Transparent;
            PanelFormGripper.Controls.Add(TabControl);
            PanelFormGripper.Controls.Add(ToolStrip);
            PanelFormGripper.Dock = DockStyle.Fill;
            PanelFormGripper.Location = new System.Drawing.Point(0, 0);
            PanelFormGripper.Name = "PanelFormGripper";
            PanelFormGripper.Size = new System.Drawing.Size(766, 365);
            PanelFormGripper.TabIndex = 2;
            // 
            // ModePropertiesViewerForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(766, 365);
            Controls.Add(PanelFormGripper);
            FormBorderStyle = FormBorderStyle.None;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "ModePropertiesViewerForm";
            Text = "Mode Properties";
            TopMost = true;
            ToolStrip.ResumeLayout(false);
            ToolStrip.PerformLayout();
            TabControl.ResumeLayout(false);
            TabPageShapes.ResumeLayout(false);
            ((ISupportInitialize)(FDLVShapes)).EndInit();
            TabPageParticipations.ResumeLayout(false);
            ((ISupportInitialize)(FDLVParticipations)).EndInit();
            PanelFormGripper.ResumeLayout(false);
            PanelFormGripper.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
