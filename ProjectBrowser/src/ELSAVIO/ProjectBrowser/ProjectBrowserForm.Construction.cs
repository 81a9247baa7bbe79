/*
 * Builds the single project-browser form and prepares its tree and list views. The constructor
 * first runs the designer setup. It then tags every tab page with its panel enum and registers the
 * pages and their views in the Cfg lookups. Next it wires tree structure, check state, column
 * aspects and images to VMPDB delegates, starts the reference database task, and hides tabs and
 * menu entries when no licenses are present. Later, PersistencyBinding keeps exactly one table's
 * column-settings list subscribed so that edits are pushed into the matching list view.
 * DragCollection turns selected rows into drag elements grouped by project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.Database.Reference;
using ELSAVIO.ProjectBrowser.Properties;
using mpNetDragDrop;
using ListViewItem = System.Windows.Forms.ListViewItem;

// ReSharper disable ConditionIsAlwaysTrueOrFalse
// ReSharper disable ArrangeAccessorOwnerBody
// ReSharper disable InvocationIsSkipped

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        /// <summary>
        /// Cache of tool-strip item collections keyed by a BigInteger; it starts empty and nothing
        /// in these lines fills it.
        /// </summary>
        private IDictionary<BigInteger, ToolStripItemCollection> toolStripItemCollections_ = new Dictionary<BigInteger, ToolStripItemCollection>();

        /// <summary>
        /// For each tree tab panel, maps the table of a row to a function that turns a list of rows
        /// into a pair of strings. ProjectWorkspaces and RecycleBin share the same six entries,
        /// while ProjectGeometries only knows RootOfProjects and Projects. A table that is missing
        /// from a panel's inner dictionary therefore has no filter function for that panel.
        /// </summary>
        private Dictionary<PBCfg.TabPagePanel, Dictionary<Common.Database.Table, Func<List<DataRow>, Tuple<string, string>>>> RowFilterActions =
            new Dictionary<PBCfg.TabPagePanel, Dictionary<Common.Database.Table, Func<List<DataRow>, Tuple<string, string>>>>
            {
                {
                    PBCfg.TabPagePanel.ProjectWorkspaces, new Dictionary<Common.Database.Table, Func<List<DataRow>, Tuple<string, string>>>
                    {
                        { Common.Database.Table.RootOfProjects, FilterRemove },
                        { Common.Database.Table.Projects, FilterProjects },
                        { Common.Database.Table.Workspaces, FilterWorkspaces },
                        { Common.Database.Table.Recorders, FilterRecorderChannels },
                        { Common.Database.Table._SubWorkspace, FilterSubWorkspaces },
                        { Common.Database.Table._Groups, FilterGroups }
                    }
                },
                {
                    PBCfg.TabPagePanel.ProjectGeometries, new Dictionary<Common.Database.Table, Func<List<DataRow>, Tuple<string, string>>>
                    {
                        { Common.Database.Table.RootOfProjects, FilterRemove },
                        { Common.Database.Table.Projects, FilterProjectGeometries }
                    }
                },
                {
                    PBCfg.TabPagePanel.RecycleBin, new Dictionary<Common.Database.Table, Func<List<DataRow>, Tuple<string, string>>>
                    {
                        { Common.Database.Table.RootOfProjects, FilterRemove },
                        { Common.Database.Table.Projects, FilterProjects },
                        { Common.Database.Table.Workspaces, FilterWorkspaces },
                        { Common.Database.Table.Recorders, FilterRecorderChannels },
                        { Common.Database.Table._SubWorkspace, FilterSubWorkspaces },
                        { Common.Database.Table._Groups, FilterGroups }
                    }
                }
            };

        /// <summary>
        /// Captures the VMPDB singleton once, when the form is constructed; every tree and list
        /// delegate below is bound to this instance.
        /// </summary>
        public VMPDB VMPDB { get; } = VMPDB.Instance;
        /// <summary>
        /// Reference database singleton; the constructor starts its task through RunTask after the
        /// views are set up.
        /// </summary>
        private ELSAVIO.Database.Reference.ReferenceDatabase ReferenceDatabase_ = ReferenceDatabase.Instance;

        /// <summary>
        /// Remembers the selected row for each tree view; InitializeTreeViews seeds every
        /// registered tree view with null, so each one has a key from the start.
        /// </summary>
        private Dictionary<TreeListView, DataRow> TreeViewSelection = new Dictionary<TreeListView, DataRow>();
        private List<DataRow> TreeViewWorkspacesSelection = new List<DataRow>();

        /// <summary>
        /// Static selection tags shared by every caller of the form; only this class can assign
        /// them.
        /// </summary>
        public static PBCfg.TabPagePanel TagSelectedTree { get; private set; }
        public static PBCfg.TabPagePanel TagSelectedList { get; private set; }
        public static Common.Database.Table TagSelectedTable { get; private set; }

        /// <summary>
        /// Reading this goes through Instance, so the first access constructs the form.
        /// </summary>
        public static Panel Panel => Instance.panel;
        /// <summary>
        /// Resolves the form through Instance_.Value on every access; the constructor is private,
        /// so this is the only way to obtain the form.
        /// </summary>
        public static ProjectBrowserForm Instance => Instance_.Value;

        /// <summary>
        /// Must be assigned before the first access to Instance, because the constructor
        /// dereferences Component.Manager.Licenses.
        /// </summary>
        public static Component Component { get; set; }

        private ProjectBrowserForm()
        {
            // The designer controls must exist before tags and lookups can be set on them.
            InitializeComponent();
            // Fills the Cfg tab-page and view lookups that InitializeTreeViews and
            // InitializeListViews iterate, so it has to run before them.
            InitializeComponentSetTabProperties();
            InitializeActions();
            // A failure while wiring the views is logged and swallowed; construction continues
            // with views that may be only partly configured.
            try
            {
                InitializeTreeViews();
                InitializeListViews();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            ReferenceDatabase_.RunTask();

            // None is the sentinel that tells the first PersistencyBinding call there is no
            // earlier subscription to remove.
            LastPersistencyBindingTable = Common.Database.Table.None;

            // Without licenses, the Layouts, Setups and RecycleBin tree tabs are removed and every
            // list tab is cleared. The related menu entries are also dropped. The Cfg.TabPage
            // lookups used here were filled earlier, in InitializeComponentSetTabProperties.
            if (Component.Manager.Licenses is null)
            {
                tabControlTreeViews.TabPages.Remove(Cfg.TabPage(PBCfg.TabPagePanel.ProjectLayouts));
                tabControlTreeViews.TabPages.Remove(Cfg.TabPage(PBCfg.TabPagePanel.ProjectSetups));
                tabControlTreeViews.TabPages.Remove(Cfg.TabPage(PBCfg.TabPagePanel.RecycleBin));
                tabControlListViews.TabPages.Clear();
                MenuItemsVisible.Remove(PBCfg.TabPagePanel.Modes);
                MenuItemsVisible.Remove(PBCfg.TabPagePanel.RecorderChannels);
                MenuItemsVisible.Remove(PBCfg.TabPagePanel.Recorders);
                MenuItemsVisible.Remove(PBCfg.TabPagePanel.Geometries);
                MenuItemsVisible.Remove(PBCfg.TabPagePanel.ProjectWorkspaces);
                MenuItemsVisible.Remove(PBCfg.TabPagePanel.ProjectGeometries);
                MenuItemsVisible.Remove(PBCfg.TabPagePanel.ProjectGpsTracks);
            }
        }

        #region Internal Actions

        /// <summary>
        /// Set the specified data row as the 'default setup' to configure the hardware.
        /// </summary>
        public static bool SetDefaultSetup(DataRow dataRow)
        {
            // Acts only on rows whose table name equals the ApplicationSetups enum name; rows from
            // any other table are ignored.
            if (Equals(dataRow.Table.TableName, Common.Database.Table.ApplicationSetups.ToString()))
            {
                // The id is found through PBCfg.ColumnOrdinalId and cast to string, so a
                // non-string value in that column throws InvalidCastException.
                Component.ActivateDefaultSetup((string)dataRow[PBCfg.ColumnOrdinalId(dataRow)], true);
            }

            // Returns true whether or not a setup was activated.
            return true;
        }

        #endregion

        #region Form Initialization Methods

        /// <summary>
        /// Set the tab properties for all tabpages.
        /// - Name property of TabPage is assigned the value of ((TabPagePanel)TabPage.Tag).ToString()
        /// </summary>
        private void InitializeComponentSetTabProperties()
        {
            // TreeListView Tabs
            tabPageTreeListViewWorkspaces.Name = PBCfg.TabPagePanel.ProjectWorkspaces.ToString();
            // Each tab keeps its panel enum in Tag and the enum's text in Name; the lookup
            // builders unbox Tag, so every tree tab must be tagged before the call below.
            tabPageTreeListViewWorkspaces.Tag = PBCfg.TabPagePanel.ProjectWorkspaces;
            tabPageTreeListViewGeometries.Name = PBCfg.TabPagePanel.ProjectGeometries.ToString();
            tabPageTreeListViewGeometries.Tag = PBCfg.TabPagePanel.ProjectGeometries;
            tabPageTreeListViewSetups.Name = PBCfg.TabPagePanel.ProjectSetups.ToString();
            tabPageTreeListViewSetups.Tag = PBCfg.TabPagePanel.ProjectSetups;
            tabPageTreeListViewLayouts.Name = PBCfg.TabPagePanel.ProjectLayouts.ToString();
            tabPageTreeListViewLayouts.Tag = PBCfg.TabPagePanel.ProjectLayouts;
            tabPageTreeListViewRecycleBin.Name = PBCfg.TabPagePanel.RecycleBin.ToString();
            tabPageTreeListViewRecycleBin.Tag = PBCfg.TabPagePanel.RecycleBin;
            // Runs only after all five tree tabs have tags; an untagged page would make the
            // unboxing cast throw NullReferenceException.
            InitializeTreeListViewLookups();

            // ListView Tabs
            tabPageListViewMeasurements.Name = PBCfg.TabPagePanel.Measurements.ToString();
            tabPageListViewMeasurements.Tag = PBCfg.TabPagePanel.Measurements;
            tabPageListViewModes.Name = PBCfg.TabPagePanel.Modes.ToString();
            tabPageListViewModes.Tag = PBCfg.TabPagePanel.Modes;
            tabPageListViewRecorders.Name = PBCfg.TabPagePanel.Recorders.ToString();
            tabPageListViewRecorders.Tag = PBCfg.TabPagePanel.Recorders;
            tabPageListViewRecorderChannels.Name = PBCfg.TabPagePanel.RecorderChannels.ToString();
            tabPageListViewRecorderChannels.Tag = PBCfg.TabPagePanel.RecorderChannels;
            tabPageListViewGeometries.Name = PBCfg.TabPagePanel.Geometries.ToString();
            tabPageListViewGeometries.Tag = PBCfg.TabPagePanel.Geometries;
            tabPageListViewSetups.Name = PBCfg.TabPagePanel.Setups.ToString();
            tabPageListViewSetups.Tag = PBCfg.TabPagePanel.Setups;
            tabPageListViewLayouts.Name = PBCfg.TabPagePanel.Layouts.ToString();
            tabPageListViewLayouts.Tag = PBCfg.TabPagePanel.Layouts;
            tabPageListViewGpsTracks.Name = PBCfg.TabPagePanel.ProjectGpsTracks.ToString();
            tabPageListViewGpsTracks.Tag = PBCfg.TabPagePanel.ProjectGpsTracks;
            // Same precondition for the eight list tabs, including the GpsTracks tab, which is
            // tagged with ProjectGpsTracks.
            InitializeListViewLookups();
        }

        /// <summary>
        /// Prepare lookup tables for each tabpage's Tag property that contains the other TreeListView controls.
        /// </summary>
        private void InitializeTreeListViewLookups()
        {
            // Walks every page present in the tree tab control.
            foreach (TabPage tabPage in tabControlTreeViews.TabPages)
            {
                // Unboxes the tag set in InitializeComponentSetTabProperties.
                var key = (PBCfg.TabPagePanel)tabPage.Tag;
                var value = tabPage;
                // Registers the page under its panel key so that later code can find or remove it
                // by enum.
                Cfg.TabPage(key, value);
                // Only the first child control is inspected, so each page needs at least one
                // control, or Controls[0] throws. Pages whose first control is not a TreeListView
                // are registered as pages but get no tree view entry.
                if (tabPage.Controls[0] is TreeListView)
                {
                    Cfg.TabPagePanelTreeListView(key, (TreeListView)tabPage.Controls[0]);
                }
            }
        }

        /// <summary>
        /// Prepare lookup tables for each tabpage's Tag property that contains the other ListView controls.
        /// </summary>
        private void InitializeListViewLookups()
        {
            // Walks every page in the list tab control.
            foreach (TabPage tabPage in tabControlListViews.TabPages)
            {
                var key = (PBCfg.TabPagePanel)tabPage.Tag;
                var value = tabPage;
                // Registers the page in the same Cfg.TabPage lookup that the tree tabs use.
                Cfg.TabPage(key, value);

                // The test is for ObjectListView, but the next line casts to FastDataListView, so
                // a matching control must actually be a FastDataListView for the cast to succeed.
                if (tabPage.Controls[0] is ObjectListView)
                {
                    Cfg.TabPagePanelFastDataListView(key, (FastDataListView)tabPage.Controls[0]);
                }
            }
        }

        /// <summary>
        /// ListView controls - set the check state handlers and the filter menu builder
        /// </summary>
        private void InitializeListViews()
        {
            // Each registered list view gets its check-state getter and putter from VMPDB and its
            // own new FilterMenuBuilder4ProjectBrowser instance.
            foreach (KeyValuePair<PBCfg.TabPagePanel, FastDataListView> entry in Cfg.TabPagePanelFastDataListView())
            {
                ((ObjectListView)entry.Value).CheckStatePutter = VMPDB.ListViewCheckStatePutter;
                ((ObjectListView)entry.Value).CheckStateGetter = VMPDB.ListViewCheckStateGetter;

                ((ObjectListView)entry.Value).FilterMenuBuildStrategy = new FilterMenuBuilder4ProjectBrowser();

            }

            // Settings within FastDataListView4ProjectBrowser controls
            FastDataListView4ProjectBrowser.ExternalActions(
                ActionShowModifyColumns,
                ActionLoadFormat,
                ActionSaveFormat
            );
        }

        /// <summary>
        /// TreeListView controls - set the data providers, columns and other displayed information
        /// </summary>
        private void InitializeTreeViews()
        {
            // Treelist properties
            foreach (TreeListView treeListView in Cfg.TabPagePanelTreeListView().Values)
            {
                // Expansion and children come from VMPDB, so every tree shows the hierarchy that
                // VMPDB reports.
                treeListView.CanExpandGetter = VMPDB.TreeCanExpandGetter;
                treeListView.ChildrenGetter = VMPDB.TreeChildrenGetter;

                ((ObjectListView)treeListView).CheckStatePutter = VMPDB.TreeCheckStatePutter;
                ((ObjectListView)treeListView).CheckStateGetter = VMPDB.TreeCheckStateGetter;

                // Seeds the selection entry with null so that lookups by tree view find a key
                // before anything is selected.
                TreeViewSelection[treeListView] = null;
            }

            // Model Filter 
            ((ObjectListView)tlvWorkspaces).ModelFilter = new ModelFilterTreeListView(false);
            ((ObjectListView)tlvGeometries).ModelFilter = ((ObjectListView)tlvWorkspaces).ModelFilter;
            ((ObjectListView)tlvSetups).ModelFilter = ((ObjectListView)tlvWorkspaces).ModelFilter;
            ((ObjectListView)tlvLayouts).ModelFilter = ((ObjectListView)tlvWorkspaces).ModelFilter;
            ((ObjectListView)tlvRecycleBin).ModelFilter = new ModelFilterTreeListView(true);

            // Some images for tree view list
            ((ObjectListView)tlvWorkspaces).SmallImageList.Images.Add(PBCfg.CurrentWorkspaceImageKey(true), Resources.Control);
            ((ObjectListView)tlvWorkspaces).SmallImageList.Images.Add(PBCfg.CurrentWorkspaceImageKey(false), Resources.ControlStopSquareSmall);
            ((ObjectListView)tlvWorkspaces).SmallImageList.Images.Add(PBCfg.CurrentTableImageKey(true), Resources.ApplicationSmallListBlue);
            ((ObjectListView)tlvWorkspaces).SmallImageList.Images.Add(PBCfg.CurrentTableImageKey(false), Resources.ApplicationSmallListBlue);
            ((ObjectListView)tlvGeometries).SmallImageList.Images.Add(PBCfg.CurrentTableImageKey(true), Resources.ApplicationSmallListBlue);
            ((ObjectListView)tlvGeometries).SmallImageList.Images.Add(PBCfg.CurrentTableImageKey(false), Resources.ApplicationSmallListBlue);
            ((ObjectListView)tlvSetups).SmallImageList.Images.Add(PBCfg.CurrentSetupImageKey(true), Resources.FlagRedSmall);
            ((ObjectListView)tlvSetups).SmallImageList.Images.Add(PBCfg.CurrentSetupImageKey(false), Resources.FlagWhiteSmall);
            ((ObjectListView)tlvRecycleBin).SmallImageList.Images.Add(PBCfg.CurrentTableImageKey(true), Resources.ApplicationSmallListBlue);
            ((ObjectListView)tlvRecycleBin).SmallImageList.Images.Add(PBCfg.CurrentTableImageKey(false), Resources.ApplicationSmallListBlue);

            // TreeListView column - 'Name'
            tlvWorkspacesColumnName.Renderer = (IRenderer)RendererObjectListView.EnumTreeRenderer;
            // Geometries shares the enum tree renderer with Workspaces and RecycleBin.
            tlvGeometriesColumnName.Renderer = (IRenderer)RendererObjectListView.EnumTreeRenderer;
            // The Setups and Layouts name columns get an aspect getter instead of the enum tree
            // renderer.
            tlvSetupsColumnName.AspectGetter = VMPDB.TreeColumnNameAspectGetter;
            tlvLayoutsColumnName.AspectGetter = VMPDB.TreeColumnNameAspectGetter;
            tlvRecycleBinColumnName.Renderer = (IRenderer)RendererObjectListView.EnumTreeRenderer;

            // TreeListView column - 'Elements'
            tlvWorkspacesColumnElements.AspectGetter = VMPDB.TreeColumnElementsAspectGetter;
            tlvGeometriesColumnElements.AspectGetter = VMPDB.TreeColumnElementsAspectGetter;
            tlvSetupsColumnElements.AspectGetter = VMPDB.TreeColumnElementsAspectGetter;
            tlvLayoutsColumnElements.AspectGetter = VMPDB.TreeColumnElementsAspectGetter;
            // RecycleBin counts its elements through its own getter; the other four trees share
            // the common one.
            tlvRecycleBinColumnElements.AspectGetter = VMPDB.TreeColumnElementsAspectGetterRecycleBin;

            // TreeListView column - 'MasterFlag'
            tlvWorkspacesColumnMasterFlag.AspectGetter = VMPDB.TreeColumnMasterFlagAspectGetter;
            // All five trees share the same master-flag getter.
            tlvGeometriesColumnMasterFlag.AspectGetter = VMPDB.TreeColumnMasterFlagAspectGetter;
            tlvSetupsColumnMasterFlag.AspectGetter = VMPDB.TreeColumnMasterFlagAspectGetter;
            tlvLayoutsColumnMasterFlag.AspectGetter = VMPDB.TreeColumnMasterFlagAspectGetter;
            tlvRecycleBinColumnMasterFlag.AspectGetter = VMPDB.TreeColumnMasterFlagAspectGetter;

            // TreeListView column - 'dbid'
            tlvWorkspacesColumnDbid.AspectGetter = VMPDB.TreeColumnDbidAspectGetter;
            // All five trees read the dbid column through the same getter.
            tlvGeometriesColumnDbid.AspectGetter = VMPDB.TreeColumnDbidAspectGetter;
            tlvSetupsColumnDbid.AspectGetter = VMPDB.TreeColumnDbidAspectGetter;
            tlvLayoutsColumnDbid.AspectGetter = VMPDB.TreeColumnDbidAspectGetter;
            tlvRecycleBinColumnDbid.AspectGetter = VMPDB.TreeColumnDbidAspectGetter;

            // TreeListView column - 'rowid'
            tlvWorkspacesColumnRowid.AspectGetter = VMPDB.TreeColumnRowidAspectGetter;
            // All five trees read the rowid column through the same getter.
            tlvGeometriesColumnRowid.AspectGetter = VMPDB.TreeColumnRowidAspectGetter;
            tlvSetupsColumnRowid.AspectGetter = VMPDB.TreeColumnRowidAspectGetter;
            tlvLayoutsColumnRowid.AspectGetter = VMPDB.TreeColumnRowidAspectGetter;
            tlvRecycleBinColumnRowid.AspectGetter = VMPDB.TreeColumnRowidAspectGetter;

            // TreeListView column 'Name' - treeview image loop
            tlvWorkspacesColumnName.ImageGetter = VMPDB.TreeColumnNameImageGetter;
            // Name-column images come from VMPDB; the Layouts tree is not given an image getter
            // here.
            tlvGeometriesColumnName.ImageGetter = VMPDB.TreeColumnNameImageGetter;
            tlvSetupsColumnName.ImageGetter = VMPDB.TreeColumnNameImageGetter;
            tlvRecycleBinColumnName.ImageGetter = VMPDB.TreeColumnNameImageGetter;

            // style the lines between cell
            var treeRenderer = tlvWorkspaces.TreeColumnRenderer;
            // Styles only the Workspaces tree's column renderer, with a half-pixel black pen.
            treeRenderer.LinePen = new Pen(Color.Black, 0.5f);
            // Draws the connecting tree lines dotted.
            treeRenderer.LinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
        }

        #endregion

        #region Column Persistency

        /// <summary>
        /// Static, so the binding state is shared across the class; None means that nothing is
        /// subscribed.
        /// </summary>
        private static Common.Database.Table LastPersistencyBindingTable { get; set; }

        /// <summary>
        /// Bind the column settings of the specified table to the list view columns.
        /// </summary>
        public void PersistencyBinding(Common.Database.Table table)
        {
            // Detaches the handler from the previously bound table so that only one table's column
            // list raises events at a time.
            if (LastPersistencyBindingTable != Common.Database.Table.None)
            {
                Persistency.Instance[LastPersistencyBindingTable].ListChanged -= BindingListListChanged;
            }

            // Subscribes the new table and records it, so that the next call can detach it.
            Persistency.Instance[table].ListChanged += BindingListListChanged;
            LastPersistencyBindingTable = table;
        }

        /// <summary>
        /// Set to true after a single column item changes.
        /// </summary>
        private bool RefreshProjectBrowser { get; set; }

        private void BindingListListChanged(object sender, ListChangedEventArgs e)
        {
            // If the sender is not a BindingList of PersistColumn, this is null and the
            // ItemChanged branch would throw when it indexes the list.
            var bindingList = sender as BindingList<Persistency.PersistColumn>;
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                // Column name and table come from the changed item, and the table is taken from
                // Id.Key. For example, hiding column "Name" of Projects arrives as ItemChanged at
                // that item's NewIndex.
                ListViewUpdateColumnsOnItemChanged(bindingList[e.NewIndex].ColumnName, bindingList[e.NewIndex].Id.Key);
                RefreshProjectBrowser = true;
                return;
            }

            // A Reset rebuilds the columns for Persistency.TagSelectedTable rather than the bound
            // table; other change types such as add, delete or move are ignored.
            if (e.ListChangedType == ListChangedType.Reset)
            {
                ListViewUpdateColumnsOnReset(Persistency.TagSelectedTable);
            }
        }

        /// <summary>
        /// Apply the changed column settings of the specified table to its list view.
        /// </summary>
        private void ListViewUpdateColumnsOnItemChanged(string aColumnName, Common.Database.Table aTable)
        {
            // Maps the table to its list panel; the enum default means that no list view shows
            // this table, so nothing is done.
            var tabPagePanel = PBCfg.DataSourceToListView(aTable);
            if (tabPagePanel == default(PBCfg.TabPagePanel))
            {
                return;
            }

            // Only tables that have stored column specifications are applied.
            if (Persistency.HasTableColumnSpecifications(aTable))
            {
                try
                {
                    var listView = Cfg.TabPagePanelFastDataListView(tabPagePanel);
                    // Batches all column edits between BeginUpdate and EndUpdate.
                    listView.BeginUpdate();
                    foreach (var persistColumn in Persistency.Instance[aTable])
                    {
                        try
                        {
                            // Matches columns by Name; a persisted column with no list view column
                            // is skipped.
                            var column = listView.AllColumns.Find(x => x.Name == persistColumn.ColumnName);
                            if (column != null)
                            {
                                column.Text = persistColumn.ColumnText;
                                column.IsVisible = persistColumn.Visible;
                            }
                        }
                        catch (Exception exception)
                        {
                            // Logs the position padded to two digits; for example, position 3 of
                            // column "Name" gives "03 -> Name". The loop then continues with the
                            // next column.
                            Logger.Error(string.Format("{0:D2} -> {1}", persistColumn.Position, persistColumn.ColumnName), exception);
                        }
                    }

                    // Adds the column and its data to the underlying data table before
                    // RebuildColumns, so that the rebuilt column has values to show.
                    VMPDB.Instance.DataTableAddColumnWithData(aTable.ToString(), aColumnName);
                    listView.RebuildColumns();
                    // Shows checkboxes only when the column's values are bool. If no column has
                    // that name, Find returns null and the resulting exception is logged by the
                    // outer catch.
                    listView.AllColumns.Find(x => x.Name == aColumnName).CheckBoxes = IsColumnValueOfTypeBool(aTable, aColumnName);
                    listView.EndUpdate();
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                }
            }
        }

        #endregion

        #region Remaining Action Methods

        /// <summary>
        /// Returns an empty collection for null, empty or non-draggable input. The item type and
        /// the column ordinals come from the first row's table, so all rows are expected to share
        /// one table.
        /// </summary>
        private CNetDragCollection DragCollection(List<System.Data.DataRow> aListOfDataRows)
        {
            var result = new CNetDragCollection();

            if (aListOfDataRows == null || aListOfDataRows.Count < 1 || !CNetDragElement.IsValidDragItemType(aListOfDataRows.First().Table.TableName))
            {
                return result;
            }

            var dataRow = aListOfDataRows.First().Table;
            var dragItemType = CNetDragElement.GetDragItemType(dataRow.TableName);
            // The project-path ordinal is derived from the first entry of
            // DragDropSelectedAndCheckedItems, not from aListOfDataRows.
            var columnOrdinalIdOfProjectFullPathName = PBCfg.ColumnOrdinalIdOfProjectOrWorkspaceOrRecorderOfDraggableRow(DragAndDropExchange.DragDropSelectedAndCheckedItems.FirstOrDefault());
            // Groups rows by their project path string and keys each group by its first row. For
            // example, rows A1 and A2 with path "p1" plus B1 with "p2" give two groups. The
            // helper's keys then become each element's ProjectFile.
            var dictionaryOfProjectFullPathNameWithListOfDraggableRows = Cfg.GetProjectFullPathNamesWithListOfRelatedDataRows(aListOfDataRows
                .OfType<System.Data.DataRow>()
                .GroupBy(x => (string)x[columnOrdinalIdOfProjectFullPathName])
                .ToDictionary(x => x.First(), y => y.ToList())
            );

            // Name and primary-key ordinals supply the text and the id of each drag item.
            var columnOrdinalName = PBCfg.ColumnOrdinalName(dataRow);
            var columnOrdinalId = PBCfg.ColumnOrdinalPrimaryKey(dataRow);
            foreach (var entry in dictionaryOfProjectFullPathNameWithListOfDraggableRows)
            {
                // One drag element is created per project, and every row of that project's group
                // is added to it.
                var project = new CNetDragElement
                {
                    ProjectFile = entry.Key
                };
                result.Elements.Add(project);
                foreach (var dragDropData in entry.Value)
                {
                    // Both values are cast to string, so a non-string name or key throws
                    // InvalidCastException.
                    project.AddItem(dragItemType, (string)dragDropData[columnOrdinalName], (string)dragDropData[columnOrdinalId]);
                }
            }

            return result;
        }


        public event EventHandler ClosingWindow_;
        public event EventHandler ClosedWindow_;

        #endregion
    }
}
