/*
 * Wait dialog whose progress bar runs as a moving marquee while the form is shown, and is set back
 * to a still continuous bar as the form closes.
 */
using System;
using System.Windows.Forms;

namespace velleNo
{
    /// <summary>
    /// Wait message windows
    /// </summary>
    public partial class FrmStatus : Form
    {
        public FrmStatus()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Form load
        /// </summary>
        private void FrmStatus_Load(object sender, EventArgs e)
        {
            progress.Style = ProgressBarStyle.Marquee;
            progress.MarqueeAnimationSpeed = 30;
        }

        private void FrmStatus_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the marquee animation before the form goes away.
            progress.Style = ProgressBarStyle.Continuous;
            progress.MarqueeAnimationSpeed = 0;
        }

}
}
