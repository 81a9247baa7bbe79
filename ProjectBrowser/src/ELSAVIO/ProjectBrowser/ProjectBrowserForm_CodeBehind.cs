/*
 * Keeps the project browser's tree views and fast list views in step with the in-memory view model
 * held by VMPDB. Trees take their roots from VMPDB.TreeGetRoot. Each list view is bound to the
 * DefaultView of the table that PBCfg maps to its panel, and helper methods clear, snapshot and
 * restore these bindings across every panel that Cfg returns. The RefreshTabsPages methods share
 * one order: capture the selection, call BeginUpdate, update the view model, fix parent
 * visibility, accept changes, pass changed rows to ToReferenceDatabase, call EndUpdate, then
 * rebuild the roots, sort and restore the selection. The workspace and measurement refreshes track
 * a pending BeginUpdate, so their catch blocks can end the update and rebuild the tree.
 */
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.Common;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using static ELSAVIO.Common.PBCfg;
using tallaTra;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ELSAVIO.ProjectBrowser
{
    /// -------------------------------------------------------------------------------------
    public partial class ProjectBrowserForm : Form
    {
        #region Methods private
        /// <summary>
        /// Works only on the tree of the currently selected tree tab. It expands the tree to the
        /// configured depth, starting from the model at the top visible row, and then reapplies the
        /// persisted expansion from the view model. Both steps run between one BeginUpdate and
        /// EndUpdate pair.
        /// </summary>
        private void TreeViewSelectedUpdate()
        {
            TreeListView tlv = Cfg.TabPagePanelTreeListView(TagSelectedTree);

            tlv.BeginUpdate();
            Cfg.TabPagePanelTreeListViewExpandToCertainLevelIfConfigured(TagSelectedTree, tlv.GetModelObject(tlv.TopItemIndex), null);
            Cfg.TabPagePanelTreeListViewExpandPersistent(TagSelectedTree, VMPDB.ViewModel);
            tlv.Visible = true;
            tlv.EndUpdate();
        }

        private void TreeViewSetRoots()
        {
            TreeViewSetRoots(Cfg.TabPagePanelTreeListView(TagSelectedTree));
        }

        /// <summary>
        /// A null tree returns at once, with nothing changed. Otherwise the tree gets a new root
        /// collection from VMPDB, is sorted, is forced to redraw and is made visible, all inside
        /// one update block.
        /// </summary>
        private void TreeViewSetRoots(TreeListView tlv)
        {
            if (tlv == null)
                return;

            tlv.BeginUpdate();
            tlv.Roots = VMPDB.TreeGetRoot();
            // Sorting comes after the roots are assigned, so the new roots follow the tree's
            // current sort settings.
            tlv.Sort();
            TreeViewForceRedraw(tlv);
            tlv.Visible = true;
            tlv.EndUpdate();
        }

        /// <summary>
        /// Unbinds every list view and removes its columns, items and model objects. It then
        /// recomputes the selected-to-all-rows display for the now empty view. Because AllColumns
        /// is cleared as well, a view has no columns until ListViewsCreateColumnsAssignAspects
        /// builds them again.
        /// </summary>
        private void ListViewsClear()
        {
            foreach (KeyValuePair<TabPagePanel, FastDataListView> kvp in Cfg.TabPagePanelFastDataListView())
            {
                kvp.Value.DataSource = null;
                kvp.Value.AllColumns.Clear();
                kvp.Value.Items.Clear();
                kvp.Value.ClearObjects();

                ListViewRatioSelectedToAllRows(kvp.Value);
            }
        }

        /// <summary>
        /// Changes nothing. It only records the current DataSource of each list view in a
        /// dictionary keyed by the view, and ListViewsDataSourceSet later uses that dictionary to
        /// restore the bindings.
        /// </summary>
        private Dictionary<FastDataListView, Object> ListViewsDataSourceReset()
        {
            var aDictionary = new Dictionary<FastDataListView, Object>();

            foreach (KeyValuePair<TabPagePanel, FastDataListView> kvp in Cfg.TabPagePanelFastDataListView())
            {
                aDictionary[kvp.Value] = kvp.Value.DataSource;
            }

            return aDictionary;
        }

        /// <summary>
        /// Restores bindings from a snapshot made by ListViewsDataSourceReset. The dictionary
        /// indexer throws KeyNotFoundException for any view that Cfg returns but the snapshot
        /// lacks, so the snapshot must cover the same set of views.
        /// </summary>
        private void ListViewsDataSourceSet(Dictionary<FastDataListView, object> aDictionary)
        {
            foreach (KeyValuePair<TabPagePanel, FastDataListView> kvp in Cfg.TabPagePanelFastDataListView())
            {
                kvp.Value.DataSource = aDictionary[kvp.Value];
            }
        }

        /// <summary>
        /// Unbinds every list view. OfType drops null entries from the dictionary values, so the
        /// lambda never runs on a null view.
        /// </summary>
        private void ListViewsClearDataSource()
        {
            Cfg.TabPagePanelFastDataListView().Values.OfType<FastDataListView>().ToList().ForEach(x => x.DataSource = null);
        }

        /// <summary>
        /// The table is looked up by the enum member's name; for example, Table.Setups selects the
        /// view-model table "Setups". Panels mapped to Table.None keep whatever binding they
        /// already have.
        /// </summary>
        private void ListViewsSetDataSource()
        {
            foreach (KeyValuePair<TabPagePanel, FastDataListView> kvp in Cfg.TabPagePanelFastDataListView())
            {
                Table tableName = PBCfg.GetDataSourceOfListView(kvp.Key);

                if (tableName != Table.None)
                {
                    kvp.Value.DataSource = VMPDB.ViewModel.Tables[tableName.ToString()].DefaultView;

                    // After rebinding, the view is sorted and its column filters are reapplied, so
                    // the new rows follow the view's existing sort and filter settings.
                    kvp.Value.Sort();
                    kvp.Value.UpdateColumnFiltering();
                }
            }
        }

        /// <summary>
        /// Unlike ListViewsClear, this does not touch columns or DataSource. It only calls
        /// ClearObjects on each view.
        /// </summary>
        private void ListViewsClearObjects()
        {
            foreach (KeyValuePair<TabPagePanel, FastDataListView> kvp in Cfg.TabPagePanelFastDataListView())
            {
                kvp.Value.ClearObjects();
            }
        }

        /// <summary>
        /// Sometimes new data objects are not shown.
        /// </summary>
        private void ListViewsClearFilter()
        {
            // Removing each view's model filter lets every object of its source show again.
            foreach (KeyValuePair<TabPagePanel, FastDataListView> kvp in Cfg.TabPagePanelFastDataListView())
            {
                if (kvp.Value.ModelFilter != null)  // VisibilityColumn_CodeBehind.cs_19_04_2010 - without if-command we have a lot of InvalidEvent
                {
                    kvp.Value.ModelFilter = null;
                }
            }
        }

        private void TreeViewsClearDataSource()
        {
            // The counterpart of TreeViewsSetDataSource: it sets the roots of every tree to null.
            Cfg.TabPagePanelTreeListView().ToList().ForEach(x => x.Value.Roots = null);
        }

        private void TreeViewsSetDataSource()
        {
            // Each tree calls TreeGetRoot separately, so every tree is given its own root
            // collection from VMPDB.
            foreach (KeyValuePair<TabPagePanel, TreeListView> kvp in Cfg.TabPagePanelTreeListView())
            {
                kvp.Value.Roots = VMPDB.TreeGetRoot();
                kvp.Value.Sort();
            }
        }

        /// <summary>
        /// Runs once for each tree panel and passes that panel's added or modified rows on,
        /// together with this method's name as a string.
        /// </summary>
        private void TreeViewsToReferenceDatabaseAddedOrModifiedDataRows()
        {
            foreach (var item in Cfg.TabPagePanelTreeListView())
            {
                ToReferenceDatabaseAddedOrModifiedDataRows(item.Key, "TreeViewsToReferenceDatabaseAddedOrModifiedDataRows", 866 );
            }
        }

        /// <summary>
        /// Only the ProjectWorkspaces tree is auto-grouped, using the Workspaces table of the view
        /// model. Every tree, including that one, is sorted afterwards.
        /// </summary>
        private void TreeViewsAutoGroup()
        {
            foreach (KeyValuePair<TabPagePanel, TreeListView> kvp in Cfg.TabPagePanelTreeListView())
            {
                if (kvp.Key == TabPagePanel.ProjectWorkspaces)
                {
                    AutoGroupOnProjectOpen(VMPDB.ViewModel.Tables[Table.Workspaces.ToString()], kvp.Key, kvp.Value);
                }

                // On the workspaces tree, the sort runs after grouping, so it applies to the
                // grouped rows.
                kvp.Value.Sort();   // Achtung! Reihenfolge 10_05_2010
            }
        }
        // 07_05_2010 [
        private void ListViewsCreateColumnsAssignAspects()
        {
            // Creates the columns of each list view from the table PBCfg maps to its panel. A
            // panel mapped to Table.None passes that value on unchanged.
            foreach (var item in Cfg.TabPagePanelFastDataListView())
            {
                Table dataSource = PBCfg.GetDataSourceOfListView(item.Key);
                ListViewCreateColumns(item.Value, dataSource, true);
            }
        }
        // 07_05_2010 ]

        // 09_12_2010 [
        private void OpenAnyProject(String fileName, Boolean isMaster, Boolean isNewMaster, Boolean isRefresh = false)
        {
            // The bar is set to 20 before the project opens and is reset once VMPDB.ProjectOpen
            // returns.
            Component.SetProgressBarValue(20);

            VMPDB.ProjectOpen(fileName, isMaster, isNewMaster, isRefresh);

            Component.ResetProgressBar();
        }
        // 09_12_2010 ]

        private void SetAndSelectCurrentWorkspace()
        {
             // Chooses the workspace row flagged as default. If none is flagged, the first row
             // becomes the default and its _Default column is set to true in the view model. An
             // empty Workspaces table selects nothing.
             DataTable workspaces = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()];
             DataTable downloads  = VMPDB.ViewModel.Tables[Table._SubWorkspace.ToString()];
            
             DataRow defaultWorkspace = PBCfg.GetDefaultWorkspaceDataRow(workspaces);

            if (defaultWorkspace == null)
            {
                // 18_03_2011 [ if no workspace with isDefault == true then we set the first one
                defaultWorkspace = workspaces.Rows.OfType<DataRow>().FirstOrDefault();
                if (defaultWorkspace != null)
                {
                    defaultWorkspace[WorkspacesColumns._Default.ToString()] = true;
                }
                // 18_03_2011 ]
            }

            if (defaultWorkspace != null)
            {
                string workspaceId = PBCfg.ColumnValuePrimaryKey(defaultWorkspace);

                // The workspace row is found again by its primary key. Object.Equals compares the
                // two key strings by value, and FirstOrDefault returns the first match.
                DataRow currentWorkspace = workspaces.Rows.OfType<DataRow>().Where(x => Object.Equals(workspaceId, PBCfg.ColumnValuePrimaryKey(x))).FirstOrDefault();

                DataRow currentDownload = downloads.Rows.OfType<DataRow>().Where(x => Object.Equals(workspaceId, PBCfg.ColumnValueWorkspaceId(x)) && PBCfg.IsVisible(x)).FirstOrDefault();

                // Save values. 10_04_2011 
                String masterProjectId = PBCfg.GetIdOfMasterProject(VMPDB.ViewModel);

                // The row is made current in the workspaces tree, tlvWorkspaces, whichever tree
                // tab is selected.
                ChangeCurrentWorkspace(tlvWorkspaces, currentWorkspace);
            }
        }

        private void UpdateRecycleBin()
        {
            // Recursive marking starts at the first Projects row for which IsMaster is true.
            // Without such a row, nothing is marked.
            DataRow rootRow = VMPDB.ViewModel.Tables[Table.Projects.ToString()].Rows.OfType<DataRow>().Where(x => x.IsMaster()).FirstOrDefault();

            if (rootRow != null)
            {
                UpdateRecycleBin(new List<DataRow>() { rootRow });
            }
        }

        /// <summary>
        /// For each non-null row whose table has child relations, this recurses into its children
        /// through the first child relation, GetChildDataRelation(0). It marks the parent with
        /// DeletedChildrenSet when the child level returns true. All rows in one list come from the
        /// same child table, so the break at a row without child relations ends that whole level as
        /// a leaf level. For example, with master, then workspace W, then a deleted leaf row, the
        /// leaf list returns true and W is marked.
        /// </summary>
        private Boolean UpdateRecycleBin(List<DataRow> aListOfDataRows)
        {
             foreach(DataRow parent in aListOfDataRows)
            {
                 if (parent != null)
                 {
                     if (parent.Table.ChildRelations.Count > 0)
                     {
                         if (UpdateRecycleBin(parent.GetChildRows(parent.GetChildDataRelation(0)).ToList()))
                         {
                             parent.DeletedChildrenSet();
                         }
                     } else
                     {
                         break;
                     }
                 }
             }
             
             // The result tells the caller whether any row at this level is deleted or has deleted
             // children, which decides whether the parent is marked.
             return aListOfDataRows.OfType<DataRow>().Any(x => x.IsDeletedOrHasDeletedChildren());
        }

        /// <summary>
        /// Adds a workspace, or adds child rows to an existing workspace, in the workspaces tree. A
        /// workspace that is already grouped is ungrouped before the view model update and
        /// regrouped afterwards with its own grouping type. A new workspace takes its grouping type
        /// from XMLUse when no type is known. The method then reselects the rows, expands, makes
        /// the workspace current and selects the first object of the shown list.
        /// </summary>
        private void RefreshTabsPagesAddingWorkspaceWithMeasurementsOrAddingMeasurementsToWorkspace(String workspaceId)
        {
            TreeListView tlv = null;
            bool isUpdating = false;
            try
            {
                // An empty or whitespace id logs a warning and returns before BeginUpdate, so the
                // tree is never left inside an update.
                if (String.IsNullOrWhiteSpace(workspaceId))
                {
                    Logger.Warn("WorkspaceId is empty");
                    return;
                }

                if (TagSelectedTree != TabPagePanel.ProjectWorkspaces)
                    tabControlTreeViews.SelectedTab = tabPageTreeListViewWorkspaces;

                TabPagePanel aTabsPage = TabPagePanel.ProjectWorkspaces;
                tlv = Cfg.TabPagePanelTreeListView(aTabsPage);

                // The selection is captured before any change and assigned back after the roots
                // are rebuilt and sorted.
                var selectedObjects = tlv.SelectedObjects;
                tlv.BeginUpdate();
                // This flag tells the catch block whether EndUpdate is still pending.
                isUpdating = true;

                DataTable workspaces = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()];

                if (workspaces != null)
                {
                    DataRow existingWorkspace = workspaces.Rows.OfType<DataRow>().FirstOrDefault(x => Object.Equals(workspaceId, PBCfg.ColumnValuePrimaryKey(x)));

                    // 20_10_2010 [
                    bool isWorkspaceGrouped       = false;
                    long workspaceGroupingType    = 0; // 0 = not grouped

                    if (existingWorkspace != null)
                    {
                        isWorkspaceGrouped = PBCfg.IsWorkspaceGrouped(existingWorkspace);

                        // The explicit cast throws InvalidCastException when _GroupBy holds DBNull
                        // or a type that is not long; the catch block below handles it.
                        workspaceGroupingType = (long) existingWorkspace[WorkspacesColumns._GroupBy.ToString()];

                        // Ungrouping happens before the view model update, and
                        // AutoGroupingOnAddWorkspace groups the rows again afterwards.
                        if (isWorkspaceGrouped)
                            ActionUngroup(existingWorkspace);
                    }
                    // 20_10_2010 ]

                    VMPDB.Instance.UpdateViewModelAddWorkspaceWithChildRowsOrAddChildRowsToWorkspace(workspaceId);

                    if (existingWorkspace == null)
                    {
                        // A workspace that was new before the update must exist now. First throws
                        // otherwise, and the catch block ends the update and rebuilds the tree.
                        existingWorkspace = workspaces.Rows.OfType<DataRow>().First(x => Object.Equals(workspaceId, PBCfg.ColumnValuePrimaryKey(x)));

                        // Example: a new workspace starts at type 0. If the configured default is
                        // 2, the type becomes 2 and the workspace counts as grouped. A default of
                        // 0 leaves it ungrouped.
                        if (workspaceGroupingType == 0)
                        {
                            workspaceGroupingType = XMLUse.Current.ProjectBrowserDefaultGrouping;
                        }

                        if (workspaceGroupingType != 0)
                            isWorkspaceGrouped = true;
                    }

                    AutoGroupingOnAddWorkspace(aTabsPage, existingWorkspace, isWorkspaceGrouped, workspaceGroupingType);

                    PBCfg.VisibleIfCanHaveChildrenAndHasChildren(VMPDB.ViewModel);

                    // EndUpdate comes before the new roots are assigned, and the flag is cleared
                    // here so the catch block does not call EndUpdate a second time.
                    tlv.EndUpdate();
                    isUpdating = false;

                    tlv.Roots = VMPDB.TreeGetRoot();

                    tlv.Sort();

                    tlv.SelectedObjects = selectedObjects;

                    // 2010_02_28 [ nach hinzufüge von LaborMT werden die Kindknoten der grünen Einträge nicht angezeigt
                    var workspace3 = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().First(x => Object.Equals(workspaceId, PBCfg.ColumnValuePrimaryKey(x)));
                    // FirstOrDefault gives null when the workspace has no visible sub-workspace
                    // row, and that null is passed on to the expansion.
                    var download3  = VMPDB.ViewModel.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().FirstOrDefault(x => Object.Equals(workspaceId, PBCfg.ColumnValueWorkspaceId(x)) && PBCfg.IsVisible(x));

                    Cfg.TabPagePanelTreeListViewExpandToCertainLevelIfConfigured(aTabsPage, workspace3, download3);
                    // 2010_02_28 ]

                    // 27_09_2010 Damit die neue workspace markiert wird. Denn diese ist nun als deafult in der Datenbank definiert.
                    ChangeCurrentWorkspace(tlv, existingWorkspace);

                    //Die Objekte der rechten Seite anzeigen, die sich auf die selektierte Zeile beziehen
                    Cfg.TabPagePanelsListViewShow(tabControlListViews, TagSelectedTree, Table.None, ListViewSetCheckStateOfHeaderCheckBox);

                    // The selection of the current list view is cleared. Then its first
                    // DataRowView, if any, is selected.
                    FastDataListView fdlv = Cfg.TabPagePanelFastDataListView(TagSelectedList);

                    fdlv.SelectedObjects = null;

                    if (fdlv.ObjectsForClustering.OfType<DataRowView>().Any())
                    {
                        fdlv.SelectedObject = fdlv.ObjectsForClustering.OfType<DataRowView>().First();
                    }

                    // The changed rows are passed on only after the tree and list views show the
                    // new state.
                    ToReferenceDatabaseAddedOrModifiedDataRows(aTabsPage, "RefreshTabsPagesAddingWorkspaceWithMeasurementsOrAddingMeasurementsToWorkspace", 121 );
                }
            }
            catch (Exception error)
            {
                Logger.Error(error, 127, "RefreshTabsPagesAddingWorkspaceWithMeasurementsOrAddingMeasurementsToWorkspace");

                // If the failure happened between BeginUpdate and EndUpdate, the update is ended
                // and the tree is rebuilt. A failure before tlv is assigned leaves the flag false,
                // so a null tlv is never used here.
                if (isUpdating)
                {
                    tlv.EndUpdate();
                    tlv.Roots = VMPDB.TreeGetRoot();
                    tlv.Sort();
                }
            }
        }

        /// <summary>
        /// Reloads the Geometries table for the master project from the database, refreshes the
        /// geometries tab, and shows the list views that belong to the selected tree. An exception
        /// is only logged.
        /// </summary>
        private void RefreshTabsPagesAddingNewGeometries()
        {
            try
            {
                // #4 persistence dates 24_02_2010 VMPDB.ViewModel
                TabPagePanel aTabsPage = TabPagePanel.ProjectGeometries;

                VMPDB.UpdateOneTableWithDatabaseValues(
                    Table.Geometries.ToString(),
                    PBCfg.GetIdOfMasterProject(VMPDB.ViewModel));

                RefreshTabsPage(aTabsPage);

                //Die Objekte der rechten Seite anzeigen, die sich auf die selektierte Zeile beziehen
                Cfg.TabPagePanelsListViewShow(tabControlListViews, TagSelectedTree, Table.None, ListViewSetCheckStateOfHeaderCheckBox);
            }
            catch (Exception error)
            {
                Logger.Error("Exception '" + error.Message + "'", error);
            }
        }

        /// <summary>
        /// Reloads the Setups table for the master project and refreshes the setups tab. It then
        /// passes Item1 of the selection-change result for the current fdlvSetups selection to
        /// ToReferenceDatabaseSelectionChangedDataRows.
        /// </summary>
        private void RefreshTabsPagesAddingNewSetups()
        {
            try

            {
                VMPDB.UpdateOneTableWithDatabaseValues(
                        Table.Setups.ToString(),
                        PBCfg.GetIdOfMasterProject(VMPDB.ViewModel));

                RefreshTabsPage(TabPagePanel.ProjectSetups);

                var aListViewSelectionChanged = VMPDB.ListViewGetSelectionChangedDataRows(TabPagePanel.Setups, fdlvSetups.SelectedObjects);

                ToReferenceDatabaseSelectionChangedDataRows(aListViewSelectionChanged.Item1, "RefreshTabsPagesAddingNewSetups", 155);
            }
            catch (Exception error)
            {
                Logger.Error("Exception '" + error.Message + "'", error);
            }
        }

        /// <summary>
        /// Follows the same steps as the setups refresh for the Layouts table and fdlvLayouts. Its
        /// error log also names VMPDB.DatabaseMaster.
        /// </summary>
        private void RefreshTabsPagesAddingNewLayouts()
        {
            try
            {
                VMPDB.UpdateOneTableWithDatabaseValues(
                        Table.Layouts.ToString(),
                        PBCfg.GetIdOfMasterProject(VMPDB.ViewModel));

                RefreshTabsPage(TabPagePanel.ProjectLayouts);

                var aListViewSelectionChanged = VMPDB.ListViewGetSelectionChangedDataRows(TabPagePanel.Layouts, fdlvLayouts.SelectedObjects);

                ToReferenceDatabaseSelectionChangedDataRows(aListViewSelectionChanged.Item1, "RefreshTabsPagesAddingNewLayouts", 173);   // 10_03_2010
            }
            catch (Exception error)
            {
                Logger.Error("Exception '" + error.Message + "'; Database '" + VMPDB.DatabaseMaster + "'", error);
            }
        }

        // 08_03_2012 [>
        private void RefreshTabsPagesAddingNewLayoutsAndActivateCellEditing(String aLayoutId)
        {
            // When another tree tab is active, the layouts tab is selected before the refresh and
            // before the tree lookup below.
            if (TagSelectedTree != TabPagePanel.ProjectLayouts)
                tabControlTreeViews.SelectedTab = tabPageTreeListViewLayouts;

            RefreshTabsPagesAddingNewLayouts();

            var tlv = Cfg.TabPagePanelTreeListView(TagSelectedTree);

            // Matches the layout id with string ==, which compares by value. FirstOrDefault gives
            // null when no row matches, so cell editing of column 0 starts only when an item is
            // found.
            var item = tlv.ModelToItem(tlv.ObjectsForClustering.OfType<DataRow>().Where(x => PBCfg.ColumnValuePrimaryKey(x) ==  aLayoutId).FirstOrDefault());
            if (item != null)
            {
                tlv.StartCellEdit(item, 0);
            }
        }
        // 08_03_2012 <]
        
        private void RefreshTabsPagesAddingRecorders(TabPagePanel tabsPage, String aWorkspaceId)
        {
            try
            {
                //#0 Abspeichern des geklickten Knotens
                TreeListView tlv = Cfg.TabPagePanelTreeListView(tabsPage);

                var selectedObjects = tlv.SelectedObjects;

                tlv.BeginUpdate();


                // The row returned by the update is used later as the expansion target and as the
                // source of the recorder file path.
                DataRow tempRow = VMPDB.UpdateViewModelAddRecordersWithRecorderChannels();

                PBCfg.VisibleIfCanHaveChildrenAndHasChildren(VMPDB.ViewModel);

                // AcceptChanges commits all pending row changes of the whole view model DataSet.
                // Every row becomes Unchanged, and rows marked Deleted are removed.
                VMPDB.ViewModel.AcceptChanges();

                ToReferenceDatabaseAddedOrModifiedDataRows(tabsPage, "RefreshTabsPagesAddingRecorders", 213 );

                tlv.EndUpdate();

                tlv.Roots = VMPDB.TreeGetRoot();

                tlv.Sort();

                tlv.SelectedObjects = selectedObjects;

                // Die Ebene "Measurements" expanden,...
                var workspace6 = VMPDB.ViewModel.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().Where(x => Object.Equals(aWorkspaceId, PBCfg.ColumnValueWorkspaceId(x)) && PBCfg.IsVisible(x) && x[_SubWorkspaceColumns._NameOfRelatedTable.ToString()].ToString() == Table.Recorders.ToString()).FirstOrDefault();
                // Expands to the visible sub-workspace entry of this workspace whose related table is
                // Recorders, and to the recorder row just added.
                Cfg.TabPagePanelTreeListViewExpandToCertainLevelIfConfigured(tabsPage, workspace6, tempRow);

                //damit der neue recorder online beschrieben wird (ACHTUNG: Problem für fremde Messungen, wo die Recorder nur lesbar sind!)
                RecorderOverviewFilesWatcherAddToAndCreateIfConfigured((string)tempRow[RecordersColumns._FullPathName.ToString()]);
            }
            catch (Exception error)
            {
                Logger.Error("Exception '" + error.Message + "'", error);
            }
        }

        /// <summary>
        /// Adds mode rows for the workspace and refreshes the tree. It differs from the
        /// measurements variant in three ways: the selection is not restored, the sort is by the
        /// Modes _Name column, and a missing sub-workspace row is tolerated.
        /// </summary>
        private void RefreshTabsPagesAddingModes(TabPagePanel tabsPage, String aWorkspaceId)
        {
            try
            {
                TreeListView tlv = Cfg.TabPagePanelTreeListView(tabsPage);

                tlv.BeginUpdate();

                VMPDB.UpdateViewModelAddModes(aWorkspaceId);

                PBCfg.VisibleIfCanHaveChildrenAndHasChildren(VMPDB.ViewModel);

                // Finds the workspace's sub-workspace row whose related table is Modes.
                // FirstOrDefault gives null when there is none, and the null check below skips it.
                DataRow temp = VMPDB.ViewModel.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().Where(x => Object.Equals(x[_SubWorkspaceColumns._WorkspaceId.ToString()], aWorkspaceId)).Where(y => Object.Equals(Table.Modes.ToString(), PBCfg.ColumnValueNameOfRelatedTable(y))).FirstOrDefault();
                // The deleted mark is cleared only when the row has children, so an empty Modes
                // entry keeps its mark.
                if (temp != null && PBCfg.HasChildren(temp))
                {
                    temp.DeletedClear();
                }

                VMPDB.ViewModel.AcceptChanges();

                ToReferenceDatabaseAddedOrModifiedDataRows(tabsPage, "RefreshTabsPagesAddingModes", 256 );

                tlv.EndUpdate();

                tlv.Roots = VMPDB.TreeGetRoot();

                tlv.Sort(ModesColumns._Name.ToString());
            }
            catch (Exception error)
            {
                Logger.Error("Exception '" + error.Message + "'", error);
            }
        }

        /// <summary>
        /// Adds measurement rows to the workspace. Like the workspace refresh, it tracks a pending
        /// update so that a failure still ends the update and rebuilds the tree.
        /// </summary>
        private void RefreshTabsPagesAddingMeasurements(TabPagePanel tabsPage, String aWorkspaceId)
        {
            TreeListView tlv = null;
            bool isUpdating = false;
            try
            {
                #region Measurements - Code_27_05_2010 

                tlv = Cfg.TabPagePanelTreeListView(tabsPage);

                var selectedObjects = tlv.SelectedObjects;
                tlv.BeginUpdate();
                isUpdating = true;

                VMPDB.UpdateViewModelAddMeasurements(aWorkspaceId);

                PBCfg.VisibleIfCanHaveChildrenAndHasChildren(VMPDB.ViewModel);

                // First throws when the workspace has no Measurements entry; the exception is
                // logged and the tree is ended and rebuilt in the catch below.
                DataRow temp = VMPDB.ViewModel.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().Where(x => Object.Equals(x[_SubWorkspaceColumns._WorkspaceId.ToString()], aWorkspaceId)).Where(y => Object.Equals(Table.Measurements.ToString(), PBCfg.ColumnValueNameOfBaseTable(y))).First();
                // As for modes, the deleted mark of the Measurements entry is cleared only when
                // that entry has children.
                if (PBCfg.HasChildren(temp))
                {
                    temp.DeletedClear();
                }

                VMPDB.ViewModel.AcceptChanges();

                ToReferenceDatabaseAddedOrModifiedDataRows(tabsPage, "RefreshTabsPagesAddingMeasurements", 291 );

                tlv.EndUpdate();
                isUpdating = false;

                // The roots are rebuilt and sorted after EndUpdate, and then the selection
                // captured before the update is assigned back.
                tlv.Roots = VMPDB.TreeGetRoot();

                tlv.Sort();

                tlv.SelectedObjects = selectedObjects;

                #endregion Measurements
            }
            catch (Exception error)
            {
                Logger.Error("Exception '" + error.Message + "'", error);

                // The flag is true only between BeginUpdate and EndUpdate. In that case the update
                // is ended and the tree is rebuilt, so the control is not left frozen.
                if (isUpdating)
                {
                    tlv.EndUpdate();
                    tlv.Roots = VMPDB.TreeGetRoot();
                    tlv.Sort();
                }
            }
        }

        #endregion Methods private
    }
}
