using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ELSAVIO.Common;
using static ELSAVIO.Common.PBCfg;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System.Data.OleDb;
using System.Xml.Linq;
using System.Reflection.Emit;
using ELSAVIO.ProjectBrowser.Properties;
using System.Data.SqlTypes;
using ELSAVIO.Common.Enums;
using CALDAZA.SOLROTOR.CommonAnalyzer;

namespace ELSAVIO.ProjectBrowser
{
    using Application = System.Windows.Forms.Application;
    using CALDAZA.SOLROTOR.Common.DerivedClasses;

    public partial class ProjectBrowserForm : System.Windows.Forms.Form
    {
        #region Private Members

        #region new in v5,
        #region case 40 // v5 Setups TreeListView.
        private void ListViewGeometriesSelectionChanged(object sender, EventArgs e)
        {
            FastDataListView4ProjectBrowser lAFastDataListView = sender as FastDataListView4ProjectBrowser;
            TabPagePanel tag = (TabPagePanel)lAFastDataListView.Tag;

            Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>> selectedObjectsToListOfDataRows = new Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>>(null, null);
            try
            {
                // Freezing stops the list view redrawing while the selection is read and passed
                // on; the finally block always unfreezes it, even after an error.
                lAFastDataListView.Frozen = true;
                selectedObjectsToListOfDataRows = VMPDB.ListViewGetSelectionChangedDataRows(tag, lAFastDataListView.SelectedObjects);
                ToReferenceDatabaseSelectionChangedDataRows(selectedObjectsToListOfDataRows.Item1, MethodInfo.GetCurrentMethod().Name);

                ListViewRatioSelectedToAllRows(lAFastDataListView);

                // Only a non-null selection is pushed to the tree, so clearing the list view never
                // clears the tree node.
                if (lAFastDataListView.SelectedObject != null)
                {
                    /// TreeViewGeometries update upon ClickedOn event which is active only if user made the selection
                    TreeViewGeometriesSelectListViewSelectedItems(lAFastDataListView.SelectedObject);
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            finally
            {
                lAFastDataListView.Frozen = false;
            }
        }

        private void TreeViewGeometriesSelectionChanged(object sender, EventArgs e)
        {
            /// In case no tree-node is selectable, force as the primary the initially selected tree-node.
            /// The initially selected tree-node was the seed for the equally initially selected rows in ListView.
            if (tlvGeometries.SelectedIndex == -1  &&
                (tlvGeometries.SelectedObjects == null || tlvGeometries.SelectedObjects.Count == 0))
            {
                tlvGeometries.SelectedObject = TreeViewSelection[tlvGeometries];
                return;
            }

            DataRow aPrimarySelectedRow = tlvGeometries.SelectedObject as DataRow;
            if (aPrimarySelectedRow == null)
            {
                return;
            }

            // Remembered so an emptied selection can be restored above.
            TreeViewSelection[tlvGeometries] = aPrimarySelectedRow;

            DataRow aPrimarySelectedProjectRow = PBCfg.GetProjectDataRow(aPrimarySelectedRow);

            // The list view is filtered by the owning project row when there is one, otherwise by
            // the selected row itself.
            ListViewDataViewRowFilter(tlvGeometries, aPrimarySelectedProjectRow == null ? aPrimarySelectedRow : aPrimarySelectedProjectRow);

            ListViewGeometriesSelectTreeViewSelectedItems(aPrimarySelectedRow);
        }

        /// <summary>
        /// Detaching the handler keeps this programmatic tree selection from filtering the list
        /// view again, which would loop back here. A null argument clears the tree selection.
        /// </summary>
        private void TreeViewGeometriesSelectListViewSelectedItems(object aSelectedDataRowView)
        {
            /// Preclude the selection changed event which is triggered by the TLV selection
            tlvGeometries.SelectionChanged -= TreeViewGeometriesSelectionChanged;

            /// Needs to work with an IList<DataRow> where the DataRow serves as the backing store for DataRowView.
            /// The backing store is used for generating the hash function with which to find the FastObject.

            tlvGeometries.SelectedObject = aSelectedDataRowView == null ? null :
                                                ((DataRowView)aSelectedDataRowView).Row;

            tlvGeometries.SelectionChanged += TreeViewGeometriesSelectionChanged;
        }

        /// <summary>
        /// The handler is detached so this selection from the tree does not start
        /// ListViewGeometriesSelectionChanged and move the tree again.
        /// </summary>
        private void ListViewGeometriesSelectTreeViewSelectedItems(DataRow aSelectedDataRow)
        {
            /// Preclude the selection changed event which is triggered by the LV selection
            fdlvGeometries.SelectionChanged -= ListViewGeometriesSelectionChanged;

            // Matches on the underlying DataRow by reference and keeps only geometries table rows.
            // With no match the list view selection is cleared through null.
            fdlvGeometries.SelectedObject = fdlvGeometries.Objects.OfType<DataRowView>()
                                                .Where(x => x.Row == aSelectedDataRow)
                                               .Where(x => x.Row.IsAGeometriesTable())
                                               .Select(x => x)
                                               .FirstOrDefault();

            fdlvGeometries.SelectionChanged += ListViewGeometriesSelectionChanged;
        }
        #endregion case 40
        #endregion

        #region case 30 // v5 new setups tab with list view.
        #region mouse
        private void ListViewMouseDown(object sender, MouseEventArgs e)
        {
            ObjectListView aFastDataListView = sender as ObjectListView;

            OlvListViewHitTestInfo info = aFastDataListView.OlvHitTest(e.X, e.Y);
            if (info == null) { return; }
            if (info.Location == ListViewHitTestLocations.None) { return; }

            if (e.Button == MouseButtons.Right)
            {
                // A right click in an empty area has no item, so no context menu is shown.
                if (info.Item == null) { return; } // jump out if the context menu is called in an empty area.

                DataRow aSelectedDataRow = ((DataRowView)info.Item.RowObject).Row;
                DataTable aSelectedDataTable = aSelectedDataRow == null ? null : aSelectedDataRow.Table;
                // With no table the table id falls back to 0.
                Table aSelectedTableId = aSelectedDataTable == null ? 0 : PBCfg.TableEnum(aSelectedDataTable);

                Point point = aFastDataListView.PointToScreen(new Point(e.X, e.Y));

                #region // Context menu.
                {
                    ShowContextMenu((TabPagePanel)aFastDataListView.Tag, aSelectedTableId, aSelectedDataRow, point);
                }
                #endregion
            }
        }
        private void ListViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // ListView.SelectedObject is not set during MouseDown/MouseUp (nor EventArgs e from OLVHitTest), and anyway the order is no of guarantee. TreeView.SelectedObject is not determined as well for all instances, especially, if the parent node is selected.
                    ListViewSelectionChanged(sender, e);

                    FastDataListView aFastDataListView = sender as FastDataListView;
                    if (aFastDataListView.SelectedObjects == null || aFastDataListView.SelectedObjects.Count == 0) { return; }

                    DataRow selectedDataRow = ((DataRowView)aFastDataListView.SelectedObjects[0]).Row;
                    if (selectedDataRow == null) { return; }

                    Logger.TraceUserAction(this, string.Format("double click on {0}", selectedDataRow.Table.TableName));

                    // Arrays and sources go to the grid analyzer; layouts are imported, setups
                    // activated, and any other table is sent to plot and chart.
                    if (selectedDataRow.Table.TableName == Table.ArraysData.ToString() ||
                        selectedDataRow.Table.TableName == Table.Sources.ToString())
                    {
                        if (Component.Manager.IsAnalyzerViewer)
                        {
                            VMPDB.SendSelectedItemsToChartViewer(SelectedObjectsToArrayListOfDataRows(aFastDataListView), 
                                                                 Component, eControlType.eGridAnalyzer);
                        }
                        else
                        {
                            VMPDB.GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(aFastDataListView),
                                                               Component, 
                                                                new List<eControlType> { eControlType.eGridAnalyzer });
                        }
                    }
                    else if (selectedDataRow.Table.TableName == Table.Layouts.ToString())
                    {
                        ActionImportLayouts(selectedDataRow);
                    }
                    else if (selectedDataRow.Table.TableName == Table.Setups.ToString())
                    {
                        /// In the ProjectBrowserForm/TabPageViewer, the setups are in their own tab page. TagSelectedTable == 0 does not work.
                        ActionActivateSetups(selectedDataRow);
                    }
                    else
                    {
                        if (Component.Manager.IsAnalyzerViewer)
                        {
                            // A geometry goes to the animation, anything else to the chart.
                            VMPDB.SendSelectedItemsToChartViewer(SelectedObjectsToArrayListOfDataRows(aFastDataListView), Component,
                                                                 selectedDataRow.IsAGeometriesTable() ? eControlType.eAnimation : eControlType.eChart);
                        }
                        else
                        {
                            VMPDB.GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(aFastDataListView),
                                                               Component,
                                                               new List<eControlType> { eControlType.eGridPlot, eControlType.eChart });
                        }
                    }

