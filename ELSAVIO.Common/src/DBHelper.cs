using System;
using System.Text.RegularExpressions;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Ids of database rows.
    /// </summary>
    public static class DBHelper
    {
        private static readonly Regex GuidPattern = new Regex(@"[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}");

        /// <summary>
        /// A new, unique row id (a Guid as text).
        /// </summary>
        public static string CreateNewId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The id (Guid) held in a value that carries more around it; a value without one is
        /// returned as it is.
        /// </summary>
        public static string ExtractGuid(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            var match = GuidPattern.Match(value);
            return match.Success ? match.Value : value;
        }
    }
}
