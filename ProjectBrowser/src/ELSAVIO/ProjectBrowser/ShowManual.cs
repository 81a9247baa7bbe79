/*
 * Opens the first PDF in the documentation folder with the shell's associated viewer. A missing
 * folder or a folder with no PDF only logs a warning, and any exception is logged rather than
 * thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// The forms' Help button: opens the manual from the installed documentation folder.
    /// </summary>
    public static class ShowManual
    {
        public static void Show()
        {
            try
            {
                // The sort keeps the choice from depending on the order the file system lists
                // files: with B.pdf and A.pdf present, A.pdf is opened.
                string manual = Directory.Exists(RegistryItem.DocumentationPath)
                    ? Directory.GetFiles(RegistryItem.DocumentationPath, "*.pdf").OrderBy(x => x).FirstOrDefault()
                    : null;
                if (manual == null)
                {
                    Logger.Warn($"No manual found in '{RegistryItem.DocumentationPath}'.");
                    return;
                }
                Process.Start(new ProcessStartInfo(manual) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
