using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.ProjectBrowser;
using Xunit;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ProjectBrowser.Tests
{
    /// <summary>The browser has one form per process: its test classes share the one project opened.</summary>
    [CollectionDefinition("Project browser")]
    public class ProjectBrowserCollection : ICollectionFixture<ProjectFixture> { }

    /// <summary>A workspace renamed to a name another has.</summary>
    [Collection("Project browser")]
    public class RenameAndListDragTests
    {
        private static DataRow[] Rows(Table table) => VMPDB.ViewModel.Tables[table.ToString()].Rows.OfType<DataRow>().ToArray();

        private static string Name(DataRow row) => (string)row[ColumnsCommonlyUsed._Name.ToString()];

        private static object Stored(string sql, string id)
        {
            using (var connection = new SQLiteConnection("Data Source=" + VMPDB.DatabaseMaster))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@id", id);
                return command.ExecuteScalar();
            }
        }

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
            Assert.Equal(name, Stored(storedName, id));

            // F2 on it, and the taken name again.
            tree.SelectedObject = added;
            Invoke(tree, "OnKeyDown", new KeyEventArgs(Keys.F2));
            Assert.Equal(new[] { "Rename workspace" }, TypeAndEnter("Run 1"));
            Assert.Equal(name, Stored(storedName, id));
            Assert.Equal(name, Name(added));
        }
    }
}
