/*
 * Standard-style button that shows a band caption; its click asks the outlook bar stored in the
 * tag info to select the band at the stored index.
 */
using System;

namespace tallaTra
{
    internal class mpBandButton : System.Windows.Forms.Button
    {
        private mpBandTagInfo bti;

        public mpBandButton(string caption, mpBandTagInfo bti)
        {
            this.Text = caption;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.Visible = true;
            this.bti = bti;
            this.Click += SelectBand;
        }

        void SelectBand(object sender, EventArgs e)
        {
            bti.outlookBar.SelectBand(bti.index);
        }
    }
}
