/*
 * Holds the nested helper types of the project browser form and the methods that bring its tree
 * and list views back in line with the SQLite master database after changes. DragAndDropExchange
 * is static state shared by all drag and drop handlers; Reset clears it, and it stays in force
 * until the next reset. The comparers and ModelFilterTreeListView plug into LINQ and
 * ObjectListView filtering, and CaptionMeasurementsEditorOrModePropertiesViewer builds window
 * titles from a row selection. The refresh methods re-read rows through VMPDB and DBH, and they
 * wrap their changes in BeginUpdate/EndUpdate or BlockEvents/UnblockEvents so the views stay quiet
 * while rows change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.Common.IPCM;
using ELSAVIO.Common;
using static ELSAVIO.Common.PBCfg;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using Ipcm = CALDAZA.SOLROTOR.Common.IPCM;
using syraRio;

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        public partial class ActionEventArgs : EventArgs, IDisposable
        {
            private const int CountdownEvents = 1;
            /// <summary>
            /// Pairs the browser section with the action asked for in it, so one property carries
            /// both parts of the request.
            /// </summary>
            public KeyValuePair<Common.Enums.ProjectBrowserSectionType, Common.Enums.ProjectBrowserActionType> KeySectionAction { get; private set; }
            public string FileName { get; private set; }
            public string AnyId { get; private set; }
            public DataRow Row { get; private set; }
            public CountdownEvent CountdownEvent { get; private set; }

            private bool _disposed;
        }
        internal static class DragAndDropExchange
        {
            /// <summary>
            /// The static constructor sets the get-only DragDropEffectExtern, which can only be
            /// assigned here. It then forces a reset, because IsResetAllowed starts as false and a
            /// plain Reset() would do nothing.
            /// </summary>
            static DragAndDropExchange()
            {
                DragDropEffectExtern = DragDropEffects.Copy;
                Reset(true);
            }

            public static DragSource DragSource { get; set; }

            public static DragDropEffects DragDropEffect { get; set; }

            public static string DragSourceType { get; set; }
            public static DataRow DragSourceDataRow { get; set; }
            /// <summary>
            /// Holds -1 after a reset, which means no source row index has been recorded.
            /// </summary>
            public static int DragSourceDataRowIndex { get; set; }

            public static string DropSinkType { get; set; }
            public static DataRow DropSinkDataRow { get; set; }
            /// <summary>
            /// Set to string.Empty, not null, on reset, so readers can test it with string checks
            /// without a null case.
            /// </summary>
            public static string DropSinkIdOfWorkspaceRowOrProjectRow { get; set; }
            public static List<DataRow> DragDropSelectedAndCheckedItems { get; set; }

            /// <summary>
            /// Decides whether a plain Reset() call clears the shared state. Handlers can set it to
            /// false to keep the drag data alive across events until a forced reset.
            /// </summary>
            public static bool IsResetAllowed { get; set; }

            public static DragDropEffects DragDropEffectExtern { get; }

            /// <summary>
            /// A reset always sets IsResetAllowed back to true, so after one forced reset the next
            /// plain Reset() also clears. The non-short-circuit | gives the same result here as ||.
            /// </summary>
            public static void Reset(bool forceReset = false)
            {
                if (IsResetAllowed | forceReset)
                {
                    IsResetAllowed = true;
                    // After a reset the source counts as Extern until a handler inside the form
                    // records its own source.
                    DragSource = DragSource.Extern;
                    DragDropEffect = DragDropEffects.None;
                    DragSourceType = string.Empty;
                    DragSourceDataRow = null;
                    DragSourceDataRowIndex = -1;
                    DropSinkType = string.Empty;
                    DropSinkDataRow = null;
                    DropSinkIdOfWorkspaceRowOrProjectRow = string.Empty;
                    DragDropSelectedAndCheckedItems = null;
                }
            }
        }

        /// <summary>
        /// Treats two rows as equal when they hold equal values in one column, picked by position.
        /// Distinct and similar LINQ calls can then drop rows that share that value.
        /// </summary>
        internal class DataRowAnyComparer : IEqualityComparer<DataRow>
        {
            public DataRowAnyComparer(int anOrdinal)
            {
                this.ordinal = anOrdinal;
            }

            public DataRowAnyComparer()
            {
            }

            /// <summary>
            /// Column position used when the parameterless constructor is called. The position is
            /// taken as is, so a table with fewer columns makes the indexer throw.
            /// </summary>
            private readonly int ordinal = 2;
            private int Ordinal => ordinal;

            public bool Equals(DataRow x, DataRow y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x is null || y is null)
                {
                    return false;
                }

                // Uses the boxed values' own Equals, so a string compares to a string by content,
                // and DBNull compares equal to DBNull.
                return x[Ordinal].Equals(y[Ordinal]);
            }

            public int GetHashCode(DataRow x)
            {
                if (x is null)
                {
                    return 0;
                }

                // The hash comes from the same column value as Equals, which keeps both consistent
                // for hashing collections. A null row hashes to 0.
                return x[Ordinal].GetHashCode();
            }
        }

        internal class DataRowIsCheckedComparer : IEqualityComparer<DataRow>
        {
            public bool Equals(DataRow x, DataRow y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (x is null || y is null)
                {
                    return false;
                }

                return StringComparer.CurrentCultureIgnoreCase.Equals(x, y);
            }

            public int GetHashCode(DataRow x)
            {
                if (x is null)
                {
                    return 0;
                }

                return x.GetHashCode();
            }
        }

        internal class BigIntegerComparer : IEqualityComparer<BigInteger>
        {
            public bool Equals(BigInteger x, BigInteger y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }

                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                {
                    return false;
                }

                return x.Equals(y);
            }

            public int GetHashCode(BigInteger x)
            {
                if (ReferenceEquals(x, null))
                {
                    return 0;
                }

                return x.GetHashCode();
            }
        }

        /// <summary>
        /// ObjectListView model filter whose mode is fixed at construction: the normal tree tabs,
        /// or the recycle bin tab.
        /// </summary>
        internal class ModelFilterTreeListView : IModelFilter
        {
            private bool UseOnRecyleBinTab { get; set; }

            public bool Filter(object model)
            {
                // Models that are not DataRow become null here and go to the row checks as null.
                var dataRow = model as DataRow;
                if (!this.UseOnRecyleBinTab)
                {
                    return Filter(dataRow);
                }
                else
                {
                    return FilterRecycleBin(dataRow);
                }
            }
            private bool Filter(DataRow aDataRow)
            {
                // Detached rows are not in any table, so they are rejected before the visibility
                // checks read their data.
                if ((aDataRow.RowState == DataRowState.Detached)) { return false; }
                // Only rows that belong to the currently selected tree tab pass, and then only
                // rows that are visible and not deleted.
                if (!aDataRow.IsVisibleInTabsPage(ProjectBrowserForm.TagSelectedTree)) { return false; }
                if (!aDataRow.IsVisible()) { return false; }
                if (!aDataRow.IsNotDeleted()) { return false; }
                return true;
            }
            private bool FilterRecycleBin(DataRow aDataRow)
            {
                if ((aDataRow.RowState == DataRowState.Detached)) { return false; }
                if (!aDataRow.IsVisibleInTabsPage(ProjectBrowserForm.TagSelectedTree)) { return false; }
                // In the recycle bin a row must pass both checks, so it shows only when it is
                // deleted itself or still has deleted children.
                if (!aDataRow.IsDeletedOrHasDeletedChildren()) { return false; }
                if (!aDataRow.IsDeletedAndHasChildrenOrHasDeletedChildren()) { return false; }
                return true;
            }

            public ModelFilterTreeListView(bool useOnRecyleBinTab)
            {
                UseOnRecyleBinTab = useOnRecyleBinTab;
            }
        }

        internal static class CaptionMeasurementsEditorOrModePropertiesViewer
        {
            private static string Unknown { get; } = "<Unknown>";
            private static string MultipleNames { get; } = "<Multiple Names>";

            /// <summary>
            /// Row tables that GetCaption accepts. Any other table yields an empty caption.
            /// </summary>
            private static List<string> ValidTables { get; } = new List<string>() { Table.RecorderChannels.ToString(),
                                                                                    Table.Measurements.ToString(),
                                                                                    Table.ModeProperties.ToString()};

            public static string GetCaption(List<DataRow> aListOfDataRows)
            {
                List<string> aListOfIds;

                string projectName = Unknown;
                string workspaceName = Unknown;
                string recorderName = Unknown;

                // The first row alone decides the table, so every row in the list is expected to
                // come from that same table.
                if (aListOfDataRows == null || aListOfDataRows.Count < 1 || !ValidTables.Contains(aListOfDataRows.First().Table.TableName))
                {
                    return string.Empty;
                }

                DataSet dataSet = aListOfDataRows.First().Table.DataSet;
                string tableName = aListOfDataRows.First().Table.TableName;
                List<DataRow> workspaces;

                // Recorder channels carry no workspace id, so the chain runs channel → recorder →
                // workspace. Other tables carry _WorkspaceId directly.
                if (tableName == Table.RecorderChannels.ToString())
                {
                    aListOfIds = aListOfDataRows.Select(x => (string)x[RecorderChannelsColumns._RecorderId.ToString()]).Distinct().ToList();
                    List<DataRow> recorders = dataSet.Tables[Table.Recorders.ToString()].Rows.OfType<DataRow>().Where(x => (aListOfIds.Contains((string)x[RecordersColumns._Id.ToString()]))).ToList();
                    // More than one distinct recorder gives "<Multiple Names>" in place of a
                    // single name.
                    recorderName = (recorders.Count > 1 ) ? MultipleNames : (string)recorders.First()[ProjectsColumns._Name.ToString()];

                    aListOfIds = recorders.Select(x => (string)x[ColumnsCommonlyUsed._WorkspaceId.ToString()]).Distinct().ToList();
                    workspaces = dataSet.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => aListOfIds.Contains((string)x[WorkspacesColumns._Id.ToString()])).ToList();
                }
                else
                {
                    aListOfIds = aListOfDataRows.Select(x => (string)x[ColumnsCommonlyUsed._WorkspaceId.ToString()]).Distinct().ToList();
                    workspaces = dataSet.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => aListOfIds.Contains((string)x[WorkspacesColumns._Id.ToString()])).ToList();
                }
                // No workspace found gives "<Unknown>"; more than one gives "<Multiple Names>".
                // The same rule is applied to projects below.
                workspaceName = (workspaces.Count > 1 ) ? MultipleNames : (string)workspaces.FirstOrDefault()?[WorkspacesColumns._Name.ToString()] ?? Unknown;

                // Projects are found through the workspaces' _ProjectId, so rows spread over
                // several workspaces of one project still give a single project name.
                aListOfIds = workspaces.Select(x => (string)x[WorkspacesColumns._ProjectId.ToString()]).Distinct().ToList();
                List<DataRow> projects = dataSet.Tables[Table.Projects.ToString()].Rows.OfType<DataRow>().Where(x => aListOfIds.Contains((string)x[ProjectsColumns._Id.ToString()])).ToList();
                projectName = (projects.Count > 1 ) ? MultipleNames : (string)projects.FirstOrDefault()?[ProjectsColumns._Name.ToString()] ?? Unknown;

                // The ids are shortened by count. For 1 row: 'M1'. For 2 rows: 'M1', 'M2'. For 5
                // rows: 'M1', ..., 'M5', showing only the first and last ids in list order.
                int count = aListOfDataRows.Count;
                string valuesList;
                if (count == 2)
                {
                    valuesList = string.Format($"'{aListOfDataRows.First()[ColumnsCommonlyUsed._Id.ToString()]}', '{aListOfDataRows.Last()[ColumnsCommonlyUsed._Id.ToString()]}'");
                }
                else if (count > 2)
                {
                    valuesList = string.Format($"'{aListOfDataRows.First()[ColumnsCommonlyUsed._Id.ToString()]}', ..., '{aListOfDataRows.Last()[ColumnsCommonlyUsed._Id.ToString()]}'");
                }
                else
                {
                    valuesList = string.Format($"'{aListOfDataRows.First()[ColumnsCommonlyUsed._Id.ToString()]}'");
                }

                // Example: two Measurements rows M1 and M2 in workspace W of project P give
                // "Measurements Editor [Project 'P': Workspace 'W': Measurements 'M1', 'M2']". For
                // recorder channels, the fourth part also names the recorder and says
                // "RecorderChannel" when only one row is selected.
                return string.Format("{0} [Project '{1}': Workspace '{2}': {3} {4}]",
                    tableName == Table.ModeProperties.ToString() ? "Mode Properties" : "Measurements Editor",
                    projectName,
                    workspaceName,
                    tableName == Table.RecorderChannels.ToString() ? $" Recorder: '{recorderName}' {(count > 1 ? tableName : "RecorderChannel")}: " : count > 1 ? tableName : tableName.ToString(),
                    valuesList);
            }
        }

        #region Dirty and Refresh

        private void RefreshTabsPage(TabPagePanel tabsPage)
        {
            // Without a master database path there is no tree data to load, so the tab is left as
            // it is.
            if (string.IsNullOrEmpty(VMPDB.DatabaseMaster)) { return; }

            try
            {
                TreeListView treeListView = Cfg.TabPagePanelTreeListView(tabsPage);
                // The selection is saved before the roots are replaced and given back after the
                // sort. This keeps the user's selected rows selected across the rebuild.
                IList updatedSelected = treeListView.SelectedObjects;
                treeListView.BeginUpdate();
                treeListView.Roots = VMPDB.TreeGetRoot();
                treeListView.Sort();
                treeListView.SelectedObjects = updatedSelected;
                treeListView.EndUpdate();

                // Runs after the view is rebuilt and passes the caller's name as a tag.
                ToReferenceDatabaseAddedOrModifiedDataRows(tabsPage, "RefreshTabsPage");
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a failed refresh leaves the current view
                // in place.
                Common.Logging.Logger.Error(string.Format("Exception '{0}'", ex.Message), ex);
            }
        }

        private void RefreshTabsPageAndActicateCellEditing(TabPagePanel aTabsPage, string anId)
        {
            RefreshTabsPage(aTabsPage);

            TreeListView treeListView = Cfg.TabPagePanelTreeListView(aTabsPage);
            // Finds the row whose primary key equals anId among the refreshed objects. If no item
            // results, no cell edit is started.
            OLVListItem itemToEdit = treeListView.ModelToItem(treeListView.ObjectsForClustering.OfType<DataRow>().Where(x => (x.ColumnValuePrimaryKey() == anId)).FirstOrDefault());

            if (itemToEdit != null)
            {
                // Opens the editor on column 0 of the item that was found.
                treeListView.StartCellEdit(itemToEdit, 0);
            }
        }

        private void RefreshRecorderOverviewFileSizeColumn(string anOverviewPath)
        {
            if (string.IsNullOrEmpty(anOverviewPath)) { return; }

            // The method can be called from worker threads. Invoke runs it again on the UI thread
            // and waits for it, and the current call returns without touching controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    RefreshRecorderOverviewFileSizeColumn(anOverviewPath);
                }));
                return;
            }
            fdlvRecorders.BeginUpdate();
            var fi = new FileInfo(anOverviewPath);
            // A missing overview file is recorded as size 0.
            long fileSize = fi.Exists ? fi.Length : 0;

            // The recorder row is found by full path: the overview path with its extension changed
            // to .sot. For example, "data\run1.xyz" becomes "data\run1.sot".
            string aRecorderPath = Path.ChangeExtension(anOverviewPath, ".sot");
            // Each matching row's RowState is saved before the file size is written, because
            // writing a value marks an unchanged row as Modified.
            Dictionary<DataRow, DataRowState> recorders = VMPDB.ViewModel.Tables[Table.Recorders.ToString()].Rows.OfType<DataRow>()
                .Where(x => (object.Equals(aRecorderPath, (string)x[RecordersColumns._FullPathName.ToString()])))
                .ToDictionary(x => x, x => x.RowState);
            try
            {
                recorders.ToList().ForEach(x => x.Key[RecordersColumns._FileSize.ToString()] = fileSize);
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error(ex);
            }

            DataTable table = VMPDB.ViewModel.Tables[Table.Recorders.ToString()];

            if ((recorders.Any()))
            {
                using (SQLiteConnection connection = DBH.NewSqliteConnection(VMPDB.DatabaseMaster))
                {
                    connection.Open();
                    using (SQLiteDataAdapter adapter = DBH.CreateSqliteDataAdapter($"select {RecordersColumns._Id}, {RecordersColumns._FullPathName}, {RecordersColumns._FileSize} from [{Table.Recorders}]", connection))
                    {
                        using (SQLiteTransaction transaction = connection.BeginTransaction())
                        {
                            // Writes only the matched recorder rows to the master database in one
                            // transaction.
                            _ = adapter.Update(recorders.Keys.ToArray());
                            transaction.Commit();
                        }
                    }
                    connection.Close();
                }
                try  // no database write here  ->  so no database update update required
                {
                    // AcceptChanges sets every row to Unchanged, which SetAdded and SetModified
                    // need. The saved states are then put back, so rows with other pending edits
                    // stay marked for a later save while the new file size is already stored.
                    recorders.ToList().ForEach(x => x.Key.AcceptChanges());

                    recorders.ToList().Where(x => x.Value == DataRowState.Added).ToList().ForEach(x => x.Key.SetAdded());
                    recorders.ToList().Where(x => x.Value == DataRowState.Modified).ToList().ForEach(x => x.Key.SetModified());
                }
                catch (Exception ex)
                {
                    Common.Logging.Logger.Error("SHOULD NOT HAPPEN.", ex);
                }

                // Runs only when at least one recorder row matched the path.
                DirtyMasterProjectFile();
            }
            fdlvRecorders.EndUpdate();
            // BuildList runs after EndUpdate so the list redraws with the new file sizes.
            fdlvRecorders.BuildList();
        }

        /// <summary>
        /// With isMeasurementId true, anId is a measurement id and isUpdate chooses between
        /// reloading and removing that row. With isMeasurementId false, anId is a workspace id and
        /// all of that workspace's measurements are merged again.
        /// </summary>
        private void RefreshTabsPageUpdateOneMeasurementOrDeleteOneMeasurementOrUpdateMeasurementsOfOneWorkspace(string anId, bool isMeasurementId, bool isUpdate)
        {
            if (string.IsNullOrEmpty(anId) || !VMPDB.ViewModel.Tables.Contains(Table.Measurements.ToString())) { return; }
            Tuple<List<FastDataListView>, Dictionary<FastDataListView, object>> saveStates = null;
            try
            {
                fdlvMeasurements.BeginUpdate();

                // The saved event state is handed back in the finally block. That also runs on the
                // early return for a missing row, so events are always unblocked and EndUpdate is
                // always called once BeginUpdate has run.
                saveStates = BlockEvents();
                if (isMeasurementId)
                {
                    DataTable table = VMPDB.ViewModel.Tables[Table.Measurements.ToString()];
                    // The _Id column position is looked up once, so the row search below does not
                    // look up the column name for every row.
                    int uniqueIdColumnIndex = table.Columns[MeasurementsColumns._Id.ToString()].Ordinal;
                    DataRow dataRowToHandle = table.Rows.OfType<DataRow>().Where(x => (string)x[uniqueIdColumnIndex] == anId).FirstOrDefault();
                    if (dataRowToHandle == null)
                    {
                        Common.Logging.Logger.Warn($"Measurement with Id '{anId}' not found.");
                        return;
                    }
                    if (isUpdate)
                    {
                        UpdateOneMeasurement(dataRowToHandle);
                    }
                    else
                    {
                        DeleteOneMeasurement(dataRowToHandle);
                    }
                }
                else
                {
                    UpdateMeasurementsOfOneWorkspace(anId);
                }
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Error(ex);
            }
            finally
            {
                UnblockEvents(saveStates);
                fdlvMeasurements.EndUpdate();
                TreeViewForceRedraw();
            }
        }
        internal static void DeleteOneMeasurement(DataRow aDataRow)
        {
            // The row is passed on before it is deleted, while its current values can still be
            // read; a deleted row's current values cannot be read.
            Instance.ToReferenceDatabaseSingleDataRow(aDataRow, false, "DeleteOneMeasurement");

            // A row that is already marked deleted is not deleted a second time.
            if (aDataRow.RowState != DataRowState.Deleted)
            {
                aDataRow.Delete();
            }
            // AcceptChanges on a deleted row removes it from its table, so no pending delete
            // remains for a later adapter update.
            aDataRow.AcceptChanges();
        }

        internal static void UpdateOneMeasurement(DataRow aDataRow)
        {
            string anId = (string)aDataRow[MeasurementsColumns._Id.ToString()];
            // Re-reads the row from the master database by its measurement id. Exactly one result
            // is needed; zero or several results only log a warning.
            DataTable recentTableMeasurements = GetDataRowsFromDataTableMeasurements((string)aDataRow[MeasurementsColumns._Id.ToString()], true);
            if (recentTableMeasurements.Rows.Count == 1)
            {
                DataRow aDataRowFromDatabase = recentTableMeasurements.Rows[0];

                if (aDataRow[MeasurementsColumns._Calibrated.ToString()] != aDataRowFromDatabase[MeasurementsColumns._Calibrated.ToString()])
                {
                    // Only the _Calibrated value is taken from the database copy. The other
                    // columns of the in-memory row stay as they are.
                    aDataRow[MeasurementsColumns._Calibrated.ToString()] = aDataRowFromDatabase[MeasurementsColumns._Calibrated.ToString()];
                }
            }
            else
            {
                Common.Logging.Logger.Warn($"DataRow with id '{anId}' not found.");
            }
        }
        internal static void UpdateMeasurementsOfOneWorkspace(string aWorkspaceId)
        {
            DataTable recentTable = GetDataRowsFromDataTableMeasurements(aWorkspaceId, false);

            if (recentTable.Rows.Count > 0)
            {
                // The _DataFile column is removed from the loaded copy before the merge, so that
                // column takes no part in it.
                recentTable.Columns.Remove(MeasurementsColumns._DataFile.ToString());

                // With preserveChanges false, the values loaded from the database replace the
                // current values of the matching view-model rows.
                VMPDB.ViewModel.Tables[Table.Measurements.ToString()].Merge(recentTable, false);
            }
            else
            {
                Common.Logging.Logger.Warn($"DataRow(s) with workspace id '{aWorkspaceId}' not found.");
            }
        }
        internal static DataTable GetDataRowsFromDataTableMeasurements(string anId, bool isMeasurementsId)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection connection = DBH.NewSqliteConnection(VMPDB.DatabaseMaster))
            {
                using (SQLiteDataAdapter adapter = DBH.CreateSqliteDataAdapterBase($"{VMPDB.DataTableSelectStatements[Table.Measurements.ToString()]} where {(isMeasurementsId ? MeasurementsColumns._Id : MeasurementsColumns._WorkspaceId)} = @id", connection))
                {
                    _ = adapter.SelectCommand.Parameters.AddWithValue("@id", anId);
                    // Fill opens the closed connection itself and closes it again, so no explicit
                    // Open is needed here.
                    _ = adapter.Fill(dt);
                }
            }
            return dt;
        }
        #endregion
        #region feedback from mpNETReports


        public void ActionFeedBackFromMeasurementsEditor(ClientData clientData)
        {
            // An empty id list means there is nothing to reload, and the views are not touched.
            if (!clientData.ListOfIds.Any())
            {
                return;
            }
            tlvWorkspaces.BeginUpdate();
            fdlvMeasurements.BeginUpdate();

            VMPDB.UpdateViewModelMeasurements(clientData.ListOfIds);
            // Regroups the workspace the editor reported, passing the same id as both arguments.
            DoRegroupWorkspace(clientData.WorkspaceId, clientData.WorkspaceId);

            IList savedSelected = tlvWorkspaces.SelectedObjects;
            // Clearing the selection and setting it again makes the tree apply the saved selection
            // to the regrouped objects.
            tlvWorkspaces.SelectedObjects = null;
            tlvWorkspaces.SelectedObjects = savedSelected;
            // If none of the saved objects could be selected again, the tree falls back to
            // selecting the workspace row whose Id column equals the reported WorkspaceId. When no
            // Id column exists, the ordinal is -1 and the fallback is skipped.
            if (tlvWorkspaces.SelectedObjects == null || tlvWorkspaces.SelectedObjects.Count == 0)
            {
                int ordinal = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].ColumnOrdinalId();
                if (ordinal != -1)
                {
                    tlvWorkspaces.SelectedObject = tlvWorkspaces.ObjectsForClustering.OfType<DataRow>()
                                                              .Where(x => (x.Table.TableName == Table.Workspaces.ToString()))
                                                              .Where(x => Equals(x.ItemArray[ordinal], clientData.WorkspaceId))
                                                              .FirstOrDefault();
                }
            }

            // The two views end their updates in the reverse order of BeginUpdate.
            fdlvMeasurements.EndUpdate();
            tlvWorkspaces.EndUpdate();
        }
        #endregion
    }
}
