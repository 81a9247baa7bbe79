/*
 * Imports recorder files into the Recorders and RecorderChannels tables of a project database for
 * one workspace, running on a thread-pool task. One connection serves the whole batch, and
 * OperationAddRecorderInit then builds schema-only tables for both. Each path is checked for a
 * prior import, read through SOT, stamped with fixed column values and written. The caller gets a
 * state per path together with the data set holding the filled tables.
 */
using pelsaVio;
using static pelsaVio.Recorders;
using CALDAZA.SOLROTOR.Data.Recording;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;

namespace ELSAVIO.ProjectBrowser
{
    public class OpRecorder
    {
        #region member variables

        private static readonly string TableNameRecorders  = Table.Recorders.ToString();
        private static readonly string TableNameRecorderChannels  = Table.RecorderChannels.ToString();
        /// <summary>
        /// Fixed values written into every row of both tables after SOT has filled them.
        /// </summary>
        private struct ExternalColumnValues 
        {
            internal static readonly int Version = Recorder.Version;
            internal static readonly long NameId  = 9L;
            internal static readonly long Flags   = ProjectBrowserHelper.FlagsDefaultValue;
        }
        private static System.Diagnostics.Stopwatch sw  = new System.Diagnostics.Stopwatch();
        #endregion member variables

        #region internal members
 
        /// <summary>
        /// Each path starts as Failure; ToDictionary throws if pathRecorders holds a duplicate or
        /// null path. An exception from any path ends the loop and is rethrown by the await, so no
        /// result is returned for the batch.
        /// </summary>
        internal static async Task<Tuple<Dictionary<string, OperationState>, DataSet>> OperationAddRecorderToProjectDatabaseAsync(string pathDatabase, string[] pathRecorders, string workspaceId)
        {
            Dictionary<string, OperationState> returnDictionary  = pathRecorders.ToDictionary(x => x, y => OperationState.Failure);
            await Task.Run(() =>
            {
                using (Session  = new SQLiteConnection(DBH.CreateSqliteConnectionString(pathDatabase), true)) {
                    Session.Open();
                    OperationAddRecorderInit();
                    foreach (string aPathRecorder in pathRecorders) {
                        returnDictionary[aPathRecorder]  = OperationAddRecorder(aPathRecorder, workspaceId);
                    }
                    Session.Close();
                }
            }).ConfigureAwait(false);
            return new Tuple<Dictionary<string, OperationState>, DataSet>(returnDictionary, DataSet);
        }
        #endregion internal members

        #region private members

        #region properties and fields

        private static DataSet DataSet  { get; set; }
        private static DataTable DataTableRecorders  { get; set; }
        private static DataTable DataTableRecorderChannels  { get; set; }
        /// <summary>
        /// Shared by every step of one batch and only usable inside the entry point's using block.
        /// </summary>
        private static SQLiteConnection Session  { get; set; }
        #endregion properties and fields

        #region methods
         
        /// <summary>
        /// Skips a path already recorded for the workspace. Otherwise it reads the recorder and
        /// ties its channels to the primary key of the first Recorders row. Both tables then get
        /// the fixed values, and Recorders is written before the channels, which are written inside
        /// a transaction.
        /// </summary>
        private static OperationState OperationAddRecorder(string pathRecorder, string workspaceId)
        {
            if (!IsOperationAddRecorderRequired(pathRecorder, workspaceId)) return OperationState.AlreadyAdded;
            SOT aRecorder  = new SOT(pathRecorder);
            aRecorder.ReadConfiguration();
            aRecorder.GetRecorders(DataTableRecorders, workspaceId);
            aRecorder.GetRecorderChannels(DataTableRecorderChannels, PBCfg.ColumnValuePrimaryKey(DataTableRecorders.Rows[0]));
            // Runs after both tables are filled, so the fixed values are applied to the rows SOT
            // added.
            SetExternalColumnValues();
            aRecorder.Dispose();
            using (var da  = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[DataTableRecorders.TableName], Session)) {
                da.Update(DataTableRecorders);
            }
            using (var da  = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[DataTableRecorderChannels.TableName], Session)) {
                using (var transaction  = Session.BeginTransaction()) {
                    da.Update(DataTableRecorderChannels);
                    transaction.Commit();
                }
            }
            return OperationState.Success;
        }

        /// <summary>
        /// Walks all rows of both tables, not only those of the current recorder.
        /// </summary>
        private static void SetExternalColumnValues()
        {
            foreach (DataRow aRow in DataTableRecorders.Rows) {
                RecordersColumns aColumn  = RecordersColumns._VersionNumber;
                aRow[aColumn.ToString()] = ExternalColumnValues.Version;
                ColumnsCommonlyUsed aCommonlyUsed  = ColumnsCommonlyUsed._Name;
                aRow[aCommonlyUsed.ToString()] = ExternalColumnValues.NameId;
                aCommonlyUsed  = ColumnsCommonlyUsed._Flags;
                aRow[aCommonlyUsed.ToString()] = ExternalColumnValues.Flags;
            }
            foreach (DataRow aRow in DataTableRecorderChannels.Rows) {
                RecorderChannelsColumns aColumn  = RecorderChannelsColumns._VersionNumber;
                aRow[aColumn.ToString()] = ExternalColumnValues.Version;
                ColumnsCommonlyUsed aCommonlyUsed  = ColumnsCommonlyUsed._Name;
                aRow[aCommonlyUsed.ToString()] = ExternalColumnValues.NameId;
                aCommonlyUsed  = ColumnsCommonlyUsed._Flags;
                aRow[aCommonlyUsed.ToString()] = ExternalColumnValues.Flags;
            }
        }
        
        /// <summary>
        /// Requires the opened Session; each adapter is disposed once its schema is read, and each
        /// later write creates its own.
        /// </summary>
        private static void OperationAddRecorderInit()
        {
            DataSet  = new DataSet();
            using (var da  = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[TableNameRecorders], Session)) {
                da.FillSchema(DataSet, SchemaType.Source, TableNameRecorders);
            }
            using (var da  = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[TableNameRecorderChannels], Session)) {
                da.FillSchema(DataSet, SchemaType.Source, TableNameRecorderChannels);
            }
            DataTableRecorders  = DataSet.Tables[TableNameRecorders];
            DataTableRecorderChannels  = DataSet.Tables[TableNameRecorderChannels];
        }

        /// <summary>
        /// Counts rows with the same reference and workspace id, matching a null argument as an
        /// empty string; returns true only for a count of 0, and a reader with no row counts as 0.
        /// </summary>
        private static bool IsOperationAddRecorderRequired(string pathRecorder, string workspaceId)
        {
            using (var command  = new SQLiteCommand($"select count(*) from {Table.Recorders.ToString()} where {RecordersColumns._Reference.ToString()} = @reference and {RecordersColumns._WorkspaceId.ToString()} = @idWorkspace", Session)) {
                command.Parameters.AddWithValue("@reference", pathRecorder ?? string.Empty);
                command.Parameters.AddWithValue("@idWorkspace", workspaceId ?? string.Empty);
                using (var sqliteDataReader  = command.ExecuteReader()) {
                    return (sqliteDataReader.Read() ? sqliteDataReader.GetInt64(0) : 0L) == 0L;
                }
            }
        }
        #endregion methods
        #endregion private members
    }
}
