/*
 * Adds a workspace row to a project's SQLite database and mirrors it into the shared view model.
 * The row is either a copy of an existing workspace or a new one with a proposed name. Both entry
 * points open their own connection and build a schema-only Workspaces table through
 * OperationAddWorkspaceInit. They then create the row in that table and in the view-model table,
 * write it with the adapter inside a transaction, and reload the sub-workspace and group rows for
 * the new id into the view model. The steps share data through static properties, so each entry
 * point must set ProjectId, the view-model table and Session before any private method runs.
 */
using CALDAZA.SOLROTOR;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ELSAVIO.ProjectBrowser
{
    public class OpAdd
    {
        #region declarations
        private static readonly string TableNameWorkspaces  = Table.Workspaces.ToString();
        private static readonly string DefaultNewWorkspaceName  = "New Workspace";
        private static readonly string FmtNewWorkspaceName  = "New Workspace ({0})";
        private static readonly string PatternExistingWorkspaceNameNumber  = @"\p{N}{1,}";
        /// <summary>
        /// Matches the literal text "New Workspace (" followed by one or more numeric characters
        /// and ")"; the parentheses are escaped so they are not read as a regex group.
        /// </summary>
        private static readonly string PatternExistingWorkspaceName  = string.Format(@"New Workspace \({0}\)", PatternExistingWorkspaceNameNumber);
        private static DataSet DataSet  { get; set; }
        /// <summary>
        /// Created per call by OperationAddWorkspaceInit with the database schema but no loaded
        /// rows, so an adapter Update writes only the row added here.
        /// </summary>
        private static DataTable DataTableWorkspaces  { get; set; }
        /// <summary>
        /// The view model's Workspaces table, which has more columns than the database table; new
        /// rows are mirrored into it by column name, and the sub-workspace and group tables are
        /// filled into its data set.
        /// </summary>
        private static DataTable DataTableWorkspacesProjectBrowser  { get; set; }
        /// <summary>
        /// Row mirrored into the view model by the last add; it is the second item of the returned
        /// tuple and supplies the id used to reload sub-workspaces and groups.
        /// </summary>
        private static DataRow DataRowWorkspacesProjectBrowser  { get; set; }
        private static string ProjectId  { get; set; }
        /// <summary>
        /// Holds the Workspaces adapter from OperationAddWorkspaceInit until the Update, then is
        /// replaced by the sub-workspace and group adapters; the finally blocks dispose whichever
        /// one it holds last.
        /// </summary>
        private static SQLiteDataAdapter DataAdapterAny  { get; set; }
        /// <summary>
        /// Assigned by each entry point's using block; every private step runs on it, so it is only
        /// usable inside that block.
        /// </summary>
        private static SQLiteConnection Session  { get; set; }
        #endregion declarations

        #region internal members
        /// <summary>
        /// Copies the workspace whose primary key equals aSourceWorkspaceId into the master
        /// database under the master project; when no view-model row has that key nothing is
        /// written and the result is Failure with a null row.
        /// </summary>
        internal static Tuple<OperationState, DataRow> OperationAddWorkspaceToProjectDatabase(string aSourceWorkspaceId)
        {
            ProjectId  = PBCfg.GetIdOfMasterProject(VMPDB.ViewModel);
            DataTableWorkspacesProjectBrowser  = VMPDB.ViewModel.Tables[TableNameWorkspaces];
            var returnValue  = OperationState.Failure;
            // Reset so that a failed lookup returns null rather than the row from an earlier call.
            DataRowWorkspacesProjectBrowser = null;
            using (Session  = new SQLiteConnection(DBH.CreateSqliteConnectionString(VMPDB.DatabaseMaster), true)) {
                Session.Open();
                // Needs the opened Session, since the adapter reads the table schema over it.
                OperationAddWorkspaceInit();
                var aSource  = DataTableWorkspacesProjectBrowser.Rows.OfType<DataRow>().FirstOrDefault(x => PBCfg.ColumnValuePrimaryKey(x) == aSourceWorkspaceId);
                if (aSource != null) returnValue = OperationAddWorkspace(aSource);
                Session.Close();
            }
            GC.Collect();
            return new Tuple<OperationState, DataRow>(returnValue, DataRowWorkspacesProjectBrowser);
        }
        /// <summary>
        /// Adds a new workspace to the database at pathDatabase under the master project, named
        /// with a timestamp or a numbered proposal.
        /// </summary>
        internal static Tuple<OperationState, DataRow> OperationAddWorkspaceToProjectDatabase(ProjectBrowserForm pbf, string pathDatabase)
        {
            ProjectId  = PBCfg.GetIdOfMasterProject(VMPDB.ViewModel);
            DataTableWorkspacesProjectBrowser  = VMPDB.ViewModel.Tables[TableNameWorkspaces];

            var wasNoSuccess  = OperationState.Failure;
            using (Session  = new SQLiteConnection(DBH.CreateSqliteConnectionString(pathDatabase), true)) {
                Session.Open();
                OperationAddWorkspaceInit();
                // The timestamp prefix is used only when both option values are non-zero: for
                // example 1 times 0 gives 0, which converts to false and selects the numbered
                // proposal.
                var proposal  = Convert.ToBoolean(XMLUse.Current.OptionUseLeadingTimeStamp * XMLUse.Current.OptionUseLeadingTimeStampForNewWorkspace) ? $"{DateTime.Now:yyyyMMdd_HHmmss} New Workspace" : GetProposalForNewWorkspaceName();
                // Only logs when called off the form's thread; the add still goes ahead.
                if (pbf.InvokeRequired) {
                	Logger.Warn("InvokeRequired");
                }
                // The name is passed with DialogResult.OK, so the Cancel branch of
                // OperationAddWorkspace is not taken on this path.
                wasNoSuccess  = OperationAddWorkspace(new Tuple<DialogResult, string>(DialogResult.OK,proposal), ProjectId);
                Session.Close();
            }
            GC.Collect();
            return new Tuple<OperationState, DataRow>(wasNoSuccess, DataRowWorkspacesProjectBrowser);
        }
        #endregion internal members

        #region private members
        /// <summary>
        /// Loads the _SubWorkspace rows whose workspace id is the new row's id into the view
        /// model's data set under the table name, then lets PBCfg set visibility; it reads the id
        /// from DataRowWorkspacesProjectBrowser, so it must run after DoAdd.
        /// </summary>
        private static void OperationUpdateSubWorkspaceTable()
        {
            var table  = Table._SubWorkspace;
            var key    = table.ToString();
            var where  = DBH.WhereClause(_SubWorkspaceColumns._WorkspaceId.ToString(), new List<string>(){ (string)DataRowWorkspacesProjectBrowser[WorkspacesColumns._Id.ToString()] });
            DataAdapterAny = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[key], Session, where);
            DataAdapterAny.Fill(DataTableWorkspacesProjectBrowser.DataSet, key);
            PBCfg.VisibleIfCanHaveChildrenAndHasChildren(DataTableWorkspacesProjectBrowser.DataSet);
        }
        /// <summary>
        /// Same reload as for sub-workspaces, for the _Groups table, after which PBCfg hides the
        /// non-grouping group rows.
        /// </summary>
        private static void OperationUpdateGroupsTable()
        {
            var table  = Table._Groups;
            var key    = table.ToString();
            var where  = DBH.WhereClause(_GroupsColumns._WorkspaceId.ToString(), new List<string>(){ (string)DataRowWorkspacesProjectBrowser[WorkspacesColumns._Id.ToString()] });
            DataAdapterAny = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[key], Session, where);
            DataAdapterAny.Fill(DataTableWorkspacesProjectBrowser.DataSet, key);
            PBCfg.NonGroupingGroupRowsSetInvisible(DataTableWorkspacesProjectBrowser.DataSet.Tables[key]);
        }
        #region member functions

        /// <summary>
        /// Proposes one above the highest n among names of the form "New Workspace (n)" in the
        /// master project. With "New Workspace", "New Workspace (2)" and "New Workspace (5)" the
        /// values are 2 and 5, giving "New Workspace (6)"; with only "New Workspace" it gives "New
        /// Workspace (2)"; with neither, or an empty table, "New Workspace".
        /// </summary>
        private static string GetProposalForNewWorkspaceName()
        {
            var aMax  = 0L;
            if(DataTableWorkspacesProjectBrowser.Select().Any()) {
                try {
                    var wsNames  = DataTableWorkspacesProjectBrowser.Rows.OfType<DataRow>().Where(x => ProjectId == PBCfg.ColumnValueForeignKey(x)).Select(x => PBCfg.ColumnValueName(x)).ToList();
                    // The pattern is not anchored, so a name only has to contain "New Workspace
                    // (n)", and the number taken is the first run of numeric characters anywhere
                    // in that name; a run long.Parse rejects throws into the catch, leaving aMax
                    // at 0 and the default name.
                    var values  = wsNames.FindAll(x => Regex.Match(x, PatternExistingWorkspaceName, RegexOptions.Singleline).Value.Any()).Select(x => Regex.Match(x, PatternExistingWorkspaceNameNumber, RegexOptions.Singleline).Value).ToList().ConvertAll(x => { return long.Parse(x); });
                    if (values.Any()) {
                        aMax  = values.Max() + 1;
                    }
                    else if (wsNames.Contains(DefaultNewWorkspaceName)) {
                        aMax  = 2;
                    }
                } catch (Exception ex) {
                    Logger.Error("ShouldNotHappen", ex);
                }
            }
            return aMax == 0 ? DefaultNewWorkspaceName : string.Format(FmtNewWorkspaceName, aMax);
        }
        
        /// <summary>
        /// Adds a row with the given name unless the dialog result is Cancel, in which case nothing
        /// is written.
        /// </summary>
        private static OperationState OperationAddWorkspace(Tuple<DialogResult, string> resultGetNewWorkspaceName, string projectId)
        {
            try {
                if (resultGetNewWorkspaceName.Item1 == DialogResult.Cancel) return OperationState.Cancel;
                DoAdd(resultGetNewWorkspaceName.Item2, projectId);
                // The insert is committed before the reloads query the same connection for the new
                // workspace id.
                using (var transaction  = Session.BeginTransaction()) {
                    DataAdapterAny.Update(DataTableWorkspaces);
                    transaction.Commit();
                }
                OperationUpdateSubWorkspaceTable();
                OperationUpdateGroupsTable();
            }
            finally {
                // Disposes the last adapter assigned, which after a full run is the groups
                // adapter.
                DataAdapterAny?.Dispose();
            }
            return OperationState.Success;
        }

        /// <summary>
        /// Copy path; there is no dialog result here, so there is no Cancel check.
        /// </summary>
        private static OperationState OperationAddWorkspace(DataRow aWorkspaceDataRow)
        {
            try {
                DoAdd(aWorkspaceDataRow);
                using (var transaction  = Session.BeginTransaction()) {
                    DataAdapterAny.Update(DataTableWorkspaces);
                    transaction.Commit();
                }
                OperationUpdateSubWorkspaceTable();
                OperationUpdateGroupsTable();
            }
            finally {
                DataAdapterAny?.Dispose();
            }
            return OperationState.Success;
        }

      private static void DoAdd(string workspaceName, string projectId)
        {
            // The row is built in the schema-only table, written by the caller's Update, and
            // mirrored into the view model.
            var newRow  = DataTableWorkspaces.NewRow();
            newRow[WorkspacesColumns._VersionNumber.ToString()]               = pelsaVio.CNetSqLiteWorkspaces.CManagedSqLiteWorkspace.Version;
            newRow[WorkspacesColumns._Id.ToString()]                    = DBHelper.CreateNewId();
            newRow[WorkspacesColumns._ProjectId.ToString()]             = projectId;
            newRow[WorkspacesColumns._Name.ToString()]                  = workspaceName;
            newRow[WorkspacesColumns._Name.ToString()]                  = workspaceName;
            newRow[WorkspacesColumns._OriginFile.ToString()]            = DBNull.Value;
            newRow[WorkspacesColumns._OriginTime.ToString()]            = DBNull.Value;
            newRow[WorkspacesColumns._Flags.ToString()]                 = PBCfg.FlagsDefaultPatternAsLong(Table.Workspaces, true);
            newRow[WorkspacesColumns._GroupBy.ToString()]               = 0;
            newRow[WorkspacesColumns._CreationTimeUtc.ToString()]       = DateTime.UtcNow;
            // Added workspaces start with _Default at 0, here and in the copy overload alike.
            newRow[WorkspacesColumns._Default.ToString()]               = 0;
            // The Rowid is the maximum existing Rowid plus one, as in the other overload, so gaps
            // left by deleted rows cannot make it equal an existing Rowid.
            newRow[WorkspacesColumns.rowid.ToString()]                 = DBH.MaxRowid(DataTableWorkspacesProjectBrowser) + 1;
            DataTableWorkspaces.Rows.Add(newRow);
            DataRowWorkspacesProjectBrowser = AddToViewModel(newRow);
        }

        /// <summary>
        /// Copies a source row into the current project with a new id; any exception is logged and
        /// not rethrown, so the caller still goes on to the Update.
        /// </summary>
        private static void DoAdd(DataRow aWorkspaceDataRow)
        {
            try {
                var newRow  = DataTableWorkspaces.NewRow();
                // Starts from every column of the source row that the table holds (the view-model
                // row has more), and then the identity and ownership columns below are overwritten.
                foreach (DataColumn aColumn in DataTableWorkspaces.Columns) newRow[aColumn] = aWorkspaceDataRow[aColumn.ColumnName];
                newRow[WorkspacesColumns._Id.ToString()]                    = DBHelper.CreateNewId();
                newRow[WorkspacesColumns._ProjectId.ToString()]             = ProjectId;
                newRow[WorkspacesColumns._Default.ToString()]               = 0;
                // The maximum existing Rowid plus one, as in the other overload.
                newRow[WorkspacesColumns.rowid.ToString()]                 = DBH.MaxRowid(DataTableWorkspacesProjectBrowser) + 1;
                PBCfg.MasterSet(newRow);
                PBCfg.ToRefereneceDatabaseSet(newRow);
                DataTableWorkspaces.Rows.Add(newRow);
                DataRowWorkspacesProjectBrowser = AddToViewModel(newRow);
            }
            catch (Exception e) {
                Logger.Error(e, 291, "DoAdd");
            }
        }

        /// <summary>The view-model row holds more columns, in another order: values go by column name.</summary>
        private static DataRow AddToViewModel(DataRow newRow)
        {
            var aRow = DataTableWorkspacesProjectBrowser.NewRow();
            foreach (DataColumn aColumn in newRow.Table.Columns) aRow[aColumn.ColumnName] = newRow[aColumn];
            DataTableWorkspacesProjectBrowser.Rows.Add(aRow);
            return aRow;
        }

        private static void OperationAddWorkspaceInit()
        {
            // A fresh data set on each call, so rows added by earlier calls are not written again.
            DataSet  = new DataSet();
            DataAdapterAny  = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[TableNameWorkspaces], Session);
            // FillSchema reads columns and keys but no rows.
            DataAdapterAny.FillSchema(DataSet, SchemaType.Source, TableNameWorkspaces);
            DataTableWorkspaces  = DataSet.Tables[TableNameWorkspaces];
        }
        #endregion member functions
        #endregion private members
    }
}
