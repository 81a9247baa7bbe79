using System;
using System.IO;

namespace ELSAVIO.Common
{
    /// <summary>
    /// File names for files handed between components.
    /// </summary>
    public static class FileAssociation
    {
        /// <summary>
        /// A new, unused file name in the temp folder with the given extension (e.g. ".dat");
        /// the file is not created.
        /// </summary>
        public static string GenerateDummyFilename(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }
    }
}
