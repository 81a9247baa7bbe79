/*
 * Converts a color to gray with weighted red, green and blue, and returns a color equal to
 * Color.Transparent unchanged.
 */
namespace tallaTra.ToggleSwitch
{
    public static class GraphicsExtensionMethods
    {
        public static System.Drawing.Color ToGrayScale(this System.Drawing.Color originalColor)
        {
            if (originalColor.Equals(System.Drawing.Color.Transparent))
            {
                return originalColor;
            }

            // Example: pure red gives (int)76.245 = 76. The result is fully opaque.
            int grayScale =
                (int)((originalColor.R * .299) +
                    (originalColor.G * .587) +
                    (originalColor.B * .114));

            return System.Drawing.Color.FromArgb(grayScale, grayScale, grayScale);
        }
    }
}
