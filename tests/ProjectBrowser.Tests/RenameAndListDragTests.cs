using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using Xunit;
using static ProjectBrowser.Tests.ProjectBrowserTests;
using Exchange = ELSAVIO.ProjectBrowser.ProjectBrowserForm.DragAndDropExchange;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ProjectBrowser.Tests
{
    /// <summary>A workspace renamed to a name another has, and measurements dragged with the mouse from the list.</summary>
    [Collection(nameof(ProjectFixture))]
    public class RenameAndListDragTests
    {
        private static void Invoke(Control control, string method, EventArgs args) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });

        /// <summary>Runs the action while a timer closes the message boxes it shows, as their OK does; gives their captions.</summary>
        private static List<string> Answering(Action action)
        {
            var captions = new List<string>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList().ForEach(x => { captions.Add(x.Text); x.Close(); });
                timer.Start();
                action();
            }
            return captions;
        }

        /// <summary>Types a name into the open name cell of the workspace tree and presses Enter.</summary>
        private static List<string> TypeAndEnter(string text)
        {
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            tree.CellEditor.Text = text;
            return Answering(tree.FinishCellEdit);
        }

        [Fact]
        public void AWorkspaceName_AnotherHas_IsRefused_AndNotStored_ByAddWorkspace_AndByF2()
        {
            // The browser's Add Workspace on the workspaces tree opens the new workspace's name for editing.
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            var before = Rows(Table.Workspaces);
            tree.Reveal(before.Single(x => Name(x) == "Run 1"), false);
            typeof(ProjectBrowserForm).GetProperty("ListViewOrTreeView", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, tree);
            typeof(ProjectBrowserForm).GetMethod("ActionAddWorkspace", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            DataRow added = Rows(Table.Workspaces).Except(before).Single();
            string id = PBCfg.ColumnValuePrimaryKey(added), name = Name(added);
            const string storedName = "select _Name from Workspaces where _Id = @id";

            Assert.Equal(new[] { "Rename workspace" }, TypeAndEnter("Run 1"));
            Assert.Equal(name, Scalar(storedName, id));

            // F2 on it, and the taken name again.
            tree.SelectedObject = added;
            Invoke(tree, "OnKeyDown", new KeyEventArgs(Keys.F2));
            Assert.Equal(new[] { "Rename workspace" }, TypeAndEnter("Run 1"));
            Assert.Equal(name, Scalar(storedName, id));
            Assert.Equal(name, Name(added));
        }

        /// <summary>
        /// Presses the left button on the list's row of the model and moves the mouse up out of the list, as
        /// Mono's list gets them (in a child control of its own, which selects and starts item drags, handing
        /// the pointer's position on to the list). The drag the browser starts then is dropped onto the tree's
        /// row of the sink (the tree's drag-over and drop) and ended.
        /// </summary>
        private static void DragWithTheMouse(FastDataListView list, object model, DataRow sink)
        {
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            var items = (Control)typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
            Rectangle row = list.ModelToItem(model).Bounds, target = tree.ModelToItem(sink).Bounds;
            Point press = list.PointToScreen(new Point(row.X + 40, row.Y + row.Height / 2)), above = list.PointToScreen(new Point(row.X + 40, -30));
            Point drop = tree.PointToScreen(new Point(target.X + 40, target.Y + target.Height / 2));
            // Once the browser has begun the drag, Mono's drag loop goes idle waiting for the mouse: there the
            // tree takes the drop, and the drag ends as Mono ends one (its state reset, the loop left).
            Exchange.Reset(true);
            void Drop(object s, EventArgs e)
            {
                if (Exchange.DragSource != DragSource.ListView) return;
                Application.Idle -= Drop;
                var args = new DragEventArgs(new DataObject(DataFormats.Text, ""), 0, drop.X, drop.Y, DragDropEffects.All, DragDropEffects.None);
                Invoke(tree, "OnDragOver", args);
                Invoke(tree, "OnDragDrop", args);
                object dnd = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms").GetField("Dnd", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                dnd.GetType().GetMethod("QueryContinue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dnd, new object[] { false, DragAction.Cancel });
            }
            Application.Idle += Drop;
            foreach (var (point, method) in new[] { (press, "OnMouseDown"), (above, "OnMouseMove") })
            {
                Cursor.Position = point;
                Point at = items.PointToClient(point);
                Invoke(items, method, new MouseEventArgs(MouseButtons.Left, method == "OnMouseDown" ? 1 : 0, at.X, at.Y, 0));
            }
            Application.Idle -= Drop;
        }

        [Fact]
        public void Measurements_DraggedWithTheMouseFromTheList_OntoAnotherWorkspace_AreMovedThere_OneAndThenTwo()
        {
            // A workspace with three measurements, as a host tool writes it, and one to drop them onto.
            var project = new lorbeVio.CNetProject { Id = PBCfg.ColumnValuePrimaryKey(Rows(Table.Projects).Single()) };
            var source = new lorbeVio.CNetWorkspace(project) { Name = "Run 4" };
            var sink = new lorbeVio.CNetWorkspace(project) { Name = "Run 5" };
            foreach (var workspace in new[] { source, sink })
            {
                Assert.True(workspace.CommitToDatabase(eCommitType.Insert, VMPDB.DatabaseMaster));
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Added, workspace.Id);
            }
            foreach (string name in new[] { "Channel 4", "Channel 5", "Channel 6" })
                Assert.True(new lorbeVio.CNetMeasurement { Name = name, Parent = source }.CommitToDatabase(eCommitType.Insert, VMPDB.DatabaseMaster));
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Added, source.Id);

            // The user selects the first workspace: the list shows its measurements.
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            DataRow from = Rows(Table.Workspaces).Single(x => Name(x) == "Run 4"), to = Rows(Table.Workspaces).Single(x => Name(x) == "Run 5");
            tree.Reveal(to, false);
            tree.Reveal(from, true);
            var list = Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements);
            DataRowView Measurement(string name) => list.Objects.Cast<DataRowView>().Single(x => Name(x.Row) == name);
            const string storedWorkspace = "select _WorkspaceId from Measurements where _Id = @id";
            string Holder(string name) => (string)Scalar(storedWorkspace, PBCfg.ColumnValuePrimaryKey(Rows(Table.Measurements).Single(x => Name(x) == name)));

            DragWithTheMouse(list, Measurement("Channel 4"), to);
            Assert.Equal(sink.Id, Holder("Channel 4"));
            Assert.Equal(source.Id, Holder("Channel 5"));

            // Two selected (Shift-click), the second pressed.
            list.SelectedObjects = new[] { Measurement("Channel 5"), Measurement("Channel 6") };
            DragWithTheMouse(list, Measurement("Channel 6"), to);
            Assert.Equal(new[] { sink.Id, sink.Id }, new[] { Holder("Channel 5"), Holder("Channel 6") });
        }
    }
}
