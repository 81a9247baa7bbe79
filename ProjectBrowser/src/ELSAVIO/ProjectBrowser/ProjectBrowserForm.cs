/*
 * A Windows Forms window shows project database contents in tree and list views, builds a context
 * menu for each tab panel and table, and adds workspaces to the project database. Static fields
 * hold the menu-item keys and their lookup tables, and static properties hold the clicked model,
 * view and rows, so every call and every action shares one current context. ShowContextMenu first
 * stores that context through SetProperties, then picks master or non-master visibility, maps
 * sub-workspace rows to a workspace table and shows the menu only if configuration succeeds.
 * Adding a workspace runs from ActionAddWorkspace through OperationAddWorkspace and the OpAdd
 * insert to OnAddWorkspaceRanToCompletion. That step marks the new rows as master, regroups the
 * rows, rebuilds and sorts the tree, and expands it. Exceptions are logged and reported in a
 * message box.
 */
using BrightIdeasSoftware;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using lorbeVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ObjectListView = BrightIdeasSoftware.ObjectListView;
using static ELSAVIO.Common.PBCfg;

namespace ELSAVIO.ProjectBrowser
{
    [Guid(FORM_GUID_STRING)]
    public partial class ProjectBrowserForm : Form
    {
        /// <summary>
        /// Supplies the value for the Guid attribute on the class. It is public and constant so
        /// that other code can refer to the same identifier.
        /// </summary>
        public const string FORM_GUID_STRING = "34394C68-6565-4486-B5F8-D837A33D19F7";
        /// <summary>
        /// Each BigInteger field identifies one context-menu item and serves as a key into the menu
        /// lookup dictionaries declared below.
        /// </summary>
        private static BigInteger aBigIntegerOne;
        private static BigInteger keyMain;
        private static BigInteger keyNew;
        private static BigInteger keyOpen;
        private static BigInteger keyImport;
        private static BigInteger keySave;
        private static BigInteger keyExport;
        private static BigInteger keySaveAsDefault;
        private static BigInteger keyDumpToFile;
        private static BigInteger keyActivate;
        private static BigInteger keyShow;
        private static BigInteger keyCut;
        private static BigInteger keyCopy;
        private static BigInteger keyPaste;
        private static BigInteger keyRename;
        private static BigInteger keyDelete;
        private static BigInteger keyRestore;
        private static BigInteger keyClose;
        private static BigInteger keyCollapseAll;
        private static BigInteger keyExpandAll;
        private static BigInteger keyGroupBy;
        private static BigInteger keyUngroup;
        private static BigInteger keyProcessSetup;
        private static BigInteger keyProcessExecute;
        private static BigInteger keyImportToWorkspace;
        private static BigInteger keyCreateOverviewFile;
        private static BigInteger keyDeleteOverviewFile;
        private static BigInteger keyAddWorkspace;
        private static BigInteger keyAddLinkToRecording;
        private static BigInteger keyAddDocument;
        private static BigInteger keyReportWorkspace;
        private static BigInteger keyReportProject;
        private static BigInteger keyExportToFile;
        private static BigInteger keyRefresh;
        private static BigInteger keyDuplicate;
        private static BigInteger keyCopyReadOnlyPasteMaster;
        private static BigInteger keyLoad;
        private static BigInteger keySaveCurrent;
        private static BigInteger keyExportCurrent;
        private static BigInteger keyEdit;
        private static BigInteger keyMakeRecording;
        private static BigInteger keyDeleteAll;
        private static BigInteger keyShowModeProperties;
        private static BigInteger keyShowColorMapping;
        private static BigInteger keyShowChart;
        private static BigInteger keyShowWaterfall;
        private static BigInteger keyShowModes;
        private static BigInteger keyShowAnimation;
        private static BigInteger keyShowMeasurementsEditor;
        private static BigInteger keyRPMExtractor;
        private static BigInteger keyRemoveRecorderLink;
        private static BigInteger keyShowGpsTracks;
        private static BigInteger keyExportToGpx;
        private static BigInteger keyShowGpsPositions;
        private static BigInteger keyTest03;
        private static BigInteger keyReportSetup;
        private static BigInteger keySeparator;
        private static BigInteger keyGroupByFunctionType;
        private static BigInteger keyGroupByReference;
        private static BigInteger keyGroupByReferenceChannel;
        private static BigInteger keyGroupByResponse;
        private static BigInteger keyGroupByResponseChannel;
        private static BigInteger keyGroupByMeasurementTime;
        private static BigInteger keyGroupByName;
        private static BigInteger keyGroupByUserId;
        private static BigInteger keyGroupByZ;
        private static BigInteger keyGroupByPropertyValue;
        /// <summary>
        /// Maps a menu key to the long group-by value used when grouping rows by that item.
        /// </summary>
        private static Dictionary<BigInteger, long> MapToGroupByValue;
        private static Dictionary<BigInteger, string> XCMI;
        /// <summary>
        /// Holds one license check per menu key; the parameterless Is...Licensed methods below
        /// match its Func&lt;bool&gt; shape.
        /// </summary>
        private static Dictionary<BigInteger, Func<bool>> IsLicensed;
        private static Dictionary<XTarget, BigInteger> XCMIFlags;
        private ContextMenuStrip _contextMenuStrip;
        private static readonly IDictionary<int, IList<BigInteger>> MenuGroups;
        private static readonly IDictionary<BigInteger, IList<BigInteger>> SubMenuGroups;
        /// <summary>
        /// For each tab panel and table, holds the arrays of menu keys that decide which items are
        /// shown.
        /// </summary>
        private static readonly IDictionary<ELSAVIO.Common.PBCfg.TabPagePanel, IDictionary<Table, BigInteger[]>> MenuItemsVisible;
        private static readonly IDictionary<long, string> GroupByColumnName;
        private static readonly Dictionary<BigInteger, Dictionary<Table, DelegateContextMenuItem>> ActionContextMenuItem;
        private static readonly IDictionary<ELSAVIO.Common.PBCfg.TabPagePanel, IDictionary<BigInteger, int>> ActionTabsPage;
        /// <summary>
        /// Inclusive bounds of the range that MapOldGroupByValues moves to start at
        /// GroupByValueNewMin1.
        /// </summary>
        private static readonly long GroupByValueOldMin1;
        private static readonly long GroupByValueOldMax1;
        private static readonly long GroupByValueNewMin1;
        private static Stopwatch sw;
        private static IDictionary<KeyValuePair<string, string>, List<DataRow>> GroupsPresent;
        private static readonly object previewCreationLock;
        private static Dictionary<DragSource, Dictionary<string, List<string>>> DragSourceDropSinkRelations_;
        private static Dictionary<CheckState, string> HeaderCheckState;
        private static Dictionary<string, object> TabControlProjects;
        public static object lockObject;
        /// <summary>
        /// Holds one lazily created form; static actions such as ActionAddWorkspace reach it
        /// through Instance.
        /// </summary>
        private static readonly Lazy<ProjectBrowserForm> Instance_;
        private TreeListView aTreeListView_;
        private FastDataListView aFastDataListView_;
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer;
        private CALDAZA.SOLROTOR.Common.DerivedClasses.TabControlOptimizedDoubleBuffer tabControlListViews;
        private TabPage tabPageListViewRecorders;
        private TabPage tabPageListViewRecorderChannels;
        private TabPage tabPageListViewMeasurements;
        private OLVColumn tcNumber;
        private OLVColumn tcProjectId;
        private OLVColumn tcWorkspaceId;
        private OLVColumn tcAttributes;
        private OLVColumn tcFileExtension;
        private OLVColumn dlvProjectWorkspaces;
        private OLVColumn dlvProjectSetups;
        private OLVColumn dlvProjectLayouts;
        private OLVColumn dlvProjectGeometries;
        private TabPage tabPageListViewModes;
        private FastDataListView4ProjectBrowser fdlvModes;
        private FastDataListView4ProjectBrowser fdlvRecorders;
        private FastDataListView4ProjectBrowser fdlvRecorderChannels;
        private TabControl tabControlTreeViews;
        private TabPage tabPageTreeListViewWorkspaces;
        private TreeListView4ProjectBrowser tlvWorkspaces;
        private OLVColumn tlvWorkspacesColumnName;
        private OLVColumn tlvWorkspacesColumnElements;
        private TabPage tabPageTreeListViewGeometries;
        private TreeListView4ProjectBrowser tlvGeometries;
        private OLVColumn tlvGeometriesColumnName;
        private OLVColumn tlvGeometriesColumnElements;
        private TabPage tabPageTreeListViewSetups;
        private TreeListView4ProjectBrowser tlvSetups;
        private OLVColumn tlvSetupsColumnName;
        private OLVColumn tlvSetupsColumnElements;
        private TabPage tabPageTreeListViewLayouts;
        private TreeListView4ProjectBrowser tlvLayouts;
        private OLVColumn tlvLayoutsColumnName;
        private OLVColumn tlvLayoutsColumnElements;
        private TabPage tabPageTreeListViewRecycleBin;
        private TreeListView4ProjectBrowser tlvRecycleBin;
        private OLVColumn tlvRecycleBinColumnName;
        private OLVColumn tlvRecycleBinColumnElements;
        private TabPage tabPageListViewGeometries;
        private TabPage tabPageListViewSetups;
        private TabPage tabPageListViewLayouts;
        private FastDataListView4ProjectBrowser fdlvGeometries;
        private FastDataListView4ProjectBrowser fdlvSetups;
        private FastDataListView4ProjectBrowser fdlvLayouts;
        private FastDataListView4ProjectBrowser fdlvMeasurements;
        private OLVColumn tlvWorkspacesColumnMasterFlag;
        private OLVColumn tlvGeometriesColumnMasterFlag;
        private OLVColumn tlvSetupsColumnMasterFlag;
        private OLVColumn tlvLayoutsColumnMasterFlag;
        private OLVColumn tlvRecycleBinColumnMasterFlag;
        private OLVColumn tlvWorkspacesColumnDbid;
        private OLVColumn tlvWorkspacesColumnRowid;
        private OLVColumn tlvGeometriesColumnRowid;
        private OLVColumn tlvGeometriesColumnDbid;
        private OLVColumn tlvSetupsColumnDbid;
        private OLVColumn tlvSetupsColumnRowid;
        private OLVColumn tlvLayoutsColumnDbid;
        private OLVColumn tlvLayoutsColumnRowid;
        private OLVColumn tlvRecycleBinColumnDbid;
        private OLVColumn tlvRecycleBinColumnRowid;
        private Panel panel;
        private TabPage tabPageListViewGpsTracks;
        private FastDataListView4ProjectBrowser fdlvGpsTracks;
        /// <summary>
        /// Actions are looked up by the pair of section type and action type.
        /// </summary>
        private static readonly Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, DelegateProjectAction> Actions_;
        private static readonly Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, Tuple<DelegateRefreshActivity, ELSAVIO.Common.PBCfg.TabPagePanel>> RefreshActions_;
        private static readonly Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, System.Action<DataSet>> AddDataRowsActions_;
        private static readonly Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, System.Action<string, CNetWorkspace>> AddExternalDataActions_;

