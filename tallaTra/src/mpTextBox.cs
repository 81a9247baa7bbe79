/*
 * Text box that joins the given parent at construction and, while ClickThrough is true (the
 * default), answers every WM_MOUSEACTIVATE with MA_NOACTIVATE so a click does not activate its
 * window.
 */
using System.Windows.Forms;

namespace tallaTra
{
    public class mpTextBox : TextBox
    {
        private bool _clickThrough = true;       // New Property

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="parent"></param>
        public mpTextBox(Control parent)
        {
            this.Parent = parent;
        }

        public bool ClickThrough
        {
            get
            {
                return _clickThrough;
            }
            set
            {
                _clickThrough = value;
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (ClickThrough)
            {
                const int WM_MOUSEACTIVATE = 0x0021;
                if (m.Msg == WM_MOUSEACTIVATE)
                    m.Result = (System.IntPtr)(/*MA_NOACTIVATE*/ 1);
            }

        }

    }


}
