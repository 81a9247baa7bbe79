using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using Moq;
using Xunit;
using INetManager = zalteNia.INetManager;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ProjectBrowser.Tests
{
    /// <summary>
    /// The browser docked by a host (its manager mocked, no licences: the viewer's mode) on one
    /// project file made by pelsaVio, opened once as the master project.
    /// </summary>
    public class ProjectFixture : IDisposable
    {
        private readonly TestFolder _dir = new TestFolder();
        public string Path_ { get; }

        public ProjectFixture()
        {
            Path_ = ProjectFile.CreateWithMeasurement(Path.Combine(_dir.Path, "Project.sop5"));

            var component = new Component { Manager = new Mock<INetManager> { DefaultValue = DefaultValue.Mock }.Object };
            Assert.True(component.Create());
            component.Form.Show();
            // The host opens the project as the viewer's File > Open does.
            component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, Path_);
        }

        public void Dispose()
        {
            ProjectBrowserForm.Component.Form.Close();
            _dir.Dispose();
        }
    }

    public class ProjectBrowserTests : IClassFixture<ProjectFixture>
    {
        private readonly ProjectFixture _project;

        public ProjectBrowserTests(ProjectFixture project)
        {
            _project = project;
        }

        private static DataRow[] Rows(Table table) => VMPDB.ViewModel.Tables[table.ToString()].Rows.OfType<DataRow>().ToArray();

        private static string Name(DataRow row) => (string)row[ColumnsCommonlyUsed._Name.ToString()];

        /// <summary>The workspace's name and flags as the project file holds them.</summary>
        private (string name, long flags) Stored(string workspaceId)
        {
            using (var connection = new SQLiteConnection("Data Source=" + _project.Path_))
            using (var command = new SQLiteCommand($"select {WorkspacesColumns._Name}, {WorkspacesColumns._Flags} from {Table.Workspaces} where {WorkspacesColumns._Id} = @id", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@id", workspaceId);
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    return (reader.GetString(0), reader.GetInt64(1));
                }
            }
        }

        /// <summary>Types a name into the workspace tree's name cell, as F2 and Enter do.</summary>
        private static void TypeName(DataRow row, string text)
        {
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            tree.Reveal(row, true);
            tree.StartCellEdit(tree.ModelToItem(row), 0);
            tree.CellEditor.Text = text;
            tree.FinishCellEdit();
        }

        [Fact]
        public void ProjectOpen_LoadsWorkspacesAndMeasurements()
        {
            Assert.Contains(Rows(Table.Workspaces), x => Name(x) == "Run 1");
            Assert.Contains(Rows(Table.Measurements), x => Name(x) == "Channel 1");

            // The tree shows the master project selected under the root; expanded, it lists the workspace.
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            tree.Expand(tree.SelectedObject);
            Assert.Equal(new[] { "RootOfProjects", "Project.sop5", "Run 1" }, tree.Items.Cast<BrightIdeasSoftware.OLVListItem>().Select(x => Name((DataRow)x.RowObject)).Take(3));
        }

        private static readonly KeyValuePair<Table, string> NameColumn = new KeyValuePair<Table, string>(Table.Measurements, MeasurementsColumns._Name.ToString());

        private static int NameColumnWidth() => Persistency.Instance[Table.Measurements].Single(x => x.ColumnName == NameColumn.Value).ColumnWidth;

        [Fact]
        public void ColumnLayout_SavedToTheProject_LoadsBack()
        {
            // The project file holds the column layout tables, filled when it was opened.
            using (var connection = new SQLiteConnection("Data Source=" + _project.Path_))
            using (var command = new SQLiteCommand($"select count(*) from {Table._PersistTables}", connection))
            {
                connection.Open();
                Assert.Equal(8L, command.ExecuteScalar());
            }
            Persistency.Instance.Width(NameColumn, 123);
            Persistency.Instance.Save();
            Persistency.Instance.Width(NameColumn, 200);
            Assert.True(Persistency.Instance.Setup(_project.Path_, false));
            Assert.Equal(123, NameColumnWidth());
        }

        [Fact]
        public void ColumnLayout_SavedToAFile_LoadsBack()
        {
            string file = Path.Combine(Path.GetDirectoryName(_project.Path_), "Layout.sof5");
            Persistency.Instance.Width(NameColumn, 321);
            Persistency.Instance.SavePersistColumns(file);
            // The file is written in the background: wait until it is closed.
            Assert.True(SpinWait.SpinUntil(() => { try { using (File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None)) return true; } catch (IOException) { return false; } }, 5000));
            Persistency.Instance.Width(NameColumn, 200);
            Persistency.Instance.LoadPersistColumns(file, KindOfLoad.RetryWithDefaultFile);
            Assert.Equal(321, NameColumnWidth());
        }

        [Fact]
        public void Workspace_Added_Renamed_Recycled_Restored_InTheProjectFile()
        {
            // The host asks for a new workspace as the viewer does.
            var before = Rows(Table.Workspaces);
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Add);
            DataRow added = Assert.Single(Rows(Table.Workspaces).Except(before));
            string workspaceId = PBCfg.ColumnValuePrimaryKey(added);
            Assert.Equal(Name(added), Stored(workspaceId).name);

            TypeName(added, "Renamed");
            Assert.Equal("Renamed", Stored(workspaceId).name);

            // An empty name is refused and the stored name stays.
            TypeName(added, "  ");
            Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces).CancelCellEdit();
            Assert.Equal("Renamed", Stored(workspaceId).name);

            // A workspace with measurements goes to the recycle bin and comes back; the browser
            // changes the view model's flags and then writes them.
            DataRow run = Rows(Table.Workspaces).Single(x => Name(x) == "Run 1");
            string runId = PBCfg.ColumnValuePrimaryKey(run);
            new OpMoveRestoreDelete().DoTask(ProjectBrowserForm.Instance, VMPDB.DatabaseMaster, Operations.MoveToRecycleBin, Table.Workspaces, new[] { run }.ToList());
            VMPDB.Instance.SavePersistDatabaseValues();
            Assert.True(PBCfg.IsDeleted((ulong)Stored(runId).flags));

            new OpMoveRestoreDelete().DoTask(ProjectBrowserForm.Instance, VMPDB.DatabaseMaster, Operations.RestoreFromRecyleBin, Table.Workspaces, new[] { run }.ToList());
            VMPDB.Instance.SavePersistDatabaseValues();
            Assert.False(PBCfg.IsDeleted((ulong)Stored(runId).flags));
        }
    }
}
