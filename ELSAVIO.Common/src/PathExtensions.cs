namespace ELSAVIO.Common
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using ELSAVIO.Common.Logging;


    /// <summary>
    /// Extension methods for path/file
    /// </summary>
    public static class PathExtensions
    {
        /// <summary>
        /// Built on first read and then cached in the field below. It holds the system's invalid
        /// file name characters plus the three extra characters listed in the method.
        /// </summary>
        private static HashSet<char> InvalidFilenameChars
        {
            get
            {
                if (_invalidFilenameChars != null)
                    return _invalidFilenameChars;

                _invalidFilenameChars = new HashSet<char>();
                foreach (var x in Path.GetInvalidFileNameChars())
                {
                    if (!_invalidFilenameChars.Contains(x))
                        _invalidFilenameChars.Add(x);
                }

                // The apostrophe is added here so that it gets its typographic replacement below,
                // like the double quote and the slash.
                var others = new char[] { '\"', '\'', '/' };
                foreach (var x in others)
                {
                    if (!_invalidFilenameChars.Contains(x))
                        _invalidFilenameChars.Add(x);
                }

                return _invalidFilenameChars;
            }
        }
        private static HashSet<char> _invalidFilenameChars;

        /// <summary>
        /// Generates a valid filename either by removing invalid characters or 
        /// replacing them with the provided character
        /// </summary>
        /// <param name="text">The filename text</param>
        /// <param name="replacement">The character to use as replacement for the invalid characters. 
        /// If null then the invalid chars are removed</param>
        /// <returns></returns>
        public static string ToValidFilename(this string text, char? replacement = '_')
        {
            // Only the file name part is cleaned. The folder part is kept as given. If nothing is
            // invalid, the original text is returned unchanged.
            var sb = new StringBuilder(text.Length);

            var invalidChars = PathExtensions.InvalidFilenameChars;
            int split = text.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar });
            string folder = text.Substring(0, split + 1);
            string filename = text.Substring(split + 1);

            // Set to true once any invalid character is found. Only then is a new path built.
            bool everythingWasFine = false;
            for (int i = 0; i < filename.Length; i++)
            {
                var c = filename[i];
                if (invalidChars.Contains(c))
                {
                    everythingWasFine = true;
                    // A null replacement gives '\0', which the check below drops, so invalid
                    // characters are removed. Quote, apostrophe and slash always get look-alike
                    // characters, even when replacement is null.
                    var repl = replacement.GetValueOrDefault();
                    if (c == '"')
                    {
                        repl = '”';
                    }
                    else if (c == '\'')
                    {
                        repl = '’';
                    }
                    else if (c == '/')
                    {
                        repl = '⁄';
                    }
                    if (repl != 0)
                        sb.Append(repl);
                }
                else
                {
                    sb.Append(c);
                }
            }

            // An empty result, from an empty name or from every character being removed, returns
            // "_" without the folder.
            if (sb.Length == 0)
            {
                return "_";
            }

            if (everythingWasFine)
            {
                filename = sb.ToString();
                // A text with no folder gives an empty folder, so only the name is returned.
                // For example, "C:\Data\Bob's.txt" becomes "C:\Data\Bob’s.txt".
                return folder + filename;
            }

            return text;
        }

        /// <summary>
        /// Doubles ampersands so Windows Forms labels and menus show them literally instead of as
        /// mnemonic markers.
        /// </summary>
        public static string ToCaption(this string text)
        {
            return text.Replace("&", "&&");
        }

        /// <summary>
        /// Gets the analyzer temp path as %LocalAppdata%\ExampleVendor\Analyzer\.
        /// </summary>
        /// <returns></returns>
        public static string GetAnalyzerTempPath()
        {
            // CreateDirectory also creates missing parent folders. The trailing backslash lets
            // callers append a file name directly.
            var dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "ExampleVendor\\Analyzer");

            if (!Directory.Exists(dataPath))
                Directory.CreateDirectory(dataPath);

            dataPath = dataPath + @"\";
            return dataPath;
        }
    }
}
