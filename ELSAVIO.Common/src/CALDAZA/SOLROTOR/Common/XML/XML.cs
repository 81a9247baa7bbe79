/*
 * Helpers around XML and GPX data: IsAsciiXml tests whether stored bytes hold an ASCII XML
 * declaration, GenerateGpxFile writes a track's GPX text from the database to a file and returns
 * its path, and ExportToGpxFile lets the user pick that file through a save dialog.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.Common.XML
{
    using static ELSAVIO.Common.RegistryItem;

    public static class XML
    {
        #region XML As Ascii from stored object

        static private byte[] AsciiPattern { get; } = new byte[] { (byte)'<', (byte)'?', (byte)'x', (byte)'m', (byte)'l' };

        public static bool IsAsciiXml(byte[] arrBytes)
        {
            if (arrBytes is null || arrBytes.Length == 0 || arrBytes.Length < AsciiPattern.Length) { return false; }

            // Only the first '<' is checked, and bytes before it are ignored. Example: a space
            // then <?xml gives true, while <a><?xml gives false.
            var nResult = Array.FindIndex(arrBytes, 0, x => x == AsciiPattern[0]);

            if (nResult == -1) { return false; }

            ++nResult;
            foreach (var chValue in AsciiPattern.Skip(1))
            {
                if (nResult >= arrBytes.Length || chValue != arrBytes[nResult]) { return false; }
                ++nResult;
            }
            return true;
        }

        #endregion

        public static string GenerateGpxFile(string databaseFilename, string trackId, string trackFilename = "")
        {
            string returnFilename = string.Empty;
            bool writing = false;
            try
            {
                string gpx = DBH.GetGpsTrack(databaseFilename, trackId);
                if (string.IsNullOrEmpty(gpx)) { return returnFilename;}
                // Without a target name, a generated .gpx file name is used.
                if (string.IsNullOrWhiteSpace(trackFilename)) { trackFilename = FileAssociation.GenerateDummyFilename(".gpx");}
                writing = true;
                File.WriteAllText(trackFilename, gpx);
                returnFilename = trackFilename;
                trackFilename = string.Empty; // Do not remove it; otherwise the written file would be deleted on a later error!!!
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // A failure before the write leaves any existing file alone, while a failure
                // during the write deletes the target; every failure returns an empty string.
                if (writing && !string.IsNullOrEmpty(trackFilename) && File.Exists(trackFilename)) { File.Delete(trackFilename);}
            }
            return returnFilename;
        }

        public static bool ExportToGpxFile(string databaseFilename, string trackId)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "GPX (*.gpx)|*.gpx";
                dialog.InitialDirectory = UserDataProjectsPath;
                // True means no exception occurred; it is also returned when the dialog is
                // cancelled or no GPX text exists.
                if (dialog.ShowDialog() == DialogResult.OK) { GenerateGpxFile(databaseFilename, trackId, dialog.FileName); }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }
    }
}