        /// <summary>
        /// Static and parameterless so it can be stored as a menu action. It targets the master
        /// database and passes false, so the new row is opened for editing.
        /// </summary>
        private static void ActionAddWorkspace()
        {
            Instance.OperationAddWorkspace(ELSAVIO.ProjectBrowser.VMPDB.DatabaseMaster, false);
        }

        /// <summary>
        /// Returns the new workspace row, or null if any step throws. With the default skipCellEdit
        /// of true, no cell edit starts.
        /// </summary>
        private DataRow OperationAddWorkspace(string pathDatabase, bool skipCellEdit = true)
        {
            try
            {
                // OpAdd performs the database insert and returns both the outcome and the
                // resulting row.
                Tuple<OperationState, DataRow> result = OpAdd.OperationAddWorkspaceToProjectDatabase(this, pathDatabase);

                OnAddWorkspaceRanToCompletion(result);

                // TreeView is null when SetProperties found no tree for the selected tag. Falling
                // back to the workspaces tree gives the cell edit below a target.
                if (TreeView == null)
                {
                    TreeView = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
                }

                if (skipCellEdit == false)
                {
                    // Looks up the new row's position in the current list or tree view and starts
                    // editing its first column.
                    TreeView.StartCellEdit(ListViewOrTreeView.GetItem(ListViewOrTreeView.IndexOf(result.Item2)), 0);
                }

                return result.Item2;
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Failed to add a new workspace to database '{0}'.", pathDatabase), ex);

                OnAddWorkspaceFaulted(ex);
            }

            return null;
        }

