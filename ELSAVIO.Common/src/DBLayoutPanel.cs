/*
 * Table layout panel with double buffering turned on, which reduces repaint flicker.
 */
using System.Windows.Forms;

namespace ELSAVIO.Common
{
    public class DBLayoutPanel : TableLayoutPanel
    {
        public DBLayoutPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
