/*
 * Groups a workspace's measurement rows by a chosen column and removes that grouping again.
 * Grouping adds one row to the _Groups table for each distinct value of the column, writes that
 * value into each measurement's _GroupName, and records the new group rows in the shared
 * GroupsPresent dictionary, keyed by workspace id and column name. Ungrouping deletes those rows,
 * clears _GroupName and clears the subworkspace grouping flag, with the relation from _Groups
 * removed for the duration. Every entry point first sets the shared statics DataRowCurr,
 * DataTableCurr, DataSetCurr, TabsPage and TreeView, because GetWorkspaces and the tree refresh
 * read them. The layout and delete actions at the end pass context-menu commands to EventAny or
 * Component.
 */
using BrightIdeasSoftware;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        /// <summary>
        /// Acts only on a Workspaces row. It groups the new workspace when the masters share one
        /// grouping (ApplyGroupByThisColumnToAllMasterWorkspaces is nonzero) or when forced, and a
        /// forced column takes precedence over the shared one.
        /// </summary>
        public static void AutoGroupingOnAddWorkspace(Common.PBCfg.TabPagePanel aTabsPage, DataRow aWorkspaceDataRow, bool forceGrouping, long forceGroupByColumn)
        {
            if (!PBCfg.IsAWorkspacesDataTable(aWorkspaceDataRow))
            {
                return;
            }

            if (ApplyGroupByThisColumnToAllMasterWorkspaces != 0
                || forceGrouping)
            {
                // The shared current-row state must be set before ActionGroupByColumn, since
                // GetWorkspaces selects the workspaces from DataRowCurr.
                DataRowCurr = aWorkspaceDataRow;
                DataTableCurr = DataRowCurr.Table;
                DataSetCurr = DataTableCurr.DataSet;
                TabsPage = aTabsPage;
                // The tree view is looked up from the layouts tab page only when none is set yet,
                // so a view set by an earlier call is kept.
                if (TreeView == null)
                {
                    TreeView = Cfg.TabPagePanelTreeListView(Common.PBCfg.TabPagePanel.TabPageLayouts);
                }

                ActionGroupByColumn(forceGrouping ? forceGroupByColumn : ApplyGroupByThisColumnToAllMasterWorkspaces);
            }
        }


        /// <summary>
        /// Restores the stored grouping of each workspace when a project opens. The _GroupBy cell
        /// must hold a long for the cast to succeed. Older stored values are mapped first, and a
        /// result of 0 falls back to the configured default grouping. A value still 0 leaves the
        /// workspace ungrouped.
        /// </summary>
        public static void AutoGroupOnProjectOpen(DataTable aWorkspaceDataTable, Common.PBCfg.TabPagePanel aTabsPage, TreeListView aTreeListView)
        {
            foreach (DataRow workspace in aWorkspaceDataTable.Rows)
            {
                var value = (long)PBCfg.ColumnValueAsObject(workspace, Common.Database.WorkspacesColumns._GroupBy.ToString());
                long groupBy = Instance.MapOldGroupByValues(value);
                if (groupBy == 0)
                {
                    groupBy = XMLUse.Current.ProjectBrowserDefaultGrouping;
                }

                if (groupBy != 0)
                {
                    DataRowCurr = workspace;
                    DataTableCurr = DataRowCurr.Table;
                    DataSetCurr = DataTableCurr.DataSet;
                    TabsPage = aTabsPage;
                    TreeView = aTreeListView;
                    ActionGroupByColumn(groupBy);
                    // PersistGroupByInformation rewrites _GroupBy during grouping, so the row is
                    // accepted again to leave it Unchanged after opening.
                    workspace.AcceptChanges();
                }
            }
        }


        /// <summary>
        /// Copies the grouping of the source workspace onto the target. FirstOrDefault on a
        /// KeyValuePair yields a pair with a null Key when nothing matches, which the check below
        /// relies on.
        /// </summary>
        public static void DoRegroupWorkspace(string aTargetWorkspaceId, string aSourceWorkspaceId)
        {
            var kvpGroupByColumnName = GroupsPresent.Keys.Where(x => x.Key == aSourceWorkspaceId).FirstOrDefault();
            if (kvpGroupByColumnName.Key != null)
            {
                // Reverse lookup from column name to groupBy number; First throws if no entry of
                // GroupByColumnName has that column name.
                ActionGroupByColumn(GroupByColumnName.Where(x => x.Value == kvpGroupByColumnName.Value).Select(x => x.Key).First(), aTargetWorkspaceId);
            }
        }


        /// <summary>
        /// Runs the grouping and then refreshes the tree inside BeginUpdate/EndUpdate, so the view
        /// redraws once rather than once per change.
        /// </summary>
        private static void ActionGroupByColumn(long groupBy, string aRegroupWorkspaceIdTo = null)
        {
            var processedWorkspacesDataRows = DoGroupByColumn(groupBy, aRegroupWorkspaceIdTo);

            if (TreeView != null)
            {
                TreeView.BeginUpdate();
                foreach (var workspace in processedWorkspacesDataRows)
                {
                    // Only workspaces whose parent row is currently expanded are expanded again;
                    // collapsed branches pick up the new group rows when opened.
                    if (TreeView.IsExpanded(workspace.GetParentRow(PBCfg.GetParentDataRelation(workspace, 0))))
                    {
                        // we need this to have the newly added row displayed right
                        Expand(workspace, VMPDB.ViewModel.Tables[Common.Database.Table.Measurements.ToString()]);
                    }
                }


                // Keeps the selected object scrolled into view after the roots were rebuilt by
                // DoGroupByColumn.
                TreeView.EnsureModelVisible(TreeView.SelectedObject);
                TreeView.Invalidate();
                TreeView.EndUpdate();
            }
        }

        /// <summary>
        /// Returns the workspace rows it processed. List views stay frozen while the tables change,
        /// and the finally block unfreezes them even on the early return or an exception.
        /// </summary>
        private static List<DataRow> DoGroupByColumn(long groupBy, string aRegroupWorkspaceId = null)
        {
            List<FastDataListView> aFreezedListViews = null;
            var isRegrouping = aRegroupWorkspaceId != null;
            try
            {
                aFreezedListViews = VMPDB.Instance.DoFreezeListViews();
                List<DataRow> processedWorkspacesDataRows = new List<DataRow>();
                // An unknown groupBy returns an empty list without touching any table or
                // rebuilding the tree.
                if (!GroupByColumnName.ContainsKey(groupBy))
                {
                    return processedWorkspacesDataRows;
                }

                var groupByColumnName = GroupByColumnName[groupBy];
                var vMeasurementsTable = DataSetCurr.Tables[Common.Database.Table.Measurements.ToString()];

                // When regrouping, only the workspace with the given id is taken from the view
                // model. Otherwise the set depends on DataRowCurr through GetWorkspaces.
                processedWorkspacesDataRows = isRegrouping ? VMPDB.ViewModel.Tables[Common.Database.Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => PBCfg.ColumnValuePrimaryKey(x) == aRegroupWorkspaceId).ToList() : GetWorkspaces().ToList();

                foreach (var workspaceDataRow in processedWorkspacesDataRows)
                {
                    var workspaceId = PBCfg.ColumnValuePrimaryKey(workspaceDataRow);
                    var kvpWhatToGroup = new KeyValuePair<string, string>(workspaceId, groupByColumnName);

                    // The key pairs workspace id with column name, so a workspace already grouped
                    // by this column is skipped unless regrouping. Grouped by a different column,
                    // it falls through and is ungrouped first.
                    if (GroupIsPresent(kvpWhatToGroup) && !isRegrouping)
                    {
                        continue;
                    }

                    // Old group rows and _GroupName values must be gone before new ones are made,
                    // or the workspace would keep two groupings in GroupsPresent.
                    ActionUngroupWorkspace(workspaceId);

                    PersistGroupByInformation(workspaceDataRow, groupBy);

                    // Example: measurements of workspace W whose column values are A, B, A give
                    // the groups A and B. Two group rows are added, and each measurement's
                    // _GroupName gets its own value.
                    var preliGroups = vMeasurementsTable.Rows
                        .OfType<DataRow>()
                        .Where(x => PBCfg.ColumnValueWorkspaceId(x) == workspaceId)
                        .Select(x => x[groupByColumnName].ToString())
                        .Distinct();
                    
                    foreach (string preliGroup in preliGroups)
                    {
                        // The check state and visibility below read the group's child rows, so
                        // they must run after GroupNameSet has filled _GroupName.
                        var groupDataRow = GroupRowAdd(vMeasurementsTable, groupByColumnName, preliGroup, workspaceId);
                        GroupNameSet(vMeasurementsTable, workspaceId, groupByColumnName, preliGroup);
                        // ensure the CheckState refers to the respective
                        // states of the relatd members
                        GroupRowSetRealCheckState(groupDataRow);

                        GroupsPresentAdd(kvpWhatToGroup, groupDataRow);
                        GroupDataRowMayHaveDeletedChildren(groupDataRow);
                        GroupDataRowVisibility(groupDataRow);
                    }
                }
                // Commits the added group rows while leaving edited rows such as _GroupName and
                // _GroupBy in the Modified state.
                AcceptNonModifiedChanges();

                Instance.TreeViewSetRoots();

                // Grouping changes stored values, so the master project file is marked as needing
                // a save.
                Instance.DirtyMasterProjectFile();

                return processedWorkspacesDataRows;
            }
            finally
            {
                VMPDB.Instance.DoUnfreezeListViews(aFreezedListViews);
            }
        }

        /// <summary>
        /// Ensure con/a disvisibility of the group DataRow according to whether or not there are
        /// children present at all which are not marked as deleted
        /// </summary>
        private static void GroupDataRowMayHaveDeletedChildren(DataRow aGroupDataRow)
        {
            // Rows outside _Groups are ignored. Children come from the first child relation of the
            // group row.
            if (aGroupDataRow.Table.TableName != Common.Database.Table._Groups.ToString())
            {
                return;
            }
            var vChildrenDataRows = aGroupDataRow.GetChildRows(PBCfg.GetChildDataRelation(aGroupDataRow, 0));

            // The deleted-children flag is only ever set here, never cleared, so it stays after
            // deleted children are restored.
            if (vChildrenDataRows.Any(x => PBCfg.IsDeleted(x)))
            {
                PBCfg.DeletedChildrenSet(aGroupDataRow);
            }

            var vVisibility = vChildrenDataRows.Any(x => PBCfg.IsNotDeleted(x));
            PBCfg.Visibility(aGroupDataRow, vVisibility);
        }


        /// <summary>
        /// Ensure con/a disvisibility of the group DataRow according to whether or not there are
        /// children present at all which are not marked as deleted
        /// </summary>
        public static void GroupDataRowVisibility(DataRow aGroupDataRow)
        {
            // Public so it can be called after children change outside grouping. With no children
            // both Any calls give false, so the group row is hidden.
            if (!PBCfg.IsAGroupDataTable(aGroupDataRow))
            {
                return;
            }
            var vChildrenDataRows = aGroupDataRow.GetChildRows(PBCfg.GetChildDataRelation(aGroupDataRow, 0));

            var vVisibility = vChildrenDataRows.Any() && vChildrenDataRows.Any(x => PBCfg.IsNotDeleted(x));
            PBCfg.Visibility(aGroupDataRow, vVisibility);
        }


        /// <summary>
        /// Remove EnableParentGroupsConstraint temporarily
        /// </summary>
        private static DataRelation DisableMeasurementsGroupsConstraint()
        {
            // Removes the first relation whose parent table is _Groups and returns it, so
            // EnableMeasurementsGroupsConstraint can add the same object back. Returns null when
            // there is no data set or no such relation.
            if (DataSetCurr == null || DataSetCurr.Relations == null)
            {
                return null;
            }

            var aRelationCurr = DataSetCurr.Relations.OfType<DataRelation>().Where(
                x => x.ParentTable.TableName == Common.Database.Table._Groups.ToString()
                ).DefaultIfEmpty(null).FirstOrDefault();

            if (aRelationCurr != null)
            {
                DataSetCurr.Relations.Remove(aRelationCurr);
            }

            return aRelationCurr;
        }



        /// <summary>
        /// Re-add aParentGroupsConstraint if it is not null and not already added
        /// </summary>
        private static void EnableMeasurementsGroupsConstraint(DataRelation aMeasurementsGroupsConstraint)
        {
            if (aMeasurementsGroupsConstraint == null)
            {
                return;
            }

            // Re-adding a relation whose name already exists would throw, so a relation that is
            // already present by name is left as is.
            if (DataSetCurr.Relations.Contains(aMeasurementsGroupsConstraint.RelationName))
            {
                return;
            }

            DataSetCurr.Relations.Add(aMeasurementsGroupsConstraint);
        }


        /// <summary>
        /// Ensure con/a CheckState of the Group member is consistent
        /// with the children
        /// </summary>
        private static void GroupRowSetRealCheckState(DataRow aGroupDataRow)
        {
            // Rows outside _Groups are ignored, because the check state is derived from the
            // group's related rows.
            if (aGroupDataRow.Table.TableName != Common.Database.Table._Groups.ToString())
            {
                return;
            }

            // The check state is derived from the related rows, read differently when the recycle
            // bin tree is selected.
            var vCheckState = PBCfg.GetCheckStateOfRelatedTable(aGroupDataRow, TagSelectedTree == PBCfg.TabPagePanel.RecycleBin);

            // GroupRowAdd sets the new row to checked, so this replaces that value with the state
            // derived from its members.
            PBCfg.CheckStateSet(aGroupDataRow, vCheckState);
        }


        /// <summary>
        /// The predicate is true only for rows that are neither Unchanged nor Modified, in practice
        /// Added or Deleted ones. AcceptChanges makes Added rows Unchanged and removes Deleted
        /// rows.
        /// </summary>
        private static void AcceptNonModifiedChanges()
        {
            Func<DataRow, bool> AcceptRow = aDataRow => (aDataRow.RowState & (DataRowState.Unchanged | DataRowState.Modified)) == 0;

            foreach (DataTable table in DataSetCurr.Tables)
            {
                // ToList takes a snapshot first, because accepting a Deleted row removes it from
                // the Rows collection being walked.
                table.Rows.OfType<DataRow>().Where(x => AcceptRow(x)).ToList().ForEach(x => x.AcceptChanges());
            }
        }


        /// <summary>
        /// Store information what group by column is used and whether or not
        /// all workspaces use the same column
        /// </summary>
        private static void PersistGroupByInformation(DataRow aWorkspaceDataRow, long aGroupBy)
        {
            // Writes _GroupBy on every call. Only a master row also recomputes the shared
            // ApplyGroupByThisColumnToAllMasterWorkspaces, so non-master rows never change it.
            aWorkspaceDataRow[Common.Database.WorkspacesColumns._GroupBy.ToString()] = aGroupBy;

            if (PBCfg.IsMaster(aWorkspaceDataRow))
            {
                var vMasterCount = aWorkspaceDataRow.Table.Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster(x)).Count();
                int vMasterCountGroupBy = 0;

                // if there is at least one Master take into account how many rows have the same grouping
                if (vMasterCount > 0)
                {
                    // Every master's _GroupBy must hold a long for this cast. Example: three
                    // masters, two already grouped by 2, and this one now set to 2: the count is 3
                    // == 3, so the shared value becomes 2. If any master differs, it becomes 0.
                    vMasterCountGroupBy = aWorkspaceDataRow.Table.Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster(x) && aGroupBy == (long)PBCfg.ColumnValueAsObject(x, Common.Database.WorkspacesColumns._GroupBy.ToString())).Count();
                }

                ApplyGroupByThisColumnToAllMasterWorkspaces = vMasterCount > 0 && vMasterCount == vMasterCountGroupBy ? aGroupBy : 0;
            }
        }


        /// <summary>
        /// The list for a key is created on first use, and each distinct value of the column
        /// appends one group row to it.
        /// </summary>
        private static void GroupsPresentAdd(KeyValuePair<string, string> kvpWhatToGroup, DataRow aDataRow)
        {
            if (!GroupIsPresent(kvpWhatToGroup))
            {
                GroupsPresent[kvpWhatToGroup] = new List<DataRow>();
            }

            GroupsPresent[kvpWhatToGroup].Add(aDataRow);
        }


        private static bool GroupIsPresent(KeyValuePair<string, string> kvpWhatToGroup)
        {
            return GroupsPresent.ContainsKey(kvpWhatToGroup);
        }


        /// <summary>
        /// Grouping requires a CheckState
        /// </summary>
        private static DataRow GroupRowAdd(DataTable baseDataTable, string groupByColumnName, string groupByColumnValue, string aWorkspaceId)
        {
            // add an entry to TableGroups
            var vGroupsTable = VMPDB.ViewModel.Tables[Common.Database.Table._Groups.ToString()];
            // Starting from a new row's ItemArray picks up the column defaults before the fields
            // are filled in. Rows.Add then inserts it in the Added state.
            var vNewRow = vGroupsTable.NewRow().ItemArray.ToArray();
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._Id.ToString()].Ordinal] = DBHelper.CreateNewId();
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._Name.ToString()].Ordinal] = groupByColumnValue;      // Name
            // First throws unless the workspace has a subworkspace row for the base table's name.
            DataRow tableSubWorkspacesWithinWorkspaceDataRow =
                VMPDB.ViewModel.Tables[Common.Database.Table._SubWorkspace.ToString()]
                .Rows.OfType<DataRow>()
                .Where(x => PBCfg.ColumnValueWorkspaceId(x) == aWorkspaceId)
                .Where(x => PBCfg.ColumnValueNameOfBaseTable(x) == baseDataTable.TableName).First();

            var tableSubWorkspacesWithinWorkspaceId = PBCfg.ColumnValuePrimaryKey(tableSubWorkspacesWithinWorkspaceDataRow);

            // store subworkspace of table Measurements !not layouts!
            PBCfg.GroupingSet(tableSubWorkspacesWithinWorkspaceDataRow);

            // associated subworkspace id
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._SubWorkspaceId.ToString()].Ordinal] = tableSubWorkspacesWithinWorkspaceId;

            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._WorkspaceId.ToString()].Ordinal] = aWorkspaceId;
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._ColumnName.ToString()].Ordinal] = groupByColumnName;
            // Table name and name id are fixed to Measurements whatever base table is passed.
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._TableName.ToString()].Ordinal] = Common.Database.Table.Measurements.ToString();
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._NameId.ToString()].Ordinal] = Common.Database.NameIds.Measurements;

            // Copy the id of the master workspace providing all measurements
            ulong masterFlags = (ulong)PBCfg.GetTableVisibleInTabsPages(Common.Database.Table._Groups);
            // The flags start from the _Groups tab-page visibility bits, take the master bits from
            // the subworkspace row, and then add checked and grouping.
            masterFlags = PBCfg.MasterTakeFromDataRow(masterFlags, tableSubWorkspacesWithinWorkspaceDataRow);
            masterFlags = PBCfg.CheckStateChecked(masterFlags);
            masterFlags = PBCfg.Grouping(masterFlags);
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._Flags.ToString()].Ordinal] = masterFlags;

            // SortOrder is 0 in an empty table, otherwise one above the largest existing value.
            // Example: existing orders 0, 1 and 4 give 5. Every SortOrder cell must hold a long
            // for the cast.
            vNewRow[vGroupsTable.Columns[Common.Database._GroupsColumns._SortOrder.ToString()].Ordinal] = vGroupsTable.Rows.Count == 0 ? 0 : vGroupsTable.Rows.OfType<DataRow>().Select(x => (long)x[Common.Database._GroupsColumns._SortOrder.ToString()]).Max() + 1;

            return vGroupsTable.Rows.Add(vNewRow);
        }


        /// <summary>
        /// Briefly: Add a GroupName value to the appropriate column in baseDataTable
        /// depending on whether or not a value for the GroupName is
        /// defined in the row. The row index is connected to the Guid of the
        /// row instead of the arbitrary index computed on loading of the
        /// layout file during analysis;
        /// a) Determine indices
        /// b) Modify layouts table
        /// </summary>
        private static void GroupNameSet(DataTable aDataTable, string aWorkspaceId, string aGroupByColumnName, string aGroupByColumnValue)
        {
            // Only the Measurements table is changed. Column ordinals are resolved once, before
            // the row loop.
            if (aDataTable.TableName != Common.Database.Table.Measurements.ToString())
            {
                return;
            }

            // a) Detect indices
            var xWorkspaceId = PBCfg.ColumnOrdinalWorkspaceId(aDataTable);
            var xGroupByColumnName = PBCfg.ColumnOrdinal(aGroupByColumnName, aDataTable);
            var xGroupName = PBCfg.ColumnOrdinal(Common.Database.MeasurementsColumns._GroupName.ToString(), aDataTable);

            // b) Modify layouts table
            aDataTable.Rows
                .OfType<DataRow>()
                .Where(x => (string)x[xWorkspaceId] == aWorkspaceId)
                .Where(x => x[xGroupByColumnName].ToString() == aGroupByColumnValue)
                .ToList()
                .ForEach(
                    x => x[xGroupName] = aGroupByColumnValue
                    );
        }


        /// <summary>
        /// Clears _GroupName to DBNull on every measurement of the workspace, whatever its grouping
        /// column was.
        /// </summary>
        private static void GroupNameReset(DataTable aDataTable, string aWorkspaceId)
        {
            if (aDataTable.TableName != Common.Database.Table.Measurements.ToString())
            {
                return;
            }

            // a) Detect indices
            var xWorkspaceId = PBCfg.ColumnOrdinalWorkspaceId(aDataTable);
            var xGroupName = PBCfg.ColumnOrdinal(Common.Database.MeasurementsColumns._GroupName.ToString(), aDataTable);

            // b) Modify layouts table
            aDataTable.Rows
                .OfType<DataRow>()
                .Where(x => (string)x[xWorkspaceId] == aWorkspaceId)
                .ToList()
                .ForEach(
                    x => x[xGroupName] = DBNull.Value
                    );
        }


        /// <summary>
        /// Ungroup every workspace of the project which is selected by aDataRow
        /// </summary>
        public static void GroupingReset(DataRow aDataRow)
        {
            // Acts only on a Projects row. Unlike DoUngroup, it leaves _GroupBy and the shared
            // master grouping value untouched, and it neither freezes list views nor rebuilds tree
            // roots.
            if (!PBCfg.IsAProjectsDataTable(aDataRow))
            {
                return;
            }

            var aDataTableCollection = aDataRow.Table.DataSet.Tables;

            foreach (var workspaceId in aDataTableCollection[Common.Database.Table.Workspaces.ToString()]
                .Rows.OfType<DataRow>()
                .Where(x => DBHelper.ExtractGuid(PBCfg.ColumnValueProjectId(x)) == PBCfg.ColumnValuePrimaryKey(aDataRow))
                .Select(x => PBCfg.ColumnValuePrimaryKey(x))
                .ToList())
            {
                ActionUngroupWorkspace(workspaceId);
            }
        }


        /// <summary>
        /// Builds a DataTable.Select filter from DataRowCurr. A root row uses an empty filter and
        /// selects every workspace. A project selects workspaces whose _ParentId is its id, a
        /// workspace selects itself, and a subworkspace selects its parent workspace. Any other row
        /// kind keeps the empty filter and selects all workspaces.
        /// </summary>
        private static DataRow[] GetWorkspaces()
        {
            var aProjectsDataTable = DataSetCurr.Tables[Common.Database.Table.Projects.ToString()];

            var aWorkspacesDataTable = DataSetCurr.Tables[Common.Database.Table.Workspaces.ToString()];
            string selectionCriteria = "";
            // root
            if (PBCfg.IsARootOfProjectsDataTable(DataRowCurr))
            {
                selectionCriteria = string.Empty;
            }
            // Projects table
            else if (PBCfg.IsAProjectsDataTable(DataRowCurr))
            {
                selectionCriteria = string.Format("{0} = '{1}'", Common.Database.ColumnsCommonlyUsed._ParentId, PBCfg.ColumnValuePrimaryKey(DataRowCurr));
            }
            // Workspaces table
            else if (PBCfg.IsAWorkspacesDataTable(DataRowCurr))
            {
                selectionCriteria = string.Format("{0} = '{1}'", Common.Database.ColumnsCommonlyUsed._Id, PBCfg.ColumnValuePrimaryKey(DataRowCurr));
            }
            // SubWorkspaces table
            else if (PBCfg.IsASubWorkspaceDataTable(DataRowCurr))
            {
                selectionCriteria = string.Format("{0} = '{1}'", Common.Database.ColumnsCommonlyUsed._Id, PBCfg.ColumnValueWorkspaceId(DataRowCurr));
            }

            var vDataRows = aWorkspacesDataTable.Select(selectionCriteria);

            return vDataRows;
        }

        /// <summary>
        /// Ungroup everything in the project which is selected by aDataRow
        /// If aDataRow data row is a Workspaces DataRow then perform this operation for the whole Workspaces table
        /// </summary>
        public static void ActionUngroup(DataRow aWorkspaceDataRow)
        {
            // Only Workspaces rows are accepted. With DataRowCurr set to that row, GetWorkspaces
            // selects just that workspace, so only it is ungrouped.
            if (!Equals(aWorkspaceDataRow.Table.TableName, Common.Database.Table.Workspaces.ToString()))
            {
                return;
            }
            DataRowCurr = aWorkspaceDataRow;
            DataTableCurr = DataRowCurr.Table;
            DataSetCurr = DataRowCurr.Table.DataSet;
            TabsPage = Common.PBCfg.TabPagePanel.TabPageLayouts;
            ActionUngroup();
        }

        private static void ActionUngroup()
        {
            DoUngroup();
        }


        /// <summary>
        /// Returns at once when nothing is grouped anywhere. Otherwise it stores 0 as each
        /// workspace's grouping before removing the groups, which also resets the shared master
        /// value for master rows.
        /// </summary>
        private static void DoUngroup()
        {
            if (!GroupsPresent.Any())
            {
                return;
            }
            List<FastDataListView> aFreezedListViews = null;

            try
            {
                aFreezedListViews = VMPDB.Instance.DoFreezeListViews();
                foreach (var workspaceDataRow in GetWorkspaces())
                {
                    var workspaceId = PBCfg.ColumnValuePrimaryKey(workspaceDataRow);
                    PersistGroupByInformation(workspaceDataRow, 0);
                    ActionUngroupWorkspace(workspaceId);
                }
                Instance.TreeViewSetRoots();
            }
            finally
            {
                VMPDB.Instance.DoUnfreezeListViews(aFreezedListViews);
            }
        }


        /// <summary>
        /// The _Groups relation is removed first, and the finally block adds it back even on the
        /// early return below.
        /// </summary>
        private static void ActionUngroupWorkspace(string aWorkspaceId)
        {
            DataRelation aRelationBackup = null;

            try
            {
                aRelationBackup = DisableMeasurementsGroupsConstraint();

                var kvpWhatToGroup = GroupsPresent.Keys.Where(x => x.Key == aWorkspaceId).FirstOrDefault();
                // The workspace may be missing from GroupsPresent or have an empty list; either
                // way there is nothing to undo.
                if (kvpWhatToGroup.Key == null || !GroupsPresent[kvpWhatToGroup].Any())
                {
                    return;
                }

                // All group rows of one workspace share one subworkspace, so the first row's
                // _SubWorkspaceId is enough. First below throws if that subworkspace row is gone.
                string vSubWorkspaceId = PBCfg.ColumnValueAsString(GroupsPresent[kvpWhatToGroup].First(), Common.Database._GroupsColumns._SubWorkspaceId.ToString());

                // clear SubWorkspaceTable flag
                PBCfg.GroupingClear(VMPDB.ViewModel.Tables[Common.Database.Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().Where(x => string.Equals(PBCfg.ColumnValuePrimaryKey(x), vSubWorkspaceId)).First());

                GroupNameReset(VMPDB.ViewModel.Tables[Common.Database.Table.Measurements.ToString()], aWorkspaceId);
                // clear Table Groups
                GroupsPresent[kvpWhatToGroup].ForEach(x => x.Delete());

                // The key is removed so GroupIsPresent reports false and a later grouping by the
                // same column is not skipped.
                GroupsPresent.Remove(kvpWhatToGroup);

                // Commits the deletions, so the deleted group rows leave the table and are not
                // read again, for example by the SortOrder maximum in GroupRowAdd.
                VMPDB.ViewModel.Tables[Common.Database.Table._Groups.ToString()].AcceptChanges();
            }
            finally
            {
                EnableMeasurementsGroupsConstraint(aRelationBackup);
            }
        }

        private static void ActionNewLayouts()
        {
            // The action is looked up by the current tab page and context-menu item, so both must
            // be set before this runs.
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }

        private static void ActionImportLayouts()
        {
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }

        /// <summary>
        /// Despite the name, this activates the layout named by the row: it sets the projects tab
        /// page, selects the activate item and calls ActionActivateLayout.
        /// </summary>
        public static void ActionImportLayouts(DataRow aDataRow)
        {
            TabsPage = Common.PBCfg.TabPagePanel.TabPageProjects;
            DataRowCurr = aDataRow;
            ContextMenuItem = keyActivate;
            ActionActivateLayout();
        }


        private static void ActionExportSelectedLayout()
        {
            string vStr = PBCfg.ColumnValueName(DataRowCurr);

            // The selected row's name is passed to the action; the current-layout export below
            // passes an empty string instead.
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], vStr);
        }

        private static void ActionExportCurrentLayout()
        {
            EventAny(ActionTabsPage[TabsPage][ContextMenuItem], string.Empty);
        }

        /// <summary>
        /// 1. Get assicated Analysis definition
        /// 2. Set values defined by the definition
        /// 3. Get Layout
        /// 4. Invoke analysis layout switch
        /// </summary>
        private static void ActionActivateLayout()
        {
            // Order matters: the layout is activated first, then the Analysis table of the master
            // project is reloaded to record the selection, then the projects tab is refreshed. Any
            // exception is logged and not rethrown.
            try
            {
                // analysis
                Component.ActivateLayout(VMPDB.DatabaseMaster, PBCfg.ColumnValueName(DataRowCurr));

                // just save selection
                VMPDB.UpdateOneTableWithDatabaseValues(Common.Database.Table.Analysis.ToString(), PBCfg.GetIdOfMasterProject(VMPDB.ViewModel));

                Instance.RefreshTabsPage(Common.PBCfg.TabPagePanel.TabPageProjects);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        private static void ActionSaveLayout()
        {
            try
            {
                // The layout is saved under the current row's name, and failures are only logged.
                Component.SaveLayout(PBCfg.ColumnValueName(DataRowCurr));
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        private static void ActionSaveCurrentLayout()
        {
            try
            {
                // The name is "Layout@" followed by the local year, month and day, an underscore,
                // and the 24-hour time to the second. Two saves within the same second get the
                // same name.
                string userRequestedName = $@"Layout@{DateTime.Now:yyyyMMdd_HHmmss}";
                Logger.Debug($@"SaveCurrentLAyout as '{userRequestedName}'");
                Component.SaveCurrentLayout(userRequestedName);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public static void ActionMoveToRecycleBinOnKeyDeleteDown()
        {
            // Moves to the recycle bin only when SetPropertiesOnKeyDeleteDown reports that the key
            // press set up a target.
            if (SetPropertiesOnKeyDeleteDown())
            {
                ActionMoveToRecycleBin();
            }
        }

        public static void ActionDeleteOnKeyDeleteDown()
        {
            // Deletes permanently only under the same condition, with no recycle-bin step.
            if (SetPropertiesOnKeyDeleteDown())
            {
                ActionDeletePermanent();
            }
        }
    }
}
