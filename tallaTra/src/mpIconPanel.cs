/*
 * Content panel that stacks icons with captions down its width, adding each icon and its label as
 * a pair of child controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace tallaTra
{
    public class mpIconPanel : mpContentPanel
    {
        protected int iconSpacing;
        protected int margin;

        public int IconSpacing
        {
            get
            {
                return iconSpacing;
            }
        }

        /// <summary>
        /// Hides the inherited Control.Margin with an int, which is the top offset used for
        /// captions.
        /// </summary>
        public int Margin
        {
            get
            {
                return margin;
            }
        }

        public mpIconPanel()
        {
            this.margin = 10;
            this.iconSpacing = 57;
            this.BackColor = SystemColors.ControlDark;
            this.AutoScroll = true;
        }


        public void AddIcon(string caption, System.Drawing.Image image, System.EventHandler onClickEvent)
        {
            // Assumes the only children are icon/label pairs. Example: after two AddIcon calls
            // Count is 4, so the new index is 2.
            int index = this.Controls.Count / 2; // div by 2 coz every time we add a caption and an icon - 2 contols a loaded
            mpPanelIcon item = new mpPanelIcon(this, image, index, onClickEvent);
            this.Controls.Add(item);

            mpWordBreakLabel lbl = new mpWordBreakLabel();
            lbl.Text = caption;
            lbl.Visible = true;
            // Label top = margin + image height + index times spacing. Example: a 32-pixel image
            // at index 2 gives 10 + 32 + 114 = 156.
            lbl.Location = new System.Drawing.Point(0, this.margin + image.Size.Height + (index * this.iconSpacing));
            lbl.Size = new System.Drawing.Size(this.Size.Width, 15);
            lbl.TextAlign = ContentAlignment.TopCenter;
            lbl.ForeColor = Color.White;
            lbl.Click += onClickEvent;


            // Set the Control.Tag property in a similar way as for the PictureBox
            lbl.Tag = item;

            this.Controls.Add(lbl);
        }
    }

}
