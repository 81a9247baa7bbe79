/*
 * Builds, filters and dispatches the project browser's context menu, and holds the actions that
 * its items start. ContextMenuCreate builds the menu tree from MenuGroups and SubMenuGroups and
 * stores each level in toolStripItemCollections_ under a BigInteger key; every item's Tag holds
 * that same key. MenuItemsVisible holds one BigInteger bit mask per tab page and table, which
 * ModifyCollectionMenuItemsVisible adjusts from the current row. ContextMenuConfigure then applies
 * the masks to the items, so the menu must already be built and the masks set before it runs. A
 * click is routed through ActionContextMenuItem to handlers that work on shared static state such
 * as DataRowCurr, TabsPage, TableRegular, TreeView and Model.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Numerics;
using System.Data;
using System.Runtime.InteropServices;

using BrightIdeasSoftware;
using pelsaVio;

using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using static ELSAVIO.Common.PBCfg;
using ELSAVIO.ProjectBrowser.Enums;
#endregion Using directives

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        #region local methods
        /// <summary>
        /// Modify the configuration to menu items that are visible.
        /// </summary>
        private static void ModifyCollectionMenuItemsVisible()
        {
            // Rewrites the mask for one tab page and table from the current row. AND-ing any flag
            // set with XCMIFlags[NotImplementedItemsInvisible] clears the bits of items marked as
            // not implemented. Each block checks that its key exists first; only the list view
            // block at the end indexes some entries directly, so those keys must exist or a
            // KeyNotFoundException is thrown.
            if (MenuItemsVisible.ContainsKey(TabsPage) && MenuItemsVisible[TabsPage].ContainsKey(Table.Setups))
            {
                // Setups rows get one of two flag sets, and IsDefault picks which one: the
                // active-setup set for the default setup, the plain setup set otherwise.
                if (DataRowCurr.Table.TableName == Table.Setups.ToString())
                {
                    // Casting to bool throws if the IsDefault column holds DBNull.
                    if (((bool)DataRowCurr[SetupsColumns._IsDefault.ToString()]))
                        MenuItemsVisible[TabsPage][Table.Setups][IdxToUseWithMenuItemsVisible] = XCMIFlags[XTarget.SetupsSetupActive] & XCMIFlags[XTarget.NotImplementedItemsInvisible];
                    else
                        MenuItemsVisible[TabsPage][Table.Setups][IdxToUseWithMenuItemsVisible] = XCMIFlags[XTarget.SetupsSetup] & XCMIFlags[XTarget.NotImplementedItemsInvisible];
                }
            }

            // Stays false unless the current row is a Measurements row on the Measurements tab;
            // the list view block below reads it to choose between the time-recording and the
            // normal measurement flags.
            bool bTimeRecording = false;
            if (MenuItemsVisible.ContainsKey(TabsPage) && MenuItemsVisible[TabsPage].ContainsKey(Table.Measurements) && TabsPage == PBCfg.TabPagePanel.Measurements)
            {
                if (DataRowCurr.Table.TableName == Table.Measurements.ToString())
                {
                    // The cast to int throws if the function type column holds DBNull.
                    switch ((int)DataRowCurr[MeasurementsColumns._FunctionType.ToString()])
                    {
                        default:
                            bTimeRecording = false;
                            MenuItemsVisible[TabsPage][Table.Measurements][IdxToUseWithMenuItemsVisible] = XCMIFlags[XTarget.ListViewMeasurements] & XCMIFlags[XTarget.NotImplementedItemsInvisible];
                            break;
                        // Every acceleration function type listed here gets the time-recording
                        // flag set; any other function type falls to the default branch.
                        case (int)MeasFunction.aAcceleration:
                        case (int)MeasFunction.aAccelerationQPZ:
                        case (int)MeasFunction.aAccelerationPZ:
                        case (int)MeasFunction.aAccelerationRot:
                        case (int)MeasFunction.aAccelerationRotPZ:
                        case (int)MeasFunction.aAccelerationQPolar1D:
                            bTimeRecording = true;
                            MenuItemsVisible[TabsPage][Table.Measurements][IdxToUseWithMenuItemsVisible] = XCMIFlags[XTarget.ListViewMeasurementsTimeRecording] & XCMIFlags[XTarget.NotImplementedItemsInvisible];
                            break;
                    }
                }
            }
            // A sub-workspace row takes the mask already set for the base table named in the row.
            // This block has to come after the Measurements block so that it copies the mask just
            // computed. For any other base table, the group-by and ungroup bits are OR-ed into the
            // sub-workspace's existing mask.
            if (MenuItemsVisible.ContainsKey(TabsPage) && MenuItemsVisible[TabsPage].ContainsKey(Table._SubWorkspace) && PBCfg.IsSubWorkspaceTable(DataRowCurr.Table))
            {
                if (PBCfg.ColumnValueNameOfBaseTable(DataRowCurr) == Table.Measurements.ToString())
                    MenuItemsVisible[TabsPage][Table._SubWorkspace][IdxToUseWithMenuItemsVisible] = MenuItemsVisible[TabsPage][Table.Measurements][IdxToUseWithMenuItemsVisible];
                else
                    if (PBCfg.ColumnValueNameOfBaseTable(DataRowCurr) == Table.Modes.ToString())
                    MenuItemsVisible[TabsPage][Table._SubWorkspace][IdxToUseWithMenuItemsVisible] = MenuItemsVisible[TabsPage][Table.Modes][IdxToUseWithMenuItemsVisible];
                else
                        if (PBCfg.ColumnValueNameOfBaseTable(DataRowCurr) == Table.Geometries.ToString())
                    MenuItemsVisible[TabsPage][Table._SubWorkspace][IdxToUseWithMenuItemsVisible] = MenuItemsVisible[TabsPage][Table.Geometries][IdxToUseWithMenuItemsVisible];
                else
                                if (PBCfg.ColumnValueNameOfBaseTable(DataRowCurr) == Table.GPSTracks.ToString())
                    MenuItemsVisible[TabsPage][Table._SubWorkspace][IdxToUseWithMenuItemsVisible] = MenuItemsVisible[TabsPage][Table.GPSTracks][IdxToUseWithMenuItemsVisible];
                else
                                    MenuItemsVisible[TabsPage][Table._SubWorkspace][IdxToUseWithMenuItemsVisible] = MenuItemsVisible[TabsPage][Table._SubWorkspace][IdxToUseWithMenuItemsVisible]
                                                                                                                 | keyGroupBy | keyUngroup;
            }
            // On a projects row, the "Add link to recording" bit depends on the Workspaces table:
            // if any row there is a master workspace, the bit is cleared with AND NOT; otherwise
            // it is set with OR.
            if (MenuItemsVisible.ContainsKey(TabsPage) && MenuItemsVisible[TabsPage].ContainsKey(Table.Projects) && PBCfg.IsAProjectsDataTable(DataRowCurr))
            {
                if (DataSetCurr.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().Any(x => PBCfg.IsMasterWorkspacesRow(x)))
                {
                    // remove "Add link to recording"
                    MenuItemsVisible[TabsPage][Table.Projects][IdxToUseWithMenuItemsVisible] = MenuItemsVisible[TabsPage][Table.Projects][IdxToUseWithMenuItemsVisible] & ~keyAddLinkToRecording;
                }
                else
                {
                    // add "Add link to recording"
                    MenuItemsVisible[TabsPage][Table.Projects][IdxToUseWithMenuItemsVisible] = MenuItemsVisible[TabsPage][Table.Projects][IdxToUseWithMenuItemsVisible] | keyAddLinkToRecording;
                }
            }
            // When the list view starts the action, this block overwrites the Measurements mask of
            // the Measurements tab, whatever TabsPage is. Because & binds tighter than ?:, the
            // not-implemented mask applies only to the licensed branch; without licenses, the
            // viewer flags are used unmasked.
            if (MenuItemsVisible.ContainsKey(TabsPage) && IsListViewTriggeredAction)
            {
                Table t = PBCfg.TableEnum(DataTableCurr);
                MenuItemsVisible[PBCfg.TabPagePanel.Measurements][Table.Measurements][IdxToUseWithMenuItemsVisible]
                    = Component.Manager.Licenses == null ? XCMIFlags[XTarget.ListViewMeasurementsViewer]
                                                         : (bTimeRecording ? XCMIFlags[XTarget.ListViewMeasurementsTimeRecording]
                                                                           : XCMIFlags[XTarget.ListViewMeasurements]) 
                                                            & XCMIFlags[XTarget.NotImplementedItemsInvisible];
                // With licenses, the Modes and GPS tracks masks are reset as well. The current
                // tab's mask for TableRegular is then narrowed to one of two recycle-bin sets,
                // chosen by whether TagSelectedTree equals the fixed value written here.
                if (Component.Manager.Licenses != null)
                {
                    MenuItemsVisible[PBCfg.TabPagePanel.Modes][Table.Modes][IdxToUseWithMenuItemsVisible]
                        = XCMIFlags[XTarget.ListViewModes] & XCMIFlags[XTarget.NotImplementedItemsInvisible];
                    MenuItemsVisible[PBCfg.TabPagePanel.ProjectGpsTracks][Table.GPSTracks][IdxToUseWithMenuItemsVisible]
                        = XCMIFlags[XTarget.ListViewGpsTracks] & XCMIFlags[XTarget.NotImplementedItemsInvisible];
                    MenuItemsVisible[TabsPage][TableRegular][IdxToUseWithMenuItemsVisible]
                        &= (long)TagSelectedTree == 72057594037927936L ? XCMIFlags[XTarget.ListViewRemoveItemsNotUsedWithRecycleBin] : XCMIFlags[XTarget.ListViewRemoveItemsUsedWithRecycleBin];
                }
            }
        }
        /// <summary>
        /// Gets the selected master data row.
        /// </summary>
        /// <param name="aObjectListView"></param>
        /// <returns>ignore selected recording data rows</returns>
        private static List<DataRow> GetSelectedManipulableMasterDataRows(ObjectListView aObjectListView)
        {
            // A FastDataListView yields DataRowView objects and other list views yield DataRow, so
            // each kind is unwrapped on its own path. Only master rows are kept,
            // ApplicationConfiguration and Projects rows are dropped, and an empty selection gives
            // an empty list.
            if (aObjectListView is FastDataListView)
                return aObjectListView.SelectedObjects.OfType<DataRowView>().
                                                 Where(x => PBCfg.IsMaster(x.Row)).
                                                 Where(x => x.Row.Table.TableName != Table.ApplicationConfiguration.ToString()).
                                                 Where(x => x.Row.Table.TableName != Table.Projects.ToString()).
                                                 Select(x => x.Row).
                                                 ToList();
            else
                return aObjectListView.SelectedObjects.OfType<DataRow>().
                                                 Where(x => PBCfg.IsMaster(x)).
                                                 Where(x => x.Table.TableName != Table.ApplicationConfiguration.ToString()).
                                                 Where(x => x.Table.TableName != Table.Projects.ToString()).
                                                 ToList();
        }
        /// <summary>
        /// Climbs from a row to the row that gets refreshed. The climb stops at a Projects,
        /// Workspaces or _SubWorkspace row, or at a row whose table has no parent relation or whose
        /// parent row is missing. Null in gives null out.
        /// </summary>
        private static DataRow GetModelRefresh(DataRow dataRow)
        {
            if (dataRow != null)
            {
                switch (dataRow.Table.TableName)
                {
                    // nameof gives the bare member name, "Projects" and so on, which is the same
                    // text the enum's ToString produces, so these match table names.
                    case nameof(Table.Projects):
                    case nameof(Table.Workspaces):
                    case nameof(Table._SubWorkspace):
                        break;
                    default:
                        if (dataRow.Table.ParentRelations.Count > 0)
                        {
                            // Only the first parent relation is followed. The climb recurses one
                            // level per call, so a row three levels below a workspace returns that
                            // workspace row.
                            DataRelation relation = dataRow.Table.ParentRelations[0];
                            DataRow dataRowParent = dataRow.GetParentRows(relation).FirstOrDefault();
                            if (dataRowParent != null)
                                dataRow = GetModelRefresh(dataRowParent);
                        }
                        break;
                }
            }
            return dataRow;
        }
        /// <summary>
        /// Should the context menu be configured.
        /// </summary>
        /// <returns>True if at least one menu item is visible and enabled</returns>
        private bool ContextMenuConfigure(PBCfg.TabPagePanel tabPagePanel, Table table)
        {
            // The && chain short-circuits, so when there is no entry or the mask is zero, the
            // items keep their previous visibility. Otherwise the visibility pass runs over the
            // whole main collection and decides the result.
            return MenuItemsVisible.ContainsKey(tabPagePanel) &&
                   MenuItemsVisible[tabPagePanel].ContainsKey(table) &&
                   !MenuItemsVisible[tabPagePanel][table][IdxToUseWithMenuItemsVisible].IsZero &&
                   ContextMenuItemVisibility(toolStripItemCollections_[keyMain], tabPagePanel, table);
        }

        /// <summary>
        /// Sets Available, Visible and Enabled on every item of one menu level and recurses into
        /// submenus. It returns true if any item on this level or below reported Enabled.
        /// </summary>
        private bool ContextMenuItemVisibility(ToolStripItemCollection toolStripItemCollection
                                              , PBCfg.TabPagePanel keyTabsPage, Table keyDataTable)
        {
            bool bReturn = false, bNeedSeparator = false;
            ToolStripItem lastActiveMenuItem = null, lastActiveSeparator = null;

            // Read once per call and used for every item on this level.
            bool recording = Instance.IsAcquisitionRunning();
            bool master = Instance.IsMasterProject();

            foreach (ToolStripItem item in toolStripItemCollection)
                if (item is ToolStripSeparator)
                {
                    // A separator shows only if at least one available item came after the
                    // previous separator, so leading and repeated separators are hidden.
                    if (bNeedSeparator) lastActiveSeparator = item;
                    item.Visible = bNeedSeparator;
                    bNeedSeparator = false;
                }
                else
                {
                    // Every non-separator item built by ContextMenuCreatePart carries its
                    // BigInteger key in Tag, so this cast holds for menus built there.
                    BigInteger menuItemKey = (BigInteger)item.Tag;

                    // An item is available when its key shares a bit with the mask. For example,
                    // key 0b0100 against mask 0b0110 gives 0b0100, which is non-zero, so the item
                    // is shown.
                    item.Available = 0 != (MenuItemsVisible[keyTabsPage][keyDataTable][IdxToUseWithMenuItemsVisible] & menuItemKey);

                    // A licensing check registered for the key can hide the item even when its
                    // mask bit is set.
                    if (IsLicensed.ContainsKey(menuItemKey)) item.Available &= IsLicensed[menuItemKey]();

                    // Enabled is read here before it is reset further down, so this uses the value
                    // left by the previous pass.
                    bReturn |= item.Enabled;

                    if (item.Available) lastActiveMenuItem = item;
                    if (!bNeedSeparator) bNeedSeparator = item.Available;

                    // A submenu's collection is stored under the parent item's own key, which is
                    // also its Tag, so the lookup finds the child level.
                    if (((ToolStripMenuItem)item).DropDownItems.Count > 0) bReturn |=
                            ContextMenuItemVisibility(toolStripItemCollections_[(BigInteger)item.Tag], keyTabsPage, keyDataTable);

                    // Every item is enabled again on each pass; only while an acquisition runs on
                    // the master project does the allowed-action check disable some of them.
                    item.Enabled = true;
                    if (recording && master)
                        item.Enabled = Instance.IsActionAllowedDuringAcquisition(item.Name);
                }
            // If the last visible separator comes after the last available item, it would trail
            // the menu, so it is hidden.
            if (null != lastActiveMenuItem && null != lastActiveSeparator
                && toolStripItemCollection.IndexOf(lastActiveMenuItem) < toolStripItemCollection.IndexOf(lastActiveSeparator))
                    lastActiveSeparator.Available = false;

            return bReturn;
        }
        /// <summary>
        /// Create context menu strip.
        /// </summary>
        public void ContextMenuCreate()
        {
            // Opening and Closed only toggle IsContextMenuStripInUse, which tracks whether the
            // menu is open.
            _contextMenuStrip = new ContextMenuStrip(this.components);
            _contextMenuStrip.Opening += ContextMenuOpening;
            _contextMenuStrip.Closed += ContextMenuClosed;

            // Each group fills the same main collection in turn, in the order the dictionary
            // enumerates them.
            foreach (KeyValuePair<int, IList<BigInteger>> group in MenuGroups)
                ContextMenuCreatePart(keyMain, group.Value, _contextMenuStrip);

            _contextMenuStrip.Items.AddRange(toolStripItemCollections_[keyMain]);
        }

        private void ContextMenuCreatePart(BigInteger key, IList<BigInteger> menuItems, ContextMenuStrip owner)
        {
            // The collection constructor takes an item array, so one placeholder item is passed
            // and removed at once, leaving an empty collection tied to the owner strip.
            if (!toolStripItemCollections_.ContainsKey(key))
            {
                toolStripItemCollections_[key] = new ToolStripItemCollection(owner, new ToolStripItem[] { new ToolStripMenuItem() });
                toolStripItemCollections_[key].Clear();
            }

            ToolStripItemCollection col = toolStripItemCollections_[key];

            foreach (BigInteger item in menuItems)
            {
                // keySeparator entries become separators; every other key becomes a menu item
                // whose text comes from XCMI and whose Name equals that text.
                if (item != keySeparator)
                    try
                    {
                        ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem() { Text = XCMI[item] };
                        toolStripMenuItem.Name = toolStripMenuItem.Text;
                        toolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
                        toolStripMenuItem.Tag = item;
                        col.Add(toolStripMenuItem);
                        // Items that have a SubMenuGroups entry get their children built
                        // recursively and attached as drop-down items. Only leaf items get the
                        // MouseUp handler, so clicking a parent just opens its submenu.
                        if (SubMenuGroups.ContainsKey(item))
                        {
                            ContextMenuCreatePart(item, SubMenuGroups[item], owner);
                            toolStripMenuItem.DropDownItems.AddRange(toolStripItemCollections_[item]);
                        }
                        else
                        {
                            toolStripMenuItem.MouseUp += ContextMenuItemMouseUp;
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors raised while building one item are logged with the item's text.
                        Logger.Error($"Property '{XCMI[item]}':", e);
                    }
                else
                {
                    ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
                    toolStripSeparator.Name = XCMI[keySeparator];
                    col.Add(toolStripSeparator);
                }
            }
        }

        /// <summary>
        /// Stores the clicked key in ContextMenuItem, logs the user action, then looks up the
        /// action for that key.
        /// </summary>
        private void ContextMenuItemMouseUp(object sender, MouseEventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;

            ContextMenuItem = (BigInteger)toolStripMenuItem.Tag;
            Logger.TraceUserAction(this, $"TabPage '{TagSelectedTree}'; DataTable '{TableRegular}'; ContextMenuItem '{XCMI[(BigInteger)toolStripMenuItem.Tag]}'");

            // The action is first looked up for the current TableRegular. An entry under
            // Table.__NotDefined serves as the fallback for any table. If neither exists, or the
            // key has no entry at all, only a warning is logged.
            if (ActionContextMenuItem.ContainsKey(ContextMenuItem))
            {
                if (ActionContextMenuItem[ContextMenuItem].ContainsKey(TableRegular))
                    ActionContextMenuItem[ContextMenuItem][TableRegular]();
                else
                    if (ActionContextMenuItem[ContextMenuItem].ContainsKey(Table.__NotDefined))
                    ActionContextMenuItem[ContextMenuItem][Table.__NotDefined]();
                else
                    Logger.Warn($"ContextMenuItem '{ContextMenuItem}': Table {TableRegular}: No action implemented.");
            }
            else
                Logger.Warn($"ContextMenuItem '{ContextMenuItem}' not implemented.");
        }
        private void ContextMenuOpening(object sender, CancelEventArgs e)
        {
            IsContextMenuStripInUse = true;
        }
        private void ContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            IsContextMenuStripInUse = false;
        }

        private static void EventAny(int eventAction, string arg = "")
        {
            // Passes the event number as text, plus the optional argument, to the component
            // manager under a fixed component name.
            Component.Manager.CreateComponent("mp_soa_cmd_project.application", true, $"{eventAction}", arg, "", "");
        }
        #endregion local methods

        #region local methods (action, topic specific)
        #region ActionDuplicate
        /// <summary>
        /// Duplicates the current Setups, Geometries or Layouts row in the database; rows of any
        /// other table do nothing. The database object is disposed by the using block, and any
        /// exception is logged rather than rethrown.
        /// </summary>
        private static void ActionDuplicate()
        {
            try
            {
                using (CNetSqLiteDatabase sqLiteDatabase = new CNetSqLiteDatabase())
                {
                    if (DataRowCurr.Table.TableName == Table.Setups.ToString())
                    {
                        string aName = DataRowCurr[SetupsColumns._Name.ToString()] as string;
                        string aComment = DataRowCurr[SetupsColumns._Comment.ToString()] as string;
                        // Duplicate returns the new name. An empty string means nothing was
                        // created, and then the reload and refresh are skipped.
                        string name = sqLiteDatabase.Duplicate(Table.Setups, aName, aComment);

                        if (name != string.Empty)
                        {
                            // The table is reloaded from the master database before the tab
                            // refresh, so the new row exists when cell editing is started on it by
                            // name.
                            VMPDB.UpdateOneTableWithDatabaseValues(Table.Setups.ToString(), VMPDB.DatabaseMaster);
                            Instance.RefreshTabsPageAndActicateCellEditing(PBCfg.TabPagePanel.ProjectSetups, name);
                        }
                    }
                    else
                    if (DataRowCurr.Table.TableName == Table.Geometries.ToString())
                    {
                        string aSchemaName = DataRowCurr[GeometriesColumns._Schema.ToString()] as string;
                        string aComment = DataRowCurr[GeometriesColumns._Comment.ToString()] as string;
                        string name = sqLiteDatabase.Duplicate(Table.Geometries, aSchemaName, aComment);

                        if (name != string.Empty)
                        {
                            VMPDB.UpdateOneTableWithDatabaseValues(Table.Geometries.ToString(), VMPDB.DatabaseMaster);
                            Instance.RefreshTabsPageAndActicateCellEditing(PBCfg.TabPagePanel.ProjectGeometries, name);
                        }
                    }
                    else
                    if (DataRowCurr.Table.TableName == Table.Layouts.ToString())
                    {
                        string schema = DataRowCurr[LayoutsColumns._Schema.ToString()] as string;
                        string aComment = DataRowCurr[LayoutsColumns._Comment.ToString()] as string;
                        string name = sqLiteDatabase.Duplicate(Table.Layouts, schema, aComment);

                        if (name != string.Empty)
                        {
                            VMPDB.UpdateOneTableWithDatabaseValues(Table.Layouts.ToString(), VMPDB.DatabaseMaster);
                            Instance.RefreshTabsPageAndActicateCellEditing(PBCfg.TabPagePanel.ProjectLayouts, name);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        #endregion ActionDuplicate

        #region ActionCopyReadOnlyPasteMaster
        /// <summary>
        /// Copies the current read-only Setups, Geometries or Layouts row into the master project,
        /// using its identifier, name or schema, and comment. The table is then reloaded for the
        /// master project's id and its tab refreshed without starting cell editing. Exceptions are
        /// logged.
        /// </summary>
        private static void ActionCopyReadOnlyPasteMaster()
        {
            try
            {
                using (CNetSqLiteDatabase sqLiteDatabase = new CNetSqLiteDatabase())
                {
                    if (DataRowCurr.Table.TableName == Table.Setups.ToString())
                    {
                        string readOnlyIdentifier = DataRowCurr[SetupsColumns._Identifier.ToString()] as string;
                        string aName = DataRowCurr[SetupsColumns._Name.ToString()] as string;
                        string aComment = DataRowCurr[SetupsColumns._Comment.ToString()] as string;

                        sqLiteDatabase.CopyReadOnlyPasteMaster(NameIds.Setups, aName, aComment, readOnlyIdentifier);

                        VMPDB.UpdateOneTableWithDatabaseValues(Table.Setups.ToString(), PBCfg.GetIdOfMasterProject(VMPDB.ViewModel));
                        Instance.RefreshTabsPage(PBCfg.TabPagePanel.ProjectSetups);
                    }
                    else
                    if (DataRowCurr.Table.TableName == Table.Geometries.ToString())
                    {
                        string readOnlyIdentifier = DataRowCurr[GeometriesColumns._Identifier.ToString()] as string;
                        string aSchemaName = DataRowCurr[GeometriesColumns._Schema.ToString()] as string;
                        string aComment = DataRowCurr[GeometriesColumns._Comment.ToString()] as string;

                        sqLiteDatabase.CopyReadOnlyPasteMaster(NameIds.Geometries, aSchemaName, aComment, readOnlyIdentifier);

                        VMPDB.UpdateOneTableWithDatabaseValues(Table.Geometries.ToString(), PBCfg.GetIdOfMasterProject(VMPDB.ViewModel));
                        Instance.RefreshTabsPage(PBCfg.TabPagePanel.ProjectGeometries);
                    }
                    else
                    if (DataRowCurr.Table.TableName == Table.Layouts.ToString())
                    {
                        string readOnlyIdentifier = DataRowCurr[LayoutsColumns._Identifier.ToString()] as string;
                        string schema = DataRowCurr[LayoutsColumns._Schema.ToString()] as string;
                        string aComment = DataRowCurr[LayoutsColumns._Comment.ToString()] as string;

                        sqLiteDatabase.CopyReadOnlyPasteMaster(NameIds.Layouts, schema, aComment, readOnlyIdentifier);

                        VMPDB.UpdateOneTableWithDatabaseValues(Table.Layouts.ToString(), PBCfg.GetIdOfMasterProject(VMPDB.ViewModel));
                        Instance.RefreshTabsPage(PBCfg.TabPagePanel.ProjectLayouts);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        #endregion ActionCopyReadOnlyPasteMaster

        #region ActionExpandAll
        /// <summary>
        /// With no table defined, the whole tree is expanded; otherwise only the subtree under
        /// Model is. BeginUpdate and EndUpdate hold back redrawing while many nodes change.
        /// </summary>
        private static void ActionExpandAll()
        {
            TreeView.BeginUpdate();
            if (TableRegular == Table.__NotDefined)
                TreeView.ExpandAll();
            else
                Expand(Model);
            TreeView.EndUpdate();
            // Scrolls the selected node back into view, because expanding can push it off screen.
            if (TreeView.SelectedObject != null) TreeView.EnsureModelVisible(TreeView.SelectedObject);
        }
        private static void ExpandAllChildren(System.Collections.IEnumerable enumChildren)
        {
            foreach (object row in enumChildren)
                Expand(row);
        }

        /// <summary>
        /// Expands depth first. A node is expanded only if it has a list item, but its children are
        /// visited even when it was already expanded.
        /// </summary>
        private static void Expand(object model)
        {
            if (TreeView.CanExpand(model))
            {
                if (!TreeView.IsExpanded(model))
                    if (TreeView.ModelToItem(model) != null) TreeView.Expand(model);

                ExpandAllChildren(TreeView.GetChildren(model));
            }
        }

        /// <summary>
        /// Works like Expand but stops descending once it reaches a row of the given table, so rows
        /// of that table are expanded while their children are not. The model must be a DataRow or
        /// the cast throws.
        /// </summary>
        private static void Expand(object model, DataTable aDataTable)
        {
            if (TreeView.CanExpand(model))
            {
                if (!TreeView.IsExpanded(model))
                    if (TreeView.ModelToItem(model) != null) TreeView.Expand(model);
                if (((DataRow)model).Table == aDataTable)
                    return;
                ExpandAllChildren(TreeView.GetChildren(model));
            }
        }
        #endregion ActionExpandAll

        #region ActionCollapseAll
        /// <summary>
        /// With no table defined, the whole tree is collapsed; otherwise the subtree under Model is
        /// collapsed from the bottom up, ending with Model itself.
        /// </summary>
        private static void ActionCollapseAll()
        {
            TreeView.BeginUpdate();
            if (TableRegular == Table.__NotDefined)
                TreeView.CollapseAll();
            else
            {
                CollapseAllChildren(TreeView.GetChildren(Model));
                Collapse(Model);
            }
            TreeView.EndUpdate();
        }

        /// <summary>
        /// Recurses only into expanded rows that are not marked deleted, and collapses each row's
        /// children before the row itself, so expanded descendants are collapsed too and not only
        /// the top node.
        /// </summary>
        private static void CollapseAllChildren(System.Collections.IEnumerable enumChildren)
        {
            foreach (object row in enumChildren)
                if (!PBCfg.IsDeleted(row as DataRow))
                    if (TreeView.IsExpanded(row))
                    {
                        CollapseAllChildren(TreeView.GetChildren(row));
                        Collapse(row);
                    }
        }

        private static void Collapse(object model)
        {
            if (TreeView.CanExpand(model))
                if (TreeView.IsExpanded(model))
                    TreeView.Collapse(model);
        }
        #endregion ActionCollapseAll

        #region ActionLoad or SaveFormat
        /// <summary>
        /// Opens the load dialog with OpenFileDialogFileOK as the callback. Afterwards, if either
        /// the persistence layer or the form asks for a refresh, the browser is saved and refreshed
        /// silently, both flags are cleared, and the master project file is marked dirty.
        /// </summary>
        private static void ActionLoadFormat()
        {
            pelsaVio.FileDialogs.OpenFileDialog(FileDialogsType.LoadFormatBrowser, new CancelEventHandler(OpenFileDialogFileOK));
            if (Persistency.Instance.RefreshProjectBrowser || Instance.RefreshProjectBrowser)
            {
                ActionSaveAndRefreshSilent();
                Persistency.Instance.RefreshProjectBrowser = false;
                Instance.RefreshProjectBrowser = false;
                Instance.DirtyMasterProjectFile();
            }
        }

        private static void ActionSaveFormat()
        {
            pelsaVio.FileDialogs.SaveFileDialog(FileDialogsType.SaveFormatBrowser, new CancelEventHandler(SaveFileDialogFileOK));
        }

        private static void OpenFileDialogFileOK(object sender, CancelEventArgs e)
        {
            OpenFileDialog openFileDialog = sender as OpenFileDialog;

            // Loading is limited to the dialog's initial directory, compared ignoring case. A file
            // from anywhere else only shows a message and is not loaded.
            if (!String.Equals(System.IO.Path.GetDirectoryName(openFileDialog.FileName), openFileDialog.InitialDirectory, StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show($"Can only load files from directory {openFileDialog.InitialDirectory}", "Loading Project Browser Format File"
                                , MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
            Persistency.Instance.LoadPersistColumns((sender as OpenFileDialog).FileName, KindOfLoad.UserInitiated);
        }

        private static void SaveFileDialogFileOK(object sender, CancelEventArgs e)
        {
            SaveFileDialog saveFileDialog = sender as SaveFileDialog;
            string aFileName = saveFileDialog.FileName;

            // A name chosen in another directory is moved into the initial directory, keeping the
            // file name. For example, D:\Other\a.xml with initial directory C:\Formats becomes
            // C:\Formats\a.xml. This comparison is case-sensitive, unlike the one used when
            // loading.
            if (System.IO.Path.GetDirectoryName(aFileName) != saveFileDialog.InitialDirectory)
            {
                aFileName = saveFileDialog.InitialDirectory + @"\" + System.IO.Path.GetFileName(aFileName);
            }

            Persistency.Instance.SavePersistColumns(aFileName);
        }
        #endregion ActionLoad or SaveFormat

        #region ActionGroupBy...
        private static long ApplyGroupByThisColumnToAllMasterWorkspaces { get; set; }
        #region ActionGroupByName
        /// <summary>
        /// Each group-by handler maps its menu key to a group-by value through MapToGroupByValue
        /// and passes it to ActionGroupByColumn with null as the second argument.
        /// </summary>
        private static void ActionGroupByName()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByName], null);
        }
        #endregion ActionGroupByName

        #region ActionGroupByFunctionType
        private static void ActionGroupByFunctionType()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByFunctionType], null);
        }
        #endregion ActionGroupByFunctionType

        #region ActionGroupByReferenceName
        private static void ActionGroupByReference()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByReference], null);
        }
        #endregion ActionGroupByReferenceName

        #region ActionGroupByReference
        private static void ActionGroupByReferenceChannel()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByReferenceChannel], null);
        }
        #endregion ActionGroupByReference

        #region ActionGroupByResponseName
        private static void ActionGroupByResponse()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByResponse], null);
        }
        #endregion ActionGroupByResponseName

        #region ActionGroupByResponse
        private static void ActionGroupByResponseChannel()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByResponseChannel], null);
        }
        #endregion ActionGroupByResponse

        #region ActionGroupByWhen
        private static void ActionGroupByMeasurementTime()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByMeasurementTime], null);
        }
        #endregion ActionGroupByWhen

        #region ActionGroupByUserId
        private static void ActionGroupByUserId()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByUserId], null);
        }
        #endregion ActionGroupByUserId

        #region ActionGroupByZ
        private static void ActionGroupByZ()
        {
            ActionGroupByColumn(MapToGroupByValue[keyGroupByZ], null);
        }

        /// <summary>
        /// True as soon as GroupsPresent holds at least one group.
        /// </summary>
        static public bool IsAnyGroupingActive { get { return GroupsPresent.Count > 0; } }
        #endregion ActionGroupByZ

        #region ActionGroupByPropertyValue
        /// <summary>
        /// Group by property value.
        /// </summary>
        private static void ActionGroupByPropertyValue()
        {
            Logger.Info($"** ToDo **");
        }
        #endregion ActionGroupByPropertyValue
        #endregion ActionGroupBy...
        #endregion local methods (action, topic specific)
    }
}
