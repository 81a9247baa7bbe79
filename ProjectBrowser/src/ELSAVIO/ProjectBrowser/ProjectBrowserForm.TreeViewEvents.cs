/*
 * Handles the project browser form's UI events and keeps its tree views, list views and project
 * data in step. Tree views hold DataRow objects. Selecting a row stores it as that tree's last
 * selection, filters the list view, and may switch the current workspace and select the matching
 * row in the setups or layouts list. The check handler uses the view fields aTreeListView_ and
 * aFastDataListView_, then clears them. Starting a cell edit detaches the selection handler, and
 * finishing the edit attaches it again. The helpers at the end find the focused or visible view
 * and read the acquisition state or whether the current row is master, treating any exception as a
 * negative answer.
 */
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.Common.DerivedClasses;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Properties;
using ELSAVIO.Database.Reference;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        #region Event Handler

        /// <summary>
        /// Runs after an item's check box changes. It redraws whichever tree is held in
        /// aTreeListView_, updates the header check box, and reapplies column filtering on the held
        /// list view. It then sends added or modified rows of the selected tree tab to the
        /// reference database. The finally block runs even after a logged exception: it unfreezes
        /// both held views, drops the references and marks the master project file dirty.
        /// </summary>
        private void TreeViewItemChecked(object sender, ItemCheckedEventArgs e)
        {
            try
            {
                // The view fields can be null here, so each one is checked before use.
                if (aTreeListView_ != null)
                {
                    TreeViewForceRedraw(aTreeListView_);
                }

                ListViewSetCheckStateOfHeaderCheckBox();

                if (aFastDataListView_ != null)
                {
                    aFastDataListView_.UpdateColumnFiltering();
                }
                if (TagSelectedTree != PBCfg.TabPagePanel.None)
                {
                    // The current method's name is passed along with the rows to the reference
                    // database call.
                    this.ToReferenceDatabaseAddedOrModifiedDataRows(TagSelectedTree, System.Reflection.MethodInfo.GetCurrentMethod().Name);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // Views are unfrozen before their references are cleared; after clearing, this
                // method can no longer reach them.
                if (aTreeListView_ != null) aTreeListView_.Frozen = false;
                if (aFastDataListView_ != null) aFastDataListView_.Frozen = false;
                // Clearing both fields means the next check event acts only on views that are
                // stored again before it.
                aTreeListView_ = null;
                aFastDataListView_ = null;
                DirtyMasterProjectFile();
            }
        }

        /// <summary>
        /// Wrapping Refresh in BeginUpdate/EndUpdate makes the tree repaint once after the refresh.
        /// </summary>
        public void TreeViewForceRedraw(TreeListView aTreeView)
        {
            aTreeView.BeginUpdate();
            aTreeView.Refresh();
            aTreeView.EndUpdate();
        }

        public void TreeViewForceRedraw()
        {
            // Resolves the tree list view that belongs to the currently selected tree tab.
            TreeViewForceRedraw(Cfg.TabPagePanelTreeListView(TagSelectedTree));
        }

        /// <summary>
        /// Re-sorts the tree so the newly shown children follow the current sort order, then
        /// records the branch's row as expanded in PBCfg.
        /// </summary>
        private void TreeViewExpanded(object sender, TreeBranchExpandedEventArgs e)
        {
            if (e.Item != null)
            {
                (sender as TreeListView).Sort();
                PBCfg.ExpandedSet(e.Item.RowObject as DataRow);
            }
        }

        private void TreeViewCollapsed(object sender, TreeBranchCollapsedEventArgs e)
        {
            if (e.Item != null)
            {
                // Removes the row from PBCfg's expanded record, the counterpart of
                // TreeViewExpanded.
                PBCfg.ExpandedClear(e.Item.RowObject as DataRow);
            }
        }

        /// <summary>
        /// Hit-tests the click position. On a miss the method returns without setting Handled. On a
        /// row, it resolves the row's table as a Table enum, or Unknown when there is no row
        /// object, and opens the form's own context menu at the matching screen point.
        /// </summary>
        private void TreeViewCellRightClick(object sender, CellRightClickEventArgs e)
        {
            TreeListView tree = sender as TreeListView;

            OlvListViewHitTestInfo hitTest = tree.OlvHitTest(e.Location.X, e.Location.Y);

            if (hitTest == null) return;

            if (hitTest.Location == ListViewHitTestLocations.None || hitTest.Item == null) return;

            // A hit that reports LVHT_NOWHERE gives a null item, so the menu is built for
            // Table.Unknown.
            Object objItem = (hitTest.HitTestLocationEx == HitTestLocationEx.LVHT_NOWHERE) ? null : hitTest.Item.RowObject;

            DataTable table = objItem == null ? null : (objItem as DataRow).Table;

            ELSAVIO.Common.Database.Table enm = (table == null) ? ELSAVIO.Common.Database.Table.Unknown : PBCfg.TableEnum(table);

            // The event location is relative to the tree, and the menu needs screen coordinates.
            Point screen_location = tree.PointToScreen(new Point(e.Location.X, e.Location.Y));

            e.Handled = true;

            ShowContextMenu(TagSelectedTree, enm, objItem, screen_location);
        }

        private void TreeViewRecycleBinKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Delete key triggers deletion; every other key passes through unchanged.
            if (e.KeyCode == Keys.Delete)
            {
                ActionDeleteOnKeyDeleteDown();
            }
        }

        private void TreeViewFormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.Model == null) return;

            // Root rows of the projects table keep their default colours.
            if (PBCfg.IsARootOfProjectsDataTable(e.Model as DataRow)) return;

            // Non-master rows are drawn dim gray; the colour check skips reassigning a colour that
            // is already set.
            if (PBCfg.IsNotMaster(e.Model as DataRow) && e.SubItem.ForeColor != Color.DimGray)
            {
                e.SubItem.ForeColor = Color.DimGray;
            }
        }

        private void TreeViewSelectionChanged(object sender, EventArgs e)
        {
            TreeListView tree = sender as TreeListView;

            // When the selection becomes empty, the tree's last stored row is selected again, so a
            // click on empty space does not leave the tree without a selection.
            if (tree.SelectedIndex == -1)
            {
                if (tree.SelectedObjects == null || tree.SelectedObjects.Count == 0)
                {
                    tree.SelectedObject = TreeViewSelection[tree];
                    return;
                }
            }
            DataRow DataRow_ = tree.SelectedObject as DataRow;

            if (DataRow_ == null) return;

            // Only a real DataRow selection is remembered, so the value restored above is always a
            // row.
            TreeViewSelection[tree] = DataRow_;
            
            // The list view is filtered by the new row before the workspace change and the list
            // selection sync run.
            ListViewDataViewRowFilter(tree, DataRow_);

            ChangeCurrentWorkspace(tree, DataRow_);

            if (PBCfg.IsASetupsTable(DataRow_))
            {
                // Finds the DataRowView in the setups list that wraps this exact row, so the list
                // selection follows the tree.
                fdlvSetups.SelectedObject = fdlvSetups.Objects.OfType<DataRowView>().First(x => x.Row == DataRow_);
            }
            else if (PBCfg.IsALayoutTable(DataRow_))
            {
                fdlvLayouts.SelectedObject = fdlvLayouts.Objects.OfType<DataRowView>().First(x => x.Row == DataRow_);
            }
        }

        /// <summary>
        /// When a tree becomes visible on the setups or layouts tab, it selects the first row of
        /// that table. Otherwise, or when that table is empty, it falls back to selecting the
        /// master project row. The workspaces tab also filters its list by the first master
        /// workspace row.
        /// </summary>
        private void TreeViewVisibleChanged(object sender, EventArgs e)
        {
            bool selected = false;
            if (TagSelectedTree == PBCfg.TabPagePanel.ProjectSetups)
            {
                if (VMPDB.ViewModel.Tables[ELSAVIO.Common.Database.Table.Setups.ToString()].Rows.Count > 0)
                {
                    (sender as TreeListView).SelectedObject = VMPDB.ViewModel.Tables[ELSAVIO.Common.Database.Table.Setups.ToString()].Rows[0];
                    selected = true;
                }
            }
            else if (TagSelectedTree == PBCfg.TabPagePanel.ProjectLayouts)
            {
                if (VMPDB.ViewModel.Tables[ELSAVIO.Common.Database.Table.Layouts.ToString()].Rows.Count > 0)
                {
                    (sender as TreeListView).SelectedObject = VMPDB.ViewModel.Tables[ELSAVIO.Common.Database.Table.Layouts.ToString()].Rows[0];
                    selected = true;
                }
            }
            if (!selected)
            {
                Instance.IfNoSelectionSelectMasterProjectRow(sender as TreeListView);
            }
            if (TagSelectedTree == PBCfg.TabPagePanel.ProjectWorkspaces)
            {
                DataRow[] workspaces = VMPDB.ViewModel.Tables[ELSAVIO.Common.Database.Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster(x)).ToArray();
                // FirstOrDefault passes null when no master workspace row exists.
                ListViewDataViewRowFilter(Cfg.TabPagePanelTreeListView(PBCfg.TabPagePanel.ProjectWorkspaces), workspaces.FirstOrDefault());
            }
        }

        /// <summary>
        /// Acts only for master rows in the workspaces tree. It climbs parent relations from the
        /// selected row until it reaches a row of the Workspaces table, and gives up if the chain
        /// ends first. The rows that PBCfg.CurrentWorkspaceChange returns are then sent to the
        /// reference database.
        /// </summary>
        private void ChangeCurrentWorkspace(TreeListView aTreeListView, DataRow aDataRow)
        {
            if (aTreeListView != tlvWorkspaces || PBCfg.IsMaster(aDataRow) == false) return;

            DataRow WorkspaceDataRow = aDataRow;
            while (PBCfg.IsAWorkspacesDataTable(WorkspaceDataRow) == false)
            {
                WorkspaceDataRow = WorkspaceDataRow.GetParentRow(PBCfg.GetParentDataRelation(WorkspaceDataRow));
                if (WorkspaceDataRow == null) return;
            }
            DataRow[] afterRows = PBCfg.CurrentWorkspaceChange(WorkspaceDataRow);
            ToReferenceDatabaseDataRows(afterRows, System.Reflection.MethodInfo.GetCurrentMethod().Name);
        }
        /// <summary>
        /// Blocks editing in the setups tree while an acquisition runs. It also refuses edits on
        /// non-master rows, project rows and sub-workspace rows. Otherwise it detaches
        /// TreeViewSelectionChanged for the length of the edit, and TreeViewCellEditFinishing
        /// attaches it again.
        /// </summary>
        private void TreeViewCellEditStarting(object sender, CellEditEventArgs e)
        {
            if (sender == tlvSetups)
            {
                if (Component != null && Component.Manager != null && Component.Manager.Acquisition.IsRunning)
                {
                    e.Cancel = true;
                    MessageBox.Show(Resources.FunctionNotAvailableWhileAcquisitionRunning,
                        Resources.Information,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
            }
            // The early returns above and below leave the selection handler attached.
            DataRow aDataRow = (DataRow)e.RowObject;

            if (PBCfg.IsMaster(aDataRow) == false
                || PBCfg.IsAProjectsDataTable(aDataRow)
                || PBCfg.IsASubWorkspaceDataTable(aDataRow))
            {
                e.Cancel = true;
                return;
            }
            (sender as TreeListView).SelectionChanged -= new EventHandler(TreeViewSelectionChanged);
        }

        /// <summary>
        /// If the edit was not cancelled, it applies the rename through ActionRename and turns a
        /// Cancel result into a cancelled edit. For recorder rows, the displayed value is replaced
        /// by the name stored in the row after the rename, which can differ from the typed text.
        /// The selection handler is attached again whether or not the edit was cancelled.
        /// </summary>
        private void TreeViewCellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel == false)
            {
                Enums.OperationState operationState = ActionRename(e.RowObject as DataRow, (String)e.NewValue);
                if ((e.RowObject as DataRow).Table.TableName == ELSAVIO.Common.Database.Table.Recorders.ToString())
                {
                    e.NewValue = (e.RowObject as DataRow)[ELSAVIO.Common.Database.RecordersColumns._Name.ToString()];
                }
                if (operationState == Enums.OperationState.Cancel)
                {
                    e.Cancel = true;
                }
            }
            (sender as TreeListView).SelectionChanged += new EventHandler(TreeViewSelectionChanged);
        }

        /// <summary>
        /// Rejects names that are empty or only whitespace; for example, "   " trims to "" and sets
        /// Cancel.
        /// </summary>
        private void TreeViewCellEditValidating(object sender, CellEditEventArgs e)
        {
            e.Cancel = (String.IsNullOrEmpty(((String)e.NewValue).Trim()));
            DataRow aDataRow = e.RowObject as DataRow;
            if (e.Cancel == false)
            {
                // The uniqueness check runs only for master workspace rows; other tables accept
                // any non-blank name.
                if (PBCfg.IsMasterWorkspacesRow(aDataRow))
                {
                    // On a name clash, the editor's text is put back to the current value and an
                    // error box explains the clash.
                    if (IsUniqueWorkspaceName(aDataRow, (String)e.NewValue) == false)
                    {
                        e.Control.Text = e.Value.ToString();
                        e.Cancel = false;
                        MessageBox.Show(MainWin32Window.Get(),
                                            "A workspace with this name already exists, maybe in recycle bin. Please choose a different name.",
                                            "Rename workspace",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error,
                                            MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }

        /// <summary>
        /// Only a double-click on a row of the Setups table activates it; any other row is ignored.
        /// </summary>
        private void TreeViewSetupsMouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListView aTreeView = sender as TreeListView;

            DataRow aDataRow = OnMouseDoubleClickGetDataRow(aTreeView, e.Location);

            if (aDataRow != null)
            {
                if (aDataRow.Table.TableName == ELSAVIO.Common.Database.Table.Setups.ToString())
                {
                    ActionActivateSetups(aDataRow);
                }
            }
        }

        /// <summary>
        /// Only a double-click on a row of the Layouts table imports it; any other row is ignored.
        /// </summary>
        private void TreeViewLayoutsMouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListView aTreeView = sender as TreeListView;

            DataRow aDataRow = OnMouseDoubleClickGetDataRow(aTreeView, e.Location);

            if (aDataRow != null)
            {
                if (aDataRow.Table.TableName == ELSAVIO.Common.Database.Table.Layouts.ToString())
                {
                    ActionImportLayouts(aDataRow);
                }
            }
        }

        /// <summary>
        /// Shared hit-test for both double-click handlers; it returns null when the point hits no
        /// item.
        /// </summary>
        private static DataRow OnMouseDoubleClickGetDataRow(TreeListView aTreeListView, Point aPoint)
        {
            OlvListViewHitTestInfo hitTest = aTreeListView.OlvHitTest(aPoint.X, aPoint.Y);

            if (hitTest == null) return null;

            if (hitTest.Location == ListViewHitTestLocations.None || hitTest.Item == null) return null;

            return hitTest.Item.RowObject as DataRow;
        }

        private void TabControlListViewsSelected(object sender, TabControlEventArgs e)
        {
            TabControl tabControl = sender as TabControl;

            // Each tab page's Tag holds its TabPagePanel, and the data source table is derived
            // from it; with no tab selected, the panel is None.
            TagSelectedList = tabControl.SelectedTab == null ? PBCfg.TabPagePanel.None : (PBCfg.TabPagePanel)tabControl.SelectedTab.Tag;
            TagSelectedTable = PBCfg.GetDataSourceOfListView(TagSelectedList);
        }

        private void TabControlListViewsVisibleChanged(object sender, EventArgs e)
        {
            TabControl tabControl = sender as TabControl;

            // Hidden or missing tabs leave the stored panel and table unchanged.
            if (tabControl.SelectedTab == null || !tabControl.SelectedTab.Visible) return;

            TagSelectedList = (PBCfg.TabPagePanel)tabControl.SelectedTab.Tag;
            TagSelectedTable = PBCfg.GetDataSourceOfListView(TagSelectedList);
        }

        private void ProjectBrowserFormLoad(object sender, EventArgs e)
        {
        }

        private void ProjectBrowserFormShown(object sender, EventArgs e)
        {
            // The context menu is built once the form is first shown.
            ContextMenuCreate();
        }

        /// <summary>
        /// Asks the reference database's send task to cancel and waits up to timeOut seconds,
        /// logging a warning if the wait fails. ClosingWindow_ subscribers are notified in either
        /// case.
        /// </summary>
        private void ProjectBrowserFormFormClosing(object sender, FormClosingEventArgs e)
        {
            int timeOut = 10; // [seconds]
            Logger.Info(String.Format("Cancellation request for task 'SendToDatabase'."));

            if (!ReferenceDatabase_.CancelTaskWithWait(timeOut))
            {
                Logger.Warn(String.Format("Cancellation request for 'SendToDatabase' task failed; timeout {0} seconds ", timeOut));
            }

            EventArgs args = new EventArgs();
            AlertFormClosing(args);
        }

        protected virtual void AlertFormClosing(EventArgs e)
        {
            // Copying the delegate to a local keeps it from changing between the null check and
            // the call.
            EventHandler handler = ClosingWindow_;
            handler?.Invoke(this, e);
        }

        private void ProjectBrowserFormFormClosed(object sender, FormClosedEventArgs e)
        {
            AlertFormClosed(new EventArgs());
        }

        protected virtual void AlertFormClosed(EventArgs e)
        {
            EventHandler handler = ClosedWindow_;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Handles one specific key character: it marks the key handled and, after confirmation,
        /// calls ProjectBrowserSaveAndReset(false).
        /// </summary>
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 18)
            {
                e.Handled = true;

                if (MessageBox.Show(MainWin32Window.Get(),
                                        "Refresh the ProjectBrowser ?",
                                        "Refresh",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    ProjectBrowserSaveAndReset(false);
                }
            }
        }

        #endregion

        #region Resize Event Handler
        /// <summary>
        /// Adjusts the splitter using the form's size. If both sides are under 300, the splitter
        /// goes to the middle along the current orientation; for example, 250×200 in horizontal
        /// orientation gives 100. A wider form switches to vertical with 350 for the first pane;
        /// for example, 800×600 gives 350. A taller or square form switches to horizontal at half
        /// the height; for example, 600×800 gives 400.
        /// </summary>
        private void SplitContainer_Resize(object sender, EventArgs e)
        {
            // Resizes where either side is zero are ignored.
            if (0 < this.Width && 0 < this.Height)
            {
                if (this.Width < 300 && this.Height < 300)
                {
                    if (splitContainer.Orientation == Orientation.Horizontal)
                    {
                        splitContainer.SplitterDistance = this.Height / 2;
                    }
                    else
                    {
                        splitContainer.SplitterDistance = this.Width / 2;
                    }
                }
                else
                {
                    if (this.Width > this.Height)
                    {
                        // The orientation and distance are set only when the orientation actually
                        // changes, so a splitter the user moved keeps its position on later
                        // resizes.
                        if (splitContainer.Orientation == Orientation.Horizontal)
                        {
                            splitContainer.Orientation = Orientation.Vertical;
                            splitContainer.SplitterDistance = 350;
                        }
                    }
                    else
                    {
                        if (splitContainer.Orientation == Orientation.Vertical)
                        {
                            splitContainer.Orientation = Orientation.Horizontal;
                            splitContainer.SplitterDistance = this.Height / 2;
                        }
                    }
                }
            }
        }

        private void SplitContainer_SizeChanged(object sender, EventArgs e)
        {

        }

        private void SplitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void SplitContainer_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {

        }


        private void SplitContainer_Layout(object sender, LayoutEventArgs e)
        {

        }

        private void SplitContainer_ClientSizeChanged(object sender, EventArgs e)
        {

        }
        #endregion Event Handlers
        /// <summary>
        /// Looks through the first control of every page in both tab controls and returns the
        /// focused ObjectListView, or null if none has focus.
        /// </summary>
        public ObjectListView GetFocusedTreeViewOrListView()
        {
            return tabControlTreeViews.Controls.OfType<TabPage>().Concat(tabControlListViews.Controls.OfType<TabPage>())
                    .Select(x => x.Controls[0]).OfType<ObjectListView>().Where(x => x.Focused).FirstOrDefault();
        }
        /// <summary>
        /// Same search, limited to tree views on the tree tabs.
        /// </summary>
        public TreeListView GetFocusedTreeView()
        {
            return tabControlTreeViews.Controls.OfType<TabPage>()
                    .Select(x => x.Controls[0]).OfType<TreeListView>().Where(x => x.Focused).FirstOrDefault();
        }

        /// <summary>
        /// Find a visible tree view
        /// </summary>
        /// <returns>
        /// The visible tree
        /// </returns>
        public TreeListView GetVisibleTreeView()
        {
            // First throws InvalidOperationException when no tree tab page is visible.
            return tabControlTreeViews.Controls.OfType<TabPage>().Where(x => x.Visible).First()
                .Controls[0] as TreeListView;
        }
        public FastDataListView GetFocusedListView()
        {
            // Same search as above, limited to FastDataListView controls on the list tabs.
            return tabControlListViews.Controls.OfType<TabPage>()
                    .Select(x => x.Controls[0]).OfType<FastDataListView>().Where(x => x.Focused).FirstOrDefault();
        }
        public FastDataListView GetVisibleListView()
        {
            // An empty list tab control returns null; otherwise the first visible page's view is
            // returned.
            if (tabControlListViews.Controls != null && tabControlListViews.Controls.Count >= 1)
            {
                return tabControlListViews.Controls.OfType<TabPage>()
                    .Where(x => x.Visible).First().Controls[0]
                    as FastDataListView;
            }

            return null;
        }
        /// <summary>
        /// Returns the panel stored in the focused view's Tag, or None when no view has focus.
        /// </summary>
        public PBCfg.TabPagePanel GetFocusedTabPagePanel()
        {
            ObjectListView focObjLstvw = GetFocusedTreeViewOrListView();
            if (focObjLstvw != null)
            {
                return (PBCfg.TabPagePanel)focObjLstvw.Tag;
            }

            return PBCfg.TabPagePanel.None;
        }

        /// <summary>
        /// Returns false when the feature name contains "rename" or "delete" in any letter case.
        /// For example, "Rename Setup" lowers to "rename setup", which contains "rename", so the
        /// result is false. A null name throws inside the try block, so the result stays true.
        /// </summary>
        public bool IsActionAllowedDuringAcquisition(string featureName)
        {
            bool isActionAllowed = true;
            try
            {
                string[] itemsToExcludeDuringAcq = new string[] { "rename", "delete" };
                string menuItemName = featureName.ToLower();

                isActionAllowed = !Array.Exists(itemsToExcludeDuringAcq, element => menuItemName.Contains(element));
            }
            catch (Exception)
            { }

            return isActionAllowed;
        }

        /// <summary>
        /// Any exception while reading the acquisition state, such as a missing Component, gives
        /// false.
        /// </summary>
        public bool IsAcquisitionRunning()
        {
            bool isAcquisitionRunning = false;
            try
            {
                isAcquisitionRunning = Component.Manager.AcquisitionIsRunning;
            }
            catch (Exception)
            { }

            return isAcquisitionRunning;
        }

        /// <summary>
        /// Checks whether DataRowCurr is a master row; an exception gives false.
        /// </summary>
        public bool IsMasterProject()
        {
            bool isMasterProject = false;
            try
            {
                isMasterProject = PBCfg.IsMaster(DataRowCurr);
            }
            catch (Exception)
            { }

            return isMasterProject;
        }

        /// <summary>
        /// Disposes the designer's component container before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