                    // Marks the master project file changed after any handled double click, even
                    // when nothing was sent.
                    DirtyMasterProjectFile();
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }

        #endregion
        private void ListViewSelectionChanged(object sender, EventArgs e)
        {
            FastDataListView4ProjectBrowser lAFastDataListView = sender as FastDataListView4ProjectBrowser;
            TabPagePanel tag = (TabPagePanel)lAFastDataListView.Tag;

            Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>> selectedObjectsToListOfDataRows = new Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>>(null, null);
            try
            {
                lAFastDataListView.Frozen = true;
                selectedObjectsToListOfDataRows = VMPDB.ListViewGetSelectionChangedDataRows(tag, lAFastDataListView.SelectedObjects);
                ToReferenceDatabaseSelectionChangedDataRows(selectedObjectsToListOfDataRows.Item1, MethodInfo.GetCurrentMethod().Name);

                ListViewRatioSelectedToAllRows(lAFastDataListView);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            finally
            {
                lAFastDataListView.Frozen = false;
            }
        }

        /// <summary>
        /// The tlv.SelectionChanged -> lv.SelectionChanged -> tlv.SelectedObject
        /// This is active at lv user selection only. The procedure based on tlv user selection reads out the lv selection, that's all.
        /// </summary>
        /// <param name="sender">FastDataListView4ProjectBrowser lv = sender as FastDataListView4ProjectBrowser;</param>
        /// <param name="e"></param>
        private void ListViewSetupsLayoutsSelectionChanged(object sender, EventArgs e)
        {
            FastDataListView4ProjectBrowser lAFastDataListView = sender as FastDataListView4ProjectBrowser;
            // An empty selection returns before freezing, so the tree keeps its current node.
            if (lAFastDataListView.SelectedObjects.Count == 0) { return; }

            TabPagePanel tag = (TabPagePanel)lAFastDataListView.Tag;

            Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>> selectedObjectsToListOfDataRows = new Tuple<List<KeyValuePair<DataRow, bool?>>, List<DataRow>>(null, null);
            try
            {
                lAFastDataListView.Frozen = true;              
                selectedObjectsToListOfDataRows = VMPDB.ListViewGetSelectionChangedDataRows(tag, lAFastDataListView.SelectedObjects);
                ToReferenceDatabaseSelectionChangedDataRows(selectedObjectsToListOfDataRows.Item1, MethodInfo.GetCurrentMethod().Name);

                ListViewRatioSelectedToAllRows(lAFastDataListView);
         
                /// The last selected element of the listview should be the one to refresh the treelistview entry
                DataRow aSelectedDataRow = ((DataRowView)lAFastDataListView.SelectedObject).Row;
             
                TreeListView treeListView = Cfg.TabPagePanelTreeListView(TagSelectedTree);
                DataRow aSelectedTreeNodeDataRow = treeListView.SelectedObject == null ? null : 
                                                    treeListView.SelectedObject as DataRow;
                // The tree is changed only when it does not already show the same row object, to
                // avoid a needless selection round trip.
                if (!object.ReferenceEquals(aSelectedDataRow, aSelectedTreeNodeDataRow))
                {
                    try
                    {
                        // TreeViewSelectionChanged is detached so setting the tree selection does
                        // not filter and reselect the list view in turn. The finally block always
                        // reattaches it, even if setting the selection throws.
                        treeListView.SelectionChanged -= TreeViewSelectionChanged;
                        treeListView.SelectedObject = aSelectedDataRow;
                    }
                    finally
                    {
                        treeListView.SelectionChanged += TreeViewSelectionChanged;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            finally
            {
                lAFastDataListView.Frozen = false;
            }
        }

        #region columns
        private void ListViewItemsChanged(object sender, ItemsChangedEventArgs e)
        {
            FastDataListView lAFastDataListView = sender as FastDataListView;
            // The header check box is reset and the ratio recomputed only when the row count
            // changes.
            if (e.NewObjectCount != e.OldObjectCount)
            {
                ListViewSetCheckStateOfHeaderCheckBox(lAFastDataListView, false);
                ListViewRatioSelectedToAllRows(lAFastDataListView);
            }
        }

        private void ListViewColumnRightClick(object sender, ColumnClickEventArgs e)
        {
            FastDataListView lAFastDataListView = sender as FastDataListView;

            OLVListItem lOLVListItem = lAFastDataListView.TopItem as OLVListItem;
            if (lOLVListItem == null) { return; }

            Tuple<Table, Table> contextTables = PBCfg.GroupingGetContextTables(((DataRowView)lOLVListItem.RowObject).Row.Table);
            SetPropertiesActionShowModifyColumns((TabPagePanel)lAFastDataListView.Tag, contextTables);
        }

        /// <summary>
        /// On drop target change the columns DisplayIndex is changed. e.NewDisplayIndex === column.DisplayIndex
        /// All column DisplayIndices are represented throughout the semantic lAFastDataListView.ColumnsInDisplayOrder. 
        ///
        /// Columns may have different data order. The data order is the column position if you don't define a position.
        /// The data order is used to associate a column to its data in the DataTable Columns.
        /// The display order is by default the data order but it is possible to sort the columns to display them in different order.
        /// </summary>
        private void ListViewColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            FastObjectListView lAFastDataListView = sender as FastObjectListView;

            // Persistency decides whether the reorder is allowed, and the project is only marked
            // dirty when it is not cancelled.
            e.Cancel = Persistency.Instance.Position(((ColumnHeader)lAFastDataListView.ColumnsInDisplayOrder[e.NewDisplayIndex]).Tag, e.Header.Tag, e.NewDisplayIndex, TagSelectedTable);
            
            if (!e.Cancel) { DirtyMasterProjectFile(); }
        }
        private void ListViewColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Widths outside the persisted range are clamped to the nearest bound and the change
            // is cancelled. Example: a drag below WidthMin snaps back to WidthMin.
            if (e.NewWidth < Persistency.PersistColumn.WidthMin || e.NewWidth > Persistency.PersistColumn.WidthMax)
            {
                e.NewWidth = e.NewWidth < Persistency.PersistColumn.WidthMin ? Persistency.PersistColumn.WidthMin : Persistency.PersistColumn.WidthMax;
                e.Cancel = true;
            }
        }
        private void ListViewColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            OLVColumn   lOLVColumn = ((FastObjectListView)(sender as FastObjectListView)).GetColumn(e.ColumnIndex);
            Persistency.Instance.Width(lOLVColumn.Tag, lOLVColumn.Width);
        }
        #endregion
        #region drag
        private void ListViewDragEnter(object sender, DragEventArgs e) { e.Effect = DragDropEffects.None; }
        private void ListViewDragOver(object sender, DragEventArgs e) { e.Effect = DragDropEffects.None; }
        #endregion
        #region cell
        private void ListViewCellEditStarting(object sender, CellEditEventArgs e)
        {
            DataRow aDataRow = ((DataRowView)e.RowObject).Row;

            // Only the name column can be edited, and read-only, project, sub-workspace and
            // recorder rows never can.
            if (e.Column.AspectName != ColumnsCommonlyUsed._Name.ToString() ||
                PBCfg.IsReadOnly(aDataRow) ||
                PBCfg.IsAProjectsDataTable(aDataRow) ||
                PBCfg.IsASubWorkspaceDataTable(aDataRow) ||
                PBCfg.IsARecordersDataTable(aDataRow))
            {
                e.Cancel = true;
                return;
            }

            // Renaming setups is refused while an acquisition runs.
            if (sender == this.tlvSetups &&
                Component != null &&
                Component.Manager != null &&
                Component.Manager.Acquisition.IsRunning)
            {
                e.Cancel = true;
                MessageBox.Show(Resources.FunctionNotAvailableWhileAcquisitionRunning, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            
        }

        private void ListViewCellEditFinishing(object sender, CellEditEventArgs e)
        {
            // The rename goes through ActionRename only if no validation step cancelled the edit.
            if (!e.Cancel) { ActionRename((DataRow)((DataRowView)e.RowObject).Row, (string)e.NewValue); }
        }

        private void ListViewCellEditFinished(object sender, CellEditEventArgs e)
        {
            ListViewSortIfRequired(sender as FastDataListView, e.Column);
        }

        private void ListViewCellEditValidating(object sender, CellEditEventArgs e)
        {
            // A blank or whitespace-only name cancels the edit.
            e.Cancel = string.IsNullOrEmpty(((string)e.NewValue).Trim());
            DataRow lDataRow = ((DataRowView)e.RowObject).Row;

            // A duplicate master workspace name restores the old text in the editor and shows an
            // error, while the edit itself is left uncancelled.
            if (!e.Cancel && lDataRow.IsMasterWorkspacesRow() && !IsUniqueWorkspaceName(lDataRow, (string)e.NewValue))
            {
                e.Control.Text = e.Value.ToString();
                e.Cancel = false;
                MessageBox.Show(MainWin32Window.Get(), "A workspace with this name already exists, maybe in recycle bin. Please choose a different name.", "Rename workspace", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private bool IsUniqueWorkspaceName(DataRow aWorkspaceDataRow, string aWorkspaceName)
        {
            DataTable lDataTable = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()];
            int columnWorkspaceName = lDataTable.Columns[WorkspacesColumns._Name.ToString()].Ordinal;
            // Compares against every other workspace row, including ones in the recycle bin, and
            // excludes the edited row so keeping its own name is allowed.
            return !lDataTable.Rows.OfType<DataRow>().Where(x => !object.Equals(x, aWorkspaceDataRow))
                                                .Any(x => object.Equals(x[columnWorkspaceName], aWorkspaceName));
        }

        private void ListViewFormatCell(object sender, FormatCellEventArgs e)
        {
            // Caption cells are always shown blank.
            if (string.Equals(e.Column.AspectName, ColumnsCommonlyUsed._Caption.ToString()))
            {
                e.Item.Text = string.Empty;
                return;
            }

            if (TagSelectedList != TabPagePanel.Setups)
            {
                return;
            }
            e.SubItem.Text = ModesFormatting.CellValue(e.Column.AspectName, e.CellValue, TabPagePanel.Setups).ToString();
        }
        private void ListViewFormatRow(object sender, FormatRowEventArgs e)
        {
            DataRowView lv5DataRowView = e.Model as DataRowView; /// In FormatRow() e.Model is the DataRowView in the case DefaultView is the binding source.
            if (lv5DataRowView == null)
            {
                return;
            }
            DataRow lDataRow = lv5DataRowView.Row;
            // Detached or deleted rows are skipped because reading their values would throw.
            if (lDataRow.RowState == DataRowState.Detached || lDataRow.RowState==DataRowState.Deleted)
            {
                return;
            }

            // Non-master rows are shown greyed, and the colour is set only when it differs.
            if (lDataRow.IsNotMaster() && e.Item.ForeColor != Color.DimGray) { e.Item.ForeColor = Color.DimGray; }
        }
        #endregion
        #region tab
        private void TabControlTreeViewsSelected(object sender, TabControlEventArgs e)
        {
            Logger.Debug(e.TabPage.Name);

            TagSelectedTree = (PBCfg.TabPagePanel)(sender as TabControl).SelectedTab.Tag;

            TreeListView lAExpandingTreeListView = Cfg.TabPagePanelTreeListView(TagSelectedTree);
            // Without licenses the viewer data relations are used instead of the full ones.
            if (Component.Manager.Licenses == null)
            {
                SetDataRelationsForTabsPageViewer(VMPDB.ViewModel, TagSelectedTree);
            }
            else
            {
                SetDataRelationsForTabsPage(VMPDB.ViewModel, TagSelectedTree);
            }

            PBCfg.VisibleIfCanHaveChildrenAndHasChildren(VMPDB.ViewModel, TagSelectedTree.IsARecycleBinTab());

            // The roots are replaced and sorted inside one update block so the tree draws once.
            lAExpandingTreeListView.BeginUpdate();
            lAExpandingTreeListView.Roots = VMPDB.TreeGetRoot();
            lAExpandingTreeListView.Visible = true;
            lAExpandingTreeListView.Sort();
            lAExpandingTreeListView.EndUpdate();

            Cfg.TabPagePanelTreeListViewExpandIfConfigured(TagSelectedTree);

            Cfg.TabPagePanelsListViewShow(this.tabControlListViews,
                        TagSelectedTree, 
                        Table.None, 
                        ListViewSetCheckStateOfHeaderCheckBox);
        }

        private void TabControlTreeViewsVisibleChanged(object sender, EventArgs e) { TagSelectedTree = (TabPagePanel)((TabControl)sender).SelectedTab.Tag; }
        #endregion
        #region workspaces
        /// <summary>
        /// Formerly allowing multiple selection of workspaces for copy/move however not adoptable for current/master workspace change to switch between.
        /// To be restored if the current/master change is abandoned.
        /// </summary>
        private string TreeViewWorkspacesAllowedMultiSelection
        {
            set;
            get;
        }

        #region select

        /// <summary>
        /// Used to select and display the Mastersheets/Workspaces contents (Traces/Recorders/Setups) as workspaces can be toggeled by user selection in tlvWorkspaces.Tag -- case TabPagePanel.ProjectWorkspaces, tlvSetups can be done combined.
        ///		The software monitors selection events for filter conditions.
        /// Constructing the DataView filter with 'IN ( )' clause concluded from debugging that only contiguous rows can be selected.
        /// The situation is expacted to be unstable at all, 
        /// because the selection is expected to be from one of the list columns / both from the modes listed in the enum ViewModeOfTreeListSelection.
        /// In the future this comparison may require inverting for performance reasons.
        ///	One workspace is allowed for much performance reasons.
        /// </summary>
        /// <param name="sender">TreeListView tlvWorkspaces = sender as TreeListView;</param>
        /// <param name="e"></param>
        private void TreeViewWorkspacesSelectionChanged(object sender, EventArgs e)
        {
            #region --- TLV sourcing out of lv.TreeViewGetList ---

            try
            {
                TreeListView lTreeListView = sender as TreeListView;

                // A single selected index is left to TreeViewWorkspacesSelectedIndexChanged, so
                // this handler only works on zero or several selected rows.
                if (lTreeListView == null || (TabPagePanel)lTreeListView.Tag != TabPagePanel.ProjectWorkspaces || lTreeListView.SelectedIndices.Count == 1)
                {
                    return;
                }

                /// Because ListView.ClickedOn sets tlv.SelectedObject, the initially selected tree node is overwritten enforcing the selected list view to jump back to the tree note however not the first row, since it had changed meanwhile creating incoherence on load from the LV selection. 
                /// On LV selection in the TableView sets tlv.SelectedObject as well due to design or implementation.
                if (lTreeListView.SelectedIndices.Count == 0 && this.TreeViewWorkspacesSelection.Any())
                {
                    try
                    {
                        lTreeListView.SelectedIndexChanged -= TreeViewWorkspacesSelectedIndexChanged;
                        lTreeListView.SelectedObjects = this.TreeViewWorkspacesSelection;
                    }
                    finally
                    {
                        lTreeListView.SelectedIndexChanged += TreeViewWorkspacesSelectedIndexChanged;
                    }

                    return;
                }

                /// The result of lTreeListView.SelectedIndexChanged is insertion of filter rules i.e. reflect removal of the changed Checked/UnChecked item.

                /// As for v3.19 only one Workspace is selected in the TreeView instead of many as in v3.16, the outcome is a filter without proper logical operator of joined predicate clauses.
                /// A filter cast onto the DataView.Filter is invalid since sql execution failes. The filter will be calculated further down below.

                /// AddRange() is not possible, referencing the IlV.Selected.Objects
                List<DataRow> lListOfSelectedDataRows = lTreeListView.SelectedObjects.OfType<DataRow>().ToList();
                List<DataRow> lListOfFilteredSelectedDataRows = TreeViewWorkspacesFilterSelection(lListOfSelectedDataRows);

                /// The Filtering operation of the TLV changes the selection of the TLV
                ///  or unfilters on changing from a subset to a superset,
                ///  if the filter was applied before selecting items of the superset.
                if (lListOfSelectedDataRows.Count != lListOfFilteredSelectedDataRows.Count)
                {
                    lTreeListView.SelectedObjects = lListOfFilteredSelectedDataRows;
                }

                // The stored selection is replaced rather than merged, so it always mirrors the
                // last filtered tree selection.
                this.TreeViewWorkspacesSelection.Clear();
                this.TreeViewWorkspacesSelection.AddRange(lListOfFilteredSelectedDataRows);

                ListViewDataViewRowFilter(lTreeListView, lListOfFilteredSelectedDataRows);

                /// Enforce out-of focus recognition in the tlvWorkspaces. The system otherwise preserves the focus in the tlvWorkspaces.
                Cfg.TabPagePanelTreeListView(TagSelectedTree).Focus();
            }
            #endregion
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }
        private void TreeViewWorkspacesSelectedIndexChanged(object sender, EventArgs e)
        {
            /// The clicked event is fired for header title clicks, which is inappropriate for this selection mechanism.
            TreeListView lTreeListView = sender as TreeListView;
            // Only a single selected row changes the current workspace; zero or several selected
            // rows leave the workspace as it is.
            if (lTreeListView.SelectedIndices.Count == 0 || lTreeListView.SelectedIndices.Count > 1)
            {
                return;
            }

            /// For SharquetsLayouts references the last selected tree node is the primary setup from multipe selections.
            DataRow lClickedNode = lTreeListView.SelectedObject as DataRow;

            this.TreeViewWorkspacesSelection.Clear();
            this.TreeViewWorkspacesSelection.Add(lClickedNode);

            /// The setting of the TreeViewWorkspacesAllowedMultiSelection property finally controls the workspace change to cast in the TreeViewWorkspacesSelection/MasterSheet workspace.
            this.TreeViewWorkspacesAllowedMultiSelection = lClickedNode.Table.TableName;

            ChangeCurrentWorkspace(lTreeListView, lClickedNode);

            ListViewDataViewRowFilter(lTreeListView, new List<DataRow>() { lClickedNode });

            Cfg.TabPagePanelTreeListView(TagSelectedTree).Focus();
        }

        #endregion

        #region new 3.19
        private void TreeViewWorkspacesKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Shift+Delete deletes for good; plain Delete moves to the recycle bin.
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    ActionDeleteOnKeyDeleteDown();
                }
                else
                {
                    ActionMoveToRecycleBinOnKeyDeleteDown();
                }
            }
        }
        private void TreeViewItemCheck(object sender, ItemCheckEventArgs e)
        {
            TreeListView lTreeListView = sender as TreeListView;

            this.aTreeListView_ = lTreeListView;

            this.aFastDataListView_ = GetVisibleListView();

            // Both views stay frozen after a check change; this handler does not unfreeze them.
            if (aTreeListView_ != null) { aTreeListView_.Frozen = true; }
            if (aFastDataListView_ != null) { aFastDataListView_.Frozen = true; }
        }
        #endregion

        #region case Workspaces
        private List<DataRow> TreeViewWorkspacesFilterSelection(List<DataRow> aListOfSelectedDataRows)
        {
            // With an empty selection the allowed table stays null and the filter below returns an
            // empty list.
            if (TreeViewWorkspacesAllowedMultiSelection == null && aListOfSelectedDataRows.Count > 0)
            {
                TreeViewWorkspacesAllowedMultiSelection = aListOfSelectedDataRows.First().Table.TableName;
            }
            List<DataRow> aListOfFilteredrows = aListOfSelectedDataRows.Where(x => x.Table.TableName == TreeViewWorkspacesAllowedMultiSelection).ToList();

            // For recorder views the selection is narrowed further to rows sharing the first row's
            // base table name, so the filter built later covers one base table only.
            if (TreeViewWorkspacesAllowedMultiSelection == Table.Recorders.ToString() && aListOfFilteredrows.Count > 0)
            {
                string aNameOfBaseTable = aListOfFilteredrows.First().ColumnValueNameOfBaseTable();

                aListOfFilteredrows = aListOfFilteredrows
                                .Where(x => x.ColumnValueNameOfBaseTable() == aNameOfBaseTable)
                                .ToList();
            }

            return aListOfFilteredrows;
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