        /// <summary>
        /// The dialog is owned by the main window and gives no details; the exception text goes
        /// only to the log.
        /// </summary>
        private void OnAddWorkspaceFaulted(Exception ex)
        {
            MessageBox.Show(MainWin32Window.Get(), "Workspace not added (see log file).", "Add Workspace", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// The tree is updated only when the state is Success. Every other state is passed on to
        /// OnAddWorkspaceRanToCompletionNoSuccess.
        /// </summary>
        private void OnAddWorkspaceRanToCompletion(Tuple<OperationState, DataRow> result)
        {
            TreeListView treeListView = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);

            if (result.Item1 == OperationState.Success)
            {
                // BeginUpdate suppresses redrawing while the rows are changed. EndUpdate comes
                // before Roots is reassigned, so the rebuild is drawn once.
                treeListView.BeginUpdate();

                DataRow dataRow = result.Item2;

                // The new workspace becomes the current one before it and its sub-workspace rows
                // get the master flag.
                ELSAVIO.Common.PBCfg.CurrentWorkspaceChange(dataRow);

                ELSAVIO.Common.PBCfg.MasterSet(dataRow);

                // AcceptChanges resets the row state to Unchanged, so the master-flag edits do not
                // remain as pending modifications.
                dataRow.AcceptChanges();

                string workspaceId = (string)dataRow[WorkspacesColumns._Id.ToString()];

                DataTable subWorkspaces = dataRow.Table.DataSet.Tables[Table._SubWorkspace.ToString()];

                // Selects the _SubWorkspace rows whose workspace id equals the new id.
                // object.Equals compares boxed values and tolerates null or DBNull cells without
                // throwing. ToList materializes the matches before each one is modified.
                subWorkspaces.Rows.OfType<DataRow>().Where(x => object.Equals(workspaceId, x[_SubWorkspaceColumns._WorkspaceId.ToString()])).ToList().ForEach(x =>
                {
                    ELSAVIO.Common.PBCfg.MasterSet(x);
                });

                subWorkspaces.AcceptChanges();

                AutoGroupingOnAddWorkspace(TabPagePanel.ProjectWorkspaces, dataRow, false, 0L);

                treeListView.EndUpdate();

                // Reassigning Roots rebuilds the tree from the view model so that it includes the
                // new workspace, and Sort then restores the column order.
                treeListView.Roots = ELSAVIO.ProjectBrowser.VMPDB.TreeGetRoot();

                treeListView.Sort();

                ToReferenceDatabaseAddedOrModifiedDataRows(TabPagePanel.ProjectWorkspaces, "OnAddWorkspaceRanToCompletion", 93);

                // Expands the tree around the new row down to the configured level, if one is
                // configured.
                Cfg.TabPagePanelTreeListViewExpandToCertainLevelIfConfigured(TabPagePanel.ProjectWorkspaces, result.Item2, result.Item2);
            }

            // Runs for every state but acts only on Failure, so Success and any other state show
            // nothing here.
            OnAddWorkspaceRanToCompletionNoSuccess(result.Item1);
        }

        private void OnAddWorkspaceRanToCompletionNoSuccess(OperationState operationStateAdd)
        {
            if (operationStateAdd == OperationState.Failure)
            {
                StringBuilder message = new StringBuilder();

                message.AppendFormat("Failed to rename ...");

                MessageBox.Show(MainWin32Window.Get(), message.ToString(), "Adding New Workspace", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// The three read-only properties expose the static readonly bounds used by
        /// MapOldGroupByValues.
        /// </summary>
        private static long GroupByValueOldMin
        {
            get
            {
                return GroupByValueOldMin1;
            }
        }

        private static long GroupByValueOldMax
        {
            get
            {
                return GroupByValueOldMax1;
            }
        }

        private static long GroupByValueNewMin
        {
            get
            {
                return GroupByValueNewMin1;
            }
        }

        /// <summary>
        /// Moves a value inside the inclusive old range to the same offset from the new minimum.
        /// Values outside the range are returned unchanged. For example, with an old range of 10 to
        /// 20 and a new minimum of 100, 12 becomes 12 - 10 + 100 = 102, while 21 stays 21.
        /// </summary>
        private long MapOldGroupByValues(long aGroupByShiftLeftValue)
        {
            if (aGroupByShiftLeftValue >= GroupByValueOldMin && aGroupByShiftLeftValue <= GroupByValueOldMax)
            {
                aGroupByShiftLeftValue = aGroupByShiftLeftValue - GroupByValueOldMin + GroupByValueNewMin;
            }

            return aGroupByShiftLeftValue;
        }

        /// <summary>
        /// Determine if software package used is Reporting.
        /// </summary>
        /// <returns>
        /// true if software package is Reporting and false if not.
        /// </returns>
        private static bool IsReportingLicensed()
        {
            return Component.Manager.IsLicensed(26);
        }

        /// <summary>
        /// Each license check passes a fixed numeric id to Component.Manager.IsLicensed.
        /// </summary>
        private static bool IsPostProcessingLicensed()
        {
            return Component.Manager.IsLicensed(8);
        }

        private static bool IsRPMSplineFitLicensed()
        {
            return Component.Manager.IsLicensed(33);
        }

        /// <summary>
        /// True when either of the two licenses is present.
        /// </summary>
        private static bool IsPostProcessingORPMSplineFitLicensed()
        {
            return IsPostProcessingLicensed() || IsRPMSplineFitLicensed();
        }

        /// <summary>
        /// While true, ShowContextMenu returns at once, so no second menu opens on top of one
        /// already in use.
        /// </summary>
        private bool IsContextMenuStripInUse { get; set; }

        public ContextMenuStrip ContextMenu
        {
            get
            {
                return _contextMenuStrip;
            }
        }

        public static RecorderOverviewFilesWatcher NetSovFilesWatcher { get; set; }

        /// <summary>
        /// These static properties form the current context that SetProperties fills in; actions
        /// read them afterwards, so they describe the most recent call only.
        /// </summary>
        private static ELSAVIO.Common.PBCfg.TabPagePanel TabsPage { get; set; }

        private static ELSAVIO.Common.Database.Table TableRegular { get; set; }

        private static ELSAVIO.Common.Database.Table TableGroup { get; set; }

        private static object Model { get; set; }

        private static object ModelRefresh { get; set; }

        private static TreeListView TreeView { get; set; }

        private static ObjectListView ListViewOrTreeView { get; set; }

        private static bool IsListViewTriggeredAction { get; set; }

        private static DataRow DataRowCurr { get; set; }

        private static List<System.Data.DataRow> DataRowsOfSelectedTopLevelType { get; set; }

        private static System.Data.DataSet DataSetCurr { get; set; }

        private static System.Data.DataTable DataTableCurr { get; set; }

        private static string WorkspaceId { get; set; }

        /// <summary>
        /// 0 when the current row is a master row and 1 otherwise, as set in ShowContextMenu.
        /// </summary>
        private static int IdxToUseWithMenuItemsVisible { get; set; }

        private static System.Numerics.BigInteger ContextMenuItem { get; set; }

        /// <summary>
        /// The order matters: the context is stored first, visibility is then adjusted from it, and
        /// the table is remapped before the menu is configured.
        /// </summary>
        public void ShowContextMenu(ELSAVIO.Common.PBCfg.TabPagePanel tabPagePanel, ELSAVIO.Common.Database.Table table, object model, System.Drawing.Point pointContextMenu)
        {
            if (IsContextMenuStripInUse)
            {
                return;
            }

            // A null model is logged and ignored, and no menu is shown.
            if (model == null)
            {
                Logger.Warn($"'model' must not be 'null': CHECK.");

                return;
            }

            // Only the regular table is known here, so the group table is set to its default
            // value.
            SetProperties(tabPagePanel, Tuple.Create(table, default(ELSAVIO.Common.Database.Table)), model);

            IdxToUseWithMenuItemsVisible = PBCfg.IsMaster(DataRowCurr) ? 0 : 1;

            ModifyCollectionMenuItemsVisible();

            // A sub-workspace row whose base table is Workspaces gets the workspace menu:
            // Workspaces in the project panel and XWorkspacesDeleted in the recycle bin. In other
            // panels the table is left unchanged.
            if (IsSubWorkspaceTable(DataRowCurr.Table))
            {
                if (PBCfg.ColumnValueNameOfBaseTable(DataRowCurr) == ELSAVIO.Common.Database.Table.Workspaces.ToString())
                {
                    if (tabPagePanel == TabPagePanel.ProjectWorkspaces)
                    {
                        table = Table.Workspaces;
                    }
                    else if (tabPagePanel == TabPagePanel.RecycleBin)
                    {
                        table = Table.XWorkspacesDeleted;
                    }
                }
            }

            // When ContextMenuConfigure returns false, no menu is shown.
            if (ContextMenuConfigure(tabPagePanel, table))
            {
                ContextMenu.Show(pointContextMenu);
            }
        }

        /// <summary>
        /// Replaces the whole shared context. A model that is not a DataRow leaves DataRowCurr,
        /// ModelRefresh and DataTableCurr null, and WorkspaceId is always reset to empty.
        /// </summary>
        private static void SetProperties(ELSAVIO.Common.PBCfg.TabPagePanel tabsPage, System.Tuple<ELSAVIO.Common.Database.Table, ELSAVIO.Common.Database.Table> tables, object model)
        {
            TabsPage = tabsPage;

            TableRegular = tables.Item1;

            TableGroup = tables.Item2;

            Model = model;

            DataRowCurr = model == null ? null : model as System.Data.DataRow;

            ModelRefresh = model == null ? null : GetModelRefresh(DataRowCurr);

            // The tree comes from the configured tree registered under TagSelectedTree; if no tree
            // is registered there, TreeView is null.
            TreeView = Cfg.TabPagePanelTreeListView().TryGetValue(TagSelectedTree, out TreeListView tlv) ? tlv : null;

            ListViewOrTreeView = Cfg.TabPagePanelAny(tabsPage);

            WorkspaceId = String.Empty;

            DataSetCurr = ELSAVIO.ProjectBrowser.VMPDB.ViewModel;

            DataTableCurr = DataRowCurr == null ? null : DataRowCurr.Table;

            // For a FastDataListView the selection is read from its DataRowView objects. Otherwise
            // it comes from the tree through GetSelectedManipulableMasterDataRows.
            IsListViewTriggeredAction = ListViewOrTreeView is FastDataListView;

            if (IsListViewTriggeredAction)
            {
                DataRowsOfSelectedTopLevelType = ListViewOrTreeView.SelectedObjects.OfType<DataRowView>().Select(x => x.Row).ToList();
            }
            else
            {
                DataRowsOfSelectedTopLevelType = GetSelectedManipulableMasterDataRows(TreeView);
            }
        }

        /// <summary>
        /// Sets only the panel and the tables. The model, views and selected rows keep whatever the
        /// previous SetProperties call stored.
        /// </summary>
        public static void SetPropertiesActionShowModifyColumns(ELSAVIO.Common.PBCfg.TabPagePanel tabsPage, System.Tuple<ELSAVIO.Common.Database.Table, ELSAVIO.Common.Database.Table> tables)
        {
            TabsPage = tabsPage;

            TableRegular = tables.Item1;

            TableGroup = tables.Item2;
        }
    }
}
