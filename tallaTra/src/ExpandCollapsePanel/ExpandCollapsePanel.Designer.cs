#pragma warning disable 1591
namespace tallaTra.ExpandCollapsePanel
{
    using System.Drawing;
    using System.Windows.Forms;

    partial class ExpandCollapsePanel
    {
        private System.ComponentModel.IContainer components = null;
        private ExpandCollapseButton btnExpandCollapse;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnExpandCollapse = new ExpandCollapseButton();

            this.SuspendLayout();

            // ExpandCollapseButton
            this.btnExpandCollapse.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.btnExpandCollapse.BackColor = SystemColors.HighlightText;
            this.btnExpandCollapse.IsExpanded = true;
            this.btnExpandCollapse.Location = new System.Drawing.Point(3, 3);
            this.btnExpandCollapse.MaximumSize = new System.Drawing.Size(0, 40);
            this.btnExpandCollapse.Name = "btnExpandCollapse";
            this.btnExpandCollapse.Orientation = Orientation.Horizontal;
            this.btnExpandCollapse.Size = new System.Drawing.Size(19, 29);
            this.btnExpandCollapse.TabIndex = 0;

            this.BackColor = SystemColors.ButtonHighlight;

            this.ResumeLayout(false);
        }
    }
}
#pragma warning restore 1591
