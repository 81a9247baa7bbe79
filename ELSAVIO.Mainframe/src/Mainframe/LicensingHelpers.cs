using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// Watches the licence server's file; holds what was read of it when the watch started.
    /// </summary>
    public class LicenseServerFileWatcher : FileSystemWatcher
    {
        public string FilenameHash { get; set; }
        public int FilenamePid { get; set; }
        public string FilenameModifiedDateTime { get; set; }
    }

    /// <summary>
    /// The protected strings of the licensing layer. No decoder is shipped: every string decrypts
    /// to empty, which the callers treat as "cannot be decrypted".
    /// </summary>
    public static class CProtectionString
    {
        public static string Decrypt(string protectedText, string key)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Hash of a file's contents as a hex string.
    /// </summary>
    public static class CNetHashFile
    {
        public const string SHA1 = "SHA1";

        public static string GetHashFromFile(string filename, string algorithm)
        {
            using (HashAlgorithm hash = HashAlgorithm.Create(algorithm))
            using (FileStream stream = File.OpenRead(filename))
            {
                StringBuilder text = new StringBuilder();
                foreach (byte b in hash.ComputeHash(stream)) text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }
    }

    /// <summary>
    /// Error numbers the classes log with.
    /// </summary>
    public static class CErrorHandling
    {
        public enum CErrNumbers
        {
            CLASS_CNetUnManagedLicensing = 1
        }
    }
}
