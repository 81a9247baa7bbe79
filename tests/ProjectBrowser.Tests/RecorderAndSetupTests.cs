/*
 * Each test opens a project file of its own, made in a fresh folder, in the browser the
 * collection's fixture shares. It then drives that browser as its menu items would. Open makes the
 * file with one workspace and one measurement and can seed rows with SQL first; the browser only
 * then opens it, so it reads what was seeded. Dispose opens the fixture's project again before the
 * folder is removed, so later tests in the collection find the browser as they expect it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using Xunit;
using static ProjectBrowser.Tests.ProjectBrowserTests;

namespace ProjectBrowser.Tests
{
    /// <summary>
    /// Re-linking a recorder and activating a setup, each on a project of its own opened in the
    /// fixture's browser; the fixture's project is opened again afterwards.
    /// </summary>
    [Collection(nameof(ProjectFixture))]
    public class RecorderAndSetupTests : IDisposable
    {
        /// <summary>
        /// The shared fixture, read only for the path of its project, which Dispose reopens.
        /// </summary>
        private readonly ProjectFixture _project;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder and its own
        /// Own.sop5.
        /// </summary>
        private readonly TestFolder _dir = new TestFolder();

        public RecorderAndSetupTests(ProjectFixture project)
        {
            _project = project;
        }

        public void Dispose()
        {
            // Reopening first moves the browser off Own.sop5 before its folder is deleted;
            // TestFolder ignores an IOException on deletion, so a file still held open would leave
            // the folder behind.
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, _project.Path_);
            _dir.Dispose();
        }

        /// <summary>Opens a new project with workspace "Run 1", after running the given SQL on it.</summary>
        private void Open(string sql = null)
        {
            string path = ProjectFile.CreateWithMeasurement(Path.Combine(_dir.Path, "Own.sop5"));
            if (sql != null)
                using (var connection = new SQLiteConnection("Data Source=" + path))
                using (var command = new SQLiteCommand(sql, connection))
                {
                    connection.Open();
                    // The Setups flag pattern is always bound as @flags; the setup test's inserts
                    // use it for _Flags, and SQL that doesn't name it leaves it unused.
                    command.Parameters.AddWithValue("@flags", PBCfg.FlagsDefaultPatternAsLong(Table.Setups, true));
                    // One call runs every statement in the string, so the two ';'-separated
                    // inserts of the setup test both land.
                    command.ExecuteNonQuery();
                }
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, path);
        }

        [Fact]
        public void RecorderLink_AddedAgainToItsWorkspace_ReplacesTheRecorder()
        {
            // Registers the layer's ProgId and class id before the link is added, so its server
            // can be found by ProgId.
            Install.Register(typeof(UnManagedMeasurementSqlite.Layer));
            Open();
            // CreateWithMeasurement makes exactly one workspace, "Run 1"; Single fails if there is
            // any other count.
            DataRow run = Rows(Table.Workspaces).Single();
            // The written file holds two input channels, which is where the two recorder channels
            // expected below come from.
            string file = RecorderFile.Write(20150715);
            string workspaceId = PBCfg.ColumnValuePrimaryKey(run);

            // Twice, as the "add recorder link" menu item on the workspace does for the file its dialog gives.
            Assert.True(ProjectBrowserForm.Component.AddRecorderLink(workspaceId, new List<string> { file }));
            Assert.True(ProjectBrowserForm.Component.AddRecorderLink(workspaceId, new List<string> { file }));
            // Lets queued window messages run, so the browser's rows reflect both adds before they
            // are read.
            Application.DoEvents();

            DataRow recorder = Assert.Single(Rows(Table.Recorders));
            Assert.Equal(file, recorder[RecordersColumns._FullPathName.ToString()]);
            Assert.Equal(2, Rows(Table.RecorderChannels).Length);
            // The database counts check that the second add replaced the first, rather than the
            // browser just hiding a duplicate.
            Assert.Equal(1L, Scalar("select count(*) from Recorders", null));
            Assert.Equal(2L, Scalar("select count(*) from RecorderChannels", null));
        }

        [Fact]
        public void ActivatingASetup_TheBrowserShowsItAsTheDefault()
        {
            // Each insert selects from Projects, so each adds one setup for the file's single
            // project; A starts as the default and B does not.
            Open("insert into Setups (_Id, _ProjectId, _Name, _Creator, _Flags, _IsDefault) select 'setup-a', _Id, 'Setup A', 'Acquisition', @flags, 1 from Projects;" +
                 "insert into Setups (_Id, _ProjectId, _Name, _Creator, _Flags, _IsDefault) select 'setup-b', _Id, 'Setup B', 'Acquisition', @flags, 0 from Projects");
            // Reads the browser's rows, not the database; Single throws if the id is missing or
            // occurs twice.
            Func<string, bool> isDefault = id => (bool)Rows(Table.Setups).Single(x => PBCfg.ColumnValuePrimaryKey(x) == id)[SetupsColumns._IsDefault.ToString()];

            // As the Activate item of the setup's menu.
            ProjectBrowserForm.ActionActivateSetups(Rows(Table.Setups).Single(x => PBCfg.ColumnValuePrimaryKey(x) == "setup-b"));

            // After B is activated, A must also lose the default, so at most one setup is default.
            Assert.True(isDefault("setup-b"));
            Assert.False(isDefault("setup-a"));
        }
    }
}
