using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using BrightIdeasSoftware;
using ELSAVIO.Common;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using static ELSAVIO.Common.PBCfg;
using System.Data.SQLite;
using Dapper;
using pelsaVio;
using zalteNia;
using lorbeVio;
using mpNetDispatch;

namespace ELSAVIO.ProjectBrowser
{

    #region ************ ViewModel handling ******************

    public partial class VMPDB
    {
        /// <summary>
        /// Aspect getter for the list view's Flags column: yields the row's check state read by
        /// PBCfg.CheckStateGet, so the column holds a CheckState value. An exception from that read
        /// is logged and the method falls through to Indeterminate, the same value returned for
        /// anything that is not a DataRowView or whose row is detached or deleted.
        /// </summary>
        public object ListViewColumnFlagsAspectGetter(object x)
        {
            // The row state is tested before any value is read because ADO.NET throws when the
            // current values of a deleted row are accessed; both conditions must hold before PBCfg
            // is asked.
            if (x is DataRowView dataRowView 
                && dataRowView.Row.RowState != DataRowState.Detached && dataRowView.Row.RowState != DataRowState.Deleted)
            {
                try
                {
                    return PBCfg.CheckStateGet(dataRowView.Row);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            else if (x is DataRowView dr)
            {
                // A view that still wraps a detached or deleted row is only reported at warning
                // level; the caller still receives Indeterminate.
                Logger.Warn("Should not happen: Detached or Deleted Row");
            }            

            return CheckState.Indeterminate;
        }


        public void ListViewColumnFlagsAspectPutter(object x, object newValue)
        {
        }


        /// <summary>
        /// Turns the value handed out by ListViewColumnFlagsAspectGetter into its enum name, so
        /// Checked is shown as the text "Checked"; the cast assumes the aspect is a CheckState.
        /// </summary>
        public string ListViewColumnFlagsAspectToStringConverter(object x)
        {
            return $"{((CheckState)x)}";
        }


        /// <summary>
        /// Check-box putter for the list view: forwards the row behind the DataRowView to
        /// ListViewSetCheckState and returns the requested state unchanged as the putter's result.
        /// </summary>
        public CheckState ListViewCheckStatePutter(object x, CheckState state)
        {
            ListViewSetCheckState((x as DataRowView).Row, state);
            return state;
        }


        /// <summary>
        /// Check-box getter for the list view, guarded like the Flags aspect getter; only live rows
        /// reach ListViewGetCheckState, every other input yields Indeterminate.
        /// </summary>
        public CheckState ListViewCheckStateGetter(object x)
        {
            if (x is DataRowView dataRowView
                && dataRowView.Row.RowState != DataRowState.Detached && dataRowView.Row.RowState != DataRowState.Deleted)
            {
                return ListViewGetCheckState(((DataRowView)x).Row);
            }
            else if (x is DataRowView dr)
            {
                Logger.Warn("Should not happen: Detached or Deleted Row");
            }

            return CheckState.Indeterminate;
        }

        /// <summary>
        /// Returns early when the stored state already equals the request, so repeated clicks or
        /// refreshes do not start a tree propagation. Otherwise the row's own flag is set first,
        /// TreeSetCheckState then pushes the state to the children and recomputes the parents, and
        /// the tree view is redrawn last so it shows the parent states that changed because of a
        /// list-view click.
        /// </summary>
        public void ListViewSetCheckState(DataRow aDataRow, CheckState state)
        {
            if (aDataRow.CheckStateGet() == state) 
                return;
            aDataRow.CheckStateSet(state);
            TreeSetCheckState(aDataRow, state);
            ProjectBrowserForm.Instance.TreeViewForceRedraw();
        }


        /// <summary>
        /// Reads a row's check state through RowCheckState, returning Indeterminate for detached or
        /// deleted rows and when the read throws; the exception is logged with the table name.
        /// </summary>
        public CheckState ListViewGetCheckState(DataRow aDataRow)
        {
            var result = CheckState.Indeterminate;

            if (aDataRow.RowState == DataRowState.Detached || aDataRow.RowState == DataRowState.Deleted)
                return result;

            try
            {
                result = aDataRow.RowCheckState();
            }
            catch (Exception e)
            {
                Logger.Error($"Exception: Table '{aDataRow.Table.TableName}", e);
            }

            return result;
        }



        #region Check State Stuff

        /// <summary>
        /// Cache of project-row check states, keyed by a pair of tab page and the table whose rows
        /// decide the state, and inside that by project database path. Only the workspaces tab
        /// (decided by Workspaces rows) and the geometries tab (decided by Geometries rows) have
        /// entries. DetermineCheckStateOfProjectRow writes it when a project is opened,
        /// RestoreCheckStateOfProjectRows copies it back onto the project rows, and
        /// ProjectUnregister drops a path from both inner dictionaries.
        /// </summary>
        static Dictionary<Tuple<TabPagePanel, Table>, Dictionary<string, CheckState>> LastCheckStateOfProjectRow = 
            new Dictionary<Tuple<TabPagePanel, Table>, Dictionary<string, CheckState>>
            {
                {Tuple.Create(TabPagePanel.ProjectWorkspaces, Table.Workspaces), new Dictionary<string, CheckState>()},
                {Tuple.Create(TabPagePanel.ProjectGeometries, Table.Geometries), new Dictionary<string, CheckState>()}
            };
        

        /// <summary>
        /// Aggregates, for each cached table, the check states of the rows belonging to the project
        /// opened from aDatabasePath into one state for the project row. The project id is found by
        /// matching the path against _FullPathName in Projects; the rows counted are those whose
        /// _ProjectId equals it.
        /// </summary>
        private static void DetermineCheckStateOfProjectRow(string aDatabasePath)
        {
            var projectId = (string)ViewModel.Tables[Table.Projects.ToString()].Rows.OfType<DataRow>()
                .Where(x => Equals((string) x[ProjectsColumns._FullPathName.ToString()], aDatabasePath))
                .Select(x => x[ProjectsColumns._Id.ToString()]).FirstOrDefault();

            foreach (var kv in LastCheckStateOfProjectRow)
            {
                var rows = ViewModel.Tables[kv.Key.Item2.ToString()].Rows.OfType<DataRow>()
                    .Where(x => Equals(x[ColumnsCommonlyUsed._ProjectId.ToString()], projectId)).ToList();
                var totalCount = rows.Count;
                var checkedCount = rows.Where(x => x.IsCheckStateChecked()).Count();
                var indeterminateCount = rows.Where(x => x.IsCheckStateIndeterminate()).Count();
                // Checked needs every row checked, Indeterminate needs at least one indeterminate
                // row when not all are checked, anything else is Unchecked. With 4 rows: 4 checked
                // gives Checked; 2 checked and 0 indeterminate gives Unchecked; 1 checked and 1
                // indeterminate gives Indeterminate. With 0 rows both counts are 0, so the result
                // is Checked.
                var state = totalCount == checkedCount
                                ? CheckState.Checked
                                : indeterminateCount == 0 
                                    ? CheckState.Unchecked 
                                    : CheckState.Indeterminate;

                // Inserts the path on first open and overwrites the earlier value on a later open,
                // so each path keeps a single entry per table.
                if (kv.Value.ContainsKey(aDatabasePath))
                    kv.Value[aDatabasePath] = state;
                else
                    kv.Value.Add(aDatabasePath, state);
            }
        }




        /// <summary>
        /// Copies cached states back onto the Projects rows for the given tab page. A tab page with
        /// no cache entry yields the default pair, whose Key is null, and nothing changes. Rows
        /// whose path has no cached state, or whose state already matches, are left alone; the
        /// others are set with CheckStateSet alone, so no child or parent row is touched.
        /// </summary>
        public static void RestoreCheckStateOfProjectRows(TabPagePanel aTabsPage)
        {
            var rows = ViewModel.Tables[Table.Projects.ToString()].Rows.OfType<DataRow>().ToList();
            var restore = LastCheckStateOfProjectRow.FirstOrDefault(x => x.Key.Item1 == aTabsPage);
            if (restore.Key == null)
                return;

            foreach (var row in rows)
            {
                var dbPath = (string)row[ProjectsColumns._FullPathName.ToString()];
                var state = row.CheckStateGet();
                if (restore.Value.ContainsKey(dbPath) && restore.Value[dbPath] != state)
                    row.CheckStateSet(restore.Value[dbPath]);
            }
        }


        public static void RestoreCheckStateOfSubWorkspaceRows(TabPagePanel aTabsPage)
        {
            // Only the workspaces tab has sub-workspace rows to refresh; for every other tab this
            // is a no-op.
            if (aTabsPage != TabPagePanel.ProjectWorkspaces)
                return;
            // Only visible sub-workspace rows are passed on, and the form's tree handler
            // recomputes their check boxes as if the list view had changed them.
            var rows = ViewModel.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().Where(x => x.IsVisible()).ToList();
            var p = ProjectBrowserForm.Instance;
            p.TreeViewUpdateOnListViewCheckBoxChanging(rows);
        }


        /// <summary>
        /// Forgets the cached project state of one database path in every tab's dictionary; a path
        /// that was never cached is ignored.
        /// </summary>
        private static void RemoveCheckStateOfProjectRow(string aDatabasePath)
        {
            foreach (var kv in LastCheckStateOfProjectRow)
            {
                if (kv.Value.ContainsKey(aDatabasePath))
                    kv.Value.Remove(aDatabasePath);
            }
        }


        /// <summary>
        /// Loads one workspace and the rows hanging off it from the master database into the view
        /// model. The measurements list view is frozen for the whole run and unfrozen in finally,
        /// even after an error. Each table is filled with the rows of that workspace, adjusted in
        /// the view model, written back with Update and then accepted, and the measurement
        /// parameter columns are refreshed at the end.
        /// </summary>
        public void UpdateViewModelAddWorkspaceWithChildRowsOrAddChildRowsToWorkspace(string workspaceId)
        {
            var listView = Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements);
            try
            {
                listView.Frozen = true;
                using (var conn = new SQLiteConnection(DBH.CreateSqliteConnectionString(DatabaseMaster), true))
                {
                    conn.Open();

                    // Workspaces comes first so the parent row is in the view model before the
                    // child tables that refer to it are filled; the remaining tables follow in the
                    // listed order.
                    var tableList = new List<Table>
                    {
                        Table.Workspaces,
                        Table._SubWorkspace,
                        Table._Groups,
                        Table.Measurements,
                        Table.Modes,
                        Table.GPSTracks
                    };

                    // Single quotes in the id are doubled so it can sit inside a quoted SQL
                    // literal: an id a'b becomes a''b. A null id interpolates as an empty string,
                    // giving = ''.
                    var escapedWorkspaceId = workspaceId?.Replace("'", "''");

                    foreach (var table in tableList)
                    {
                        var dataTable = ViewModel.Tables[table.ToString()];
                        var selectStmt = DataTableSelectStatements[dataTable.TableName];
                        // The workspace row itself is matched by its own _Id, every other table by
                        // its _WorkspaceId column.
                        var whereClause = table == Table.Workspaces
                                            ? $"where {WorkspacesColumns._Id} = '{escapedWorkspaceId}'"
                                            : $"where {ColumnsCommonlyUsed._WorkspaceId} = '{escapedWorkspaceId}'";
                        using (var adapter = DBH.CreateSqliteDataAdapterCompletely(selectStmt, conn, whereClause, true, true, 0L))
                        {
                            try
                            {
                                // Measurements and Modes get the internal project and workspace
                                // columns added to the adapter before filling; the other four
                                // tables do not.
                                if (table == Table.Measurements || table == Table.Modes)
                                    DBH.AddInternalColumnsProjectAndWorkspace(adapter);

                                adapter.ContinueUpdateOnError = true;
                                adapter.Fill(dataTable);
                                // After the fill, a workspace is made visible, measurement, mode
                                // and GPS track rows push their check state into the tree, and
                                // group rows that take no part in grouping are hidden.
                                switch (table)
                                {
                                    case Table.Workspaces:
                                        dataTable.Visible();
                                        break;
                                    case Table.Measurements:
                                    case Table.Modes:
                                    case Table.GPSTracks:
                                        ForceTreeSetCheckState(dataTable, workspaceId);
                                        break;
                                    case Table._Groups:
                                        dataTable.NonGroupingGroupRowsSetInvisible();
                                        break;
                                }
                                // Writes back whatever the post-processing above changed in the
                                // rows, then marks all rows of the table unchanged so these edits
                                // are not sent again by a later save.
                                adapter.Update(dataTable);
                                dataTable.AcceptChanges();
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Table {dataTable.TableName}: Exception: {e.Message}:{Environment.NewLine}.", e);
                            }
                        }
                    }
                    conn.Close();

                    // Adds and fills the measurement parameter columns for rows that the fills may
                    // have brought in.
                    this.MPC_TakeCareOf();
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Database '{DatabaseMaster}: Exception '{e.Message}'", e);
            }
            finally
            {
                listView.Frozen = false;
                // Assigning the current DataSource back to itself after unfreezing makes the list
                // view take up the changed table.
                listView.DataSource = (DataView)listView.DataSource;
            }
        }


        /// <summary>
        /// Pushes a workspace's check state into the tree after its Measurements, Modes or
        /// GPSTracks rows have been loaded; other tables are ignored. Only the first checked and
        /// the first unchecked row of the workspace are looked at: with both present the checked
        /// row's parent becomes Indeterminate, with only a checked row that row is passed on as
        /// Checked, and with no checked row nothing happens. Rows in the Indeterminate state count
        /// as neither.
        /// </summary>
        private void ForceTreeSetCheckState(DataTable aDataTable, string aWorkspaceId)
        {
            if (!string.Equals(aDataTable.TableName, Table.Measurements.ToString()) 
                && !string.Equals(aDataTable.TableName, Table.Modes.ToString())
                && !string.Equals(aDataTable.TableName, Table.GPSTracks.ToString()))
                return;

            var checkedDataRow = aDataTable.Rows.OfType<DataRow>().Where(x => x.ColumnValueWorkspaceId() == aWorkspaceId).FirstOrDefault(x => x.IsCheckStateChecked());
            var uncheckedDataRow = aDataTable.Rows.OfType<DataRow>().Where(x => x.ColumnValueWorkspaceId() == aWorkspaceId).FirstOrDefault(x => x.IsCheckStateUnchecked());
            var parentRow = checkedDataRow;
            var checkState = CheckState.Checked;
            if (checkedDataRow != null && uncheckedDataRow != null)
            {
                // The parent is found through the relation at index 0 returned by
                // GetParentDataRelation, the same way recorder rows find their parent in
                // CheckAndCorrectRecorderPaths.
                parentRow = checkedDataRow.GetParentRow(checkedDataRow.GetParentDataRelation(0));
                checkState = CheckState.Indeterminate;
            }

            // onlySelfAndParent keeps the state from being pushed down to the chosen row's
            // children; the row itself is set and its ancestors are recomputed.
            if (parentRow != null)
                TreeSetCheckState(parentRow, checkState, true);
        }



        /// <summary>
        /// Re-reads the listed measurements from the master database while keeping their flags as
        /// they stand in the view model. The current _Id and _Flags pairs are captured first,
        /// pending edits are accepted, the adapter fills the table from the database, and the
        /// captured flags are then written back over the freshly read values.
        /// </summary>
        public void UpdateViewModelMeasurements(List<string> aListOfMeasurementIds)
        {
            try
            {
                using (var conn = DBH.NewSqliteConnection(DatabaseMaster))
                {
                    conn.Open();

                    var dataTable = ViewModel.Tables[Table.Measurements.ToString()];
                    var selectStmt = DataTableSelectStatements[dataTable.TableName];

                    using (var adapter = new SQLiteDataAdapter(selectStmt, conn))
                    {
                        // The filter restricts the select to the given measurement ids;
                        // DBH.Completing then completes the adapter for the Measurements table
                        // with it.
                        var idstring = DBH.WhereClause(MeasurementsColumns._Id.ToString(), aListOfMeasurementIds, false, false);
                        DBH.Completing(adapter, dataTable.TableEnum(), idstring, false, true, 0L);
                        try
                        {
                            var rowIdsAndFlags = dataTable.Rows.OfType<DataRow>()
                                .Where(x => aListOfMeasurementIds.Contains(x[ColumnsCommonlyUsed._Id.ToString()]))
                                .Select(x => new Tuple<string, long>((string)x[ColumnsCommonlyUsed._Id.ToString()], (long)x[ColumnsCommonlyUsed._Flags.ToString()])).ToList();
                            // Accepting here commits the pending edits in the whole table, so the
                            // rows enter the fill without pending changes.
                            dataTable.AcceptChanges();

                            adapter.Fill(dataTable);

                            // Each captured pair is applied to the row with the same _Id. Example:
                            // captured flags 7 become 7 & ~2 = 5 before being written back.
                            foreach (var aTuple in rowIdsAndFlags)
                                dataTable.Rows.OfType<DataRow>().First(x => (string)x[ColumnsCommonlyUsed._Id.ToString()] == aTuple.Item1)
                                    .FlagsSet((ulong)(aTuple.Item2 & ~2)); // Indeterminate = 2, filter it out
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Table {dataTable.TableName}: Exception: {e.Message}:{Environment.NewLine}.", e);
                        }
                    }
                    conn.Close();

                    this.MPC_TakeCareOf();
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Database '{DatabaseMaster}: Exception '{e.Message}'", e);
            }
        }

        /// <summary>
        /// Fills the workspace, recorder and group tables from the master database and returns the
        /// Recorders row that the fill added. The keys already in each table are collected first
        /// and passed to DBH.WhereClause for that table's select. For Recorders the result is the
        /// first row present after the fill that was not in the list taken before it; rows are
        /// compared by reference, so existing rows refreshed in place are not counted.
        /// </summary>
        public DataRow UpdateViewModelAddRecordersWithRecorderChannels()
        {
            DataRow result = null;
            try
            {
                using (var conn = new SQLiteConnection(DBH.CreateSqliteConnectionString(DatabaseMaster), true))
                {
                    conn.Open();

                    var tableList = new List<Table> { Table.Workspaces, Table._SubWorkspace, Table.Recorders, Table.RecorderChannels, Table._Groups};
                    foreach (var table in tableList)
                    {
                        var dataTable = ViewModel.Tables[table.ToString()];
                        var lst = dataTable.Rows.OfType<DataRow>().ToList();
                        var selectStmt = DataTableSelectStatements[dataTable.TableName];
                        var listOfRecorderIds = lst.Select(x => x.ColumnValuePrimaryKey()).ToList();
                        using (var adapter = new SQLiteDataAdapter(selectStmt, conn))
                        {
                            DBH.Completing(adapter, table, DBH.WhereClause((RecordersColumns._Id).ToString(), listOfRecorderIds, true, false), true, true, 0L);
                            try
                            {
                                adapter.Fill(dataTable);
                                // When the fill adds no Recorders row, First throws
                                // InvalidOperationException, which the general handler below turns
                                // into the warning box, and null is returned.
                                if (table == Table.Recorders)
                                    result = (from r in dataTable.Rows.OfType<DataRow>() select r).ToList().Except(from r in lst select r).First();
                            }
                            catch (ConstraintException e)
                            {
                                // A constraint violation is logged, followed by the error text of
                                // each row the fill marked with errors.
                                Logger.Error($"Table {dataTable.TableName}: Exception: {e.Message}:{Environment.NewLine}.", e);
                                if (dataTable.Rows.Count > 0)
                                    foreach(DataRow row in dataTable.Rows)
                                        if (row.HasErrors)
                                            Logger.Error(row.RowError);
                            }
                            catch (Exception e)
                            {
                                // Any other failure is logged and also shown as a modal warning
                                // owned by the main window; the loop then goes on with the next
                                // table.
                                Logger.Error($"Table {dataTable.TableName}: Exception: {e.Message}:{Environment.NewLine}.", e);
                                var s = $"Table {dataTable.TableName}: Exception: {Environment.NewLine}{e.Message}{Environment.NewLine}{Environment.NewLine}No Recorder Link Added.";
                                MessageBox.Show(MainWin32Window.Get(), s, @"Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                            }
                        }
                    }
                    conn.Close();
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Database '{DatabaseMaster}: Exception '{e.Message}'", e);
            }

            return result;
        }


        /// <summary>
        /// Writes the pending changes of a Modes table and of the tables sent with it to the master
        /// database; a table of any other name makes the call a no-op. The connection is not opened
        /// here, since DbDataAdapter.Update opens and closes a closed connection by itself. Modes
        /// goes first, then the related tables in list order, and a failing table is logged without
        /// stopping the rest.
        /// </summary>
        public void AddModesToActiveWorkingProjectDatabase(DataTable aModesDataTable, List<DataTable>  aListRelatedDataTables)
        {
            if (Table.Modes.ToString() != aModesDataTable.TableName)
                return;

            try
            {   
                using (var conn = DBH.NewSqliteConnection(DatabaseMaster))
                {                   
                    using (var adapter = DBH.CreateSqliteDataAdapter("select * from " + aModesDataTable.TableName, conn))
                    {
                        try
                        {
                            adapter.Update(aModesDataTable);
                        }
                        catch (Exception e)
                        {
                            Logger.Error("Table " + aModesDataTable.TableName + ": Exception: " + e.Message + ":" + Environment.NewLine + ".", e);                     
                        }
                    }

                    foreach (var dataTable in aListRelatedDataTables)
                    {
                        using (var adapter = DBH.CreateSqliteDataAdapter("select * from " + dataTable.TableName, conn))
                        {
                            try
                            {
                                adapter.Update(dataTable);
                            }
                            catch (Exception e)
                            {
                                Logger.Error("Table " + dataTable.TableName + ": Exception: " + e.Message + ":" + Environment.NewLine + ".", e);                                
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Database '" + DatabaseMaster + ": Exception '" + e.Message + "'", e);
            }
        }


        /// <summary>
        /// Reads the measurements of the workspace from the named shared memory block and inserts
        /// them into the master database's Measurements table. Returns false without opening the
        /// database when the block yields no measurement, otherwise the result of
        /// CommitRowsToDatabase; the view model itself is not updated here.
        /// </summary>
        public bool AddMeasurementsToActiveWorkingProjectDatabase(string aSharedMemoryName, lorbeVio.CNetWorkspace aWorkspace)
        {
            var listSharedMemory = lorbeVio.CNetMeasurement.FromSharedMemory(aSharedMemoryName, aWorkspace);
            if (listSharedMemory.Count() <= 0) return false;

            var result = false;
            using (var conn = DBH.NewSqliteConnection(DatabaseMaster))
            {
                conn.Open();
                result = lorbeVio.DatabaseWrapper.CommitRowsToDatabase(conn, Table.Measurements, listSharedMemory, eCommitType.Insert);
                conn.Close();
            }

            return result;
        }


        public void UpdateViewModelAddModes(string aWorkspaceId)
        {
            try
            {
                using (var active = DBH.NewSqliteConnection(DatabaseMaster))
                {
                    active.Open();

                    var tableList = new List<Table> {Table._SubWorkspace, Table.Modes};
                    foreach (var table in tableList)
                    {
                        var dataTable = ViewModel.Tables[table.ToString()];
                        var selectStmt = DataTableSelectStatements[dataTable.TableName];
                        selectStmt = $"{selectStmt} where {ModesColumns._WorkspaceId} = @WorkspaceId";
                        // A _Type 2 sub-workspace is loaded here only when none with this _ModelId
                        // is already in the view model: with one present the table is skipped,
                        // otherwise the select is narrowed to _Type 2.
                        if (table == Table._SubWorkspace && 
                            dataTable.Rows.OfType<DataRow>().Any(x => (string)x[_SubWorkspaceColumns._ModelId.ToString()] == aWorkspaceId && (long)x[_SubWorkspaceColumns._Type.ToString()] == 2L))
                            continue;
                        if (table == Table._SubWorkspace)
                        {
                            selectStmt = $"{selectStmt} and {_SubWorkspaceColumns._Type} == 2";
                        }

                        // The plain Flags column name in the select is swapped for the expression
                        // DBH.FlagsColumnValueSettings returns for this table.
                        selectStmt = selectStmt.Replace(MeasurementsColumns._Flags.ToString(), DBH.FlagsColumnValueSettings(table, true, true, true));

                        using (var adapter = new SQLiteDataAdapter(selectStmt, active))
                        {
                            adapter.SelectCommand.Parameters.AddWithValue("@WorkspaceId", aWorkspaceId ?? string.Empty);
                            try
                            {
                                adapter.Fill(dataTable);
                                dataTable.AcceptChanges();
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Table {dataTable.TableName}: Exception: {e.Message}:{Environment.NewLine}.", e);
                            }
                        }
                    }
                    active.Close();
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Database '{DatabaseMaster}: Exception '{e.Message}'", e);
            }
        }

        /// <summary>
        /// Brings the Measurements table up to date for one workspace in two passes over the master
        /// database. The first pass writes any pending measurement edits out and accepts them; the
        /// second fills only measurements of the workspace whose ids are not yet in the view model
        /// and stamps the workspace name and master project name on rows that lack a workspace
        /// name.
        /// </summary>
        public void UpdateViewModelAddMeasurements(string aWorkspaceId)
        {
            try
            {
                using (var active = DBH.NewSqliteConnection(DatabaseMaster))
                {
                    active.Open();
                    var dataTable = ViewModel.Tables[Table.Measurements.ToString()];
                    var selectStmt = DataTableSelectStatements[dataTable.TableName];

                    using (var adapter = DBH.CreateSqliteDataAdapter(selectStmt, active))
                    {
                        // ContinueUpdateOnError lets the update skip rows that fail, marking them
                        // with row errors instead of aborting the whole table.
                        adapter.ContinueUpdateOnError = true;
                        try
                        {
                            adapter.Update(dataTable);
                            dataTable.AcceptChanges();
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Table {dataTable.TableName}: Exception: {e.Message}:{Environment.NewLine}.", e);
                        }
                    }

                    // Keys of the measurements of this workspace already in the view model; the
                    // not in filter below excludes them so existing rows are not read again.
                    var workspaceIdsAsString =
                        DBH.CreateParameterForWhereInOrNotInCondition(dataTable.Rows.OfType<DataRow>()
                            .Where(x => x.ColumnValueWorkspaceId() == aWorkspaceId).Select(x => x.ColumnValuePrimaryKey())
                            .ToList());
                    // The workspace id is quoted by doubling single quotes, so a'b becomes a''b; a
                    // null id yields an empty literal.
                    var filter = $" where {MeasurementsColumns._WorkspaceId} = '{aWorkspaceId?.Replace("'", "''")}' and {MeasurementsColumns._Id} not in {workspaceIdsAsString}";
                    using (var adapter = DBH.CreateSqliteDataAdapterCompletely(selectStmt, active, filter, false, true, 0L))
                    {
                        adapter.ContinueUpdateOnError = true;
                        try
                        {
                            adapter.Fill(dataTable);

                            // Every row with a blank Workspace value is stamped, which covers the
                            // rows just filled; rows loaded earlier that still lack a name get the
                            // same values.
                            var rows = dataTable.Rows.OfType<DataRow>()
                                .Where(x => string.IsNullOrWhiteSpace(Convert.ToString(x[MeasurementsColumns.Workspace.ToString()]))).ToList();
                            var workspaceName = DBH.GetWorkspaceNameById(aWorkspaceId);
                            rows.ForEach(y => y[MeasurementsColumns.Workspace.ToString()] = workspaceName);
                            var targetProjectName = DBH.GetMasterProjectName();
                            rows.ForEach(x => x[MeasurementsColumns._TargetProjectName.ToString()] = targetProjectName);
                            // Accepting keeps the stamped names from counting as pending edits for
                            // a later Update.
                            dataTable.AcceptChanges();
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Table {dataTable.TableName}: Exception: {e.Message}:{Environment.NewLine}.", e);
                        }
                    }
                    active.Close();
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Database '{DatabaseMaster}: Exception '{e.Message}'", e);
            }
        }

        /// <summary>
        /// Indexer over the cached select statements; a table that DataTableCreateAndFill never
        /// built throws KeyNotFoundException. SaveRecordersWithNewPaths reads its statements
        /// through Instance[...].
        /// </summary>
        public string this[string aTableName] => DataTableSelectStatements[aTableName];

        #endregion

    }

    public partial class VMPDB
    {
        /// <summary>
        /// Equality of rows by their _Id value only, using a current-culture, case-insensitive
        /// comparison; the column ordinal is looked up on each row's own table, so rows of
        /// different tables can be compared. For values that are not both strings, StringComparer
        /// falls back to Equals on the values.
        /// </summary>
        internal class DataRowIdComparer : IEqualityComparer<DataRow>
        {
            /// <summary>
            /// Resolved once for all comparisons from the shared column enum.
            /// </summary>
            private static readonly string Id = ColumnsCommonlyUsed._Id.ToString();

            #region IEqualityComparer Impl

            public bool Equals(DataRow x, DataRow y)
            {
                // Handle null situations
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;

                // Test only for Id column ordinal
                return StringComparer.CurrentCultureIgnoreCase.Equals(x[x.Table.Columns[Id].Ordinal], y[y.Table.Columns[Id].Ordinal]);
            }

            /// <summary>
            /// Hashes the stored _Id value itself; a null row hashes to 0.
            /// </summary>
            public int GetHashCode(DataRow x)
            {
                if (x == null) return 0;

                // Test only for Id column ordinal
                return x[x.Table.Columns[Id].Ordinal].GetHashCode();
            }

            #endregion
        }

        /// <summary>
        /// Same comparison as DataRowIdComparer, but on the column given to the constructor; each
        /// row's ordinal for that name is resolved on every call.
        /// </summary>
        internal class DataRowColumnComparer : IEqualityComparer<DataRow>
        {
            private readonly string ColumnName;

            #region IEqualityComparer Impl

            public bool Equals(DataRow x, DataRow y)
            {
                // Handle null situations
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;

                return StringComparer.CurrentCultureIgnoreCase.Equals(x[x.Table.Columns[ColumnName].Ordinal], y[y.Table.Columns[ColumnName].Ordinal]);
            }

            public int GetHashCode(DataRow x)
            {
                if (x == null) return 0;

                return x[x.Table.Columns[ColumnName].Ordinal].GetHashCode();
            }

            public DataRowColumnComparer(string aColumnName)
            {
                ColumnName = aColumnName;
            }

            #endregion
        }

        /// <summary>
        /// String equality ignoring case under the current culture; two nulls are equal, one null
        /// against a string is not.
        /// </summary>
        internal class StringIgnoreCaseComparer : IEqualityComparer<string>
        {
            #region IEqualityComparer Impl

            public bool Equals(string x, string y)
            {
                // Handle null situations
                if (ReferenceEquals(x, y)) return true;
                if (x == null || y == null) return false;

                return StringComparer.CurrentCultureIgnoreCase.Equals(x, y);
            }

            /// <summary>
            /// A null string hashes to 0; any other string uses its own hash code.
            /// </summary>
            public int GetHashCode(string x)
            {
                if (x == null) return 0;

                return x.GetHashCode();
            }

            #endregion
        }
    }

    public partial class VMPDB
    {

        #region ************ Static and Constructor ******************

        /// <summary>
        /// Process-wide instance; the first access runs the reflection factory below.
        /// </summary>
        public static VMPDB Instance => instance_.Value;

        /// <summary>
        /// The factory insists on exactly one constructor and on that one being private and
        /// parameterless, throwing InvalidOperationException otherwise. Lazy&lt;T&gt; in its
        /// default thread-safe mode caches such an exception, so every later access to Instance
        /// throws it again.
        /// </summary>
        private static readonly Lazy<VMPDB> instance_ = new Lazy<VMPDB>(() =>
        {
            var ctor = typeof(VMPDB).GetConstructors(System.Reflection.BindingFlags.Instance |
                                                     System.Reflection.BindingFlags.Public |
                                                     System.Reflection.BindingFlags.NonPublic);
            if (ctor.Count() != 1)
                throw new InvalidOperationException($"Type {typeof(VMPDB)} must have exactly one constructor.");

            var constructor = ctor.SingleOrDefault(c =>
                c.GetParameters().Count() == 0 && c.IsPrivate);
            if (constructor == null)
                throw new InvalidOperationException($"The constructor for {typeof(VMPDB)} must be private and take no parameters.");

            return (VMPDB)constructor.Invoke(null);
        });


        /// <summary>
        /// Root table for the tree: TreeGetRoot returns its rows.
        /// </summary>
        static Table RootTable_ = Table.RootOfProjects;
        /// <summary>
        /// The single DataSet shared by every open project; tables are added by FillSchema on first
        /// load and reused by later opens and updates.
        /// </summary>
        static DataSet ViewModelDataSet_ = new DataSet("ViewModel");
        /// <summary>
        /// Registry of open project databases, keyed by path. The long is the dbid handed out by
        /// ProjectRegister, 0 for the master; the whole value is replaced by
        /// ValidateProjectDatabase's result once the file is opened.
        /// </summary>
        static IDictionary<string, KeyValuePair<long, string>> DatabasesInUse_ = new Dictionary<string, KeyValuePair<long, string>>();

        /// <summary>
        /// Path of the most recently opened project; ProjectOpen loads the tables through it.
        /// </summary>
        public static string DatabaseCurr { get; private set; }
        /// <summary>
        /// Path of the project opened as master; the update, add and save methods below read from
        /// or write to this database.
        /// </summary>
        public static string DatabaseMaster { get; private set; }
        public static long DatabaseCount => DatabasesInUse_.Count;
        public static DataSet ViewModel => ViewModelDataSet_;


        private VMPDB()
        {
            Init();
        }

        private void Init()
        {
            // Constraints are enforced on the shared DataSet, so fills that break a unique key or
            // relation raise ConstraintException, which DataTableCreateAndFill handles.
            ViewModel.EnforceConstraints = true;
        }

        /// <summary>
        /// Select statement per table name, built by DataTableCreateAndFill and reused by the
        /// update and save methods and the indexer; an entry is overwritten when a later open
        /// builds a different statement, and none is removed here.
        /// </summary>
        internal static Dictionary<string, string> DataTableSelectStatements = new Dictionary<string, string>();
        /// <summary>
        /// Shared timer for the trace output of ProjectOpen.
        /// </summary>
        static System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();


        #endregion

        #region ************ Tree handling ******************

        /// <summary>
        /// Tree-side read of a row's check state through RowCheckState; there is no row-state test
        /// here, and a throwing read is logged and yields Indeterminate.
        /// </summary>
        public CheckState TreeGetCheckState(DataRow row)
        {
            var result = CheckState.Indeterminate;

            try
            {
                result = row.RowCheckState();
            }
            catch (Exception e)
            {
                Logger.Error($"Exception: Table '{row.Table.TableName}", e);
            }

            return result;
        }

        /// <summary>
        /// Sets the row's own flag first so that the parent recomputation at the end already sees
        /// it. Unless onlySelfAndParent is set, the state is also pushed down: a group row reaches
        /// its measurements through the group filter, any other row reaches every row below it
        /// through the child relations.
        /// </summary>
        public void TreeSetCheckState(DataRow dr, CheckState state, bool onlySelfAndParent = false)
        {
            PBCfg.CheckStateSet(new[] { dr }, state);
            if (!onlySelfAndParent)
            {
                if (dr.Table.TableName == Table._Groups.ToString())
                    TreeSetCheckStateOfGroupChildren(dr, state);
                else
                    TreeSetCheckStateOfChildren(dr, state);
            }
            TreeSetCheckStateOfParent(dr, state);
        }

        /// <summary>
        /// A row counts as expandable only when its table belongs to ViewModel and
        /// GetCountOfChildren finds at least one child; the count depends on whether the
        /// recycle-bin tab is the selected tree.
        /// </summary>
        private bool TreeHasChildren(DataRow aDataRow)
        {
            if (aDataRow == null || !ViewModel.Tables.Contains(aDataRow.Table.TableName))
                return false;

            var isRecycleBin = ProjectBrowserForm.TagSelectedTree == TabPagePanel.RecycleBin;
            return aDataRow.GetCountOfChildren(isRecycleBin, true) > 0;
        }

        /// <summary>
        /// Roots of the tree: all rows of the root table ordered by _Name; DataTable.Select returns
        /// current rows only, so deleted roots drop out. When the table is not loaded yet the tree
        /// gets an empty list.
        /// </summary>
        public static IEnumerable TreeGetRoot()
        {
            var result = new ArrayList();
            if (ViewModel != null && ViewModel.Tables.Contains(RootTable_.ToString()))
                result = new ArrayList(ViewModel.Tables[RootTable_.ToString()].Select(null, "_Name"));
            return result;
        }

        /// <summary>
        /// Rows that do not show an element count report 0, which the element-column getters below
        /// display as an empty cell.
        /// </summary>
        public int TreeGetNumberOfChildren(DataRow dataRow, bool isRecycleBin = false)
        {
            if (!dataRow.IsShowNumberOfElements())
                return 0;
            return dataRow.GetCountOfChildren(isRecycleBin, false);
        }

        public bool TreeCanExpandGetter(object x)
        {
            return TreeHasChildren((DataRow)x);
        }

        /// <summary>
        /// Children come from the child relations, each filtered by WhereCondition for this row.
        /// </summary>
        public IEnumerable TreeChildrenGetter(object x)
        {
            return GetChildRows((DataRow)x);
        }

        /// <summary>
        /// Applies the clicked state with full propagation and returns it as the putter's result,
        /// even when the parents are recomputed to something else.
        /// </summary>
        public CheckState TreeCheckStatePutter(object x, CheckState state)
        {
            TreeSetCheckState(x as DataRow, state);
            return state;
        }

        public CheckState TreeCheckStateGetter(object x)
        {
            return TreeGetCheckState(x as DataRow);
        }

        public string TreeColumnNameImageGetter(object x)
        {
            return ((DataRow)x).ImageKey();
        }

        public string TreeColumnNameAspectGetter(object x)
        {
            if (x is DataRow dataRow)
            {
                var name = (string)dataRow[dataRow.Table.ColumnOrdinalName()];
                return string.IsNullOrEmpty(name) ? "<none>" : name;
            }

            return "<none>";
        }

        /// <summary>
        /// Count of child elements as text, with 0 shown as an empty cell.
        /// </summary>
        public string TreeColumnElementsAspectGetter(object x)
        {
            var number = TreeGetNumberOfChildren((DataRow)x);
            return number == 0 ? string.Empty : $"{number}";
        }

        /// <summary>
        /// Sort key for the master-flag column: a master row of a projects table gets "-1" when the
        /// tree's last sort order was ascending and "1" otherwise, every other row "0". The master
        /// row's key thus changes side with the sort direction while all others stay at "0".
        /// </summary>
        public string TreeColumnMasterFlagAspectGetter(object x)
        {
            return
                x is DataRow dataRow
                   && (dataRow.IsMaster() && dataRow.IsAProjectsDataTable())
                        ? Cfg.TabPagePanelTreeListView(ProjectBrowserForm.TagSelectedTree).LastSortOrder == SortOrder.Ascending ? "-1" : "1"
                        : $"{0}";
        }

        public string TreeColumnDbidAspectGetter(object x)
        {
            return (x as DataRow).ColumnValueAsString(ColumnsCommonlyUsed.dbid.ToString());
        }

        public string TreeColumnRowidAspectGetter(object x)
        {
            return (x as DataRow).ColumnValueAsString(ColumnsCommonlyUsed.rowid.ToString());
        }

        /// <summary>
        /// Recycle-bin variant: counts children with the recycle-bin flag passed as true.
        /// </summary>
        public string TreeColumnElementsAspectGetterRecycleBin(object x)
        {
            var number = TreeGetNumberOfChildren((DataRow)x, true);
            return number == 0 ? string.Empty : $"{number}";
        }


        /// <summary>
        /// Writes the state into every row below the given row, depth first, over every child
        /// relation of its table, and returns whether the table has any child relation.
        /// </summary>
        private bool TreeSetCheckStateOfChildren(DataRow theCurrDataRow, CheckState state)
        {
            var hasChildren = false;

            foreach (DataRelation relation in theCurrDataRow.Table.ChildRelations)
            {
                hasChildren = true;
                var children = theCurrDataRow.GetChildRows(relation).ToList();
                foreach (var childrenRow in children)
                {
                    childrenRow.CheckStateSet(state);
                    // hasChildren becomes the result for the previous child, which is false only
                    // when that child's table has no child relations; as all children of one
                    // relation share that table, skipping recursion for the later siblings loses
                    // no rows. It is set back to true before the next relation.
                    if (hasChildren)
                        hasChildren = TreeSetCheckStateOfChildren(childrenRow, state);
                }
                hasChildren = true;
            }

            return hasChildren;
        }


        /// <summary>
        /// Checks every measurement that matches the group's filter. A filter that matches no
        /// measurement leaves the list's header check box as it is.
        /// </summary>
        private void TreeSetCheckStateOfGroupChildren(DataRow theCurrDataRow, CheckState state)
        {
            // FilterGroups turns the single group row into a row filter whose Item1 selects the
            // matching rows from Measurements.
            var tuple = ProjectBrowserForm.FilterGroups(new List<DataRow> {theCurrDataRow});

            var selectedRows = ViewModel.Tables[Table.Measurements.ToString()].Select(tuple.Item1).ToList();
            foreach (var childrenRow in selectedRows)
            {
                childrenRow.CheckStateSet(state);
            }

            // Only the first matched row is passed to the form for its header check box.
            ProjectBrowserForm.Instance.ListViewSetCheckStateOfHeaderCheckBox(selectedRows.FirstOrDefault(), false);
        }


        /// <summary>
        /// Recomputes every ancestor of a row. The group row of a measurement is handled first;
        /// then each parent row over each parent relation gets the state
        /// GetCheckStateOfRelatedTable derives from its children, with the recycle-bin tab deciding
        /// which children count, and the recursion continues upward from it.
        /// </summary>
        private void TreeSetCheckStateOfParent(DataRow theCurrDataRow, CheckState state)
        {
            TreeSetCheckStateOfGroupParent(theCurrDataRow, state);

            var flag = ProjectBrowserForm.TagSelectedTree == TabPagePanel.RecycleBin;
            foreach (DataRelation relation in theCurrDataRow.Table.ParentRelations)
            {
                var parent = theCurrDataRow.GetParentRows(relation);
                foreach (var parentRow in parent)
                {
                    // An Indeterminate state is passed up as it is, with no recomputation. Because
                    // state is reused across the loop, once a parent comes out Indeterminate, the
                    // parents visited after it in this call and all their ancestors are set to
                    // Indeterminate as well.
                    if (state != CheckState.Indeterminate)
                        state = parentRow.GetCheckStateOfRelatedTable(flag);
                    parentRow.CheckStateSet(state);
                    TreeSetCheckStateOfParent(parentRow, state);
                }
            }
        }


        /// <summary>
        /// With grouping active, a measurement's group row is recomputed from the measurements
        /// sharing its group value. The group type of the first group row names the measurement
        /// column holding the group name. A measurement with no matching group row changes no
        /// group row.
        /// </summary>
        private void TreeSetCheckStateOfGroupParent(DataRow theCurrDataRow, CheckState state)
        {
            // Only measurements are grouped, and only while some grouping is active; otherwise
            // there is no group row to update.
            if (!ProjectBrowserForm.IsAnyGroupingActive
                || theCurrDataRow.Table.TableName != Table.Measurements.ToString())
                return;
            var groups = ViewModel.Tables[Table._Groups.ToString()];
            var aWorkspaceId = theCurrDataRow.ColumnValueWorkspaceId();
            var oGroupName = groups.ColumnOrdinalName();
            // Candidate group rows belong to the same workspace and have a name; unnamed group
            // rows are the ones HideNonGroupingGroupsDataRows hides.
            var parentGroupRows = groups.Rows.OfType<DataRow>().Where(x => x.ColumnValueWorkspaceId() == aWorkspaceId)
                .Where(x => x[oGroupName] != DBNull.Value).ToList();
            if (!parentGroupRows.Any())
                return;
            var key = parentGroupRows.Select(x => x.ColumnValueAsString(_GroupsColumns._GroupType.ToString())).FirstOrDefault();
            var aGroupName = theCurrDataRow.ColumnValueAsString(key);

            var row = parentGroupRows
                .Where(x => (string)x[_GroupsColumns._Name.ToString()] == aGroupName)
                .FirstOrDefault();
            if (row == null)
                return;

            // The incoming state is not used: the group row's state is derived from the group's
            // parent row over the measurements whose key column equals the group name.
            state = row.GetParentRow(row.GetParentDataRelation(0)).GetCheckStateOfRelatedTable(key, aGroupName);
            row.CheckStateSet(state);
        }
        #endregion

        #region ************ Schema handling ******************
        /// <summary>
        /// Opens one project database and merges its tables into the shared view model. The path is
        /// registered first; a path that is already open only logs a warning. Otherwise the file is
        /// upgraded and validated, becomes DatabaseCurr (and DatabaseMaster when isMaster), its
        /// tables are loaded in one transaction and the cached check states are rebuilt; errors in
        /// the loading steps are logged and the path stays registered.
        /// </summary>
        public void ProjectOpen(string databasePath, bool isMaster = false, bool isNewMaster = false, bool isRefresh = false)
        {
            Logger.Trace($"vvv --- Open {databasePath} --- vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv");
            sw.Restart();

            // Opening an _ActiveWorking copy first closes its read-only original, if that is open,
            // so the original and its working copy are not loaded side by side.
            CloseReadOnlyProjectThatShallBeOpenedAsMasterProject(databasePath);
            // long.MinValue signals that the path, or the _ActiveWorking copy of a plain path, is
            // already registered.
            var id = ProjectRegister(databasePath, isMaster);
            if (id != long.MinValue)
            {
                pelsaVio.ProjectBrowserHelper.UpdateIfOldVersion(databasePath);

                // The registry entry for the path is replaced by the validation result,
                // overwriting the pair ProjectRegister stored.
                DatabasesInUse_[databasePath] = DBH.ValidateProjectDatabase(databasePath, DatabasesInUse_, DBH.DatabaseType.Project);

                DatabaseCurr = databasePath;

                // A refresh keeps the working-project state; any other open resets it.
                if (!isRefresh)
                    ProjectBrowserForm.Component.Manager.WorkingProject.Reset();

                if (isMaster)
                    DatabaseMaster = databasePath;

                try
                {
                    using (var conn = DBH.NewSqliteConnection(DatabaseCurr))
                    {
                        conn.Open();
                        // Lookups run only for the master; the Persistency setup runs for a master
                        // or a new master. The single | on two bools evaluates both operands and
                        // gives the same result as || here.
                        if (isMaster)
                            conn.Lookups();
                        if (isMaster | isNewMaster)
                            Persistency.Instance.Setup(DatabaseCurr, isNewMaster);
                        ProjectBrowserForm.Component.SetProgressBarValue(30);

                        // All tables are loaded inside one transaction on this connection; see
                        // AddProjectToDataSet.
                        AddProjectToDataSet(isMaster, id, conn);
                        conn.Close();
                    }
                    MPC_TakeCareOf();
                    // Recorder paths are checked only on a real open, not on a refresh; the check
                    // can show a dialog per missing recorder file.
                    if (!isRefresh)
                        CheckAndCorrectRecorderPaths();
                    pelsaVio.ProjectBrowserHelper.ValidateTableForeignKeys(databasePath);

                    // DetermineCheckStateOfProjectRow must run before the two restore calls, which
                    // read the cache it fills; the project rows of every open path are then set
                    // back from the cache of the tab currently shown.
                    DetermineCheckStateOfProjectRow(DatabaseCurr);
                    RestoreCheckStateOfProjectRows(ProjectBrowserForm.TagSelectedTree);
                    RestoreCheckStateOfSubWorkspaceRows(ProjectBrowserForm.TagSelectedTree);
                    // Runs last, so it acts on the group rows the load has just filled.
                    HideNonGroupingGroupsDataRows();
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
            else
                Logger.Warn($"Project file '{databasePath}' is already open.", "ProjectBrowser");

            sw.Stop();
            Logger.Trace($"^^^ --- Open: Done in {sw.Elapsed:ss\\.fff} sec.--- ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
            // A full garbage collection is forced after each open, whether it loaded the project
            // or not.
            GC.Collect();
        }

        /// <summary>
        /// Hides the group rows that have no _Name by ANDing their Flags with a fixed mask, which
        /// clears every bit that is zero in the mask and keeps the others. Group rows with a name
        /// are left as they are.
        /// </summary>
        private static void HideNonGroupingGroupsDataRows()
        {
            var aDataTable = ViewModel.Tables[Table._Groups.ToString()];
            var aFlagsFilter = 13907115649320091639ul;
            var oFlags = aDataTable.ColumnOrdinalFlags();

            var rows = ViewModel.Tables[Table._Groups.ToString()].Rows.OfType<DataRow>()
                .Where(x => x[_GroupsColumns._Name.ToString()] == DBNull.Value).ToList();
            rows.ForEach(x => x[oFlags] = (long)x[oFlags] & (long)aFlagsFilter);
        }



        /// <summary>
        /// Repairs recorder rows whose _FullPathName no longer exists on disk. For each such row
        /// the file name is first tried in every folder known so far, starting with the current
        /// working folder; failing that, a dialog is shown in a loop until the user picks a folder
        /// holding the file, ignores the row, ignores all remaining rows, or deletes the row. Any
        /// correction or deletion is saved through SaveRecordersWithNewPaths at the end.
        /// </summary>
        private void CheckAndCorrectRecorderPaths()
        {
            var dirtyAwc = false;
            var ignoreAll = false;
            var paths = new List<string>() { XMLUse.Current.CurrentWorkingFolder };

            foreach (DataRow row in ViewModel.Tables[Table.Recorders.ToString()].Rows)
            {
                String file = (String)row[RecordersColumns._FullPathName.ToString()];

                if (!File.Exists(file))
                {
                    String filename = Path.GetFileName(file);
                    bool recorderPathCorrected = false;

                    // The folder loop does not stop at a hit, so when several known folders hold
                    // the file, the last one in the list wins. Folders the user picks are
                    // appended, so later rows are also tried there before any dialog appears.
                    foreach (var path in paths)
                    {
                        if (File.Exists(Path.Combine(path, filename)))
                        {
                            row[RecordersColumns._FullPathName.ToString()] = Path.Combine(path, filename);
                            ProjectBrowserForm.Component.Manager.WorkingProject.SetDirty(netProjectWatcherStatus.CHANGED);
                            recorderPathCorrected = true;
                            dirtyAwc = true;
                        }
                    }

                    while (!recorderPathCorrected)
                    {

                        var recorderLinkDialog = new RecorderLinkDialog.FileNotFoundForm(file);
                        recorderLinkDialog.ShowDialog();

                        Enums.FileNotFoundFormResults dialogResult = recorderLinkDialog.myDialogResult;

                        if (dialogResult == Enums.FileNotFoundFormResults.PathSeleted)
                        {

                            // A selected path without the file shows a message and loops back to
                            // the dialog; a null path loops back without a message. Any result not
                            // handled below also reopens the dialog.
                            if (recorderLinkDialog.selectedPath != null)
                            {
                                if (File.Exists(Path.Combine(recorderLinkDialog.selectedPath, filename)))
                                {
                                    row[RecordersColumns._FullPathName.ToString()] = Path.Combine(recorderLinkDialog.selectedPath, filename);
                                    ProjectBrowserForm.Component.Manager.WorkingProject.SetDirty(netProjectWatcherStatus.CHANGED);
                                    Logger.Info($"Recorder-Link for file{file}: path updated to {recorderLinkDialog.selectedPath}");
                                    paths.Add(recorderLinkDialog.selectedPath);
                                    recorderPathCorrected = true;
                                    dirtyAwc = true;
                                }
                                else
                                {
                                    MessageBox.Show($"{filename}\r\ndoes not exist in\r\n{recorderLinkDialog.selectedPath}\r\nPlease select different path.");
                                }
                            }
                        }
                        else if (dialogResult == Enums.FileNotFoundFormResults.Ignore)
                        {
                            Logger.Info($"Recorder-Link for file{file}: user clicked IGNORE");
                            break;
                        }
                        else if (dialogResult == Enums.FileNotFoundFormResults.IgnoreAll)
                        {
                            // Ignore all stops the outer loop after this row, leaving the
                            // remaining recorder rows unchecked.
                            ignoreAll = true;
                            Logger.Info($"Recorder-Link for file{file}: user clicked IGNORE ALL");
                            break;
                        }
                        else if (dialogResult == Enums.FileNotFoundFormResults.Delete)
                        {
                            // The parent is read before Delete; its visibility is then recomputed
                            // now that it may have lost its last child.
                            var rowParent = row.GetParentRow(row.GetParentDataRelation(0));
                            row.Delete();
                            rowParent.VisibleIfCanHaveChildrenAndHasChildren(false);
                            Logger.Info($"Recorder-Link for file{file} deleted");
                            dirtyAwc = true;
                            break;
                        }
                    }
                }
                if (ignoreAll)
                    break;
            }
            if (dirtyAwc)
                SaveRecordersWithNewPaths();
        }


        /// <summary>
        /// Brings the measurement parameter columns in line with the persisted settings: when
        /// MPC_Add returns true the parameter blobs in the master database are repaired, and when
        /// parameter columns are available they are added to Measurements and filled from the blobs
        /// of the new rows.
        /// </summary>
        void MPC_TakeCareOf()
        {
            var tableName = Table.Measurements.ToString();
            var dataTable = ViewModel.Tables[tableName];

            // add Parameter columns if measurement parameter column with measurement parameters is available
            if (Persistency.Instance.MPC_Add(dataTable))
                // update blob data if version has changed
                PBCfg.RepairMeasurementParametersBlob(DatabaseMaster, dataTable);

            if (Persistency.Instance.MPC_Available)
            {
                // add data columns for table Measurement
                MPC_AddColumnsToTableMeasurements();

                // fill data columns for table Measurement
                MPC_AddDataToTableMeasurements();
            }
        }

        /// <summary>
        /// Adds one string column per parameter name that the table lacks; existing columns are
        /// kept, so repeated calls add nothing twice.
        /// </summary>
        void MPC_AddColumnsToTableMeasurements()
        {
            var dataTable = ViewModel.Tables[Table.Measurements.ToString()];

            foreach (var propName in Persistency.MPC_GetColumnNames())
            {
                if (dataTable.Columns.Contains(propName)) continue;
                dataTable.Columns.Add(new DataColumn(propName, Type.GetType("System.String")));
            }
        }

        /// <summary>
        /// Fills the parameter columns of the rows Persistency lists as new from each row's
        /// _Parameters blob. Every pair in the blob's first item lands in the column named
        /// PrefixMetaData followed by the key, so a key K goes to the column prefix+K. Rows without
        /// a blob are marked as read but get no values. Loading runs between BeginLoadData and
        /// EndLoadData, and AcceptChanges keeps the written values from becoming pending edits.
        /// </summary>
        void MPC_AddDataToTableMeasurements()
        {
            var dataTable = ViewModel.Tables[Table.Measurements.ToString()];
            var ordinal = PBCfg.ColumnOrdinal(MeasurementsColumns._Parameters.ToString(), dataTable);

            dataTable.BeginLoadData();
            foreach (var newDataRow in Persistency.MPC_NewDataRows)
            {
                newDataRow.BeginEdit();
                newDataRow.MetaDataReadSet();
                if (newDataRow[ordinal] == DBNull.Value) continue;
                foreach (KeyValuePair<string, string> kv in PBCfg.LoadMeasurementParametersBlob((byte[]) newDataRow[ordinal], false).Item1)
                    newDataRow[$"{Persistency.PrefixMetaData}{kv.Key}"] = kv.Value;
                newDataRow.EndEdit();
            }
            dataTable.AcceptChanges();
            dataTable.EndLoadData();
        }

        /// <summary>
        /// When the path names an _ActiveWorking copy, the read-only original is the same path with
        /// that suffix removed, e.g. proj_ActiveWorking gives proj. If the original is open it is
        /// unregistered and its project row is closed through the form. Errors are logged, not
        /// thrown.
        /// </summary>
        public static void CloseReadOnlyProjectThatShallBeOpenedAsMasterProject(string databasePath)
        {
            try
            {
                if (databasePath.EndsWith("_ActiveWorking"))
                {
                    var readOnlyName = databasePath.Replace("_ActiveWorking", string.Empty);
                    if (DatabasesInUse_.ContainsKey(readOnlyName))
                    {
                        ProjectUnregister(readOnlyName);
                        var rows = GetReadOnlyProjectDataRows(TabPagePanel.ProjectWorkspaces);
                        ProjectBrowserForm.Instance.ProjectClose(rows.Where(x => x[ProjectsColumns._FullPathName.ToString()].ToString() == readOnlyName).FirstOrDefault());

                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }


        /// <summary>
        /// Registers a database path and returns its dbid, or long.MinValue when the path is
        /// already open or a plain path's _ActiveWorking copy is open. The master gets 0; any other
        /// path gets one more than the largest dbid in use, so with dbids 0 and 1 registered the
        /// next one is 2. The string half of the entry starts empty.
        /// </summary>
        public static long ProjectRegister(string databasePath, bool isMaster)
        {
            if (DatabasesInUse_.ContainsKey(databasePath))
                return long.MinValue;
            if (!databasePath.EndsWith("_ActiveWorking") && DatabasesInUse_.ContainsKey($"{databasePath}_ActiveWorking"))
                return long.MinValue;
            var result = isMaster ? 0 : DatabasesInUse_.Values.Select(x => x.Key).Max() + 1;
            DatabasesInUse_[databasePath] = new KeyValuePair<long, string>(result, string.Empty);
            return result;
        }

        /// <summary>
        /// A null path returns true without changing anything; otherwise the cached project check
        /// states of the path are dropped and the result tells whether the path was registered.
        /// </summary>
        public static bool ProjectUnregister(string databasePath)
        {
            if (databasePath != null)
                RemoveCheckStateOfProjectRow(databasePath);
            return databasePath == null || DatabasesInUse_.Remove(databasePath);
        }
        #endregion

        #region ************ Misc ******************

        /// <summary>
        /// Collects the rows marked for the reference database among the tables of a tab page,
        /// leaving out the root, sub-workspace, recorder and group tables, and adds Measurements,
        /// Modes and GPSTracks whenever they hold rows. Each row is paired with its IsNotDeleted
        /// value.
        /// </summary>
        public List<KeyValuePair<DataRow, bool?>> GetToReferenceDatabaseDataRows(TabPagePanel tabsPage)
        {
            var rows = new List<DataRow>();

            var dataTables = new List<DataTable>
            {
                ViewModel.Tables[Table.RootOfProjects.ToString()]
                ,ViewModel.Tables[Table._SubWorkspace.ToString()]
                ,ViewModel.Tables[Table.Recorders.ToString()]
                ,ViewModel.Tables[Table._Groups.ToString()]
            };

            var listToBeSentToReferenceDatabase = new List<DataTable>();
            if (ViewModel.Tables[Table.Measurements.ToString()].Rows.Count > 0)
                listToBeSentToReferenceDatabase.Add(ViewModel.Tables[Table.Measurements.ToString()]);
            if (ViewModel.Tables[Table.Modes.ToString()].Rows.Count > 0)
                listToBeSentToReferenceDatabase.Add(ViewModel.Tables[Table.Modes.ToString()]);
            if (ViewModel.Tables[Table.GPSTracks.ToString()].Rows.Count > 0)
                listToBeSentToReferenceDatabase.Add(ViewModel.Tables[Table.GPSTracks.ToString()]);

            var listPerTabsPage = tabsPage.TabPagePanelDataTables()
                .Except(dataTables)
                .ToList();
            listPerTabsPage.AddRange(listToBeSentToReferenceDatabase);

            foreach (var dataTable in listPerTabsPage)
            {
                rows.AddRange(dataTable.Rows.OfType<DataRow>().Where(x => x.IsToRefereneceDatabase()).ToList());
            }

            var result = new List<KeyValuePair<DataRow, bool?>>();
            if (rows.Any())
                result.AddRange(rows.ToDictionary(x => x, x => (bool?)x.IsNotDeleted()).ToList());
            return result;
        }

        /// <summary>
        /// Clears the reference flag. Added and deleted rows are accepted, and the clear itself is
        /// then accepted too; modified rows keep their edits (Flags, GroupBy) pending for
        /// SavePersistDatabaseValues, and unchanged rows are left with a pending change from the
        /// clear.
        /// </summary>
        public void ClearToReferenceDatabaseDataRows(List<KeyValuePair<DataRow, bool?>> aListOfKeyValuePairs)
        {
            // Only views not already frozen are frozen here and later unfrozen, so a caller's own
            // freeze survives this call.
            var list = DoFreezeListViews();
            foreach (var keyValuePair in aListOfKeyValuePairs)
            {
                var rowState = keyValuePair.Key.RowState;
                keyValuePair.Key.ToRefereneceDatabaseClear();
                // DataRowState is a flags enum: the AND is zero for Added, Deleted and Detached
                // rows and non-zero for Unchanged or Modified ones.
                if ((rowState & (DataRowState.Unchanged | DataRowState.Modified)) == 0)
                    keyValuePair.Key.AcceptChanges();

            }
            DoUnfreezeListViews(list);
        }


        /// <summary>
        /// Freezes every list view that is not frozen yet and returns exactly those for
        /// DoUnfreezeListViews; views already frozen by an outer caller stay frozen afterwards.
        /// </summary>
        public List<FastDataListView> DoFreezeListViews()
        {
            var list = Cfg.ListViews().Where(x => !x.Frozen).ToList();
            list.ForEach(x => x.Frozen = true);
            return list;
        }

        public void DoUnfreezeListViews(List<FastDataListView> aList)
        {
            if (aList == null || !aList.Any()) return;
            aList.ForEach(x => x.Frozen = false);
        }


        /// <summary>
        /// Turns the list view's selection into selected flags on the rows of the tab's source
        /// table. Rows newly in the selection get the flag set, rows that left it get it cleared,
        /// and rows of other tables are ignored. Example: previously flagged A and B, now selected
        /// B and C: C is set, A is cleared, and the changed rows are returned as C then A, both as
        /// pairs with IsNotDeleted and as a plain list.
        /// </summary>
        public Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>> ListViewGetSelectionChangedDataRows(TabPagePanel tabsPage, IList selectedDataRows)
        {
            var dataTableName = tabsPage.GetDataSourceOfListView().ToString();
            var selecteAndDeselectedDataRows = new List<DataRow>();
            try
            {
                if (ViewModel.Tables.Contains(dataTableName))
                {
                    var dataTable = ViewModel.Tables[dataTableName];
                    var oldlySelectedRows = dataTable.Rows.OfType<DataRow>().ToList().Where(x => x.IsSelected()).ToList();
                    var newlySelectedRows =
                        selectedDataRows.OfType<DataRowView>().Where(x => x.Row.Table == dataTable).Select(x => x.Row).ToList();

                    var selectedDataRow = newlySelectedRows.Except(oldlySelectedRows).ToList();
                    selectedDataRow.ForEach(x => x.SelectedSet());
                    selecteAndDeselectedDataRows.AddRange(selectedDataRow);

                    var deselectedDataRow = oldlySelectedRows.Except(newlySelectedRows).ToList();
                    deselectedDataRow.ForEach(x => x.SelectedClear());
                    selecteAndDeselectedDataRows.AddRange(deselectedDataRow);
                }
            }
            catch (Exception e)
            {
                Logger.Error($"Exception: TabPagePanel '{tabsPage}', Table '{dataTableName}'", e);
            }

            var listDataRows = new List<KeyValuePair<DataRow, bool?>>();
            if (selecteAndDeselectedDataRows.Any())
                listDataRows.AddRange(selecteAndDeselectedDataRows.ToDictionary(x => x, x => (bool?)x.IsNotDeleted()).ToList());

            return new Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>>(listDataRows, selecteAndDeselectedDataRows);
        }

        /// <summary>
        /// Returns the first project row flagged as master, or null when there is none or Projects
        /// is not loaded; DataTableCollection's indexer yields null for a missing name.
        /// </summary>
        public static DataRow GetMasterProjectDataRow(TabPagePanel tabsPage)
        {
            var dataTable = ViewModel.Tables[Table.Projects.ToString()];
            return dataTable?.Rows.OfType<DataRow>().Where(x => x.IsMaster()).FirstOrDefault();
        }

        /// <summary>
        /// All project rows not flagged as master; an empty list when Projects is not loaded.
        /// </summary>
        public static List<DataRow> GetReadOnlyProjectDataRows(TabPagePanel tabsPage)
        {
            var dataTable = ViewModel.Tables[Table.Projects.ToString()];
            return dataTable?.Rows.OfType<DataRow>().Where(x => !x.IsMaster()).ToList() ?? new List<DataRow>();
        }


        /// <summary>
        /// Gathers the rows of every child table that match the row's key over each child relation,
        /// as an ArrayList for the tree.
        /// </summary>
        private ArrayList GetChildRows(DataRow dataRow)
        {
            var relations = dataRow.GetChildRelation();
            var rows = new List<DataRow>();
            foreach (DataRelation relation in relations)
            {
                var where = WhereCondition(dataRow, relation);

                if (relation.ChildTable != null)
                    rows.AddRange(relation.ChildTable.Select(where));
            }

            return !rows.Any() ? new ArrayList() : new ArrayList(rows);
        }


        /// <summary>
        /// Builds the DataTable.Select filter for one relation, pairing each child column with the
        /// row's value in the matching parent column and joining the pairs with and. Example: a
        /// relation on _WorkspaceId, for a row whose key is w1, yields _WorkspaceId = 'w1'. A
        /// relation not attached to the row's table gives an empty filter.
        /// </summary>
        private static string WhereCondition(DataRow dataRow, DataRelation dataRelation)
        {
            var where = new StringBuilder();
            if (dataRow.Table.ChildRelations.Contains(dataRelation.RelationName) || dataRow.Table.ParentRelations.Contains(dataRelation.RelationName))
            {
                int ix;
                for (ix = 0; ix < dataRelation.ChildColumns.Count(); ix++)
                {
                    if (ix > 0) where.Append(" and ");
                    where.AppendFormat("{0} = '{1}'", dataRelation.ChildColumns[ix].ColumnName, dataRow[dataRelation.ParentColumns[ix].ColumnName]);
                }
            }

            return where.ToString();
        }

        #endregion

        #region ************ DataSet / DataTables handling ******************

        /// <summary>
        /// Loads the tables of one project through the given connection inside one transaction: a
        /// recursive create-and-fill starting at RootOfProjects, then relations for every table in
        /// the view model, then the flag upgrade, deleted-state and visibility passes and the
        /// per-tab lookups. A failure in these steps is logged and the transaction is still
        /// committed.
        /// </summary>
        private void AddProjectToDataSet(bool isMaster, long dbid, SQLiteConnection session)
        {
            try
            {
                using (var transaction = session.BeginTransaction())
                {
                    try
                    {
                        var rootTable = Table.RootOfProjects;
                        DataTableCreateAndFill(rootTable, isMaster, dbid, session);
                        ViewModel.Tables.OfType<DataTable>().ToList().ForEach(x => DataTableAddRelation(x));
                        pelsaVio.ProjectBrowserHelper.AddFlagDeletedChildrenAndUpdateToProjectsVersion7(ViewModel, session);
                        PBCfg.DeletedAndDeletedChildrenUpdate(ViewModel);
                        PBCfg.VisibleIfCanHaveChildrenAndHasChildren(ViewModel, false);                        
                        PBCfg.GetDataRelationsPerTabPanelPage(ViewModel);
                        PBCfg.GetDataTablesPerTabPanelPage(ViewModel);
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"Exception while creating tables.", e);
                    }
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }




        /// <summary>
        /// Creates or extends the view-model table for aTable from the database schema, builds and
        /// caches its select statement, fills it, recovers from known fill errors and then recurses
        /// into the tables TableRelations lists, so each parent table is filled before its
        /// children.
        /// </summary>
        private void DataTableCreateAndFill(Table aTable, bool isMaster, long dbid, SQLiteConnection session)
        {
            string w;
            string s = "select {0} from {1}";
            var t = aTable.ToString();
            w = string.Format(s, "*", t);
            using (var adapter = DBH.CreateSqliteDataAdapter(w, session))
            {
                // FillSchema adds the table to the shared DataSet on first load, named after the
                // table, with its columns and key as the database reports them.
                adapter.FillSchema(ViewModel, SchemaType.Source, t);

                var dataTable = ViewModel.Tables[t];
                // The select list becomes the explicit column names of the table just built,
                // replacing the *.
                w = string.Format(s, dataTable.ColumnNamesAsCommaSeparatedString(false), t);
                adapter.SelectCommand.CommandText = w;

                // AddIrregularColumns
                if (!dataTable.Columns.Contains(ProjectsColumns.ProjectType.ToString()))
                {
                    // Every table that lacks ProjectType receives ProjectType and Version as long
                    // columns, both added together.
                    dataTable.Columns.Add(ProjectsColumns.ProjectType.ToString(), typeof(long));
                    dataTable.Columns.Add(ProjectsColumns.Version.ToString(), typeof(long));
                }

                // Between BeginLoadData and EndLoadData the table suspends notifications, index
                // upkeep and constraint checks; constraint violations then surface when loading
                // ends.
                dataTable.BeginLoadData();

                // SetColumnPrimaryKey
                dataTable.PrimaryKeySet();

                // SelectCommand Statement for Table Measurements
                if (adapter.SelectCommand != null && t == Table.Measurements.ToString())
                {
                    // Measurements selects only the visible columns; GetSelectPart ends its list
                    // with a comma, which Substring drops.
                    var columnsToIgnore = GetSelectPart(dataTable);
                    w = string.Format(s, columnsToIgnore.Substring(0, columnsToIgnore.Length - 1), t);
                    adapter.SelectCommand.CommandText = w;
                }
                // SelectCommand Statement for Table Geometries
                else if (adapter.SelectCommand != null && t == Table.Geometries.ToString())
                {
                    // Geometries reads the columns not marked as ignored, with its four count
                    // columns turned into subqueries by PrepareTableGeomtriesSelectStatement.
                    w = string.Format(s, Persistency.GetColumnNotIgnoredNamesAsCommaSeparatedString(aTable), t);
                    w = PrepareTableGeomtriesSelectStatement(w);
                    adapter.SelectCommand.CommandText = w;
                }
                // SelectCommand Statement for Table SubWorkspace  - little hack: replace column filter criteria that holds table name in case its populated
                else if (adapter.SelectCommand != null && t == Table._SubWorkspace.ToString())
                {
                    adapter.SelectCommand.CommandText = w;
                    // A _SubWorkspace row whose related table is Measurements is read as relating
                    // to _Groups; every other value passes through. Only the command text gets the
                    // case expression, so the cached statement w stays the plain column list.
                    var replaceWith = $" (case when  {_SubWorkspaceColumns._NameOfRelatedTable} = '{Table.Measurements}' then '{Table._Groups}' else {_SubWorkspaceColumns._NameOfRelatedTable} end) as {_SubWorkspaceColumns._NameOfRelatedTable}";
                    adapter.SelectCommand.CommandText = adapter.SelectCommand.CommandText.Replace($"{_SubWorkspaceColumns._NameOfRelatedTable}",
                        $"{replaceWith}");
                }
                else if (Persistency.HasTableColumnSpecifications(aTable))
                {
                    // Tables with column specifications read only the columns not marked as
                    // ignored, through a new command; columns outside the not-ignored, not-hidden
                    // set are relaxed so their absence breaks no unique or not-null constraint.
                    w = string.Format(s, Persistency.GetColumnNotIgnoredNamesAsCommaSeparatedString(aTable), t);
                    adapter.SelectCommand = new SQLiteCommand(w, session);

                    OrphanedColumnsRemoveConstraints(dataTable, dataTable.ColumnNames(false), Persistency.GetColumnNotIgnoredAndNotHiddenNames(aTable));
                }

                // Stores w when the table has no statement yet or a different one; the two checks
                // together amount to absent or changed.
                if (!DataTableSelectStatements.ContainsKey(t) || (DataTableSelectStatements.ContainsKey(t) && !string.Equals(DataTableSelectStatements[t], w)))
                    DataTableSelectStatements[t] = w;


                // Fill datatable with joined and filtered columns union

                try
                {
                    // DBH.Completing adjusts the adapter for the master flag and dbid of this
                    // project before rows are read.
                    DBH.Completing(adapter, aTable, isMaster, dbid);

                    adapter.Fill(ViewModel, t);
                }
                catch (ConstraintException)
                {
                    try
                    {
                        // Collects each distinct row error text left by the failed fill.
                        var errors = ViewModel.Tables[t].Rows.OfType<DataRow>().Where(x => !string.IsNullOrEmpty(x.RowError)).ToList();
                        var errorList = new List<string>();

                        foreach (var dataRow in errors)
                        {
                            if (!errorList.Contains(dataRow.RowError))
                                errorList.Add(dataRow.RowError);
                        }

                        var AddGroups = false;
                        foreach (var error in errorList)
                        {
                            // Errors naming the Measurements_To__Groups relation are repaired by
                            // adding a group row for the workspace; all other errors are only
                            // logged. The workspace id is read as the substring that starts after
                            // the first '(' of the error text and is as long as an id made by
                            // DBHelper.CreateNewId.
                            if (error.Contains("Measurements_To__Groups"))
                            {
                                var group = ViewModel.Tables[Table._Groups.ToString()].NewRow();
                                group[_GroupsColumns._TableName.ToString()] = Table.Measurements.ToString();
                                group[_GroupsColumns._GroupChildCount.ToString()] = 1;
                                var workspaceId = error.Substring(error.IndexOf("(") + 1, DBHelper.CreateNewId().Length);
                                group[_GroupsColumns._WorkspaceId.ToString()] = workspaceId;
                                // The new group row takes its _Id and _Name from the _SubModelId
                                // of the Measurements sub-workspace of that workspace; without
                                // such a sub-workspace no row is added.
                                var workspaceRow = ViewModel.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().
                                    FirstOrDefault(x => Convert.ToString(x[_SubWorkspaceColumns._ModelId.ToString()]) == workspaceId && Convert.ToString(x[_SubWorkspaceColumns._NameOfBaseTable.ToString()]) == Table.Measurements.ToString());
                                if (workspaceRow != null)
                                {
                                    var subWorkspaceId = (string)workspaceRow[_SubWorkspaceColumns._SubModelId.ToString()];
                                    group[_GroupsColumns._Id.ToString()] = subWorkspaceId;
                                    group[_GroupsColumns._Name.ToString()] = subWorkspaceId;

                                    ViewModel.Tables[Table._Groups.ToString()].Rows.Add(group);
                                    AddGroups = true;
                                }
                            }
                            else Logger.Error(error);
                        }

                        // New group rows are written to the database and the groups table is read
                        // back, so the view model holds the stored rows.
                        if (AddGroups)
                        {
                            string aSelectStatement1 = "select rowid, {0} from {1}";
                            string selectColumns = "*";
                            Table aTable1 = Table._Groups;
                            using (var dataAdapter = DBH.CreateSqliteDataAdapter(string.Format(aSelectStatement1, selectColumns, aTable1.ToString()), session))
                            {
                                dataAdapter.Update(ViewModel.Tables[Table._Groups.ToString()]);
                                dataAdapter.Fill(ViewModel.Tables[Table._Groups.ToString()]);
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                    }
                }
                catch (Exception e)
                {
                    // A failure outside the constraint case is only logged, except for
                    // _SubWorkspace: there, rows whose workspace id matches no Workspaces primary
                    // key are collected and passed to CleanupTableSubWorkspace.
                    if (!string.Equals(t, Table._SubWorkspace.ToString()))
                        Logger.Error($"Exception while filling table '{t}'.", e);
                    else
                    {
                        Logger.Warn($"Table {t}: Recover '{e.Message}'.");
                        var destinationModel = ViewModel.Tables[Table.Workspaces.ToString()];
                        var orphans = new List<string>();
                        foreach (var row in ViewModel.Tables[t].Rows.OfType<DataRow>())
                        {
                            var id = row.ColumnValueWorkspaceId();
                            if (destinationModel.Rows.OfType<DataRow>().Any(x => string.Equals(x.ColumnValuePrimaryKey(), id)))
                                continue;
                            orphans.Add(id);
                            Logger.Warn($"Table {t}: Parent Workspace with id {id} is missing.");
                        }

                        if (orphans.Any())
                            this.CleanupTableSubWorkspace(session, adapter, orphans);

                    }
                }

                dataTable.EndLoadData();

                // DataTableCreateAndFill next Table
                foreach (var tableEnum in aTable.TableRelations())
                    DataTableCreateAndFill(tableEnum, isMaster, dbid, session);
            }
        }




        /// <summary>
        /// Adds one database column to a view-model table together with its values; nothing happens
        /// when the table already has the column. The _Id and column values are read from the
        /// master database into a scratch table, the column is added with the scratch column's
        /// type, the scratch rows are merged in, and the cached select gets the column appended.
        /// </summary>
        public void DataTableAddColumnWithData(string aDataTableName, string aDataColumnName)
        {
            if (ViewModel.Tables.Contains(aDataTableName) && ViewModel.Tables[aDataTableName].Columns.Contains(aDataColumnName))
                return;
            var addedWorkspaceNameColumn = new DataTable(aDataTableName);
            var destinationModel = ViewModel.Tables[aDataTableName];
            var cmd = $"select {ColumnsCommonlyUsed._Id}, {aDataColumnName} from {aDataTableName}";
            using (var conn = DBH.NewSqliteConnection(DatabaseMaster))
            using (var adapter = DBH.CreateSqliteDataAdapterBase(cmd, conn, null))
            {
                adapter.Fill(addedWorkspaceNameColumn);
                destinationModel.Columns.Add(aDataColumnName, addedWorkspaceNameColumn.Columns[aDataColumnName].DataType);
                ViewModel.Tables[aDataTableName].Merge(addedWorkspaceNameColumn);
                VMPDB.DataTableSelectStatements[aDataTableName] = DBH.AddColumnToSelectStmt(VMPDB.DataTableSelectStatements[aDataTableName], aDataColumnName);
            }
        }

        /// <summary>
        /// Deletes the sub-workspace rows whose foreign key is in the given list, writes the
        /// deletions through the given adapter in their own transaction, accepts them and marks the
        /// working project as changed.
        /// </summary>
        void CleanupTableSubWorkspace(SQLiteConnection aSession, SQLiteDataAdapter aSubworkspaceTableDataAdapter, List<string> aListOfDanglingSubWorkspaceWorkspaceIds)
        {
            var subworkspaceTable = ViewModel.Tables[Table._SubWorkspace.ToString()];
            subworkspaceTable.Rows.OfType<DataRow>().Where(x => aListOfDanglingSubWorkspaceWorkspaceIds.Contains(x.ColumnValueForeignKey())).ToList().ForEach(x => x.Delete());

            using (var transaction = aSession.BeginTransaction())
            {
                aSubworkspaceTableDataAdapter.Update(ViewModel, subworkspaceTable.TableName);
                transaction.Commit();
            }
            subworkspaceTable.AcceptChanges();

            ProjectBrowserForm.Component.Manager.WorkingProject.SetDirty(netProjectWatcherStatus.CHANGED);
        }
        

        /// <summary>
        /// Rewrites the Geometries select so the _Nodes, _Lines, _Components and _Triangles columns
        /// are counted live from their tables. Geometries is aliased g, and each column name
        /// becomes a count subquery: _Nodes turns into (select count(*) from [Nodes] where
        /// _GeometryId = g._Id) as _Nodes.
        /// </summary>
        private static string PrepareTableGeomtriesSelectStatement(string aSelectStmt)
        {
            var replaceDictionary = new Dictionary<string, string>();
            replaceDictionary.Add(GeometriesColumns._Nodes.ToString(), Table.Nodes.ToString());
            replaceDictionary.Add(GeometriesColumns._Lines.ToString(),Table.Lines.ToString());
            replaceDictionary.Add(GeometriesColumns._Components.ToString(), Table.Components.ToString());
            replaceDictionary.Add(GeometriesColumns._Triangles.ToString(), Table.Triangles.ToString());

            var alias = "g";
            var rBase = $"(select count(*) from [{{0}}] where {ComponentsColumns._GeometryId} = {alias}.{GeometriesColumns._Id}) as {{1}}";
            var replaceWith = $"{Table.Geometries} {alias}";
            var selectStmt = aSelectStmt.Replace(Table.Geometries.ToString(), replaceWith);
            foreach (var kvPairReplace in replaceDictionary)
            {
                selectStmt = selectStmt.Replace(kvPairReplace.Key, string.Format(rBase, kvPairReplace.Value, kvPairReplace.Key));
            }

            return selectStmt;
        }




        /// <summary>
        /// Builds the Measurements column list for the select while removing invisible columns from
        /// the table itself. Columns are walked from last to first so removing one leaves the
        /// unvisited indices intact; dbid, rowid, _TargetProjectName and Workspace stay in the
        /// table but are not selected. Example: columns _Id, A (hidden), B give "B,_Id," and A is
        /// removed. Other tables get an empty string.
        /// </summary>
        private static string GetSelectPart(DataTable aDataTable)
        {
            var columnsToIgnore = string.Empty;
            if (aDataTable.TableName == Table.Measurements.ToString())
            {
                for (var ix = aDataTable.Columns.Count - 1; ix >= 0; ix--)
                {
                    var column = aDataTable.Columns[ix];
                    if (column.ColumnName == ColumnsCommonlyUsed.dbid.ToString()
                        || column.ColumnName == ColumnsCommonlyUsed.rowid.ToString()
                        || column.ColumnName == MeasurementsColumns._TargetProjectName.ToString()
                        || column.ColumnName == MeasurementsColumns.Workspace.ToString())
                    {
                        continue;
                    }

                    if (!Persistency.Instance.IsMeasurementColumnVisible(column.ColumnName))
                    {
                        aDataTable.Columns.Remove(column);
                        continue;
                    }

                    columnsToIgnore = $"{columnsToIgnore}{column.ColumnName},";
                }
            }
            return columnsToIgnore;
        }

        /// <summary>
        /// Columns the table has but the select will not read get Unique off and nulls allowed, so
        /// rows loaded without them still pass the constraints; names missing from the table are
        /// skipped.
        /// </summary>
        private static void OrphanedColumnsRemoveConstraints(DataTable dataTable, IList<string> columnNamesTable, IList<string> columnNamesToRead)
        {
            foreach (var orphanedColumnName in columnNamesTable.Except(columnNamesToRead))
            {
                var orphanedColumn = dataTable.Columns[orphanedColumnName];
                if (orphanedColumn == null)
                    continue;
                orphanedColumn.Unique = false;
                orphanedColumn.AllowDBNull = true;
            }
        }

        /// <summary>
        /// Creates one DataRelation per parent-child column set that Relations() reports for the
        /// table, named child_To_parent, for example Measurements_To_Workspaces. Sets with no
        /// columns and names already present are skipped, and a failure is logged per relation.
        /// </summary>
        private void DataTableAddRelation(DataTable aDataTable)
        {
            var relations = aDataTable.Relations();
            var name = string.Empty;

            foreach (var relation in relations)
            {
                try
                {
                    if (relation.Key.Count == 0 || relation.Value.Count == 0)
                        continue;

                    name = relation.Value[0].Table.TableName + "_To_" + relation.Key[0].Table.TableName;
                    if (!ViewModel.Relations.Contains(name))
                    {
                        // The relation to the groups gets no constraint: an ungrouped measurement's
                        // _GroupName is null, which the project database's key accepts but a DataSet
                        // key accepts only with its other columns null too.
                        var constrained = !relation.Key[0].Table.IsAGroupDataTable();
                        var dataRelation = ViewModel.Relations.Add(name, relation.Key.ToArray(), relation.Value.ToArray(), constrained);

                        if (constrained)
                        {
                            // Constrained relations cascade deletes and key changes from a parent
                            // row to its children.
                            dataRelation.ChildKeyConstraint.DeleteRule = Rule.Cascade;
                            dataRelation.ChildKeyConstraint.UpdateRule = Rule.Cascade;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Adding relation '" + name + "' failed.", e.Message);
                }
            }
        }

        /// <summary>
        /// Writes the Flags of every table except the group table, and the GroupBy of workspaces,
        /// back to the master database in one transaction, then saves the persisted column layout.
        /// The list views stay frozen until the end, even when an exception escapes.
        /// </summary>
        public void SavePersistDatabaseValues()
        {
            var lv = DoFreezeListViews();
            try
            {
                using (var conn = new SQLiteConnection(DBH.CreateSqliteConnectionString(DatabaseMaster), true))
                {
                    conn.Open();

                    using (var transaction = conn.BeginTransaction())
                    {
                        foreach (var dataTable in ViewModel.Tables.OfType<DataTable>())
                        {
                            // skip table which do NOT contains Flags column i.e. table Group
                            if (dataTable.IsAGroupDataTable())
                                continue;

                            using (var adapter = DBH.CreateSqliteDataAdapter(DataTableSelectStatements[dataTable.TableName], conn))
                            {
                                PrepareDataAdapter(dataTable, adapter, conn);
                                try
                                {
                                    // A failing table is logged and the next table is still
                                    // written; ContinueUpdateOnError, set in PrepareDataAdapter,
                                    // also lets single rows fail without stopping the table.
                                    adapter.Update(ViewModel, dataTable.TableName);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error($"Table {dataTable.TableName}", e);
                                }
                            }
                        }
                        transaction.Commit();
                    }
                    conn.Close();
                }

                Persistency.Instance.SavePersistColumns(RegistryItem.LatestBrowserFormatFile);
            }
            finally
            {
                DoUnfreezeListViews(lv);
            }
        }


        /// <summary>
        /// Writes recorder and channel changes, such as repaired paths or deleted rows, to the
        /// master database in one transaction; it returns at once when the Recorders table is not
        /// loaded.
        /// </summary>
        public void SaveRecordersWithNewPaths()
        {
            if (ViewModel.Tables[Table.Recorders.ToString()] == null)
                return;
            using (var conn = DBH.NewSqliteConnection(DatabaseMaster))
            {
                conn.Open();

                using (var transaction = conn.BeginTransaction())
                {
                    // Channels are written before recorders, so when a recorder was deleted with
                    // the cascade rule its channel deletions reach the database ahead of the
                    // recorder's own.
                    var tableNames = new List<Table> { Table.RecorderChannels, Table.Recorders };
                    foreach (var tableName in tableNames)
                    {
                        var tableEnumName = tableName.ToString();
                        using (var adapter = DBH.CreateSqliteDataAdapter(Instance[tableEnumName], conn))
                        {
                            try
                            {
                                adapter.Update(ViewModel, tableEnumName);
                                Logger.Info($"Update recorder paths in AWC-file.");
                            }
                            catch (Exception e)
                            {
                                Logger.Error($"Table {tableEnumName}", e);
                            }
                        }
                    }
                    transaction.Commit();
                }
                conn.Close();
            }
        }


        /// <summary>
        /// Replaces the adapter's update command with one that writes only Flags, keyed by _Id,
        /// plus GroupBy for Workspaces. The flags are ANDed with a fixed mask, so only the bits set
        /// in the mask are stored and the others become 0 in the database; ifnull stores 0 when the
        /// flags are null.
        /// </summary>
        private static void PrepareDataAdapter(DataTable aDataTable, SQLiteDataAdapter aDataAdapter, SQLiteConnection session)
        {
            var updateCommand = new SQLiteCommand(session);
            var parameterFlags = updateCommand.Parameters.Add("@Flags", DbType.Int64);
            parameterFlags.SourceColumn = ColumnsCommonlyUsed._Flags.ToString();
            var parameterId = updateCommand.Parameters.Add("@Id", DbType.String);
            parameterId.SourceColumn = ColumnsCommonlyUsed._Id.ToString();
            var flagsToFilter = 54043195528453152L;

            if (Equals(aDataTable.TableName, Table.Workspaces.ToString()))
            {
                updateCommand.CommandText = $"update [{aDataTable.TableName}] set {ColumnsCommonlyUsed._Flags} = ifnull(@Flags & {flagsToFilter}, 0), {ColumnsCommonlyUsed._GroupBy} = @GroupBy where {ColumnsCommonlyUsed._Id} = @Id";
                var parameterGroupBy = updateCommand.Parameters.Add("@GroupBy", DbType.Int64);
                parameterGroupBy.SourceColumn = ColumnsCommonlyUsed._GroupBy.ToString();
            }
            else
            {
                updateCommand.CommandText = $"update [{aDataTable.TableName}] set {ColumnsCommonlyUsed._Flags} = ifnull(@Flags & {flagsToFilter}, 0) where {ColumnsCommonlyUsed._Id} = @Id";
            }
            aDataAdapter.UpdateCommand = updateCommand;
            aDataAdapter.ContinueUpdateOnError = true;
        }

        /// <summary>
        /// Refills one view-model table from the master database and drops rows that were removed
        /// there. The table is filled with its cached select; when the view model then holds more
        /// rows than the database table, master rows whose key is missing from the database are
        /// flagged deleted, reported to the form's reference-database handler, deleted and
        /// accepted. Sub-workspace visibility is recomputed afterwards.
        /// </summary>
        public static void UpdateOneTableWithDatabaseValues(string tableName, string projectId = "")
        {
            var dataTable = ViewModel.Tables[tableName];
            if (dataTable == null)
            {
                Logger.Warn($"ViewModel does not contain table {tableName}");
                return;
            }

            using (var conn = DBH.NewSqliteConnection(DatabaseMaster))
            {
                conn.Open();

                using (var selectStmt = DBH.CreateSqliteDataAdapterCompletely(DataTableSelectStatements[dataTable.TableName], conn, null, false, true, 0L))
                {
                    selectStmt.ContinueUpdateOnError = true;
                    selectStmt.Fill(dataTable);

                    // the ViewModel should be notified even in case of deletion
                    var commandStr = $"select count(*) from {tableName}";
                    var rowCount = conn.Query<long>(commandStr).Single();
                    // Only a row count above the database's own starts the key comparison; with
                    // equal or lower counts no row is removed.
                    if (dataTable.Rows.Count > rowCount)
                    {
                        var commandStr1 = $"select {dataTable.ColumnNamePrimaryKey()} from {tableName}";
                        var listOfIds = conn.Query<string>(commandStr1).ToList();
                        var abc = dataTable.Rows.OfType<DataRow>().Where(x => !listOfIds.Contains(x.ColumnValuePrimaryKey()) && x.IsMaster()).ToList();
                        abc.ForEach(x => x.DeletedSet());
                        ProjectBrowserForm.Instance.ToReferenceDatabaseDataRows(abc.ToArray(), callerMemberName: "UpdateOneTableWithDatabaseValues");
                        abc.ForEach(x => x.Delete());
                        dataTable.AcceptChanges();
                    }
                    // prevent adding of SubWorkspaces for just removed measurements
                    if (ViewModel.Tables.Contains(Table._SubWorkspace.ToString()))
                    {
                        foreach (DataRow row in ViewModel.Tables[Table._SubWorkspace.ToString()].Rows)
                        {
                            row.VisibleIfCanHaveChildrenAndHasChildren(false);
                        }
                    }
                }
                conn.Close();
            }
        }

        #endregion

        #region  ************ Grids ******************

        /// <summary>
        /// Opens or reuses a viewer page for the selected rows. The page-created handler is hooked
        /// only when none is set, and the list and component are stored on the event object for it.
        /// If no matching viewer exists, a page for the first requested type is added, multi-charts
        /// when none remains, and the handler later shows the data; otherwise the first viewer, or
        /// the most recent page's viewer when several match, is announced through AlertPageCreated.
        /// In both cases the analyser service is finally told to select the view.
        /// </summary>
        public static void GridSendSelectedItemsToChart(ArrayList aList, IComponentInterface component, List<eControlType> desiredTypes)
        {
            try
            {
                if (aList == null || component == null || component.Manager == null || component.Manager.Mainframe == null || desiredTypes == null)
                {
                    Logger.Warn($"One of the required argument is 'null'");
                    return;
                }

                // setup page viewer event
                if (component.Manager.Mainframe.PageCreatedEvent.OnPageCreated == null)
                    component.Manager.Mainframe.PageCreatedEvent.OnPageCreated += NetPageCreatedEvent_OnPageCreated;

                component.Manager.Mainframe.PageCreatedEvent.List = aList;
                component.Manager.Mainframe.PageCreatedEvent.Component = component;

                // Control types that have a viewer, with the prog ids of those viewers; the same
                // ids drive the switch in NetPageCreatedEvent_OnPageCreated.
                var pl = new Dictionary<eControlType, string>
                    {
                        {eControlType.eMultiCharts, "mp_soa_ui_multicharts.application"},
                        {eControlType.eChart, "mp_soa_ui_chart.application"},
                        {eControlType.eWaterfall, "mp_soa_ui_waterfall.application"},
                        {eControlType.eAnimation, "mp_soa_ui_animation.application"},
                        {eControlType.eGPSViewer, "mp_soa_ui_gpsviewer.application"},
                    };

                // Types with no viewer here (the grid plot the double-click asks for first) are passed over.
                desiredTypes = desiredTypes.Where(pl.ContainsKey).ToList();
                var arrList = new List<string>();
                foreach (var desiredType in desiredTypes)
                    arrList.Add(pl[desiredType]);

                // if no 'mainframeviewer.control.*.application' is in existance, then go ahead and create one
                var controls = CNetManagerOperations.GetAvailableViewers(component.Manager, arrList);
                if (controls.Count <= 0)
                {
                    var key = "mp_soa_ui_multicharts.application";
                    var desiredType = eControlType.eMultiCharts;
                    if (desiredTypes.Count > 0)
                    {
                        desiredType = desiredTypes[0];
                        key = pl[desiredType];
                    }
                    component.Manager.Mainframe.PageCreatedEvent.ComponentProgId = key;
                    component.Manager.Mainframe.AddPage(manager: component.Manager, iRows: 1, iColumns: 1, progId: key.ToLower(), ctrlType: desiredType);
                }
                else
                {
                    // check of required viewer type is available, use first entry by default
                    var ComponentProgId = controls[0];
                    // The control type is the first requested one; only with an empty request is
                    // it looked up from the viewer's prog id.
                    var eControlTypeDeterminedByProgId = desiredTypes.Count > 0 ? desiredTypes[0] : pl.FirstOrDefault(x => x.Value == ComponentProgId).Key;

                    // narrow down in case mutliple
                    if (controls.Count > 1)
                    {
                        // With several matches the viewer of the most recent page is reused if it
                        // is among them, and the type is then taken from its prog id.
                        var prevControl = Viewers.GetMostRecentComponentPage(component.Manager, null);
                        if (prevControl != null)
                        {
                            var progId = prevControl.ProgId.ToLower();
                            if (controls.Contains(progId))
                            {
                                // its OK - recycle previous viewer
                                ComponentProgId = progId;
                                eControlTypeDeterminedByProgId = pl.FirstOrDefault(x => x.Value == ComponentProgId).Key;
                            }
                            prevControl = null;
                        }
                    }

                    // in case no page create event handling - just propagate via alert PageCreated event
                    component.Manager.Mainframe.PageCreatedEvent.ComponentProgId = ComponentProgId;
                    component.Manager.Mainframe.AlertPageCreated(eControlTypeDeterminedByProgId);
                }

                object mEventParam = new CEventParameter();
                object param2 = new CEventParameter();
                ((dynamic)mEventParam).Type = netEventParameterType.EVENT_STRING;
                ((dynamic)mEventParam).Value = "SelectView";
                // The event carries the string SelectView as its first parameter; all later by-ref
                // slots share one empty parameter object.
                component.Manager.SendEvent("mpnetanalyser.application", ManagerEvent.MM_EVENT_SERVICE_SELECT, ref mEventParam, ref param2, ref param2, ref param2, ref param2, ref param2, ref param2, ref param2, ref param2, ref param2);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Shows selected rows in a viewer directly. For charts, only on the workspaces tab:
        /// selected recorder channels go to a chart and the 2D mainframe viewer, otherwise the
        /// selected measurements go to the 2D viewer, and an empty selection does nothing. For
        /// animation, a geometry row passes its _Id and _ProjectId; on the workspaces tab the mode
        /// information of every row is collected and the workspace id of the last row is used.
        /// Other control types do nothing.
        /// </summary>
        public static void SendSelectedItemsToChartViewer(ArrayList aList, IComponentInterface component, eControlType desiredType)
        {
            try
            {
                if (aList == null || component == null || component.Manager == null || component.Manager.Mainframe == null)
                {
                    Logger.Warn($"One of the required argument is 'null'");
                    return;
                }

                switch (desiredType)
                {

                    case eControlType.eChart:
                        if (ProjectBrowserForm.TagSelectedTree != TabPagePanel.ProjectWorkspaces)
                            return;

                        var recorders = GetSelectedRecorders(aList);
                        if (recorders.Count() <= 0)
                        {
                            var mList = pelsaVio.QueriesForMeasurements.GetSelectedMeasurements();
                            if (mList == null || mList.Count() <= 0)
                                return;

                            if (!component.Manager.ShowMeasurementsInMainframeViewer(mList))
                                Logger.Warn("Measurements could not be shown in 2D MainframeViewer");
                        }
                        else
                        {
                            Viewers.ShowChartRecorderMeasurements(component.Manager, recorders);
                            if (!component.Manager.ShowRecordersInMainframeViewer(recorders))
                                Logger.Warn("Recorders could not be shown in 2D MainframeViewer");
                        }
                        break;

                    case eControlType.eAnimation:

                        switch (ProjectBrowserForm.TagSelectedTree)
                        {
                            // Animation for geometry model selected
                            case TabPagePanel.ProjectGeometries:

                                var dr = (DataRow)aList[0];
                                var mediaFilePath = Convert.ToString(dr[GeometriesColumns._Id.ToString()]);
                                var mainFilePath = Convert.ToString(dr[GeometriesColumns._ProjectId.ToString()]);

                                if (!component.Manager.ShowGeometriesInMainframeViewer(mediaFilePath, mainFilePath))
                                    Logger.Warn("Geometry could not be shown in Animation MainframeViewer");

                                break;

                            // Animation for mode set selected
                            case TabPagePanel.ProjectWorkspaces:

                                var geomId = string.Empty;
                                var dbName = string.Empty;
                                var listAnimationsFromId = new List<string>();

                                foreach (DataRow r in aList)
                                {
                                    var rComponent = string.Empty;
                                    if (pelsaVio.QueriesForModes.GetModeInformation(r, ref rComponent, ref dbName))
                                        listAnimationsFromId.Add(rComponent);
                                    geomId = Convert.ToString(r[ModesColumns._WorkspaceId.ToString()]);
                                }

                                if (!component.Manager.ShowModesInMainframeViewer(listAnimationsFromId, geomId, dbName))
                                    Logger.Warn("Mode could not be shown in Animation MainframeViewer");

                                break;
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Runs once per page creation: the handler unhooks itself first, so the next
        /// GridSendSelectedItemsToChart call hooks it again. The new page's prog id selects how the
        /// stored list is shown, and for the two chart types recorder channels take precedence over
        /// selected measurements as in SendSelectedItemsToChartViewer.
        /// </summary>
        public static void NetPageCreatedEvent_OnPageCreated(object sender, INetPageViewerPageCreatedEventsArgs e)
        {
            try
            {
                var component = e.Component;
                // release handler
                component.Manager.Mainframe.PageCreatedEvent.OnPageCreated = null;

                switch (e.ComponentProgId)
                {

                    case "mp_soa_ui_chart.application":

                        if (ProjectBrowserForm.TagSelectedTree != TabPagePanel.ProjectWorkspaces)
                            return;

                        var aComponentIds = GetSelectedRecorders(e.List);
                        if (aComponentIds.Count() <= 0)
                        {
                            var measurementIds = pelsaVio.QueriesForMeasurements.GetSelectedMeasurements();
                            if (measurementIds == null || measurementIds.Count() <= 0)
                                return;
                            Viewers.ShowChartMeasurements(component.Manager, measurementIds);
                        }
                        else
                        {
                            Viewers.ShowChartRecorderMeasurements(component.Manager, aComponentIds);
                        }
                        break;

                    case "mp_soa_ui_multicharts.application":

                        if (ProjectBrowserForm.TagSelectedTree != TabPagePanel.ProjectWorkspaces)
                            return;

                        var componentIds = GetSelectedRecorders(e.List);
                        if (componentIds.Count() <= 0)
                        {
                            var componentIds1 = pelsaVio.QueriesForMeasurements.GetSelectedMeasurements();
                            if (componentIds1 == null || componentIds1.Count() <= 0)
                                return;
                            Viewers.ShowMultiChartMeasurements(component.Manager, componentIds1);
                        }
                        else
                        {
                            Viewers.ShowMultiChartRecorderMeasurements(component.Manager, componentIds);
                        }
                        break;

                    case "mp_soa_ui_waterfall.application":

                        if (ProjectBrowserForm.TagSelectedTree != TabPagePanel.ProjectWorkspaces)
                            return;

                        var componentIds2 = pelsaVio.QueriesForMeasurements.GetSelectedMeasurements();
                        if (componentIds2 == null || componentIds2.Count() <= 0)
                            return;
                        Viewers.ShowWaterfallMeasurements(component.Manager, componentIds2, e.ControlType);
                        break;

                    case "mp_soa_ui_animation.application":

                        switch (ProjectBrowserForm.TagSelectedTree)
                        {
                            // Animation for geometry model selected
                            case TabPagePanel.ProjectGeometries:
                                var dr = (DataRow)e.List[0];
                                var mediaFile = Convert.ToString(dr[GeometriesColumns._Id.ToString()]);
                                var mainFile = Convert.ToString(dr[GeometriesColumns._ProjectId.ToString()]);

                                Viewers.ShowGeometry(component.Manager, mediaFile, mainFile);
                                break;

                            // Animation for mode set selected
                            case TabPagePanel.ProjectWorkspaces:

                                var geomId = string.Empty;
                                var dbName = string.Empty;
                                var listAnimationsFromId = new List<string>();
                                foreach (DataRow r in e.List)
                                {
                                    var rComponent = string.Empty;
                                    if (pelsaVio.QueriesForModes.GetModeInformation(r, ref rComponent, ref dbName))
                                        listAnimationsFromId.Add(rComponent);
                                    geomId = Convert.ToString(r[ModesColumns._WorkspaceId.ToString()]);
                                }
                                Viewers.ShowMode(component.Manager, listAnimationsFromId, geomId, dbName);
                                break;
                        }
                        break;

                    case "mp_soa_ui_gpsviewer.application":

                        CNetSqLiteCollection componentIds3 = null;
                        var channelType = ChannelType.Unknown;

                        // Outside the workspaces tab only the first row's GPS track is redrawn,
                        // using the project path of its workspace. On the workspaces tab the first
                        // row's table decides the kind of channel, and a selection of any other
                        // table, or one that yields nothing, shows nothing.
                        if (ProjectBrowserForm.TagSelectedTree != TabPagePanel.ProjectWorkspaces)
                        {
                            var adr = (DataRow)e.List[0];
                            var idCurr = Convert.ToString(adr[GPSTracksColumns._Id.ToString()]);
                            var dbPath = DBH.GetProjectPathForWorkspaceId(Convert.ToString(adr[GPSTracksColumns._WorkspaceId.ToString()]));
                            Viewers.RedrawGpsTrack(component.Manager, dbPath, idCurr);
                        }
                        else
                        {
                            if (e.List.Count > 0 && e.List[0] is DataRow firstDataRow)
                            {
                                switch (firstDataRow.Table.TableName)
                                {
                                    // Measurements selected
                                    case "Measurements":
                                        channelType = ChannelType.Measurement;
                                        componentIds3 = pelsaVio.QueriesForMeasurements.GetSelectedMeasurements();
                                        break;
                                    // Recorders selected
                                    case "RecorderChannels":
                                        channelType = ChannelType.Recorder;
                                        componentIds3 = GetSelectedRecorders(e.List);
                                        break;
                                    // GPS tracks selected
                                    case "GPSTracks":
                                        componentIds3 = new CNetSqLiteCollection();
                                        channelType = ChannelType.GPSTrack;

                                        foreach (DataRow dr in e.List)
                                        {
                                            var id = Convert.ToString(dr[GPSTracksColumns._Id.ToString()]);
                                            var dbasePath = DBH.GetProjectPathForWorkspaceId(Convert.ToString(dr[GPSTracksColumns._WorkspaceId.ToString()]));
                                            // GPS tracks whose id or project path is empty are
                                            // left out.
                                            if (!String.IsNullOrEmpty(id) && !String.IsNullOrEmpty(dbasePath))
                                                componentIds3.Add(Convert.ToString(dbasePath), Convert.ToString(id));
                                        }
                                        break;
                                }
                            }

                            // selection is not conform to poses above: no further action
                            if (componentIds3 == null || componentIds3.Count() <= 0)
                                return;

                            Viewers.ShowGpsTrack(component.Manager, componentIds3, channelType);
                        }

                        break;
                }
            }
            catch (Exception e1)
            {
                Logger.Error(e1);
            }
        }

        /// <summary>
        /// returns collection of database file name and recorder channel id of the selected recorder channels
        /// </summary>
        /// <param name="aList">list of DataRows of type 'RecorderChannels'</param>
        /// <returns></returns>
        private static CNetSqLiteCollection GetSelectedRecorders(ArrayList aList)
        {
            // Rows of any other table are skipped, as are channels whose _Id or database file name
            // is empty; every kept entry uses the same reference database file name.
            var fileToFilePathList = new CNetSqLiteCollection();
            try
            {

                foreach (DataRow r in aList)
                {
                    string recorderPath = string.Empty;

                    var dbName = DBH.GetDatabaseFilenameFromReferenceDB();

                    if (r.Table.TableName != Table.RecorderChannels.ToString())
                        continue;

                    var refFile = Convert.ToString(r[RecorderChannelsColumns._RecorderId.ToString()]);
                    DBH.GetRecorderFilename(DBH.GetDatabaseFilenameFromReferenceDB(), refFile);

                    recorderPath = Convert.ToString(r[RecorderChannelsColumns._Id.ToString()]);
                    if (!String.IsNullOrEmpty(recorderPath) && !String.IsNullOrEmpty(dbName))
                        fileToFilePathList.Add(Convert.ToString(dbName), Convert.ToString(recorderPath));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return fileToFilePathList;
        }

        #endregion
    }
    #endregion
}
