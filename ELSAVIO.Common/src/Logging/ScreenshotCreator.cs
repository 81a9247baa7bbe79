using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELSAVIO.Common.Logging
{
    /// <summary>
    /// Takes a picture of the screen the cursor is on (Logger saves it beside the log on errors).
    /// </summary>
    public class ScreenshotCreator
    {
        /// <summary>
        /// Returns the screenshot, or null when none can be taken.
        /// </summary>
        public Bitmap CreateScreenshotAndReturnImage()
        {
            try
            {
                var bounds = Screen.FromPoint(Cursor.Position).Bounds;
                var image = new Bitmap(bounds.Width, bounds.Height);
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
