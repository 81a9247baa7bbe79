/*
 * Handles recorder and setup rows in the project browser: exporting a recorder overview through an
 * x86 COM library, optionally rewriting the header ID lines of the resulting .uff file from a
 * sibling .csv, adding recorder files to the project database, renaming rows, starting processing
 * tools on selected recorders, and registering recorder paths with the overview-file watcher.
 * Adding recorders runs as a task whose continuation re-posts itself to the UI thread before
 * merging the returned tables into VMPDB.ViewModel and refreshing the tree. The static actions
 * share the form's static state (Instance, TreeView, DataRowCurr). The DataRow overloads of
 * ActionRename and ActionActivateSetups set DataRowCurr before delegating. Most setup actions
 * forward to EventAny with the entry for the current tab page and context menu item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Numerics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using BrightIdeasSoftware;

using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using static ELSAVIO.Common.PBCfg;
using ELSAVIO.ProjectBrowser.Enums;
using ELSAVIO.ProjectBrowser.Properties;

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        #region Private-Methods
        /// <summary>
        /// Reads the full path from the focused row, has the COM library generate a one-page
        /// overview for it, offers to patch the .uff header lines when a same-named .csv exists,
        /// then reports where the .uff was saved. Exceptions are logged, and the COM object is
        /// released in the finally block.
        /// </summary>
        static void ActionRecordersExportToFile()
        {
            // Declared outside the try block so that the finally block can release the library
            // even when generating the overview throws.
            dynamic cx86Com = null;
            try
            {
                var numOfPages = 1;
                var recDataFile = string.Empty;
                var recInfoFile = string.Empty;

                var listView = Instance.GetFocusedTreeViewOrListView();
                if (listView == null || listView.FocusedObject == null)
                    return;

                // A FastDataListView hands out DataRowView objects, so the underlying Row is
                // taken; other views hold DataRow objects directly.
                var dataRow = (listView is FastDataListView) ? (listView.FocusedObject as DataRowView).Row : listView.FocusedObject as DataRow;
                if (dataRow != null)
                {
                    recDataFile = (string)dataRow[RecordersColumns._FullPathName.ToString()];
                }

                if (!string.IsNullOrEmpty(recDataFile))
                {
                    cx86Com = CNetComFunctions.CreateX86ComLibrary("UnManagedMeasurementSqlite.Layer", out var comReturnValue);
                    cx86Com.GenerateRecorderOverview(recDataFile, numOfPages);
                }

                // Holds only the file name without directory or extension: for C:\data\run1.sot it
                // is "run1", so the check below looks for C:\data\run1.csv.
                string recorderFileFullPathWithoutExtension = Path.GetFileNameWithoutExtension(recDataFile);

                if (File.Exists(Path.Combine(Path.GetDirectoryName(recDataFile), recorderFileFullPathWithoutExtension + ".csv")))
                {
                    if (MessageBox.Show("Do you really want to update the Header ID-Lines in " + recorderFileFullPathWithoutExtension +
                    ".uff with the values from " + recorderFileFullPathWithoutExtension + ".csv", "Binary UFF export", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        ReplaceHeaderlinesInUFF(recDataFile);
                    }
                }

                // Example: for C:\data\run1.sot the message names "run1.uff" and, on a new line,
                // "C:\data".
                MessageBox.Show(Instance, string.Format("The file \"{0}\" was saved to{2}\"{1}\".", Path.ChangeExtension(Path.GetFileName(recDataFile), ".uff"), Path.GetDirectoryName(recDataFile), Environment.NewLine), "File saved", MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 330, nameof(ActionRecordersExportToFile));
            }
            finally
            {
                if (cx86Com != null)
                {
                    CNetComFunctions.ReleaseX86ComLibrary(cx86Com);
                    cx86Com = null;
                }
            }
        }

        /// <summary>
        /// Loads the .csv into a map from a header ID line to four replacement lines, then copies
        /// the .uff into a .ufftemp file block by block, substituting the four lines that follow
        /// any header line matching a key. When copying stops without an explicit abort, the
        /// original .uff is deleted and the temporary file takes its name.
        /// </summary>
        static void ReplaceHeaderlinesInUFF(string recorderFile)
        {
            try
            {
                string uffINFile = Path.ChangeExtension(recorderFile, ".uff");
                string uffOutFile = Path.ChangeExtension(recorderFile, ".ufftemp");
                string csvFile = Path.ChangeExtension(recorderFile, ".csv");

                Dictionary<string, string[]> idLineToUpdate = new Dictionary<string, string[]>();

                // open comma separated file
                string[] csv;
                // FileShare.ReadWrite lets the .csv be read even while another process holds it
                // open for writing.
                using (var fsCSV = new FileStream(csvFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var sr = new StreamReader(fsCSV, Encoding.Default))
                {
                    // StringSplitOptions.None keeps empty entries, for example one after a
                    // trailing newline, and the loop below skips them.
                    csv = sr.ReadToEnd().Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                }
                // select seperator in csv
                char sep = ',';
                // Only the first line decides the separator, and a semicolon wins when both
                // characters appear.
                if (csv[0].Contains(";"))
                    sep = ';';
                else if (csv[0].Contains(","))
                    sep = ',';
                    
                foreach (string line in csv)
                {
                    if (line == string.Empty)
                    {
                        continue; 
                    }
                    // Example: "Acc1;Title;;Point 3;Dir X" with ';' gives the key "Acc1" and the
                    // replacements {"Title", "", "Point 3", "Dir X"}. The empty entry later keeps
                    // the original second line.
                    string[] unitDesc = line.Split(new char[] { sep });
                    // A line with more than five fields is logged but still stored, using its
                    // first five fields.
                    if (unitDesc.Length > 5)
                    {
                        Logger.Error("CSV file is not valid:\r\n\r\n" + csvFile + "\r\n\r\nIn this line\r\n" + line);
                    }
                    // Dictionary.Add throws on a repeated key. The outer catch then logs it before
                    // any .uff stream has been opened, so no file is changed.
                    idLineToUpdate.Add(unitDesc[0], new string[] { unitDesc[1], unitDesc[2], unitDesc[3], unitDesc[4], });
                }

                // read binary uff file
                using (FileStream fsUFF = new FileStream(uffINFile, FileMode.Open, FileAccess.Read))
                using (FileStream fsUFFOut = new FileStream(uffOutFile, FileMode.Create, FileAccess.Write))
                {
                    string lastInLine = string.Empty;
                    int line = 0;
                    string[] newID;
                    int bytesToRead = 0;
                    bool foundError = false;

                    // The file must start with a "    -1" line, or nothing is copied. The
                    // temporary file has already been created by this point, so it is removed and
                    // the input is kept.
                    lastInLine = ReadLineFromBinaryFile(fsUFF);
                    if (!lastInLine.Equals("    -1"))
                    {
                        Logger.ErrorWithMessageBox("UFF-input file is invalid", "Error");
                        foundError = true;
                        fsUFFOut.Dispose();
                        File.Delete(uffOutFile);
                        return;
                    }

                    // Setting foundError inside the loop ends copying normally, and the temporary
                    // file then replaces the input. Only the two explicit returns discard the
                    // temporary file.
                    while (!foundError)   // line counter of decoded uff file
                    {
                        line++;   // end of file means error here
                        if (line > 1 && line < 14)
                        {
                            lastInLine = ReadLineFromBinaryFile(fsUFF);
                            if (string.IsNullOrEmpty(lastInLine))
                                break;
                        }
                        if (line == 1)   // line 2 is start of dataset following with -1
                        {
                            WriteLineToBinaryFile(fsUFFOut, lastInLine);
                        }
                        else if (line == 2)   // line 3 is start of dataset 58 followed by header
                        {
                            WriteLineToBinaryFile(fsUFFOut, lastInLine);
                            // The twelve characters starting at offset 31 of the dataset line give
                            // the length of the binary part. Example: "        4096" gives 4096,
                            // because int.Parse accepts the leading spaces. Non-numeric text
                            // throws and is logged by the outer catch.
                            bytesToRead = int.Parse(lastInLine.Substring(31, 12));   // read number of characters for following binary data set
                        }
                        else if (line == 3)   // line 4 is header line
                        {
                            // The trimmed header line is the lookup key, so padding in the file
                            // does not matter.
                            if (idLineToUpdate.ContainsKey(lastInLine.Trim()))
                            {
                                newID = idLineToUpdate[lastInLine.Trim()];
                                WriteLineToBinaryFile(fsUFFOut, lastInLine);
                                for (int i = 0; i < 4; i++)  // read four overwritten lines
                                {
                                    lastInLine = ReadLineFromBinaryFile(fsUFF);
                                    line++;
                                    if (string.IsNullOrEmpty(newID[i]))
                                        WriteLineToBinaryFile(fsUFFOut, lastInLine);
                                    else
                                        WriteLineToBinaryFile(fsUFFOut, newID[i].PadRight(80));
                                }
                            }
                        }
                        else if (line < 14)
                        {
                            WriteLineToBinaryFile(fsUFFOut, lastInLine);
                        }
                        else  // copy the binary uff part
                        {
                            byte[] bytesPartRead = new byte[bytesToRead];

                            fsUFF.Read(bytesPartRead, 0, bytesToRead);
                            fsUFFOut.Write(bytesPartRead, 0, bytesToRead);
                            // The two bytes after the binary data are skipped, and an empty line
                            // (just Environment.NewLine) is written in their place.
                            fsUFF.ReadByte();
                            fsUFF.ReadByte();
                            WriteLineToBinaryFile(fsUFFOut, "");
                            lastInLine = ReadLineFromBinaryFile(fsUFF);
                            if (lastInLine.Equals("    -1"))
                            {
                                WriteLineToBinaryFile(fsUFFOut, lastInLine);

                                lastInLine = ReadLineFromBinaryFile(fsUFF);
                                if (lastInLine.Equals("    -1"))
                                {
                                    bytesToRead = 0;
                                    line = 0;
                                }
                                else
                                    foundError = true; ;
                            }
                            else if (lastInLine.Equals(""))
                                foundError = true;
                            else
                            {
                                // Any other text means the block boundary is wrong: the temporary
                                // file is discarded and the original .uff stays untouched.
                                Logger.ErrorWithMessageBox("End of block not found in UFF file.", "Error");
                                fsUFFOut.Dispose();
                                File.Delete(uffOutFile);
                                return;
                            }
                        }
                    }

                }

                // The input must be deleted first, because File.Move does not overwrite an
                // existing file.
                File.Delete(uffINFile);
                File.Move(uffOutFile, uffINFile);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 504, nameof(ReplaceHeaderlinesInUFF));
            }
        }

        /// <summary>
        /// Reads byte by byte, mapping each byte to one char, until CR LF, which is consumed but
        /// not returned. A CR followed by another byte keeps both and also ends the line. At the
        /// end of the file it returns whatever was read, which is "" when nothing was. Example:
        /// bytes 20 20 20 20 2D 31 0D 0A return "    -1".
        /// </summary>
        static string ReadLineFromBinaryFile(FileStream fsInput)
        {
            StringBuilder line = new StringBuilder();
            int nextChar;

            while ((nextChar = fsInput.ReadByte()) != -1)
            {
                if (nextChar.Equals(13))
                {
                    int store = nextChar;
                    nextChar = fsInput.ReadByte();
                    if (nextChar.Equals(10))
                        break;
                    else
                    {
                        line.Append((char)store);
                        line.Append((char)nextChar);
                        break;
                    }
                }
                else
                {
                    line.Append((char)nextChar);
                }
            }

            return line.ToString();
        }

        /// <summary>
        /// Appends Environment.NewLine and writes UTF-8. ASCII text therefore round-trips byte for
        /// byte with ReadLineFromBinaryFile, while characters above 127 take more than one byte.
        /// </summary>
        static void WriteLineToBinaryFile(FileStream fsOutput, string line)
        {
            byte[] bytesLine = Encoding.UTF8.GetBytes(line + Environment.NewLine);
            fsOutput.Write(bytesLine, 0, bytesLine.Length);
        }

        /// <summary>
        /// Feeds a control character through the form's own OnKeyPress handler with a null sender,
        /// so refreshing runs the same path as the keyboard shortcut handled there.
        /// </summary>
        static void ActionRefresh()
        {
            Instance.OnKeyPress(null, new KeyPressEventArgs('\u0012'));
        }

        static void ActionSaveAndRefreshSilent()
        {
            Instance.ProjectBrowserSaveAndReset(false);
        }

        /// <summary>
        /// Keeps only selected DataRows from the Recorders table. OfType&lt;string&gt; drops path
        /// values that are not strings, such as DBNull.
        /// </summary>
        static List<string> GetSelectedRecorderFilenames()
        {
            return TreeView.SelectedObjects
                .OfType<DataRow>()
                .Where(x => x.Table.TableName == Table.Recorders.ToString())
                .Select(x => x[RecordersColumns._FullPathName.ToString()])
                .OfType<string>()
                .ToList();
        }
        #endregion

        #region AddRecordings
        /// <summary>
        /// Starts the asynchronous add. OnAnyOptionAddRecorders receives the finished task and
        /// handles success, fault or cancellation.
        /// </summary>
        void OperationAddRecordersOnProjectDatabaseContentAsync(string pathDatabase, string[] pathRecorderFiles, string workspaceId)
        {
            OpRecorder.OperationAddRecorderToProjectDatabaseAsync(pathDatabase, pathRecorderFiles, workspaceId).ContinueWith(OnAnyOptionAddRecorders, TaskContinuationOptions.None);
        }

        void OnAnyOptionAddRecorders(Task<Tuple<Dictionary<string, OperationState>, DataSet>> task)
        {
            // On a background thread the method re-posts itself through BeginInvoke and returns,
            // so everything below runs on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Task<Tuple<Dictionary<string, OperationState>, DataSet>>>(OnAnyOptionAddRecorders), task);
                return;
            }
            // A continuation normally receives a finished task, so the else branch only logs an
            // unexpected state.
            if (task.IsCompleted)
            {
                switch (task.Status)
                {
                    case TaskStatus.RanToCompletion:
                        OnOperationAddRecordersRanToCompletion(task);
                        break;
                    case TaskStatus.Faulted:
                        OnOperationAddRecordersFaulted(task);
                        break;
                    case TaskStatus.Canceled:
                        Logger.Info("Task.Status.Canceled' is currently ignored (i.e. not implemented).");
                        break;
                }
            }
            else
                Logger.Warn(string.Format("Task.Status is not 'IsCompleted' but '{0}'.", task.Status));
        }

        void OnOperationAddRecordersFaulted(Task<Tuple<Dictionary<string, OperationState>, DataSet>> task)
        {
            var ex = task.Exception;
            // The inner exception's full text becomes the message body and the aggregate
            // exception's message becomes the caption.
            MessageBox.Show(MainWin32Window.Get(), ex.InnerException.ToString(), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Item1 maps each recorder file to its OperationState, and Item2 holds the new Recorders
        /// and RecsExerGroup rows. Rows are merged only if at least one file succeeded, but the
        /// summary of AlreadyAdded and Failure states runs in every case.
        /// </summary>
        void OnOperationAddRecordersRanToCompletion(Task<Tuple<Dictionary<string, OperationState>, DataSet>> task)
        {
            var treeListView = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);

            if (task.Result.Item1.ContainsValue(OperationState.Success))
            {
                treeListView.BeginUpdate();

                foreach (var key in new string[] { Table.Recorders.ToString(), Table.RecsExerGroup.ToString() })
                {
                    DataTable dataTableSource = task.Result.Item2.Tables[key];
                    DataTable dataTableTarget = VMPDB.ViewModel.Tables[key];

                    // Rows are copied by value through ItemArray into the view-model tables.
                    // MasterSet is then applied to every row of the target table, not just the new
                    // ones, before AcceptChanges marks them unchanged.
                    dataTableSource.Rows.OfType<DataRow>().ToList().ForEach(x => { dataTableTarget.Rows.Add(x.ItemArray); });
                    dataTableTarget.Rows.OfType<DataRow>().ToList().ForEach(x => { PBCfg.MasterSet(x); });

                    dataTableTarget.AcceptChanges();
                }
                treeListView.EndUpdate();

                // Reassigning Roots after EndUpdate rebuilds the tree so that the merged rows
                // appear.
                treeListView.Roots = VMPDB.TreeGetRoot();

                Instance.ToReferenceDatabaseAddedOrModifiedDataRows(TagSelectedTree, nameof(OnOperationAddRecordersRanToCompletion));
            }
            OnAddRecordersRanToCompletionNoSuccess(task.Result.Item1);
        }

        /// <summary>
        /// Example: states {Success, AlreadyAdded, Failure, Failure} produce "1 recorder file
        /// already available..." and, on the next line, "2 recorder files could not be added...".
        /// If both counts are zero, no box is shown.
        /// </summary>
        void OnAddRecordersRanToCompletionNoSuccess(Dictionary<string, OperationState> operationStateOnFile)
        {
            int countOperationStateAlreadyAdded =
                operationStateOnFile
                .Values
                .Where(x => x == OperationState.AlreadyAdded)
                .Count();

            int countOperationStateFailure =
                operationStateOnFile
                .Values
                .Where(x => x == OperationState.Failure)
                .Count();

            // both zero ==> return
            if (countOperationStateAlreadyAdded == 0 && countOperationStateFailure == 0)
                return;

            var message = new StringBuilder();
            if (countOperationStateAlreadyAdded != 0)
                message.AppendFormat("{0} recorder file{1} already available in the project database."
                , countOperationStateAlreadyAdded
                , countOperationStateAlreadyAdded == 1 ? string.Empty : "s"
                    );

            if (countOperationStateFailure != 0)
            {
                if (countOperationStateAlreadyAdded != 0)
                    message.AppendLine();

                message.AppendFormat("{0} recorder file{1} could not be added to the project database."
                , countOperationStateFailure
                , countOperationStateFailure == 1 ? string.Empty : "s"
                    );
            }

            MessageBox.Show(MainWin32Window.Get()
                , message.ToString()
                , "Adding link(s) to recording"
                , MessageBoxButtons.OK
                , MessageBoxIcon.Exclamation
                , MessageBoxDefaultButton.Button1
                );
        }
        #endregion

        #region Recorder-Actions
        static void ActionRecordersProcessSetup()
        {
            Component.RecordersProcessSetup(PBCfg.ColumnValueAsString(DataRowCurr, RecordersColumns._FullPathName.ToString()));
        }

        static void ActionRecordersProcessExecute()
        {
            var fileList = new List<string>();
            // Only rows that have a _FullPathName column and whose extension, lower-cased,
            // contains "sot" are collected, so ".SOT" qualifies. If none qualify, nothing is
            // started.
            foreach (DataRow recDataRow in TreeView.SelectedObjects as ArrayList)
            {
                if (recDataRow.Table.Columns.Contains("_FullPathName"))
                {
                    string rec_fileName = recDataRow[RecordersColumns._FullPathName.ToString()].ToString();
                    if (!String.IsNullOrEmpty(rec_fileName) && Path.GetExtension(rec_fileName).ToLower().Contains("sot"))
                    {
                        fileList.Add(rec_fileName);
                    }
                }
            }

            if (fileList.Count > 0)
            {
                Component.RecordersProcessExecute(fileList.ToArray());
            }
        }

        static void ActionRecordersRPMExtractor()
        {
            // Only the first selected recorder is passed on; with no selection nothing is started.
            var fileNames = GetSelectedRecorderFilenames();
            var fileName = string.Empty;

            if (fileNames != null && fileNames.Count > 0)
                fileName = fileNames[0];

            if (!string.IsNullOrEmpty(fileName))
                Component.RecordersRPMExtractor(fileName);
        }

        public void RecorderOverviewFilesWatcherAddToAndCreateIfConfigured()
        {
            // Registers every recorder path in the view model with the watcher, with
            // RefreshRecorderOverviewFileSizeColumn as the callback. When the option is set,
            // overview files are created for all of them.
            var paths = VMPDB.ViewModel.Tables[Table.Recorders.ToString()]
                .Rows
                .OfType<DataRow>()
                .Select(x => (string)x[RecordersColumns._FullPathName.ToString()])
                .ToList();

            foreach (var path in paths)
                RecorderOverviewFilesWatcher.Instance.Add(path, RefreshRecorderOverviewFileSizeColumn);

            if (XMLUse.Current.OptionAutoCreateRecorderOverviewFile)
            {
                CreateOverviewFiles(paths);
            }
        }

        public void RecorderOverviewFilesWatcherAddToAndCreateIfConfigured(string aRecorderPath)
        {
            // For a single path, an overview file is created only when the watcher reports that
            // the path was newly added.
            if (RecorderOverviewFilesWatcher.Instance.Add(aRecorderPath, RefreshRecorderOverviewFileSizeColumn) == true)
            {
                if (XMLUse.Current.OptionAutoCreateRecorderOverviewFile)
                {
                    CreateOverviewFiles(new List<string> { aRecorderPath } );
                }
            }
        }
        #endregion

        #region RenameRow
        static void ActionRename()
        {
            // Returns without editing when no column is bound to _Name. Otherwise it starts an
            // in-place edit of that column on the focused item.
            var col = ListViewOrTreeView.Columns.OfType<OLVColumn>().ToList().Where(x => x.AspectName == ColumnsCommonlyUsed._Name.ToString()).FirstOrDefault();
            if (col == null)
                return;

            ListViewOrTreeView.StartCellEdit((OLVListItem)ListViewOrTreeView.FocusedItem, ListViewOrTreeView.Columns.IndexOf(col));
        }

        internal static OperationState ActionRename(DataRow aDataRow, string aNewName)
        {
            // DataRowCurr is shared static state, set here so that later actions see the renamed
            // row; the rename targets the master database.
            DataRowCurr = aDataRow;
            return ProjectBrowserForm.Instance.OperationRename(VMPDB.DatabaseMaster, DataRowCurr, aNewName);
        }

        /// <summary>
        /// Runs synchronously and returns the rename state. Any exception is logged and shown, and
        /// the method returns Failure.
        /// </summary>
        OperationState OperationRename(string pathDatabase, DataRow aDataRow, string aNewName)
        {
            try
            {
                var taskRenameRow = OpRename.OperationRenameToProjectDatabase(this, pathDatabase, aDataRow, aNewName);
                OnRenameRanToCompletion(taskRenameRow);
                return taskRenameRow.Item1;
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Failed to rename column value '{0}'", PBCfg.ColumnValueName(aDataRow)), ex);
                OnRenameFaulted(ex);
                return OperationState.Failure;
            }
        }

        void OnRenameFaulted(Exception ex)
        {
            MessageBox.Show(MainWin32Window.Get(), ex.Message, "Rename failed", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        void OnRenameRanToCompletion(Tuple<OperationState, DataRow> result)
        {
            // Uses the tree of the currently selected tab, identified by TagSelectedTree.
            var treeListView = Cfg.TabPagePanelTreeListView(TagSelectedTree);

            if (result.Item1 == OperationState.Success)
            {
                treeListView.BeginUpdate();

                // Committing the row makes its new name the current unchanged value; the tree is
                // then rebuilt and re-sorted so the row moves into its sorted position.
                result.Item2.AcceptChanges();

                treeListView.EndUpdate();

                treeListView.Roots = VMPDB.TreeGetRoot();
                treeListView.Sort();

                Instance.ToReferenceDatabaseAddedOrModifiedDataRows(TagSelectedTree, nameof(OnRenameRanToCompletion));
            }
            OnRenameRanToCompletionNoSuccess(result.Item1);
        }

        void OnRenameRanToCompletionNoSuccess(OperationState operationStateRename)
        {
            // Only Failure shows a message; any other non-success state passes silently.
            if (operationStateRename == OperationState.Failure)
            {
                var message = new StringBuilder();
                message.AppendFormat("Failed to rename ...");
                MessageBox.Show(MainWin32Window.Get()
                    , message.ToString()
                    , "Adding New Workspace"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Exclamation
                    , MessageBoxDefaultButton.Button1
                    );
            }
        }
        #endregion

        #region Setups
        static void ActionNewSetups()
        {
            // Performs whatever action is registered for the current tab page and context menu
            // item; the same pattern serves the other forwarding setup actions.
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }

        static void ActionImportSetups()
        {
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }

        static void ActionExportSelectedSetup()
        {
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }

        static void ActionActivateSetups()
        {
            // Activation is refused while an acquisition is running. The null checks avoid
            // touching Acquisition when no component or manager exists.
            if (Component != null && Component.Manager != null && Component.Manager.Acquisition.IsRunning) {
                MessageBox.Show(Resources.FunctionNotAvailableWhileAcquisitionRunning, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The tab pages are refreshed and the default setup applied only when the database
            // task reports success.
            if (!PDB.Instance.DoTask(TasksToPerform.SetDefaultSetup, DataRowCurr))
                return;

            Instance.RefreshTabsPagesAddingNewSetups();
            SetDefaultSetup(DataRowCurr);
        }

        public static void ActionActivateSetups(DataRow aDataRow )
        {
            // Sets the shared current row, which the parameterless overload reads.
            DataRowCurr = aDataRow;

            ActionActivateSetups();
        }

        static void ActionSaveCurrentSetup()
        {
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }

        static void ActionExportCurrentSetup()
        {
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }
        #endregion
    }
}
