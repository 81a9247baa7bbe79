using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Data.SQLite;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxXtremeCommandBars;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Mainframe;
using ELSAVIO.Project;
using lorbeVio;
using pelsaVio;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>
    /// The viewer's manager joined to a main window as FrmMainViewer.InitializeManager does, in
    /// automation mode (the named event the code checks), so no message box waits for a user.
    /// </summary>
    public class ViewerFixture : IDisposable
    {
        private readonly TestFolder _dir = new TestFolder();
        public string Dir => _dir.Path;
        public Form Window { get; } = new Form();
        public CNetManager Manager { get; }
        private const string AutomationModeName = "5651000a-1e19-4ca6-ad1e-2c830f911c28";
        private EventWaitHandle _automationMode = new EventWaitHandle(false, EventResetMode.ManualReset, AutomationModeName);

        public ViewerFixture()
        {
            Manager = new CNetManager { IsAnalyzerViewer = true, Mainframe = new CNetMainframe(Window, new AxCommandBars()) };
            Assert.True(Manager.StartViewer());
            // The dialogs a user would answer (units, x increment, a refusal's message) take their
            // proposed answer.
            Application.Idle += AcceptDialogs;
        }

        private static DialogResult _answer = DialogResult.OK;

        private static void AcceptDialogs(object sender, EventArgs e)
        {
            foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                dialog.DialogResult = _answer;
        }

        /// <summary>A project file made by pelsaVio with one workspace holding one measurement.</summary>
        public string NewProject(string name) => ProjectFile.CreateWithMeasurement(Path.Combine(Dir, name));

        /// <summary>Runs the action out of automation mode, so the viewer asks what it asks a user, who gives this answer.</summary>
        public void AnsweringAsAUser(DialogResult answer, Action action)
        {
            _automationMode.Dispose();
            _answer = answer;
            try { action(); }
            finally
            {
                _answer = DialogResult.OK;
                _automationMode = new EventWaitHandle(false, EventResetMode.ManualReset, AutomationModeName);
            }
        }

        public void Dispose()
        {
            Application.Idle -= AcceptDialogs;
            Manager.Stop();
            _automationMode.Dispose();
            Window.Dispose();
            _dir.Dispose();
        }
    }

    public partial class ViewerTests : IClassFixture<ViewerFixture>
    {
        private readonly ViewerFixture _viewer;

        public ViewerTests(ViewerFixture viewer)
        {
            _viewer = viewer;
            // The reference database the project browser keeps, empty as no browser runs here (the
            // text import drops its tables).
            File.WriteAllBytes(RegistryItem.ReferenceDatabaseFile, new byte[0]);
        }

        [Fact]
        public void OpenProject_WorksOnAWorkingCopy_AndListsItInTheRecentFiles()
        {
            string project = _viewer.NewProject("Open.sop5");

            Assert.True(new CNetFunctions(_viewer.Manager).OpenProject(project));

            // DoOpen copies the project to "<name>.sop5_ActiveWorking" in its folder and works on that.
            string workingCopy = project + "_ActiveWorking";
            Assert.True(File.Exists(workingCopy));
            Assert.Equal(File.ReadAllBytes(project), File.ReadAllBytes(workingCopy));
            Assert.Equal(project, _viewer.Manager.Menus.MostRecentProjectFiles.MostRecentFile);
        }

        [Fact]
        public void RecentFiles_NewestFirst_AndReadBackAfterARestart()
        {
            string first = _viewer.NewProject("First.sop5");
            string second = _viewer.NewProject("Second.sop5");
            var functions = new CNetFunctions(_viewer.Manager);
            Assert.True(functions.OpenProject(first));
            Assert.True(functions.OpenProject(second));
            Assert.True(functions.OpenProject(first));

            // A new main window reads the list the last one saved.
            var restarted = new CNetMainFrameMenus(new AxCommandBars());
            Assert.True(restarted.MostRecentProjectFiles.Load());
            var files = ((CNetMostRecentFiles)restarted.MostRecentProjectFiles).List();
            Assert.Equal(new[] { first, second }, files.Take(2));
            Assert.Equal(1, files.Count(f => f == first));
        }

        [Fact]
        public void Layout_SavedIntoTheProject_IsLoadedBack()
        {
            string project = _viewer.NewProject("Layout.sop5");
            string saved = Path.Combine(_viewer.Dir, "saved.sol5");
            string loaded = Path.Combine(_viewer.Dir, "loaded.sol5");

            _viewer.Manager.SaveCurrentLayoutToProject(saved, "My layout", project, bAdd: true, bEdit: false);

            Assert.Equal("My layout", _viewer.Manager.LoadLayoutFromCurrentProject(project, "My layout", loaded));
            // The same layout, whatever line ends the writer of each file chose.
            Assert.Equal(File.ReadAllText(saved).Replace("\r\n", "\n"), File.ReadAllText(loaded).Replace("\r\n", "\n"));
            Assert.True(_viewer.Manager.LayoutOpen(eLayoutOptions.AllFile, eLayoutFlags.AtDatabase, loaded));
        }

        [Fact]
        public void TextFile_IsImportedIntoANewProject()
        {
            string text = Path.Combine(_viewer.Dir, "Import.csv");
            File.WriteAllLines(text, new[] { "Time;Acc", "0;1.5", "0.1;2.5", "0.2;3.5" });

            // The converted project goes into the working folder.
            FileDialogs.CWF = _viewer.Dir;
            // The import asks for the units and the x increment; the answers it proposes are taken.
            var functions = new CNetFunctions(_viewer.Manager);
            Assert.True(functions.OpenProject(text));

            string database = Path.Combine(_viewer.Dir, "Import.sop5");
            // The viewer empties the reference database for the import, so the project is read alone.
            var measurement = Assert.Single(DatabaseWrapper.QueryMeasurements(database, x => x.Name == "Acc", null, referenceDatabaseInvoked: false));
            Assert.Equal(3, measurement.Size);

            // Closing deletes the working copy; the converted project stays.
            functions.ExitProject();
            Assert.True(File.Exists(database));
            Assert.False(File.Exists(database + "_ActiveWorking"));
        }

        [Fact]
        public void ProjectWhoseWorkingCopyPromptIsCancelled_LeavesTheClosedProjectFreeToReopen()
        {
            // Each action of the viewer makes its own CNetFunctions, which takes the current project
            // from the browser's reference database; no browser runs here, so the test lists it and
            // holds the event the browser's reference database service keeps.
            using var referenceService = new EventWaitHandle(false, EventResetMode.ManualReset, "2ccf1875-8ff2-4392-9b5f-bfaef1260135");
            string first = _viewer.NewProject("Kept.sop5");
            Assert.True(new CNetFunctions(_viewer.Manager).OpenProject(first));
            using (var reference = new SQLiteConnection("Data Source=" + RegistryItem.ReferenceDatabaseFile))
            using (var command = new SQLiteCommand("CREATE TABLE Projects (_FullPathName TEXT, _IsMaster TEXT); INSERT INTO Projects VALUES (@path, '1')", reference))
            {
                reference.Open();
                command.Parameters.AddWithValue("@path", first + "_ActiveWorking");
                command.ExecuteNonQuery();
            }
            // The other project has a working copy left behind; the user cancels its prompt.
            string other = _viewer.NewProject("Other.sop5");
            File.Copy(other, other + "_ActiveWorking");
            _viewer.AnsweringAsAUser(DialogResult.Cancel, () => Assert.False(new CNetFunctions(_viewer.Manager).OpenProject(other)));

            // The first project's working copy went with the prompt, so it opens again, from a new copy.
            var functions = new CNetFunctions(_viewer.Manager);
            Assert.True(functions.OpenProject(first));
            Assert.True(File.Exists(first + "_ActiveWorking"));
            functions.ExitProject();
        }

        [Fact]
        public void RecorderFile_WhoseConversionIsCancelled_OpensABlankProjectThatClosingDeletes()
        {
            var functions = new CNetFunctions(_viewer.Manager);
            Assert.True(functions.OpenProject(_viewer.NewProject("Before.sop5")));
            // A converted project is there already; the user cancels converting again.
            string recorder = Path.Combine(_viewer.Dir, "Rec.sot");
            File.WriteAllText(recorder, "");
            File.WriteAllText(Path.Combine(_viewer.Dir, "Rec.sop5"), "");
            FileDialogs.CWF = _viewer.Dir;
            _viewer.AnsweringAsAUser(DialogResult.Cancel, () => Assert.True(functions.OpenProject(recorder)));

            string blank = _viewer.Manager.WorkingProject.TargetFilename;
            Assert.True(File.Exists(blank));
            functions.ExitProject();
            Assert.False(File.Exists(blank));
        }

        [Fact]
        public void ForeignFile_WhoseImportFails_IsRefused()
        {
            // No importer for universal files stands in here, so the import fails.
            string foreign = Path.Combine(_viewer.Dir, "Foreign.uff");
            File.WriteAllText(foreign, "not a universal file");
            FileDialogs.CWF = _viewer.Dir;

            Assert.False(new CNetFunctions(_viewer.Manager).OpenProject(foreign));
        }

        [Fact]
        public void SaveAs_ThatSavesNothing_ReportsFailure()
        {
            var functions = new CNetFunctions(_viewer.Manager);
            Assert.True(functions.OpenProject(_viewer.NewProject("SaveAs.sop5")));
            // The save behind the Save As dialog, which shows the dialog again when it fails.
            Func<string, bool> doSaveAs = target => (bool)typeof(CNetFunctions)
                .GetMethod("DoSaveAs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(functions, new object[] { target, false });

            Assert.False(doSaveAs(Path.Combine(_viewer.Dir, "Saved.txt")));
            Assert.False(doSaveAs(Path.Combine(_viewer.Dir, "missing", "Saved.sop5")));
            functions.ExitProject();
        }

        [Fact]
        public void WhatsNew_HandsTheUpdateNoteToTheDesktopsOpener()
        {
            // The update note where the install puts it, and an opener first on the path that
            // writes down what it was asked to open.
            string note = Path.Combine(RegistryItem.WhatsNewPath, "updatenote_mivaRix_56_en.pdf");
            Directory.CreateDirectory(RegistryItem.WhatsNewPath);
            File.WriteAllText(note, "%PDF-1.4");
            string asked = Path.Combine(_viewer.Dir, "asked.txt");
            string opener = Path.Combine(_viewer.Dir, "xdg-open");
            File.WriteAllText(opener, $"#!/bin/sh\nprintf %s \"$1\" > '{asked}.part' && mv '{asked}.part' '{asked}'\n");
            Process.Start("chmod", $"+x '{opener}'").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", _viewer.Dir + ":" + Environment.GetEnvironmentVariable("PATH"));

            using (var viewer = new FrmMainViewer(new RunningObjectTableWrapper()))
                Assert.True(viewer.IsInsideComponent("mp_soa_ui_whatsnew.application", ""));

            for (int i = 0; i < 100 && !File.Exists(asked); i++) Thread.Sleep(100);
            Assert.Equal(note, File.ReadAllText(asked));
        }

        [Fact]
        public void MissingFile_IsRefused_AndNothingChanges()
        {
            string missing = Path.Combine(_viewer.Dir, "Missing.sop5");

            Assert.False(new CNetFunctions(_viewer.Manager).OpenProject(missing));

            Assert.False(File.Exists(missing + "_ActiveWorking"));
            Assert.NotEqual(missing, _viewer.Manager.Menus.MostRecentProjectFiles.MostRecentFile);
        }
    }
}
