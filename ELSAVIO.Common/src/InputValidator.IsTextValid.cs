// Name check for a text the user typed: pelsaVio calls InputValidator.IsTextValid when a copied setup is named.
using System.Linq;

namespace ELSAVIO.Common
{
    public static partial class InputValidator
    {
        /// <summary>A name the user typed: not blank and without control characters.</summary>
        public static bool IsTextValid(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && !text.Any(char.IsControl);
        }
    }
}
