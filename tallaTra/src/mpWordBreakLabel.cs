using System.Windows.Forms;

namespace tallaTra
{
    /// <summary>
    /// Caption under an icon of an mpIconPanel; it keeps the size it is given, so a long caption
    /// breaks at word boundaries instead of widening the label.
    /// </summary>
    public class mpWordBreakLabel : Label
    {
        public mpWordBreakLabel()
        {
            AutoSize = false;
        }
    }
}
