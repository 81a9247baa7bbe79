/*
 * Checks that a workspace grouping chosen through the tree's context menu is stored in the project
 * file and shown again after reopening. A new project with two workspaces, each holding one
 * measurement, is opened in the shared ProjectBrowserForm. The test groups Run 1, selects and
 * groups Run 2, then selects Run 1 again before saving. The save must keep both groupings. The
 * finally block reopens the test class's shared project.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser;
using lorbeVio;
using Xunit;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ProjectBrowser.Tests
{
    public partial class ProjectBrowserTests
    {
        /// <summary>The workspace's "Group by > Name" menu item, as the tree's right click sets it up.</summary>
        private static void GroupByName(DataRow workspace)
        {
            // The context menu is first shown for this workspace, as a right click does, before
            // its item is invoked.
            ProjectBrowserForm.Instance.ShowContextMenu(TabPagePanel.ProjectWorkspaces, Table.Workspaces, workspace, System.Drawing.Point.Empty);
            // The tag is read from the form's private static key field, so it equals the value the
            // form itself compares against.
            var key = (BigInteger)typeof(ProjectBrowserForm).GetField("keyGroupByName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            typeof(ProjectBrowserForm).GetMethod("ContextMenuItemMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ProjectBrowserForm.Instance, new object[] { new ToolStripMenuItem { Tag = key }, null });
        }

        [Fact]
        public void Grouping_MadeBeforeAClickOnAnotherWorkspace_IsSaved_AndShownAfterReopen()
        {
            // The new project file sits in the same folder as the shared test project.
            string file = ProjectFile.Create(Path.Combine(Path.GetDirectoryName(_project.Path_), "Grouped.sop5"), out string projectId);
            foreach (string name in new[] { "Run 1", "Run 2" })
            {
                // Each workspace is inserted under the new project's id, with one measurement
                // named after it.
                var workspace = new CNetWorkspace(new CNetProject { Id = projectId }) { Name = name };
                Assert.True(workspace.CommitToDatabase(eCommitType.Insert, file));
                Assert.True(new CNetMeasurement { Name = "Channel of " + name, Parent = workspace }.CommitToDatabase(eCommitType.Insert, file));
            }
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            // Rows are looked up afresh at each use rather than held across the open, save and
            // refresh calls.
            DataRow Run(string name) => Rows(Table.Workspaces).Single(x => Name(x) == name);
            try
            {
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, file);
                // A click on a workspace selects it in the tree; then Group by > Name.
                tree.Reveal(Run("Run 1"), true);
                GroupByName(Run("Run 1"));
                tree.Reveal(Run("Run 2"), true);
                GroupByName(Run("Run 2"));
                tree.Reveal(Run("Run 1"), true);
                // Saving after the last click on Run 1 must keep Run 2's grouping as well as Run
                // 1's.
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Save, file);

                const string storedGroupBy = "select _GroupBy from Workspaces where _Name = @id";
                // Both workspaces must have stored the Name grouping key as a long.
                Assert.Equal((long)ProjectBrowserWorkspaceGrouping.keyGroupByName, Scalar(storedGroupBy, "Run 1", file));
                Assert.Equal((long)ProjectBrowserWorkspaceGrouping.keyGroupByName, Scalar(storedGroupBy, "Run 2", file));

                // Reopened, each workspace's measurements show under a group of their name.
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, file);
                foreach (string name in new[] { "Run 1", "Run 2" })
                {
                    tree.Expand(Run(name));
                    // Under each workspace is a node named after the Measurements table; it is
                    // expanded to reach the groups.
                    DataRow measurements = tree.GetChildren(Run(name)).Cast<DataRow>().Single(x => Name(x) == Table.Measurements.ToString());
                    tree.Expand(measurements);
                    // A group row named after the workspace's measurement shows the grouping took
                    // effect after the reload.
                    Assert.Contains(tree.GetChildren(measurements).Cast<DataRow>(), x => x.IsAGroupDataTable() && Name(x) == "Channel of " + name);
                }
            }
            finally
            {
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, _project.Path_);
            }
        }
    }
}
