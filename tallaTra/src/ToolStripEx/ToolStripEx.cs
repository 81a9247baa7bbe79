using System.Windows.Forms;

namespace tallaTra.ToolStripEx
{
    // Inherit from ToolStrip
    public class ToolStripEx : System.Windows.Forms.ToolStrip
    {
        private bool _clickThrough = true;       // New Property

        //New Property to indicate whether any messages should be passed-through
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
            // The base runs first so the answer it chose can be checked.
            base.WndProc(ref m);

            //Respond to Mouseactivate in the WinProc
            if (ClickThrough)
            {
                const int WM_MOUSEACTIVATE = 0x0021;
                // Only a plain activate answer is swapped; any other answer the base chose is kept
                // as is.
                if (m.Msg == WM_MOUSEACTIVATE)
                    if (m.Result == (System.IntPtr)(/*MA_ACTIVATE*/ 2))
                        m.Result = (System.IntPtr)(/*MA_NOACTIVATE*/ 1);
            }

        }
    }
}
