/*
 * Normalizes a signal name so that it carries a Tacho prefix with fixed capitalization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ELSAVIO.Common
{
    public class TachoMethods
    {
        private static string ReplaceAt(string str, int index, int length, string replace)
        {
            return str.Remove(index, Math.Min(length, str.Length - index))
                    .Insert(index, replace);
        }

        /// <summary>
        /// A name starting with tacho in any case has its first five characters rewritten as Tacho,
        /// so TACHO1 gives Tacho1; any other name is wrapped, so Speed gives Tacho(Speed).
        /// </summary>
        public static string UpdateName(string name)
        {
            bool doAnything = true;
            Match match = Regex.Match(name, @"^Tacho(.*)", RegexOptions.IgnoreCase);

            if (match != null && match.Success) doAnything = false;

            if (doAnything)
                return string.Format("Tacho(" + name + ")");
            else
                return ReplaceAt(name, 0, 5, "Tacho");
        }

    }
}
