/*
 * Dialog that reports a missing file named by a recorder link and offers four choices: pick a
 * folder, ignore it once, ignore all, or delete the link. Each button stores its choice in
 * myDialogResult and closes the form. The caller then reads myDialogResult and, for a path choice,
 * selectedPath.
 */
namespace ELSAVIO.ProjectBrowser.RecorderLinkDialog {
    using System.ComponentModel;
    using System.Windows.Forms;
    using ELSAVIO.ProjectBrowser.Enums;


    public class FileNotFoundForm : Form {

        /// <summary>
        /// Name of the file from the recorder link that could not be found.
        /// Passed to <see cref="FileNotFoundForm"/>.
        /// </summary>
        private string currentFile;

        /// <summary>
        /// Choosen path after <button>Select path</button> button has been pressed.
        /// </summary>
        public string selectedPath;
        
        /// <summary>
        /// User interaction result. Selected path or ignore it?
        /// </summary>
        internal FileNotFoundFormResults myDialogResult;

        private System.ComponentModel.IContainer components;
        private tallaTra.ToolStripEx.ToolStripEx toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripbtnSelectPath;
        private System.Windows.Forms.ToolStripButton toolStripbtnIgnore;
        private System.Windows.Forms.ToolStripButton toolStripbtnIgnoreAll;
        private ToolStripButton toolStripbtnDeleteRecorderLink;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator1;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelComment;

        /// <summary>
        /// A null or empty name leaves the label with the text set in InitializeComponent.
        /// </summary>
        public FileNotFoundForm(string strFileName) {
            this.InitializeComponent();
            this.currentFile = strFileName;

            if (!string.IsNullOrEmpty(strFileName)) {
                this.labelComment.Text = "sot-file from recorder link could not be found!"
                    + "\r\n"
                    + "\r\n" + this.currentFile;
            }
        }

        private void HandleBtnSelectPathClick(object sender, System.EventArgs e) {
            var myDial = new FolderBrowserDialog();
            myDial.Description = string.Format("Please select path containing the file:\r\n{0}", this.currentFile);
            myDial.ShowNewFolderButton = false;

            // On Cancel the form stays open so the user can pick another option.
            if (myDial.ShowDialog() != DialogResult.OK) {
                return;
            }

            // selectedPath is assigned only on OK, so for the other results it keeps whatever
            // value it had.
            this.selectedPath = myDial.SelectedPath;
            this.myDialogResult = FileNotFoundFormResults.PathSeleted;
            this.Close();
        }

        /// <summary>
        /// If the form is closed with its window button instead, myDialogResult keeps its default
        /// enum value.
        /// </summary>
        private void HandleBtnIgnoreClick(object sender, System.EventArgs e) {
            this.myDialogResult = FileNotFoundFormResults.Ignore;
            this.Close();
        }

        private void HandleBtnIgnoreAllClick(object sender, System.EventArgs e) {
            this.myDialogResult = FileNotFoundFormResults.IgnoreAll;
            this.Close();
        }

        private void HandleBtnDeleteRecorderLinkClick(object sender, System.EventArgs e) {
            this.myDialogResult = FileNotFoundFormResults.Delete;
            this.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tool strip lays out right to left, so the first item added, Delete recorder link,
        /// ends up at the right edge; each button sets RightToLeft back to No so its own text is
        /// not mirrored.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FileNotFoundForm));
            this.toolStrip = new tallaTra.ToolStripEx.ToolStripEx();
            this.toolStripbtnDeleteRecorderLink = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripbtnIgnoreAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripbtnIgnore = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripbtnSelectPath = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelComment = new System.Windows.Forms.Label();
            this.toolStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripbtnDeleteRecorderLink,
            this.toolStripSeparator2,
            this.toolStripbtnIgnoreAll,
            this.toolStripbtnIgnore,
            this.toolStripSeparator1,
            this.toolStripbtnSelectPath});
            this.toolStrip.Location = new System.Drawing.Point(0, 127);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolStrip.Size = new System.Drawing.Size(454, 25);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripbtnDeleteRecorderLink
            // 
            this.toolStripbtnDeleteRecorderLink.Image = (System.Drawing.Image)(componentResourceManager.GetObject("toolStripbtnDeleteRecorderLink.Image"));
            this.toolStripbtnDeleteRecorderLink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtnDeleteRecorderLink.Name = "toolStripbtnDeleteRecorderLink";
            this.toolStripbtnDeleteRecorderLink.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripbtnDeleteRecorderLink.RightToLeftAutoMirrorImage = true;
            this.toolStripbtnDeleteRecorderLink.Size = new System.Drawing.Size(129, 22);
            this.toolStripbtnDeleteRecorderLink.Text = "Delete recorder link";
            this.toolStripbtnDeleteRecorderLink.Click += new System.EventHandler(this.HandleBtnDeleteRecorderLinkClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripbtnIgnoreAll
            // 
            this.toolStripbtnIgnoreAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripbtnIgnoreAll.Image = (System.Drawing.Image)(componentResourceManager.GetObject("toolStripbtnIgnoreAll.Image"));
            this.toolStripbtnIgnoreAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtnIgnoreAll.Name = "toolStripbtnIgnoreAll";
            this.toolStripbtnIgnoreAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripbtnIgnoreAll.Size = new System.Drawing.Size(60, 22);
            this.toolStripbtnIgnoreAll.Text = "Ignore all";
            this.toolStripbtnIgnoreAll.Click += new System.EventHandler(this.HandleBtnIgnoreAllClick);
            // 
            // toolStripbtnIgnore
            // 
            this.toolStripbtnIgnore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripbtnIgnore.Image = (System.Drawing.Image)(componentResourceManager.GetObject("toolStripbtnIgnore.Image"));
            this.toolStripbtnIgnore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtnIgnore.Name = "toolStripbtnIgnore";
            this.toolStripbtnIgnore.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripbtnIgnore.Size = new System.Drawing.Size(45, 22);
            this.toolStripbtnIgnore.Text = "Ignore";
            this.toolStripbtnIgnore.Click += new System.EventHandler(this.HandleBtnIgnoreClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripbtnSelectPath
            // 
            this.toolStripbtnSelectPath.Image = (System.Drawing.Image)(componentResourceManager.GetObject("toolStripbtnSelectPath.Image"));
            this.toolStripbtnSelectPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtnSelectPath.Name = "toolStripbtnSelectPath";
            this.toolStripbtnSelectPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripbtnSelectPath.Size = new System.Drawing.Size(97, 22);
            this.toolStripbtnSelectPath.Text = "Select path ...";
            this.toolStripbtnSelectPath.Click += new System.EventHandler(this.HandleBtnSelectPathClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelComment, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(454, 127);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelComment.Location = new System.Drawing.Point(3, 0);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(448, 127);
            this.labelComment.TabIndex = 4;
            this.labelComment.Text = "blabla";
            this.labelComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FileNotFoundForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 152);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FileNotFoundForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "sot-file from recorder-link not found";
            this.TopMost = true;
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
