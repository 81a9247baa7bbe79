/*
 * A borderless, top-most form shows the shapes and participations of one mode, driven by list
 * views owned elsewhere. The constructor stores the net manager and those list views, runs Init to
 * hook their mouse and key events and FormClosed, then builds the controls. A left click, or an Up
 * or Down key, on a row of the Modes table in such a list builds a ClientData for that mode and
 * assigns it to NewData. When new data is processed, NewDataReceived refills the lists, and on
 * close the hooks are removed again.
 */
using BrightIdeasSoftware;
using tallaTra;
using tallaTra.ToolStripEx;
using zalteNia;
using mpNetDispatch;
using CALDAZA.SOLROTOR.CommonAnalyzer;
using CALDAZA.SOLROTOR.Common;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CALDAZA.SOLROTOR.GUI.ModeProperties
{
    public partial class ModePropertiesViewerForm : ProjectForm
    {
        #region Fields

        private INetManager Manager { get; set; }                               // Reference to the global mpNet Manager

        /// <summary>
        /// The same list is used to attach and detach handlers, so it must hold the same list views
        /// at close as at construction.
        /// </summary>
        private List<ListView> ListViews { get; set; }

        private ModePropertiesDB ModePropertiesDB = ModePropertiesDB.Instance;

        /// <summary>
        /// True until the first data arrives; after that the columns stay built and later data only
        /// refills the dataset.
        /// </summary>
        private bool InitOfDatabaseAndListViewsRequired { get; set; }

        #endregion

        #region Constructor

        public ModePropertiesViewerForm(INetManager manager, List<ListView> listViews)
        {
            Manager = manager;
            ListViews = listViews;
            InitOfDatabaseAndListViewsRequired = true;

            // Init only builds the getter map and hooks events, and touches none of the controls
            // InitializeComponent creates, so it can run first.
            Init();
            InitializeComponent();
        }
        #endregion

        #region Eventhandler

        /// <summary>
        /// Must be matched by one RemoveModePropertiesViewerEventHandler call; a second call would
        /// attach each handler twice.
        /// </summary>
        private void SetModePropertiesViewerEventHandler()
        {
            // ListViews
            foreach (ListView listView in ListViews)
            {
                listView.MouseUp += OnLeftMouseButtonUpUpdate;
                listView.KeyUp += OnKeyUpUpdate;
            }

            FormClosed += OnFormClosed;
        }

        private void RemoveModePropertiesViewerEventHandler()
        {
            // ListViews
            foreach (ListView listView in ListViews)
            {
                listView.MouseUp -= OnLeftMouseButtonUpUpdate;
                listView.KeyUp -= OnKeyUpUpdate;
            }

            FormClosed -= OnFormClosed;
        }

        public void OnLeftMouseButtonUpUpdate(object sender, MouseEventArgs e)
        {
            // Only interested in left mouse
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // The sender must be a FastDataListView for the hit test to run.
            FastDataListView fastDataListView = sender as FastDataListView;
            OlvListViewHitTestInfo hi = fastDataListView.OlvHitTest(e.X, e.Y);

            if (hi == null || hi.Location == ListViewHitTestLocations.None)
            {
                return;
            }

            // A hit with no item falls back to the list's selected row, which may be null.
            DataRow selectedDataRow = hi.Item == null ? (fastDataListView.SelectedObject as DataRowView)?.Row : (hi.Item.RowObject as DataRowView).Row;
            // Only rows of the Modes table lead to new data; a null row also returns here.
            if (!Equals(selectedDataRow?.Table.TableName, Table.Modes.ToString()))
            {
                return;
            }

            string workspaceId = selectedDataRow[ModesColumns._WorkspaceId.ToString()].ToString();
            string projectPath = DBH.GetProjectPathForWorkspaceId(workspaceId);

            string id = selectedDataRow[ModesColumns._Id.ToString()] as string;
            string comment = "Not Implemented";

            // The request holds a single mode id, and its flag tells whether the mode's project
            // path is the master database path.
            ClientData clientData = new ClientData(projectPath, Table.Modes, new List<string>{ id }, VMPDB.DatabaseMaster == projectPath, comment, workspaceId);
            NewData = new NewDataEventArgs(clientData, null);
        }

        // Actual Key-Values within the ListView must be treated
        private void OnKeyUpUpdate(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                // The arrow keys reuse the left-click path so that keyboard navigation refreshes
                // too. The hit test is done inside the row that now has the focus.
                ListViewItem focusedItem = (sender as ListView)?.FocusedItem;
                if (focusedItem == null)
                {
                    return;
                }
                System.Drawing.Rectangle bounds = focusedItem.Bounds;
                // The synthetic click lands one pixel inside the row's left edge, clamped at 0,
                // and halfway down the row; for bounds Left -20, Top 40 and Height 17, it lands at
                // (1, 48).
                OnLeftMouseButtonUpUpdate(sender, new MouseEventArgs(MouseButtons.Left, 0, System.Math.Max(bounds.Left, 0) + 1, bounds.Top + bounds.Height / 2, 0));
            }
        }

        #endregion

    }
}
