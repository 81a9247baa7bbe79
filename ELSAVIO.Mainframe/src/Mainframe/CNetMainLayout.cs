using System;
using System.Windows.Forms;
using AxXtremeCommandBars;
using AxXtremeDockingPane;
using XtremeDockingPane;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using zalteNia;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// The main window's docking layout: the project browser component docked in its pane at the
    /// left of the main window.
    /// </summary>
    public class CNetMainLayout
    {
        private const string ProjectBrowserProgId = "mp_soa_ui_browser.application";
        private const int ProjectBrowserPaneId = 1;

        private CNetManager _manager = null;
        private Pane _projectBrowserPane = null;
        private IComponentInterface _projectBrowser = null;
        private bool _projectBrowserVisible = false;

        public CNetManager Manager
        {
            get { return _manager; }
            set
            {
                _manager = value;
                if (_manager != null) _manager.NetMainLayout = this;
            }
        }

        public IComponentInterface ProjectBrowser
        {
            get { return _projectBrowser; }
        }

        /// <summary>
        /// Creates the main docking pane manager with the project browser's pane and creates the
        /// browser component (from the component definitions) into it.
        /// </summary>
        public bool CreateProjectBrowserDockingPanes(Form mainForm, CNetManager manager, AxCommandBars commandBars)
        {
            try
            {
                if (Manager == null) Manager = manager;
                AxDockingPane dockingPane = manager.Mainframe.MainDockingPaneManager;
                if (dockingPane == null)
                {
                    dockingPane = new AxDockingPane();
                    mainForm.Controls.Add(dockingPane);
                    manager.Mainframe.MainDockingPaneManager = dockingPane;
                }
                _projectBrowserPane = dockingPane.CreatePane(ProjectBrowserPaneId, 300, 400, DockingDirection.DockLeftOf, null);
                _projectBrowserPane.Title = NamingToolbarsMenusPanes.gstrProjectBrowserDockPane;
                // The pane starts hidden; the main window shows it once it is loaded.
                ProjectBrowserTaskPanelVisible(false);

                _projectBrowser = manager.CreateComponent(ProjectBrowserProgId, false, "", "", "", "");
                if (_projectBrowser == null)
                {
                    Logger.Error("CreateProjectBrowserDockingPanes: " + ProjectBrowserProgId + " not created");
                    return false;
                }
                // The browser's window becomes the pane's child window.
                Form browserForm = Control.FromHandle(new IntPtr(_projectBrowser.hWnd)) as Form;
                if (browserForm != null)
                {
                    browserForm.TopLevel = false;
                    browserForm.FormBorderStyle = FormBorderStyle.None;
                }
                _projectBrowserPane.Handle = _projectBrowser.hWnd;
                _projectBrowser.Visible = true;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public void ProjectBrowserTaskPanelVisible(bool visible)
        {
            if (_projectBrowserPane == null) return;
            _projectBrowserVisible = visible;
            if (visible) _projectBrowserPane.Select();
            else _projectBrowserPane.Hide();
        }

        /// <summary>
        /// Shows the browser's pane when it is hidden and hides it when it is shown.
        /// </summary>
        public void ToggleProjectBrowserTaskPanelVisibility()
        {
            if (_projectBrowserPane == null) return;
            ProjectBrowserTaskPanelVisible(!_projectBrowserVisible);
        }
    }
}
