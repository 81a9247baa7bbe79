/*
 * Keeps the registry that links each tab page panel key to its tree list view, fast data list
 * view, generic object list view and tab page, and decides from fixed tables which list view tabs
 * a tree panel or a selected tree row should show. Registration goes through the setter overloads,
 * and every lookup, show, expand and selection method reads those same static dictionaries, so
 * views and pages must be registered before the others are called. TabPagePanelsListViewShow adds,
 * removes and reorders the tab pages of a tab control to match the data the list views hold. The
 * expand methods open tree nodes either on first show, along the parent path of one row, or from
 * per-row state kept with a data set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ELSAVIO.ProjectBrowser
{
  using ELSAVIO.Common;
  using static ELSAVIO.Common.PBCfg;
  using ELSAVIO.Common.Logging;

  using BrightIdeasSoftware;

  public static class Cfg
  {

    /// <summary>
    /// Tree panels expanded by TabPagePanelTreeListViewExpandIfConfigured; int.MinValue means
    /// expand everything and select the second row, any other value is the depth passed to the
    /// level-limited ExpandNode, so 1 on the cable tree opens the root and its direct children.
    /// </summary>
    private static Dictionary<TabPagePanel, int> TreeListViewsRequireExpandOnShow = new ()
    {
      { TabPagePanel.WireListView_TreeListView, int.MinValue }
     ,{ TabPagePanel.TransmitterListView_TreeListView, int.MinValue }
     ,{ TabPagePanel.TestSystemListView_TreeListView, int.MinValue }
     ,{ TabPagePanel.ProjectListView_TreeListView, int.MinValue }
     ,{ TabPagePanel.CableListView_TreeListView, 1 }
    };
    /// <summary>
    /// Tree panels for which TabPagePanelTreeListViewExpandToCertainLevelIfConfigured opens the
    /// path down to a given row; any other panel only gets a debug log there.
    /// </summary>
    private static List<TabPagePanel> TreeListViewsRequireExpandToCertainLevel = new()
    {
      TabPagePanel.DataPointListView_TreeListView
     ,TabPagePanel.CableListView_TreeListView
    };

    /// <summary>
    /// Registry filled by the TreeListView setter; the lookups return null for a panel never
    /// registered.
    /// </summary>
    private static Dictionary<TabPagePanel, TreeListView> TabPagePanelTreeListView_ = new ();
    /// <summary>
    /// Iteration order of this registry is the order in which TabPagePanelsListViewShow builds the
    /// tab list and in which TreeViewRowTabPagePanelRelatedListViews returns views.
    /// </summary>
    private static Dictionary<TabPagePanel, FastDataListView> TabPagePanelFastDataListView_ = new ();
    /// <summary>
    /// Holds tree and fast data list views alike, filled as a side effect of both typed setters.
    /// </summary>
    private static Dictionary<TabPagePanel, ObjectListView> TabPagePanelAny_ = new ();
    /// <summary>
    /// TabPagePanelsListViewShow indexes this directly for each registered fast data list view, so
    /// each of those needs its tab page registered here or the indexer throws.
    /// </summary>
    private static Dictionary<TabPagePanel, TabPage> TabPage_ = new ();
    // The list views a workspace tree row filters; declared first, the tables below read it.
    private static List<TabPagePanel> WorkspaceListViews = new() { TabPagePanel.Measurements, TabPagePanel.Modes, TabPagePanel.ProjectGpsTracks };
    /// <summary>
    /// For each tree panel, the full set of list view tabs it may show; TabPagePanelsListViewShow
    /// does nothing to the tabs for a panel missing here. The workspace entry shares the
    /// WorkspaceListViews instance, so changing that list changes every entry built from it.
    /// </summary>
    private static Dictionary<TabPagePanel, List<TabPagePanel>> TabPagePanelsListViewRelatedToTabPagePanelTreeListView_ = new ()
    {
      {TabPagePanel.DataPointListView_TreeListView,
        new List<TabPagePanel>()
        {
          TabPagePanel.Project_ListView,
          TabPagePanel.Cable_ListView,
          TabPagePanel.TestSystem_ListView,
          TabPagePanel.TestSystemCable_ListView,
          TabPagePanel.DataPoint_ListView,
        }}
     ,{TabPagePanel.ProjectWorkspaces, WorkspaceListViews }
     ,{TabPagePanel.ProjectGeometries, new List<TabPagePanel>() { TabPagePanel.Geometries } }
     ,{TabPagePanel.WireListView_TreeListView, new List<TabPagePanel>() { TabPagePanel.Wire_ListView } }
     ,{TabPagePanel.TransmitterListView_TreeListView, new List<TabPagePanel>() { TabPagePanel.Transmitter_ListView } }
     ,{TabPagePanel.TestSystemListView_TreeListView, new List<TabPagePanel>() { TabPagePanel.Power_ListView } }
     ,{TabPagePanel.CableListView_TreeListView, new List<TabPagePanel>()
       {
          TabPagePanel.Project_ListView,
          TabPagePanel.Cable_ListView,
          TabPagePanel.TestSystem_ListView,
          TabPagePanel.TestSystemCable_ListView,
          TabPagePanel.DataPoint_ListView,
       }
     }
    };

    /// <summary>
    /// Narrows the related list views by the table of the selected tree row; a panel or table
    /// absent here yields an empty list and a warning in TreeViewRowTabPagePanelRelatedListViews.
    /// Public and mutable, so other code can alter the mapping at run time.
    /// </summary>
    public static Dictionary<TabPagePanel, Dictionary<Common.Database.Table, List<TabPagePanel>>> TabPagePanelsListViewRelatedToTabPagePanelTreeViewRow_ = new()
    {
      {TabPagePanel.ProjectWorkspaces,
        new Dictionary<Common.Database.Table,List<TabPagePanel>>()
        {
          { Common.Database.Table.RootOfProjects, WorkspaceListViews }
         ,{ Common.Database.Table.Projects, WorkspaceListViews }
         ,{ Common.Database.Table.Workspaces, WorkspaceListViews }
         ,{ Common.Database.Table._Groups, WorkspaceListViews }
        }},
      {TabPagePanel.ProjectGeometries,
        new Dictionary<Common.Database.Table,List<TabPagePanel>>()
        {
          { Common.Database.Table.RootOfProjects, new List<TabPagePanel>() { TabPagePanel.Geometries } }
         ,{ Common.Database.Table.Projects, new List<TabPagePanel>() { TabPagePanel.Geometries } }
        }},
      {TabPagePanel.DataPointListView_TreeListView,
        new Dictionary<Common.Database.Table,List<TabPagePanel>>()
        {
          {
            Common.Database.Table.Projects,
            new List<TabPagePanel>()
            {
              TabPagePanel.Project_ListView,
              TabPagePanel.Cable_ListView,
              TabPagePanel.TestSystem_ListView,
              TabPagePanel.TestSystemCable_ListView,
              TabPagePanel.DataPoint_ListView,
            }
          }
         ,{
            Common.Database.Table.Cable,
            new List<TabPagePanel>()
            {
              TabPagePanel.Project_ListView,
              TabPagePanel.Cable_ListView,
              TabPagePanel.TestSystem_ListView,
              TabPagePanel.TestSystemCable_ListView,
              TabPagePanel.DataPoint_ListView,
            }
          }
         ,{
            Common.Database.Table.TransmitterCable,
            new List<TabPagePanel>()
            {
              TabPagePanel.Project_ListView,
              TabPagePanel.Cable_ListView,
              TabPagePanel.TestSystem_ListView,
              TabPagePanel.TestSystemCable_ListView,
              TabPagePanel.DataPoint_ListView,
            }
          }
         ,{ Common.Database.Table.TestSystemProject , new List<TabPagePanel>() { TabPagePanel.Project_ListView } }
         ,{ Common.Database.Table.Bundle , new List<TabPagePanel>() { TabPagePanel.Cable_ListView } }
         ,{ Common.Database.Table.TestSystem , new List<TabPagePanel>() { TabPagePanel.TestSystem_ListView, TabPagePanel.TestSystemCable_ListView } }
         ,{ Common.Database.Table.TestSystemCable , new List<TabPagePanel>() { TabPagePanel.TestSystemCable_ListView } }
         ,{ Common.Database.Table.Wire , new List<TabPagePanel>() { TabPagePanel.DataPoint_ListView } }
         ,{ Common.Database.Table.Power , new List<TabPagePanel>() { TabPagePanel.Project_ListView, } }
        }},
        {
          TabPagePanel.CableListView_TreeListView,
          new Dictionary<Common.Database.Table,List<TabPagePanel>>()
          {
            {
              Common.Database.Table.Projects,
              new List<TabPagePanel>()
              {
                TabPagePanel.Project_ListView,
                TabPagePanel.Cable_ListView,
                TabPagePanel.TestSystem_ListView,
                TabPagePanel.TestSystemCable_ListView,
                TabPagePanel.DataPoint_ListView,
              }
            }
           ,{
              Common.Database.Table.Cable,
              new List<TabPagePanel>()
              {
                TabPagePanel.Project_ListView,
                TabPagePanel.Cable_ListView,
                TabPagePanel.TestSystem_ListView,
                TabPagePanel.TestSystemCable_ListView,
                TabPagePanel.DataPoint_ListView,
              }
            }
           ,{
              Common.Database.Table.TransmitterCable,
              new List<TabPagePanel>()
              {
                TabPagePanel.Project_ListView,
                TabPagePanel.Cable_ListView,
                TabPagePanel.TestSystem_ListView,
                TabPagePanel.TestSystemCable_ListView,
                TabPagePanel.DataPoint_ListView,
              }
            }
           ,{ Common.Database.Table.TestSystemProject , new List<TabPagePanel>() { TabPagePanel.Project_ListView } }
           ,{ Common.Database.Table.Bundle , new List<TabPagePanel>() { TabPagePanel.Cable_ListView } }
           ,{ Common.Database.Table.TestSystem , new List<TabPagePanel>() { TabPagePanel.TestSystem_ListView, TabPagePanel.TestSystemCable_ListView } }
           ,{ Common.Database.Table.TestSystemCable , new List<TabPagePanel>() { TabPagePanel.TestSystemCable_ListView } }
           ,{ Common.Database.Table.Wire , new List<TabPagePanel>() { TabPagePanel.DataPoint_ListView } }
           ,{ Common.Database.Table.Power , new List<TabPagePanel>() { TabPagePanel.Project_ListView, } }
          }
        },
        {
          TabPagePanel.WireListView_TreeListView,
          new Dictionary<Common.Database.Table,List<TabPagePanel>>()
          {
            { Common.Database.Table.Projects , new List<TabPagePanel>() { TabPagePanel.Wire_ListView } },
            { Common.Database.Table.Cable , new List<TabPagePanel>() { TabPagePanel.Wire_ListView } }
          }
        },
    };

    /// <summary>
    /// Returns the registered fast data list views configured for the given tree panel and row
    /// table, e.g. DataPointListView_TreeListView with Table.Bundle gives just the Cable_ListView
    /// view if one is registered.
    /// </summary>
    public static List<FastDataListView> TreeViewRowTabPagePanelRelatedListViews(TabPagePanel aTreeViewTabPagePanel, Common.Database.Table aTable)
    {
      // Both levels are checked first so the nested indexer in the filter below cannot throw.
      if (TabPagePanelsListViewRelatedToTabPagePanelTreeViewRow_.ContainsKey(aTreeViewTabPagePanel) && 
          TabPagePanelsListViewRelatedToTabPagePanelTreeViewRow_[aTreeViewTabPagePanel].ContainsKey(aTable))
      {
        // Filtering the registry rather than mapping the configured list skips panels with no
        // registered view, and the result follows registration order, not the configured list's
        // order.
        return TabPagePanelFastDataListView_
              .Where(x => TabPagePanelsListViewRelatedToTabPagePanelTreeViewRow_[aTreeViewTabPagePanel][aTable].Contains(x.Key))
              .Select(x => x.Value).ToList();
      }

      Logger.Warn(String.Format("Not Found: {0} and/or {1}", aTreeViewTabPagePanel, aTable));

      return new List<FastDataListView>();
    }

    public static bool IsTabPageAvailable(TabControl tabControlListViews, TabPagePanel aTabPagePanel)
    {
      // A panel with no registered page counts as unavailable instead of throwing.
      if (!TabPage_.ContainsKey(aTabPagePanel)) return false;

      // Hidden pages are removed from the control rather than hidden, so membership tells whether
      // the tab is currently shown.
      return tabControlListViews.TabPages.Contains(TabPage_[aTabPagePanel]);
    }

    /// <summary>
    /// Shows exactly the related list view tabs that hold data, in registration order, then selects
    /// the tab for aTable when PBCfg maps it to a list view; that selection runs even when the tree
    /// panel has no entry, and aTable defaults to the enum's default value.
    /// </summary>
    public static void TabPagePanelsListViewShow(TabControl tabControlListViews, TabPagePanel tabPagePanelTreeView, Common.Database.Table aTable = default(Common.Database.Table), Action<FastDataListView, bool>  ListViewSetCheckStateOfHeaderCheckBox = null)
    {
      if (TabPagePanelsListViewRelatedToTabPagePanelTreeListView_.ContainsKey(tabPagePanelTreeView))
      {
        // The candidate tabs for this tree panel; registered views outside this list are always
        // hidden.
        var listViews = TabPagePanelsListViewRelatedToTabPagePanelTreeListView_[tabPagePanelTreeView];
        // Collects the pages to show in registry order, later used to restore that order in the
        // control.
        List<TabPage> newSortOrder = new();

        // Each registered view's DataSource is cast to DataView, so any set data source must be a
        // DataView or the cast throws.
        foreach (var tabPagePanelKeyValue in TabPagePanelFastDataListView_)
        {
          var tabPage = TabPage_[tabPagePanelKeyValue.Key];

          // add only if all conditions are met
          var show = listViews.Contains(tabPagePanelKeyValue.Key) &&
                      tabPagePanelKeyValue.Value.DataSource != null &&
                      ((DataView)tabPagePanelKeyValue.Value.DataSource).Count > 0;

          // special handle Project_ListView and Wire_ListView
          if ((tabPagePanelKeyValue.Key == TabPagePanel.Project_ListView) ||
             (tabPagePanelKeyValue.Key == TabPagePanel.Wire_ListView))
          {
            // These two views are shown whenever their data source is set, even with zero rows,
            // since a count is never below zero.
            show = listViews.Contains(tabPagePanelKeyValue.Key) &&
                   tabPagePanelKeyValue.Value.DataSource != null &&
                   !(((DataView)tabPagePanelKeyValue.Value.DataSource).Count < 0); // = -1 in the case of an EMPTY source
          }

          if (show)
          {
            newSortOrder.Add(tabPage);

            // The header check box callback is told true for every view that ends up shown,
            // whether or not its page was already present.
            if (ListViewSetCheckStateOfHeaderCheckBox != null)
            {
              ListViewSetCheckStateOfHeaderCheckBox?.Invoke(tabPagePanelKeyValue.Value, true);
            }
          }

          // Pages already in the right state are left alone, so calling this twice in a row
          // changes nothing the second time.
          if (show && !tabControlListViews.TabPages.Contains(tabPage))
          {
            // Add appends at the end, which can break the registry order; the loop below repairs
            // it.
            tabControlListViews.TabPages.Add(TabPage_[tabPagePanelKeyValue.Key]);
          }
          else if (!show && tabControlListViews.TabPages.Contains(tabPage))
          {
            // Mono's TabControl throws when the page holding the active control is removed: it leaves first.
            if (tabPage.Contains(tabControlListViews.GetContainerControl()?.ActiveControl)) tabControlListViews.Parent.Select();
            tabControlListViews.TabPages.Remove(TabPage_[tabPagePanelKeyValue.Key]);
          }
        }


        // After the add and remove steps the control is expected to hold the same pages as
        // newSortOrder, so index i is valid in both; e.g. with A and C present and B newly added
        // the control holds A, C, B, index 1 differs and the whole list is rebuilt as A, B, C.
        for (int i = 0; i < tabControlListViews.TabPages.Count; i++)
        {
          if (tabControlListViews.TabPages[i] != newSortOrder[i])
          {
            // Clear removes every page at once, so focus leaves the tab control first for the same
            // reason as the single removal above.
            if (tabControlListViews.Contains(tabControlListViews.GetContainerControl()?.ActiveControl)) tabControlListViews.Parent.Select();
            tabControlListViews.TabPages.Clear();
            tabControlListViews.TabPages.AddRange(newSortOrder.ToArray());
            break;
          }
        }

        // The control is hidden entirely when no tab qualifies, instead of showing an empty tab
        // strip.
        tabControlListViews.Visible = (tabControlListViews.TabCount > 0);
      }


      // PBCfg chooses the list view belonging to aTable; TabPagePanel.None means no tab selection
      // is made.
      var selectedTabPagePanel = PBCfg.DataSourceToListView(aTable);
      if (selectedTabPagePanel != TabPagePanel.None)
      {
        tabControlListViews.SelectedTab = TabPage(selectedTabPagePanel);
      }
    }
    /// <summary>
    /// Applies the first-show expansion from TreeListViewsRequireExpandOnShow; panels not listed
    /// are left untouched without logging.
    /// </summary>
    public static void TabPagePanelTreeListViewExpandIfConfigured(TabPagePanel tabPagePanel)
    {
      if (TreeListViewsRequireExpandOnShow.ContainsKey(tabPagePanel))
      {
        if (TabPagePanelTreeListView_.Keys.Contains(tabPagePanel))
        {
          var treeListView = TabPagePanelTreeListView_[tabPagePanel];

          // The int.MinValue marker selects full expansion; any other value is used as a depth.
          if (TreeListViewsRequireExpandOnShow[tabPagePanel] == int.MinValue)
          {
            TabPagePanelTreeListView_[tabPagePanel].ExpandAll();

            // Index 1 is the row below the top node, so with a single row nothing is selected.
            if(TabPagePanelTreeListView_[tabPagePanel].GetItemCount() > 1)
            {
              var model = TabPagePanelTreeListView_[tabPagePanel].GetModelObject(1);
              TabPagePanelTreeListView_[tabPagePanel].SelectObjects(new object[] { model });
            }
          }
          else
          {
            // Starts the depth-limited expansion at the first row; an empty tree gives a null
            // model and the overload returns at once.
            ExpandNode(treeListView, treeListView.GetModelObject(0), TreeListViewsRequireExpandOnShow[tabPagePanel]);
          }
        }
        else
        {
          Logger.Debug(String.Format("TabPagePanel '{0}: No treelistview available", tabPagePanel));
        }
      }
    }

    /// <summary>
    /// Opens the tree along the path to modelExpand and then selects modelSelect; all three
    /// conditions must hold, otherwise only the debug message is written.
    /// </summary>
    public static void TabPagePanelTreeListViewExpandToCertainLevelIfConfigured(TabPagePanel tabPagePanel, object modelExpand, object modelSelect)
    {
      if (TreeListViewsRequireExpandToCertainLevel.Contains(tabPagePanel) &&
          TabPagePanelTreeListView_.Keys.Contains(tabPagePanel) &&
          modelExpand != null)
      {
        var treeListView = TabPagePanelTreeListView_[tabPagePanel];

        // Uses the DataRow overload, which expands every ancestor before the row itself.
        ExpandNode(treeListView, modelExpand as DataRow);

        Logger.Debug(String.Format("modelExpand: {0}.{1}", (modelExpand as DataRow).Table.TableName, PBCfg.ColumnValueName(modelExpand as DataRow)));
        Logger.Debug(String.Format("modelSelect: {0}.{1}", (modelSelect == null ? null : (modelSelect as DataRow).Table.TableName), (modelSelect == null ? null : PBCfg.ColumnValueName(modelSelect as DataRow))));

        // The selection step is optional; a null modelSelect keeps the current selection.
        if (modelSelect != null)
        {
          treeListView.SelectObject(modelSelect);
        }
      }
      else
      {
        Logger.Debug(String.Format("TabPagePanel '{0}: No treelistview available", tabPagePanel));
      }
    }

    /// <summary>
    /// Walks up through the first parent relation of each row's table and expands from the top
    /// down, so each node opened is already reachable from its expanded parent.
    /// </summary>
    private static void ExpandNode(TreeListView treeListView, DataRow model)
    {
      // Stops the recursion; GetParentRow returns null once a row has no related parent row.
      if (model == null) return;

      // Only the first parent relation is followed when a table has several.
      if (model.Table.ParentRelations.Count > 0)
      {
        var parent = model.GetParentRow(model.Table.ParentRelations[0]);
        ExpandNode(treeListView, parent);
      }

      // Ancestors were handled by the recursion above, so this expands the row itself and makes
      // its children visible.
      if (!treeListView.IsExpanded(model))
      {
        treeListView.Expand(model);
      }
      // Also follows the tree view's own parent of the row, which covers parents the data relation
      // does not reach.
      ExpandNode(treeListView, treeListView.GetParent(model) as DataRow);
    }

    /// <summary>
    /// Depth-limited expansion: a node is expanded and its children are visited with one level
    /// less, so level 0 expands only aModel and level 1 also its children.
    /// </summary>
    private static void ExpandNode(TreeListView aTreeListView, object aModel, int aNodeLevel)
    {
      if (aModel == null) return;

      // Negative levels end the descent, which is what bounds the recursion.
      if (aNodeLevel < 0) return;

      // A node that is already expanded is skipped together with its whole subtree, so its
      // children are not visited.
      if (!aTreeListView.IsExpanded(aModel))
      {
        aTreeListView.Expand(aModel);

        // Decrements the parameter and keeps the new value for all children of this node.
        var nodeLevel = aNodeLevel -= 1;

        foreach (var child in aTreeListView.GetChildren(aModel))
        {
          ExpandNode(aTreeListView, child, nodeLevel);
        }
      }
    }


    /// <summary>
    /// Restores expansion from per-row state in the data set: each row PBCfg reports visible and
    /// expanded gets expanded if the tree has not done so yet.
    /// </summary>
    public static void TabPagePanelTreeListViewExpandPersistent(TabPagePanel aTabPagePanel, DataSet aDataSet)
    {
      if (TabPagePanelTreeListView_.Keys.Contains(aTabPagePanel))
      {
        // The registered tree must be a TreeListView4ProjectBrowser, otherwise this cast throws.
        var treeListView = (TreeListView4ProjectBrowser)TabPagePanelTreeListView_[aTabPagePanel];

        foreach (DataTable table in aDataSet.Tables)
        {
          // Only tables with child relations can have rows with children, so others are skipped.
          if (table.ChildRelations.Count > 0)
          {
            foreach (DataRow row in table.Rows)
            {
              if ((PBCfg.IsVisible(row) && IsExpanded(row) && !treeListView.IsExpanded(row)))
              {
                treeListView.Expand(row);
              }
            }
          }
        }
      }
      else
      {
        Logger.Debug(String.Format("TabPagePanel '{0}: No treelistview available", aTabPagePanel));
      }
    }

    /// <summary>
    /// Lookup returning null for an unregistered panel; the same pattern is used by the three
    /// getters below.
    /// </summary>
    public static TreeListView TabPagePanelTreeListView(TabPagePanel tabPagePanel)
    {
      TreeListView result;
      if (!TabPagePanelTreeListView_.TryGetValue(tabPagePanel, out result)) return null;
      return result;
    }
    public static FastDataListView TabPagePanelFastDataListView(TabPagePanel tabPagePanel)
    {
      FastDataListView result;
      if (!TabPagePanelFastDataListView_.TryGetValue(tabPagePanel, out result)) return null;
      return result;
    }
    public static List<FastDataListView> ListViews()
    {
      return TabPagePanelFastDataListView_.Values.ToList();
    }
    public static List<TreeListView> TreeViews()
    {
      return TabPagePanelTreeListView_.Values.ToList();
    }

    public static ObjectListView TabPagePanelAny(TabPagePanel tabPagePanel)
    {
      ObjectListView result;
      if (!TabPagePanelAny_.TryGetValue(tabPagePanel, out result)) return null;
      return result;
    }

    public static TabPage TabPage(TabPagePanel tabPagePanel)
    {
      TabPage result;
      if (!TabPage_.TryGetValue(tabPagePanel, out result)) return null;
      return result;
    }

    /// <summary>
    /// Returns the live registry itself, so changes a caller makes affect every method of this
    /// class; the same holds for the next three getters.
    /// </summary>
    public static Dictionary<TabPagePanel, TreeListView> TabPagePanelTreeListView()
    {
      return TabPagePanelTreeListView_;
    }
    public static Dictionary<TabPagePanel, FastDataListView> TabPagePanelFastDataListView()
    {
      return TabPagePanelFastDataListView_;
    }
    public static Dictionary<TabPagePanel, ObjectListView> TabPagePanelAny()
    {
      return TabPagePanelAny_;
    }

    public static Dictionary<TabPagePanel, TabPage> TabPage()
    {
      return TabPage_;
    }

    /// <summary>
    /// Registers or replaces the tree for a panel and also records it in the generic registry.
    /// </summary>
    public static void TabPagePanelTreeListView(TabPagePanel tabPagePanel, TreeListView treeListView)
    {
      TabPagePanelTreeListView_[tabPagePanel] = treeListView;
      // The Tag lets code holding only the control find its panel key.
      treeListView.Tag = tabPagePanel;
      TabPagePanelAny(tabPagePanel, treeListView);
    }

    /// <summary>
    /// Registers or replaces a fast data list view, tags it with its panel and adds it to the
    /// generic registry.
    /// </summary>
    public static void TabPagePanelFastDataListView(TabPagePanel tabPagePanel, FastDataListView fastDataListView)
    {
      TabPagePanelFastDataListView_[tabPagePanel] = fastDataListView;
      fastDataListView.Tag = tabPagePanel;
      TabPagePanelAny(tabPagePanel, fastDataListView);
    }
    public static void TabPagePanelAny(TabPagePanel tabPagePanel, ObjectListView objectListView)
    {
      TabPagePanelAny_[tabPagePanel] = objectListView;
    }

    public static void TabPage(TabPagePanel tabPagePanel, TabPage tabPage)
    {
      TabPage_[tabPagePanel] = tabPage;
    }

    /// <summary>
    /// Groups the value lists of aCollection by the project full path of each key row; two keys
    /// with the same path get their lists concatenated in enumeration order without removing
    /// duplicate rows.
    /// </summary>
    public static Dictionary<string, List<DataRow>> GetProjectFullPathNamesWithListOfRelatedDataRows(Dictionary<DataRow, List<DataRow>> aCollection)
    {
      var dict = new Dictionary<string, List<DataRow>>();

      // First() throws InvalidOperationException when aCollection is empty.
      var dataSet = aCollection.Keys.First().Table.DataSet;

      foreach (var kvp in aCollection)
      {
        // GetProjectFullPathName is not a member of Cfg and is reached through the using static
        // import of PBCfg.
        string projectFullPathName = GetProjectFullPathName(kvp.Key);

        if (!dict.ContainsKey(projectFullPathName))
        {
          dict[projectFullPathName] = new List<DataRow>();
        }

        dict[projectFullPathName].AddRange(kvp.Value);
      }

      return dict;
    }
  } // Cfg
} // namespace
