/*
 * Runs the project browser's recorder actions: it makes a recorder file through an out-of-process
 * COM host, links recorder files picked in a dialog to a workspace, and creates or deletes the
 * ".sov" overview files beside the selected recorder files. The static current row DataRowCurr
 * decides the target workspace. If the row comes from the projects table, its primary key is used;
 * otherwise the workspace id is read from the row. ActionCreateOverviewFiles deletes existing
 * overviews before CreateOverviewFiles runs, because generation skips any recorder that already
 * has a ".sov" file.
 */
namespace ELSAVIO.ProjectBrowser
{
    using ELSAVIO.Common;
    using ELSAVIO.Common.Database;
    using ELSAVIO.Common.Enums;
    using ELSAVIO.Common.Logging;
    using pelsaVio;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Linq;
    using System.Windows.Forms;
    using System.IO.MemoryMappedFiles;

    public partial class ProjectBrowserForm
    {
        /// <summary>
        /// Starts a host process, has it create a layer object, and calls MakeRecorder, which
        /// reports success and writes a recorder file name into txt by reference. That file is then
        /// linked to the current workspace. Cleanup releases the COM objects and then kills the
        /// host process by its id.
        /// </summary>
        private static void ActionMakeRecording()
        {
            Stopwatch stopWatch = new Stopwatch();

            dynamic mpimport = null;
            string txt = string.Empty;
            dynamic migrierImportLibrary = null;
            // Stays -1 when the host was never created, which makes the kill step below do
            // nothing.
            int pid = -1;

            try
            {
                stopWatch.Restart();
                migrierImportLibrary = CNetComFunctions.CreateActiveXExe("MpDllHoster.Application");
                if (migrierImportLibrary != null)
                {
                    // Read before any other call, so the host can still be killed if Create or
                    // MakeRecorder throws.
                    pid = migrierImportLibrary.pid;
                    mpimport = migrierImportLibrary.Create("UnManagedMeasurementSqlite.Layer");
                    Logger.Trace($"CreateLibrary: {stopWatch.Elapsed:c}");
                    stopWatch.Restart();

                    // The named 100-byte mapping stays open while MakeRecorder runs and the link
                    // is added, and is disposed when this block ends.
                    using (MemoryMappedFile mmf = MemoryMappedFile.CreateNew("2c0a072f-9847-447e-8bdb-a63018a6e6d9", 100))
                    {
                        if (mpimport.MakeRecorder(ref txt))
                        {
                            Logger.Trace($"MakeRecorder: {stopWatch.Elapsed:c}");

                            // Example: a row from the projects table gives its primary key, while
                            // a row from the workspaces table gives the id read by GetWorkspaceId.
                            string workspaceId = DataRowCurr.Table.TableName == Table.Projects.ToString() ?
                                                    PBCfg.ColumnValuePrimaryKey(DataRowCurr) : // projects table
                                                    PBCfg.GetWorkspaceId(DataRowCurr); // workspaces table

                            List<string> RecorderFiles = new List<string>();
                            RecorderFiles.Add(txt);

                            stopWatch.Restart();
                            // The list holds exactly one name, so AddRecorderLink runs once.
                            foreach (string aRecorderFileName in RecorderFiles)
                            {
                                Component.AddRecorderLink(workspaceId, new List<string>() { aRecorderFileName });
                            }
                            Logger.Trace($"AddRecorderLink: {stopWatch.Elapsed:c}");
                            stopWatch.Stop();
                        }
                        else
                        {
                            MessageBox.Show("Could not generate a recorder link from the selected measurement(s), please check your data first", "Make Recording", MessageBoxButtons.OK);
                            Logger.Debug($"could not generate a recorder link from the selected measurement(s), please check your data first.");
                        }
                    }
                }
            }
            finally
            {
                // The layer object is closed and released before the host that created it.
                if (mpimport != null)
                {
                    mpimport.Close();
                    CNetComFunctions.ReleaseX86ComLibrary(mpimport);
                    mpimport = null;
                }
                if (migrierImportLibrary != null)
                {
                    CNetComFunctions.ReleaseActiveXExe(migrierImportLibrary);
                    migrierImportLibrary = null;
                }
            }

            // Runs after the finally block, so the process is killed only after its COM objects
            // are released. GetProcessById throws if the process is already gone, and that
            // exception is swallowed along with any other.
            try
            {
                if (pid != -1)
                {
                    Process process = System.Diagnostics.Process.GetProcessById(pid);
                    if (process != null && !process.HasExited)
                    {
                        process.Kill();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When a project row is selected, a new workspace is created and becomes DataRowCurr, so
        /// the chosen recorders attach to that workspace. A null result ends the action without
        /// showing the dialog.
        /// </summary>
        private static void ActionAddRecorders()
        {
            if (PBCfg.IsAProjectsDataTable(DataRowCurr))
            {
                DataRowCurr = Instance.OperationAddWorkspace(VMPDB.DatabaseMaster, true);

                if (DataRowCurr == null)
                {
                    return;
                }
            }

            // AddRecorderOK is passed as the callback that receives the dialog as its sender.
            FileDialogs.OpenFileDialog(FileDialogsType.AddLinkToRecording, AddRecorderOK);
        }

        /// <summary>
        /// Computes the workspace id on the calling thread and then links the files on a background
        /// task. Each file that links successfully is registered with the overview files watcher,
        /// so its file size column can be refreshed.
        /// </summary>
        private static void AddRecorderOK(object sender, CancelEventArgs e)
        {
            OpenFileDialog dialog = sender as OpenFileDialog;
            Logger.Debug($"Adding recorder file(s): {string.Join(", ", dialog.FileNames)}");

            string workspaceId = DataRowCurr.Table.TableName == Table.Projects.ToString() ?
                                    PBCfg.ColumnValuePrimaryKey(DataRowCurr) : // projects table
                                    PBCfg.GetWorkspaceId(DataRowCurr); // workspaces table

            // Copies the selected names so the task works on its own list.
            List<string> RecorderFiles = new List<string>(dialog.FileNames.ToList());

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach (string aRecorderFileName in RecorderFiles)
                    {
                        WaitingWindow.SetTitleTextAndShow("Adding recorder link...", aRecorderFileName);

                        if (Component.AddRecorderLink(workspaceId, new List<string>() { aRecorderFileName }))
                        {
                            RecorderOverviewFilesWatcher.Instance.Add(aRecorderFileName, Instance.RefreshRecorderOverviewFileSizeColumn);
                        }
                    }
                    WaitingWindow.Hide();
                }
                catch (OperationCanceledException)
                {
                }
            },
            CancellationToken.None);
        }

        /// <summary>
        /// Deleting first means every selected recorder gets a fresh overview.
        /// </summary>
        private static void ActionCreateOverviewFiles()
        {
            ActionDeleteOverviewFiles();
            CreateOverviewFiles(GetSelectedRecorderFilenames());
        }

        /// <summary>
        /// Does nothing for a null or empty list. Generation runs under previewCreationLock, so
        /// only one caller at a time uses the COM recorder object created for that call.
        /// </summary>
        private static void CreateOverviewFiles(List<string> aListOfRecorderFiles)
        {
            if (aListOfRecorderFiles == null || !aListOfRecorderFiles.Any())
            {
                return;
            }

            LibWorkspace.IRecorder rec = null;
            try
            {
                lock (previewCreationLock)
                {
                    rec = (LibWorkspace.CRecorder)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("89E1C0DB-8829-4A08-A86E-3BEEEC79F233")));

                    foreach (string recorderfile in aListOfRecorderFiles)
                    {
                        // Example: "run1.rec" is processed only if it exists and "run1.sov" does
                        // not.
                        if (File.Exists(recorderfile) && !File.Exists(Path.ChangeExtension(recorderfile, ".sov")))
                        {
                            Logger.Info($"Creating overview for {recorderfile}.");
                            // The file is held in the watcher's lazy events only while its
                            // overview is generated. A COMException is logged but not rethrown, so
                            // the removal below still runs for that file.
                            RecorderOverviewFilesWatcher.Instance.LazyEventsAdd(recorderfile);
                            try
                            {
                                rec.GenerateRecorderOverview(recorderfile, 0);
                            }
                            catch (COMException comEx)
                            {
                                Logger.Info(comEx.Message);
                            }
                            RecorderOverviewFilesWatcher.Instance.LazyEventsRemove(recorderfile);
                            Logger.Info($"Created overview for {recorderfile}.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged and rethrown, and the finally block still releases
                // the recorder object.
                Logger.Error(ex.Message);
                throw;
            }
            finally
            {
                if (rec != null)
                {
                    CNetComFunctions.ReleaseX86ComLibrary(rec);
                    rec = null;
                }
            }
        }

        /// <summary>
        /// Removes the ".sov" file next to each selected recorder, if one exists, and returns at
        /// once when nothing is selected.
        /// </summary>
        private static void ActionDeleteOverviewFiles()
        {
            List<string> aListOfRecorderFiles = GetSelectedRecorderFilenames();
            if (!aListOfRecorderFiles.Any())
            {
                return;
            }

            // Holds the last file attempted, so the log lines below can name it.
            string overviewFile = string.Empty;
            try
            {
                foreach (string recorderFile in aListOfRecorderFiles)
                {
                    overviewFile = Path.ChangeExtension(recorderFile, ".sov");
                    if (File.Exists(overviewFile))
                    {
                        File.Delete(overviewFile);
                    }
                }
            }
            catch (Exception ex)
            {
                // The first exception stops the loop, so later overview files are not attempted.
                Logger.Error($"Failed to delete overview file '{Path.GetFileName(overviewFile)}'", ex);
            }
            finally
            {
                Logger.Trace($"Deleted overview file '{Path.GetFileName(overviewFile)}'");
            }
        }
    }
}
