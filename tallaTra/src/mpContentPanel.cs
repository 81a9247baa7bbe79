/*
 * Abstract panel base for band contents, visible from construction, holding an outlookBar
 * reference.
 */
namespace tallaTra
{
    public abstract class mpContentPanel : System.Windows.Forms.Panel
    {
        public mpContentPanel()
        {
            Visible = true;
        }

        public mpOutlookBar outlookBar;
    }
}
