using System.Windows.Forms;

namespace mpNetDragDrop
{
    /// <summary>
    /// State of the modifier keys during a drag.
    /// </summary>
    public static class CNetKeyboard
    {
        public static bool IsControlDown()
        {
            return (Control.ModifierKeys & Keys.Control) == Keys.Control;
        }
    }
}
