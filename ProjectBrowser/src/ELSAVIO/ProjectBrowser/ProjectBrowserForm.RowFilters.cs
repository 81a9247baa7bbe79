/*
 * Keeps the project browser's list views in step with the tree and with drag-and-drop. A tree
 * selection goes through ListViewDataViewRowFilter, which looks up a filter builder in
 * RowFilterActions for the tree panel and table. The builder returns a pair of DataView row
 * filters: Item1 goes to the related list views and Item2 to the RecorderChannels view. Each
 * filter ends with the deleted-flag test, so the recycle bin tab shows only deleted rows and every
 * other tab only non-deleted ones. Header check boxes and tab captions are then recomputed from
 * the visible rows. The drop-sink checks read the drag state shared in DragAndDropExchange and
 * store the chosen sink id there for the drop that follows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.Common.DerivedClasses;
using CALDAZA.SOLROTOR.DragAndDropXCOM;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using static ELSAVIO.Common.Database.ColumnsCommonlyUsed;
using static ELSAVIO.Common.Database.Table;
using OLVListItem = BrightIdeasSoftware.OLVListItem;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ELSAVIO.ProjectBrowser {
    public partial class ProjectBrowserForm : Form {

        /// <summary>
        /// Returns early when the view has no _Flags column, no data source or no rows. The header
        /// state comes only from rows on the current side of the recycle bin. With
        /// doNothingIfChecked set, a header that is already checked is left as it is.
        /// </summary>
        void ListViewSetCheckStateOfHeaderCheckBox(FastDataListView aFastDataListView, bool doNothingIfChecked = false) {
            OLVColumn olvColumn = ((IEnumerable)((ObjectListView)aFastDataListView).Columns).OfType<OLVColumn>().Where(delegate (OLVColumn x) {
                return x.Name == _Flags.ToString();
            }).FirstOrDefault();
            if (olvColumn == null || aFastDataListView.DataSource == null)
                return;
            if (doNothingIfChecked && olvColumn.HeaderCheckState == CheckState.Checked)
                return;
            // The recycle bin is detected by comparing the tree tag with its panel. This
            // decides whether deleted or non-deleted rows count toward the header.
            bool showingRecycleBin = TagSelectedTree == TabPagePanel.RecycleBin;
            TabPagePanel tabPagePanel = (TabPagePanel)((Control)aFastDataListView).Tag;
            // Rows are taken from the view's Objects as DataRowViews, so this follows the rows the
            // view was given, not the items drawn on screen.
            List<DataRow> listOfDataRows = Enumerable.ToList(Enumerable.Select(Enumerable.OfType<DataRowView>(((ObjectListView)aFastDataListView).Objects), x => x.Row));
            if (!listOfDataRows.Any())
                return;
            bool anyChecked;
            bool anyUnchecked;
            if (showingRecycleBin) {
                anyChecked = listOfDataRows.Where(delegate (DataRow x) {
                    return PBCfg.IsDeleted(x);
                }).Any(delegate (DataRow x) {
                    return PBCfg.IsCheckStateChecked(x);
                });
                anyUnchecked = listOfDataRows.Where(delegate (DataRow x) {
                    return PBCfg.IsDeleted(x);
                }).Any(delegate (DataRow x) {
                    return PBCfg.IsCheckStateUnchecked(x);
                });
            }
            else {
                anyChecked = listOfDataRows.Where(delegate (DataRow x) {
                    return PBCfg.IsNotDeleted(x);
                }).Any(delegate (DataRow x) {
                    return PBCfg.IsCheckStateChecked(x);
                });
                anyUnchecked = listOfDataRows.Where(delegate (DataRow x) {
                    return PBCfg.IsNotDeleted(x);
                }).Any(delegate (DataRow x) {
                    return PBCfg.IsCheckStateUnchecked(x);
                });
            }
            // Both states present gives Indeterminate, only checked gives Checked, and anything
            // else gives Unchecked. For example, three counted rows with states checked, checked,
            // unchecked give Indeterminate. If no row passes the deleted test, both flags stay
            // false and the header becomes Unchecked.
            olvColumn.HeaderCheckState = (anyUnchecked & anyChecked) ? CheckState.Indeterminate : (anyChecked ? CheckState.Checked : CheckState.Unchecked);
            ListViewHeaderCheckBox(olvColumn, olvColumn.HeaderCheckState);
        }

        /// <summary>
        /// Finds the list view from the tab page panel of the row's data source. A null row or a
        /// panel with no view is ignored.
        /// </summary>
        public void ListViewSetCheckStateOfHeaderCheckBox(DataRow aDataRow, bool doNothingIfChecked = false) {
            if (aDataRow == null)
                return;
            FastDataListView listView = Cfg.TabPagePanelFastDataListView(PBCfg.GetTabPagePanelOfDataSource(aDataRow));
            if (listView == null)
                return;
            ListViewSetCheckStateOfHeaderCheckBox(listView, doNothingIfChecked);
        }

        /// <summary>
        /// Refreshes the header box of every tab and skips tabs whose view has no items. Each tab
        /// page must hold its FastDataListView as its first control.
        /// </summary>
        void ListViewSetCheckStateOfHeaderCheckBox() {
            for (int index = 0; index < ((TabControl)tabControlListViews).TabPages.Count; ++index) {
                FastDataListView aFastDataListView = (FastDataListView)((TabControl)tabControlListViews).TabPages[index].Controls[0];
                if (((ObjectListView)aFastDataListView).Items.Count >= 1) {
                    DataRow aDataRow = ((DataRowView)((OLVListItem)((ObjectListView)aFastDataListView).Items[0]).RowObject).Row;
                    ListViewSetCheckStateOfHeaderCheckBox(aFastDataListView);
                }
            }
        }
        /// <summary>
        /// Sets the tab caption to the header text followed by "( selected / total )", for example
        /// "Projects ( 2 / 10 )". An empty view shows only the header text, and a null
        /// SelectedObjects counts as zero selected.
        /// </summary>
        void ListViewRatioSelectedToAllRows(FastDataListView fdlv) {
            if (!(fdlv != null && fdlv.Tag != null))
                return;
            TabPagePanel key = (TabPagePanel)((Control)fdlv).Tag;
            int itemCount = ((ObjectListView)fdlv).GetItemCount();
            int num = ((ObjectListView)fdlv).SelectedObjects == null ? 0 : ((ObjectListView)fdlv).SelectedObjects.Count;
            string str = PBCfg.ListViewHeader(key);
            Cfg.TabPage(key).Text = itemCount == 0 ? str : string.Format("{0} ( {1} / {2} )", str, num, itemCount);
        }
        /// <summary>
        /// Each tab page is invalidated after its caption changes, and the tab control is
        /// invalidated last so the new captions are repainted.
        /// </summary>
        void ListViewsRatioSelectedToAllRows() {
            foreach (KeyValuePair<TabPagePanel, FastDataListView> keyValuePair in Cfg.TabPagePanelFastDataListView()) {
                ListViewRatioSelectedToAllRows(keyValuePair.Value);
                Cfg.TabPage(keyValuePair.Key).Invalidate();
            }
            ((Control)tabControlListViews).Invalidate();
        }

        /// <summary>
        /// Only the view that becomes visible updates the selection state, so hiding a view leaves
        /// TagSelectedList and TagSelectedTable unchanged.
        /// </summary>
        private void ListViewVisibleChanged(object sender, EventArgs e) {
            FastDataListView aFastDataListView = sender as FastDataListView;
            if (!((Control)aFastDataListView).Visible)
                return;
            TagSelectedList = (TabPagePanel)((Control)aFastDataListView).Tag;
            TagSelectedTable = PBCfg.GetDataSourceOfListView(TagSelectedList);
        }

        /// <summary>
        /// Ignores the rows it is given. Item1 filters on the deleted flag alone, and Item2 is
        /// empty.
        /// </summary>
        static Tuple<string, string> FilterRemove(List<DataRow> aListOfDataRow) {
            string first = FilterFlagsDeleted;
            string second = string.Empty;
            return new Tuple<string, string>(first, second);
        }

        /// <summary>
        /// Each part falls back to FilterMatchingNothing when its id list is empty, so an empty
        /// selection does not produce an "in" clause with no values.
        /// </summary>
        static Tuple<string, string> FilterProjects(List<DataRow> aListOfDataRow) {
            List<string> workspaceIdsOfProjects = PBCfg.GetWorkspaceIdsOfProjects(aListOfDataRow);
            List<string> projectsOfProjects = PBCfg.GetRecorderIdsOfProjects(aListOfDataRow);
            string f = workspaceIdsOfProjects.Any() ? string.Format("{0} in {1} and {2}", _WorkspaceId, workspaceIdsOfProjects.CreateParameterForWhereInOrNotInCondition(), FilterFlagsDeleted) : FilterMatchingNothing;
            string s = projectsOfProjects.Any() ? string.Format("{0} in {1} and {2}", _RecorderId, projectsOfProjects.CreateParameterForWhereInOrNotInCondition(), FilterFlagsDeleted) : FilterMatchingNothing;
            return new Tuple<string, string>(f, s);
        }
        /// <summary>
        /// Only the first row is read, so the list must not be empty. Item2 is null.
        /// </summary>
        static Tuple<string, string> FilterProjectGeometries(List<DataRow> aListOfDataRow) {
            string idOfProject = PBCfg.GetIdOfProject(aListOfDataRow.First());
            string firstPart = idOfProject != null ? string.Format("{0} = '{1}' and {2}", _ProjectId, idOfProject, FilterFlagsDeleted) : FilterMatchingNothing;
            return new Tuple<string, string>(firstPart, null);
        }

        /// <summary>
        /// Unlike the recorder part, the workspace part has no fallback, so an empty id list still
        /// goes into the "in" clause.
        /// </summary>
        static Tuple<string, string> FilterWorkspaces(List<DataRow> aListOfDataRow) {
            List<string> workspaceIds = PBCfg.GetWorkspaceIds(aListOfDataRow);
            List<string> recorderIdsOfWorkspaces = PBCfg.GetRecorderIdsOfWorkspaces(aListOfDataRow);
            string f = string.Format("{0} in {1} and {2}", _WorkspaceId, workspaceIds.CreateParameterForWhereInOrNotInCondition(), FilterFlagsDeleted);
            string s = recorderIdsOfWorkspaces.Any() ? string.Format("{0} in {1} and {2}", _RecorderId, recorderIdsOfWorkspaces.CreateParameterForWhereInOrNotInCondition(), FilterFlagsDeleted) : FilterMatchingNothing;
            return new Tuple<string, string>(f, s);
        }

        /// <summary>
        /// Computes floor(Flags / aFlag) % 2 in DataView expression syntax and compares it with 1
        /// or 0. For a power-of-two aFlag, this tests that single bit. Example: Flags = 1536 and
        /// aFlag = 1024 give 1536 % 1024 = 512, then (1536 - 512) / 1024 = 1, and 1 % 2 = 1, so the
        /// bit counts as set.
        /// </summary>
        static string FilterFlags(ulong aFlag, bool ifFlagSetThenTrue = true) {
            return string.Format("Convert(({0} - {0} % {1}) / {1}, 'System.Int64') % 2 = {2}", _Flags, aFlag, ifFlagSetThenTrue ? 1 : 0);
        }

        /// <summary>
        /// The sub-workspace rows are first mapped to their workspace rows, and the workspace
        /// filter is applied to those.
        /// </summary>
        static Tuple<string, string> FilterSubWorkspaces(List<DataRow> aListOfDataRow) {
            return FilterWorkspaces(PBCfg.GetWorkspacesOfSubWorkspaces(aListOfDataRow));
        }

        /// <summary>
        /// Item1 is the workspace filter over the rows' workspaces. Item2 limits the
        /// RecorderChannels view to the rows' own recorder ids.
        /// </summary>
        static Tuple<string, string> FilterRecorderChannels(List<DataRow> aListOfDataRoww) {
            Tuple<string, string> workspaceIds = FilterWorkspaces(PBCfg.GetWorkspaceDataRows(aListOfDataRoww));
            List<string> recorderIds = PBCfg.GetRecorderIds(aListOfDataRoww);
            string item = workspaceIds.Item1;
            string f = string.Format("{0} in {1} and {2}", _RecorderId, recorderIds.CreateParameterForWhereInOrNotInCondition(), FilterFlagsDeleted);
            return new Tuple<string, string>(item, f);
        }

        /// <summary>
        /// The rows must come from a single group. The foreign-key column name is taken from the
        /// first distinct value. Each row's _WorkspaceId is used to find rows in the _Groups table
        /// by primary key, and those rows give the workspace ids. For each workspace id, one clause
        /// is built: "(WorkspaceId = 'w' and &lt;key column&gt; in (names) and &lt;deleted
        /// test&gt;)". The clauses are joined with "or". If no workspace id is found, Item1 is an
        /// empty string.
        /// </summary>
        internal static Tuple<string, string> FilterGroups(List<DataRow> aListOfDataRow) {
            DataTableCollection tables = aListOfDataRow.First().Table.DataSet.Tables;

            DataTable dataTable = tables[Table._Groups.ToString()];
            string str1 = aListOfDataRow.Select(x => PBCfg.ColumnValueAsString(x, _GroupsColumns._FOREIGN_KEY.ToString())).Distinct().First();
            List<string> aListOfSubWorkspaceIds = aListOfDataRow.Select(x => PBCfg.ColumnValueAsString(x, _GroupsColumns._WorkspaceId.ToString())).Distinct().ToList();
            List<string> listOfWorkspaceIds = ((IEnumerable)dataTable.Rows).OfType<DataRow>().Where(x => aListOfSubWorkspaceIds.Contains(PBCfg.ColumnValuePrimaryKey(x))).Select(x => PBCfg.ColumnValueWorkspaceId(x)).ToList();
            var stringList = new List<string>();
            foreach (var aWorkspaceId in listOfWorkspaceIds) {
                // Names are gathered from the rows whose _WorkspaceId equals the looked-up
                // workspace id. Each name becomes one value of the "in" list for that clause.
                var str3 = aListOfDataRow.Where(x => (string)x[_WorkspaceId.ToString()] == aWorkspaceId).Select(x => PBCfg.ColumnValueName(x)).Distinct().ToList();
                var str4 = string.Format("({0} = '{1}' and {2} in {3} and {4})", _WorkspaceId, aWorkspaceId, str1, str3.CreateParameterForWhereInOrNotInCondition(), FilterFlagsDeleted);
                stringList.Add(str4);
            }

            var str5 = string.Join(" or ", stringList);
            return new Tuple<string, string>(str5, FilterMatchingNothing);
        }


        /// <summary>
        /// Builders use this in place of an id filter when they have no ids to filter on.
        /// </summary>
        static string FilterMatchingNothing {
            get {
                return string.Format("{0} % 2 = 1", _ProjectId);
            }
        }

        /// <summary>
        /// Reads TagSelectedTree each time, so the same builder gives "bit set" on a recycle bin
        /// tab and "bit clear" elsewhere.
        /// </summary>
        static string FilterFlagsDeleted {
            get {
                return FilterFlags(1024UL, PBCfg.IsARecycleBinTab(TagSelectedTree));
            }
        }

        void ListViewDataViewRowFilter(TreeListView aTreeListView, DataRow aDataRow) {
            ListViewDataViewRowFilter(aTreeListView, new List<DataRow>() {
                aDataRow
            });
        }

        /// <summary>
        /// The filter is looked up under the first row's table. Sub-workspace rows are replaced by
        /// their workspace rows and looked up as Workspaces. If the tree panel or table has no
        /// entry in RowFilterActions, nothing changes.
        /// </summary>
        void ListViewDataViewRowFilter(TreeListView aTreeListView, List<DataRow> aListOfDataRows) {
            if (!(aTreeListView != null && aListOfDataRows != null && aListOfDataRows.Any()))
                return;
            DataRow aListOfDataRow1 = aListOfDataRows.First();
            Table tableEnum = PBCfg.TableEnum(aListOfDataRow1);
            List<DataRow> aListOfDataRow2 = aListOfDataRows;
            if (PBCfg.IsASubWorkspaceDataTable(tableEnum)) {
                tableEnum = Workspaces;
                aListOfDataRow2 = Enumerable.ToList(Enumerable.Select(aListOfDataRows, x => PBCfg.GetWorkspaceDataRow(x)));
            }
            TabPagePanel key = (TabPagePanel)((Control)aTreeListView).Tag;
            if (!RowFilterActions.ContainsKey(key) || !RowFilterActions[key].ContainsKey(tableEnum))
                return;
            Tuple<string, string> rowFilter = RowFilterActions[key][tableEnum](aListOfDataRow2);
            ListViewSetDataViewRowFilter(key, tableEnum, rowFilter);
            // The table to show is chosen separately from the filter table. A sub-workspace row
            // shows its base table, a group row shows its foreign table, and a recorder row shows
            // Recorders. The header check boxes are refreshed through the callback for the views
            // that are shown.
            if (PBCfg.IsASubWorkspaceDataTable(aListOfDataRow1)) {
                tableEnum = PBCfg.TableEnum(PBCfg.ColumnValueNameOfBaseTable(aListOfDataRow1));
            }
            else if (PBCfg.IsAGroupDataTable(aListOfDataRow1)) {
                tableEnum = PBCfg.TableEnum(PBCfg.ColumnValueAsString(aListOfDataRow1, _GroupsColumns._FOREIGN_TABLE.ToString()));
            }
            else if (PBCfg.IsARecordersDataTable(aListOfDataRow1)) {
                tableEnum = Recorders;
            }
            else {
                tableEnum = PBCfg.TableEnum(aListOfDataRow1);
            }
            Cfg.TabPagePanelsListViewShow(tabControlListViews, TagSelectedTree, tableEnum, new Action<FastDataListView, bool>(ListViewSetCheckStateOfHeaderCheckBox));
        }

        /// <summary>
        /// Views with no data source or an empty table keep their current filter. Only the
        /// RecorderChannels view takes Item2, and every other related view takes Item1.
        /// </summary>
        void ListViewSetDataViewRowFilter(TabPagePanel aTreeViewTabPagePanel, Table aTable, Tuple<string, string> rowFilter) {
            foreach (FastDataListView aDataListView in Cfg.TreeViewRowTabPagePanelRelatedListViews(aTreeViewTabPagePanel, aTable)) {
                if (aDataListView.DataSource != null && (aDataListView.DataSource as DataView).Table.Rows.Count != 0)
                    (aDataListView.DataSource as DataView).RowFilter = ((TabPagePanel)((Control)aDataListView).Tag != TabPagePanel.RecorderChannels ? rowFilter.Item1 : rowFilter.Item2);
            }
        }

        private CALDAZA.SOLROTOR.DragAndDropXCOM.DragAndDropXDOM DragAndDropXDOM { get; set; }

        private Rectangle DragBoxFromMouseDown { get; set; }

        private string GroupTableName { get; set; }

        /// <summary>
        /// A drag is considered when its source type is listed for its source in
        /// DragSourceDropSinkRelations_, or when it comes from outside. The sink must be a master
        /// row and not the dragged row itself. Tree and external drags check the single source row.
        /// List drags check the selected and checked items. Any exception is logged and gives
        /// false.
        /// </summary>
        public bool IsValidDropSink(DataRow aDropSinkDataRow) {
            if (DragAndDropExchange.DragSourceType != null && DragSourceDropSinkRelations_[DragAndDropExchange.DragSource].Keys.Contains(DragAndDropExchange.DragSourceType) || DragAndDropExchange.DragSource == DragSource.Extern) {
                try {
                    if (!PBCfg.IsMaster(aDropSinkDataRow) || object.Equals(aDropSinkDataRow, DragAndDropExchange.DragSourceDataRow))
                        return false;
                    if (DragAndDropExchange.DragSource == DragSource.TreeView || DragAndDropExchange.DragSource == DragSource.Extern)
                        return IsValidDropSinkParent(aDropSinkDataRow);
                    else
                        return IsValidDropSinkParent(aDropSinkDataRow, DragAndDropExchange.DragDropSelectedAndCheckedItems);
                } catch (Exception ex) {
                    Logger.Error(ex, 100, "IsValidDropSink");
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when there is no sink, or when a non-external drag has no source row. The
        /// sink's effective table name must be allowed for this source and type. When it is, the
        /// sink id is stored for the drop: the workspace id for sub-workspace and group rows, and
        /// the primary key otherwise.
        /// </summary>
        private bool IsValidDropSinkParent(DataRow aDropSinkDataRow) {
            if (DragAndDropExchange.DragSource != DragSource.Extern && DragAndDropExchange.DragSourceDataRow == null || aDropSinkDataRow == null)
                return false;
            if (DragAndDropExchange.DragSource == DragSource.Extern && aDropSinkDataRow == null)
                return false;
            if (DragSourceDropSinkRelations_[DragAndDropExchange.DragSource][DragAndDropExchange.DragSourceType].Contains(GetDragSourceOrDropSinkTableName(aDropSinkDataRow))) {
                DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow = PBCfg.IsASubWorkspaceDataTable(aDropSinkDataRow) || PBCfg.IsAGroupDataTable(aDropSinkDataRow) ? PBCfg.ColumnValueWorkspaceId(aDropSinkDataRow) : PBCfg.ColumnValuePrimaryKey(aDropSinkDataRow);
                // A copy or an external drag is always accepted. A move is accepted only when the
                // sink and the source belong to different workspace rows.
                if ((DragAndDropExchange.DragDropEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                    return true;
                if (DragAndDropExchange.DragSource == DragSource.Extern)
                    return true;
                DataRow workspaceDataRow1 = PBCfg.GetWorkspaceDataRow(aDropSinkDataRow);
                DataRow workspaceDataRow2 = PBCfg.GetWorkspaceDataRow(DragAndDropExchange.DragSourceDataRow);
                return workspaceDataRow1 != workspaceDataRow2;
            }
            return false;
        }

        /// <summary>
        /// Recorder rows cannot be dropped onto a recorder row. For a group sink, only source rows
        /// already in that group are kept, and the sink becomes the group's parent row through its
        /// first parent relation. The checks after that use this parent row.
        /// </summary>
        private bool IsValidDropSinkParent(DataRow aDropSinkDataRow, List<DataRow> aListOfDataRows) {
            if (aDropSinkDataRow == null || aListOfDataRows == null || !aListOfDataRows.Any())
                return false;
            if (PBCfg.IsARecordersDataTable(aListOfDataRows.First()) && PBCfg.IsARecordersDataTable(aDropSinkDataRow))
                return false;
            if (PBCfg.IsAGroupDataTable(aDropSinkDataRow)) {
                aListOfDataRows = MakeListOfSourceDataRowsCompatibleWithDropSink(aDropSinkDataRow, aListOfDataRows);
                if (!aListOfDataRows.Any())
                    return false;
                aDropSinkDataRow = aDropSinkDataRow.GetParentRow(PBCfg.GetParentDataRelation(aDropSinkDataRow, 0));
            }
            DataTable table = aDropSinkDataRow.Table;
            DataRow aListOfDataRow = aListOfDataRows.First();
            // The source rows must have a _WorkspaceId column. The drop is valid if any row lies
            // outside the sink's workspace, or if the effect includes Copy. Example: sources in
            // workspaces w1 and w2 with sink w1 leave w2 after Except, which gives true.
            if (DragSourceDropSinkRelations_[DragAndDropExchange.DragSource][DragAndDropExchange.DragSourceType].Contains(GetDragSourceOrDropSinkTableName(aDropSinkDataRow)) && PBCfg.HasAColumn(aListOfDataRow, _WorkspaceId)) {
                DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow = PBCfg.IsASubWorkspaceDataTable(table) ? PBCfg.ColumnValueWorkspaceId(aDropSinkDataRow) : PBCfg.ColumnValuePrimaryKey(aDropSinkDataRow);
                int oWorkspaceId = PBCfg.ColumnOrdinalWorkspaceId(aListOfDataRow);
                return aListOfDataRows.Select(x => (string)x[oWorkspaceId]).Except(new string[1] {
          DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow
        }).Distinct().ToList().Any() || (DragAndDropExchange.DragDropEffect & DragDropEffects.Copy) == DragDropEffects.Copy;
            }
            if (PBCfg.HasAColumn(aListOfDataRow, _ProjectId) && PBCfg.IsAProjectsDataTable(table)) {
                Logger.Warn("Not Implemnented");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Finds the source column named by the group's foreign-key value. Only source rows whose
        /// value there, as text, equals the group's name are kept. The column ordinal comes from
        /// the first row, so all rows must share its table layout.
        /// </summary>
        private List<DataRow> MakeListOfSourceDataRowsCompatibleWithDropSink(DataRow aGroupDataRow, List<DataRow> aListOfDataRows) {
            int oGroupName = PBCfg.ColumnOrdinalName(aGroupDataRow);
            int oGroupColumn = PBCfg.ColumnOrdinal(PBCfg.ColumnValueAsString(aGroupDataRow, _GroupsColumns._FOREIGN_KEY.ToString()), aListOfDataRows.First());
            return aListOfDataRows.Where(x => {
                if (x[oGroupColumn].ToString() == aGroupDataRow[oGroupName].ToString())
                    return true;

                return false;
            }).ToList();
        }

        /// <summary>
        /// Maps sub-workspace and group rows to the table they represent, so that the relation
        /// lookups compare real table names.
        /// </summary>
        private string GetDragSourceOrDropSinkTableName(DataRow aDataRow) {
            if (PBCfg.IsASubWorkspaceDataTable(aDataRow))
                return PBCfg.ColumnValueNameOfBaseTable(aDataRow);
            if (PBCfg.IsAGroupDataTable(aDataRow))
                return PBCfg.ColumnValueAsString(aDataRow, _GroupsColumns._FOREIGN_TABLE.ToString());
            return aDataRow.Table.TableName;
        }

        /// <summary>
        /// Uses the same id rule as the sink id stored in IsValidDropSinkParent: the workspace id
        /// for sub-workspace and group rows, and the primary key otherwise.
        /// </summary>
        private string GetDragSourceIdOfWorkspace(DataRow aDataRow) {
            if (PBCfg.IsASubWorkspaceDataTable(aDataRow) || PBCfg.IsAGroupDataTable(aDataRow))
                return PBCfg.ColumnValueWorkspaceId(aDataRow);
            return PBCfg.ColumnValuePrimaryKey(aDataRow);
        }
    }
}
