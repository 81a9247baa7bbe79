using System;
using System.Diagnostics;
using System.Windows.Forms;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.ProjectBrowser.Services.VibMeasApplication
{
    /// <summary>
    /// Where a window opened for dropped files is docked.
    /// </summary>
    public enum DockWindows
    {
        DockTop,
    }

    /// <summary>
    /// Opens files dropped from outside on the project browser, each with the program that its
    /// file type is associated with.
    /// </summary>
    public class Main
    {
        public void RunWithAssociationPreferences(string[] fileNames, string callerGuid, DockWindows dockWindows, IWin32Window owner)
        {
            foreach (string fileName in fileNames ?? new string[0])
            {
                try
                {
                    Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }
    }
}
