/*
 * Integration tests that create real project (.sop5) and setup (.sos5) files in a per-instance
 * TestFolder and check them through CNetSqLiteDatabase, DatabaseWrapper queries and
 * ProjectBrowserHelper. Most tests start from ProjectFile.Create, which returns the file path and
 * the new project id. Objects are then written with CommitToDatabase and read back either through
 * query methods or through raw SQL on db.Session. One test rebuilds the file at
 * RegistryItem.ReferenceDatabaseFile and deletes it afterwards. That same test hooks
 * Application.Idle to answer dialogs, and it unhooks the handler in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Dialogs;
using ELSAVIO.Common.Enums;
using lorbeVio;
using pelsaVio;
using Xunit;

namespace DataLayer.Tests
{
    /// <summary>Project (.sop5) and setup (.sos5) files made and opened through pelsaVio, filled by lorbeVio's objects.</summary>
    public class ProjectDatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit calls Dispose after each test, and that removes this folder.
        /// </summary>
        private readonly TestFolder _dir = new TestFolder();

        public void Dispose() => _dir.Dispose();

        /// <summary>
        /// Each call makes Project.sop5 in the test folder and passes back the id given to the new
        /// project.
        /// </summary>
        private string NewProject(out string projectId) => ProjectFile.Create(Path.Combine(_dir.Path, "Project.sop5"), out projectId);

        [Fact]
        public void Create_MakesTheTablesTheCodeExpects_AndConnectOpensIt()
        {
            string path = NewProject(out string projectId);

            // The id renumbering walks every table and key column the code knows; it commits only
            // when they all exist, and the rows stay joined afterwards.
            var inUse = new Dictionary<string, KeyValuePair<long, string>> { { path, new KeyValuePair<long, string>(1, projectId) } };
            // The dictionary marks this file's own id as in use, so the pair handed back must
            // carry a different id.
            Assert.NotEqual(projectId, DBH.ValidateProjectDatabase(path, inUse).Value);
            // The foreign keys must still hold after the ids change.
            Assert.True(ProjectBrowserHelper.ValidateTableForeignKeys(path));

            using (var db = new CNetSqLiteDatabase())
            {
                Assert.True(db.Connect(path));
                Assert.True(db.IsConnected);
                Assert.Equal(path, db.Projects.DatabaseFilename);
                // The table name is passed as the assertion message, so a failure names the
                // missing table.
                foreach (string table in new[] { "RootOfProjects", "Projects", "Workspaces", "_SubWorkspace", "_Groups", "Measurements", "Geometries", "Modes", "Setups", "Layouts", "Recorders", "RecorderChannels" })
                    Assert.True(CNetSqLiteWrapper.IsTableExists(db.Session, table), table);
            }
        }

        [Fact]
        public void ReferenceDatabase_KeepsItsTables_WhenAnotherDatabaseIsMade()
        {
            using (var db = new CNetSqLiteDatabase())
            {
                Assert.True(db.References.Create());
                // Creating and disposing a second database object must leave the reference tables
                // of the first in place.
                new CNetSqLiteDatabase().Dispose();
                Assert.True(db.References.Projects.IsTableExist);
                Assert.True(db.References.Workspaces.IsTableExist);
                Assert.True(db.References.Measurements.IsTableExist);
            }
        }

        [Fact]
        public void Duplicate_OfALayout_AddsACopyWithTheNextNumber()
        {
            string path = NewProject(out _);
            using (var db = new CNetSqLiteDatabase())
            {
                // AddLayout returns the new row's id, which Duplicate uses as its source.
                string layoutId = db.AddLayout("Main.xml", "Main", path);
                string copyId = db.Duplicate(ELSAVIO.Common.Database.Table.Layouts, layoutId, "Main");
                Assert.NotEqual(string.Empty, copyId);
                using (var command = new SQLiteCommand("SELECT _Name FROM Layouts WHERE _Id = @id", db.Session))
                {
                    command.Parameters.AddWithValue("@id", copyId);
                    // The copy of "Main" is named "Main (2)"; the name is read straight from the
                    // Layouts table.
                    Assert.Equal("Main (2)", command.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void CopyToMaster_CopiesNothing_WhenTheNameDialogIsCancelled()
        {
            // The master project holds the layout to be copied; the other project starts empty.
            string master = ProjectFile.Create(Path.Combine(_dir.Path, "Master.sop5"), out string masterId);
            string path = NewProject(out string projectId);
            string layoutId;
            using (var db = new CNetSqLiteDatabase())
                Assert.NotEmpty(layoutId = db.AddLayout("Main.xml", "Main", master));
            // The reference file is recreated with only a Projects table that lists these two
            // projects.
            File.Delete(RegistryItem.ReferenceDatabaseFile);
            using (var reference = new SQLiteConnection("Data Source=" + RegistryItem.ReferenceDatabaseFile))
            using (var command = new SQLiteCommand("CREATE TABLE Projects (_Id TEXT, _FullPathName TEXT, _IsMaster TEXT); INSERT INTO Projects VALUES (@m, @mp, '0'), (@p, @pp, '1')", reference))
            {
                reference.Open();
                command.Parameters.AddWithValue("@m", masterId);
                command.Parameters.AddWithValue("@mp", master);
                command.Parameters.AddWithValue("@p", projectId);
                command.Parameters.AddWithValue("@pp", path);
                command.ExecuteNonQuery();
            }

            // Whenever the message loop goes idle, every open DialogsForm is given Cancel, so the
            // name prompt is answered without a user.
            EventHandler cancel = (sender, e) => Application.OpenForms.OfType<DialogsForm>().ToList().ForEach(x => x.DialogResult = DialogResult.Cancel);
            // The handler is added only for this call and removed in the finally block, so other
            // tests do not have their dialogs cancelled.
            Application.Idle += cancel;
            try
            {
                using (var db = new CNetSqLiteDatabase())
                {
                    Assert.True(db.Connect(path));
                    db.CopyReadOnlyPasteMaster(ELSAVIO.Common.Database.NameIds.Layouts, layoutId, "Main", masterId);
                    using (var command = new SQLiteCommand("SELECT count(*) FROM Layouts", db.Session))
                        Assert.Equal(0L, command.ExecuteScalar());
                }
            }
            finally
            {
                Application.Idle -= cancel;
                // The reference file is removed even when an assertion fails.
                File.Delete(RegistryItem.ReferenceDatabaseFile);
            }
        }

        [Fact]
        public void CalibrationOffsets_OfAChannelWithoutSamples_FailToTheCaller()
        {
            string path = NewProject(out _);
            // One channel with an empty list of samples is the input that must raise an exception
            // instead of writing offsets.
            var offsets = new Dictionary<InputChannelWithTransducer, List<double>> { { new InputChannelWithTransducer(new CNetInputChannel(), null, 1), new List<double>() } };
            Assert.Throws<InvalidOperationException>(() => SQLiteQueriesCalibrationTool.UpdateOffsets(offsets, path));
        }

        [Fact]
        public void Connect_RefusesAMissingFile()
        {
            using (var db = new CNetSqLiteDatabase())
            {
                // Connect must fail for a file that does not exist and must not create it, which
                // the third assertion checks.
                Assert.False(db.Connect(Path.Combine(_dir.Path, "Missing.sop5")));
                Assert.False(db.IsConnected);
                Assert.False(File.Exists(Path.Combine(_dir.Path, "Missing.sop5")));
            }
        }

        [Fact]
        public void WorkspaceAndMeasurement_CommittedByLorbeVio_AreQueriedBack()
        {
            string path = NewProject(out string projectId);

            // The workspace's parent project carries the id of the file's own project row.
            var workspace = new CNetWorkspace(new CNetProject { Id = projectId }) { Name = "Run 1" };
            var measurement = new CNetMeasurement { Name = "Channel 1", Parent = workspace };
            // The workspace is inserted first because the measurement refers to it.
            Assert.True(workspace.CommitToDatabase(eCommitType.Insert, path));
            Assert.True(measurement.CommitToDatabase(eCommitType.Insert, path));

            var workspaces = DatabaseWrapper.QueryWorkspaces(path, x => x.Id == workspace.Id, null, ignoreCheckState: true, ignoreMeasurements: true);
            Assert.Equal("Run 1", Assert.Single(workspaces).Name);
            // The query filters on the workspace id that was assigned when the workspace was
            // committed.
            var read = DatabaseWrapper.QueryMeasurements(path, x => x.WorkspaceId == workspace.Id, null, referenceDatabaseInvoked: false);
            Assert.Equal("Channel 1", Assert.Single(read).Name);
            Assert.True(ProjectBrowserHelper.ValidateTableForeignKeys(path));

            // A measurement of a workspace that does not exist is refused by the foreign keys.
            Assert.False(new CNetMeasurement { Name = "Orphan", Parent = new CNetWorkspace() }.CommitToDatabase(eCommitType.Insert, path));
        }

        [Fact]
        public void UpdateIfOldVersion_AddsWhatAnOlderProjectLacks()
        {
            string path = NewProject(out string projectId);
            var workspace = new CNetWorkspace(new CNetProject { Id = projectId }) { Name = "Old" };
            // The workspace row is written before the file is stripped down, so the update must
            // fill in what that row lacks.
            Assert.True(workspace.CommitToDatabase(eCommitType.Insert, path));

            // An older file: no recorder tables, views or triggers, and no _SubWorkspace rows.
            using (var connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                // Dropping the recorder tables and emptying _SubWorkspace makes the file look like
                // an older project.
                var drops = new List<string> { "DROP TABLE RecorderChannels", "DROP TABLE Recorders", "DELETE FROM _SubWorkspace" };
                // The names of all views and triggers are read first, and the DROP statements run
                // only after the reader is closed.
                using (var command = new SQLiteCommand("SELECT type, name FROM sqlite_master WHERE type IN ('view', 'trigger')", connection))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        drops.Add($"DROP {reader.GetString(0)} IF EXISTS [{reader.GetString(1)}]");
                foreach (string drop in drops)
                    using (var command = new SQLiteCommand(drop, connection))
                        command.ExecuteNonQuery();
            }

            // After this call, the recorder tables, the _SubWorkspace rows and the foreign keys
            // checked below must be back.
            ProjectBrowserHelper.UpdateIfOldVersion(path);

            using (var db = new CNetSqLiteDatabase())
            {
                Assert.True(db.Connect(path));
                Assert.True(CNetSqLiteWrapper.IsTableExists(db.Session, "RecorderChannels"));
                using (var command = new SQLiteCommand("SELECT count(*) FROM _SubWorkspace WHERE _WorkspaceId = @id", db.Session))
                {
                    command.Parameters.AddWithValue("@id", workspace.Id);
                    // The update gives the existing workspace 4 _SubWorkspace rows.
                    Assert.Equal(4L, command.ExecuteScalar());
                }
            }
            // A new measurement under the old workspace commits again after the update.
            Assert.True(new CNetMeasurement { Name = "New", Parent = workspace }.CommitToDatabase(eCommitType.Insert, path));
        }

        [Fact]
        public void ProjectWorkspaceAndSetup_ReadBackThroughTheirReaders_WithTheirValues()
        {
            string path = NewProject(out string projectId);
            var workspace = new CNetWorkspace(new CNetProject { Id = projectId }) { Name = "Run 1" };
            Assert.True(workspace.CommitToDatabase(eCommitType.Insert, path));
            using (var db = new CNetSqLiteDatabase())
            {
                Assert.True(db.Connect(path));
                // This adds the default setup that GetDefaultSetup returns on the next line.
                Assert.True(db.SystemPostProcessSetup(path, true));
                string setupId = db.GetDefaultSetup("Id");
                // The two empty lists and the _Id key list shape BuildSqlQueries into a query that
                // matches on _Id alone, with the value given in the fourth argument.
                List<string> none = new List<string>(), key = new List<string> { "_Id" };

                var project = db.Projects.GetSqLiteProject(Assert.Single(db.Projects.GetSqLiteResults(db.Projects.BuildSqlQueries(none, none, key, new List<string> { projectId })).Cast<CNetSqLiteQueryResult>()));
                // The project row takes its name from the file name and its version from
                // CManagedSqLiteProject.Version.
                Assert.Equal((projectId, "Project.sop5", CNetSqLiteProjects.CManagedSqLiteProject.Version), (project.Id, project.Name, project.VersionNumber));
                var read = db.Workspaces.GetSqLiteWorkspace(Assert.Single(db.Workspaces.GetSqLiteResults(db.Workspaces.BuildSqlQueries(none, none, key, new List<string> { workspace.Id })).Cast<CNetSqLiteQueryResult>()));
                Assert.Equal((workspace.Id, "Run 1", 0L), (read.Id, read.Name, read.GroupBy));
                var setup = db.Setups.GetSqLiteSetup(Assert.Single(db.Setups.GetSqLiteResults(db.Setups.BuildSqlQueries(none, none, key, new List<string> { setupId }, true)).Cast<CNetSqLiteQueryResult>()));
                using (var command = new SQLiteCommand("SELECT _Name, _Master, _DataSource FROM Setups WHERE _Id = @id", db.Session))
                {
                    command.Parameters.AddWithValue("@id", setupId);
                    using (var reader = command.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        // The setup reader's values must match the raw columns read straight from
                        // the Setups row.
                        Assert.Equal((setupId, reader.GetString(0), reader.GetInt32(1), reader.GetInt32(2)), (setup.Id, setup.Name, setup.Master, setup.DataSource));
                    }
                }
            }
        }

        [Fact]
        public void CreateSOS5_MakesASetupFile_WithoutProjectTables()
        {
            string path = Path.Combine(_dir.Path, "Setup.sos5");
            using (var db = new CNetSqLiteDatabase())
            {
                Assert.True(db.CreateSOS5(path));
                Assert.True(CNetSqLiteWrapper.IsTableExists(db.Session, "Setups"));
                Assert.True(CNetSqLiteWrapper.IsTableExists(db.Session, "InputChannels"));
                // A setup file has Setups and InputChannels but no Workspaces table.
                Assert.False(CNetSqLiteWrapper.IsTableExists(db.Session, "Workspaces"));
            }
        }

        [Fact]
        public void FallbackSetup_IsAdded_AndFoundAsTheDefaultSetup()
        {
            string path = NewProject(out string projectId);
            using (var db = new CNetSqLiteDatabase())
            {
                Assert.True(db.Connect(path));
                // A new project has no default setup, so the Id lookup returns an empty string.
                Assert.Equal(string.Empty, db.GetDefaultSetup("Id"));
                Assert.True(db.SystemPostProcessSetup(path, true));
                string setupId = db.GetDefaultSetup("Id");
                Assert.False(string.IsNullOrEmpty(setupId));
                // The & 2 checks only bit 2 of the result; the other bits may hold any value.
                Assert.Equal(2, db.CheckForSetupCreators(path) & 2);
            }
        }
    }
}
