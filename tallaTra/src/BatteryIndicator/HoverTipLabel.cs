using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace tallaTra.BatteryIndicator {
    /// <summary>
    /// Hover tip for a control c, placed 35 px right and 15 px below c's top-left corner in c's
    /// parent.
    /// </summary>
    public class HoverTipLabel : Label {
        Thread keepAliveThread;
        Control parentCtrl;
        bool ctrlAdded = false;
        bool mouseOver = false;

        public HoverTipLabel(Control c) {
            this.Text = "";
            this.Top = c.Top + 15;
            this.Left = c.Left + 35;
            this.BackColor = Color.Ivory;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            c.MouseEnter += ShowTip;
            c.MouseLeave += HideTip;
            parentCtrl = c;
        }

        private void ShowTip(object sender, System.EventArgs e) {
            if (!ctrlAdded) {
                // Added to the parent only on the first hover; later hovers just make it visible
                // again.
                this.parentCtrl.Parent.Controls.Add(this);	// add the tip label to the parent control
                this.BringToFront();                        // bring the tipped control self in front
                this.MouseEnter += PersistTrue;	            // if mouse hovers over tooltip, keep it in front...
                this.MouseLeave += PersistFalse;	        // ...but set it to disapear otherwise
            } else {
                this.Visible = true;
            }

            ctrlAdded = true;
        }

        /// <summary>
        /// Text changes are ignored until the tip has been shown and while it is hidden.
        /// </summary>
        public void ShowText(string caption) {
            if (ctrlAdded && this.Visible) {
                this.Text = caption;
            }
        }

        private void HideTip(object sender, System.EventArgs e) {
            // we use a thread to periodically check if mouse hovers over the tooltip holder control
            // if no, make tooltip disapear
            keepAliveThread = new Thread(UpdateVisibility);
            // A new thread starts on every MouseLeave of the tipped control.
            keepAliveThread.Start();
        }

        /// <summary>
        /// The 100 ms pause gives the pointer time to move onto the tip, which sets mouseOver and
        /// keeps it shown.
        /// </summary>
        private void UpdateVisibility() {
            System.Threading.Thread.Sleep(100);
            if (!mouseOver) {
                // When run from the thread started in HideTip, Visible is set on the UI thread.
                if (this.InvokeRequired) {
                    this.BeginInvoke((MethodInvoker)delegate { this.Visible = false; });
                } else {
                    this.Visible = false;
                }
            }
        }

        private void PersistTrue(object sender, System.EventArgs e) {
            mouseOver = true;
        }

        private void PersistFalse(object sender, System.EventArgs e) {
            mouseOver = false;
            UpdateVisibility();
        }
    }
}
