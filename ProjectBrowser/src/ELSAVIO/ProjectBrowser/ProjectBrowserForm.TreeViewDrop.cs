#region Project NameSpaces
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.DragAndDropXCOM;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using ELSAVIO.ProjectBrowser.Services.VibMeasApplication;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

#endregion NameSpaces

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// main form
    /// </summary>
    public partial class ProjectBrowserForm : Form
    {
        /// <summary>
        /// Decides the effect from the drag source and the dragged rows. An external source returns
        /// its stored effect before any row check. An empty or null row list gives None. List-view
        /// drags depend on whether the rows are master rows. Tree drags depend on how many
        /// workspaces the rows come from.
        /// </summary>
        private static DragDropEffects GetBasicDragDropEffect()
        {
            DragDropEffects result = DragDropEffects.None;
            List<DataRow> aListOfSourceDataRows = DragAndDropExchange.DragDropSelectedAndCheckedItems;
            // ModifierKeys is read on each call, so pressing or releasing Ctrl mid-drag changes
            // the result on the next TreeViewCanDrop call.
            bool isControlKey = (ModifierKeys & Keys.Control) == Keys.Control;
            if (DragAndDropExchange.DragSource == DragSource.Extern)
            {
                return DragAndDropExchange.DragDropEffectExtern;
            }
            if (aListOfSourceDataRows == null || aListOfSourceDataRows.Count == 0)
            {
                return DragDropEffects.None;
            }
            if (DragAndDropExchange.DragSource == DragSource.ListView)
            {
                var hasMasterItems = aListOfSourceDataRows.Any(x => PBCfg.IsMaster(x));
                var hasNotMasterItems = aListOfSourceDataRows.Any(x => PBCfg.IsNotMaster(x));
                if (hasMasterItems && hasNotMasterItems) // Unlikely!
                {
                    return isControlKey ? DragDropEffects.Copy : (DragDropEffects.Copy | DragDropEffects.Move);
                }
                // With no mix, any set without master rows gives Copy. An all-master set gives
                // Move, or Copy when Ctrl is held. For example, three master rows dragged without
                // Ctrl yield Move.
                return !hasMasterItems ? DragDropEffects.Copy : isControlKey ? DragDropEffects.Copy : DragDropEffects.Move;
            }
            else if (DragAndDropExchange.DragSource == DragSource.TreeView)
            {
                // Determine the workspace containing the items being dragged
                var aWhatever = aListOfSourceDataRows.First();
                // The column index is taken from the first row and used for every row, so all
                // dragged rows must share that table's layout. Rows of sub-workspace tables give
                // their workspace id; other rows give their own primary key.
                var columnIndexOfWorkspaceIdOrPrimaryKey = (PBCfg.IsASubWorkspaceDataTable(aWhatever))
                    ? PBCfg.ColumnOrdinalWorkspaceId(aWhatever)
                    : PBCfg.ColumnOrdinalPrimaryKey(aWhatever);

                // The cast to string throws for non-string or DBNull values. Distinct collapses
                // rows from the same workspace into one id.
                List<string> aListOfWorkspaceIds = aListOfSourceDataRows.Select(x => (string)x[columnIndexOfWorkspaceIdOrPrimaryKey]).Distinct().ToList();
                // Ctrl forces Copy through this branch. Otherwise one workspace gives Move only if
                // the first row is a master row.
                if (aListOfWorkspaceIds.Count == 1 | isControlKey)
                {
                    result = (isControlKey || !PBCfg.IsMaster(aListOfSourceDataRows.First())) ? DragDropEffects.Copy : DragDropEffects.Move;
                }
                else
                {
                    DataSet aDataSet = aListOfSourceDataRows.First().Table.DataSet;
                    DataTable aWorkspacesDataTable = aDataSet.Tables[nameof(Table.Workspaces)];
                    int columnIndexOfId = PBCfg.ColumnOrdinalPrimaryKey(aWorkspacesDataTable);
                    // Keeps the workspace rows whose primary key is among the collected ids. If
                    // ids {"A","B"} are collected and only "A" exists in Workspaces, one row
                    // remains and the drag is treated as single-workspace.
                    List<DataRow> aDistinctRows = aWorkspacesDataTable.Rows.OfType<DataRow>().Where(x => aListOfWorkspaceIds.Contains((string)x[columnIndexOfId])).Distinct().ToList();
                    if (aDistinctRows.Count == 1)
                    {
                        result = (isControlKey || !PBCfg.IsMaster(aListOfSourceDataRows.First())) ? DragDropEffects.Copy : DragDropEffects.Move;
                    }
                    else
                    {
                        DataTable aGroupsDataTable = aDataSet.Tables[nameof(Table._Groups)];
                        // These checks scan every row of the _Groups table, not only the dragged
                        // rows. Both master and non-master rows present gives Copy|Move; otherwise
                        // Copy.
                        bool referencesMasterWorkspaces = aGroupsDataTable.Rows.OfType<DataRow>().Any(x => PBCfg.IsMaster(x));
                        bool referencesNotMasterWorkspaces = aGroupsDataTable.Rows.OfType<DataRow>().Any(x => PBCfg.IsNotMaster(x));
                        result = (referencesMasterWorkspaces && referencesNotMasterWorkspaces)
                            ? (DragDropEffects.Copy | DragDropEffects.Move)
                            : DragDropEffects.Copy;
                    }
                }
                return result;
            }
            return DragDropEffects.None;
        }

        /// <summary>
        /// Called repeatedly while dragging over the tree. It sets e.Effect for the item under the
        /// pointer and records the drop target for TreeViewDropped.
        /// </summary>
        private void TreeViewCanDrop(object sender, OlvDropEventArgs e)
        {
            // File drops from outside the application are always accepted as Copy, whatever item
            // is under the pointer.
            if (e.DragEventArgs.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                e.Handled = true;
                return;
            }

            // A DropTargetIndex of -1 means the pointer is not over any tree item.
            if (e.DropTargetIndex == -1 || e.DropTargetItem.RowObject == null)
            {
                e.Effect = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            try
            {
                // The effect is recomputed only when there are dragged rows or the source is
                // external. Otherwise the previously stored DragDropEffect is reused.
                if (DragAndDropExchange.DragDropSelectedAndCheckedItems != null && DragAndDropExchange.DragDropSelectedAndCheckedItems.Count > 0 || DragAndDropExchange.DragSource == DragSource.Extern)
                {
                    DragAndDropExchange.DragDropEffect = GetBasicDragDropEffect();
                }
                // Storing the target row and its table name lets TreeViewDropped work from
                // DragAndDropExchange alone.
                DragAndDropExchange.DropSinkDataRow = e.DropTargetItem.RowObject as DataRow;
                DragAndDropExchange.DropSinkType = DragAndDropExchange.DropSinkDataRow.Table.TableName;

                // Even a valid drag shows None over a target that IsValidDropSink rejects.
                e.Effect = IsValidDropSink(DragAndDropExchange.DropSinkDataRow) ? DragAndDropExchange.DragDropEffect : DragDropEffects.None;
                e.Handled = true;
            }
            catch (Exception x)
            {
                // On an exception, e.Effect keeps whatever value it had, and the reset flag below
                // is still computed from it.
                Logger.Error(x, 215, nameof(TreeViewCanDrop));
            }

            // Only a plain Move or plain Copy blocks reset. The combined Copy|Move equals neither,
            // so it sets IsResetAllowed to true, just as None does.
            DragAndDropExchange.IsResetAllowed = (e.Effect != DragDropEffects.Move && e.Effect != DragDropEffects.Copy) ? true : false;
        }

        private void TreeViewDropped(object sender, OlvDropEventArgs e)
        {
            if (e.DragEventArgs.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // See https://docs.microsoft.com/en-us/dotnet/desktop/winforms/advanced/how-to-retrieve-file-names-when-using-drag-and-drop

                // The file names are read on the UI thread while the drop data is still valid.
                string[] droppedFilenames = (string[])e.DragEventArgs.Data.GetData(DataFormats.FileDrop, true);
                // The worker closure captures droppedFilenames, which were read before the thread
                // starts. Start returns at once, so the UI thread is not blocked while Main runs.
                Thread _wellKnownWorkerThreadShowProjectDiagnoser = new Thread(new ThreadStart(delegate
                {
                    Thread.Sleep(0);
                    new Main().RunWithAssociationPreferences(droppedFilenames, FORM_GUID_STRING, DockWindows.DockTop, Instance);
                }));
                // STA must be set before Start. Windows Forms and COM work on the thread requires
                // a single-threaded apartment.
                _wellKnownWorkerThreadShowProjectDiagnoser.SetApartmentState(ApartmentState.STA);
                _wellKnownWorkerThreadShowProjectDiagnoser.Start();
                return;
            }

            // Nothing happens, and no reset is done, unless TreeViewCanDrop recorded a target row.
            if (DragAndDropExchange.DropSinkDataRow != null)
            {
                TreeListView aTreeListView = sender as TreeListView;
                try
                {
                    // The finally block restores the cursor even when a branch returns early.
                    Cursor = Cursors.WaitCursor;

                    string aProjectDatabaseFullPathname = PBCfg.GetProjectFullPathName(DragAndDropExchange.DropSinkDataRow);
                    Dictionary<string, ILookup<string, string>> aDictionary = new Dictionary<string, ILookup<string, string>>();
                    // The target pairs the master database with the drop target's id. It is
                    // rebuilt when a new workspace becomes the target.
                    KeyValuePair<string, string> aKvp = new KeyValuePair<string, string>(VMPDB.DatabaseMaster, DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow);
                    if (DragAndDropExchange.DragSource == DragSource.Extern)
                    {
                        aDictionary = DragAndDropXDOM.ToDo();
                        string memoryMappedFileHandle = DragAndDropXDOM.SharedMemoryName();
                        // A blank shared-memory name ends the drop after a warning; the finally
                        // block still resets the exchange.
                        if (string.IsNullOrWhiteSpace(memoryMappedFileHandle))
                        {
                            Logger.Warn("Drag&Drop from external source: No shared memory identifier provided.");
                            return;
                        }
                        OnDragAndDropFromExtern(memoryMappedFileHandle, aKvp.Value);
                        return;
                    }
                    else if (DragAndDropExchange.DragSource == DragSource.TreeView)
                    {
                        // The source project's path keys the dictionary handed to the
                        // drag-and-drop operation.
                        string aMasterProjectFullPathname = PBCfg.GetProjectFullPathName(DragAndDropExchange.DragSourceDataRow);
                        ILookup<string, string> aLookup = ToDo();
                        aDictionary[aMasterProjectFullPathname] = aLookup;
                        // Indexing a lookup by a missing key gives an empty sequence, so
                        // DefaultIfEmpty turns "no Workspaces entry" into "-1".
                        string aMasterWorkspaceId = aLookup[nameof(Table.Workspaces)].DefaultIfEmpty("-1").FirstOrDefault();
                        // Dropping onto a project row first creates a workspace to receive the
                        // content.
                        if (DragAndDropExchange.DropSinkDataRow.IsAProjectsDataTable())
                        {
                            if (aLookup.Contains(nameof(Table.Workspaces)))
                            {
                                // Add masterWorkspaceDataRow
                                Tuple<OperationState, DataRow> result = OpAdd.OperationAddWorkspaceToProjectDatabase(aMasterWorkspaceId);
                                // If the workspace cannot be added, the drop stops here; finally
                                // still resets state and resorts the tree.
                                if (result.Item1 != OperationState.Success)
                                {
                                    ELSAVIO.Common.Logging.Logger.Warn("Failed to add workspace");
                                    return;
                                }

                                DragAndDropExchange.DropSinkDataRow = result.Item2;
                                DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow = PBCfg.ColumnValuePrimaryKey(DragAndDropExchange.DropSinkDataRow);

                                aLookup = ToDo();
                                aKvp = new KeyValuePair<string, string>(VMPDB.DatabaseMaster, DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow);

                                ToReferenceDatabaseAddedOrModifiedDataRows(PBCfg.TabPagePanel.ReloadGeneric, "TreeViewDropped", 341);
                            }
                        }
                        aDictionary[aMasterProjectFullPathname] = aLookup;
                        OperationDragAndDropOnProjectDatabaseContent(DragAndDropExchange.DragDropEffect, aDictionary, aKvp, aMasterWorkspaceId);
                        // After a move, the source workspace is removed if it no longer holds
                        // anything.
                        if (DragAndDropExchange.DragDropEffect == DragDropEffects.Move)
                        {
                            DeleteWorkspaceIfEmpty(DragAndDropExchange.DragSourceDataRow);
                        }

                        // Rebuilding the roots refreshes the tree; the target row is then selected
                        // again.
                        aTreeListView.Roots = VMPDB.TreeGetRoot();
                        aTreeListView.SelectedObject = DragAndDropExchange.DropSinkDataRow;
                        return;
                    }
                    else if (DragAndDropExchange.DragSource == DragSource.ListView)
                    {
                        // The target's group-by column is read before the operation so it can be
                        // reapplied after the roots are rebuilt.
                        long aGroupByColumn = PBCfg.GroupBy(VMPDB.ViewModel, DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow);
                        // The combined effect comes from a mixed list-view drag. Master rows are
                        // moved in one operation, and the rest are copied in a second.
                        if (DragAndDropExchange.DragDropEffect == (DragDropEffects.Copy | DragDropEffects.Move))
                        {
                            // Move those of the master workspace
                            DragAndDropXDOM = new CALDAZA.SOLROTOR.DragAndDropXCOM.DragAndDropXDOM(DragCollection(DragAndDropExchange.DragDropSelectedAndCheckedItems.Where(x => x != null).Where(x => PBCfg.IsMaster(x)).ToList()).ToXml(), DragDropEffects.Move);
                            OperationDragAndDropOnProjectDatabaseContent(DragDropEffects.Move, DragAndDropXDOM.ToDo(), aKvp, "");

                            // Copy those of the other workspaces
                            DragAndDropXDOM = new CALDAZA.SOLROTOR.DragAndDropXCOM.DragAndDropXDOM(DragCollection(DragAndDropExchange.DragDropSelectedAndCheckedItems.Where(x => x != null).Where(x => PBCfg.IsNotMaster(x)).ToList()).ToXml(), DragDropEffects.Copy);
                            DragAndDropExchange.DragDropEffect = DragDropEffects.Copy; // Mutate for SQL-statement, told by extern
                            OperationDragAndDropOnProjectDatabaseContent(DragDropEffects.Copy, DragAndDropXDOM.ToDo(), aKvp, "");
                        }
                        else
                        {
                            // Null entries are filtered out before the drag collection is
                            // serialized to XML.
                            DragAndDropXDOM = new CALDAZA.SOLROTOR.DragAndDropXCOM.DragAndDropXDOM(DragCollection(DragAndDropExchange.DragDropSelectedAndCheckedItems.Where(x => x != null).ToList()).ToXml(), DragAndDropExchange.DragDropEffect);
                            OperationDragAndDropOnProjectDatabaseContent(DragAndDropExchange.DragDropEffect, DragAndDropXDOM.ToDo(), aKvp, "");
                        }

                        aTreeListView.Roots = VMPDB.TreeGetRoot();
                        // The target workspace's own column wins over the global setting. For
                        // example, aGroupByColumn 0 and
                        // ApplyGroupByThisColumnToAllMasterWorkspaces 5 groups by 5.
                        if (ApplyGroupByThisColumnToAllMasterWorkspaces != 0 || aGroupByColumn != 0)
                        {
                            DoGroupByColumn(aGroupByColumn != 0 ? aGroupByColumn : ApplyGroupByThisColumnToAllMasterWorkspaces, DragAndDropExchange.DropSinkIdOfWorkspaceRowOrProjectRow);
                        }
                    }
                }
                finally
                {
                    // Runs after every branch, including early returns and exceptions: it marks
                    // the event handled, restores the cursor, resets the exchange, marks the
                    // master project dirty and resorts the tree.
                    e.Handled = true;
                    Cursor = Cursors.Default;
                    DragAndDropExchange.Reset(true);
                    DirtyMasterProjectFile();
                    aTreeListView.Sort();
                }
            }
        }

        /// <summary>
        /// A null workspace id leaves everything as is. Otherwise the workspace is deleted only
        /// when PBCfg reports it empty.
        /// </summary>
        private void DeleteWorkspaceIfEmpty(DataRow sourceDataRow)
        {
            string workspaceId = PBCfg.GetWorkspaceId(sourceDataRow);
            if (workspaceId == null)
            {
                return;
            }
            DataTable aWorkspaceDataTable = VMPDB.ViewModel.Tables[nameof(Table.Workspaces)];
            if (PBCfg.IsWorkspaceEmpty(workspaceId, aWorkspaceDataTable))
            {
                // Single quotes are doubled for the DataTable filter syntax, so id a'b becomes
                // 'a''b'.
                List<DataRow> anEmptyWorkspaceDataRow = aWorkspaceDataTable.Select($"{nameof(WorkspacesColumns._Id)} = '{workspaceId.Replace("'", "''")}'").ToList();
                new OpMoveRestoreDelete().DoTask(Instance, VMPDB.DatabaseMaster, Operations.Delete, Table.Workspaces, anEmptyWorkspaceDataRow);
            }
        }

        /// <summary>
        /// Passes the shared-memory name and target workspace id to Instance by assigning a new
        /// ActionAddExternalData.
        /// </summary>
        private void OnDragAndDropFromExtern(string aSharedMemoryName, string aWorkspaceId)
        {
            Logger.Trace("--> Trigger 'ActionAddExternalMeasurements'");

            var msg = new KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>(ProjectBrowserSectionType.eAll,ProjectBrowserActionType.DragAndDropExtern);
            Instance.ActionAddExternalData = new ActionAddExternalDataEventArgs(msg, aSharedMemoryName, aWorkspaceId);
        }

        /// <summary>
        /// Builds a lookup from table name to the ids of rows tied to the dragged row's workspace.
        /// Tables come from ListOfRelatedDataTableNames. Profiles take the child rows of the source
        /// row's first child relation; other tables take non-deleted rows whose workspace id
        /// matches.
        /// </summary>
        private ILookup<string, string> ToDo()
        {
            Dictionary<string, List<string>> aDictionary = new Dictionary<string, List<string>>();
            string idOfWorkspace = GetDragSourceIdOfWorkspace(DragAndDropExchange.DragSourceDataRow);

            // Only lookup related tables
            var dragAndDropSourceDataRow = DragAndDropExchange.DragSourceDataRow;
            foreach (string tableName in ListOfRelatedDataTableNames(DragAndDropExchange.DragSourceDataRow, DragAndDropExchange.DropSinkDataRow))
            {
                // aDataRow TableName is either MeasurementGroups or Workspaces. So filter related table.
                if (tableName == nameof(Table.Profiles))
                {
                    int columnIndexOfProfileId;
                    // The profiles table is named by the source row's _TableName value, not by the
                    // Profiles name itself.
                    DataTable aProfilesDataTable = VMPDB.ViewModel.Tables[(string)dragAndDropSourceDataRow[nameof(_GroupsColumns._TableName)]];
                    columnIndexOfProfileId = aProfilesDataTable.ColumnOrdinalPrimaryKey();
                    aDictionary[aProfilesDataTable.TableName] = DragAndDropExchange.DragSourceDataRow.GetChildRows(PBCfg.GetChildDataRelation(DragAndDropExchange.DragSourceDataRow, 0)).
                        Select(x => (string)x[columnIndexOfProfileId]).
                        ToList();
                    continue;
                }
                DataTable aDataTable = dragAndDropSourceDataRow.Table.DataSet.Tables[tableName];
                int columnIndexOfWorkspaceId;
                // In the Workspaces table the primary key is compared with the workspace id, so
                // that entry holds the workspace's own id.
                columnIndexOfWorkspaceId = (PBCfg.IsAWorkspacesDataTable(aDataTable))
                    ? aDataTable.ColumnOrdinalPrimaryKey()
                    : aDataTable.ColumnOrdinalWorkspaceId();
                int columnIndexOfId = aDataTable.ColumnOrdinalPrimaryKey();
                aDictionary[aDataTable.TableName] = aDataTable.Rows.OfType<DataRow>().Where(x => x.IsNotDeleted()).Where(x => (string)x[columnIndexOfWorkspaceId] == idOfWorkspace).Select(x => (string)x[columnIndexOfId]).ToList();
            }
            // Flattening drops tables whose id list is empty, so lookup.Contains is false for
            // them. A repeated table name only overwrites the same dictionary key.
            IEnumerable<KeyValuePair<string, string>> selection = aDictionary.SelectMany(x => x.Value.Select(v => new KeyValuePair<string, string>(x.Key, v)));
            return selection.ToLookup(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// The table name list depends on the kind of row. A sub-workspace row gives its base table
        /// name, and a group row gives its own table. A workspace row gives the base table names of
        /// its visible children, with the Workspaces table first when dropping on a project. Any
        /// other row gives an empty list.
        /// </summary>
        private static List<string> ListOfRelatedDataTableNames(DataRow aDragSourceDataRow, DataRow aDropSinkDataRow)
        {
            if (PBCfg.IsASubWorkspaceDataTable(aDragSourceDataRow))
            {
                return new List<string>()
                {
                        PBCfg.ColumnValueNameOfBaseTable(aDragSourceDataRow)
                };
            }
            else if (PBCfg.IsAGroupDataTable(aDragSourceDataRow))
            {
                return new List<string>()
                {
                        aDragSourceDataRow.Table.TableName
                };
            }
            List<string> aListOfModifiedTableNames = new List<string>();
            if (PBCfg.IsAWorkspacesDataTable(aDragSourceDataRow))
            {
                if (aDropSinkDataRow.IsAProjectsDataTable())
                {
                    // i.e. we have to add a new workspace to be dragged into.
                    aListOfModifiedTableNames.Add(aDragSourceDataRow.Table.TableName);
                }

                aListOfModifiedTableNames.AddRange(aDragSourceDataRow.GetChildRows(PBCfg.GetChildDataRelation(aDragSourceDataRow, 0)).Where(x => PBCfg.IsVisible(x)).Select(x => PBCfg.ColumnValueNameOfBaseTable(x)));
            }
            return aListOfModifiedTableNames;
        }

        private static void UnselectItems(List<string> aListOfIds)
        {
            TreeListView tlv = Cfg.TabPagePanelTreeListView(TagSelectedTree);
            // Contains on the object sequence uses Equals, so a string id matches a string _Id
            // value. Rows in the list are removed from the selection; the others stay selected.
            tlv.SelectedObjects = tlv.SelectedObjects.OfType<DataRow>().Where(x => !aListOfIds.Cast<object>().Contains(x[nameof(ColumnsCommonlyUsed._Id)])).ToList();
        }

        /// <summary>
        /// If OpDragAndDrop reports failure, nothing is reloaded. On success, every table named in
        /// the lookups has all its rows passed to ToReferenceDatabaseDataRows, not only the
        /// affected ids.
        /// </summary>
        public void OperationDragAndDropOnProjectDatabaseContent(DragDropEffects operation, Dictionary<string, ILookup<string, string>> source, KeyValuePair<string, string> target, string sourceWorkspaceId = "")
        {
            bool result = OpDragAndDrop.OperationDragAndDropOnProjectDatabaseContent(operation, source, target, sourceWorkspaceId);

            if (!result)
            {
                return;
            }

            // Re-load tree/data
            foreach (KeyValuePair<string, ILookup<string, string>> keyValuePair in source)
            {
                foreach (IGrouping<string, string> aGrouping in keyValuePair.Value)
                {
                    ToReferenceDatabaseDataRows(VMPDB.ViewModel.Tables[aGrouping.Key].AsEnumerable().ToArray(), "OperationDragAndDropOnProjectDatabaseContent", 509);
                }
            }
        }

        /// <summary>
        /// Returns early for a null or empty list and for a tree without checkboxes. BeginUpdate
        /// and EndUpdate batch the redraw while each row's check state is derived from its related
        /// table.
        /// </summary>
        public void TreeViewUpdateOnListViewCheckBoxChanging(List<DataRow> aListOfDataRows)
        {
            if (aListOfDataRows == null || !aListOfDataRows.Any())
            {
                return;
            }
            TreeListView tlv = Cfg.TabPagePanelTreeListView(TagSelectedTree);
            if (!tlv.CheckBoxes)
            {
                return;
            }
            CheckState checkState;
            bool isProjectBrowserPanel = TagSelectedTree == PBCfg.TabPagePanel.ProjectBrowserPanelTreeListView;
            tlv.BeginUpdate();
            foreach (DataRow aDataRow in aListOfDataRows)
            {
                checkState = PBCfg.GetCheckStateOfRelatedTable(aDataRow, isProjectBrowserPanel);
                VMPDB.TreeSetCheckState(aDataRow, checkState, true);
            }
            tlv.EndUpdate();
        }

        /// <summary>
        /// Acts only when aDataRow comes from Recorders. Every non-deleted recorder whose primary
        /// key is in the list gets aCheckState; the tree is then redrawn.
        /// </summary>
        private void TreeViewUpdateOnListViewRecordersHeaderCheckBoxChanging(DataRow aDataRow, List<string> aListOfRecorderIds, CheckState aCheckState)
        {
            if (aListOfRecorderIds == null || !aListOfRecorderIds.Any() || aDataRow.Table.TableName != nameof(Table.Recorders))
            {
                return;
            }
            DataTable aDataTable = VMPDB.ViewModel.Tables[nameof(Table.Recorders)];
            int oRecorderId = aDataTable.ColumnOrdinalPrimaryKey();
            foreach (DataRow c in aDataTable.Rows.OfType<DataRow>().Where(x => x.IsNotDeleted()).Where(x => aListOfRecorderIds.Contains((string)x[oRecorderId])).ToList())
            {
                VMPDB.TreeSetCheckState(c, aCheckState, false);
            }
            TreeViewForceRedraw();
        }

        /// <summary>
        /// Acts only for RecorderChannels rows. Each non-deleted channel's recorder-id column is
        /// compared against aListOfWorkspaceIds.
        /// </summary>
        private void TreeViewUpdateOnListViewRecorderChannelsHeaderCheckBoxChanging(DataRow aDataRow, List<string> aListOfWorkspaceIds, CheckState aCheckState)
        {
            if (aListOfWorkspaceIds == null || !aListOfWorkspaceIds.Any() || aDataRow.Table.TableName != nameof(Table.RecorderChannels))
            {
                return;
            }
            DataTable aDataTable = VMPDB.ViewModel.Tables[nameof(Table.RecorderChannels)];
            int oRecorderId = aDataTable.ColumnOrdinalRecorderId();
            foreach (DataRow c in aDataTable.Rows.OfType<DataRow>().Where(x => x.IsNotDeleted()).Where(x => aListOfWorkspaceIds.Contains((string)x[oRecorderId])).ToList())
            {
                VMPDB.TreeSetCheckState(c, aCheckState, false);
            }
            TreeViewForceRedraw();
        }

        /// <summary>
        /// Sorts only when the given column is the primary or secondary sort column; a null column
        /// does nothing.
        /// </summary>
        private void ListViewSortIfRequired(FastDataListView aListView, OLVColumn aColumn)
        {
            if (aColumn != null)
            {
                if (Equals(aColumn, aListView.PrimarySortColumn) || Equals(aColumn, aListView.SecondarySortColumn))
                {
                    aListView.Sort();
                }
            }
        }
    }
}
