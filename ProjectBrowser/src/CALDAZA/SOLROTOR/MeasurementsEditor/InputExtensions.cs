using System.Globalization;
using System.Windows.Forms;

namespace mpCommonAssembly
{
    /// <summary>
    /// Checks of the text typed into the measurements editor's number cells, and of the keys
    /// allowed while typing it.
    /// </summary>
    public static class InputExtensions
    {
        /// <summary>
        /// A lone sign fails both parse checks, so it is tested on its own.
        /// </summary>
        public static bool IsSingleSign(this string text)
        {
            return text == "-" || text == "+";
        }

        public static bool IsSinglePlusSign(this string text)
        {
            return text == "+";
        }

        public static bool IsFloatingPointNumber(this string text)
        {
            // InvariantCulture fixes '.' as the decimal separator whatever the user locale. "1.5"
            // and "1e3" pass; "1,5" fails.
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        public static bool IsWholeNumber(this string text)
        {
            // A value outside long fails, so "9223372036854775808" returns false.
            return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
        }

        public static bool IsWholeNumberAllowedChar(this Keys key, bool isControlDown)
        {
            // Control must be up, so Ctrl plus a digit is not taken as typing.
            return IsEditingKey(key, isControlDown)
                || (!isControlDown && ((key >= Keys.D0 && key <= Keys.D9) || (key >= Keys.NumPad0 && key <= Keys.NumPad9)
                    || key == Keys.OemMinus || key == Keys.Subtract || key == Keys.Oemplus || key == Keys.Add));
        }

        public static bool IsFloatingPointNumberAllowedChar(this Keys key, bool isControlDown)
        {
            // Keys.E admits exponent input. Only the period keys are allowed, matching the
            // invariant parse.
            return IsWholeNumberAllowedChar(key, isControlDown)
                || (!isControlDown && (key == Keys.OemPeriod || key == Keys.Decimal || key == Keys.E));
        }

        private static bool IsEditingKey(Keys key, bool isControlDown)
        {
            return key == Keys.Back || key == Keys.Delete || key == Keys.Left || key == Keys.Right || key == Keys.Home || key == Keys.End
                || key == Keys.Tab || key == Keys.Enter || key == Keys.Escape
                || (isControlDown && (key == Keys.A || key == Keys.C || key == Keys.V || key == Keys.X || key == Keys.Z));
        }
    }
}
