namespace ELSAVIO.Common
{
    /// <summary>
    /// Text left before the markup of an XML string (a byte order mark, decoded in whatever
    /// encoding, or padding).
    /// </summary>
    public static class CNetPreamble
    {
        /// <summary>
        /// Returns the text from its first '&lt;' on; text without markup is returned as it is.
        /// </summary>
        public static string RemoveIfAny(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            int start = text.IndexOf('<');
            return start > 0 ? text.Substring(start) : text;
        }
    }
}
