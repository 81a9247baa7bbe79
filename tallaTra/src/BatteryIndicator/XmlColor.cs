/*
 * Converts colours to and from HTML colour strings for serialization; any string ColorTranslator
 * cannot parse falls back to light green rather than throwing.
 */
using System.Drawing;

namespace tallaTra.BatteryIndicator
{
    /// <summary>
    /// To allow color serialization
    /// </summary>
    public class XmlColor
    {
        public static Color FromXml(string xml)
        {
            var color = Color.LightGreen;
            try
            {
                color = ColorTranslator.FromHtml(xml);
            }
            catch (System.Exception)
            {
                color = Color.LightGreen;
            }
            return color;
        }

        public static string ToXml(Color color)
        {
            return ColorTranslator.ToHtml(color);
        }
    }
}
