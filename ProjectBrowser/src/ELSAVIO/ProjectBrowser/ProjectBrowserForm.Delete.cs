/*
 * Moves to the recycle bin, permanently deletes and restores the master data rows selected in the
 * browser's tree or list views. SetPropertiesOnKeyDeleteDown stores the focused view, the visible
 * tree, the selected master rows and their table in static members, and the delete, move and
 * restore actions then read those members. ActionDelete sends the workspaces tab to
 * ActionMoveToRecycleBin and every other tab to ActionDeletePermanent. Both wrap the row work done
 * by OpMoveRestoreDelete between BlockEvents and UnblockEvents, so list views stay frozen and
 * detached from their data sources while rows change. Afterwards the tree roots are rebuilt, the
 * views are re-sorted and a selection is restored.
 */
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.Common;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using static ELSAVIO.Common.PBCfg;

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        #region ActionEvents

        #region ActionDelete

        /// <summary>
        /// Returns false when no manipulable master row is selected, and in that case DataTableCurr
        /// keeps the value from an earlier call.
        /// </summary>
        private static bool SetPropertiesOnKeyDeleteDown()
        {
            ListViewOrTreeView = Instance.GetFocusedTreeViewOrListView();
            TreeView = Instance.GetVisibleTreeView();
            DataRowsOfSelectedTopLevelType = GetSelectedManipulableMasterDataRows(ListViewOrTreeView);
            if (DataRowsOfSelectedTopLevelType.Count == 0) return false;
            // The first row's table is taken as the table for the whole selection.
            DataTableCurr = DataRowsOfSelectedTopLevelType.First().Table;
            return true;
        }

        private static void ActionMoveToRecycleBin()
        {
            // Holding Shift skips the recycle bin and goes straight to the confirmed permanent
            // delete.
            if((ModifierKeys & Keys.Shift) == Keys.Shift) 
            {
                ActionDeletePermanent();
                return;
            }

            // Stays null until BlockEvents returns, so UnblockEvents in the finally block does
            // nothing if an exception is thrown before that point.
            Tuple<List<FastDataListView>, Dictionary<FastDataListView, object>> aTuple = null;
            try
            {
                ListViewOrTreeView.BeginUpdate();
                aTuple = BlockEvents();

                // split the selected master rows into deletable and recoverable lists
                var anOperations = new Dictionary<Operations, List<DataRow>> { { Operations.MoveToRecycleBin, null }, { Operations.Delete, null } };
                // A row with a child relation but no leaf rows is deleted outright. A row that has
                // leaves, or has no child relation at all, goes to the recycle bin instead.
                anOperations[Operations.Delete] = DataRowsOfSelectedTopLevelType
                    .Where(x => PBCfg.HasChildDataRelation(x) && PBCfg.HasDataRowAnyLeafs(x) == false)
                    .ToList();
                // Except keeps the two lists disjoint, so each selected row gets exactly one
                // operation.
                anOperations[Operations.MoveToRecycleBin] = DataRowsOfSelectedTopLevelType.Except(anOperations[Operations.Delete]).ToList();

                foreach (var anOperation in anOperations)
                {
                    // Empty lists are skipped, so DoTask is only called when there are rows to act
                    // on.
                    if (anOperation.Value.Any())
                    {
                        new OpMoveRestoreDelete().DoTask(Instance, VMPDB.DatabaseMaster, anOperation.Key, PBCfg.TableEnum(DataTableCurr), anOperation.Value);
                    }
                }
                Instance.VMPDB.SavePersistDatabaseValues();
                Instance.DirtyMasterProjectFile();
            }
            finally
            {
                // The tree's selected index is read before Roots is replaced and then set again
                // after sorting. Because it is restored by position, it can land on a different
                // node if rows above it were removed.
                ListViewOrTreeView.EndUpdate();
                var aTreeListView = Cfg.TabPagePanelTreeListView(TagSelectedTree);
                var aSelectedIndex = aTreeListView.SelectedIndex;
                aTreeListView.Roots = VMPDB.TreeGetRoot();
                aTreeListView.Sort();
                aTreeListView.SelectedIndex = aSelectedIndex;
                ListViewOrTreeView.Sort();
                // Data sources are reattached only after the tree has been rebuilt and sorted.
                UnblockEvents(aTuple);
                // A flat list view jumps to its first item. A tree view keeps the index restored
                // above.
                if (ListViewOrTreeView is FastDataListView && ListViewOrTreeView.GetItemCount() > 0)
                {
                    ListViewOrTreeView.SelectedIndex = 0;
                    ListViewOrTreeView.EnsureVisible(0);
                }
                Cfg.TabPagePanelsListViewShow(Instance.tabControlListViews, TagSelectedTree, Common.Database.Table.None, null);
                Instance.IfNoSelectionSelectMasterProjectRow(ListViewOrTreeView as TreeListView);
            }
        }

        /// <summary>
        /// Freezes the list views and detaches their data sources, returning both results so
        /// UnblockEvents can undo them as a pair.
        /// </summary>
        private static Tuple<List<FastDataListView>, Dictionary<FastDataListView, object>> BlockEvents()
        {
            var aListViewList = VMPDB.Instance.DoFreezeListViews();
            var aListViewsDataSourceReset = Instance.ListViewsDataSourceReset();
            return new Tuple<List<FastDataListView>, Dictionary<FastDataListView, object>>(aListViewList, aListViewsDataSourceReset);
        }

        private static void UnblockEvents(Tuple<List<FastDataListView>, Dictionary<FastDataListView, object>> aTuple)
        {
            if (aTuple == null) return;
            VMPDB.Instance.DoUnfreezeListViews(aTuple.Item1);
            Instance.ListViewsDataSourceSet(aTuple.Item2);
        }

        /// <summary>
        /// Asks for confirmation and, on OK, passes the whole stored selection to
        /// OpMoveRestoreDelete. On Cancel no rows change, but the finally block still rebuilds and
        /// re-sorts the tree and restores the views.
        /// </summary>
        private static void ActionDeletePermanent()
        {
            Tuple<List<FastDataListView>, Dictionary<FastDataListView, object>> aTuple = null;
            try
            {
                ListViewOrTreeView.BeginUpdate();
                TreeView.BeginUpdate();
                aTuple = BlockEvents();
                var anOperation = (TagSelectedTree == TabPagePanel.RecycleBin) ? Operations.Delete : Operations.Delete;
                var aCountSelected = DataRowsOfSelectedTopLevelType.Count;
                // For example, with 3 selected rows the caption reads "Delete items", and with 1
                // it reads "Delete item".
                var aCaption = $"Delete item{((aCountSelected > 1) ? "s" : string.Empty)}";
                var aText = $"Are you sure you want to permanently delete {((aCountSelected > 1) ? "these items" : "this item")}.";

                // The second button, Cancel, is the default, so pressing Enter on the dialog does
                // not delete.
                var isDeleteOk = (DialogResult.OK == MessageBox.Show(MainWin32Window.Get(), aText, aCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2));

                // Focus goes back to the view once the modal dialog has closed.
                ListViewOrTreeView.Focus();
                if (isDeleteOk)
                {
                    var aDataRowList = DataRowsOfSelectedTopLevelType;
                    // The table is taken from the rows themselves rather than DataTableCurr,
                    // because ActionDeleteAll replaces the selection without setting
                    // DataTableCurr.
                    new OpMoveRestoreDelete().DoTask(Instance, VMPDB.DatabaseMaster, anOperation, PBCfg.TableEnum(aDataRowList.FirstOrDefault()), aDataRowList);
                    Instance.DirtyMasterProjectFile();
                }
            }
            finally
            {
                // The tree is released and redrawn before its roots are reset from the database.
                TreeView.EndUpdate();
                Instance.TreeViewForceRedraw();
                TreeView.Roots = VMPDB.TreeGetRoot();
                TreeView.Sort();
                UnblockEvents(aTuple);
                if (ListViewOrTreeView is FastDataListView && ListViewOrTreeView.GetItemCount() > 0)
                {
                    ListViewOrTreeView.SelectedIndex = 0;
                    ListViewOrTreeView.EnsureVisible(0);
                }
                ListViewOrTreeView.EndUpdate();
                Cfg.TabPagePanelsListViewShow(Instance.tabControlListViews, TagSelectedTree, Common.Database.Table.None, null);
                Instance.IfNoSelectionSelectMasterProjectRow(ListViewOrTreeView as TreeListView);
            }
        }

        private static void ActionDelete()
        {
            // Deleting is refused while an acquisition is running on the master project.
            if (Instance.IsAcquisitionRunning() && Instance.IsMasterProject()) return;
            // The rows are unselected by their _Id values before they are moved or deleted. The
            // cast requires _Id to hold a string.
            UnselectItems(DataRowsOfSelectedTopLevelType
                .OfType<DataRow>()
                .Select(x => (string)x[Common.Database.ColumnsCommonlyUsed._Id.ToString()]).ToList()
                );
            // Only the project workspaces tab uses the recycle bin, and every other tab deletes
            // permanently.
            if (TagSelectedTree == TabPagePanel.ProjectWorkspaces)
            {
                ActionMoveToRecycleBin();
                Instance.ToReferenceDatabaseAddedOrModifiedDataRows(TabPagePanel.ProjectWorkspaces, System.Reflection.MethodBase.GetCurrentMethod().Name, 191);
            }
            else
            {
                ActionDeletePermanent();
            }
            // A current workspace is chosen again from the Workspaces table once the rows have
            // been removed.
            PBCfg.CurrentWorkspaceSetAny(VMPDB.ViewModel.Tables[Common.Database.Table.Workspaces.ToString()]);
            Instance.ToReferenceDatabaseAddedOrModifiedDataRows(TagSelectedTree, System.Reflection.MethodBase.GetCurrentMethod().Name, 200);
        }

        private static void ActionDeleteAll()
        {
            if (Instance.IsAcquisitionRunning() && Instance.IsMasterProject()) return;
            // Acts only on the recycle bin tab and does nothing elsewhere.
            if (TagSelectedTree == TabPagePanel.RecycleBin)
            {
                // Replaces the selection with every master workspace row that is deleted or has
                // deleted children. DataRowCurr must be set, because its DataSet is used for the
                // lookup.
                DataRowsOfSelectedTopLevelType = DataRowCurr.Table.DataSet.Tables[Common.Database.Table.Workspaces.ToString()].Rows
                    .OfType<DataRow>()
                    .Where(x => PBCfg.IsDeletedOrHasDeletedChildren(x))
                    .Where(x => PBCfg.IsMasterWorkspacesRow(x))
                    .ToList();
                UnselectItems(DataRowsOfSelectedTopLevelType
                    .OfType<DataRow>()
                    .Select(x => (string)x[Common.Database.ColumnsCommonlyUsed._Id.ToString()]).ToList()
                    );
                ActionDeletePermanent();
            }
        }

        private static void ActionRestore()
        {
            // Outside the recycle bin the operation passed to DoTask is None.
            var anOperations = (TagSelectedTree == TabPagePanel.RecycleBin) ? Operations.RestoreFromRecyleBin : Operations.None;
            new OpMoveRestoreDelete().DoTask(Instance, VMPDB.DatabaseMaster, anOperations, PBCfg.TableEnum(DataTableCurr), DataRowsOfSelectedTopLevelType);
            Instance.ToReferenceDatabaseAddedOrModifiedDataRows(TabPagePanel.ProjectWorkspaces, System.Reflection.MethodBase.GetCurrentMethod().Name, 229);
            Instance.DirtyMasterProjectFile();
            Cfg.TabPagePanelsListViewShow(Instance.tabControlListViews, TagSelectedTree, Common.Database.Table.None, null);
            Instance.IfNoSelectionSelectMasterProjectRow(ListViewOrTreeView as TreeListView);
            DataRowsOfSelectedTopLevelType.ForEach(x =>
            {
                // First throws when the Projects table has no master row.
                var aMasterProjectPathName = x.Table.DataSet.Tables[Common.Database.Table.Projects.ToString()].Rows
                    .OfType<DataRow>()
                    .Where(dr => PBCfg.IsMaster(dr))
                    .Select(dr => PBCfg.GetProjectFullPathName(dr))
                    .First();
                // Rows without an id column get no flag reset.
                var anOrdinalId = PBCfg.ColumnOrdinalId(x);
                if (anOrdinalId != -1)
                {
                    var anId = Convert.ToString(x[anOrdinalId]);
                    // Flags are first reset to their defaults for each child table relation of the
                    // row, and then for the row itself if it has a flags column.
                    foreach (var aRelation in PBCfg.GetChildTableRelations(aMasterProjectPathName, x.Table, anId))
                    {
                        PBCfg.FlagsSetDefault(aMasterProjectPathName, aRelation.Item1, aRelation.Item2, aRelation.Item3);
                    }
                    var anOrdinalFlags = PBCfg.ColumnOrdinalFlags(x);
                    if (anOrdinalFlags != -1)
                    {
                        var aTableName = x.Table.TableName;
                        // The unboxing cast requires the flags column to hold a long.
                        var aFlags = (long)x[anOrdinalFlags];
                        PBCfg.FlagsSetDefault(aMasterProjectPathName, aTableName, anId, aFlags);
                    }
                }
            });
            // Refreshes the workstation section of the browser after the restore.
            Component.RefreshBrowser(ProjectBrowserSectionType.eWorkstation, ProjectBrowserActionType.Restore, VMPDB.DatabaseMaster);
        }
        #endregion ActionDelete

        #endregion ActionEvents
    }
}
