/*
 * Decides which configuration rows are shown, and tracks which workspace and which table are
 * current, all through bits in each row's _Flags column. Visibility comes from child rows:
 * GetChildren and HasChildren find a row's dependants, either through DataRelations or, for
 * _SubWorkspace rows, through the table named inside the row.
 * VisibleIfCanHaveChildrenAndHasChildren turns that result into the Invisible bit, and unnamed
 * _Groups rows are then hidden. CurrentWorkspaceChange and CurrentTableChange clear the old
 * current bits before setting the new ones, so that only the new selection stays marked, and the
 * ImageKey helpers turn those bits into image keys.
 */
namespace ELSAVIO.Common
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Linq;
    using global::System.Windows.Forms;
    using ELSAVIO.Common;
    using ELSAVIO.Common.Database;
    using ELSAVIO.Common.Logging;

    public partial class PBCfg
    {
        /// <summary>
        /// True only for a row of the _Groups table whose column at ColumnOrdinalName holds DBNull.
        /// Rows of any other table give false without the column being read.
        /// NonGroupingGroupRowsSetInvisible applies the same test when it hides such rows.
        /// </summary>
        public static bool IsNonGroupingGroup(DataRow aDataRow)
        {
            return aDataRow.Table.TableName != Table._Groups.ToString()
                ? false
                :  DBNull.Value == aDataRow[ColumnOrdinalName(aDataRow)];
        }

        /// <summary>
        /// When the table's own name parses as a Table member, that member is the base table.
        /// Otherwise the base table's name is read from the parent of the first row, reached
        /// through the first parent relation, so such a table needs at least one row and one parent
        /// relation or the indexers throw. Parsing ignores case.
        /// </summary>
        public static Table GroupingGetBaseTable(DataTable dtGroup)
        {
            return System.Enum.IsDefined(typeof(Table), dtGroup.TableName)
                ? (Table)Enum.Parse(typeof(Table), dtGroup.TableName, true)
                : (Table)Enum.Parse(typeof(Table), ColumnValueNameOfBaseTable(dtGroup.Rows[0].GetParentRow(dtGroup.ParentRelations[0])), true);
        }

        /// <summary>
        /// Uses the same lookup as GroupingGetBaseTable but returns a pair. Item1 is the base
        /// table. Item2 is Table.None when the table is itself a Table member, and otherwise the
        /// table's own enum from TableEnum.
        /// </summary>
        public static Tuple<Table, Table> GroupingGetContextTables(DataTable dataTable)
        {
            return System.Enum.IsDefined(typeof(Table), dataTable.TableName)
                ? new Tuple<Table, Table>((Table)Enum.Parse(typeof(Table), dataTable.TableName, true), Table.None)
                : new Tuple<Table, Table>((Table)Enum.Parse(typeof(Table), ColumnValueNameOfBaseTable(dataTable.Rows[0].GetParentRow(dataTable.ParentRelations[0])), true), TableEnum(dataTable));
        }

        public static string GroupingGetBaseTableName(DataTable dtGroup)
        {
            return GroupingGetBaseTable(dtGroup).ToString();
        }

        #region Handling TabPages

        /// <summary>
        /// Visible when the panel's value shares at least one bit with the pattern. For example, a
        /// pattern holding the panel's bit plus others gives true, and a pattern of zero always
        /// gives false.
        /// </summary>
        public static bool IsVisibleInTabsPage(this TabPagePanel aTabPagePanel, Flags aFlagsPattern)
        {
            return 0 != ((ulong)aFlagsPattern & (ulong)aTabPagePanel);
        }

        public static bool IsVisibleInTabsPage(this DataRow aDataRow, TabPagePanel aTabPagePanel)
        {
            // Tests the row's own flags value against the panel.
            return IsVisibleInTabsPage(aTabPagePanel, ColumnValueFlags(aDataRow));
        }

        public static bool IsVisibleInTabsPage(this DataTable aDataTable, TabPagePanel aTabPagePanel)
        {
            Table table = TableEnum(aDataTable);

            // A table without an entry in TableVisibleInTreeListViewOfTabPagePanel is never
            // visible in any panel.
            return TableVisibleInTreeListViewOfTabPagePanel.ContainsKey(table)
                ? IsVisibleInTabsPage(aTabPagePanel, TableVisibleInTreeListViewOfTabPagePanel[table])
                : false;
        }
        #endregion

        public static void Invisible(DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.Invisible);
        }

        public static void InvisibleClear(DataRow dataRow)
        {
            FlagsClear(dataRow, (ulong)Flags.Invisible);
        }

        public static void Visible(this DataTable dataTable)
        {
            // Clears Invisible on every row of the table. The rows are copied to a list before the
            // loop, and this call hides nothing.
            dataTable.Rows.OfType<DataRow>().ToList().ForEach(x => InvisibleClear(x));
        }

        public static List<DataRow> GetChildren(DataRow dataRow)
        {
            // Returns the live rows that depend on the given row. The list is empty when the row's
            // table has no child relations or when the related table is not in the DataSet. For
            // _SubWorkspace rows the children are found by table name instead of through a
            // DataRelation. For other rows only the first child relation is searched.
            List<DataRow> children = new List<DataRow>();

            if (dataRow.Table.ChildRelations.Count > 0)
            {
                if (IsSubWorkspaceRow(dataRow))
                {
                    bool isGrouping = IsGrouping(dataRow);
                    // A grouping subworkspace points at its related table, and any other
                    // subworkspace points at its base table.
                    string relatedTableName = isGrouping
                        ? ColumnValueNameOfRelatedTable(dataRow)
                        : ColumnValueNameOfBaseTable(dataRow);

                    if (dataRow.Table.DataSet.Tables.Contains(relatedTableName))
                    {
                        DataTable relatedTabble = dataRow.Table.DataSet.Tables[relatedTableName];

                        // The single-column test is made on the subworkspace row's own table, not
                        // on the related table.
                        if (HasTableSingleColumnForeignKey(dataRow.Table))
                        {
                            // _Groups rows link by their _WorkspaceId column, and other related
                            // tables link by their own foreign-key column. The subworkspace row's
                            // value in that same-named column is the key the children must match.
                            string relatedTablesForeignKey = relatedTabble.TableName == Table._Groups.ToString()
                                ? _GroupsColumns._WorkspaceId.ToString()
                                : ColumnNameForeignKey(relatedTabble);
                            string valueWorkspaceId = ColumnValueAsString(dataRow, relatedTablesForeignKey);

                            var dataRows = dataRow.Table.DataSet.Tables[relatedTableName].Rows.OfType<DataRow>();

                            if (dataRows.Any())
                            {
                                // Detached or Deleted rows are skipped through a bit test on
                                // RowState. Grouping children match on workspace id and the others
                                // on foreign key. For example, a key of "W1" keeps only the
                                // related rows whose column reads "W1".
                                children = isGrouping
                                    ? dataRows.Where(x => (x.RowState & (DataRowState.Detached | DataRowState.Deleted)) == 0)
                                    .Where(x => ColumnValueWorkspaceId(x) == valueWorkspaceId).ToList()
                                    : dataRows.Where(x => (x.RowState & (DataRowState.Detached | DataRowState.Deleted)) == 0)
                                    .Where(x => ColumnValueForeignKey(x) == valueWorkspaceId).ToList();
                            }
                        }
                        else
                        {
                            // Without a single-column foreign key, the match is left to a Select
                            // filter expression that FilterForeignKey builds from the row and the
                            // related table.
                            children = dataRow.Table.DataSet.Tables[relatedTableName].Select(FilterForeignKey(dataRow, relatedTabble)).ToList();
                        }
                    }
                }
                else if (dataRow.Table.ChildRelations.Count > 0)
                {
                    // Only the first child relation is used. The child's foreign key is compared
                    // as a string with this row's primary key, and deleted child rows are dropped.
                    DataTable dtChild = dataRow.Table.ChildRelations[0].ChildTable;
                    int oForeignKeyChild = ColumnOrdinal(ColumnNameForeignKey(dtChild), dtChild);
                    string valuePrimaryKey = ColumnValuePrimaryKey(dataRow);

                    children = dtChild.Rows.OfType<DataRow>().Where(x => x.RowState != DataRowState.Deleted && x[oForeignKeyChild].ToString() == valuePrimaryKey).ToList();
                }
            }

            return children;
        }

        public static bool HasChildren(DataRow aDataRow)
        {
            // Starts as true, so a row whose table has no child relations counts as having
            // children. Otherwise the recursion over related child rows sets isOK to the result of
            // the last child checked, stopping a relation's loop at the first child that reports
            // true. The table-specific test below is then combined with that result.
            bool isOK = true;

            if (aDataRow.Table.ChildRelations.Count > 0)
            {
                foreach (DataRelation childRelation in aDataRow.Table.ChildRelations)
                {
                    foreach (DataRow childRow in aDataRow.GetChildRows(childRelation))
                    {
                        isOK = HasChildren(childRow);
                        if (isOK)
                        {
                            break;
                        }
                    }
                }

                // A workspace row returns true outright unless HasFlagDeletedChildren holds. In
                // that case the recursive result is returned.
                if (IsAWorkspacesDataTable(aDataRow))
                {
                    if (!HasFlagDeletedChildren(aDataRow))
                    {
                        return true;
                    }
                }
                else if (IsASubWorkspaceDataTable(aDataRow))
                {
                    var relatedTableName = ColumnValueNameOfBaseTable(aDataRow);
                    
                    // A measurements subworkspace counts as filled when it has a non-deleted
                    // Measurements child or a non-deleted, named _Groups child. Either one alone
                    // is enough.
                    if (IsASubWorkspaceMeasurementsRow(aDataRow))
                    {
                        bool measurementsOK = false;
                        bool namedGroupsOK = false;

                        // Only relations to Measurements or _Groups are looked at here. Any other
                        // child relation of the subworkspace table is ignored in this branch.
                        var relationships = aDataRow.Table.ChildRelations.OfType<DataRelation>().Where
                                (
                                    x => x.ChildTable.TableName == Database.Table.Measurements.ToString()
                                    || x.ChildTable.TableName == Table._Groups.ToString()
                                );
                        foreach (DataRelation childTable in relationships)
                        {
                            if (childTable.ChildTable.TableName == Database.Table.Measurements.ToString())
                            {
                                measurementsOK = aDataRow.GetChildRows(childTable).Any(x => IsNotDeleted(x));
                            }
                            else if (childTable.ChildTable.TableName == Table._Groups.ToString())
                            {
                                namedGroupsOK |= aDataRow.GetChildRows(childTable)
                                    .Where(x => IsNotDeleted(x))
                                    .Where(x => ColumnValueAsObject(x, ColumnsCommonlyUsed._Name.ToString()) != DBNull.Value)
                                    .Any();
                            }
                        }

                        isOK &= measurementsOK | namedGroupsOK;
                    }
                    else
                    {
                        // Other subworkspaces rely on GetChildren, which finds the related table
                        // by the name stored in the row.
                        isOK &= GetChildren(aDataRow).Any(x => IsNotDeleted(x));
                    }
                }
                else if (IsAGroupDataTable(aDataRow))
                {
                    // A group row needs a named, non-deleted child in its first child relation.
                    // Unnamed children do not count.
                    isOK &= aDataRow.GetChildRows(GetChildDataRelation(aDataRow, 0))
                        .Where(x => ColumnValueAsObject(x, ColumnsCommonlyUsed._Name.ToString()) != DBNull.Value)
                        .Any(x => IsNotDeleted(x));
                }
                else
                {
                    isOK &= GetChildren(aDataRow).Any(x => IsNotDeleted(x));
                }
            }

            return isOK;
        }

        public static bool HasPseudoChildren(DataRow aDataRow)
        {
            // Only _SubWorkspace rows can have pseudo children. The result is true when the table
            // named as the row's base table holds any non-deleted row, and those rows are not
            // matched to this row.
            return !IsASubWorkspaceDataTable(aDataRow)
                ? false
                : aDataRow.Table.DataSet.Tables[ColumnValueNameOfBaseTable(aDataRow)].Rows.OfType<DataRow>().Any(x => IsNotDeleted(x));
        }

        /// <summary>
        /// Sets flag true, if the relative table could have child rows and if the row actually has child rows.
        /// </summary>
        public static void VisibleIfCanHaveChildrenAndHasChildren(this DataSet aDataSet, bool isRecycleBin = false)
        {
            try
            {
                // Only these three tables have their visibility recomputed, in this order. Tables
                // that are absent from the DataSet are skipped.
                Table[] eDataTables = new Table[] { Table._SubWorkspace, Table._Groups, Table.Recorders };

                foreach (Table table in eDataTables)
                {
                    DataTable dataTable = aDataSet.Tables[table.ToString()];
                    if (dataTable != null)
                    {
                        VisibleIfCanHaveChildrenAndHasChildren(dataTable, isRecycleBin);

                        // For _Groups the order matters. Visibility from children is computed
                        // first, and then unnamed group rows are forced invisible, so those rows
                        // end up hidden even when they have children.
                        if (dataTable.TableName == Table._Groups.ToString())
                        {
                            NonGroupingGroupRowsSetInvisible(dataTable);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception is logged and ends the pass, so tables after the failing one keep
                // their old visibility.
                Logger.Error(exc);
            }
        }

        public static void NonGroupingGroupRowsSetInvisible(this DataTable aDataTable)
        {
            // Does nothing for tables other than _Groups.
            if (aDataTable.TableName != Table._Groups.ToString())
            {
                return;
            }

            int oName = ColumnOrdinalName(aDataTable);
            // Deleted rows are skipped, because reading their current column value would throw.
            aDataTable.Rows.OfType<DataRow>().Where(x => x.RowState != DataRowState.Deleted && x[oName] == DBNull.Value).ToList().ForEach(x => Visibility(x, false));
        }

        private static void VisibleIfCanHaveChildrenAndHasChildren(DataTable dataTable, bool isRecycleBin = false)
        {
            // Layouts tables are handled apart: only rows that are already visible are
            // re-evaluated, always in normal mode, so a hidden layout row stays hidden. Empty
            // tables return early, and errors are logged, not thrown.
            try
            {
                if (dataTable != null)
                {
                    if (dataTable.TableName == Table.Layouts.ToString())
                    {
                        dataTable.Rows.OfType<DataRow>().Where(x => IsVisible(x)).ToList().ForEach(x => VisibleIfCanHaveChildrenAndHasChildren(x, false));
                        return;
                    }

                    if (dataTable.Rows.Count < 1)
                    {
                        return;
                    }

                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        VisibleIfCanHaveChildrenAndHasChildren(dataRow, isRecycleBin);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }

        public static void VisibleIfCanHaveChildrenAndHasChildren(this DataRow aDataRow, bool isRecycleBin = false)
        {
            // In recycle bin mode a row is shown when IsDeletedAndHasChildrenOrHasDeletedChildren
            // holds, and otherwise when HasChildren does. In normal mode a row whose table has no
            // child relations therefore ends up visible.
            bool isVisible = isRecycleBin
                ? IsDeletedAndHasChildrenOrHasDeletedChildren(aDataRow)
                : HasChildren(aDataRow);

            Visibility(aDataRow, isVisible);
        }

        public static void Visibility(DataRow dataRow, bool isVisible)
        {
            // True clears the Invisible bit and false sets it.
            if (isVisible)
            {
                InvisibleClear(dataRow);
            }
            else
            {
                Invisible(dataRow);
            }
        }

        public static bool IsVisible(this DataRow dataRow)
        {
            // Reads the Invisible bit from the _Flags column by name. A null row or an unexpected
            // exception gives false, so the row is hidden. A table without _Flags, or a
            // NullReferenceException, gives true, so the row is shown. Each of these cases is
            // logged.
            if (dataRow == null)
            {
                Logger.Warn(string.Format("DataRow == null: Should not happen."));
                return false;
            }

            try
            {
                if (dataRow.Table.Columns.Contains(ColumnsCommonlyUsed._Flags.ToString()))
                {
                    return ((0 != ((long)dataRow[ColumnsCommonlyUsed._Flags.ToString()] & (long)Flags.Invisible))) ? false : true;
                }

                Logger.Warn(string.Format("Table '{0}' does not contain column '{1}'", dataRow.Table.TableName, ColumnsCommonlyUsed._Flags));
                return true;
            }
            catch (NullReferenceException exc)
            {
                Logger.Warn(string.Format("NullReferenceException: Should not happen ('dataRow == null' verified)." + exc.Message));
                return true;
            }
            catch (Exception exc)
            {
                // The flags value is added to the message only when the row has a current version,
                // since a deleted or detached row's current value cannot be read.
                Logger.Error(string.Format("table {0} row {1}({2}; {3})", dataRow.Table.TableName, ColumnsCommonlyUsed._Flags, dataRow.RowState, dataRow.HasVersion(DataRowVersion.Current) ? dataRow[ColumnsCommonlyUsed._Flags.ToString()] : DBNull.Value), exc);
                return false;
            }
        }

        /// <summary>
        /// Gets the pseudo project data row. It could be root by using recusively parent relations of starting datarow.
        /// </summary>
        /// <param name="aDataRow">starting data row.</param>
        /// <returns>Road to root from start by using parent relations.</returns>
        public static DataRow GetProjectDataRow(DataRow aDataRow)
        {
            // Depth-first search over every parent relation that returns the first projects row it
            // reaches, or null when no ancestor belongs to a projects table. The check after the
            // recursive call is needed because the recursion returns null at dead ends.
            if (IsAProjectsDataTable(aDataRow))
            {
                return aDataRow;
            }
            else
            {
                foreach (DataRelation dr in aDataRow.Table.ParentRelations)
                {
                    foreach (DataRow dataRow in aDataRow.GetParentRows(dr))
                    {
                        DataRow pdr = GetProjectDataRow(dataRow);
                        if (IsAProjectsDataTable(pdr))
                        {
                            return pdr;
                        }
                    }
                }
            }

            return null;
        }
        
        private static ulong CurrentWorkspaceSet(ulong flags)
        {
            // A pure bit helper that adds CurrentWorkspace. The DataRow overload stores the result
            // in the row.
            return flags | (ulong)Flags.CurrentWorkspace;
        }

        private static void CurrentWorkspaceSet(DataRow dataRow)
        {
            int oFlags = ColumnOrdinalFlags(dataRow.Table);

            if (oFlags >= 0)
            {
                // The stored long is reinterpreted as ulong for the bit operation and then back.
                // The ToReferenceDatabase flag is raised only when the value actually changed, so repeated
                // calls do not mark the row dirty.
                long flagsOld = (long)dataRow[oFlags];
                long flagsNew = (long)CurrentWorkspaceSet((ulong)(long)dataRow[oFlags]);
                if (flagsOld != flagsNew)
                {
                    dataRow[oFlags] = flagsNew;
                    FlagsSet(dataRow, (ulong)Flags.ToReferenceDatabase);
                }
            }
        }

        private static ulong CurrentWorkspaceClear(ulong flags)
        {
            // A pure helper that removes only the CurrentWorkspace bit and keeps all others.
            return flags & ~(ulong)Flags.CurrentWorkspace;
        }

        public static void CurrentWorkspaceClear(DataTable dataTable)
        {
            // Clears the bit on every row. Each row is marked ToReferenceDatabase only if its
            // value actually changed.
            foreach (DataRow dataRow in dataTable.Rows)
            {
                CurrentWorkspaceClear(dataRow);
            }
        }

        public static void CurrentWorkspaceClear(DataRow dataRow)
        {
            // Mirrors CurrentWorkspaceSet(DataRow). A row without a flags column, where the
            // ordinal is negative, is left alone, and ToReferenceDatabase is raised only on an
            // actual change.
            int oFlags = ColumnOrdinalFlags(dataRow.Table);

            if (oFlags >= 0)
            {
                long flagsOld = (long)dataRow[oFlags];
                long flagsNew = (long)CurrentWorkspaceClear((ulong)(long)dataRow[oFlags]);
                if (flagsOld != flagsNew)
                {
                    dataRow[oFlags] = flagsNew;
                    FlagsSet(dataRow, (ulong)Flags.ToReferenceDatabase);
                }
            }
        }

        public static DataRow GetDefaultWorkspaceDataRow(DataTable dataTable)
        {
            // Returns null for any table other than Workspaces. Otherwise it returns the first row
            // whose _Default column is true, or null when no row has it.
            return dataTable.TableName != Table.Workspaces.ToString()  
                ? null
                : dataTable.Rows.OfType<DataRow>().Where(x => (bool)ColumnValueAsObject(x, WorkspacesColumns._Default.ToString())).FirstOrDefault();
        }

        public static DataRow GetWorkspaceDataRow(DataRow aDataRow)
        {
            // A workspace row is returned as it is.
            if (IsAWorkspacesDataTable(aDataRow))
            {
                return aDataRow;
            }

            // A row whose table has no _WorkspaceId column gives null.
            if (!aDataRow.Table.Columns.Contains(ColumnsCommonlyUsed._WorkspaceId.ToString()))
            {
                return null;
            }

            string workspaceId = ColumnValueWorkspaceId(aDataRow);
            // Returns the Workspaces row whose primary key equals the row's workspace id. First
            // throws when no row matches.
            return aDataRow.Table.DataSet.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => ColumnValuePrimaryKey(x) == workspaceId).First();
        }

        public static List<DataRow> GetWorkspaceDataRows(List<DataRow> aListOfDataRows)
        {
            List<DataRow> listOfWorkspaceDatarows = new List<DataRow>();

            foreach (DataRow dataRow in aListOfDataRows)
            {
                // Each row is first replaced by its parent through its first parent relation, so
                // the workspace is found from the parent, not from the row itself. Results of null
                // are dropped, and the same workspace can appear once for each input row.
                DataRow workspaceDataRow = GetWorkspaceDataRow(dataRow.GetParentRow(PBCfg.GetParentDataRelation(dataRow, 0)));
                if (workspaceDataRow != null)
                {
                    listOfWorkspaceDatarows.Add(workspaceDataRow);
                }
            }

            return listOfWorkspaceDatarows;
        }
        
        public static void CurrentWorkspaceSetAny(DataTable dataTable)
        {
            // Makes sure some workspace is current. Tables other than Workspaces are ignored.
            if (dataTable.TableName != Table.Workspaces.ToString())
            {
                return;
            }

            try
            {
                // If any row already has the bit, nothing changes. Otherwise the first master
                // workspace row receives it.
                DataRow dataRow = dataTable.Rows.OfType<DataRow>().Where(x => IsCurrentWorkspace(x)).FirstOrDefault();
                if (dataRow != null)
                {
                    return;
                }

                if (dataRow == null)
                {
                    dataRow = dataTable.Rows.OfType<DataRow>().Where(x => IsMasterWorkspacesRow(x)).FirstOrDefault();
                    if (dataRow != null)
                    {
                        CurrentWorkspaceSet(dataRow);
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }

        private static DataRow[] CurrentWorkspaceChange(DataTable dataTable, string workspaceId)
        {
            // Collects the rows that are flagged now and the rows whose Id equals workspaceId. The
            // result is both sets joined without duplicates, so the caller can refresh every row
            // that was touched. For example, with A current and B chosen the result is [A, B];
            // choosing A again gives [A], after A has been cleared and then set.
            List<DataRow> dataRowsCurrent = dataTable.Rows.OfType<DataRow>().Where(x => IsCurrentWorkspace(x)).ToList();
            List<DataRow> dataRowsNew = dataTable.Rows.OfType<DataRow>().Where(x => (string)x[ColumnOrdinalId(dataTable)] == workspaceId).ToList();

            // Clearing must come first. In the reverse order, a reselected row would lose the bit
            // it had just been given.
            dataRowsCurrent.ForEach(x => CurrentWorkspaceClear(x));
            dataRowsNew.ForEach(x => CurrentWorkspaceSet(x));

            dataRowsCurrent.AddRange(dataRowsNew);

            return dataRowsCurrent.Distinct().ToList().ToArray();
        }

        public static DataRow[] CurrentWorkspaceChange(DataRow dataRow)
        {
            return CurrentWorkspaceChange(dataRow.Table, (string)dataRow[ColumnOrdinalId(dataRow.Table)]);
        }

        private static bool IsCurrentWorkspace(ulong flags)
        {
            return (flags & (ulong)Flags.CurrentWorkspace) == (ulong)Flags.CurrentWorkspace;
        }

        public static bool IsCurrentWorkspace(this DataRow dataRow)
        {
            // A table without a flags column never has a current workspace.
            int ordinalFlags = ColumnOrdinalFlags(dataRow.Table);
            return ordinalFlags < 0
                ? false
                : IsCurrentWorkspace((ulong)(long)dataRow[ordinalFlags]);
        }
        
        public static string CurrentWorkspaceImageKey(bool isCurrentWorkspace)
        {
            // When the flag is set, the key is the enum member's name. When it is cleared, the key
            // is that name spelled backwards, so each state has its own key.
            return !isCurrentWorkspace
                    ? new string(Flags.CurrentWorkspace.ToString().Reverse().ToArray())
                    : Flags.CurrentWorkspace.ToString();
        }

        public static string CurrentWorkspaceImageKey(DataRow dataRow)
        {
            return CurrentWorkspaceImageKey(IsCurrentWorkspace(dataRow));
        }

        public static void CurrentTableSet(DataRow dataRow)
        {
            // Sets CurrentTable only when the table has a flags column. CurrentTableSetFlag does
            // not make this check.
            if (ColumnOrdinalFlags(dataRow.Table) >= 0)
            {
                CurrentTableSetFlag(dataRow);
            }
        }

        public static void CurrentTableSetFlag(DataRow dataRow)
        {
            FlagsSet(dataRow, (ulong)Flags.CurrentTable);
        }

        /// <summary>
        /// All _SubWorkspace rows of the DataSet will be updated.
        /// All table rows, who has lookup to the ´selected _SubWorkspace´ (fK) - 
        /// which in turn contains the name of the table - will have the flag 'IsCurrentTable' set!
        /// </summary>
        public static void CurrentTableChange(DataRow dataRow)
        {
            // Only _SubWorkspace rows are accepted, and a row that is already current changes
            // nothing.
            if (IsSubWorkspaceRow(dataRow))
            {
                if (!IsCurrentTable(dataRow))
                {
                    DataSet dataSet = dataRow.Table.DataSet;

                    // The resets run before any set, so that only the new selection keeps the bit.
                    // They clear the flagged rows of the subworkspace table and their
                    // first-relation children, and then the RecorderChannels and Recorders tables.
                    CurrentTableResetAny(dataRow.Table);
                    RecordersCurrentTableReset(dataRow.Table);

                    // Sets the bit on the chosen row and on the rows of its first child relation.
                    CurrentTableSetAny(dataRow);

                    // Rows of the table named in the row's related-table column are then flagged
                    // when their foreign key equals this row's workspace id.
                    string fK = (string)dataRow[ColumnOrdinalWorkspaceId(dataRow)];
                    dataSet.Tables[(string)dataRow[ColumnOrdinalNameOfRelatedTable(dataRow.Table)]].Rows.OfType<DataRow>()
                        .Where(x => ColumnValueForeignKey(x) == fK)
                            .ToList().ForEach(y => CurrentTableSet(y));
                }
            }
            else
            {
                Logger.Warn(string.Format("DataRow with name '{0}' must be a row of table '_SubWorkspace'; not {1}", ColumnValueName(dataRow), dataRow.Table.TableName));
            }
        }

        /// <summary>
        /// If the row has a relationship with '_Groups', the child rows will also be 'CurrentTableSet'.
        /// </summary>
        private static void CurrentTableSetAny(DataRow aDataRow)
        {
            // A null row is ignored. Apart from the row itself, only the rows of its first child
            // relation are flagged.
            if (aDataRow != null)
            {
                CurrentTableSet(aDataRow);
                DataRelation dataRelation = GetChildDataRelation(aDataRow, 0);
                if (dataRelation != null)
                {
                    aDataRow.GetChildRows(dataRelation).OfType<DataRow>().ToList().ForEach(x => CurrentTableSet(x));
                }
            }
        }

        /// <summary>
        /// If current, the rows of the table and it's childs will be reset.
        /// </summary>
        private static void CurrentTableResetAny(DataTable aDataTable)
        {
            if (aDataTable != null)
            { 
                // Only rows that are already flagged are visited, and their flagged first-relation
                // children are cleared as well. Children of unflagged rows are not touched.
                foreach (DataRow childRow in aDataTable.Rows.OfType<DataRow>().Where(x => IsCurrentTable(x)))
                {
                    CurrentTableClear(childRow);
                    DataRelation dataRelation = GetChildDataRelation(childRow, 0);
                    if (dataRelation != null)
                    {
                        childRow.GetChildRows(dataRelation).OfType<DataRow>().Where(y => IsCurrentTable(y)).ToList().ForEach(x => CurrentTableClear(x));
                    }
                }
            }
        }

        private static void CurrentTableResetAny(DataRow aDataRow)
        {
            CurrentTableResetAny(aDataRow.Table);
        }

        private static void RecordersCurrentTableReset(DataTable dataTable)
        {
            if (dataTable == null)
            {
                return;
            }

            // CurrentTableChange passes the subworkspace table here, so its flagged rows are
            // cleared a second time. Then RecorderChannels and Recorders are cleared. A table
            // missing from the DataSet arrives as null and is skipped.
            dataTable.Rows.OfType<DataRow>().Where(x => IsCurrentTable(x)).ToList().ForEach(x => CurrentTableClear(x));
            RecorderChannelsCurrentTableReset(dataTable.DataSet.Tables[Table.RecorderChannels.ToString()]);
            RecorderChannelsCurrentTableReset(dataTable.DataSet.Tables[Table.Recorders.ToString()]);
        }

        private static void RecorderChannelsCurrentTableReset(DataTable dataTable)
        {
            if (dataTable != null)
            {
                List<DataRow> dataRows = dataTable.Rows.OfType<DataRow>().Where(x => IsCurrentTable(x)).ToList();
                Logger.Debug(string.Format("Rows where flag 'IsCurrenTable' will be reset: {0}", dataRows.Count));
                dataRows.ForEach(x => CurrentTableClear(x));
            }
        }

        public static void CurrentTableClear(DataRow dataRow)
        {
            FlagsClear(dataRow, (ulong)Flags.CurrentTable);
        }

        public static bool IsCurrentTable(long flags)
        {
            // Tests the signed long as it is stored in the column. IsCurrentWorkspace instead
            // converts the value to ulong first.
            return (flags & (long)Flags.CurrentTable) == (long)Flags.CurrentTable;
        }

        public static bool IsCurrentTable(DataRow dataRow)
        {
            // Reads _Flags by name without checking that the column exists, so the row's table
            // must have that column.
            return (IsCurrentTable((long)dataRow[ColumnsCommonlyUsed._Flags.ToString()]));
        }

        public static string CurrentTableImageKey(bool isCurrentTable)
        {
            // Uses the same key scheme as CurrentWorkspaceImageKey, applied to the CurrentTable
            // bit.
            return !isCurrentTable
                    ? new string(Flags.CurrentTable.ToString().Reverse().ToArray())
                    : Flags.CurrentTable.ToString();
        }

        public static string CurrentTableImageKey(DataRow dataRow)
        {
            return CurrentTableImageKey(IsCurrentTable(dataRow));
        }

        public static string CurrentSetupImageKey(bool isCurrentSetup)
        {
            // Uses the same key scheme again, applied to the CurrentSetup bit.
            return !isCurrentSetup
                ? new string(Flags.CurrentSetup.ToString().Reverse().ToArray())
                : Flags.CurrentSetup.ToString();
        }
    }
}
