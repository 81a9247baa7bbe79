/*
 * Copies, moves or links project database rows between SQLite files for a drag-and-drop effect,
 * and mirrors the result in the in-memory view model tree. The public entry point validates the
 * effect and opens the target file, then opens each source file in turn. It stores the open
 * connections and the effect in static properties, which CopyOrMove and CopyModeRelatedData read
 * instead of taking them as arguments. CopyOrMove handles one table at a time from a lookup of
 * table name to row ids, and copying Modes rows also duplicates their dependent rows.
 * CopyAWorkspaceDataRow duplicates a single workspace row into another file and merges it, with
 * its _SubWorkspace rows, into the view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Extensions;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.ProjectBrowser {
    /// <summary>
    /// All members are static, so the session connections and the current effect live in properties
    /// shared by every call.
    /// </summary>
    public class OpDragAndDrop {
        /// <summary>
        /// Recreated as an empty dictionary at the start of every drag-and-drop operation.
        /// </summary>
        static Dictionary<string, Dictionary<string, List<string>>> ToDoOnRanToCompletion { get; set; }
        /// <summary>
        /// Connection rows are read from. The entry point sets it for each source entry, and
        /// CopyAWorkspaceDataRow also sets it. It still refers to the connection after the owning
        /// using block has disposed it.
        /// </summary>
        private static SQLiteConnection SessionSource { get; set; }
        /// <summary>
        /// Connection rows are written to, set and disposed the same way as SessionSource.
        /// </summary>
        private static SQLiteConnection SessionTarget { get; set; }
        /// <summary>
        /// Effect of the current operation. CopyOrMove branches on it to pick move/link or copy
        /// handling.
        /// </summary>
        private static DragDropEffects Operation { get; set; }

        #region Operation
        /// <summary>
        /// Performs copy, move or link
        /// </summary>
        /// <param name="source">Key is filepath</param>
        /// <param name="target">Key is filepath with value target workspace id</param>
        /// <returns>true on success</returns>
        public static bool OperationDragAndDropOnProjectDatabaseContent(DragDropEffects operation, Dictionary<string, ILookup<string, string>> source, KeyValuePair<string, string> target, string sourceWorkspaceId = "") {
            try {
                // An invalid effect throws here, which the catch below turns into a false result.
                IfInvalidOperationThrowException(operation);
                Operation = operation;
                OpDragAndDrop.ToDoOnRanToCompletion = new Dictionary<string, Dictionary<string, List<string>>>();
                // target.Key names the target file. The connection stays open across all source
                // entries, so every CopyOrMove call writes to the same target.
                using (SQLiteConnection lDatabaseConnection = DBH.NewSqliteConnection(target.Key)) {
                    OpDragAndDrop.SessionTarget = lDatabaseConnection;
                    OpDragAndDrop.SessionTarget.Open();
                    // Each source entry is a file path whose lookup groups row ids by table name.
                    // Entries are processed one after another, each on its own connection.
                    foreach (var aEntry in source) {
                        using (SQLiteConnection lDatabaseSource = DBH.NewSqliteConnection(aEntry.Key)) {
                            OpDragAndDrop.SessionSource = lDatabaseSource;
                            OpDragAndDrop.SessionSource.Open();
                            // Regrouping runs only when CopyOrMove reports a group change, which
                            // happens only on the Move path when the target workspace has named
                            // groups.
                            if (CopyOrMove(aEntry.Value, target.Value))
                                ProjectBrowserForm.DoRegroupWorkspace(target.Value, sourceWorkspaceId);
                        }
                    }
                }
                return true;
            } catch (Exception ex) {
                // Any failure, including the validation exception and the copy rejection thrown by
                // CopyOrMove, is logged and turns into a false result. Work already committed for
                // earlier source entries is not undone here.
                Logger.Error(ex, 103, nameof(OpDragAndDrop.OperationDragAndDropOnProjectDatabaseContent));
            }
            return false; //Failed
        }

        private static void IfInvalidOperationThrowException(DragDropEffects operation) {
            // The effect must be exactly one of the three values. DragDropEffects is a flags enum,
            // so a combined value such as Copy | Move (1 | 2 = 3) matches none and is rejected, as
            // are None and Scroll.
            if (operation != DragDropEffects.Copy && operation != DragDropEffects.Move && operation != DragDropEffects.Link) {
                throw new InvalidEnumArgumentException(operation.ToString(), (int)operation, typeof(DragDropEffects));
            }
        }


        /// <summary>
        /// Handles copy or move
        /// </summary>
        /// <param name="sourceTypesWithRelatedIds">Iterate over this</param>
        /// <param name="targetWorkspaceId"></param>
        /// <returns>true if a workspace group was changed</returns>
        private static bool CopyOrMove(ILookup<string, string> sourceTypesWithRelatedIds, string targetWorkspaceId) {
            // Set only in the Move branch when the target workspace has named groups. The caller
            // uses it to trigger regrouping.
            bool returnGroupWorkspaceChanged = false; //workspace only, that is for now.
            DataSet targetDataSet = new DataSet();
            DataSet sourceDataSet = new DataSet();
            // Each grouping pairs a table name with the ids of the rows to handle in that table.
            // The name is concatenated into the SQL and also used to find the matching view model
            // table.
            foreach (var type in sourceTypesWithRelatedIds) {
                string selectStatement = "select * from " + type.Key;
                DataTable targetTable = VMPDB.ViewModel.Tables[type.Key];
                // The source filter selects the dropped ids in the source file. The second filter,
                // built with an extra flag, is applied to the in-memory table in the Move branch.
                string sourceWhereClause = DBH.WhereClause(ColumnsCommonlyUsed._Id.ToString(), type.ToList(), false);
                string targetWhereClause = DBH.WhereClause(ColumnsCommonlyUsed._Id.ToString(), type.ToList(), false, true);
                // The source adapter reads only the dropped rows. The unfiltered target adapter is
                // used only to write rows into the target file in the Copy branch.
                using (var dataAdapter_1 = DBH.CreateSqliteDataAdapterCompletely(selectStatement, SessionSource, sourceWhereClause)) {
                    using (var dataAdapter_2 = DBH.CreateSqliteDataAdapterCompletely(selectStatement, SessionTarget)) {
                        dataAdapter_1.Fill(sourceDataSet, type.Key);
                        DataTable sourceDataTable = sourceDataSet.Tables[type.Key];
                        // The clone only gives targetDataSet the same schema; no rows are added to
                        // it here.
                        DataTable targetDataTable = sourceDataTable.Clone();
                        targetDataSet.Tables.Add(targetDataTable);
                        int sourceOrdinalPrimaryKey = PBCfg.ColumnOrdinalId(sourceDataTable);
                        // Workspaces rows carry their workspace id in the primary key column, so
                        // for that table the id column itself is reassigned. Other tables have a
                        // separate workspace id column. The same choice is made for the tree table
                        // below.
                        int sourceOrdinalWorkspaceIdOrId = PBCfg.IsAWorkspacesDataTable(sourceDataTable) ? sourceOrdinalPrimaryKey : PBCfg.ColumnOrdinalWorkspaceId(sourceDataTable);
                        int targetOrdinalPrimaryKey = PBCfg.ColumnOrdinalId(targetTable);
                        int targetOrdinalWorkspaceIdOrId = PBCfg.IsAWorkspacesDataTable(targetTable) ? targetOrdinalPrimaryKey : PBCfg.ColumnOrdinalWorkspaceId(targetTable);
                        int targetOrdinalRowid = PBCfg.ColumnOrdinalRowid(targetTable);

                        //Set the targetworkspaceIds
                        if (Operation == DragDropEffects.Move || Operation == DragDropEffects.Link) { //Move, set targetworkspaceId, update to db
                            // Move and Link rewrite the rows in the source file itself: every
                            // fetched row is pointed at the target workspace before the update
                            // below.
                            sourceDataTable.Rows.OfType<DataRow>().ToList().ForEach(x => x[sourceOrdinalWorkspaceIdOrId] = targetWorkspaceId);
                            if (Operation == DragDropEffects.Link) {
                                // Linked rows also get a flags value computed for their table with
                                // the checked state, and every row receives the same value.
                                long linkFlags = DBH.FlagsColumnValueSettings(PBCfg.TableEnum(sourceDataTable), true, (long)PBCfg.CheckStateChecked(0ul));
                                int sourceOrdinalFlags = PBCfg.ColumnOrdinalFlags(sourceDataTable);
                                sourceDataTable.Rows.OfType<DataRow>().ToList().ForEach(x => x[sourceOrdinalFlags] = linkFlags);
                            }
                            using (var transaction = SessionSource.BeginTransaction()) {
                                // With ContinueUpdateOnError, a failing row is marked with an
                                // error and skipped instead of aborting the update, so the commit
                                // still covers the rows that succeeded.
                                dataAdapter_1.ContinueUpdateOnError = true;
                                dataAdapter_1.Update(sourceDataTable);
                                transaction.Commit();
                            }
                            if (Operation == DragDropEffects.Link) {
                                // The updated rows are merged into the tree table. Because
                                // preserveChanges is false, matching rows are overwritten, and
                                // columns the tree table lacks are ignored. Afterwards, non-group
                                // measurement rows are deleted from the master database.
                                targetTable.Merge(sourceDataTable, false, MissingSchemaAction.Ignore);
                                DBH.ExecuteDatabaseWithTransaction(VMPDB.DatabaseMaster, $"delete from {Table.Measurements} where {MeasurementsColumns._IsGroup} = 0");
                            } else {
                                // Move works on the tree rows already present, found with the
                                // target filter, rather than on the rows read from the file.
                                List<DataRow> aListOfInternalRows = targetTable.Select(targetWhereClause).ToList();
                                if (!PBCfg.IsARecordersDataTable(targetTable)) {
                                    var aGroupsDataTable = VMPDB.ViewModel.Tables[Table._Groups.ToString()];
                                    int aGroupNameOrdinal = PBCfg.ColumnOrdinal(MeasurementsColumns._GroupName.ToString(), targetTable);
                                    if (aGroupNameOrdinal >= 0) {
                                        int aGroupsNameOrdinal = PBCfg.ColumnOrdinal(_GroupsColumns._Name.ToString(), aGroupsDataTable);
                                        // aGroupName0 is true when any moved row carries a group
                                        // name. aGroupName1 is true when any _Groups row of the
                                        // target workspace has a name.
                                        var aGroupName0 = aListOfInternalRows.Any(x => x[aGroupNameOrdinal] != DBNull.Value);
                                        var aGroupName1 = aGroupsDataTable.Rows.OfType<DataRow>().Where(x => PBCfg.ColumnValueWorkspaceId(x) == targetWorkspaceId).Any(x => x[aGroupsNameOrdinal] != DBNull.Value);

                                        // Both cleared cases remove the group name, but only the
                                        // second reports a change. For example, grouped rows
                                        // dropped into a workspace with groups return true, while
                                        // a workspace without groups leaves the result false. When
                                        // aGroupName1 is false and no moved row has a group, names
                                        // stay as they are.
                                        if (aGroupName0 && !aGroupName1) {
                                            // The row already has its original group, and is moved to a workspace that does not contain that group, so this has to be removed to be able to properly sync the tree with the new group.
                                            aListOfInternalRows.ForEach(a => a[aGroupNameOrdinal] = DBNull.Value);
                                        } else if (aGroupName1) {
                                            // The target workspace contains groups, remove the group since it will be re-added on regroup.
                                            aListOfInternalRows.ForEach(a => a[aGroupNameOrdinal] = DBNull.Value);
                                            returnGroupWorkspaceChanged = true;
                                        }
                                        // else use in the new project as is
                                    }
                                }
                                // The tree rows get the same workspace id that the source file
                                // rows received above.
                                aListOfInternalRows.ForEach(a => a[targetOrdinalWorkspaceIdOrId] = targetWorkspaceId);
                                // Measurements and Modes rows also hold the workspace name as
                                // text, which is looked up once per table.
                                if (type.Key == Table.Measurements.ToString() || type.Key == Table.Modes.ToString()) {
                                    string targetWorkspaceName = DBH.GetWorkspaceNameById(targetWorkspaceId);
                                    //Set the workspace name to hold the new name
                                    if (type.Key == Table.Measurements.ToString()) {
                                        aListOfInternalRows.ForEach(a => a[MeasurementsColumns.Workspace.ToString()] = targetWorkspaceName);
                                    } else if (type.Key == Table.Modes.ToString()) {
                                        aListOfInternalRows.ForEach(a => a[ModesColumns.Workspace.ToString()] = targetWorkspaceName);
                                    }
                                }
                            }
                        } else { // copy
                            // Copies of Modes rows need their old-to-new id pairs, so that
                            // dependent rows can be duplicated afterwards.
                            bool taskModeRelatedData = type.Key == Table.Modes.ToString();
                            List<(string sourceId, string targetId)> listModesSourceIdToTargetId = new List<(string, string)>();
                            List<DataRow> aListOfSourceRows = sourceDataTable.Rows.OfType<DataRow>().ToList();
                            List<DataRow> aListOfInternalRows = new List<DataRow>();
                            foreach (var aDataRow in aListOfSourceRows) {
                                // For each row read from the file, the tree row with the same
                                // primary key is found, and a separate row is built from its
                                // values. A source row without a match is skipped here, and the
                                // count check below then rejects the table.
                                var aDataRowInTargetTable = targetTable.Rows.OfType<DataRow>().Where(x => PBCfg.ColumnValuePrimaryKey(x) == PBCfg.ColumnValuePrimaryKey(aDataRow)).Select(x => targetTable.NewRow(x.ItemArray)).FirstOrDefault();
                                if (aDataRowInTargetTable != null) {
                                    aListOfInternalRows.Add(aDataRowInTargetTable);
                                }
                            }
                            // First throws on an empty list, so when no source row matched a tree
                            // row the operation fails here, before the count check. The exception
                            // reaches the entry point's catch.
                            if (aListOfInternalRows.First().Table.Columns.Contains(MeasurementsColumns._GroupName.ToString())) {
                                // The group name is cleared on every copy, using the column
                                // ordinal of the Measurements tree table.
                                int aGroupNameOrdinal = VMPDB.ViewModel.Tables[Table.Measurements.ToString()].Columns[MeasurementsColumns._GroupName.ToString()].Ordinal;
                                aListOfInternalRows.Cast<DataRow>().ToList().ForEach(a => a[aGroupNameOrdinal] = DBNull.Value);
                            }
                            // The loop below pairs source and tree rows by index, so both lists
                            // must have the same length and order. A single missing match rejects
                            // the whole table.
                            if (aListOfSourceRows.Count != aListOfInternalRows.Count) {
                                Logger.Warn($"Copy rejected: aListOfSourceRows.Count{aListOfSourceRows.Count} != aListOfInternalRows.Count{aListOfInternalRows.Count}");
                                throw new InvalidOperationException("Copy rejected: not every source row has a matching tree row.");
                            }
                            // New rowids continue after the largest one in the tree table. For
                            // example, a maximum of 41 gives 42, 43 and so on for the copied rows.
                            long maxRowId = DBH.MaxRowid(targetTable) + 1;
                            for (int i = 0; i < aListOfSourceRows.Count; i++) {
                                //Standard bookkeeping
                                aListOfSourceRows[i][sourceOrdinalWorkspaceIdOrId] = targetWorkspaceId;
                                aListOfInternalRows[i][targetOrdinalWorkspaceIdOrId] = targetWorkspaceId;
                                // The source copy and the tree copy share one new id, so the
                                // inserted database row and the tree row stay matched.
                                string newId = DBHelper.CreateNewId();
                                if (taskModeRelatedData) {
                                    // Pairs the original mode id, read before it is overwritten
                                    // below, with its new id.
                                    listModesSourceIdToTargetId.Add(((string)aListOfSourceRows[i][sourceOrdinalPrimaryKey], newId));
                                }
                                // The rowid is set only on the tree row; the source row keeps its
                                // own rowid value.
                                aListOfSourceRows[i][sourceOrdinalPrimaryKey] = newId;
                                aListOfInternalRows[i][targetOrdinalPrimaryKey] = newId;
                                aListOfInternalRows[i][targetOrdinalRowid] = maxRowId;
                                // The subject id is copied only when both tables have the column;
                                // -1 marks a missing column.
                                int sourceOrdinalIdSubject = aListOfSourceRows[i].Table.Columns.Contains(ColumnsCommonlyUsed._SubjectId.ToString()) ? aListOfSourceRows[i].Table.Columns[ColumnsCommonlyUsed._SubjectId.ToString()].Ordinal : -1;
                                int targetOrdinalSubjectId = aListOfInternalRows[i].Table.Columns.Contains(ColumnsCommonlyUsed._SubjectId.ToString()) ? aListOfInternalRows[i].Table.Columns[ColumnsCommonlyUsed._SubjectId.ToString()].Ordinal : -1;
                                if (sourceOrdinalIdSubject != -1 && targetOrdinalSubjectId != -1) {
                                    aListOfInternalRows[i][targetOrdinalSubjectId] = aListOfSourceRows[i][sourceOrdinalIdSubject];
                                }

                                // The tree row's check state is derived from the source row's
                                // related table.
                                CheckState aCheckState = PBCfg.GetCheckStateOfRelatedTable(aListOfSourceRows[i], false);
                                VMPDB.Instance.TreeSetCheckState(aListOfInternalRows[i], aCheckState, true);
                                maxRowId++;
                                // SetAdded throws unless the row is Unchanged, which is why
                                // AcceptChanges must come first.
                                aListOfSourceRows[i].AcceptChanges(); //Accept changes, then call setAdded for the datarows to be regarded as new rows by the DataAdapter.Update
                                if (Operation == DragDropEffects.Copy) {
                                    aListOfSourceRows[i].SetAdded();
                                }
                            }
                            using (var transaction = SessionTarget.BeginTransaction()) {
                                dataAdapter_2.ContinueUpdateOnError = true;
                                // The rows read from the source file, now carrying new ids and the
                                // target workspace, are inserted into the target file.
                                dataAdapter_2.Update(sourceDataTable);
                                transaction.Commit();
                            }


                            // Tree copies get the table's checked flags value. The ordinal is
                            // taken from the tree table.
                            int sourceOrdinalFlags = PBCfg.ColumnOrdinalFlags(targetTable);
                            long targetFlags = DBH.FlagsColumnValueSettings(PBCfg.TableEnum(targetTable), true, (long)PBCfg.CheckStateChecked(0ul));
                            aListOfInternalRows.ForEach(a => a[sourceOrdinalFlags] = targetFlags);


                            if (type.Key == Table.Measurements.ToString() || type.Key == Table.Modes.ToString()) {
                                string targetWorkspaceName = DBH.GetWorkspaceNameById(targetWorkspaceId);
                                // Copied Measurements and Modes rows also take the master
                                // project's name, unlike moved rows, which only change the
                                // workspace name.
                                string targetProjectName = DBH.GetMasterProjectName();
                                //Set the workspace and project name to hold the new names
                                if (type.Key == Table.Measurements.ToString()) {
                                    aListOfInternalRows.ForEach(a => a[MeasurementsColumns.Workspace.ToString()] = targetWorkspaceName);
                                    aListOfInternalRows.ForEach(a => a[MeasurementsColumns.Project.ToString()] = targetProjectName);
                                } else if (type.Key == Table.Modes.ToString()) {
                                    aListOfInternalRows.ForEach(a => a[ModesColumns.Workspace.ToString()] = targetWorkspaceName);
                                    aListOfInternalRows.ForEach(a => a[ModesColumns.Project.ToString()] = targetProjectName);
                                }
                            }

                            // Tree rows are added by value, once ids, flags and names are final.
                            aListOfInternalRows.ForEach(a => targetTable.Rows.Add(a.ItemArray)); //Add to destination
                            if (targetTable.TableName == Table.Modes.ToString()) {
                                // Dependent rows are copied only after the modes themselves are
                                // inserted, using the id pairs collected in the loop.
                                CopyModeRelatedData(SessionSource, SessionTarget, listModesSourceIdToTargetId);
                            }
                        }
                        // Node visibility is refreshed after each table is handled.
                        PBCfg.VisibleIfCanHaveChildrenAndHasChildren(VMPDB.ViewModel, false);
                    }
                }
            }
            return returnGroupWorkspaceChanged;
        }


        /// <summary>
        /// Duplicates rows that reference copied modes in four dependent tables, pointing each
        /// duplicate at its mode's new id.
        /// </summary>
        private static void CopyModeRelatedData(SQLiteConnection sessionSource, SQLiteConnection sessionTarget, List<(string sourceId, string targetId)> listModesSourceIdToTargetId) {
            List<Table> aListOftypesWhereModeIdIsKey = new List<Table>();
            aListOftypesWhereModeIdIsKey.Add(Table.Shapes);
            aListOftypesWhereModeIdIsKey.Add(Table.ReducedTarget);
            aListOftypesWhereModeIdIsKey.Add(Table.ReducedNonTarget);
            aListOftypesWhereModeIdIsKey.Add(Table.ReducedResponse);
            // {{0}} survives interpolation as {0}, the slot that String.Format fills with each
            // table name. The IN list holds the original mode ids. Every listed table must have a
            // column named like ShapesColumns._ModeId, because that name is used for all of them.
            string selectStatement0 = $"select * from {{0}} where {ShapesColumns._ModeId} in {DBH.CreateParameterForWhereInOrNotInCondition(listModesSourceIdToTargetId.Select(x => x.sourceId).ToList())}";
            DataSet dataSetSource = new DataSet();
            foreach (Table aTable in aListOftypesWhereModeIdIsKey) {
                string aTableName = aTable.ToString();
                string selectStatement1 = String.Format(selectStatement0, aTable);
                // The adapters use the static session properties, while the commit below uses the
                // parameter. When called from CopyOrMove, both refer to the same connections.
                using (var dataAdapter_1 = DBH.CreateSqliteDataAdapterCompletely(selectStatement1, SessionSource)) {
                    using (var dataAdapter_2 = DBH.CreateSqliteDataAdapterCompletely(selectStatement1, SessionTarget)) {
                        // One data set collects all four tables, each under its own name.
                        dataAdapter_1.Fill(dataSetSource, aTableName);
                        DataTable aDataTable = dataSetSource.Tables[aTableName];
                        int tableSourceOrdinalPrimaryKey = PBCfg.ColumnOrdinalId(aDataTable);
                        int ordinalModeId = PBCfg.ColumnOrdinal(ShapesColumns._ModeId.ToString(), aDataTable);
                        foreach (var anModeSourceIdToTargetIdMap in listModesSourceIdToTargetId) {
                            // For example, a pair (A, X) gives every row whose mode id is A a
                            // fresh id and mode id X. The rows are then marked Added, so the
                            // update inserts copies into the target and leaves the source file
                            // unwritten.
                            foreach (DataRow aDataRow in aDataTable.Rows.Cast<DataRow>().Where(x => (string)x[ordinalModeId] == anModeSourceIdToTargetIdMap.sourceId)) {
                                aDataRow[tableSourceOrdinalPrimaryKey] = DBHelper.CreateNewId();
                                aDataRow[ordinalModeId] = anModeSourceIdToTargetIdMap.targetId;
                                aDataRow.AcceptChanges();
                                aDataRow.SetAdded();
                            }
                        }
                        using (var transaction = sessionTarget.BeginTransaction()) {
                            // Rows that fail to insert are skipped, and the commit covers the
                            // rest.
                            dataAdapter_2.ContinueUpdateOnError = true;
                            dataAdapter_2.Update(aDataTable);
                            transaction.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies one workspace row from a source file into a target file under a new id and
        /// project. It then loads the inserted row and its _SubWorkspace rows from the target into
        /// the view model and returns the row added to the local table.
        /// </summary>
        public static DataRow CopyAWorkspaceDataRow(string aSourceDatabase, string aSourceId, string aTargetDatabase, string aTargetId, string aTargetProjectId) {
            string aTableName = Table.Workspaces.ToString();
            DataRow aTargetDataRow = null;
            using (SQLiteConnection lDatabaseSource = DBH.NewSqliteConnection(aSourceDatabase)) {
                // Reassigns the shared session properties that CopyOrMove also uses.
                OpDragAndDrop.SessionSource = lDatabaseSource;
                using (SQLiteConnection lDatabaseTarget = DBH.NewSqliteConnection(aTargetDatabase)) {
                    OpDragAndDrop.SessionTarget = lDatabaseTarget;
                    OpDragAndDrop.SessionSource.Open();
                    OpDragAndDrop.SessionTarget.Open();
                    DataSet targetDataSet = new DataSet();
                    DataSet sourceDataSet = new DataSet();
                    new SQLiteCommand("attach '' as source", SessionTarget).ExecuteNonQuery();
                    string select1 = "select * from " + aTableName;
                    string sourceWhereClause = DBH.WhereClause(ColumnsCommonlyUsed._Id.ToString(), aSourceId, false);
                    using (var dataAdapter_1 = DBH.CreateSqliteDataAdapterCompletely(select1, SessionSource, sourceWhereClause)) {
                        using (var dataAdapter_2 = DBH.CreateSqliteDataAdapterCompletely(select1, SessionTarget)) {
                            dataAdapter_1.Fill(sourceDataSet, aTableName);
                            DataTable sourceDataTable = sourceDataSet.Tables[aTableName];
                            DataTable targetDataTable = sourceDataTable.Clone();
                            targetDataSet.Tables.Add(targetDataTable);
                            // First throws when aSourceId is not found. There is no catch here, so
                            // the caller receives the exception.
                            DataRow aSourceDataRow = sourceDataTable.Rows.Cast<DataRow>().First();

                            //Fix changed values
                            aSourceDataRow[WorkspacesColumns._Id.ToString()] = aTargetId;
                            aSourceDataRow[WorkspacesColumns._ProjectId.ToString()] = aTargetProjectId;
                            // The flags are recomputed from the row's existing flags value.
                            long flags = DBH.FlagsColumnValueSettings(PBCfg.TableEnum(aSourceDataRow), true, (long)aSourceDataRow[WorkspacesColumns._Flags.ToString()]);
                            aSourceDataRow[WorkspacesColumns._Flags.ToString()] = flags;
                            // The rowid comes from the tree's Workspaces table; for example, a
                            // maximum of 7 gives 8.
                            aSourceDataRow[WorkspacesColumns.rowid.ToString()] = DBH.MaxRowid(VMPDB.ViewModel.Tables[aTableName]) + 1;
                            // Rows.Add with the item array creates a new Added row in the target
                            // table, so the adapter inserts it.
                            aTargetDataRow = targetDataTable.Rows.Add(aSourceDataRow.ItemArray);
                            // Rejecting the edits restores the source row's original values in
                            // memory; the source file is never written.
                            sourceDataTable.RejectChanges();
                            using (var transaction = SessionTarget.BeginTransaction()) {
                                dataAdapter_2.Update(targetDataSet.Tables[aTableName]);
                                transaction.Commit();
                            }
                            // The filter now matches the _SubWorkspace rows of the new workspace
                            // id in the target file.
                            sourceWhereClause = DBH.WhereClause(_SubWorkspaceColumns._WorkspaceId.ToString(), aTargetId, false); // Update target file
                            var dataAdapter_1_Too = DBH.CreateSqliteDataAdapterCompletely(VMPDB.DataTableSelectStatements[Table._SubWorkspace.ToString()], SessionTarget, sourceWhereClause);
                            // Only the command text is taken from the second adapter. The fill
                            // runs through the target adapter, which was created on the target
                            // connection.
                            dataAdapter_2.SelectCommand.CommandText = dataAdapter_1_Too.SelectCommand.CommandText;
                            dataAdapter_2.Fill(targetDataSet, Table._SubWorkspace.ToString());
                            // Merging brings both the new workspace row and its sub-workspace rows
                            // into the tree data.
                            VMPDB.ViewModel.Merge(targetDataSet);
                            // The workspace row is looked up again because the merge places it in
                            // the view model as a separate row. First throws if no row with
                            // aTargetId is there.
                            ProjectBrowserForm.Instance.ToReferenceDatabaseSingleDataRow(VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].Rows.Cast<DataRow>().Where(x => PBCfg.ColumnValuePrimaryKey(x) == aTargetId).First(), true, nameof(CopyAWorkspaceDataRow));
                            PBCfg.VisibleIfCanHaveChildrenAndHasChildren(VMPDB.ViewModel, false);
                        }
                    }
                }
            }
            // The returned row belongs to the local targetDataTable, not to the view model.
            return aTargetDataRow;
        }



        #endregion
    }

}
