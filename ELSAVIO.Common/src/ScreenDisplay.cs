using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Keeps restored window positions on a connected screen.
    /// </summary>
    public static class ScreenDisplay
    {
        /// <summary>
        /// Returns the location when it lies on one of the screens, else the top left corner of
        /// the primary screen's working area.
        /// </summary>
        public static Point ValidateScreenLocationVisible(Point location)
        {
            if (Screen.AllScreens.Any(s => s.WorkingArea.Contains(location)))
                return location;
            return Screen.PrimaryScreen.WorkingArea.Location;
        }
    }
}
