// Stand-in for the image manager ActiveX control (AxImageManager): a plain, hidden WinForms
// control holding the icon store. OcxState is kept and ignored.
using System.ComponentModel;
using System.Windows.Forms;
using XtremeCommandBars;

namespace AxXtremeCommandBars
{
    public class AxImageManager : Control, ISupportInitialize
    {
        public AxImageManager()
        {
            Visible = false;
        }

        public AxHost.State OcxState { get; set; }

        public ImageManagerIcons Icons { get; } = new ImageManagerIcons();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
