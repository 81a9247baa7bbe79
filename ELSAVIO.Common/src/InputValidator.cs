using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Checks and cleans numbers and front end numbers the user types.
    /// </summary>
    public static partial class InputValidator
    {
        /// <summary>
        /// True when the text converts to the type in the current culture and fits its range.
        /// </summary>
        public static bool IsValidValue(Type type, string text)
        {
            try
            {
                TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, text);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A front end number is one or more digits.
        /// </summary>
        public static bool IsFrontEndValid(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        public static string RemoveInvalidCharsForFrontEnd(string text)
        {
            return text == null ? text : new string(text.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Keeps the characters of a floating point number: digits, the decimal and group
        /// separators, the exponent and, when allowNegative is set, the signs.
        /// </summary>
        public static string RemoveInvalidCharsForFloatValues(string text, bool allowNegative)
        {
            if (text == null)
                return text;
            var format = CultureInfo.CurrentCulture.NumberFormat;
            string allowed = "eE.," + format.NumberDecimalSeparator + format.NumberGroupSeparator + (allowNegative ? "+-" + format.NegativeSign : "+");
            return new string(text.Where(c => char.IsDigit(c) || allowed.IndexOf(c) >= 0).ToArray());
        }
    }
}
