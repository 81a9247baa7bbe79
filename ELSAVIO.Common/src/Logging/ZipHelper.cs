namespace ELSAVIO.Common.Logging
{
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Collects files and writes them into one zip archive (each under its file name).
    /// </summary>
    public class ZipHelper
    {
        private readonly string zipFileName;
        private readonly List<string> entries = new List<string>();

        public ZipHelper(string zipFileName)
        {
            this.zipFileName = zipFileName;
        }

        /// <summary>
        /// Adds a file; it is read when StartZip writes the archive.
        /// </summary>
        public void AddEntry(string fileName)
        {
            this.entries.Add(fileName);
        }

        /// <summary>
        /// Writes the archive, replacing one of the same name. Files still open for writing (the
        /// log) are read shared.
        /// </summary>
        public void StartZip()
        {
            using (var archive = ZipFile.Open(this.zipFileName, ZipArchiveMode.Create))
            {
                foreach (var fileName in this.entries)
                {
                    using (var source = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (var target = archive.CreateEntry(Path.GetFileName(fileName), CompressionLevel.Optimal).Open())
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }
    }
}
