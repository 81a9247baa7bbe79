// XML escaping of texts: lorbeVio's setups write and read their texts in XML through this pair.
namespace ELSAVIO.Common
{
    public static partial class InputValidator
    {
        /// <summary>
        /// Writes the XML special characters &amp; &lt; &gt; " ' as their escape sequences.
        /// </summary>
        public static string ReplaceXmlSpecialCharacterToEscapeSequence(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")
                       .Replace("\"", "&quot;").Replace("'", "&apos;");
        }

        /// <summary>
        /// Turns the escape sequences written by ReplaceXmlSpecialCharacterToEscapeSequence back
        /// into the characters.
        /// </summary>
        public static string ReplaceXmlEscapeSequenceToSpecialCharacter(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"")
                       .Replace("&apos;", "'").Replace("&amp;", "&");
        }
    }
}
