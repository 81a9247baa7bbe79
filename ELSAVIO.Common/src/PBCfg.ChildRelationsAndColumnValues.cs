/*
 * Static DataRow helpers on PBCfg that navigate the rows of one DataSet. They count a tree node's
 * visible children, find child and parent DataRelations, roll project IDs down to workspace and
 * recorder IDs, and read typed column values. Tables are joined by comparing string IDs read
 * through the ColumnOrdinal and ColumnValue helpers, and each lookup uses the owning DataSet of
 * the row passed in. The tab-page methods read and write shared static maps between tables, tab
 * page panels and foreign keys. GetDataRelationsPerTabPanelPage rebuilds
 * DataRelationsPerTabPagePanel for every panel key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using ELSAVIO.Common.Database;

namespace ELSAVIO.Common
{
    public partial class PBCfg
    {
        /// <summary>
        /// Picks one of three ways to find children, then counts those that pass the visibility and
        /// deletion filter. When isExpandGetter is set, each branch can return 0 early for certain
        /// row kinds (non-grouping rows, groups, recorders), so the node shows no expander.
        /// isRecycleBin switches the final filter from live rows to deleted rows.
        /// </summary>
        public static int GetCountOfChildren(this DataRow aDataRow, bool isRecycleBin = false, bool isExpandGetter = false)
        {
            if (aDataRow == null) { return 0; }
            // Stays empty when no child relation is found, so the count falls through to 0 instead
            // of failing.
            var childRows = new DataRow[] {};

            // Rows of this kind have no DataRelation to their children. Their children are instead
            // every row of the table named in the row's base-table column that has the same
            // workspace id.
            if (IsASubWorkspaceMeasurementsOrModesRow(aDataRow))
            {
                if (isExpandGetter && IsNotGrouping(aDataRow)) { return 0; }
                var dataTable = aDataRow.Table.DataSet.Tables[ColumnValueNameOfBaseTable(aDataRow)];
                var workspaceId = ColumnValueWorkspaceId(aDataRow);
                var workspaceIdColumnName = ColumnsCommonlyUsed._WorkspaceId.ToString();
                var workspaceIdColumnOrdinal = dataTable.Columns[workspaceIdColumnName].Ordinal;
                // Detached and Deleted rows are dropped before the workspace column is read,
                // because reading the current value of a Deleted row throws. object.Equals
                // compares the boxed values, so a DBNull workspace cell never matches.
                childRows = dataTable.Rows.OfType<DataRow>().Where(x => x.RowState != DataRowState.Detached
                        && x.RowState != DataRowState.Deleted).Where(x => object.Equals(x[workspaceIdColumnOrdinal], workspaceId)).ToArray();
            }
            else if (IsAGroupDataTable(aDataRow))
            {
                // A group's children are the rows of its target table whose grouping column text
                // equals the group name, limited to the workspace that owns the group's
                // sub-workspace.
                if (isExpandGetter || IsNonGroupingGroup(aDataRow)) { return 0; }
                var dataSet = aDataRow.Table.DataSet;
                var groupName = ColumnValueName(aDataRow);
                var columnName = ColumnValueAsString(aDataRow, _GroupsColumns._ColumnName.ToString());
                var tableName = ColumnValueAsString(aDataRow, _GroupsColumns._TableName.ToString());
                var aSubWorkspaceId = ColumnValueAsString(aDataRow, _GroupsColumns._SubWorkspaceId.ToString());
                // First throws InvalidOperationException when no sub-workspace row has the stored
                // key, so a group that points at a missing sub-workspace fails here.
                var workspaceId = dataSet.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>()
                        .Where(x => string.Equals(ColumnValuePrimaryKey(x), aSubWorkspaceId))
                        .Select(x => ColumnValueWorkspaceId(x)).First();
                var dataTable = aDataRow.Table.DataSet.Tables[tableName];
                var oWorkspaceId = ColumnOrdinalWorkspaceId(dataTable);
                var oColumn = ColumnOrdinal(columnName, dataTable);
                // The grouping column is compared through ToString, so a non-string value matches
                // by its text. For example, an integer 5 in that column matches a group named "5".
                childRows = dataTable.Rows.OfType<DataRow>()
                        .Where(x => string.Equals((string)x[oWorkspaceId], workspaceId))
                        .Where(x => string.Equals(x[oColumn].ToString(), groupName)
                ).ToArray();
            }
            else
            {
                if (isExpandGetter && IsARecordersDataTable(aDataRow)) { return 0; }
                // Only the first child relation is used, so a table with several child relations
                // counts children of relation 0 alone.
                var dataRelation = GetChildDataRelation(aDataRow, 0);
                childRows = dataRelation == null ? childRows : aDataRow.GetChildRows(dataRelation);
            }
            // Example: three children, one hidden and one deleted. The normal count is 1. In
            // recycle-bin mode the count is the visible children that are deleted or have deleted
            // children.
            return childRows.Count(x => IsVisible(x) && (isRecycleBin ? IsDeletedOrHasDeletedChildren(x) : IsNotDeleted(x)));
        }

        /// <summary>
        /// For a sub-workspace row, returns the first child relation whose child table is the row's
        /// base table; crIndex is ignored there and the result is null if none matches. Otherwise
        /// returns the relation at crIndex, or null when the table has none; an index past the end
        /// throws.
        /// </summary>
        public static DataRelation GetChildDataRelation(this DataRow aDataRow, int crIndex = 0)
        {
            if (IsASubWorkspaceDataTable(aDataRow.Table))
            {
                var relatedTableName = ColumnValueNameOfBaseTable(aDataRow);
                return aDataRow.Table.ChildRelations.OfType<DataRelation>().ToList().Where(x => x.ChildTable.TableName == relatedTableName).FirstOrDefault();
            }
            return aDataRow.Table.ChildRelations.Count < 1 ? null : aDataRow.Table.ChildRelations[crIndex];
        }

        /// <summary>
        /// Like GetChildDataRelation, but returns every matching relation. The result is an empty
        /// list, not null, when none apply.
        /// </summary>
        public static List<DataRelation> GetChildDataRelations(DataRow aDataRow)
        {
            var aList = new List<DataRelation>();
            if (IsASubWorkspaceDataTable(aDataRow.Table))
            {
                var relatedTableName = ColumnValueNameOfBaseTable(aDataRow);
                aList = aDataRow.Table.ChildRelations.OfType<DataRelation>().Where(x => x.ChildTable.TableName == relatedTableName).ToList();
            }
            else
            {
                if (aDataRow.Table.ChildRelations.Count > 0)
                {
                    aList = aDataRow.Table.ChildRelations.OfType<DataRelation>().ToList();
                }
            }
            return aList;
        }

        public static bool HasChildDataRelation(DataRow aDataRow)
        {
            return aDataRow.Table.ChildRelations.Count > 0;
        }

        /// <summary>
        /// Returns null when the table has no parent relations. A prIndex past the end throws.
        /// </summary>
        public static DataRelation GetParentDataRelation(this DataRow aDataRow, int prIndex = 0)
        {
            return aDataRow.Table.ParentRelations.Count < 1 ? null : aDataRow.Table.ParentRelations[prIndex];
        }

        /// <summary>
        /// Follows the first parent relation to the parent row and returns the DataSet table named
        /// in that parent's base-table column.
        /// </summary>
        public static DataTable GetBaseDataTableOfGroupTable(DataRow aDataRow)
        {
            var parentDataRelation = GetParentDataRelation(aDataRow, 0);
            var dataSet = aDataRow.Table.DataSet;
            var dataRow = aDataRow.GetParentRow(parentDataRelation);
            var baseTableName = ColumnValueNameOfBaseTable(dataRow);
            return dataSet.Tables[baseTableName];
        }

        /// <summary>
        /// Returns the primary keys of Workspaces rows whose project id equals this project's id.
        /// Rows from any table other than Projects give an empty list.
        /// </summary>
        public static List<string> GetWorkspaceIdsOfProject(DataRow aDataRow)
        {
            if (aDataRow.Table.TableName != Table.Projects.ToString()) { return new List<string>(); }
            var aProjectId = GetIdOfProject(aDataRow);
            return aDataRow.Table.DataSet.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>()
                    .Where(x => ColumnValueProjectId(x) == aProjectId)
                    .Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        /// <summary>
        /// Rows that are not projects are ignored. The Workspaces table is taken from the DataSet
        /// of the first project, so all rows are expected to share one DataSet.
        /// </summary>
        public static List<string> GetWorkspaceIdsOfProjects(List<DataRow> aListOfDataRows)
        {
            if (aListOfDataRows == null || !aListOfDataRows.Any()) return new List<string>();
            var projects = aListOfDataRows.Where(x => IsAProjectsDataTable(x)).ToList();
            if (!projects.Any()) return new List<string>();
            var aListOfProjectIds = projects.Select(x => GetIdOfProject(x)).ToList();
            return projects.First().Table.DataSet.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>()
                    .Where(x => aListOfProjectIds.Contains(ColumnValueProjectId(x)))
                    .Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        public static List<string> GetWorkspaceIds(List<DataRow> aListOfDataRows)
        {
            if (aListOfDataRows == null || !aListOfDataRows.Any()) return new List<string>();
            // Keeps only workspace rows and returns their primary keys in input order.
            return aListOfDataRows.Where(x => IsAWorkspacesDataRow(x)).Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        /// <summary>
        /// Returns the Workspaces DataRows themselves, not IDs, for the workspace ids held by the
        /// sub-workspace rows in the list. Duplicate ids collapse, because each workspace row is
        /// tested once.
        /// </summary>
        public static List<DataRow> GetWorkspacesOfSubWorkspaces(List<DataRow> aListOfDataRows)
        {
            if (aListOfDataRows == null || !aListOfDataRows.Any()) return new List<DataRow>();
            var subWorkspaces = aListOfDataRows.Where(x => IsASubWorkspaceDataTable(x)).ToList();
            var aListOfWorkspaceIds = subWorkspaces.Select(x => ColumnValueWorkspaceId(x)).ToList();
            if (!aListOfWorkspaceIds.Any()) return new List<DataRow>();
            return subWorkspaces.First().Table.DataSet.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>()
                .Where(x => aListOfWorkspaceIds.Contains(ColumnValuePrimaryKey(x))).ToList();
        }

        /// <summary>
        /// Two-step rollup: project to workspace ids, then Recorders rows whose workspace id is in
        /// that list. It stops early when the project has no workspaces.
        /// </summary>
        public static List<string> GetRecorderIdsOfProject(DataRow aDataRow)
        {
            var aList = GetWorkspaceIdsOfProject(aDataRow);
            if (!aList.Any()) { return aList; }
            return aDataRow.Table.DataSet.Tables[Table.Recorders.ToString()].Rows.OfType<DataRow>()
                    .Where(x => aList.Contains(ColumnValueWorkspaceId(x)))
                    .Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        /// <summary>
        /// Same rollup for many projects at once, collecting the workspace ids of all projects
        /// before matching recorders.
        /// </summary>
        public static List<string> GetRecorderIdsOfProjects(List<DataRow> aListOfDataRows)
        {
            if (aListOfDataRows == null || !aListOfDataRows.Any()) return new List<string>();
            var projects = aListOfDataRows.Where(x => IsAProjectsDataTable(x)).ToList();
            if (!projects.Any()) return new List<string>();
            var aListOfProjectIds = projects.Select(x => GetIdOfProject(x)).ToList();
            var aListOfWorkspaceIds = projects.First().Table.DataSet.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>()
                    .Where(x => aListOfProjectIds.Contains(ColumnValueProjectId(x)))
                    .Select(x => ColumnValuePrimaryKey(x)).ToList();
            return projects.First().Table.DataSet.Tables[Table.Recorders.ToString()].Rows.OfType<DataRow>()
                    .Where(x => aListOfWorkspaceIds.Contains(ColumnValueWorkspaceId(x)))
                    .Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        public static List<string> GetRecorderIds(List<DataRow> aListOfDataRows)
        {
            if (aListOfDataRows == null || !aListOfDataRows.Any()) return new List<string>();
            // Rows from other tables are dropped, so a mixed selection yields only the recorder
            // keys.
            var recorders = aListOfDataRows.Where(x => IsARecordersDataTable(x)).ToList();
            if (!recorders.Any()) return new List<string>();
            return recorders.Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        /// <summary>
        /// Rows from any table other than Workspaces give an empty list. Otherwise returns the
        /// recorders whose workspace id equals this row's primary key.
        /// </summary>
        public static List<string> GetRecorderIdsOfWorkspace(DataRow aDataRow)
        {
            if (aDataRow.Table.TableName != Table.Workspaces.ToString()) { return new List<string>(); }
            var aWorkspaceId = ColumnValuePrimaryKey(aDataRow);
            return aDataRow.Table.DataSet.Tables[Table.Recorders.ToString()].Rows.OfType<DataRow>()
                .Where(x => ColumnValueWorkspaceId(x) == aWorkspaceId)
                .Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        public static List<string> GetRecorderIdsOfWorkspaces(List<DataRow> aListOfDataRows)
        {
            if (aListOfDataRows == null || !aListOfDataRows.Any()) return new List<string>();
            // The Recorders table comes from the DataSet of the first workspace row in the list.
            var workspaces = aListOfDataRows.Where(x => IsAWorkspacesDataTable(x)).ToList();
            if (!workspaces.Any()) return new List<string>();
            var aListOfWorkspacIds = workspaces.Select(x => ColumnValuePrimaryKey(x)).ToList();
            return workspaces.First().Table.DataSet.Tables[Table.Recorders.ToString()].Rows.OfType<DataRow>()
                .Where(x => aListOfWorkspacIds.Contains(ColumnValueWorkspaceId(x)))
                .Select(x => ColumnValuePrimaryKey(x)).ToList();
        }

        public static string ColumnValueNameOfRelatedTable(DataRow dataRow)
        {
            // A negative ordinal means the table lacks the column, and that case gives an empty
            // string. A DBNull value would fail the string cast.
            var rtnOrdinal = ColumnOrdinalNameOfRelatedTable(dataRow);
            return rtnOrdinal < 0 ? string.Empty : (string)dataRow[rtnOrdinal];
        }

        public static string ColumnValueNameOfBaseTable(this DataRow dataRow)
        {
            // The cast throws when the base-table cell is DBNull.
            return (string)dataRow[ColumnOrdinalNameOfBaseTable(dataRow)];
        }

        public static bool IsNameOfBaseTable(this DataRow aDataRow, string aTableName)
        {
            return (string)aDataRow[ColumnOrdinalNameOfBaseTable(aDataRow)] == aTableName;
        }

        public static bool IsBaseTableAMeasurementsTable(DataRow aDataRow)
        {
            return (string)aDataRow[ColumnOrdinalNameOfBaseTable(aDataRow)] == Table.Measurements.ToString();
        }

        public static string ColumnValueName(this DataRow dataRow)
        {
            return dataRow[ColumnOrdinalName(dataRow)].ToString();
        }

        public static long ColumnValueNameId(DataRow dataRow)
        {
            // Unboxing to long needs the column to store Int64. Any other numeric type or DBNull
            // throws InvalidCastException.
            return (long)dataRow[ColumnOrdinalNameId(dataRow)];
        }

        public static string ColumnValueColumnName(DataRow dataRow)
        {
            // Tables without the grouping column give an empty string, not an exception.
            return dataRow.Table.Columns.Contains(_GroupsColumns._ColumnName.ToString())
                ? (string)dataRow[_GroupsColumns._ColumnName.ToString()] : string.Empty;
        }

        public static string ColumnValueWorkspaceId(this DataRow dataRow)
        {
            // Detached rows, and tables with no workspace column (ordinal -1), give an empty
            // string, so callers can compare without null checks.
            return dataRow.RowState == DataRowState.Detached || ColumnOrdinalWorkspaceId(dataRow) == -1 ? string.Empty
                    : (string)dataRow[ColumnOrdinalWorkspaceId(dataRow)];
        }

        public static string ColumnValueProjectId(DataRow dataRow)
        {
            // A null or detached row gives an empty string. The table is expected to have a
            // project-id column.
            return dataRow == null || dataRow.RowState == DataRowState.Detached ? string.Empty
                    : (string)dataRow[ColumnOrdinalProjectId(dataRow)];
        }

        public static string ColumnValueAsString(this DataRow dataRow, string columnName)
        {
            // A null row gives null, while a DBNull cell gives an empty string through ToString.
            return dataRow != null ? dataRow[ColumnOrdinal(columnName, dataRow)].ToString() : null;
        }

        public static object ColumnValueAsObject(this DataRow dataRow, string columnName)
        {
            return dataRow != null ? dataRow[ColumnOrdinal(columnName, dataRow)] : null;
        }

        public static int ColumnValueSize(DataRow dataRow)
        {
            // Unboxing to int needs an Int32 column. A null row gives 0.
            return dataRow != null ? (int)dataRow[ColumnOrdinal(MeasurementsColumns._Size.ToString(), dataRow)] : 0;
        }

        public static bool ColumnValueComplex(DataRow dataRow)
        {
            return dataRow != null ? (bool)dataRow[ColumnOrdinal(MeasurementsColumns._Complex.ToString(), dataRow)] : false;
        }

        /// <summary>
        /// Builds a DataColumn expression from the lookup rows for this table, one equality per
        /// foreign-key column joined with " and ". Single quotes are doubled so values stay quoted:
        /// a value a'b becomes Col = 'a''b'. No lookup rows yields an empty string.
        /// </summary>
        public static string FilterForeignKey(DataRow dataRow, DataTable dataTable)
        {
            var filter = new StringBuilder();
            foreach (var aRow in LookupForeignKeys[dataRow.Table.TableName])
            {
                if (filter.Length > 0) { filter.Append(" and "); }
                filter.AppendFormat("{0} = '{1}'", (string)aRow[(int)LUFK.FKeyToColumn], dataRow[(string)aRow[(int)LUFK.FKeyToColumn]].ToString().Replace("'", "''"));
            }
            return filter.ToString();
        }

        public static List<Tuple<Table, IList<string>, IList<string>>> GetTableForeignKeys(string tableName)
        {
            // A new list is built, so callers can add to or remove from it without changing
            // InternalForeignKeys; the tuples themselves are shared.
            var list = new List<Tuple<Table, IList<string>, IList<string>>>();
            var aTable = TableEnum(tableName);
            if (InternalForeignKeys.ContainsKey(aTable))
            {
                foreach (var kvp in InternalForeignKeys[aTable])
                {
                    list.Add(kvp);
                }
            }
            return list;
        }

        public static Table GetDataSourceOfListView(this TabPagePanel aTabPagePanel)
        {
            // Panels with no mapped data source report Table.None.
            return !InternalListViewDataSource.ContainsKey(aTabPagePanel) ? Table.None
                : InternalListViewDataSource[aTabPagePanel];
        }

        public static TabPagePanel GetTabPagePanelOfDataSource(DataRow aDataRow)
        {
            // Sub-workspace rows are mapped through their base table, so they resolve to the panel
            // of the table they represent. When several panels show the table, the first match is
            // returned.
            var aTable = IsASubWorkspaceDataTable(aDataRow.Table) ? TableEnum(ColumnValueNameOfBaseTable(aDataRow)) : TableEnum(aDataRow.Table.TableName);
            return !InternalListViewDataSource.ContainsValue(aTable) ? TabPagePanel.None
                : InternalListViewDataSource.Where(x => x.Value == aTable).Select(x => x.Key).First();
        }

        public static PBCfg.Flags GetTableVisibleInTabsPages(Table aTable)
        {
            // Tables with no entry fall back to the flags stored for Table.None.
            return !TableVisibleInTreeListViewOfTabPagePanel.ContainsKey(aTable)
                ? TableVisibleInTreeListViewOfTabPagePanel[Table.None]
                : TableVisibleInTreeListViewOfTabPagePanel[aTable];
        }

        /// <summary>
        /// For each panel key, keeps the non-None tables whose flags make them visible in that
        /// panel. It then stores every DataSet relation whose child table is one of them, replacing
        /// any earlier list.
        /// </summary>
        public static void GetDataRelationsPerTabPanelPage(DataSet aDataSet)
        {
            foreach (var aTabPagePanel in TabPagePanelCurrentTableDataRow.Keys)
            {
                var aListOfDataTableNames = TableRelationsInTreeListViewOfTabPagePanel
                    .Where(x => (x.Key != Table.None) && IsVisibleInTabsPage(aTabPagePanel, x.Value))
                    .Select(x => x.Key.ToString()).ToList();
                DataRelationsPerTabPagePanel[aTabPagePanel] = aDataSet.Relations.OfType<DataRelation>()
                        .Where(x => aListOfDataTableNames.Contains(x.ChildTable.TableName)).ToList();
            }
        }
    }
}
