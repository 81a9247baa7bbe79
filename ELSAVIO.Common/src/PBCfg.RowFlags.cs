/*
 * Reads, sets and clears bits in the long _Flags column of DataRows and SQLite tables: deleted,
 * deleted-children, master, expanded, selected, grouping, check-state, metadata-read and
 * to-reference-database. Each predicate comes in two forms. One tests a raw mask, and the other
 * reads the row's flags column, where a missing column yields a fixed answer. Setters go through
 * FlagsSet and FlagsClear, and the deleted and deleted-children setters also set
 * ToReferenceDatabase. A recursive update starts at the RootOfProjects table, walks down the
 * relation tree and folds each level's deleted state into its parent rows. Two routines open their
 * own SQLite connection, one to collect child rows whose flags differ from DBH.FlagsDefaultValue
 * and one to reset a row's flags to that default.
 */
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ELSAVIO.Common
{
    public partial class PBCfg
    {
        /// <summary>
        /// Queries one child table for the rows whose foreign key column equals parentColumnValue.
        /// It returns (table, id, flags) for each row whose flags differ from
        /// DBH.FlagsDefaultValue. Only the value is bound as a parameter; the table and column
        /// names go into the SQL text. Any exception is logged and the rows collected up to that
        /// point are returned.
        /// </summary>
        private static List<(string tableName, string id, long flags)> GetRelatedChildrenToParent(SQLiteConnection session, string childTableName, string childColumnName, string parentColumnValue)
        {
            var relatedChildren = new List<(string tableName, string id, long flags)>();
            try
            {
                long FlagsDefaultValue = DBH.FlagsDefaultValue;
                using (var command = new SQLiteCommand($"select * from {childTableName} where {childColumnName} = @parentColumnValue", session))
                {
                    command.Parameters.AddWithValue("@parentColumnValue", parentColumnValue);
                    using (SQLiteDataReader dataReader = command.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                // Both columns are read by the names of the ColumnsCommonlyUsed
                                // members, so the child table must have _Id and _Flags columns.
                                // The id is compared as a string.
                                string id = Convert.ToString(dataReader[ColumnsCommonlyUsed._Id.ToString()]);
                                long flags = Convert.ToInt64(dataReader[ColumnsCommonlyUsed._Flags.ToString()]);
                                // Rows still at the default value are left out, so an empty list
                                // means every matching child is at the default.
                                if (FlagsDefaultValue != flags)
                                {
                                    // Only id and flags are compared, since every entry here comes
                                    // from the same table.
                                    bool exists = relatedChildren.Any(t => t.id == id && t.flags == flags);
                                    if (!exists)
                                        relatedChildren.Add((childTableName, id, flags));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return relatedChildren;
        }

        /// <summary>
        /// Collects every non-default child row in the database below parentDataTable in the
        /// DataTable relation tree. For each child relation, GetRelationParentColumnValue resolves
        /// the parent key value, and the matching child rows are read from SQLite. Each child with
        /// further relations then recurses using its id as the new identifier. A child's
        /// descendants are added before the child itself, so deeper rows come first in the result.
        /// Each recursive call opens its own connection while the caller's is still open.
        /// </summary>
        public static List<(string tableName, string id, long flags)> GetChildTableRelations(string database, DataTable parentDataTable, string parentIdentifier)
        {
            List<(string tableName, string id, long flags)> relatedChildren = new List<(string tableName, string id, long flags)>();
            try
            {
                using (var session = new SQLiteConnection(DBH.CreateSqliteConnectionString(database, true, true, 4096, 10000, 3), true))
                {
                    session.Open();
                    foreach (DataRelation item in parentDataTable.ChildRelations)
                    {
                        string parentTableName = parentDataTable.TableName;
                        string childTableName = item.ChildTable.TableName;
                        // Only the first column of each relation's key is used to link parent and
                        // child.
                        string childColumnName = item.ChildColumns[0].ColumnName;
                        string parentColumnName = item.ParentColumns[0].ColumnName;
                        // A null or empty value means no parent key was resolved, and the relation
                        // is skipped.
                        string parentColumnValue = GetRelationParentColumnValue(session, parentIdentifier, parentDataTable, parentTableName, parentColumnName);
                        if (!string.IsNullOrEmpty(parentColumnValue))
                        {
                            // Both ordinals are checked in the DataTable schema; -1 means the
                            // column is absent, and the relation is skipped.
                            int flagsOrdinal = ColumnOrdinalFlags(item.ChildTable);
                            int idOrdinal = ColumnOrdinalId(item.ChildTable);
                            if (flagsOrdinal != -1 && idOrdinal != -1)
                            {
                                var childrenActive = GetRelatedChildrenToParent(session, childTableName, childColumnName, parentColumnValue);
                                foreach (var child in childrenActive)
                                {
                                    string id = child.id;
                                    long flags = child.flags;

                                    long FlagsDefaultValue = DBH.FlagsDefaultValue;
                                    if (item.ChildTable.ChildRelations.Count > 0)
                                    {
                                        foreach (var childResult in GetChildTableRelations(database, item.ChildTable, id))
                                        {
                                            if (childResult.flags != FlagsDefaultValue)
                                            {
                                                // Entries are de-duplicated by the (table, id,
                                                // flags) triple, so the same row with two different
                                                // flags values would appear twice.
                                                bool exists = relatedChildren.Any(t => t.tableName == childResult.tableName && t.id == childResult.id && t.flags == childResult.flags);
                                                if (!exists)
                                                    relatedChildren.Add((childResult.tableName, childResult.id, childResult.flags));
                                            }
                                        }
                                    }

                                    if (flags != FlagsDefaultValue)
                                    {
                                        bool exists = relatedChildren.Any(t => t.tableName == childTableName && t.id == id && t.flags == flags);
                                        if (!exists)
                                            relatedChildren.Add((childTableName, id, flags));
                                    }
                                }
                            }
                        }
                    }
                    session.Close();
                }
            }
            catch (Exception ex)
            {
                // On failure the exception is logged, and whatever was collected before it is
                // returned.
                Logger.Error(ex);
            }
            return relatedChildren;
        }

        /// <summary>
        /// Writes DBH.FlagsDefaultValue into the flags column of the row with the given _Id.
        /// Nothing is done when the passed flags already equal the default or when database is null
        /// or empty. The passed flags value is used only for that test and is not written. Errors
        /// are logged, not thrown.
        /// </summary>
        public static void FlagsSetDefault(string database, string tableName, string id, long flags)
        {
            try
            {
                long FlagsDefaultValue = DBH.FlagsDefaultValue;

                if (flags != FlagsDefaultValue && !string.IsNullOrEmpty(database))
                {
                    using (var session = new SQLiteConnection(DBH.CreateSqliteConnectionString(database, true, true, 4096, 10000, 3), true))
                    {
                        session.Open();

                        using (var transaction = session.BeginTransaction())
                        {
                            // The default value is formatted into the SQL text and only the id is
                            // bound. The where clause names _Id directly.
                            using (var command = new SQLiteCommand($"update {tableName} set {ColumnsCommonlyUsed._Flags.ToString()} = {FlagsDefaultValue} where _Id = @id", session))
                            {
                                command.Parameters.AddWithValue("@id", id);
                                command.ExecuteNonQuery();
                            }
                            // If ExecuteNonQuery throws, Commit is skipped and disposing the
                            // uncommitted transaction rolls it back.
                            transaction.Commit();
                        }

                        session.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Pure bitwise OR with no row involved; for example, 0b0100 with a flag worth 0b0001 gives
        /// 0b0101.
        /// </summary>
        public static long FlagsSet(long currentFlags, Flags flags)
        {
            return currentFlags | (long)flags;
        }

        /// <summary>
        /// Clears the given bits of the row's flags cell in place. CallerMemberName fills
        /// callerMemberName with the calling member's name, and it is used only in the log
        /// messages.
        /// </summary>
        public static void FlagsClear(DataRow dataRow, ulong flags, [CallerMemberName]string callerMemberName = "")
        {
            int flagsOrdinal = ColumnOrdinalFlags(dataRow);
            long currentFlags = 0;
            long newFlags = 0;
            try
            {
                // A null row, or no flags column found (ordinal -1), leaves everything untouched.
                if (dataRow == null || flagsOrdinal == -1)
                    return;

                // The cell is unboxed straight to long, so it must hold a long; DBNull or another
                // numeric type throws InvalidCastException, which ends in the general catch.
                currentFlags = (long)dataRow[flagsOrdinal];
                // Example: current 0b1011 with flags 0b0010 gives 0b1001; bits not in flags are
                // kept.
                newFlags = currentFlags & ~(long)flags;
                // The row is written only when a bit actually changes, so clearing already-clear
                // bits does not touch it.
                if (currentFlags != newFlags)
                {
                    dataRow[flagsOrdinal] = newFlags;
                }
            }
            catch (NullReferenceException exception)
            {
                Logger.Warn(string.Format("NullReferenceException: Should not happen ('dataRow == null' verified): table {0} row {1}({2}): {3} {4}:   {5} {6}: {7}", dataRow.Table.TableName, ColumnsCommonlyUsed._Flags, dataRow.RowState, dataRow[ColumnsCommonlyUsed._Id.ToString()], dataRow[flagsOrdinal], currentFlags, newFlags, callerMemberName), exception);
            }
            catch (Exception exception)
            {
                Logger.Error(string.Format("table {0} row {1}: {2}:   {3} {4}: {5}: {6}", dataRow.Table.TableName, ColumnsCommonlyUsed._Flags, dataRow[ColumnsCommonlyUsed._Id.ToString()], currentFlags, newFlags, callerMemberName, exception));
            }
        }

        /// <summary>
        /// True only when every bit of MetaDataRead is set in flags.
        /// </summary>
        public static bool IsMetaDataRead(long flags)
        {
            return (flags & (long)Flags.MetaDataRead) == (long)Flags.MetaDataRead;
        }

        public static bool IsMetaDataRead(DataRow dataRow)
        {
            // This reads the column by name with no existence check, unlike the FlagsColumn-based
            // predicates, so the row must have a _Flags column holding a long.
            return IsMetaDataRead((long)dataRow[ColumnsCommonlyUsed._Flags.ToString()]);
        }

        public static void MetaDataReadSet(this DataRow aDataRow)
        {
            PBCfg.FlagsSet(aDataRow, (ulong)Flags.MetaDataRead);
        }

        public static void MetaDataReadClear(DataRow aDataRow)
        {
            PBCfg.FlagsClear(aDataRow, (ulong)Flags.MetaDataRead);
        }

        public static void ExpandedSet(DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.Expanded);
        }

        public static void ExpandedClear(DataRow dataRow)
        {
            FlagsClear(dataRow, (ulong)Flags.Expanded);
        }

        /// <summary>
        /// Pure mask test; the DataRow overloads below unbox the cell and feed it here.
        /// </summary>
        public static bool IsExpanded(ulong mask)
        {
            return (mask & (ulong)Flags.Expanded) == (ulong)Flags.Expanded;
        }

        public static bool IsExpanded(DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            // The cell is first unboxed to long and then reinterpreted as ulong with the same
            // bits, so a negative long becomes a large ulong. A missing flags column counts as not
            // expanded.
            return FlagsColumn == null ? false : PBCfg.IsExpanded((ulong)(long)dataRow[FlagsColumn.Ordinal]);
        }

        public static bool IsNotExpanded(DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            // A missing flags column counts as not expanded, so this always equals the negation of
            // IsExpanded.
            return FlagsColumn == null ? true : !PBCfg.IsExpanded((ulong)(long)dataRow[FlagsColumn.Ordinal]);
        }

        /// <summary>
        /// Makes two separate writes to the cell, one for DeletedChildren and one for
        /// ToReferenceDatabase.
        /// </summary>
        public static void DeletedChildrenSet(this DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.DeletedChildren);
            FlagsSet(dataRow, (ulong)Flags.ToReferenceDatabase);
        }

        public static void DeletedChildrenSet(this DataRow dataRow, bool hasDeletedChildren)
        {
            if (hasDeletedChildren)
                FlagsSet(dataRow, (ulong)Flags.DeletedChildren);
            else
                FlagsClear(dataRow, (ulong)Flags.DeletedChildren);
            // ToReferenceDatabase is set whether the DeletedChildren bit was set or cleared.
            FlagsSet(dataRow, (ulong)Flags.ToReferenceDatabase);
        }

        public static void DeletedChildrenClear(DataRow dataRow)
        {
            FlagsClear(dataRow, (ulong)Flags.DeletedChildren);
            // Clearing still sets ToReferenceDatabase, as every change of the deleted bits in this
            // class does.
            FlagsSet(dataRow, (ulong)Flags.ToReferenceDatabase);
        }

        /// <summary>
        /// Clears Deleted and DeletedChildren, which also sets ToReferenceDatabase, then ORs in the
        /// given bits. Passing 0 leaves both clear, and passing Deleted|DeletedChildren sets both.
        /// </summary>
        public static void DeletedAndDeletedChildrenUpdate(DataRow aDataRow, ulong flagsDeletedAndDeletedChildren)
        {
            DeletedAndDeletedChildrenClear(aDataRow);
            FlagsSet(aDataRow, flagsDeletedAndDeletedChildren);
        }

        public static void DeletedAndDeletedChildrenClear(DataRow dataRow)
        {
            DeletedClear(dataRow);
            DeletedChildrenClear(dataRow);
        }

        /// <summary>
        /// Walks the child rows recursively and returns true at the first one, excluding rows for
        /// which IsNonGroupingGroup is true, that carries the DeletedChildren flag, is deleted, or
        /// has such a descendant. A table without child relations falls back to GetChildren and
        /// reports whether any of those rows is deleted.
        /// </summary>
        public static bool HasDeletedChildren(DataRow dataRow)
        {
            bool hasDeletedChildren = false;
            if (dataRow.Table.ChildRelations.Count > 0)
            {
                foreach (DataRelation item in dataRow.Table.ChildRelations)
                {
                    foreach (DataRow child in dataRow.GetChildRows(item))
                    {
                        if (IsNonGroupingGroup(child))
                            continue;

                        // The flag checks run first, so the recursive walk happens only for
                        // children whose own flags are clear.
                        if (HasFlagDeletedChildren(child) || IsDeleted(child) || HasDeletedChildren(child))
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                if (GetChildren(dataRow).Any(x => PBCfg.IsDeleted(x)))
                    return true;
            }

            return hasDeletedChildren;
        }

        /// <summary>
        /// True when some child is fully clean: not flagged, not deleted and with no deleted
        /// descendant. This is not the negation of HasDeletedChildren; a row with one clean child
        /// and one deleted child returns true from both.
        /// </summary>
        public static bool HasNotDeletedChildren(DataRow dataRow)
        {
            bool hasNotDeletedChildren = false;
            if (dataRow.Table.ChildRelations.Count > 0)
            {
                foreach (DataRelation item in dataRow.Table.ChildRelations)
                {
                    foreach (DataRow child in dataRow.GetChildRows(item))
                    {
                        if (IsNonGroupingGroup(child))
                            continue;

                        if (!HasFlagDeletedChildren(child) && !IsDeleted(child) && !HasDeletedChildren(child))
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                if (GetChildren(dataRow).Any(x => PBCfg.IsNotDeleted(x)))
                    return true;
            }
            return hasNotDeletedChildren;
        }

        /// <summary>
        /// Gathers the distinct values that the given rows hold in the column chosen by
        /// ColumnOrdinalOfWorkspaceIdOrRecorderIdOrSetupId. It then reports whether any deleted row
        /// in the table holds one of them. The (string) cast requires that column to hold strings.
        /// </summary>
        public static bool HasDeletedDataRows(DataTable aDataTable, List<DataRow> aListOfDataRows)
        {
            int ordinal = ColumnOrdinalOfWorkspaceIdOrRecorderIdOrSetupId(aDataTable);
            List<string> ids = aListOfDataRows.Select(x => (string)x[ordinal]).Distinct().ToList();
            return aDataTable.Rows.OfType<DataRow>().Where(x => PBCfg.IsDeleted(x)).Any(x => ids.Contains(x[ordinal]));
        }

        /// <summary>
        /// Marks the row with DeletedChildren, and with it ToReferenceDatabase, when deletion is
        /// found below it. Recursion follows only the first child relation, and only when that
        /// child table has child relations of its own. Otherwise GetChildren is checked for deleted
        /// rows directly. The return value says whether this row got DeletedChildren, not whether
        /// the row itself is deleted.
        /// </summary>
        public static bool OnImportSetFlagDeletedChildren(DataRow aDataRow)
        {
            if (aDataRow == null)
                return false;

            bool hasDeleted = false;
            if (aDataRow.Table.ChildRelations.Count > 0 && aDataRow.Table.ChildRelations[0].ChildTable.ChildRelations.Count > 0)
            {
                foreach (DataRow child in aDataRow.GetChildRows(aDataRow.Table.ChildRelations[0]))
                {
                    // The non-short-circuit |= evaluates the recursive call for every child, so
                    // all children are still visited. Once hasDeleted is true, the parent is set
                    // again on each later pass, which repeats the same OR.
                    hasDeleted |= OnImportSetFlagDeletedChildren(child);
                    if (hasDeleted)
                        DeletedChildrenSet(aDataRow);
                }
            }
            else
            {
                hasDeleted = GetChildren(aDataRow).Any(x => IsDeleted(x));
                if (hasDeleted)
                    DeletedChildrenSet(aDataRow);
            }
            return hasDeleted;
        }

        public static bool HasFlagDeletedChildren(ulong mask)
        {
            return (mask & (ulong)Flags.DeletedChildren) == (ulong)Flags.DeletedChildren;
        }

        public static bool HasFlagDeletedChildren(DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            return FlagsColumn == null ? false : PBCfg.HasFlagDeletedChildren((ulong)(long)dataRow[FlagsColumn.Ordinal]);
        }

        public static void DeletedSet(this DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.Deleted | (ulong)Flags.ToReferenceDatabase);
        }

        public static void DeletedClear(this DataRow dataRow)
        {
            FlagsClear(dataRow, (ulong)Flags.Deleted);
            FlagsSet(dataRow, (ulong)Flags.ToReferenceDatabase);
        }

        public static bool IsDeleted(ulong mask)
        {
            return (mask & (ulong)Flags.Deleted) == (ulong)Flags.Deleted;
        }

        public static bool IsDeleted(DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            return FlagsColumn == null ? false : PBCfg.IsDeleted((ulong)(long)dataRow[FlagsColumn.Ordinal]);
        }

        public static bool IsNotDeleted(this DataRow dataRow)
        {
            return !IsDeleted(dataRow);
        }

        public static bool IsDeletedOrHasDeletedChildren(this DataRow aDataRow)
        {
            // Checks the row's own flags only and does no walk of its children.
            return PBCfg.HasFlagDeletedChildren(aDataRow) || PBCfg.IsDeleted(aDataRow);
        }

        public static bool IsDeletedAndHasChildrenOrHasDeletedChildren(this DataRow aDataRow)
        {
            // All four values are computed up front, so the recursive HasDeletedChildren walk runs
            // even when the result is already decided.
            bool isDeleted = PBCfg.IsDeleted(aDataRow);
            bool hasChildren = PBCfg.HasChildren(aDataRow);
            bool hasDeletedChildren = PBCfg.HasDeletedChildren(aDataRow);
            bool hasFlagDeletedChildren = PBCfg.HasFlagDeletedChildren(aDataRow);
            // True for a deleted row that has any children, for a deleted row with deleted
            // descendants, or for a row flagged DeletedChildren whose descendants really include a
            // deleted one.
            return isDeleted && hasChildren ||
                   isDeleted && hasDeletedChildren ||
                   hasFlagDeletedChildren && hasDeletedChildren;
        }

        public static void DeletedAndDeletedChildrenUpdate(DataSet aDataSet) // order root, project, subworkspace, workspace, ... is important
        {
            // Without a RootOfProjects table nothing is updated; otherwise every root row starts
            // the recursive pass.
            if (!aDataSet.Tables.Contains(Table.RootOfProjects.ToString()))
                return;
            DeletedAndDeletedChildrenUpdate(aDataSet.Tables[Table.RootOfProjects.ToString()], aDataSet.Tables[Table.RootOfProjects.ToString()].Rows.OfType<DataRow>().ToList());
        }

        /// <summary>
        /// Recomputes Deleted and DeletedChildren bottom-up and returns the OR of the bits written
        /// for this level. Leaf tables write nothing and only report a value. Rows in tables with
        /// child relations get their two bits overwritten from their children alone, so such a row
        /// loses its own Deleted bit when its children report 0. Example: three leaf rows with two
        /// deleted report DeletedChildren. A parent outside root, project and non-deleted workspace
        /// rows receiving Deleted|DeletedChildren keeps both.
        /// </summary>
        private static ulong DeletedAndDeletedChildrenUpdate(DataTable aDataTable, List<DataRow> aListOfDataRows) // order root, project, subworkspace, workspace, ... is important
        {
            ulong flagsDeletedAndDeletedChildren = 0;

            if (aDataTable.ChildRelations.Count > 0)
            {
                foreach (DataRow aDataRow in aListOfDataRows)
                {
                    if (IsNonGroupingGroup(aDataRow))
                        continue;

                    ulong flagsDeletedAndDeletedChildrenChildren = 0;
                    foreach (DataRelation aChildDataRelation in GetChildDataRelations(aDataRow))
                    {
                        // Each relation of the row is handled separately, and the bits from all
                        // relations are ORed into one value for the row.
                        List<DataRow> aListOfDataRowsChildren = aDataRow.GetChildRows(aChildDataRelation).ToList();
                        ulong flags = DeletedAndDeletedChildrenUpdate(aChildDataRelation.ChildTable, aListOfDataRowsChildren);
                        flagsDeletedAndDeletedChildrenChildren |= flags;
                    }

                    // Root and project rows, and workspace rows that are not currently deleted,
                    // keep only DeletedChildren from their children. The workspace's deleted state
                    // is read here, before the next line overwrites it.
                    if (aDataRow.Table.TableName == Table.RootOfProjects.ToString() || aDataRow.Table.TableName == Table.Projects.ToString() || (aDataRow.Table.TableName == Table.Workspaces.ToString()  && PBCfg.IsNotDeleted(aDataRow)))  // Project:DeletedChildren
                        flagsDeletedAndDeletedChildrenChildren &= (ulong)Flags.DeletedChildren;

                    DeletedAndDeletedChildrenUpdate(aDataRow, flagsDeletedAndDeletedChildrenChildren);

                    // Sibling results are ORed, so a single fully deleted sibling passes Deleted
                    // up to the parent level.
                    flagsDeletedAndDeletedChildren |= flagsDeletedAndDeletedChildrenChildren;
                }
                return flagsDeletedAndDeletedChildren;
            }

            // Every row in the list is checked, with no exclusion for rows where
            // IsNonGroupingGroup is true.
            bool anyChildIsDeleted = aListOfDataRows.Any(x => IsDeleted(x));
            bool anyChildIsNotDeleted = aListOfDataRows.Any(x => IsNotDeleted(x));

            // Some but not all rows deleted gives DeletedChildren, and all deleted gives
            // DeletedChildren|Deleted. None deleted gives 0, and so does an empty list, since both
            // Any calls are then false.
            flagsDeletedAndDeletedChildren = anyChildIsDeleted && anyChildIsNotDeleted ? (ulong)Flags.DeletedChildren :
                                             anyChildIsDeleted                         ? (ulong)Flags.DeletedChildren | (ulong)Flags.Deleted :
                                             0;
            return flagsDeletedAndDeletedChildren;
        }

        /// <summary>
        /// Copies the row's master state onto flags. If the row is master, Master is ORed in;
        /// otherwise flags is ANDed with a mask that clears only the lowest bit. The row itself is
        /// not changed.
        /// </summary>
        public static ulong MasterTakeFromDataRow(ulong flags, DataRow dataRow)
        {
            ulong mask = 0xFFFFFFFFFFFFFFFE;
            if (PBCfg.IsMaster(dataRow))
            {
                return flags | (ulong)Flags.Master;
            }
            return flags & mask;
        }

        public static void MasterSet(DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.Master);
        }

        public static bool IsMaster(ulong mask)
        {
            return (mask & (ulong)Flags.Master) == (ulong)Flags.Master;
        }

        public static bool IsMaster(this DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            return FlagsColumn == null ? false : PBCfg.IsMaster((ulong)(long)dataRow[FlagsColumn.Ordinal]);
        }

        public static bool IsReadOnly(DataRow aDataRow)
        {
            // Same result as IsNotMaster; a row without a flags column counts as read-only.
            return !PBCfg.IsMaster(aDataRow);
        }

        public static bool IsNotMaster(this DataRow aDataRow)
        {
            return !PBCfg.IsMaster(aDataRow);
        }

        /// <summary>
        /// Looks only at the first relation of the collection. It collects the keys of the master
        /// rows in the parent table, taking the foreign key value when the parent is a subworkspace
        /// table and the primary key otherwise. Every child row whose key is in that set is marked
        /// Master. Rows are only ever set, never cleared.
        /// </summary>
        public static void MasterSetIfParentIsMaster(DataRelationCollection aParentDataRelationCollection)
        {
            if (aParentDataRelationCollection.Count > 0)
            {
                List<string> aIdList = null;
                DataTable aParentDataTable = aParentDataRelationCollection[0].ParentTable;
                DataTable aChildDataTable = aParentDataRelationCollection[0].ChildTable;
                if (PBCfg.IsASubWorkspaceDataTable(aParentDataTable))
                    aIdList = aParentDataTable.Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster(x)).Select(x => PBCfg.ColumnValueForeignKey(x)).ToList();
                else
                    aIdList = aParentDataTable.Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster(x)).Select(x => PBCfg.ColumnValuePrimaryKey(x)).ToList();
                // With no master parents there is nothing to match, and no filter is built.
                if (aIdList.Count == 0)
                    return;
                // The filter column is the first column of the foreign key constraint on the child
                // table's first parent relation. DBH builds the IN list from the collected ids.
                string filter = string.Format("{0} in {1}", aChildDataTable.ParentRelations[0].ChildKeyConstraint.Columns[0], DBH.CreateParameterForWhereInOrNotInCondition(aIdList));
                aChildDataTable.Select(filter).ToList().ForEach(x => PBCfg.MasterSet(x));
            }
        }

        public static void SelectedSet(this DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.Selected);
        }

        public static void SelectedClear(this DataRow dataRow)
        {
            FlagsClear(dataRow, (ulong)Flags.Selected);
        }

        public static bool IsSelected(ulong mask)
        {
            return (mask & (ulong)Flags.Selected) == (ulong)Flags.Selected;
        }

        public static bool IsSelected(this DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            try
            {
                // A cast or lookup failure is logged as a warning and treated as not selected.
                return FlagsColumn == null ? false : PBCfg.IsSelected((ulong)(long)dataRow[FlagsColumn.Ordinal]);
            }
            catch (Exception exception)
            {
                Logger.Warn(string.Format("Exception: {0}", exception.Message));
                return false;
            }
        }

        public static bool IsShowNumberOfElements(this DataTable aDataTable)
        {
            if (aDataTable == null)
                return false;
            // TableEnum maps the DataTable to its Table value, and membership in
            // TablesRequireShowNumberOfElements decides the result; a null table gives false.
            return IsShowNumberOfElements(PBCfg.TableEnum(aDataTable));
        }

        public static bool IsShowNumberOfElements(this DataRow aDataRow)
        {
            if (aDataRow == null)
                return false;
            return IsShowNumberOfElements(aDataRow.Table);
        }

        public static bool IsShowNumberOfElements(this ELSAVIO.Common.Database.Table table)
        {
            return TablesRequireShowNumberOfElements.Contains(table);
        }

        public static void ToRefereneceDatabaseSet(DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.ToReferenceDatabase);
        }

        public static void ToRefereneceDatabaseClear(this DataRow dataRow)
        {
            FlagsClear(dataRow, (ulong)Flags.ToReferenceDatabase);
        }

        public static bool IsToRefereneceDatabase(this DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            try
            {
                // Compares as long rather than ulong; a missing column gives false.
                return FlagsColumn == null ? false : ((long)dataRow[FlagsColumn.Ordinal] & (long)Flags.ToReferenceDatabase) == (long)Flags.ToReferenceDatabase;
            }
            catch (Exception exception)
            {
                Logger.Warn(string.Format("Exception: {0}", exception.Message));
                // Unlike IsSelected, a failure here is treated as flag set and returns true.
                return true;
            }
        }

        public static ulong CheckStateChecked(ulong flags)
        {
            // The mask has a single zero bit in its upper bytes; that bit is cleared and then
            // CheckStateChecked is ORed in. The result is returned and no row is touched.
            ulong mask = 0xFF7FFFFFFFFFFFFF;
            return (flags & mask) | (ulong)Flags.CheckStateChecked;
        }

        /// <summary>
        /// Writes the chosen check state into the flags cell, adds ToReferenceDatabase, and accepts
        /// the change. A table without a _Flags column is logged as a warning and left unchanged.
        /// </summary>
        public static void CheckStateSet(this DataRow dataRow, CheckState checkState)
        {
            try
            {
                if (dataRow.Table.Columns.Contains(ColumnsCommonlyUsed._Flags.ToString()))
                {
                    int ordinal = dataRow.Table.Columns[ColumnsCommonlyUsed._Flags.ToString()].Ordinal;
                    ulong mask = 0xFF3FFFFFFFFFFFFF;
                    // The mask zeroes two bits in the upper bytes. Then CheckStateIndeterminate,
                    // CheckStateChecked, or nothing for Unchecked is ORed in.
                    ulong flags = ((ulong)(long)dataRow[ColumnsCommonlyUsed._Flags.ToString()] & mask) |
                                  (checkState == CheckState.Indeterminate ? (ulong)Flags.CheckStateIndeterminate :
                                  (checkState == CheckState.Checked ? (ulong)Flags.CheckStateChecked : 0));
                    if ((long)dataRow[ordinal] != (long)flags) // prevent click on item if CheckState <> Wunsch-Zustand
                    {
                        dataRow[ordinal] = (long)(flags | (ulong)Flags.ToReferenceDatabase);
                        // AcceptChanges resets RowState to Unchanged right after the write, so
                        // this edit does not appear in GetChanges or as a Modified row.
                        dataRow.AcceptChanges();
                    }
                }
                else
                {
                    Logger.Warn(string.Format("Table '{0}' does not contain column '{1}'", dataRow.Table.TableName, ColumnsCommonlyUsed._Flags.ToString()));
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        public static void CheckStateSet(this DataRow[] dataRows, CheckState checkState)
        {
            // Applies the same state to each row one by one, so each one is written and accepted
            // separately.
            dataRows.OfType<DataRow>().ToList().ForEach(x => CheckStateSet(x, checkState));
        }

        public static CheckState CheckStateGet(this DataRow dataRow)
        {
            // Checked is tested before Indeterminate. A cell with both bits set matches neither
            // test and is reported as Unchecked.
            if (IsCheckStateChecked(dataRow))
                return CheckState.Checked;
            else
                return IsCheckStateIndeterminate(dataRow) ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        /// <summary>
        /// Derives a tri-state from the visible rows of the first child relation. In the recycle
        /// bin only deleted rows count; elsewhere only rows that are not deleted. All checked gives
        /// Checked, all unchecked gives Unchecked, and any mix gives Indeterminate. An empty list
        /// passes the first test (0 == 0) and returns Checked.
        /// </summary>
        public static CheckState GetCheckStateOfRelatedTable(this DataRow aDataRow, bool isRecycleBin)
        {
            DataRelation aDataRelation = GetChildDataRelation(aDataRow, 0);
            List<DataRow> aVisibleDataRowList = aDataRow.GetChildRows(aDataRelation).Where(x => IsVisible(x)).ToList();
            aVisibleDataRowList = isRecycleBin ? aVisibleDataRowList.Where(x => IsDeleted(x)).ToList() : aVisibleDataRowList.Where(x => IsNotDeleted(x)).ToList();
            if (aVisibleDataRowList.Count == aVisibleDataRowList.FindAll(x => IsCheckStateChecked(x)).Count)
                return CheckState.Checked;
            if (aVisibleDataRowList.FindAll(x => IsCheckStateUnchecked(x)).Count == aVisibleDataRowList.Count)
                return CheckState.Unchecked;
            return CheckState.Indeterminate;
        }

        /// <summary>
        /// Same tri-state rule, restricted to visible children whose group column text equals
        /// aGroupName, with no deleted filtering. An empty group also yields Checked.
        /// </summary>
        public static CheckState GetCheckStateOfRelatedTable(this DataRow aDataRow, string aGroupColumnName, string aGroupName)
        {
            DataRelation aDataRelation = GetChildDataRelation(aDataRow, 0);
            List<DataRow> aVisibleDataRowList = aDataRow.GetChildRows(aDataRelation).Where(x => IsVisible(x)).Where(x => ColumnValueAsString(x, aGroupColumnName) == aGroupName).ToList();
            if (aVisibleDataRowList.Count == aVisibleDataRowList.FindAll(x => IsCheckStateChecked(x)).Count)
                return CheckState.Checked;
            if (aVisibleDataRowList.FindAll(x => IsCheckStateUnchecked(x)).Count == aVisibleDataRowList.Count)
                return CheckState.Unchecked;
            return CheckState.Indeterminate;
        }

        public static bool IsCheckStateChecked(this DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            // A missing flags column is read as 0, which makes the row unchecked.
            return IsCheckStateChecked((ulong)(FlagsColumn == null ? 0 : (long)dataRow[FlagsColumn.Ordinal]));
        }

        public static bool IsCheckStateCheckedOrIndeterminate(this DataRow dataRow)
        {
            return IsCheckStateChecked(dataRow) || IsCheckStateIndeterminate(dataRow);
        }

        public static bool IsCheckStateChecked(ulong flags)
        {
            ulong mask = (ulong)Flags.CheckStateChecked | (ulong)Flags.CheckStateIndeterminate;
            // Both check-state bits are masked and compared, so Checked needs its own bit set and
            // the Indeterminate bit clear.
            return (flags & mask) == (ulong)Flags.CheckStateChecked;
        }

        public static bool IsCheckStateUnchecked(this DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            return IsCheckStateUnchecked((ulong)(FlagsColumn == null ? 0 : (long)dataRow[FlagsColumn.Ordinal]));
        }

        public static bool IsCheckStateUnchecked(ulong flags)
        {
            ulong mask = (ulong)Flags.CheckStateChecked | (ulong)Flags.CheckStateIndeterminate;
            // Unchecked means neither check-state bit is set.
            return (flags & mask) == 0;
        }

        public static bool IsCheckStateIndeterminate(this DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            return IsCheckStateIndeterminate((ulong)(FlagsColumn == null ? 0 : (long)dataRow[FlagsColumn.Ordinal]));
        }

        public static bool IsCheckStateIndeterminate(ulong flags)
        {
            ulong mask = (ulong)Flags.CheckStateChecked | (ulong)Flags.CheckStateIndeterminate;
            // Indeterminate likewise needs its own bit set and the Checked bit clear.
            return (flags & mask) == (ulong)Flags.CheckStateIndeterminate;
        }

        public static ulong Grouping(ulong flags)
        {
            // Pure OR on the given value; no row is changed.
            return flags | (ulong)Flags.Grouping;
        }

        public static void GroupingSet(DataRow dataRow)
        {
            PBCfg.FlagsSet(dataRow, (ulong)Flags.Grouping);
        }

        public static void GroupingClear(DataRow dataRow)
        {
            PBCfg.FlagsClear(dataRow, (ulong)Flags.Grouping);
        }

        public static bool IsGrouping(DataRow dataRow)
        {
            DataColumn FlagsColumn = PBCfg.FlagsColumn(dataRow);
            // A missing flags column counts as not grouping.
            return FlagsColumn == null ? false : ((long)dataRow[FlagsColumn.Ordinal] & (long)Flags.Grouping) == (long)Flags.Grouping;
        }

        public static bool IsNotGrouping(DataRow dataRow)
        {
            return !IsGrouping(dataRow);
        }
    }
}
