using System;
using System.Drawing;
using System.Windows.Forms;

namespace tallaTra
{
    /// <summary>
    /// The image of one icon of an mpIconPanel, centred across the panel in the row its index
    /// gives; a click runs the handler passed in.
    /// </summary>
    public class mpPanelIcon : PictureBox
    {
        public mpPanelIcon(mpIconPanel parent, Image image, int index, EventHandler onClickEvent)
        {
            Image = image;
            Size = image.Size;
            SizeMode = PictureBoxSizeMode.StretchImage;
            Location = new Point((parent.Size.Width - image.Size.Width) / 2, parent.Margin + index * parent.IconSpacing);
            Visible = true;
            Click += onClickEvent;
        }
    }
}
