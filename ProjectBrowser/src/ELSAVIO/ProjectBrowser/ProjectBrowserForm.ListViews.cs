/*
 * Builds and re-syncs the ObjectListView columns of the project browser's list views from
 * persisted column specifications. It also handles delete, return, drag and check-box events in
 * those views and pushes changed data rows to the reference database. A check change first sets
 * the check state on the underlying DataRows. ListViewUpdateTreeView then maps those rows onto
 * parent or group-member rows for the tree view. ToReferenceDatabaseAddedOrModifiedDataRows sends
 * the panel's pending rows, and DirtyMasterProjectFile marks the working project dirty with a
 * suppressed status. The check handlers set the list view's Frozen flag for the whole sequence and
 * clear it in a finally block.
 */
using BrightIdeasSoftware;
using lorbeVio;
using mpQuickReport;
using CALDAZA.SOLROTOR.CommonAnalyzer;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using zalteNia;
using mpNetDispatch;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using zalteNia;
using ELSAVIO.Common.Enums; // because of netProjectWatcher(Supress|Discard)Event
using PBCfg = ELSAVIO.Common.PBCfg;
using static ELSAVIO.Common.PBCfg;
using ELSAVIO.Common.Database;

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        #region ListViewUpdateColumnsOnReset
        /// <summary>
        /// Re-applies the persisted order of the visible columns to the list view of aTable.
        /// Persisted columns that the view lacks are created through
        /// ListViewMeasurementsDataAddColumn with a Table.Recorders tag, whatever aTable is.
        /// </summary>
        void ListViewUpdateColumnsOnReset
            (
                Table aTable
            )
        {
            PBCfg.TabPagePanel lTabPagePanel = PBCfg.DataSourceToListView(aTable);

            // Tables that map to no tab page panel have no list view to update.
            if (lTabPagePanel == PBCfg.TabPagePanel.None)
            {
                return;
            }

            // Without column specifications for the table, the current columns are left untouched.
            if (Persistency.HasTableColumnSpecifications(aTable))
            {
                var lFastDataListView = Cfg.TabPagePanelFastDataListView(lTabPagePanel);

                lFastDataListView.BeginUpdate();

                // Only visible persisted columns are taken, ordered by their stored Position, and
                // they get display indices in that order.
                var lPersistColumns =
                Persistency.Instance[aTable]
                .Where(x => x.Visible).OrderBy(x => x.Position).ToList();

                // Keyed by column Name, so names in AllColumns must be unique, because
                // ToDictionary throws on a duplicate key.
                var lTreesOfOLVColumns = lFastDataListView.AllColumns
                        .Select(x => x)
                        .OrderBy(x => (x).Name)
                        .ToDictionary(x => ((ColumnHeader)x).Name);

                // Starts at -1 so that the first pre-increment yields display index 0.
                int lDisplayIndex = -1;

                foreach (var lPersistColumn in lPersistColumns)
                {
                    if (lTreesOfOLVColumns.ContainsKey(lPersistColumn.ColumnName) == false)
                    {
                        var lOLVColumn = ListViewMeasurementsDataAddColumn(new KeyValuePair<Table, string>(Table.Recorders, lPersistColumn.ColumnName), lPersistColumn);

                        // A null result means no column could be created, for example when
                        // Recorders has no specifications. The persisted column is then skipped
                        // and does not take a display index.
                        if (lOLVColumn == null) continue;

                        // update dictionary
                        lTreesOfOLVColumns[lPersistColumn.ColumnName] = lOLVColumn;
                    }

                    // Gaps in the stored positions are closed up. For example, visible columns
                    // stored at positions 5, 2 and 9 are ordered 2, 5, 9 and get display indices
                    // 0, 1 and 2.
                    lTreesOfOLVColumns[lPersistColumn.ColumnName].DisplayIndex =
                    lDisplayIndex = ++lDisplayIndex;

                    // LastDisplayIndex is mirrored from the new DisplayIndex, as CreateColumn also
                    // does when it builds a column.
                    lTreesOfOLVColumns[lPersistColumn.ColumnName].LastDisplayIndex =
                    lTreesOfOLVColumns[lPersistColumn.ColumnName].DisplayIndex;

                    // The check-box flag is re-derived from the type of the underlying DataTable
                    // column, so bool columns show check boxes.
                    lTreesOfOLVColumns[lPersistColumn.ColumnName].CheckBoxes = IsColumnValueOfTypeBool(aTable, lPersistColumn.ColumnName);

                }

                lFastDataListView.EndUpdate();
            }
        }
        #endregion ListViewUpdateColumnsOnReset

        #region ListViewCreateColumns


        /// <summary>
        /// Builds the columns only when the view has none or when forceCreation is set. Both
        /// operands of the non-short-circuit | are evaluated. Existing columns and all displayed
        /// objects are cleared first, so callers must supply the objects again afterwards.
        /// </summary>
        private void ListViewCreateColumns(ObjectListView objectListView, Table tablePersistency, bool forceCreation = false)
        {
            if ((objectListView.Columns.Count == 0) | forceCreation)
            {
                objectListView.BeginUpdate();

                objectListView.AllColumns.Clear();

                objectListView.ClearObjects();

                if (Persistency.HasTableColumnSpecifications(tablePersistency))
                {
                    // Each pair returned by GetColumnsNotIgnoredPersistency becomes a column: the
                    // key is the column's tag and the value is its persisted specification.
                    foreach (var ltuple in

                              Persistency.GetColumnsNotIgnoredPersistency(tablePersistency)

                            )
                    {
                        var lOLVColumn = CreateColumn(ltuple.Key, ltuple.Value);

                        // The column goes into AllColumns, the master list, and into Columns, the
                        // displayed set.
                        objectListView.AllColumns.Add(lOLVColumn);

                        objectListView.Columns.Add(lOLVColumn);
                    }

                    // Rebuilds the displayed columns from AllColumns, which honours each column's
                    // IsVisible.
                    objectListView.RebuildColumns();
                }

                // here no need for "DynamicColumns" because all of the above
                // (measurementsdata are created because of the measurements data underlying datatable);
                // only "measurementsdata" columns are created dynamically

                objectListView.Unsort();

                // Ends the BeginUpdate above so the view redraws once after all column changes.
                objectListView.EndUpdate();
            }
        }

        /// <summary>
        /// Maps one persisted column specification to an OLVColumn. Name and AspectName are both
        /// the persisted column name, so the cell value comes from the data column of that name.
        /// Tag keeps the table/column pair, and aTag.Key selects the DataTable for the bool check
        /// at the end.
        /// </summary>
        BrightIdeasSoftware.OLVColumn CreateColumn(KeyValuePair<Table, string> aTag, Persistency.PersistColumn aPersistColumn)
        {
            var lOLVColumn =
            new BrightIdeasSoftware.OLVColumn
            {
                Tag = aTag,
                Name = aPersistColumn.ColumnName,
                AspectName = aPersistColumn.ColumnName,
                Text = aPersistColumn.ColumnText,
                DisplayIndex = aPersistColumn.Position,
                LastDisplayIndex = aPersistColumn.Position,
                IsVisible = aPersistColumn.Visible,
                Width = aPersistColumn.ColumnWidth,
                Sortable = true,
                Groupable = false,
                CellEditUseWholeCell = true,
            };

            // Columns with the hide flag get zero width but stay visible. They therefore remain in
            // the displayed set without taking any space.
            if (Persistency.Hide(aPersistColumn.Flags))
            {
                lOLVColumn.MinimumWidth = 0;
                lOLVColumn.MaximumWidth = 0;
                lOLVColumn.IsVisible = true; // should be true
                lOLVColumn.Sortable = true; // doesn't really matter
            }

            // For enum columns, the string converter comes from TypeMapping, keyed by aspect name.
            // When no converter is registered, the enum renderer is used as a fallback.
            if (aPersistColumn.IsEnumValue)
            {
                if (TypeMapping.AspectConverter.ContainsKey(lOLVColumn.AspectName))
                {
                    lOLVColumn.AspectToStringConverter = TypeMapping.AspectConverter[lOLVColumn.AspectName];
                }
                else
                {
                    // should not go here
                    Logger.Trace("Should not go here ...");

                    lOLVColumn.Renderer = RendererObjectListView.EnumListRenderer;
                }
            }

            // The two file-size columns get the file-size renderer, which replaces any renderer
            // set by the enum branch.
            if (lOLVColumn.Name == RecordersColumns._FileSize.ToString() ||
                lOLVColumn.Name == RecordersColumns._OverviewFileSize.ToString())
            {
                lOLVColumn.Renderer = RendererObjectListView.FileSizeListRenderer;
            }

            // The Flags column is matched on the tag's column name. Its value access and text come
            // from VMPDB, and its width is fixed by setting minimum and maximum to the current
            // width. The header check box does not update rows by itself;
            // ListViewHeaderCheckBoxChanging sets the row states instead.
            if (aTag.Value == ColumnsCommonlyUsed._Flags.ToString())
            {
                lOLVColumn.AspectGetter = VMPDB.ListViewColumnFlagsAspectGetter;
                lOLVColumn.AspectPutter = VMPDB.ListViewColumnFlagsAspectPutter;
                lOLVColumn.AspectToStringConverter = VMPDB.ListViewColumnFlagsAspectToStringConverter;
                lOLVColumn.HeaderCheckBox = true;
                lOLVColumn.HeaderCheckBoxUpdatesRowCheckBoxes = false;
                lOLVColumn.MinimumWidth = lOLVColumn.Width;
                lOLVColumn.MaximumWidth = lOLVColumn.Width;
                lOLVColumn.IsEditable = true;
            }

            // checked
            lOLVColumn.CheckBoxes = IsColumnValueOfTypeBool(aTag.Key, lOLVColumn.Name);

            return lOLVColumn;
        }

        /// <summary>
        /// Looks up the DataTable in VMPDB.ViewModel by the table enum's name, so that table must
        /// exist there. Returns false when the column is not in the table.
        /// </summary>
        static bool IsColumnValueOfTypeBool(Table aTable, string aColumnName)
        {
            var ldataTable = VMPDB.ViewModel.Tables[aTable.ToString()];

            if (ldataTable.Columns.Contains(aColumnName) == false) return false;

            var ldataColumn = ldataTable.Columns[aColumnName];

            return ldataColumn.DataType == typeof(bool);
        }

        #endregion ListViewCreateColumns

        #region ListViewMeasurements (VMPDB Aspect Getter/Putter/Converter)

        /// <summary>
        /// Adds a column only for a Recorders tag, and only to the Measurements panel's list view,
        /// which is not necessarily the view the caller iterates. Returns null for any other table
        /// or when Recorders has no column specifications.
        /// </summary>
        BrightIdeasSoftware.OLVColumn ListViewMeasurementsDataAddColumn(KeyValuePair<Table, string> aTag, Persistency.PersistColumn aPersistColumn)
        {
            BrightIdeasSoftware.OLVColumn lOLVColumnMeasurements = null;

            if (aTag.Key == Table.Recorders)
            {
                var lListViewTabPageMeasurements = Cfg.TabPagePanelFastDataListView(PBCfg.TabPagePanel.Measurements);

                if (Persistency.HasTableColumnSpecifications(Table.Recorders))
                {
                    lListViewTabPageMeasurements.BeginUpdate();

                    lOLVColumnMeasurements = CreateColumn(aTag, aPersistColumn);
                    lListViewTabPageMeasurements.AllColumns.Add(lOLVColumnMeasurements);
                    lListViewTabPageMeasurements.Columns.Add(lOLVColumnMeasurements);

                    lListViewTabPageMeasurements.EndUpdate();
                }
            }

            return lOLVColumnMeasurements;
        }

        #endregion ListViewMeasurements (VMPDB Aspect Getter/Putter/Converter)

        #region ListViewKeyDown

        /// <summary>
        /// Delete is handled in every list view: Shift+Delete deletes and plain Delete moves to the
        /// recycle bin. Return opens the row in the four listed panels only.
        /// </summary>
        void ListViewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {

                    if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        ActionDeleteOnKeyDeleteDown();
                    }
                    else
                    {

                        ActionMoveToRecycleBinOnKeyDeleteDown();
                    }

                    e.Handled = true;
                }
                else
                {
                    var l_ListView = sender as FastDataListView;

                    // The list view's Tag must hold a TabPagePanel value, since it is unboxed by
                    // this cast.
                    var l_TabPagePanel = (PBCfg.TabPagePanel)l_ListView.Tag;
                    if (e.KeyCode == Keys.Return)
                    {
                        if (

                          (l_TabPagePanel == PBCfg.TabPagePanel.Measurements |
                           l_TabPagePanel == PBCfg.TabPagePanel.Recorders |
                           l_TabPagePanel == PBCfg.TabPagePanel.Probes |
                           l_TabPagePanel == PBCfg.TabPagePanel.ProbesOptions)

                            )
                        {
                            // Return is turned into a synthetic left double click (click count 2),
                            // so it follows the same path as a mouse double click.
                            ListViewMouseDoubleClick(sender, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));

                            e.Handled = true;
                        }
                    }
                }

            }
            finally
            {
                // A handled key also has its KeyPress suppressed, so the control does not process
                // it further.
                if (e.Handled)
                {
                    e.SuppressKeyPress = true;
                }
            }
        }

        #endregion ListViewKeyDown

        #region ToReferenceDatabase


        /// <summary>
        /// Takes the rows pending for this panel, removes them from the pending set, then sends
        /// them to the reference database.
        /// </summary>
        internal void ToReferenceDatabaseAddedOrModifiedDataRows(PBCfg.TabPagePanel tabPagePanel, [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = -1)
        {

            var lListOfKeyValuePairs = VMPDB.GetToReferenceDatabaseDataRows(tabPagePanel);

            // added or modified record rows
            VMPDB.ClearToReferenceDatabaseDataRows(lListOfKeyValuePairs);

            ReferenceDatabase_.SendToReferenceDatabaseWithWait(lListOfKeyValuePairs);
        }

        /// <summary>
        /// Same clear-then-send sequence as above, but for a list of rows the caller has already
        /// collected.
        /// </summary>
        void ToReferenceDatabaseSelectionChangedDataRows(List<KeyValuePair<DataRow, bool?>> aListOfKeyValuePairs, [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = -1)
        {
            VMPDB.ClearToReferenceDatabaseDataRows(aListOfKeyValuePairs);

            ReferenceDatabase_.SendToReferenceDatabaseWithWait(aListOfKeyValuePairs);
        }

        /// <summary>
        /// Wraps one row into the pair list. The bool? flag is true for add or update, and
        /// ToReferenceDatabaseDataRows passes false for deleted rows.
        /// </summary>
        public void ToReferenceDatabaseSingleDataRow(DataRow dataRow, bool addOrUpdate = true, [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = -1)
        {

            var lListOfKeyValuePairs =
                new List<KeyValuePair<DataRow, bool?>>
                {
                    new KeyValuePair<DataRow, bool?> (dataRow,addOrUpdate)
                };

            VMPDB.ClearToReferenceDatabaseDataRows(lListOfKeyValuePairs);

            ReferenceDatabase_.SendToReferenceDatabaseWithWait(lListOfKeyValuePairs);
        }

        /// <summary>
        /// Pairs each row with whether it is not deleted. The array must not contain the same row
        /// twice, because ToDictionary throws on duplicate keys.
        /// </summary>
        public void ToReferenceDatabaseDataRows(DataRow[] dataRows, [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = -1)
        {
            var lListOfKeyValuePairs =
                dataRows
                .ToDictionary(v => v, v => (bool?)v.IsNotDeleted())
                .ToList();

            VMPDB.ClearToReferenceDatabaseDataRows(lListOfKeyValuePairs);

            ReferenceDatabase_.SendToReferenceDatabaseWithWait(lListOfKeyValuePairs);
        }

        #endregion ToReferenceDatabase

        #region DirtyMasterProjectFile
        /// <summary>
        /// Called from the finally blocks of the check handlers, so it runs even after their early
        /// returns.
        /// </summary>
        void DirtyMasterProjectFile() // all events raised will be discarded raised by the event IsNot Supressed
        {
            Component.Manager.WorkingProject.SetDirty(netProjectWatcherStatus.SUPPRESSED);

        }

        #endregion DirtyMasterProjectFile

        #region ProjectBrowserSaveAndReset

        /// <summary>
        /// With onlyIfGrouped set, nothing happens unless some grouping is active. Otherwise the
        /// working project data set is reset from the master database.
        /// </summary>
        public void ProjectBrowserSaveAndReset(bool onlyIfGrouped = false)
        {
            if (onlyIfGrouped && !IsAnyGroupingActive) return;

            Component.RefreshBrowser(ProjectBrowserSectionType.eWorkingProjectDataSet, ProjectBrowserActionType.Reset, VMPDB.DatabaseMaster);
        }

        #endregion ProjectBrowserSaveAndReset

        #region IfNoSelectionSelectMasterProjectRow
        /// <summary>
        /// Does nothing for a null tree. With no selection, it selects the master project row and
        /// scrolls to it. Otherwise it re-selects the remembered row and raises the
        /// selection-changed handling itself.
        /// </summary>
        void IfNoSelectionSelectMasterProjectRow(TreeListView aTreeListView)
        {
            // when no selection is the cases -- use the master row
            if (aTreeListView != null)
            {
                // means we dont have a selection
                if (aTreeListView.SelectedObjects.Count == 0)
                {
                    // in case of Getting Data failed or Getting Data of (DPC/BCK - Files, MLMProperties, ACE-Files)
                    // only - the tables may be missing ...
                    if (VMPDB.ViewModel.Tables.Count == 0) return;

                    // in case Tables are available the master row will be available too
                    var lDataRow =
                    VMPDB.ViewModel.Tables[Table.Projects.ToString()].Rows.
                    OfType<DataRow>().Where(x => PBCfg.IsMaster(x)).FirstOrDefault();
                    // Master Row - correct version(s)

                    // select the row in the tree-view at first
                    aTreeListView.SelectObject(lDataRow, true);

                    // we need to select the only selectable row (master files row - owner) assuming there is no selection,
                    // because the getappdatasets will raise a treeview selection-changed event and therefore update
                    // the listview-eval/setup/ace ...

                    // make sure the selected object will be visible
                    aTreeListView.EnsureModelVisible(lDataRow);

                    // Without this return, execution would fall through to re-selecting a
                    // remembered row that does not exist for this case.
                    return;
                }


                // select the remembered row selection
                aTreeListView.SelectObject(TreeViewSelection[aTreeListView], true);

                // for updating the secondary listview
                TreeViewSelectionChanged(aTreeListView, new EventArgs());

                // TreeViewSelectionChanged is called directly because the secondary list views
                // depend on it, as the comment above notes.
                return;
            }
        }
        #endregion IfNoSelectionSelectMasterProjectRow

        #region ListView (Events, Drag&Drop, Header/Item Check Event)

        /// <summary>
        /// Starts a drag with the left button only. The drag payload is the selected rows that are
        /// also checked. The dragged item's own row is recorded as the source even when it is not
        /// checked.
        /// </summary>
        void ListViewItemDrag(object sender, ItemDragEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left) return;


            var l_ListViewEvaluations = sender as FastDataListView;

            var lDragItem = e.Item as BrightIdeasSoftware.OLVListItem;

            if (lDragItem.Index != -1)
            {
                // A forced reset discards any exchange state left over from an earlier drag before
                // the new one is filled in.
                DragAndDropExchange.Reset(forceReset: true);

                DragAndDropExchange.DragDropSelectedAndCheckedItems =

                    l_ListViewEvaluations.SelectedObjects
                        .OfType<DataRowView>().Select(x => x.Row).Where(x => x.IsCheckedRow()).ToList();

                DragAndDropExchange.DragDropEffect = DragDropEffects.None;
                DragAndDropExchange.DragSource = DragSource.ListView;
                DragAndDropExchange.DragSourceDataRow = (lDragItem.RowObject as DataRowView).Row;
                DragAndDropExchange.DragSourceType = (DragAndDropExchange.DragSourceDataRow).Table.TableName;
                DragAndDropExchange.DropSinkType = String.Empty;

                // The payload is built by DragCollection from the checked, selected rows collected
                // above.
                mpNetDragDrop.CNetDrag.DoDragDrop(l_ListViewEvaluations, DragDropEffects.All, DragCollection(DragAndDropExchange.DragDropSelectedAndCheckedItems));

                // the drag event has been completed
                return;
            }
            else DragBoxFromMouseDown = Rectangle.Empty;
        }

        void ListViewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // On drop, the exchange is reset without force, unlike the forced reset at the start
            // of a drag.
            if (e.Action == DragAction.Drop)
            {
                DragAndDropExchange.Reset(forceReset: false);
            }
        }

        /// <summary>
        /// Reacts only to the Flags column's header check box. It sets every row in the view, not
        /// only the selected ones, to the new state, then updates the tree view and sends the
        /// panel's pending rows.
        /// </summary>
        void ListViewHeaderCheckBoxChanging(object sender, HeaderCheckBoxChangingEventArgs e)
        {
            if (e.Column.AspectName != ColumnsCommonlyUsed._Flags.ToString()) return;

            var l_ListViewEvaluations = sender as FastDataListView4ProjectBrowser;

            var l_NewCheckState = e.NewCheckState;

            try
            {
                // disable checking list items permanently
                l_ListViewEvaluations.Frozen = true;

                // The header text comes from HeaderCheckState, keyed by the new check state.
                ListViewHeaderCheckBox(e.Column, l_NewCheckState);
                var l_ListOfDataRows = ListViewSetCheckStateOfAllDataRows(l_ListViewEvaluations, l_NewCheckState);
                // The returned list holds every row of the view, so this exit is taken only when
                // the view has no rows. The finally block still runs.
                if (l_ListOfDataRows.Any() == false) return; // early exit if actually nothing was echanged

                ListViewUpdateTreeView(l_ListOfDataRows, l_NewCheckState);

                ToReferenceDatabaseAddedOrModifiedDataRows((PBCfg.TabPagePanel)l_ListViewEvaluations.Tag);

            }
            finally
            {

                // Unfrozen in finally so the view stays usable even if updating the tree or
                // sending rows throws.
                l_ListViewEvaluations.Frozen = false;

                // dirty project file - which actually does nothing
                // because in this case the events will be discarded
                DirtyMasterProjectFile();
            }
        }

        void ListViewHeaderCheckBox(OLVColumn aColumn, CheckState aCheckState)
        {
            aColumn.Text = HeaderCheckState[aCheckState];
        }

        /// <summary>
        /// Takes the clicked item's check state. Only when that item is selected is the same state
        /// applied to all selected rows and propagated to the tree view. The header check box is
        /// cleared, the view is re-sorted by the hot column if needed, and the pending rows are
        /// sent.
        /// </summary>
        public void ListViewItemChecked(object sender, ItemCheckedEventArgs e)
        {
            var l_ListViewWorkspaces = sender as FastDataListView;


            var l_ListViewItemCheckState = ((OLVListItem)e.Item).CheckState;

            try
            {
                // disable checking list items permanently
                l_ListViewWorkspaces.Frozen = true;

                // Focus moves to the item whose check box changed.
                l_ListViewWorkspaces.FocusedItem = e.Item;

                // checked
                if (e.Item.Selected)
                {
                    ListViewUpdateTreeView(ListViewSetCheckStateOfSelectedDataRows(l_ListViewWorkspaces, l_ListViewItemCheckState), l_ListViewItemCheckState);
                }

                // since we are unchecking by item checked and header is unchecked
                ListViewSetCheckStateOfHeaderCheckBox(l_ListViewWorkspaces, false);

                // HotColumnIndex is the column under the mouse, which is used as the sort column
                // here.
                var l_OLVColumn = l_ListViewWorkspaces.GetColumn(l_ListViewWorkspaces.HotColumnIndex);
                // apparently..., we still can sort by check changing
                ListViewSortIfRequired(l_ListViewWorkspaces, l_OLVColumn);

                // Sends the rows the panel has queued as added or modified.
                ToReferenceDatabaseAddedOrModifiedDataRows((PBCfg.TabPagePanel)l_ListViewWorkspaces.Tag);
            }
            finally
            {
                l_ListViewWorkspaces.Frozen = false;

                // dirty project file - which actually does nothing
                // because in this case the events will be discarded
                DirtyMasterProjectFile();
            }
        }

        /// <summary>
        /// Collects the rows behind every object in the view, not only the visible or selected
        /// ones.
        /// </summary>
        static List<DataRow> ListViewSetCheckStateOfAllDataRows(FastDataListView fdlv, CheckState aCheckState)
        {
            return

                ListViewSetCheckStateOfDataRows(
                fdlv.Objects.OfType<DataRowView>().Select(x => x.Row).ToList(),
                aCheckState);
        }

        /// <summary>
        /// Same as the all-rows variant, restricted to the selected objects.
        /// </summary>
        static List<DataRow> ListViewSetCheckStateOfSelectedDataRows(FastDataListView fdlv, CheckState aCheckState)
        {
            return

                ListViewSetCheckStateOfDataRows(
                fdlv.SelectedObjects.OfType<DataRowView>().Select(x => x.Row).ToList(),
                aCheckState);
        }

        /// <summary>
        /// Only rows whose state differs are changed, but the whole input list is returned. For
        /// example, with three rows of which one is already checked, checking calls CheckStateSet
        /// twice and returns all three rows.
        /// </summary>
        static List<DataRow> ListViewSetCheckStateOfDataRows(List<DataRow> aListOfDataRows, CheckState aCheckState)
        {
            aListOfDataRows
                .Where(x => x.CheckStateGet() != aCheckState)
                .ToList()
                .ForEach(x => x.CheckStateSet(aCheckState));
            return aListOfDataRows;
        }
        #endregion ListView (Events, Drag&Drop, Header/Item Check Event)

        #region TreeView properties per department (aggregated from ListViews with the respective TreeViewBindings)

        /// <summary>
        /// Maps the changed list rows onto the rows the tree view tracks, then hands them to the
        /// tree view. The first row decides the table, id column and parent relation for all rows,
        /// so every row must come from one table. Setups-type rows are passed through unchanged.
        /// </summary>
        static void ListViewUpdateTreeView(List<DataRow> aListOfDataRows, CheckState aCheckState)
        {
            if (aListOfDataRows.Any() == false) return; // early exit because event (un)checking headerbox raised

            //
            // get information about associated isTreeViewTableType
            //

            var lFirstDataRow = aListOfDataRows.First();

            // The table of the first row decides how the rows are mapped to tree rows.
            string lDataTableName =lFirstDataRow.Table.TableName;

            // Recorder rows are later swapped for their group-member rows.
            bool lIsDataRowInTableRecorders = (lDataTableName == Table.Recorders.ToString());

            // id, primary key or measurementsid
            int lIdOrdinal = -1;

            List<string> lIds = null;

            if (PBCfg.IsASetupsTable(lFirstDataRow))
            {
                // primary keys
                lIdOrdinal = PBCfg.ColumnOrdinalId(lFirstDataRow);
                // Distinct string ids only; any non-string id value is dropped by OfType<String>.
                lIds = aListOfDataRows.Select(x => x[lIdOrdinal]).OfType<String>().Distinct().ToList();
            }
            else
            {
                // Workspaces, probes and Setups use their own id column. Other tables use their
                // workspace, recorder or setup id column, which points at the parent row.
                lIdOrdinal = ((lDataTableName == Table.Workspaces.ToString()) | (lDataTableName == Table.probes.ToString()) | (lDataTableName == Table.Setups.ToString()))
                                 ? PBCfg.ColumnOrdinalId(lFirstDataRow)
                                 : PBCfg.ColumnOrdinalOfWorkspaceIdOrRecorderIdOrSetupId(lFirstDataRow);

                // ids recorders(id) or workspaces(modelid) or setups(id) or acefiles(wid)
                lIds = aListOfDataRows.Select(x => x[lIdOrdinal]).OfType<String>().Distinct().ToList();

                // filter among the parent rows(using the parent-child table relation)
                // note:
                //
                //  either (_workspace_or_recorder_name_id) must be remapped, or
                //  client side of coding must deal with (_names vs _names_id)

                // parentrow's id, first row dummy in tag ???
                var lDataRowParent = lFirstDataRow.GetParentRow(PBCfg.GetParentDataRelation(lFirstDataRow, 0));

                // The first row must have a parent row through the first parent relation, since
                // its table is read here.
                var lDataTableParent = lDataRowParent.Table;

                // Recorders and projects parents are matched on their primary key, other parents
                // on their workspace id.
                int lIdParentOrdinal =
                     (PBCfg.IsARecordersDataTable(lDataTableParent) ||
                     PBCfg.IsAProjectsDataTable(lDataTableParent)) ?
                     PBCfg.ColumnOrdinalPrimaryKey(lDataTableParent) :
                     PBCfg.ColumnOrdinalWorkspaceId(lDataTableParent);

                // Replaces the list with the non-deleted parent rows whose id appears in lIds. For
                // example, two measurement rows both carrying id R1 become the single parent row
                // R1.
                aListOfDataRows =

                    lDataTableParent.Rows.OfType<DataRow>()

                  .Where(x => x.IsNotDeleted())
                  .Where(x => lIds.Contains<object>(x[lIdParentOrdinal]))
                  .ToList();


                //
                // note:
                // since table measurementsdata has no unique name
                // the listview cannot be used for filtering listview rows of measurementsid's
                // since workspace-id + measurements-id are the (unique) primary keys
                // the measurements-id's alone are no unique keys

                if (PBCfg.IsASubWorkspaceDataTable(lDataTableParent))
                {
                    // the name of the basetable (listview name for filtering)
                    aListOfDataRows =
                        aListOfDataRows
                      .Where(x => x.IsNameOfBaseTable(lDataTableName))
                      .ToList();
                }


                //
                // checkbox checking group-members(has to be refereshed because it re-bounds to members listviews only by column index 0)
                if (lIsDataRowInTableRecorders)
                {
                    // The relation to the group-members table is found by child table name; if
                    // none exists, the parent rows are kept as they are.
                    var lDataRelationGroupMembers =

                        lDataTableParent.ChildRelations.OfType<DataRelation>()
                        .Where(x => x.ChildTable.TableName == Table.groupmembers.ToString()).FirstOrDefault();

                    if (lDataRelationGroupMembers != null)
                    {
                        // this includes workspaces and evaluations therefore go split them up (as missing rows will remain unchecked)
                        foreach (var lDataRow in aListOfDataRows.ToList())
                        {
                            // Only member rows with a non-null group id count as group members.
                            var ldataRowsGroupMembers =
                                    lDataRow.GetChildRows(lDataRelationGroupMembers)
                                    .Where(x => (x.ColumnValueAsObject(_GroupsColumns._Id.ToString()) != System.DBNull.Value))
                                    .ToList();

                            // Iterating over a copy lets the list be changed inside the loop.
                            // Member rows added at the end are not visited again.
                            if (ldataRowsGroupMembers.Any())
                            {
                                aListOfDataRows.Remove(lDataRow);
                                aListOfDataRows.AddRange(ldataRowsGroupMembers);
                            }
                        }
                    }
                }
            }

            // The mapped rows go to the tree view through the static Instance, which is why this
            // method can be static.
            Instance.TreeViewUpdateOnListViewCheckBoxChanging(aListOfDataRows);
        }
        #endregion TreeView Projection
    }
}
