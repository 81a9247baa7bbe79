/*
 * A shared fixture builds one project file, adds a setup, a workspace "Run 2", a mode and a shape
 * with SQL, mocks the host's manager as the viewer, and opens the file in the browser. The tests
 * drive that single browser through host calls such as RefreshBrowser and, by reflection, through
 * private handlers and fields. Each test then checks the in-memory view model (Rows) or what the
 * file holds (Stored, Scalar). Every test shares the browser's loaded state. So tests that open
 * another project reopen the fixture's file in a finally block, and the next test finds the master
 * project again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using CALDAZA.SOLROTOR.GUI.ModeProperties;
using CALDAZA.SOLROTOR.MeasurementsEditor;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using Moq;
using Xunit;
using INetManager = zalteNia.INetManager;
using Exchange = ELSAVIO.ProjectBrowser.ProjectBrowserForm.DragAndDropExchange;
using INetSqLiteCollection = zalteNia.INetSqLiteCollection;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ProjectBrowser.Tests
{
    /// <summary>
    /// The browser docked by a host (its manager mocked, no licences: the viewer's mode) on one
    /// project file made by pelsaVio, opened once as the master project. The file also holds a setup and
    /// a workspace "Run 2" with a mode with one shape coefficient, written as the licensed tools would.
    /// </summary>
    public class ProjectFixture : IDisposable
    {
        /// <summary>
        /// Owns the temporary directory that holds every file the tests create; it is disposed only
        /// after the browser form is closed.
        /// </summary>
        private readonly TestFolder _dir = new TestFolder();
        public string Path_ { get; }
        /// <summary>
        /// Kept as a mock so tests can add setups later, as the 2D graph test does for
        /// ShowMeasurementsInMainframeViewer.
        /// </summary>
        public Mock<INetManager> Manager { get; }

        public ProjectFixture()
        {
            // The file exists before the browser starts, so the rows inserted below are already
            // there when the project is opened at the end of the constructor.
            Path_ = ProjectFile.CreateWithMeasurement(Path.Combine(_dir.Path, "Project.sop5"));
            // The setup and workspace take their _ProjectId with a select from Projects, so they
            // attach to the file's project row. The ids 'setup-1', 'run-2', 'mode-1' and 'shape-1'
            // chain mode to workspace and shape to mode, and tests query them by id later.
            using (var connection = new SQLiteConnection("Data Source=" + Path_))
            using (var command = new SQLiteCommand("insert into Setups (_Id, _ProjectId, _Name, _Creator, _Flags) select 'setup-1', _Id, 'Setup 1', 'Acquisition', @setupFlags from Projects;" +
                "insert into Workspaces (_Id, _ProjectId, _Name, _Default, _Flags, _GroupBy) select 'run-2', _Id, 'Run 2', 0, @workspaceFlags, 0 from Projects;" +
                "insert into Modes (_Id, _WorkspaceId, _Name, _Description, _Flags) values ('mode-1', 'run-2', 'Mode 1', 'First bending', @modeFlags);" +
                "insert into Shapes (_Id, _ModeId, _Component, _Node, _Direction, _Real, _Imag) values ('shape-1', 'mode-1', 'Frame', '7', 3, 0.5, -0.25)", connection))
            {
                connection.Open();
                // The flag values come from PBCfg's default pattern for each table; the recycle
                // test later reads the workspace's flags back and checks PBCfg.IsDeleted on them.
                command.Parameters.AddWithValue("@setupFlags", PBCfg.FlagsDefaultPatternAsLong(Table.Setups, true));
                command.Parameters.AddWithValue("@workspaceFlags", PBCfg.FlagsDefaultPatternAsLong(Table.Workspaces, true));
                command.Parameters.AddWithValue("@modeFlags", PBCfg.FlagsDefaultPatternAsLong(Table.Modes, true));
                // One call runs all four statements of the command text.
                command.ExecuteNonQuery();
            }

            // As FrmMainViewer.InitializeManager sets it up: no licences, the main window's own views.
            Manager = new Mock<INetManager> { DefaultValue = DefaultValue.Mock };
            // Null licences together with IsAnalyzerViewer select the viewer's mode.
            Manager.Setup(x => x.Licenses).Returns((zalteNia.INetLicensing)null);
            Manager.Setup(x => x.IsAnalyzerViewer).Returns(true);
            Manager.Setup(x => x.Mainframe.Window).Returns((Form)null);
            // Create must succeed, and the form is shown so its controls exist on screen before
            // tests reveal rows and measure item bounds.
            var component = new Component { Manager = Manager.Object };
            Assert.True(component.Create());
            component.Form.Show();
            // The host opens the project as the viewer's File > Open does.
            component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, Path_);
        }

        public void Dispose()
        {
            // The constructor keeps no field for the component, so Dispose reaches the form
            // through the static ProjectBrowserForm.Component.
            ProjectBrowserForm.Component.Form.Close();
            _dir.Dispose();
        }
    }

    /// <summary>The browser is one per process: every test class that drives it shares the fixture.</summary>
    [CollectionDefinition(nameof(ProjectFixture))]
    public class ProjectCollection : ICollectionFixture<ProjectFixture> { }

    [Collection(nameof(ProjectFixture))]
    public partial class ProjectBrowserTests
    {
        private readonly ProjectFixture _project;

        public ProjectBrowserTests(ProjectFixture project)
        {
            // xUnit passes the one collection fixture to every test class in the collection, so
            // all of them see the same browser and file.
            _project = project;
        }

        /// <summary>
        /// Reads the view model's table whose name is the enum value's text: this is what the
        /// browser has loaded, not necessarily what the file stores.
        /// </summary>
        internal static DataRow[] Rows(Table table) => VMPDB.ViewModel.Tables[table.ToString()].Rows.OfType<DataRow>().ToArray();

        /// <summary>
        /// A DBNull name would make the cast throw, failing the test.
        /// </summary>
        internal static string Name(DataRow row) => (string)row[ColumnsCommonlyUsed._Name.ToString()];

        /// <summary>The workspace's name and flags as the project file holds them.</summary>
        private (string name, long flags) Stored(string workspaceId)
        {
            // Uses its own connection to the project file so the check sees what was written, not
            // the view model; Assert.True on Read fails the test when no workspace has the id.
            using (var connection = new SQLiteConnection("Data Source=" + _project.Path_))
            using (var command = new SQLiteCommand($"select {WorkspacesColumns._Name}, {WorkspacesColumns._Flags} from {Table.Workspaces} where {WorkspacesColumns._Id} = @id", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@id", workspaceId);
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // Column 0 is the name and column 1 the flags, read as Int64, in the select's
                    // order.
                    return (reader.GetString(0), reader.GetInt64(1));
                }
            }
        }

        internal static object Scalar(string sql, string id, string file = null)
        {
            using (var connection = new SQLiteConnection("Data Source=" + (file ?? VMPDB.DatabaseMaster)))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@id", id);
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads a private instance field of ProjectBrowserForm.Instance by name; an unknown name
        /// makes GetField return null and the GetValue call throw.
        /// </summary>
        private static T Field<T>(string name) => (T)typeof(ProjectBrowserForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ProjectBrowserForm.Instance);

        /// <summary>
        /// Drags rows as the browser's item-drag handlers record them and drops them onto a tree row
        /// (the tree's drag-over and drop); returns the effect the tree offered.
        /// </summary>
        private static DragDropEffects DragAndDrop(DragSource source, DataRow[] rows, DataRow sink)
        {
            // Fills the drag exchange with the dragged rows, then runs the tree's drag-over and
            // drop handlers at a screen point on the sink's row.
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            Exchange.Reset(true);
            Exchange.DragSource = source;
            // The first row stands for the drag source and its table name for the source type; the
            // whole array is the selection.
            Exchange.DragSourceDataRow = rows[0];
            Exchange.DragSourceType = rows[0].Table.TableName;
            Exchange.DragDropSelectedAndCheckedItems = rows.ToList();
            // Reveal makes the sink's row an item with bounds; the point is 5 pixels in from its
            // left edge at half its height, converted to screen coordinates as DragEventArgs
            // expects.
            tree.Reveal(sink, true);
            var bounds = tree.ModelToItem(sink).Bounds;
            var point = tree.PointToScreen(new System.Drawing.Point(bounds.X + 5, bounds.Y + bounds.Height / 2));
            // The data object carries only empty text; the dragged rows travel in the exchange set
            // above.
            var args = new DragEventArgs(new DataObject(DataFormats.Text, ""), 0, point.X, point.Y, DragDropEffects.All, DragDropEffects.None);
            // The same args go to both handlers, so the Effect drag-over sets is what the drop
            // sees and what is returned.
            foreach (string handler in new[] { "OnDragOver", "OnDragDrop" })
                typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { args });
            return args.Effect;
        }

        /// <summary>Types a name into the workspace tree's name cell, as F2 and Enter do.</summary>
        private static void TypeName(DataRow row, string text)
        {
            var tree = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
            tree.Reveal(row, true);
            // Column 0 is the name cell; FinishCellEdit commits the text as Enter would.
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
            // Expanding the selected object, the master project, adds its workspace row; only the
            // first three items are compared.
            tree.Expand(tree.SelectedObject);
            Assert.Equal(new[] { "RootOfProjects", "Project.sop5", "Run 1" }, tree.Items.Cast<BrightIdeasSoftware.OLVListItem>().Select(x => Name((DataRow)x.RowObject)).Take(3));
        }

        /// <summary>
        /// The key Persistency uses for the measurements list's name column.
        /// </summary>
        private static readonly KeyValuePair<Table, string> NameColumn = new KeyValuePair<Table, string>(Table.Measurements, MeasurementsColumns._Name.ToString());

        /// <summary>
        /// Single throws unless the measurements layout holds that column exactly once.
        /// </summary>
        private static int NameColumnWidth() => Persistency.Instance[Table.Measurements].Single(x => x.ColumnName == NameColumn.Value).ColumnWidth;

        [Fact]
        public void ColumnLayout_SavedToTheProject_LoadsBack()
        {
            // The project file holds the column layout tables, filled when it was opened.
            using (var connection = new SQLiteConnection("Data Source=" + _project.Path_))
            using (var command = new SQLiteCommand($"select count(*) from {Table._PersistTables}", connection))
            {
                connection.Open();
                // The test expects exactly 8 rows in the layout table after opening.
                Assert.Equal(8L, command.ExecuteScalar());
            }
            // Width 123 is saved and 200 set only in memory; after Setup reloads from the project
            // file, reading 123 proves the width came from the file.
            Persistency.Instance.Width(NameColumn, 123);
            Persistency.Instance.Save();
            Persistency.Instance.Width(NameColumn, 200);
            Assert.True(Persistency.Instance.Setup(_project.Path_, false));
            Assert.Equal(123, NameColumnWidth());
        }

        /// <summary>Waits until a file written in the background holds its content and is closed.</summary>
        private static bool Written(string file) => SpinWait.SpinUntil(() => { try { using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.None)) return stream.Length > 0; } catch (IOException) { return false; } }, 5000);

        [Fact]
        public void ColumnLayout_SavedToAFile_LoadsBack()
        {
            string file = Path.Combine(Path.GetDirectoryName(_project.Path_), "Layout.sof5");
            // Width 321 goes to the file, 200 is set in memory, and loading the file must bring
            // back 321.
            Persistency.Instance.Width(NameColumn, 321);
            Persistency.Instance.SavePersistColumns(file);
            // The file is written in the background: wait until it is.
            Assert.True(Written(file));
            Persistency.Instance.Width(NameColumn, 200);
            Persistency.Instance.LoadPersistColumns(file, KindOfLoad.RetryWithDefaultFile);
            Assert.Equal(321, NameColumnWidth());
        }

        /// <summary>An object of a type no format file holds; reading it sets Read.</summary>
        [Serializable]
        public class NotAColumnLayout
        {
            /// <summary>
            /// Static and never reset, so once any deserialization of this type runs, it stays true
            /// for the rest of the process.
            /// </summary>
            public static bool Read;
            [System.Runtime.Serialization.OnDeserialized]
            private void OnRead(System.Runtime.Serialization.StreamingContext context) => Read = true;
        }

        [Fact]
        public void ColumnLayout_FileHoldingAnotherType_IsNotRead()
        {
            string file = Path.Combine(Path.GetDirectoryName(_project.Path_), "Other.sof5");
            // The file holds a binary-formatted object of an unrelated type, with the same
            // extension as a layout file.
            using (var stream = File.Create(file))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new NotAColumnLayout());
            // Width 222 is set before the load; it must still be 222 afterwards, and Read must
            // stay false.
            Persistency.Instance.Width(NameColumn, 222);
            Persistency.Instance.LoadPersistColumns(file, KindOfLoad.RetryWithDefaultFile);
            Assert.False(NotAColumnLayout.Read);
            Assert.Equal(222, NameColumnWidth());
        }

        [Fact]
        public void AnotherProject_OpenedAfterTheFirst_ReplacesIt_AndOneMoreIsAddedReadOnly()
        {
            string dir = Path.GetDirectoryName(_project.Path_);
            string other = ProjectFile.CreateWithMeasurement(Path.Combine(dir, "Other.sop5"));
            string readOnly = ProjectFile.CreateWithMeasurement(Path.Combine(dir, "ReadOnly.sop5"));
            try
            {
                // Opening a second file replaces the master: one project and one workspace remain
                // in the view model.
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, other);
                Assert.Equal(new[] { "Other.sop5" }, Rows(Table.Projects).Select(Name));
                Assert.Single(Rows(Table.Workspaces));

                // AddAsReadOnly keeps the open project and adds the other, so two projects and two
                // workspaces show; names are sorted because their order is not asserted.
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.AddAsReadOnly, readOnly);
                Assert.Equal(new[] { "Other.sop5", "ReadOnly.sop5" }, Rows(Table.Projects).Select(Name).OrderBy(x => x));
                Assert.Equal(2, Rows(Table.Workspaces).Length);
            }
            finally
            {
                // Closes the extra projects and reopens the fixture's file, so later tests find
                // Project.sop5 and its rows whether or not the asserts above failed.
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.CloseAllButMaster);
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, _project.Path_);
            }
            Assert.Equal(new[] { "Project.sop5" }, Rows(Table.Projects).Select(Name));
        }

        [Fact]
        public void Workspace_Added_Renamed_Recycled_InTheProjectFile()
        {
            // The host asks for a new workspace as the viewer does.
            var before = Rows(Table.Workspaces);
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Add);
            // Except by row reference leaves only the new workspace; Single fails if Add made none
            // or more than one.
            DataRow added = Assert.Single(Rows(Table.Workspaces).Except(before));
            string workspaceId = PBCfg.ColumnValuePrimaryKey(added);
            // The stored name matching the view model's shows Add writes the workspace to the file
            // at once.
            Assert.Equal(Name(added), Stored(workspaceId).name);

            TypeName(added, "Renamed");
            Assert.Equal("Renamed", Stored(workspaceId).name);

            // An empty name is refused and the stored name stays.
            TypeName(added, "  ");
            // The refused edit is cancelled so the tree leaves edit mode before the stored name is
            // checked.
            Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces).CancelCellEdit();
            Assert.Equal("Renamed", Stored(workspaceId).name);

            // A workspace with a mode goes to the recycle bin (the Delete key); the browser changes
            // the view model's flags and then writes them. Restoring is done in the recycle bin
            // tab, which the viewer does not show.
            DataRow run = Rows(Table.Workspaces).Single(x => Name(x) == "Run 2");
            // DoTask changes the workspace's flags in the view model; SavePersistDatabaseValues
            // then writes them, and the flags read back from the file must carry the deleted bit.
            new OpMoveRestoreDelete().DoTask(ProjectBrowserForm.Instance, VMPDB.DatabaseMaster, Operations.MoveToRecycleBin, Table.Workspaces, new[] { run }.ToList());
            VMPDB.Instance.SavePersistDatabaseValues();
            Assert.True(PBCfg.IsDeleted((ulong)Stored("run-2").flags));
        }

        [Fact]
        public void Workspace_AddedAfterAnEarlierOneWasDeleted_TakesTheRowidTheFileGivesIt()
        {
            // A fresh file whose three workspaces are committed directly; deleting Run 2 by name
            // (bound to @id) leaves a gap in the rowids.
            string file = ProjectFile.Create(Path.Combine(Path.GetDirectoryName(_project.Path_), "Gap.sop5"), out string projectId);
            foreach (string name in new[] { "Run 1", "Run 2", "Run 3" })
                Assert.True(new lorbeVio.CNetWorkspace(new lorbeVio.CNetProject { Id = projectId }) { Name = name }.CommitToDatabase(eCommitType.Insert, file));
            // Run 2 was deleted from the recycle bin.
            Scalar("delete from Workspaces where _Name = @id", "Run 2", file);
            try
            {
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, file);
                var before = Rows(Table.Workspaces);
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Add);
                DataRow added = Assert.Single(Rows(Table.Workspaces).Except(before));
                // The view model's rowid for the added workspace must equal the one the file
                // assigned to the same _Id.
                Assert.Equal(Scalar("select rowid from Workspaces where _Id = @id", PBCfg.ColumnValuePrimaryKey(added), file), added[ColumnsCommonlyUsed.rowid.ToString()]);
            }
            finally
            {
                // Reopens the fixture's project so later tests do not run against Gap.sop5.
                ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open, _project.Path_);
            }
        }

        [Fact]
        public void Measurements_DraggedOntoAWorkspace_And_TheWorkspace_DraggedOntoItsProject_AreMoved()
        {
            var before = Rows(Table.Workspaces);
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Add);
            DataRow target = Rows(Table.Workspaces).Except(before).Single();
            string targetId = PBCfg.ColumnValuePrimaryKey(target), targetName = Name(target);
            string channelId = PBCfg.ColumnValuePrimaryKey(Rows(Table.Measurements).Single(x => Name(x) == "Channel 1"));
            // Reused for the master file and, with a file argument, for the reference database.
            const string storedWorkspace = "select _WorkspaceId from Measurements where _Id = @id";

            // From the measurements list onto the new workspace.
            Assert.Equal(DragDropEffects.Move, DragAndDrop(DragSource.ListView, Rows(Table.Measurements).Where(x => Name(x) == "Channel 1").ToArray(), target));
            Assert.Equal(targetId, Scalar(storedWorkspace, channelId));

            // That workspace onto its project: a new workspace of the same name takes its content.
            Assert.Equal(DragDropEffects.Move, DragAndDrop(DragSource.TreeView, new[] { target }, Rows(Table.Projects).Single()));
            var moved = (string)Scalar(storedWorkspace, channelId);
            Assert.NotEqual(targetId, moved);
            Assert.Equal(targetName, Scalar("select _Name from Workspaces where _Id = @id", moved));
            // The reference database takes the new workspace before its measurements.
            Assert.Equal(moved, Scalar(storedWorkspace, channelId, RegistryItem.ReferenceDatabaseFile));
        }

        [Fact]
        public void MeasurementsEditor_ListsAndSavesTheMeasurementSelectedInTheList()
        {
            // As the browser's "measurements editor" action makes it, fed by the measurements list.
            var list = Field<FastDataListView>("fdlvMeasurements");
            // The editor is fed the browser's private measurements list, as the browser's own
            // action does.
            var editor = new MeasurementsEditorForm(ProjectBrowserForm.Component.Manager, new List<ListView> { list });
            editor.Show();
            list.SelectedObjects = list.Objects.Cast<DataRowView>().Where(x => Name(x.Row) == "Channel 1").ToList();
            // Called directly, with null args, to load the selection into MeasurementsEditorDB.
            editor.ItemSelectionChanged(list, null);

            // Exactly one row must be loaded: the selected Channel 1.
            DataRow row = MeasurementsEditorDB.Instance.MeasurementsDataTable.Rows.Cast<DataRow>().Single();
            Assert.Equal("Channel 1", Name(row));
            row[MeasurementsColumns._Response.ToString()] = "Edited";
            // Save must write the edited _Response to the master file, which is then read back by
            // the row's key.
            Assert.True(MeasurementsEditorDB.Instance.Save());
            Assert.Equal("Edited", Scalar("select _Response from Measurements where _Id = @id", PBCfg.ColumnValuePrimaryKey(row)));
            editor.Close();
        }

        [Fact]
        public void MeasurementsEditor_ClosedWhileItsTabsSitInTheViewer_LoadsNothingWhenTheViewerRemovesThem()
        {
            // As the viewer hosts it: the form is never shown, its tabs sit in the main window's editor tab.
            var list = Field<FastDataListView>("fdlvMeasurements");
            // TopLevel false lets the editor's tab control sit inside another form, as the viewer
            // hosts it.
            var editor = new MeasurementsEditorForm(ProjectBrowserForm.Component.Manager, new List<ListView> { list }) { TopLevel = false };
            using (var editorTab = new Form())
            {
                editorTab.Show();
                editorTab.Controls.Add(editor.TabControlBig);
                list.SelectedObjects = list.Objects.Cast<DataRowView>().Where(x => Name(x.Row) == "Channel 1").ToList();
                editor.ItemSelectionChanged(list, null);
                Assert.NotEmpty(MeasurementsEditorDB.Instance.ProjectDataSet.Tables);

                // Opening another project closes the editor and unloads its data, then the viewer removes the tabs.
                editor.Close();
                MeasurementsEditorDB.Instance.OnUnloadProjectReceived();
                editorTab.Controls.Clear();
                Assert.Empty(MeasurementsEditorDB.Instance.ProjectDataSet.Tables);
            }
        }

        [Fact]
        public void MeasurementsEditorCaption_NamesAParentNotListedAsAWorkspaceUnknown()
        {
            // A minimal data set with only the columns the caption reads, all as strings.
            var dataSet = new DataSet();
            DataTable measurements = dataSet.Tables.Add(Table.Measurements.ToString());
            measurements.Columns.Add(MeasurementsColumns._Id.ToString());
            measurements.Columns.Add(MeasurementsColumns._WorkspaceId.ToString());
            DataTable workspaces = dataSet.Tables.Add(Table.Workspaces.ToString());
            foreach (WorkspacesColumns column in new[] { WorkspacesColumns._Id, WorkspacesColumns._Name, WorkspacesColumns._ProjectId })
                workspaces.Columns.Add(column.ToString());
            DataTable projects = dataSet.Tables.Add(Table.Projects.ToString());
            projects.Columns.Add(ProjectsColumns._Id.ToString());
            projects.Columns.Add(ProjectsColumns._Name.ToString());
            projects.Rows.Add("project-1", "Project.sop5");
            workspaces.Rows.Add("run-1", "Run 1", "project-1");
            // The measurement's _WorkspaceId is "project-1", which matches the project but no
            // workspace, so both the workspace and the project are shown as unknown and the
            // measurement by its id.
            DataRow measurement = measurements.Rows.Add("m-1", "project-1");

            Assert.Equal("Measurements Editor [Project '<Unknown>': Workspace '<Unknown>': Measurements 'm-1']",
                ProjectBrowserForm.CaptionMeasurementsEditorOrModePropertiesViewer.GetCaption(new List<DataRow> { measurement }));
        }

        [Fact]
        public void ModeProperties_ShowTheModesShapeCoefficients()
        {
            // Loads the fixture's 'mode-1' from the master file; its one shape must come back with
            // the values inserted in the constructor.
            var data = new ClientData(VMPDB.DatabaseMaster, Table.Modes, new List<string> { "mode-1" }, true, "", "");
            ModePropertiesDB.Instance.FillDataSet(data);
            DataRow shape = ModePropertiesDB.Instance.ShapesDataTable.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Frame", "7", 0.5 }, new[] { shape["_Component"], shape["_Node"], shape["_Real"] });
            Assert.Equal("First bending", ModePropertiesDB.Instance.ModesDataTable.Rows[0]["_Description"]);
        }

        [Fact]
        public void ActivatingASetup_MarksItTheDefaultInTheProjectFile()
        {
            // The fixture inserted one setup, 'setup-1'; activating it must set _IsDefault in the
            // file.
            ProjectBrowserForm.ActionActivateSetups(Rows(Table.Setups).Single());
            Assert.Equal(true, Scalar("select _IsDefault from Setups where _Id = @id", "setup-1"));
        }

        [Fact]
        public void RecorderLink_AddedToAWorkspace_ShowsTheRecorderAndItsChannels()
        {
            Install.Register(typeof(UnManagedMeasurementSqlite.Layer));

            // As the "add recorder link" menu item on a workspace, once its file dialog is confirmed.
            DataRow run = Rows(Table.Workspaces).Single(x => Name(x) == "Run 1");
            // Sets the private current row to Run 1 and calls the private OK handler with a dialog
            // naming a written recorder file, as confirming the menu's file dialog would.
            typeof(ProjectBrowserForm).GetProperty("DataRowCurr", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, run);
            typeof(ProjectBrowserForm).GetMethod("AddRecorderOK", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new OpenFileDialog { FileName = RecorderFile.Write(20150715) }, new System.ComponentModel.CancelEventArgs() });
            // Channels appear later, so this pumps messages and sleeps for up to 100 rounds of 100
            // ms until any recorder channel row shows.
            for (int i = 0; i < 100 && !Rows(Table.RecorderChannels).Any(); i++) { Application.DoEvents(); Thread.Sleep(100); }

            DataRow recorder = Rows(Table.Recorders).Single();
            Assert.Equal(PBCfg.ColumnValuePrimaryKey(run), recorder[RecordersColumns._WorkspaceId.ToString()]);
            // Only channels of this recorder are compared, sorted by name.
            Assert.Equal(new[] { "Acc X", "Mic" }, Rows(Table.RecorderChannels).Where(x => Equals(x[RecorderChannelsColumns._RecorderId.ToString()], PBCfg.ColumnValuePrimaryKey(recorder))).Select(Name).OrderBy(x => x));
        }

        [Fact]
        public void AWorkspaceWithAMeasurement_WrittenByAHostTool_IsLoadedWhenTheHostTellsTheBrowser()
        {
            // The workspace and measurement are committed straight to the master file; the browser
            // shows them only after the host's Added call with the workspace id.
            var workspace = new lorbeVio.CNetWorkspace(new lorbeVio.CNetProject { Id = PBCfg.ColumnValuePrimaryKey(Rows(Table.Projects).Single()) }) { Name = "Run 3" };
            Assert.True(workspace.CommitToDatabase(eCommitType.Insert, VMPDB.DatabaseMaster));
            Assert.True(new lorbeVio.CNetMeasurement { Name = "Channel 3", Parent = workspace }.CommitToDatabase(eCommitType.Insert, VMPDB.DatabaseMaster));

            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Added, workspace.Id);
            Assert.Contains(Rows(Table.Workspaces), x => Name(x) == "Run 3");
            Assert.Contains(Rows(Table.Measurements), x => Name(x) == "Channel 3");
        }

        [Fact]
        public void Viewer_MeasurementsOfTheSelectedWorkspace_DoubleClicked_GoToThe2DGraph()
        {
            // The user selects the workspace in the tree: its measurements list shows. It is the one
            // that holds Channel 1 now (the drag test moves it).
            object holder = Rows(Table.Measurements).Single(x => Name(x) == "Channel 1")[MeasurementsColumns._WorkspaceId.ToString()];
            DataRow run = Rows(Table.Workspaces).Single(x => Equals(PBCfg.ColumnValuePrimaryKey(x), holder));
            Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces).Reveal(run, true);
            var list = Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements);
            // The measurements tab must be placed in a parent, i.e. shown, once the workspace is
            // selected.
            Assert.NotNull(Cfg.TabPage(TabPagePanel.Measurements).Parent);
            DataRowView channel = Assert.Single(list.Objects.Cast<DataRowView>(), x => Name(x.Row) == "Channel 1");

            // ... then double-clicks the measurement; the browser hands it to the manager's 2D graph.
            INetSqLiteCollection shown = null;
            // The callback captures the collection the browser hands to the manager and returns
            // true.
            _project.Manager.Setup(x => x.ShowMeasurementsInMainframeViewer(It.IsAny<INetSqLiteCollection>())).Callback<INetSqLiteCollection>(x => shown = x).Returns(true);
            list.SelectedObject = channel;
            // Invokes the list's protected double-click handler with two clicks of the left
            // button.
            typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });

            Assert.NotNull(shown);
            Assert.Equal(1, shown.Count());
            string database = null, id = null;
            // Item fills the database and id of the first entry by reference; the id must be
            // Channel 1's key.
            Assert.True(shown.Item(0, ref database, ref id));
            Assert.Equal(PBCfg.ColumnValuePrimaryKey(channel.Row), id);
        }
    }
}
