using System.Windows.Forms;

namespace tallaTra
{
    /// <summary>
    /// Outlook-style bar: a stack of band panels (a caption button over its content) of which one
    /// is open at a time.
    /// </summary>
    public class mpOutlookBar : Panel
    {
        /// <summary>
        /// Opens the band at index: every band shows its button, only the selected one also its
        /// content, which takes the height the other buttons leave.
        /// </summary>
        public void SelectBand(int index)
        {
            int buttonHeight = 0;
            int bandCount = 0;
            foreach (Control band in Controls)
            {
                if (band.Controls.Count > 0)
                {
                    buttonHeight = band.Controls[0].Height;
                    bandCount++;
                }
            }

            int top = 0;
            for (int i = 0; i < Controls.Count; i++)
            {
                Control band = Controls[i];
                if (band.Controls.Count == 0) continue;
                int height = buttonHeight;
                if (i == index) height = ClientSize.Height - (bandCount - 1) * buttonHeight;
                band.SetBounds(0, top, ClientSize.Width, height);
                band.Controls[0].SetBounds(0, 0, ClientSize.Width, buttonHeight);
                for (int c = 1; c < band.Controls.Count; c++)
                {
                    band.Controls[c].Visible = (i == index);
                    band.Controls[c].SetBounds(0, buttonHeight, ClientSize.Width, height - buttonHeight);
                }
                top += height;
            }
        }
    }
}
