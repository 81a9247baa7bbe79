using System.Collections.Generic;
using System.Windows.Forms;

namespace ELSAVIO.ProjectBrowser
{
    public partial class ProjectBrowserForm : Form
    {
        /// <summary>
        /// Tree views start hidden; each binds only the handlers its tab supports.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectBrowserForm));
            splitContainer = new System.Windows.Forms.SplitContainer();
            tabControlTreeViews = new System.Windows.Forms.TabControl();
            tabPageTreeListViewWorkspaces = new System.Windows.Forms.TabPage();
            tlvWorkspaces = new BrightIdeasSoftware.TreeListView4ProjectBrowser();
            tlvWorkspacesColumnName = new BrightIdeasSoftware.OLVColumn();
            tlvWorkspacesColumnElements = new BrightIdeasSoftware.OLVColumn();
            tlvWorkspacesColumnMasterFlag = new BrightIdeasSoftware.OLVColumn();
            tlvWorkspacesColumnDbid = new BrightIdeasSoftware.OLVColumn();
            tlvWorkspacesColumnRowid = new BrightIdeasSoftware.OLVColumn();
            tabPageTreeListViewGeometries = new System.Windows.Forms.TabPage();
            tlvGeometries = new BrightIdeasSoftware.TreeListView4ProjectBrowser();
            tlvGeometriesColumnName = new BrightIdeasSoftware.OLVColumn();
            tlvGeometriesColumnElements = new BrightIdeasSoftware.OLVColumn();
            tlvGeometriesColumnMasterFlag = new BrightIdeasSoftware.OLVColumn();
            tlvGeometriesColumnDbid = new BrightIdeasSoftware.OLVColumn();
            tlvGeometriesColumnRowid = new BrightIdeasSoftware.OLVColumn();
            tabPageTreeListViewSetups = new System.Windows.Forms.TabPage();
            tlvSetups = new BrightIdeasSoftware.TreeListView4ProjectBrowser();
            tlvSetupsColumnName = new BrightIdeasSoftware.OLVColumn();
            tlvSetupsColumnElements = new BrightIdeasSoftware.OLVColumn();
            tlvSetupsColumnMasterFlag = new BrightIdeasSoftware.OLVColumn();
            tlvSetupsColumnDbid = new BrightIdeasSoftware.OLVColumn();
            tlvSetupsColumnRowid = new BrightIdeasSoftware.OLVColumn();
            tabPageTreeListViewLayouts = new System.Windows.Forms.TabPage();
            tlvLayouts = new BrightIdeasSoftware.TreeListView4ProjectBrowser();
            tlvLayoutsColumnName = new BrightIdeasSoftware.OLVColumn();
            tlvLayoutsColumnElements = new BrightIdeasSoftware.OLVColumn();
            tlvLayoutsColumnMasterFlag = new BrightIdeasSoftware.OLVColumn();
            tlvLayoutsColumnDbid = new BrightIdeasSoftware.OLVColumn();
            tlvLayoutsColumnRowid = new BrightIdeasSoftware.OLVColumn();
            tabPageTreeListViewRecycleBin = new System.Windows.Forms.TabPage();
            tlvRecycleBin = new BrightIdeasSoftware.TreeListView4ProjectBrowser();
            tlvRecycleBinColumnName = new BrightIdeasSoftware.OLVColumn();
            tlvRecycleBinColumnElements = new BrightIdeasSoftware.OLVColumn();
            tlvRecycleBinColumnMasterFlag = new BrightIdeasSoftware.OLVColumn();
            tlvRecycleBinColumnDbid = new BrightIdeasSoftware.OLVColumn();
            tlvRecycleBinColumnRowid = new BrightIdeasSoftware.OLVColumn();
            tabControlListViews = new CALDAZA.SOLROTOR.Common.DerivedClasses.TabControlOptimizedDoubleBuffer();
            tabPageListViewMeasurements = new System.Windows.Forms.TabPage();
            fdlvMeasurements = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            tabPageListViewModes = new System.Windows.Forms.TabPage();
            fdlvModes = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            tabPageListViewRecorders = new System.Windows.Forms.TabPage();
            fdlvRecorders = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            tabPageListViewRecorderChannels = new System.Windows.Forms.TabPage();
            fdlvRecorderChannels = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            tabPageListViewGeometries = new System.Windows.Forms.TabPage();
            fdlvGeometries = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            tabPageListViewSetups = new System.Windows.Forms.TabPage();
            fdlvSetups = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            tabPageListViewLayouts = new System.Windows.Forms.TabPage();
            fdlvLayouts = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            tabPageListViewGpsTracks = new System.Windows.Forms.TabPage();
            fdlvGpsTracks = new BrightIdeasSoftware.FastDataListView4ProjectBrowser();
            panel = new System.Windows.Forms.Panel();
            dlvProjectWorkspaces = new BrightIdeasSoftware.OLVColumn();
            dlvProjectSetups = new BrightIdeasSoftware.OLVColumn();
            dlvProjectLayouts = new BrightIdeasSoftware.OLVColumn();
            dlvProjectGeometries = new BrightIdeasSoftware.OLVColumn();
            tcNumber = new BrightIdeasSoftware.OLVColumn();
            tcProjectId = new BrightIdeasSoftware.OLVColumn();
            tcWorkspaceId = new BrightIdeasSoftware.OLVColumn();
            tcAttributes = new BrightIdeasSoftware.OLVColumn();
            tcFileExtension = new BrightIdeasSoftware.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(splitContainer)).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            tabControlTreeViews.SuspendLayout();
            tabPageTreeListViewWorkspaces.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tlvWorkspaces)).BeginInit();
            tabPageTreeListViewGeometries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tlvGeometries)).BeginInit();
            tabPageTreeListViewSetups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tlvSetups)).BeginInit();
            tabPageTreeListViewLayouts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tlvLayouts)).BeginInit();
            tabPageTreeListViewRecycleBin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tlvRecycleBin)).BeginInit();
            tabControlListViews.SuspendLayout();
            tabPageListViewMeasurements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvMeasurements)).BeginInit();
            tabPageListViewModes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvModes)).BeginInit();
            tabPageListViewRecorders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvRecorders)).BeginInit();
            tabPageListViewRecorderChannels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvRecorderChannels)).BeginInit();
            tabPageListViewGeometries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvGeometries)).BeginInit();
            tabPageListViewSetups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvSetups)).BeginInit();
            tabPageListViewLayouts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvLayouts)).BeginInit();
            tabPageListViewGpsTracks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(fdlvGpsTracks)).BeginInit();
            panel.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer
            // 
            splitContainer.BackColor = System.Drawing.Color.Transparent;
            splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer.Location = new System.Drawing.Point(0, 0);
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(tabControlTreeViews);
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.BackgroundImage = global::ELSAVIO.ProjectBrowser.Properties.Resources.BackgroundWhite;
            splitContainer.Panel2.Controls.Add(tabControlListViews);
            splitContainer.Size = new System.Drawing.Size(1172, 262);
            splitContainer.SplitterDistance = 393;
            splitContainer.TabIndex = 0;
            splitContainer.SplitterMoving += SplitContainer_SplitterMoving;
            splitContainer.SplitterMoved += SplitContainer_SplitterMoved;
            splitContainer.ClientSizeChanged += SplitContainer_ClientSizeChanged;
            splitContainer.SizeChanged += SplitContainer_SizeChanged;
            splitContainer.Layout += SplitContainer_Layout;
            splitContainer.Resize += SplitContainer_Resize;
            // 
            // tabControlTreeViews
            // 
            tabControlTreeViews.Controls.Add(tabPageTreeListViewWorkspaces);
            tabControlTreeViews.Controls.Add(tabPageTreeListViewGeometries);
            tabControlTreeViews.Controls.Add(tabPageTreeListViewSetups);
            tabControlTreeViews.Controls.Add(tabPageTreeListViewLayouts);
            tabControlTreeViews.Controls.Add(tabPageTreeListViewRecycleBin);
            tabControlTreeViews.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControlTreeViews.Location = new System.Drawing.Point(0, 0);
            tabControlTreeViews.Name = "tabControlTreeViews";
            tabControlTreeViews.SelectedIndex = 0;
            tabControlTreeViews.Size = new System.Drawing.Size(393, 262);
            tabControlTreeViews.TabIndex = 14;
            tabControlTreeViews.Selected += TabControlTreeViewsSelected;
            tabControlTreeViews.VisibleChanged += TabControlTreeViewsVisibleChanged;
            // 
            // tabPageTreeListViewWorkspaces
            // 
            tabPageTreeListViewWorkspaces.Controls.Add(tlvWorkspaces);
            tabPageTreeListViewWorkspaces.Location = new System.Drawing.Point(4, 22);
            tabPageTreeListViewWorkspaces.Name = "tabPageTreeListViewWorkspaces";
            tabPageTreeListViewWorkspaces.Padding = new System.Windows.Forms.Padding(3);
            tabPageTreeListViewWorkspaces.Size = new System.Drawing.Size(385, 236);
            tabPageTreeListViewWorkspaces.TabIndex = 0;
            tabPageTreeListViewWorkspaces.Tag = "";
            tabPageTreeListViewWorkspaces.Text = "Workspaces";
            tabPageTreeListViewWorkspaces.UseVisualStyleBackColor = true;
            // 
            // tlvWorkspaces
            // 
            tlvWorkspaces.AllColumns.Add(tlvWorkspacesColumnName);
            tlvWorkspaces.AllColumns.Add(tlvWorkspacesColumnElements);
            tlvWorkspaces.AllColumns.Add(tlvWorkspacesColumnMasterFlag);
            tlvWorkspaces.AllColumns.Add(tlvWorkspacesColumnDbid);
            tlvWorkspaces.AllColumns.Add(tlvWorkspacesColumnRowid);
            tlvWorkspaces.AllowDrop = true;
            tlvWorkspaces.BackColor = System.Drawing.SystemColors.Window;
            tlvWorkspaces.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            tlvWorkspaces.CellEditUseWholeCell = false;
            tlvWorkspaces.CheckBoxes = true;
            tlvWorkspaces.Columns.AddRange(new[] { tlvWorkspacesColumnName, tlvWorkspacesColumnElements, tlvWorkspacesColumnMasterFlag, tlvWorkspacesColumnDbid, tlvWorkspacesColumnRowid });
            tlvWorkspaces.Cursor = System.Windows.Forms.Cursors.Default;
            tlvWorkspaces.Dock = System.Windows.Forms.DockStyle.Fill;
            tlvWorkspaces.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tlvWorkspaces.FullRowSelect = true;
            tlvWorkspaces.HideSelection = false;
            tlvWorkspaces.IsSimpleDragSource = true;
            tlvWorkspaces.IsSimpleDropSink = true;
            tlvWorkspaces.Location = new System.Drawing.Point(3, 3);
            tlvWorkspaces.Name = "tlvWorkspaces";
            tlvWorkspaces.SelectAllOnControlA = false;
            tlvWorkspaces.SelectColumnsOnRightClick = false;
            tlvWorkspaces.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            tlvWorkspaces.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            tlvWorkspaces.SelectedForeColor = System.Drawing.Color.White;
            tlvWorkspaces.ShowFilterMenuOnRightClick = false;
            tlvWorkspaces.ShowGroups = false;
            tlvWorkspaces.ShowImagesOnSubItems = true;
            tlvWorkspaces.Size = new System.Drawing.Size(379, 230);
            tlvWorkspaces.TabIndex = 0;
            tlvWorkspaces.Sorting = System.Windows.Forms.SortOrder.Ascending;
            tlvWorkspaces.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            tlvWorkspaces.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            tlvWorkspaces.UseCellFormatEvents = true;
            tlvWorkspaces.UseCompatibleStateImageBehavior = false;
            tlvWorkspaces.UseFiltering = true;
            tlvWorkspaces.UseHotItem = true;
            tlvWorkspaces.UseOverlays = false;
            tlvWorkspaces.UseTranslucentHotItem = true;
            tlvWorkspaces.View = System.Windows.Forms.View.Details;
            tlvWorkspaces.VirtualMode = true;
            tlvWorkspaces.Visible = false;
            tlvWorkspaces.Expanded += TreeViewExpanded;
            tlvWorkspaces.Collapsed += TreeViewCollapsed;
            tlvWorkspaces.CanDrop += TreeViewCanDrop;
            tlvWorkspaces.CellEditFinishing += TreeViewCellEditFinishing;
            tlvWorkspaces.CellEditStarting += TreeViewCellEditStarting;
            tlvWorkspaces.CellEditValidating += TreeViewCellEditValidating;
            tlvWorkspaces.CellRightClick += TreeViewCellRightClick;
            tlvWorkspaces.Dropped += TreeViewDropped;
            tlvWorkspaces.FormatCell += TreeViewFormatCell;
            tlvWorkspaces.SelectionChanged += TreeViewWorkspacesSelectionChanged;
            tlvWorkspaces.ItemCheck += TreeViewItemCheck;
            tlvWorkspaces.ItemChecked += TreeViewItemChecked;
            tlvWorkspaces.ItemDrag += TreeViewItemDrag;
            tlvWorkspaces.SelectedIndexChanged += TreeViewWorkspacesSelectedIndexChanged;
            tlvWorkspaces.VisibleChanged += TreeViewVisibleChanged;
            tlvWorkspaces.DragEnter += TreeViewDragEnter;
            tlvWorkspaces.KeyDown += TreeViewWorkspacesKeyDown;
            tlvWorkspaces.KeyPress += OnKeyPress;
            // 
            // tlvWorkspacesColumnName
            // 
            tlvWorkspacesColumnName.AspectName = "_Name";
            tlvWorkspacesColumnName.CellEditUseWholeCell = true;
            tlvWorkspacesColumnName.FillsFreeSpace = true;
            tlvWorkspacesColumnName.MinimumWidth = 25;
            tlvWorkspacesColumnName.Text = "Name";
            // 
            // tlvWorkspacesColumnElements
            // 
            tlvWorkspacesColumnElements.AspectName = "_Elements";
            tlvWorkspacesColumnElements.IsEditable = false;
            tlvWorkspacesColumnElements.MinimumWidth = 25;
            tlvWorkspacesColumnElements.Sortable = false;
            tlvWorkspacesColumnElements.Text = "Elements";
            // 
            // tlvWorkspacesColumnMasterFlag
            // 
            tlvWorkspacesColumnMasterFlag.AspectName = "_Flags";
            tlvWorkspacesColumnMasterFlag.MaximumWidth = 0;
            tlvWorkspacesColumnMasterFlag.MinimumWidth = 0;
            tlvWorkspacesColumnMasterFlag.Text = "";
            tlvWorkspacesColumnMasterFlag.Width = 0;
            // 
            // tlvWorkspacesColumnDbid
            // 
            tlvWorkspacesColumnDbid.AspectName = "dbid";
            tlvWorkspacesColumnDbid.MaximumWidth = 0;
            tlvWorkspacesColumnDbid.MinimumWidth = 0;
            tlvWorkspacesColumnDbid.Text = "dbib";
            tlvWorkspacesColumnDbid.Width = 0;
            // 
            // tlvWorkspacesColumnRowid
            // 
            tlvWorkspacesColumnRowid.AspectName = "rowid";
            tlvWorkspacesColumnRowid.MaximumWidth = 0;
            tlvWorkspacesColumnRowid.MinimumWidth = 0;
            tlvWorkspacesColumnRowid.Text = "rowid";
            tlvWorkspacesColumnRowid.Width = 0;
            // 
            // tabPageTreeListViewGeometries
            // 
            tabPageTreeListViewGeometries.Controls.Add(tlvGeometries);
            tabPageTreeListViewGeometries.Location = new System.Drawing.Point(4, 22);
            tabPageTreeListViewGeometries.Name = "tabPageTreeListViewGeometries";
            tabPageTreeListViewGeometries.Padding = new System.Windows.Forms.Padding(3);
            tabPageTreeListViewGeometries.Size = new System.Drawing.Size(385, 236);
            tabPageTreeListViewGeometries.TabIndex = 5;
            tabPageTreeListViewGeometries.Text = "Geometries";
            tabPageTreeListViewGeometries.UseVisualStyleBackColor = true;
            // 
            // tlvGeometries
            // 
            tlvGeometries.AllColumns.Add(tlvGeometriesColumnName);
            tlvGeometries.AllColumns.Add(tlvGeometriesColumnElements);
            tlvGeometries.AllColumns.Add(tlvGeometriesColumnMasterFlag);
            tlvGeometries.AllColumns.Add(tlvGeometriesColumnDbid);
            tlvGeometries.AllColumns.Add(tlvGeometriesColumnRowid);
            tlvGeometries.AllowDrop = true;
            tlvGeometries.BackColor = System.Drawing.SystemColors.Window;
            tlvGeometries.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            tlvGeometries.CellEditUseWholeCell = false;
            tlvGeometries.CheckBoxes = true;
            tlvGeometries.Columns.AddRange(new[] { tlvGeometriesColumnName, tlvGeometriesColumnElements, tlvGeometriesColumnMasterFlag, tlvGeometriesColumnDbid, tlvGeometriesColumnRowid });
            tlvGeometries.Cursor = System.Windows.Forms.Cursors.Default;
            tlvGeometries.Dock = System.Windows.Forms.DockStyle.Fill;
            tlvGeometries.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tlvGeometries.FullRowSelect = true;
            tlvGeometries.HideSelection = false;
            tlvGeometries.Location = new System.Drawing.Point(3, 3);
            tlvGeometries.MultiSelect = false;
            tlvGeometries.Name = "tlvGeometries";
            tlvGeometries.SelectAllOnControlA = false;
            tlvGeometries.SelectColumnsOnRightClick = false;
            tlvGeometries.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            tlvGeometries.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            tlvGeometries.SelectedForeColor = System.Drawing.Color.White;
            tlvGeometries.ShowFilterMenuOnRightClick = false;
            tlvGeometries.ShowGroups = false;
            tlvGeometries.ShowImagesOnSubItems = true;
            tlvGeometries.Size = new System.Drawing.Size(379, 230);
            tlvGeometries.Sorting = System.Windows.Forms.SortOrder.Ascending;
            tlvGeometries.TabIndex = 0;
            tlvGeometries.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            tlvGeometries.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            tlvGeometries.UseCellFormatEvents = true;
            tlvGeometries.UseCompatibleStateImageBehavior = false;
            tlvGeometries.UseFiltering = true;
            tlvGeometries.UseHotItem = true;
            tlvGeometries.UseOverlays = false;
            tlvGeometries.UseTranslucentHotItem = true;
            tlvGeometries.View = System.Windows.Forms.View.Details;
            tlvGeometries.VirtualMode = true;
            tlvGeometries.Visible = false;
            tlvGeometries.Expanded += TreeViewExpanded;
            tlvGeometries.Collapsed += TreeViewCollapsed;
            tlvGeometries.CellEditFinishing += TreeViewCellEditFinishing;
            tlvGeometries.CellEditStarting += TreeViewCellEditStarting;
            tlvGeometries.CellEditValidating += TreeViewCellEditValidating;
            tlvGeometries.CellRightClick += TreeViewCellRightClick;
            tlvGeometries.FormatCell += TreeViewFormatCell;
            tlvGeometries.SelectionChanged += TreeViewGeometriesSelectionChanged;
            tlvGeometries.ItemChecked += TreeViewItemChecked;
            tlvGeometries.VisibleChanged += TreeViewVisibleChanged;
            tlvGeometries.KeyPress += OnKeyPress;
            // 
            // tlvGeometriesColumnName
            // 
            tlvGeometriesColumnName.AspectName = "_Name";
            tlvGeometriesColumnName.CellEditUseWholeCell = true;
            tlvGeometriesColumnName.FillsFreeSpace = true;
            tlvGeometriesColumnName.MinimumWidth = 25;
            tlvGeometriesColumnName.Text = "Name";
            // 
            // tlvGeometriesColumnElements
            // 
            tlvGeometriesColumnElements.AspectName = "_Elements";
            tlvGeometriesColumnElements.IsEditable = false;
            tlvGeometriesColumnElements.MinimumWidth = 25;
            tlvGeometriesColumnElements.Text = "Elements";
            // 
            // tlvGeometriesColumnMasterFlag
            // 
            tlvGeometriesColumnMasterFlag.AspectName = "_Flags";
            tlvGeometriesColumnMasterFlag.MaximumWidth = 0;
            tlvGeometriesColumnMasterFlag.MinimumWidth = 0;
            tlvGeometriesColumnMasterFlag.Text = "";
            tlvGeometriesColumnMasterFlag.Width = 0;
            // 
            // tlvGeometriesColumnDbid
            // 
            tlvGeometriesColumnDbid.AspectName = "dbid";
            tlvGeometriesColumnDbid.MaximumWidth = 0;
            tlvGeometriesColumnDbid.MinimumWidth = 0;
            tlvGeometriesColumnDbid.Text = "dbid";
            tlvGeometriesColumnDbid.Width = 0;
            // 
            // tlvGeometriesColumnRowid
            // 
            tlvGeometriesColumnRowid.AspectName = "rowid";
            tlvGeometriesColumnRowid.MaximumWidth = 0;
            tlvGeometriesColumnRowid.MinimumWidth = 0;
            tlvGeometriesColumnRowid.Text = "rowid";
            tlvGeometriesColumnRowid.Width = 0;
            // 
            // tabPageTreeListViewSetups
            // 
            tabPageTreeListViewSetups.Controls.Add(tlvSetups);
            tabPageTreeListViewSetups.Location = new System.Drawing.Point(4, 22);
            tabPageTreeListViewSetups.Name = "tabPageTreeListViewSetups";
            tabPageTreeListViewSetups.Padding = new System.Windows.Forms.Padding(3);
            tabPageTreeListViewSetups.Size = new System.Drawing.Size(385, 236);
            tabPageTreeListViewSetups.TabIndex = 1;
            tabPageTreeListViewSetups.Text = "Setups";
            tabPageTreeListViewSetups.UseVisualStyleBackColor = true;
            // 
            // tlvSetups
            // 
            tlvSetups.AllColumns.Add(tlvSetupsColumnName);
            tlvSetups.AllColumns.Add(tlvSetupsColumnElements);
            tlvSetups.AllColumns.Add(tlvSetupsColumnMasterFlag);
            tlvSetups.AllColumns.Add(tlvSetupsColumnDbid);
            tlvSetups.AllColumns.Add(tlvSetupsColumnRowid);
            tlvSetups.AllowDrop = true;
            tlvSetups.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            tlvSetups.CellEditUseWholeCell = false;
            tlvSetups.Columns.AddRange(new[] { tlvSetupsColumnName, tlvSetupsColumnElements, tlvSetupsColumnMasterFlag, tlvSetupsColumnDbid, tlvSetupsColumnRowid });
            tlvSetups.Cursor = System.Windows.Forms.Cursors.Default;
            tlvSetups.Dock = System.Windows.Forms.DockStyle.Fill;
            tlvSetups.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tlvSetups.FullRowSelect = true;
            tlvSetups.HideSelection = false;
            tlvSetups.Location = new System.Drawing.Point(3, 3);
            tlvSetups.MultiSelect = false;
            tlvSetups.Name = "tlvSetups";
            tlvSetups.SelectAllOnControlA = false;
            tlvSetups.SelectColumnsOnRightClick = false;
            tlvSetups.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            tlvSetups.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            tlvSetups.SelectedForeColor = System.Drawing.Color.White;
            tlvSetups.ShowFilterMenuOnRightClick = false;
            tlvSetups.ShowGroups = false;
            tlvSetups.ShowImagesOnSubItems = true;
            tlvSetups.Size = new System.Drawing.Size(379, 230);
            tlvSetups.Sorting = System.Windows.Forms.SortOrder.Ascending;
            tlvSetups.TabIndex = 0;
            tlvSetups.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            tlvSetups.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            tlvSetups.UseCellFormatEvents = true;
            tlvSetups.UseCompatibleStateImageBehavior = false;
            tlvSetups.UseFiltering = true;
            tlvSetups.UseHotItem = true;
            tlvSetups.UseOverlays = false;
            tlvSetups.UseTranslucentHotItem = true;
            tlvSetups.View = System.Windows.Forms.View.Details;
            tlvSetups.VirtualMode = true;
            tlvSetups.Visible = false;
            tlvSetups.Expanded += TreeViewExpanded;
            tlvSetups.Collapsed += TreeViewCollapsed;
            tlvSetups.CellEditFinishing += TreeViewCellEditFinishing;
            tlvSetups.CellEditStarting += TreeViewCellEditStarting;
            tlvSetups.CellEditValidating += TreeViewCellEditValidating;
            tlvSetups.CellRightClick += TreeViewCellRightClick;
            tlvSetups.FormatCell += TreeViewFormatCell;
            tlvSetups.SelectionChanged += TreeViewSelectionChanged;
            tlvSetups.ItemChecked += TreeViewItemChecked;
            tlvSetups.VisibleChanged += TreeViewVisibleChanged;
            tlvSetups.KeyPress += OnKeyPress;
            tlvSetups.MouseDoubleClick += TreeViewSetupsMouseDoubleClick;
            // 
            // tlvSetupsColumnName
            // 
            tlvSetupsColumnName.AspectName = "_Name";
            tlvSetupsColumnName.CellEditUseWholeCell = true;
            tlvSetupsColumnName.FillsFreeSpace = true;
            tlvSetupsColumnName.MinimumWidth = 25;
            tlvSetupsColumnName.Text = "Name";
            // 
            // tlvSetupsColumnElements
            // 
            tlvSetupsColumnElements.AspectName = "_Elements";
            tlvSetupsColumnElements.IsEditable = false;
            tlvSetupsColumnElements.MinimumWidth = 25;
            tlvSetupsColumnElements.Text = "Elements";
            // 
            // tlvSetupsColumnMasterFlag
            // 
            tlvSetupsColumnMasterFlag.AspectName = "_Flags";
            tlvSetupsColumnMasterFlag.MaximumWidth = 0;
            tlvSetupsColumnMasterFlag.MinimumWidth = 0;
            tlvSetupsColumnMasterFlag.Text = "";
            tlvSetupsColumnMasterFlag.Width = 0;
            // 
            // tlvSetupsColumnDbid
            // 
            tlvSetupsColumnDbid.AspectName = "dbid";
            tlvSetupsColumnDbid.MaximumWidth = 0;
            tlvSetupsColumnDbid.MinimumWidth = 0;
            tlvSetupsColumnDbid.Text = "dbid";
            tlvSetupsColumnDbid.Width = 0;
            // 
            // tlvSetupsColumnRowid
            // 
            tlvSetupsColumnRowid.AspectName = "rowid";
            tlvSetupsColumnRowid.MaximumWidth = 0;
            tlvSetupsColumnRowid.MinimumWidth = 0;
            tlvSetupsColumnRowid.Text = "rowid";
            tlvSetupsColumnRowid.Width = 0;
            // 
            // tabPageTreeListViewLayouts
            // 
            tabPageTreeListViewLayouts.Controls.Add(tlvLayouts);
            tabPageTreeListViewLayouts.Location = new System.Drawing.Point(4, 22);
            tabPageTreeListViewLayouts.Name = "tabPageTreeListViewLayouts";
            tabPageTreeListViewLayouts.Padding = new System.Windows.Forms.Padding(3);
            tabPageTreeListViewLayouts.Size = new System.Drawing.Size(385, 236);
            tabPageTreeListViewLayouts.TabIndex = 2;
            tabPageTreeListViewLayouts.Text = "Layouts";
            tabPageTreeListViewLayouts.UseVisualStyleBackColor = true;
            // 
            // tlvLayouts
            // 
            tlvLayouts.AllColumns.Add(tlvLayoutsColumnName);
            tlvLayouts.AllColumns.Add(tlvLayoutsColumnElements);
            tlvLayouts.AllColumns.Add(tlvLayoutsColumnMasterFlag);
            tlvLayouts.AllColumns.Add(tlvLayoutsColumnDbid);
            tlvLayouts.AllColumns.Add(tlvLayoutsColumnRowid);
            tlvLayouts.AllowDrop = true;
            tlvLayouts.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            tlvLayouts.CellEditUseWholeCell = false;
            tlvLayouts.Columns.AddRange(new[] { tlvLayoutsColumnName, tlvLayoutsColumnElements, tlvLayoutsColumnMasterFlag, tlvLayoutsColumnDbid, tlvLayoutsColumnRowid });
            tlvLayouts.Cursor = System.Windows.Forms.Cursors.Default;
            tlvLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            tlvLayouts.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tlvLayouts.FullRowSelect = true;
            tlvLayouts.HideSelection = false;
            tlvLayouts.Location = new System.Drawing.Point(3, 3);
            tlvLayouts.MultiSelect = false;
            tlvLayouts.Name = "tlvLayouts";
            tlvLayouts.SelectAllOnControlA = false;
            tlvLayouts.SelectColumnsOnRightClick = false;
            tlvLayouts.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            tlvLayouts.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            tlvLayouts.SelectedForeColor = System.Drawing.Color.White;
            tlvLayouts.ShowFilterMenuOnRightClick = false;
            tlvLayouts.ShowGroups = false;
            tlvLayouts.ShowImagesOnSubItems = true;
            tlvLayouts.Size = new System.Drawing.Size(379, 230);
            tlvLayouts.Sorting = System.Windows.Forms.SortOrder.Ascending;
            tlvLayouts.TabIndex = 0;
            tlvLayouts.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            tlvLayouts.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            tlvLayouts.UseCellFormatEvents = true;
            tlvLayouts.UseCompatibleStateImageBehavior = false;
            tlvLayouts.UseFiltering = true;
            tlvLayouts.UseHotItem = true;
            tlvLayouts.UseOverlays = false;
            tlvLayouts.UseTranslucentHotItem = true;
            tlvLayouts.View = System.Windows.Forms.View.Details;
            tlvLayouts.VirtualMode = true;
            tlvLayouts.Visible = false;
            tlvLayouts.Expanded += TreeViewExpanded;
            tlvLayouts.Collapsed += TreeViewCollapsed;
            tlvLayouts.CellEditFinishing += TreeViewCellEditFinishing;
            tlvLayouts.CellEditStarting += TreeViewCellEditStarting;
            tlvLayouts.CellEditValidating += TreeViewCellEditValidating;
            tlvLayouts.CellRightClick += TreeViewCellRightClick;
            tlvLayouts.FormatCell += TreeViewFormatCell;
            tlvLayouts.SelectionChanged += TreeViewSelectionChanged;
            tlvLayouts.ItemChecked += TreeViewItemChecked;
            tlvLayouts.VisibleChanged += TreeViewVisibleChanged;
            tlvLayouts.KeyPress += OnKeyPress;
            tlvLayouts.MouseDoubleClick += TreeViewLayoutsMouseDoubleClick;
            // 
            // tlvLayoutsColumnName
            // 
            tlvLayoutsColumnName.AspectName = "_Name";
            tlvLayoutsColumnName.CellEditUseWholeCell = true;
            tlvLayoutsColumnName.FillsFreeSpace = true;
            tlvLayoutsColumnName.MinimumWidth = 25;
            tlvLayoutsColumnName.Text = "Name";
            // 
            // tlvLayoutsColumnElements
            // 
            tlvLayoutsColumnElements.AspectName = "_Elements";
            tlvLayoutsColumnElements.IsEditable = false;
            tlvLayoutsColumnElements.MinimumWidth = 25;
            tlvLayoutsColumnElements.Text = "Elements";
            // 
            // tlvLayoutsColumnMasterFlag
            // 
            tlvLayoutsColumnMasterFlag.AspectName = "_Flags";
            tlvLayoutsColumnMasterFlag.MaximumWidth = 0;
            tlvLayoutsColumnMasterFlag.MinimumWidth = 0;
            tlvLayoutsColumnMasterFlag.Text = "";
            tlvLayoutsColumnMasterFlag.Width = 0;
            // 
            // tlvLayoutsColumnDbid
            // 
            tlvLayoutsColumnDbid.AspectName = "dbid";
            tlvLayoutsColumnDbid.MaximumWidth = 0;
            tlvLayoutsColumnDbid.MinimumWidth = 0;
            tlvLayoutsColumnDbid.Text = "dbid";
            tlvLayoutsColumnDbid.Width = 0;
            // 
            // tlvLayoutsColumnRowid
            // 
            tlvLayoutsColumnRowid.AspectName = "rowid";
            tlvLayoutsColumnRowid.MaximumWidth = 0;
            tlvLayoutsColumnRowid.MinimumWidth = 0;
            tlvLayoutsColumnRowid.Text = "rowid";
            tlvLayoutsColumnRowid.Width = 0;
            // 
            // tabPageTreeListViewRecycleBin
            // 
            tabPageTreeListViewRecycleBin.Controls.Add(tlvRecycleBin);
            tabPageTreeListViewRecycleBin.Location = new System.Drawing.Point(4, 22);
            tabPageTreeListViewRecycleBin.Name = "tabPageTreeListViewRecycleBin";
            tabPageTreeListViewRecycleBin.Padding = new System.Windows.Forms.Padding(3);
            tabPageTreeListViewRecycleBin.Size = new System.Drawing.Size(385, 236);
            tabPageTreeListViewRecycleBin.TabIndex = 4;
            tabPageTreeListViewRecycleBin.Text = "Recycle Bin";
            tabPageTreeListViewRecycleBin.UseVisualStyleBackColor = true;
            // 
            // tlvRecycleBin
            // 
            tlvRecycleBin.AllColumns.Add(tlvRecycleBinColumnName);
            tlvRecycleBin.AllColumns.Add(tlvRecycleBinColumnElements);
            tlvRecycleBin.AllColumns.Add(tlvRecycleBinColumnMasterFlag);
            tlvRecycleBin.AllColumns.Add(tlvRecycleBinColumnDbid);
            tlvRecycleBin.AllColumns.Add(tlvRecycleBinColumnRowid);
            tlvRecycleBin.AllowDrop = true;
            tlvRecycleBin.CellEditUseWholeCell = false;
            tlvRecycleBin.Columns.AddRange(new[] { tlvRecycleBinColumnName, tlvRecycleBinColumnElements, tlvRecycleBinColumnMasterFlag, tlvRecycleBinColumnDbid, tlvRecycleBinColumnRowid });
            tlvRecycleBin.Cursor = System.Windows.Forms.Cursors.Default;
            tlvRecycleBin.Dock = System.Windows.Forms.DockStyle.Fill;
            tlvRecycleBin.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            tlvRecycleBin.FullRowSelect = true;
            tlvRecycleBin.HideSelection = false;
            tlvRecycleBin.Location = new System.Drawing.Point(3, 3);
            tlvRecycleBin.Name = "tlvRecycleBin";
            tlvRecycleBin.SelectAllOnControlA = false;
            tlvRecycleBin.SelectColumnsOnRightClick = false;
            tlvRecycleBin.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            tlvRecycleBin.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            tlvRecycleBin.SelectedForeColor = System.Drawing.Color.White;
            tlvRecycleBin.ShowFilterMenuOnRightClick = false;
            tlvRecycleBin.ShowGroups = false;
            tlvRecycleBin.ShowImagesOnSubItems = true;
            tlvRecycleBin.Size = new System.Drawing.Size(379, 230);
            tlvRecycleBin.Sorting = System.Windows.Forms.SortOrder.Ascending;
            tlvRecycleBin.TabIndex = 0;
            tlvRecycleBin.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            tlvRecycleBin.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            tlvRecycleBin.UseCellFormatEvents = true;
            tlvRecycleBin.UseCompatibleStateImageBehavior = false;
            tlvRecycleBin.UseFiltering = true;
            tlvRecycleBin.UseHotItem = true;
            tlvRecycleBin.UseOverlays = false;
            tlvRecycleBin.UseTranslucentHotItem = true;
            tlvRecycleBin.View = System.Windows.Forms.View.Details;
            tlvRecycleBin.VirtualMode = true;
            tlvRecycleBin.Visible = false;
            tlvRecycleBin.Expanded += TreeViewExpanded;
            tlvRecycleBin.CellRightClick += TreeViewCellRightClick;
            tlvRecycleBin.FormatCell += TreeViewFormatCell;
            tlvRecycleBin.SelectionChanged += TreeViewSelectionChanged;
            tlvRecycleBin.ItemChecked += TreeViewItemChecked;
            tlvRecycleBin.VisibleChanged += TreeViewVisibleChanged;
            tlvRecycleBin.KeyDown += TreeViewRecycleBinKeyDown;
            tlvRecycleBin.KeyPress += OnKeyPress;
            // 
            // tlvRecycleBinColumnName
            // 
            tlvRecycleBinColumnName.AspectName = "_Name";
            tlvRecycleBinColumnName.CellEditUseWholeCell = true;
            tlvRecycleBinColumnName.FillsFreeSpace = true;
            tlvRecycleBinColumnName.MinimumWidth = 25;
            tlvRecycleBinColumnName.Text = "Name";
            // 
            // tlvRecycleBinColumnElements
            // 
            tlvRecycleBinColumnElements.AspectName = "_Elements";
            tlvRecycleBinColumnElements.IsEditable = false;
            tlvRecycleBinColumnElements.MinimumWidth = 25;
            tlvRecycleBinColumnElements.Text = "Elements";
            // 
            // tlvRecycleBinColumnMasterFlag
            // 
            tlvRecycleBinColumnMasterFlag.AspectName = "_Flags";
            tlvRecycleBinColumnMasterFlag.MaximumWidth = 0;
            tlvRecycleBinColumnMasterFlag.MinimumWidth = 0;
            tlvRecycleBinColumnMasterFlag.Text = "";
            tlvRecycleBinColumnMasterFlag.Width = 0;
            // 
            // tlvRecycleBinColumnDbid
            // 
            tlvRecycleBinColumnDbid.AspectName = "dbid";
            tlvRecycleBinColumnDbid.MaximumWidth = 0;
            tlvRecycleBinColumnDbid.MinimumWidth = 0;
            tlvRecycleBinColumnDbid.Text = "dbid";
            tlvRecycleBinColumnDbid.Width = 0;
            // 
            // tlvRecycleBinColumnRowid
            // 
            tlvRecycleBinColumnRowid.AspectName = "rowid";
            tlvRecycleBinColumnRowid.MaximumWidth = 0;
            tlvRecycleBinColumnRowid.MinimumWidth = 0;
            tlvRecycleBinColumnRowid.Text = "rowid";
            tlvRecycleBinColumnRowid.Width = 0;
            // 
            // tabControlListViews
            // 
            tabControlListViews.Controls.Add(tabPageListViewMeasurements);
            tabControlListViews.Controls.Add(tabPageListViewModes);
            tabControlListViews.Controls.Add(tabPageListViewRecorders);
            tabControlListViews.Controls.Add(tabPageListViewRecorderChannels);
            tabControlListViews.Controls.Add(tabPageListViewGeometries);
            tabControlListViews.Controls.Add(tabPageListViewSetups);
            tabControlListViews.Controls.Add(tabPageListViewLayouts);
            tabControlListViews.Controls.Add(tabPageListViewGpsTracks);
            tabControlListViews.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControlListViews.Location = new System.Drawing.Point(0, 0);
            tabControlListViews.Name = "tabControlListViews";
            tabControlListViews.SelectedIndex = 0;
            tabControlListViews.Size = new System.Drawing.Size(775, 262);
            tabControlListViews.TabIndex = 0;
            tabControlListViews.Selected += TabControlListViewsSelected;
            tabControlListViews.VisibleChanged += TabControlListViewsVisibleChanged;
            tabControlListViews.QueryContinueDrag += ListViewQueryContinueDrag;
            // 
            // tabPageListViewMeasurements
            // 
            tabPageListViewMeasurements.Controls.Add(fdlvMeasurements);
            tabPageListViewMeasurements.Location = new System.Drawing.Point(4, 22);
            tabPageListViewMeasurements.Name = "tabPageListViewMeasurements";
            tabPageListViewMeasurements.Size = new System.Drawing.Size(767, 236);
            tabPageListViewMeasurements.TabIndex = 4;
            tabPageListViewMeasurements.Text = "Measurements";
            tabPageListViewMeasurements.UseVisualStyleBackColor = true;
            // 
            // fdlvMeasurements
            // 
            fdlvMeasurements.AllowColumnReorder = true;
            fdlvMeasurements.AllowDrop = true;
            fdlvMeasurements.AutoGenerateColumns = false;
            fdlvMeasurements.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            fdlvMeasurements.CellEditUseWholeCell = false;
            fdlvMeasurements.CheckBoxes = true;
            fdlvMeasurements.CopySelectionOnControlCUsesDragSource = false;
            fdlvMeasurements.DataSource = null;
            fdlvMeasurements.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvMeasurements.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvMeasurements.FullRowSelect = true;
            fdlvMeasurements.HasCollapsibleGroups = false;
            fdlvMeasurements.HideSelection = false;
            fdlvMeasurements.Location = new System.Drawing.Point(0, 0);
            fdlvMeasurements.Name = "fdlvMeasurements";
            fdlvMeasurements.OwnerDrawnHeader = true;
            fdlvMeasurements.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvMeasurements.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvMeasurements.SelectedForeColor = System.Drawing.Color.White;
            fdlvMeasurements.ShowCommandMenuOnRightClick = true;
            fdlvMeasurements.ShowGroups = false;
            fdlvMeasurements.ShowImagesOnSubItems = true;
            fdlvMeasurements.Size = new System.Drawing.Size(767, 236);
            fdlvMeasurements.TabIndex = 0;
            fdlvMeasurements.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvMeasurements.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvMeasurements.UseCellFormatEvents = true;
            fdlvMeasurements.UseCompatibleStateImageBehavior = false;
            fdlvMeasurements.UseFilterIndicator = true;
            fdlvMeasurements.UseFiltering = true;
            fdlvMeasurements.UseHotItem = true;
            fdlvMeasurements.UseNotifyPropertyChanged = true;
            fdlvMeasurements.UseOverlays = false;
            fdlvMeasurements.UseTranslucentHotItem = true;
            fdlvMeasurements.View = System.Windows.Forms.View.Details;
            fdlvMeasurements.VirtualMode = true;
            fdlvMeasurements.CellEditFinished += ListViewCellEditFinished;
            fdlvMeasurements.CellEditFinishing += ListViewCellEditFinishing;
            fdlvMeasurements.CellEditStarting += ListViewCellEditStarting;
            fdlvMeasurements.CellEditValidating += ListViewCellEditValidating;
            fdlvMeasurements.ColumnRightClick += ListViewColumnRightClick;
            fdlvMeasurements.FormatCell += ListViewFormatCell;
            fdlvMeasurements.FormatRow += ListViewFormatRow;
            fdlvMeasurements.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvMeasurements.ItemsChanged += ListViewItemsChanged;
            fdlvMeasurements.SelectionChanged += ListViewSelectionChanged;
            fdlvMeasurements.ColumnReordered += ListViewColumnReordered;
            fdlvMeasurements.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvMeasurements.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvMeasurements.ItemChecked += ListViewItemChecked;
            fdlvMeasurements.ItemDrag += ListViewItemDrag;
            fdlvMeasurements.VisibleChanged += ListViewVisibleChanged;
            fdlvMeasurements.DragEnter += ListViewDragEnter;
            fdlvMeasurements.DragOver += ListViewDragOver;
            fdlvMeasurements.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvMeasurements.KeyDown += ListViewKeyDown;
            fdlvMeasurements.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvMeasurements.MouseDown += ListViewMouseDown;
            // 
            // tabPageListViewModes
            // 
            tabPageListViewModes.Controls.Add(fdlvModes);
            tabPageListViewModes.Location = new System.Drawing.Point(4, 22);
            tabPageListViewModes.Name = "tabPageListViewModes";
            tabPageListViewModes.Size = new System.Drawing.Size(767, 236);
            tabPageListViewModes.TabIndex = 5;
            tabPageListViewModes.Text = "Modes";
            tabPageListViewModes.UseVisualStyleBackColor = true;
            // 
            // fdlvModes
            // 
            fdlvModes.AllowColumnReorder = true;
            fdlvModes.AllowDrop = true;
            fdlvModes.AutoGenerateColumns = false;
            fdlvModes.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            fdlvModes.CellEditUseWholeCell = false;
            fdlvModes.CheckBoxes = true;
            fdlvModes.CopySelectionOnControlCUsesDragSource = false;
            fdlvModes.DataSource = null;
            fdlvModes.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvModes.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvModes.FullRowSelect = true;
            fdlvModes.HasCollapsibleGroups = false;
            fdlvModes.HideSelection = false;
            fdlvModes.Location = new System.Drawing.Point(0, 0);
            fdlvModes.Name = "fdlvModes";
            fdlvModes.OwnerDrawnHeader = true;
            fdlvModes.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvModes.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvModes.SelectedForeColor = System.Drawing.Color.White;
            fdlvModes.ShowCommandMenuOnRightClick = true;
            fdlvModes.ShowGroups = false;
            fdlvModes.ShowImagesOnSubItems = true;
            fdlvModes.Size = new System.Drawing.Size(767, 236);
            fdlvModes.TabIndex = 0;
            fdlvModes.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvModes.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvModes.UseCellFormatEvents = true;
            fdlvModes.UseCompatibleStateImageBehavior = false;
            fdlvModes.UseFilterIndicator = true;
            fdlvModes.UseFiltering = true;
            fdlvModes.UseHotItem = true;
            fdlvModes.UseNotifyPropertyChanged = true;
            fdlvModes.UseOverlays = false;
            fdlvModes.UseTranslucentHotItem = true;
            fdlvModes.View = System.Windows.Forms.View.Details;
            fdlvModes.VirtualMode = true;
            fdlvModes.CellEditFinished += ListViewCellEditFinished;
            fdlvModes.CellEditFinishing += ListViewCellEditFinishing;
            fdlvModes.CellEditStarting += ListViewCellEditStarting;
            fdlvModes.CellEditValidating += ListViewCellEditValidating;
            fdlvModes.ColumnRightClick += ListViewColumnRightClick;
            fdlvModes.FormatCell += ListViewFormatCell;
            fdlvModes.FormatRow += ListViewFormatRow;
            fdlvModes.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvModes.ItemsChanged += ListViewItemsChanged;
            fdlvModes.SelectionChanged += ListViewSelectionChanged;
            fdlvModes.ColumnReordered += ListViewColumnReordered;
            fdlvModes.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvModes.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvModes.ItemChecked += ListViewItemChecked;
            fdlvModes.ItemDrag += ListViewItemDrag;
            fdlvModes.VisibleChanged += ListViewVisibleChanged;
            fdlvModes.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvModes.KeyDown += ListViewKeyDown;
            fdlvModes.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvModes.MouseDown += ListViewMouseDown;
            // 
            // tabPageListViewRecorders
            // 
            tabPageListViewRecorders.BackColor = System.Drawing.Color.Transparent;
            tabPageListViewRecorders.Controls.Add(fdlvRecorders);
            tabPageListViewRecorders.Location = new System.Drawing.Point(4, 22);
            tabPageListViewRecorders.Name = "tabPageListViewRecorders";
            tabPageListViewRecorders.Padding = new System.Windows.Forms.Padding(3);
            tabPageListViewRecorders.Size = new System.Drawing.Size(767, 236);
            tabPageListViewRecorders.TabIndex = 1;
            tabPageListViewRecorders.Text = "Recorders";
            // 
            // fdlvRecorders
            // 
            fdlvRecorders.AllowColumnReorder = true;
            fdlvRecorders.AllowDrop = true;
            fdlvRecorders.AutoGenerateColumns = false;
            fdlvRecorders.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            fdlvRecorders.CellEditUseWholeCell = false;
            fdlvRecorders.CheckBoxes = true;
            fdlvRecorders.CopySelectionOnControlCUsesDragSource = false;
            fdlvRecorders.DataSource = null;
            fdlvRecorders.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvRecorders.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvRecorders.FullRowSelect = true;
            fdlvRecorders.HasCollapsibleGroups = false;
            fdlvRecorders.HideSelection = false;
            fdlvRecorders.Location = new System.Drawing.Point(3, 3);
            fdlvRecorders.Name = "fdlvRecorders";
            fdlvRecorders.OwnerDrawnHeader = true;
            fdlvRecorders.RenderNonEditableCheckboxesAsDisabled = true;
            fdlvRecorders.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvRecorders.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvRecorders.SelectedForeColor = System.Drawing.Color.White;
            fdlvRecorders.ShowCommandMenuOnRightClick = true;
            fdlvRecorders.ShowGroups = false;
            fdlvRecorders.ShowImagesOnSubItems = true;
            fdlvRecorders.Size = new System.Drawing.Size(761, 230);
            fdlvRecorders.TabIndex = 1;
            fdlvRecorders.TriStateCheckBoxes = true;
            fdlvRecorders.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvRecorders.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvRecorders.UseCellFormatEvents = true;
            fdlvRecorders.UseCompatibleStateImageBehavior = false;
            fdlvRecorders.UseFilterIndicator = true;
            fdlvRecorders.UseFiltering = true;
            fdlvRecorders.UseHotItem = true;
            fdlvRecorders.UseNotifyPropertyChanged = true;
            fdlvRecorders.UseOverlays = false;
            fdlvRecorders.UseTranslucentHotItem = true;
            fdlvRecorders.View = System.Windows.Forms.View.Details;
            fdlvRecorders.VirtualMode = true;
            fdlvRecorders.CellEditFinished += ListViewCellEditFinished;
            fdlvRecorders.CellEditFinishing += ListViewCellEditFinishing;
            fdlvRecorders.CellEditStarting += ListViewCellEditStarting;
            fdlvRecorders.CellEditValidating += ListViewCellEditValidating;
            fdlvRecorders.ColumnRightClick += ListViewColumnRightClick;
            fdlvRecorders.FormatCell += ListViewFormatCell;
            fdlvRecorders.FormatRow += ListViewFormatRow;
            fdlvRecorders.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvRecorders.ItemsChanged += ListViewItemsChanged;
            fdlvRecorders.SelectionChanged += ListViewSelectionChanged;
            fdlvRecorders.ColumnReordered += ListViewColumnReordered;
            fdlvRecorders.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvRecorders.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvRecorders.ItemChecked += ListViewItemChecked;
            fdlvRecorders.ItemDrag += ListViewItemDrag;
            fdlvRecorders.VisibleChanged += ListViewVisibleChanged;
            fdlvRecorders.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvRecorders.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvRecorders.MouseDown += ListViewMouseDown;
            // 
            // tabPageListViewRecorderChannels
            // 
            tabPageListViewRecorderChannels.BackColor = System.Drawing.Color.Transparent;
            tabPageListViewRecorderChannels.Controls.Add(fdlvRecorderChannels);
            tabPageListViewRecorderChannels.Location = new System.Drawing.Point(4, 22);
            tabPageListViewRecorderChannels.Name = "tabPageListViewRecorderChannels";
            tabPageListViewRecorderChannels.Padding = new System.Windows.Forms.Padding(3);
            tabPageListViewRecorderChannels.Size = new System.Drawing.Size(767, 236);
            tabPageListViewRecorderChannels.TabIndex = 3;
            tabPageListViewRecorderChannels.Text = "RecorderChannels";
            // 
            // fdlvRecorderChannels
            // 
            fdlvRecorderChannels.AllowColumnReorder = true;
            fdlvRecorderChannels.AllowDrop = true;
            fdlvRecorderChannels.AutoGenerateColumns = false;
            fdlvRecorderChannels.CellEditUseWholeCell = false;
            fdlvRecorderChannels.CheckBoxes = true;
            fdlvRecorderChannels.CopySelectionOnControlCUsesDragSource = false;
            fdlvRecorderChannels.DataSource = null;
            fdlvRecorderChannels.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvRecorderChannels.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvRecorderChannels.FullRowSelect = true;
            fdlvRecorderChannels.HideSelection = false;
            fdlvRecorderChannels.Location = new System.Drawing.Point(3, 3);
            fdlvRecorderChannels.Name = "fdlvRecorderChannels";
            fdlvRecorderChannels.OwnerDrawnHeader = true;
            fdlvRecorderChannels.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvRecorderChannels.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvRecorderChannels.SelectedForeColor = System.Drawing.Color.White;
            fdlvRecorderChannels.ShowCommandMenuOnRightClick = true;
            fdlvRecorderChannels.ShowGroups = false;
            fdlvRecorderChannels.ShowImagesOnSubItems = true;
            fdlvRecorderChannels.Size = new System.Drawing.Size(761, 230);
            fdlvRecorderChannels.TabIndex = 1;
            fdlvRecorderChannels.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvRecorderChannels.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvRecorderChannels.UseCellFormatEvents = true;
            fdlvRecorderChannels.UseCompatibleStateImageBehavior = false;
            fdlvRecorderChannels.UseFilterIndicator = true;
            fdlvRecorderChannels.UseFiltering = true;
            fdlvRecorderChannels.UseHotItem = true;
            fdlvRecorderChannels.UseNotifyPropertyChanged = true;
            fdlvRecorderChannels.UseOverlays = false;
            fdlvRecorderChannels.UseTranslucentHotItem = true;
            fdlvRecorderChannels.View = System.Windows.Forms.View.Details;
            fdlvRecorderChannels.VirtualMode = true;
            fdlvRecorderChannels.CellEditFinished += ListViewCellEditFinished;
            fdlvRecorderChannels.CellEditFinishing += ListViewCellEditFinishing;
            fdlvRecorderChannels.CellEditStarting += ListViewCellEditStarting;
            fdlvRecorderChannels.CellEditValidating += ListViewCellEditValidating;
            fdlvRecorderChannels.ColumnRightClick += ListViewColumnRightClick;
            fdlvRecorderChannels.FormatCell += ListViewFormatCell;
            fdlvRecorderChannels.FormatRow += ListViewFormatRow;
            fdlvRecorderChannels.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvRecorderChannels.ItemsChanged += ListViewItemsChanged;
            fdlvRecorderChannels.SelectionChanged += ListViewSelectionChanged;
            fdlvRecorderChannels.ColumnReordered += ListViewColumnReordered;
            fdlvRecorderChannels.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvRecorderChannels.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvRecorderChannels.ItemChecked += ListViewItemChecked;
            fdlvRecorderChannels.ItemDrag += ListViewItemDrag;
            fdlvRecorderChannels.VisibleChanged += ListViewVisibleChanged;
            fdlvRecorderChannels.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvRecorderChannels.KeyDown += ListViewKeyDown;
            fdlvRecorderChannels.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvRecorderChannels.MouseDown += ListViewMouseDown;
            // 
            // tabPageListViewGeometries
            // 
            tabPageListViewGeometries.Controls.Add(fdlvGeometries);
            tabPageListViewGeometries.Location = new System.Drawing.Point(4, 22);
            tabPageListViewGeometries.Name = "tabPageListViewGeometries";
            tabPageListViewGeometries.Size = new System.Drawing.Size(767, 236);
            tabPageListViewGeometries.TabIndex = 6;
            tabPageListViewGeometries.Text = "Geometries";
            tabPageListViewGeometries.UseVisualStyleBackColor = true;
            // 
            // fdlvGeometries
            // 
            fdlvGeometries.AllowColumnReorder = true;
            fdlvGeometries.AllowDrop = true;
            fdlvGeometries.AutoGenerateColumns = false;
            fdlvGeometries.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            fdlvGeometries.CellEditUseWholeCell = false;
            fdlvGeometries.CheckBoxes = true;
            fdlvGeometries.CopySelectionOnControlCUsesDragSource = false;
            fdlvGeometries.DataSource = null;
            fdlvGeometries.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvGeometries.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvGeometries.FullRowSelect = true;
            fdlvGeometries.HideSelection = false;
            fdlvGeometries.Location = new System.Drawing.Point(0, 0);
            fdlvGeometries.MultiSelect = false;
            fdlvGeometries.Name = "fdlvGeometries";
            fdlvGeometries.OwnerDrawnHeader = true;
            fdlvGeometries.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvGeometries.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvGeometries.SelectedForeColor = System.Drawing.Color.White;
            fdlvGeometries.ShowCommandMenuOnRightClick = true;
            fdlvGeometries.ShowGroups = false;
            fdlvGeometries.ShowImagesOnSubItems = true;
            fdlvGeometries.Size = new System.Drawing.Size(767, 236);
            fdlvGeometries.TabIndex = 2;
            fdlvGeometries.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvGeometries.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvGeometries.UseCellFormatEvents = true;
            fdlvGeometries.UseCompatibleStateImageBehavior = false;
            fdlvGeometries.UseFilterIndicator = true;
            fdlvGeometries.UseFiltering = true;
            fdlvGeometries.UseHotItem = true;
            fdlvGeometries.UseNotifyPropertyChanged = true;
            fdlvGeometries.UseOverlays = false;
            fdlvGeometries.UseTranslucentHotItem = true;
            fdlvGeometries.View = System.Windows.Forms.View.Details;
            fdlvGeometries.VirtualMode = true;
            fdlvGeometries.CellEditFinished += ListViewCellEditFinished;
            fdlvGeometries.CellEditFinishing += ListViewCellEditFinishing;
            fdlvGeometries.CellEditStarting += ListViewCellEditStarting;
            fdlvGeometries.CellEditValidating += ListViewCellEditValidating;
            fdlvGeometries.ColumnRightClick += ListViewColumnRightClick;
            fdlvGeometries.FormatCell += ListViewFormatCell;
            fdlvGeometries.FormatRow += ListViewFormatRow;
            fdlvGeometries.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvGeometries.ItemsChanged += ListViewItemsChanged;
            fdlvGeometries.SelectionChanged += ListViewGeometriesSelectionChanged;
            fdlvGeometries.ColumnReordered += ListViewColumnReordered;
            fdlvGeometries.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvGeometries.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvGeometries.ItemChecked += ListViewItemChecked;
            fdlvGeometries.ItemDrag += ListViewItemDrag;
            fdlvGeometries.VisibleChanged += ListViewVisibleChanged;
            fdlvGeometries.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvGeometries.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvGeometries.MouseDown += ListViewMouseDown;
            // 
            // tabPageListViewSetups
            // 
            tabPageListViewSetups.Controls.Add(fdlvSetups);
            tabPageListViewSetups.Location = new System.Drawing.Point(4, 22);
            tabPageListViewSetups.Name = "tabPageListViewSetups";
            tabPageListViewSetups.Size = new System.Drawing.Size(767, 236);
            tabPageListViewSetups.TabIndex = 8;
            tabPageListViewSetups.Text = "Setups";
            tabPageListViewSetups.UseVisualStyleBackColor = true;
            // 
            // fdlvSetups
            // 
            fdlvSetups.AllowColumnReorder = true;
            fdlvSetups.AllowDrop = true;
            fdlvSetups.AutoGenerateColumns = false;
            fdlvSetups.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            fdlvSetups.CellEditUseWholeCell = false;
            fdlvSetups.CheckBoxes = true;
            fdlvSetups.CopySelectionOnControlCUsesDragSource = false;
            fdlvSetups.DataSource = null;
            fdlvSetups.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvSetups.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvSetups.FullRowSelect = true;
            fdlvSetups.HideSelection = false;
            fdlvSetups.Location = new System.Drawing.Point(0, 0);
            fdlvSetups.MultiSelect = false;
            fdlvSetups.Name = "fdlvSetups";
            fdlvSetups.OwnerDrawnHeader = true;
            fdlvSetups.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvSetups.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvSetups.SelectedForeColor = System.Drawing.Color.White;
            fdlvSetups.ShowCommandMenuOnRightClick = true;
            fdlvSetups.ShowGroups = false;
            fdlvSetups.ShowImagesOnSubItems = true;
            fdlvSetups.Size = new System.Drawing.Size(767, 236);
            fdlvSetups.TabIndex = 2;
            fdlvSetups.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvSetups.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvSetups.UseCellFormatEvents = true;
            fdlvSetups.UseCompatibleStateImageBehavior = false;
            fdlvSetups.UseFilterIndicator = true;
            fdlvSetups.UseFiltering = true;
            fdlvSetups.UseHotItem = true;
            fdlvSetups.UseNotifyPropertyChanged = true;
            fdlvSetups.UseOverlays = false;
            fdlvSetups.UseTranslucentHotItem = true;
            fdlvSetups.View = System.Windows.Forms.View.Details;
            fdlvSetups.VirtualMode = true;
            fdlvSetups.CellEditFinished += ListViewCellEditFinished;
            fdlvSetups.CellEditFinishing += ListViewCellEditFinishing;
            fdlvSetups.CellEditStarting += ListViewCellEditStarting;
            fdlvSetups.CellEditValidating += ListViewCellEditValidating;
            fdlvSetups.ColumnRightClick += ListViewColumnRightClick;
            fdlvSetups.FormatCell += ListViewFormatCell;
            fdlvSetups.FormatRow += ListViewFormatRow;
            fdlvSetups.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvSetups.ItemsChanged += ListViewItemsChanged;
            fdlvSetups.SelectionChanged += ListViewSetupsLayoutsSelectionChanged;
            fdlvSetups.ColumnReordered += ListViewColumnReordered;
            fdlvSetups.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvSetups.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvSetups.ItemChecked += ListViewItemChecked;
            fdlvSetups.ItemDrag += ListViewItemDrag;
            fdlvSetups.VisibleChanged += ListViewVisibleChanged;
            fdlvSetups.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvSetups.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvSetups.MouseDown += ListViewMouseDown;
            // 
            // tabPageListViewLayouts
            // 
            tabPageListViewLayouts.Controls.Add(fdlvLayouts);
            tabPageListViewLayouts.Location = new System.Drawing.Point(4, 22);
            tabPageListViewLayouts.Name = "tabPageListViewLayouts";
            tabPageListViewLayouts.Size = new System.Drawing.Size(767, 236);
            tabPageListViewLayouts.TabIndex = 7;
            tabPageListViewLayouts.Text = "Layouts";
            tabPageListViewLayouts.UseVisualStyleBackColor = true;
            // 
            // fdlvLayouts
            // 
            fdlvLayouts.AllowColumnReorder = true;
            fdlvLayouts.AllowDrop = true;
            fdlvLayouts.AutoGenerateColumns = false;
            fdlvLayouts.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            fdlvLayouts.CellEditUseWholeCell = false;
            fdlvLayouts.CheckBoxes = true;
            fdlvLayouts.CopySelectionOnControlCUsesDragSource = false;
            fdlvLayouts.DataSource = null;
            fdlvLayouts.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvLayouts.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvLayouts.FullRowSelect = true;
            fdlvLayouts.HideSelection = false;
            fdlvLayouts.Location = new System.Drawing.Point(0, 0);
            fdlvLayouts.MultiSelect = false;
            fdlvLayouts.Name = "fdlvLayouts";
            fdlvLayouts.OwnerDrawnHeader = true;
            fdlvLayouts.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvLayouts.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvLayouts.SelectedForeColor = System.Drawing.Color.White;
            fdlvLayouts.ShowCommandMenuOnRightClick = true;
            fdlvLayouts.ShowGroups = false;
            fdlvLayouts.ShowImagesOnSubItems = true;
            fdlvLayouts.Size = new System.Drawing.Size(767, 236);
            fdlvLayouts.TabIndex = 2;
            fdlvLayouts.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvLayouts.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvLayouts.UseCellFormatEvents = true;
            fdlvLayouts.UseCompatibleStateImageBehavior = false;
            fdlvLayouts.UseFilterIndicator = true;
            fdlvLayouts.UseFiltering = true;
            fdlvLayouts.UseHotItem = true;
            fdlvLayouts.UseNotifyPropertyChanged = true;
            fdlvLayouts.UseOverlays = false;
            fdlvLayouts.UseTranslucentHotItem = true;
            fdlvLayouts.View = System.Windows.Forms.View.Details;
            fdlvLayouts.VirtualMode = true;
            fdlvLayouts.CellEditFinished += ListViewCellEditFinished;
            fdlvLayouts.CellEditFinishing += ListViewCellEditFinishing;
            fdlvLayouts.CellEditStarting += ListViewCellEditStarting;
            fdlvLayouts.CellEditValidating += ListViewCellEditValidating;
            fdlvLayouts.ColumnRightClick += ListViewColumnRightClick;
            fdlvLayouts.FormatCell += ListViewFormatCell;
            fdlvLayouts.FormatRow += ListViewFormatRow;
            fdlvLayouts.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvLayouts.ItemsChanged += ListViewItemsChanged;
            fdlvLayouts.SelectionChanged += ListViewSetupsLayoutsSelectionChanged;
            fdlvLayouts.ColumnReordered += ListViewColumnReordered;
            fdlvLayouts.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvLayouts.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvLayouts.ItemChecked += ListViewItemChecked;
            fdlvLayouts.ItemDrag += ListViewItemDrag;
            fdlvLayouts.VisibleChanged += ListViewVisibleChanged;
            fdlvLayouts.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvLayouts.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvLayouts.MouseDown += ListViewMouseDown;
            // 
            // tabPageListViewGpsTracks
            // 
            tabPageListViewGpsTracks.Controls.Add(fdlvGpsTracks);
            tabPageListViewGpsTracks.Location = new System.Drawing.Point(4, 22);
            tabPageListViewGpsTracks.Name = "tabPageListViewGpsTracks";
            tabPageListViewGpsTracks.Padding = new System.Windows.Forms.Padding(3);
            tabPageListViewGpsTracks.Size = new System.Drawing.Size(767, 236);
            tabPageListViewGpsTracks.TabIndex = 9;
            tabPageListViewGpsTracks.Text = "GPS Tracks";
            tabPageListViewGpsTracks.UseVisualStyleBackColor = true;
            // 
            // fdlvGpsTracks
            // 
            fdlvGpsTracks.AllowColumnReorder = true;
            fdlvGpsTracks.AllowDrop = true;
            fdlvGpsTracks.AutoGenerateColumns = false;
            fdlvGpsTracks.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.F2Only;
            fdlvGpsTracks.CellEditUseWholeCell = false;
            fdlvGpsTracks.CheckBoxes = true;
            fdlvGpsTracks.CopySelectionOnControlCUsesDragSource = false;
            fdlvGpsTracks.DataSource = null;
            fdlvGpsTracks.Dock = System.Windows.Forms.DockStyle.Fill;
            fdlvGpsTracks.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            fdlvGpsTracks.FullRowSelect = true;
            fdlvGpsTracks.HideSelection = false;
            fdlvGpsTracks.Location = new System.Drawing.Point(3, 3);
            fdlvGpsTracks.MultiSelect = false;
            fdlvGpsTracks.Name = "fdlvGpsTracks";
            fdlvGpsTracks.OwnerDrawnHeader = true;
            fdlvGpsTracks.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.ModelDialog;
            fdlvGpsTracks.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(174)))), ((int)(((byte)(239)))));
            fdlvGpsTracks.SelectedForeColor = System.Drawing.Color.White;
            fdlvGpsTracks.ShowCommandMenuOnRightClick = true;
            fdlvGpsTracks.ShowGroups = false;
            fdlvGpsTracks.ShowImagesOnSubItems = true;
            fdlvGpsTracks.Size = new System.Drawing.Size(761, 230);
            fdlvGpsTracks.TabIndex = 3;
            fdlvGpsTracks.UnfocusedSelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(130)))), ((int)(((byte)(130)))));
            fdlvGpsTracks.UnfocusedSelectedForeColor = System.Drawing.Color.White;
            fdlvGpsTracks.UseCellFormatEvents = true;
            fdlvGpsTracks.UseCompatibleStateImageBehavior = false;
            fdlvGpsTracks.UseFilterIndicator = true;
            fdlvGpsTracks.UseFiltering = true;
            fdlvGpsTracks.UseHotItem = true;
            fdlvGpsTracks.UseNotifyPropertyChanged = true;
            fdlvGpsTracks.UseOverlays = false;
            fdlvGpsTracks.UseTranslucentHotItem = true;
            fdlvGpsTracks.View = System.Windows.Forms.View.Details;
            fdlvGpsTracks.VirtualMode = true;
            fdlvGpsTracks.CellEditFinished += ListViewCellEditFinished;
            fdlvGpsTracks.CellEditFinishing += ListViewCellEditFinishing;
            fdlvGpsTracks.CellEditStarting += ListViewCellEditStarting;
            fdlvGpsTracks.CellEditValidating += ListViewCellEditValidating;
            fdlvGpsTracks.ColumnRightClick += ListViewColumnRightClick;
            fdlvGpsTracks.FormatCell += ListViewFormatCell;
            fdlvGpsTracks.FormatRow += ListViewFormatRow;
            fdlvGpsTracks.HeaderCheckBoxChanging += ListViewHeaderCheckBoxChanging;
            fdlvGpsTracks.ItemsChanged += ListViewItemsChanged;
            fdlvGpsTracks.SelectionChanged += ListViewSelectionChanged;
            fdlvGpsTracks.ColumnReordered += ListViewColumnReordered;
            fdlvGpsTracks.ColumnWidthChanged += ListViewColumnWidthChanged;
            fdlvGpsTracks.ColumnWidthChanging += ListViewColumnWidthChanging;
            fdlvGpsTracks.ItemChecked += ListViewItemChecked;
            fdlvGpsTracks.ItemDrag += ListViewItemDrag;
            fdlvGpsTracks.VisibleChanged += ListViewVisibleChanged;
            fdlvGpsTracks.DragEnter += ListViewDragEnter;
            fdlvGpsTracks.DragOver += ListViewDragOver;
            fdlvGpsTracks.QueryContinueDrag += ListViewQueryContinueDrag;
            fdlvGpsTracks.KeyDown += ListViewKeyDown;
            fdlvGpsTracks.MouseDoubleClick += ListViewMouseDoubleClick;
            fdlvGpsTracks.MouseDown += ListViewMouseDown;
            // 
            // panel
            // 
            panel.AutoSize = true;
            panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel.Controls.Add(splitContainer);
            panel.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Location = new System.Drawing.Point(0, 0);
            panel.Name = "panel";
            panel.Size = new System.Drawing.Size(1172, 262);
            panel.TabIndex = 1;
            // 
            // dlvProjectWorkspaces
            // 
            dlvProjectWorkspaces.Text = "Workspaces";
            // 
            // dlvProjectSetups
            // 
            dlvProjectSetups.Text = "Setups";
            // 
            // dlvProjectLayouts
            // 
            dlvProjectLayouts.Text = "Layouts";
            // 
            // dlvProjectGeometries
            // 
            dlvProjectGeometries.Text = "Geometries";
            // 
            // tcNumber
            // 
            tcNumber.AspectName = "_Id";
            tcNumber.DisplayIndex = 4;
            tcNumber.Text = "_Id";
            tcNumber.Width = 130;
            // 
            // tcProjectId
            // 
            tcProjectId.AspectName = "_ProjectId";
            tcProjectId.DisplayIndex = 2;
            tcProjectId.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tcProjectId.Text = "_ProjectId";
            tcProjectId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tcProjectId.Width = 80;
            // 
            // tcWorkspaceId
            // 
            tcWorkspaceId.AspectName = "_WorkspaceId";
            tcWorkspaceId.DisplayIndex = 3;
            tcWorkspaceId.IsTileViewColumn = true;
            tcWorkspaceId.Text = "_WorkspaceId";
            tcWorkspaceId.Width = 148;
            // 
            // tcAttributes
            // 
            tcAttributes.FillsFreeSpace = true;
            tcAttributes.IsEditable = false;
            tcAttributes.MinimumWidth = 20;
            tcAttributes.Text = "Attributes";
            // 
            // tcFileExtension
            // 
            tcFileExtension.AspectName = "Extension";
            tcFileExtension.IsVisible = false;
            tcFileExtension.Text = "Extension";
            // 
            // ProjectBrowserForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1172, 262);
            Controls.Add(panel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Name = "ProjectBrowserForm";
            Text = "BelsaBex";
            FormClosing += ProjectBrowserFormFormClosing;
            FormClosed += ProjectBrowserFormFormClosed;
            Load += ProjectBrowserFormLoad;
            Shown += ProjectBrowserFormShown;
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer)).EndInit();
            splitContainer.ResumeLayout(false);
            tabControlTreeViews.ResumeLayout(false);
            tabPageTreeListViewWorkspaces.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tlvWorkspaces)).EndInit();
            tabPageTreeListViewGeometries.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tlvGeometries)).EndInit();
            tabPageTreeListViewSetups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tlvSetups)).EndInit();
            tabPageTreeListViewLayouts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tlvLayouts)).EndInit();
            tabPageTreeListViewRecycleBin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tlvRecycleBin)).EndInit();
            tabControlListViews.ResumeLayout(false);
            tabPageListViewMeasurements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvMeasurements)).EndInit();
            tabPageListViewModes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvModes)).EndInit();
            tabPageListViewRecorders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvRecorders)).EndInit();
            tabPageListViewRecorderChannels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvRecorderChannels)).EndInit();
            tabPageListViewGeometries.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvGeometries)).EndInit();
            tabPageListViewSetups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvSetups)).EndInit();
            tabPageListViewLayouts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvLayouts)).EndInit();
            tabPageListViewGpsTracks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(fdlvGpsTracks)).EndInit();
            panel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
