/*
 * Drives the project browser as a user would. A workspace and its measurements are inserted into
 * the database, the browser is refreshed, the workspace is revealed in the tree, and mouse events
 * are raised by calling the controls' protected handlers through reflection. The host manager and
 * mainframe are Moq mocks, and their SendEvent and OnEvent callbacks capture what the browser asks
 * the host for. Other tests check which chart page counts as most recently used and that column
 * widths survive ProjectBrowserSaveAndReset.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.MeasurementsEditor;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using Moq;
using Xunit;
using DataRowView = System.Data.DataRowView;
using CEventParameter = mpNetDispatch.CEventParameter;
using INetManager = zalteNia.INetManager;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ProjectBrowser.Tests
{
    /// <summary>The measurements list's menu and double-click, and Refresh, on the browser of ProjectBrowserTests.</summary>
    public partial class ProjectBrowserTests
    {
        /// <summary>A workspace holding the named measurements, written into the project as a host tool does, then shown.</summary>
        private static FastDataListView MeasurementsOfNewWorkspace(string workspaceName, params string[] names)
        {
            // The workspace belongs to the single project row and is inserted first, then each
            // measurement with it as parent. The Added refresh with the workspace id brings the
            // new workspace into the browser, and names must hold at least one entry.
            var workspace = new lorbeVio.CNetWorkspace(new lorbeVio.CNetProject { Id = PBCfg.ColumnValuePrimaryKey(Rows(Table.Projects).Single()) }) { Name = workspaceName };
            Assert.True(workspace.CommitToDatabase(eCommitType.Insert, VMPDB.DatabaseMaster));
            foreach (string name in names)
                Assert.True(new lorbeVio.CNetMeasurement { Name = name, Parent = workspace }.CommitToDatabase(eCommitType.Insert, VMPDB.DatabaseMaster));
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Added, workspace.Id);
            return ShowWorkspaceOf(names[0]);
        }

        /// <summary>The user clicks the workspace holding the measurement in the tree; the measurements list shows its measurements.</summary>
        private static FastDataListView ShowWorkspaceOf(string measurement)
        {
            // This is the measurement row's workspace id; Single throws unless exactly one
            // measurement has that name.
            object holder = Rows(Table.Measurements).Single(x => Name(x) == measurement)[MeasurementsColumns._WorkspaceId.ToString()];
            // Reveal with true selects the workspace node, after which the measurements list is
            // read.
            Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces).Reveal(Rows(Table.Workspaces).Single(x => Equals(PBCfg.ColumnValuePrimaryKey(x), holder)), true);
            return Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements);
        }

        /// <summary>
        /// List objects are DataRowViews, and Single requires a unique name.
        /// </summary>
        private static DataRowView Item(ObjectListView list, string name) => list.Objects.Cast<DataRowView>().Single(x => Name(x.Row) == name);

        private static void Mouse(Control control, string handler, MouseButtons button, int clicks, System.Drawing.Point at) =>
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(button, clicks, at.X, at.Y, 0) });

        private static System.Drawing.Point Middle(ObjectListView list, object model)
        {
            var bounds = list.ModelToItem(model).Bounds;
            // Gives the center of the item's bounds; for example, bounds at (10, 40) sized 200 by
            // 16 give (110, 48).
            return new System.Drawing.Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        /// <summary>
        /// Moq runs a callback for a setup with ref parameters only through a delegate of the same
        /// signature, so these delegates mirror SendEvent, OnEvent and Components.Item.
        /// </summary>
        private delegate void SendEventCallback(string progId, ManagerEvent managerEvent, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10);

        private delegate void OnEventCallback(ManagerEvent managerEvent, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10);

        private delegate zalteNia.IComponentInterface ItemCallback(ref object index);

        /// <summary>A chart page of the host that reports its usage time stamp as the given ticks, or fails to when null.</summary>
        private static zalteNia.IComponentInterface ChartPage(long? usageTicks)
        {
            var page = new Mock<zalteNia.IComponentInterface>();
            page.Setup(x => x.ProgId).Returns("mp_soa_ui_chart.application");
            var onEvent = page.Setup(x => x.OnEvent(ManagerEvent.MM_EVENT_COMPONENT_RETURN_USAGE, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny));
            // A null usage makes OnEvent throw a COMException. Otherwise the ticks are written
            // into the CEventParameter passed as v1.
            if (usageTicks == null)
                onEvent.Throws(new System.Runtime.InteropServices.COMException());
            else
                onEvent.Callback(new OnEventCallback((ManagerEvent e, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10) => ((CEventParameter)v1).Value = usageTicks.Value));
            return page.Object;
        }

        [Fact]
        public void MostRecentChartPage_IsTheLastUsed_WhenTheFirstPageGivesNoUsage()
        {
            var now = System.DateTime.Now;
            // Page 1 fails, and the others were used 90, 30 and 60 seconds ago. The page at index
            // 2, used 30 seconds ago, must win.
            var pages = new[] { ChartPage(null), ChartPage(now.AddSeconds(-90).Ticks), ChartPage(now.AddSeconds(-30).Ticks), ChartPage(now.AddSeconds(-60).Ticks) };
            var manager = new Mock<INetManager>();
            manager.Setup(x => x.Components.Count()).Returns(pages.Length);
            // Item receives a 1-based index, which is mapped to pages[index - 1], and Count
            // returns 4.
            manager.Setup(x => x.Components.Item(ref It.Ref<object>.IsAny)).Returns(new ItemCallback((ref object index) => pages[(int)index - 1]));

            Assert.Same(pages[2], Viewers.GetMostRecentComponentPage(manager.Object, "mp_soa_ui_chart.application"));
        }

        /// <summary>
        /// The editor's table must hold exactly one row.
        /// </summary>
        private static string EditedMeasurement() => Name(MeasurementsEditorDB.Instance.MeasurementsDataTable.Rows.Cast<System.Data.DataRow>().Single());

        [Fact]
        public void Viewer_MeasurementsEditor_FromTheListMenu_IsEmbeddedAndFollowsTheSelection()
        {
            var list = MeasurementsOfNewWorkspace("Run 4", "Channel A", "Channel B");

            // The user right-clicks Channel A: the viewer's menu offers Show > Measurements Editor.
            list.SelectedObject = Item(list, "Channel A");
            // A right-click at the middle of Channel A's item, after selecting it, brings up the
            // browser's context menu.
            Mouse(list, "OnMouseDown", MouseButtons.Right, 1, Middle(list, Item(list, "Channel A")));
            var menu = ProjectBrowserForm.Instance.ContextMenu;
            var editorItem = ((ToolStripMenuItem)menu.Items["Show"]).DropDownItems["Measurements Editor"];
            Assert.True(editorItem.Available);
            // Under Show, Measurements Editor is the only available entry.
            Assert.Equal(new[] { "Measurements Editor" }, ((ToolStripMenuItem)menu.Items["Show"]).DropDownItems.Cast<ToolStripItem>().Where(x => x.Available).Select(x => x.Text));
            // The main window is asked to host the new editor's tabs, then to show them; it puts
            // them in its editor tab as FrmMainViewer does.
            var created = new List<object>();
            // This shown form receives the editor's control.
            var editorTab = new Form();
            editorTab.Show();
            // Each create request records the ProgID from v1. For the editor, v2 carries a window
            // handle as an int, and the control owning that handle is added to the form.
            _project.Manager.Setup(x => x.SendEvent("mpnetanalyser.application", ManagerEvent.MM_EVENT_CREATE_COMPONENT, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny, ref It.Ref<object>.IsAny))
                .Callback(new SendEventCallback((string p, ManagerEvent e, ref object v1, ref object v2, ref object v3, ref object v4, ref object v5, ref object v6, ref object v7, ref object v8, ref object v9, ref object v10) =>
                {
                    created.Add(((CEventParameter)v1).Value);
                    if (Equals(((CEventParameter)v1).Value, "mpmeasurementseditor.application"))
                        editorTab.Controls.Add(Control.FromHandle(new System.IntPtr((int)((CEventParameter)v2).Value)));
                }))
                .Returns(true);
            // OnMouseUp is called on the item through reflection in place of a left-button
            // release, and the menu is closed afterwards.
            typeof(ToolStripItem).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editorItem, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            menu.Close();

            // Two components are requested in order: the editor, then SelectView.
            Assert.Equal(new object[] { "mpmeasurementseditor.application", "SelectView" }, created);
            Assert.Equal("Channel A", EditedMeasurement());

            // A click on Channel B: the editor follows.
            list.SelectedObject = Item(list, "Channel B");
            // The editor may lag the selection, so the test pumps messages and retries up to 50
            // times at 100 ms, about 5 seconds in all.
            for (int i = 0; i < 50 && EditedMeasurement() != "Channel B"; i++) { Application.DoEvents(); Thread.Sleep(100); }
            Assert.Equal("Channel B", EditedMeasurement());
            // The viewer closes it as it closes the project.
            ProjectBrowserForm.Component.RefreshBrowser(ProjectBrowserSectionType.eTabControlProject, ProjectBrowserActionType.Close, "mpmeasurementseditor.application");
            editorTab.Close();
            // The list is switched back to the workspace holding Channel 1.
            ShowWorkspaceOf("Channel 1");
        }

        [Fact]
        public void Licensed_MeasurementDoubleClicked_GoesToAChartPage()
        {
            var list = MeasurementsOfNewWorkspace("Run 5", "Channel C");
            // Earlier calls on the shared mainframe mock are cleared, so Verify sees only this
            // double-click.
            var mainframe = Mock.Get(_project.Manager.Object.Mainframe);
            mainframe.Invocations.Clear();
            // Outside the viewer, the browser sends the measurement to a chart page of the host.
            _project.Manager.Setup(x => x.IsAnalyzerViewer).Returns(false);
            try
            {
                list.SelectedObject = Item(list, "Channel C");
                Mouse(list, "OnMouseDoubleClick", MouseButtons.Left, 2, Middle(list, Item(list, "Channel C")));
            }
            finally
            {
                // Restored in finally, so a failure here doesn't leave later tests outside the
                // viewer.
                _project.Manager.Setup(x => x.IsAnalyzerViewer).Returns(true);
            }
            // One AddPage for a chart page with arguments 1 and 1 must have reached the mainframe.
            mainframe.Verify(x => x.AddPage(It.IsAny<INetManager>(), 1, 1, "mp_soa_ui_chart.application", eControlType.eChart));
            ShowWorkspaceOf("Channel 1");
        }

        [Fact]
        public void Refresh_AfterLoadFormat_ShowsTheLoadedColumns()
        {
            // The format file sits next to the project. Width 277 is saved, then the live width is
            // set to 200, so only the load can bring 277 back.
            string file = Path.Combine(Path.GetDirectoryName(_project.Path_), "Refresh.sof5");
            Persistency.Instance.Width(NameColumn, 277);
            Persistency.Instance.SavePersistColumns(file);
            Assert.True(Written(file));
            Persistency.Instance.Width(NameColumn, 200);
            var list = Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements);
            // Confirms the list really changed before the load.
            Assert.NotEqual(277, list.GetColumn(NameColumn.Value).Width);

            // Load format takes the file, then refreshes as Refresh (Ctrl+R) does.
            Persistency.Instance.LoadPersistColumns(file, KindOfLoad.UserInitiated);
            // ProjectBrowserSaveAndReset rebuilds the browser, and the rebuilt list must show the
            // loaded width.
            ProjectBrowserForm.Instance.ProjectBrowserSaveAndReset(false);

            Assert.Equal(277, Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements).GetColumn(NameColumn.Value).Width);
        }

        [Fact]
        public void MeasurementsList_ColumnResized_TheNewWidthIsKept()
        {
            // The user drags the edge of the Name column's header: the list raises ColumnWidthChanged.
            Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements).GetColumn(NameColumn.Value).Width = 243;
            // After the save-and-reset, the rebuilt list must still have width 243.
            ProjectBrowserForm.Instance.ProjectBrowserSaveAndReset(false);

            Assert.Equal(243, Cfg.TabPagePanelFastDataListView(TabPagePanel.Measurements).GetColumn(NameColumn.Value).Width);
        }
    }
}
