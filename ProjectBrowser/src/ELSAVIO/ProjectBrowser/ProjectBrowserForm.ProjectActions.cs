/*
 * Routes action requests to the project browser's handlers and carries out project-level
 * operations on the shared Instance and the VMPDB view model. Assigning one of the three
 * write-only properties raises the matching event. The handler subscribed in InitializeActions
 * moves to the UI thread, cancels cell editing on the selected tree, and calls the delegate
 * registered for the event's KeySectionAction. The static Action methods are such delegates: they
 * open, close and save master and read-only projects, or refresh tab pages after data is added.
 * Opening always runs in this order: clear the views, close or open the project, then rebind the
 * data sources.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using mpNetDispatch;
using static ELSAVIO.Common.PBCfg;

namespace ELSAVIO.ProjectBrowser
{

	public partial class ProjectBrowserForm : Form
	{

		/// <summary>
		/// Raised by the Action setter; once InitializeActions has run, ActionEventHandler receives
		/// it.
		/// </summary>
		public event EventHandler<ActionEventArgs> ActionProcessing;
		public event EventHandler<ActionAddDataRowsEventArgs> ActionAddDataRowsProcessing;
		public event EventHandler<ActionAddExternalDataEventArgs> ActionAddExternalDataProcessing;

		/// <summary>
		/// Assigning raises the event right away on the caller's thread. The handler reschedules
		/// itself onto the UI thread when needed, so the setter may return before the action has
		/// run.
		/// </summary>
		public ActionEventArgs Action
		{
			set
			{
				OnAction(value);
			}
		}

		public ActionAddDataRowsEventArgs ActionAddDataRows
		{
			set
			{
				OnAction(value);
			}
		}

		public ActionAddExternalDataEventArgs ActionAddExternalData
		{
			set
			{
				OnAction(value);
			}
		}



		/// <summary>
		/// Must run before any Action property is assigned; without a subscriber, OnAction does
		/// nothing. Calling it twice would subscribe each handler twice, and every action would
		/// then run twice.
		/// </summary>
		private void InitializeActions()
		{
			ActionProcessing += ActionEventHandler;
			ActionAddDataRowsProcessing += ActionAddDataRowsEventHandler;
			ActionAddExternalDataProcessing += ActionAddExternalDataEventHandler;
		}

		protected virtual void OnAction(ActionEventArgs e)
		{
			// Note: A race condition can occur if the final subscriber unsubscribes between the null check and the event invocation.
			// E.g. on another thread a final unsubscription can occur after the EventHandler has been assigned to the stack, but before it has been invoked. Although rare in practice, it does occur.
			// Thus it is better to keep a reference to the EventHandler, then perform the null check followed immediately by invocation. I.e. like this:
			ActionProcessing?.Invoke(this, e);
		}

		protected virtual void OnAction(ActionAddDataRowsEventArgs e)
		{
			ActionAddDataRowsProcessing?.Invoke(this, e);
		}

		protected virtual void OnAction(ActionAddExternalDataEventArgs e)
		{
			ActionAddExternalDataProcessing?.Invoke(this, e);
		}

		public void ActionEventHandler(object sender, ActionEventArgs e)
		{
			// Only events raised by a ProjectBrowserForm are handled, and that form is the one
			// used for thread marshalling.
			if (!(sender is ProjectBrowserForm pbf))
				return;
			if (pbf.InvokeRequired)
			{
				// BeginInvoke queues the same call on the UI thread and returns at once; the
				// queued call finds InvokeRequired false and runs the body.
				pbf.BeginInvoke((MethodInvoker) delegate { ActionEventHandler(pbf, e); });
				return;
			}

			// A cell edit in progress on the selected tree is cancelled, not committed, so the
			// edited value is dropped before the action changes data.
			var v = Cfg.TabPagePanelTreeListView(TagSelectedTree);
			if (v.IsCellEditing)
				v.CancelCellEdit();

			// Actions_ is checked first and wins over RefreshActions_ for the same key. Its
			// delegates get isNewProject true only when the action type is Create; isRefresh is
			// always false here.
			if (Actions_.ContainsKey(e.KeySectionAction))
			{
				Actions_[e.KeySectionAction].Invoke(e.FileName, e.KeySectionAction.Value == ProjectBrowserActionType.Create, false, e.Row);
			}
			else if (RefreshActions_.ContainsKey(e.KeySectionAction))
			{
				// Each RefreshActions_ entry is a pair: Item1 is the method to call, Item2 is
				// passed as its first argument, and e.AnyId is passed as the id.
				RefreshActions_[e.KeySectionAction].Item1.Invoke(RefreshActions_[e.KeySectionAction].Item2, e.AnyId);
			}
			else
			{
				Logger.Warn($"Event '{e}': No method available. Ignoring the event.");
			}
			// Reached whether or not a method was found, so a caller waiting on the countdown is
			// released in every case. The IsSet check keeps Signal from throwing once the count is
			// already zero.
			if (!e.CountdownEvent.IsSet)
			{
				e.CountdownEvent.Signal();
			}
		}

		/// <summary>
		/// Unlike ActionEventHandler, this handler signals no countdown.
		/// </summary>
		public void ActionAddDataRowsEventHandler(object sender, ActionAddDataRowsEventArgs e)
		{
			if (!(sender is ProjectBrowserForm pbf))
				return;


			if (pbf.InvokeRequired)
			{
				pbf.BeginInvoke((MethodInvoker) delegate { ActionAddDataRowsEventHandler(pbf, e); });
				return;
			}

			// Cancels without first checking IsCellEditing.
			Cfg.TabPagePanelTreeListView(TagSelectedTree).CancelCellEdit();

			if (AddDataRowsActions_.ContainsKey(e.KeySectionAction))
			{
				// The registered delegate gets the whole DataSet, as ActionAddModes does.
				AddDataRowsActions_[e.KeySectionAction].Invoke(e.DataSet);
			}
			else
			{
				Logger.Warn($"Event '{e}': No method available. Ignoring the event.");
			}
		}

		public void ActionAddExternalDataEventHandler(object sender, ActionAddExternalDataEventArgs e)
		{
			if (!(sender is ProjectBrowserForm pbf))
				return;
			if (pbf.InvokeRequired)
			{
				pbf.BeginInvoke((MethodInvoker) delegate { ActionAddExternalDataEventHandler(pbf, e); });
				return;
			}

			Cfg.TabPagePanelTreeListView(TagSelectedTree).CancelCellEdit();

			if (AddExternalDataActions_.ContainsKey(e.KeySectionAction))
			{
				// The registered delegate gets the shared memory name and the workspace, as
				// ActionAddExternalMeasurements does.
				AddExternalDataActions_[e.KeySectionAction].Invoke(e.SharedMemoryName, e.Workspace);
			}
			else
			{
				Logger.Warn($"Event '{e}': No method available. Ignoring the event.");
			}
		}
		/// <summary>
		/// The id argument is ignored; only the given tab page is refreshed.
		/// </summary>
		private static void ActionRefresh(TabPagePanel tabsPage, string emptyOrNull)
		{
			Instance.RefreshTabsPage(tabsPage);
		}

		/// <summary>
		/// Measurements update the "Workspace" table and the "SubWorkspace" table.
		/// Thus refreshing of 'TabPanel.Measurement' does not help.
		/// </summary>
		/// <param name="tabsPage"></param>
		/// <param name="workspaceId"></param>
		private static void ActionAddedWorkspaceWithMeasurementsOrAddedMeasurementsToWorkspace(TabPagePanel tabsPage, string workspaceId)
		{
			// Refreshes by workspace id across the tab pages; the tabsPage argument is not used.
			Instance.RefreshTabsPagesAddingWorkspaceWithMeasurementsOrAddingMeasurementsToWorkspace(workspaceId);
		}
		private static void ProjectActionAddedGeometries(TabPagePanel tabsPage, string workspaceIdOrIgnore)
		{
			Instance.RefreshTabsPagesAddingNewGeometries();
		}
		private static void ActionAddedSetups(TabPagePanel tabsPage, string workspaceIdOrIgnore)
		{
			Instance.RefreshTabsPagesAddingNewSetups();
		}
		private static void ActionAddedLayouts(TabPagePanel tabsPage, string workspaceIdOrIgnore)
		{
			Instance.RefreshTabsPagesAddingNewLayouts();
		}
		private static void ActionAddedLayoutsAndActivateCellEditing(TabPagePanel tabsPage, string aLayoutId)
		{
			Instance.RefreshTabsPagesAddingNewLayoutsAndActivateCellEditing(aLayoutId);
		}
		private static void ActionAddedRecorders(TabPagePanel tabsPage, string workspaceId)
		{
			Instance.RefreshTabsPagesAddingRecorders(tabsPage, workspaceId);
		}
		/// <summary>
		/// Every argument is ignored; a workspace is always added to the master database.
		/// </summary>
		private static void ActionWorkspaceNew(string fileName, bool isNewProject, bool isRefresh = default(bool), DataRow dataRow = default(DataRow))
		{
			Instance.OperationAddWorkspace(ELSAVIO.ProjectBrowser.VMPDB.DatabaseMaster, true);
		}

		private static void ActionAddedModes(TabPagePanel tabsPage, string workspaceId)
		{
			Instance.RefreshTabsPagesAddingModes(tabsPage, workspaceId);
		}

		/// <summary>
		/// This is an event raised by MPDS for mode new
		/// </summary>
		/// <param name="aDataSet">should contain 'Mode' and 'ModeData' tables</param>
		public static void ActionAddModes(DataSet aDataSet)
		{
			// The null-conditional yields null for a null DataSet, and the DataTableCollection
			// indexer returns null for a missing Modes table, so either case returns below.
			var dtMode = aDataSet?.Tables[Table.Modes.ToString()];
			if (aDataSet == null || dtMode == null || dtMode.Rows == null)
				return;

			// Every table other than Modes, for example the mode data, is passed along for upsert.
			var dt4Upsert = aDataSet.Tables.OfType<DataTable>().Where(x => x.TableName != Table.Modes.ToString()).ToList();
			Instance.VMPDB.AddModesToActiveWorkingProjectDatabase(dtMode, dt4Upsert);
			// The sub-workspace id of the first Modes row decides which workspace is refreshed and
			// selected; other rows' ids are not read.
			var wsId1 = (string)dtMode.Rows[0][ModesColumns._SubWorkspaceId.ToString()];
			Instance.RefreshTabsPagesAddingModes(TabPagePanel.ProjectWorkspaces, wsId1);
			// The selection is only moved when the workspace tree is the selected tree.
			if (TagSelectedTree == TabPagePanel.ProjectWorkspaces)
			{
				var treeView = Cfg.TabPagePanelTreeListView(TabPagePanel.ProjectWorkspaces);
				// Looks for the SubWorkspace row whose type is Modes and whose id equals wsId1. If
				// none matches, the selection is left unchanged.
				var dataRow = treeView.ObjectsForClustering.OfType<DataRow>().Where(x => x.Table.TableName == Table._SubWorkspace.ToString()).Where(x => (string)x[_SubWorkspaceColumns._Type.ToString()] == Table.Modes.ToString()).Where(x => (string)x[_SubWorkspaceColumns._Id.ToString()] == wsId1).FirstOrDefault();
				if (dataRow != null)
					treeView.SelectObject(dataRow);
			}
		}
		private static void ActionAddExternalMeasurements(string aSharedMemoryName, lorbeVio.CNetWorkspace aWorkspace)
		{
			// Refresh, selection update and dirty marking happen only when the add reports true.
			if (Instance.VMPDB.AddMeasurementsToActiveWorkingProjectDatabase(aSharedMemoryName, aWorkspace))
			{
				Instance.RefreshTabsPagesAddingMeasurements(TabPagePanel.ProjectWorkspaces, aWorkspace.Id);
				// Calling the selection-changed handler directly updates the views that depend on
				// the workspace selection, as if the user had reselected.
				Instance.TreeViewSelectionChanged(Instance.tlvWorkspaces, new EventArgs());
				Instance.DirtyMasterProjectFile();
			}
		}
		private static void ActionAddedMeasurements(TabPagePanel tabsPage, string workspaceId)
		{
			Instance.RefreshTabsPagesAddingMeasurements(tabsPage, workspaceId);
		}

		private static void ActionRefreshWorkspace(TabPagePanel aTabsPage, string aWworkspaceId)
		{
			// Only the Measurements tab page is handled; other pages are ignored.
			if (aTabsPage != TabPagePanel.Measurements)
				return;
			// The three callers differ only in the two flags: (false, true) here for a whole
			// workspace, (true, true) for one measurement, and (true, false) for deleting one
			// measurement.
			Instance.RefreshTabsPageUpdateOneMeasurementOrDeleteOneMeasurementOrUpdateMeasurementsOfOneWorkspace(aWworkspaceId, false, true);
		}

		private static void ActionRefreshMeasurement(TabPagePanel aTabsPage, string aMeasurementId)
		{
			if (aTabsPage != TabPagePanel.Measurements)
				return;
			Instance.RefreshTabsPageUpdateOneMeasurementOrDeleteOneMeasurementOrUpdateMeasurementsOfOneWorkspace(aMeasurementId, true, true);
		}

		private static void ActionDeleteMeasurement(TabPagePanel aTabsPage, string aMeasurementId)
		{
			if (aTabsPage != TabPagePanel.Measurements)
				return;
			Instance.RefreshTabsPageUpdateOneMeasurementOrDeleteOneMeasurementOrUpdateMeasurementsOfOneWorkspace(aMeasurementId, true, false);
		}

		/// <summary>
		/// isRefresh and dataRow are dropped; the project is opened as a fresh master.
		/// </summary>
		private static void ActionProjectNew(string fileName, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			ActionProjectNewOpenMaster(fileName, isNewProject, false, null);
		}

		private static void ActionProjectNewOpenMaster(string fileName, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			try
			{
				// A missing file is only logged, and the current project stays open.
				if (File.Exists(fileName))
				{
					// Views are cleared before the master is closed and the file opened as master
					// (second argument true). An exception in any step goes to ProjectOpenError,
					// possibly leaving the views already cleared.
					Instance.BeforeCloseOpenAnyProject();
					Instance.CloseMasterProject();
					Instance.OpenAnyProject(fileName, true, isNewProject, isRefresh);
					Instance.AfterOpenMasterProject();
				}
				else
				{
					Logger.Warn($"Project file '{fileName}' does not exist.");
				}
			}
			catch (Exception e)
			{
				ProjectOpenError(fileName, e);
			}
		}

		/// <summary>
		/// Opens the file as an extra project (second argument false) without closing the master;
		/// isRefresh is forced to false.
		/// </summary>
		private static void ActionProjectAddAsReadOnly(string fileName, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			try
			{
				if (File.Exists(fileName))
				{
					Instance.BeforeCloseOpenAnyProject();
					Instance.OpenAnyProject(fileName, false, isNewProject, false);
					Instance.AfterOpenReadOnlyProject();
				}
				else
				{
					Logger.Warn($"Project file '{fileName}' does not exist.");
				}
			}
			catch (Exception e)
			{
				ProjectOpenError(fileName, e);
			}
		}
		private void BeforeCloseOpenAnyProject()
		{
			ListViewsClear();
			TreeViewsClearDataSource();
		}
		/// <summary>
		/// Rebinding order: tree data sources, grouping and selection first, then list view
		/// filters, columns and data, then the tab display and selection. The recycle bin, file
		/// watcher and current workspace come last.
		/// </summary>
		private void AfterOpenMasterProject()
		{
			TreeViewsSetDataSource();
			TreeViewsToReferenceDatabaseAddedOrModifiedDataRows();
			TreeViewsAutoGroup();
			TreeViewSelectedUpdate();
			ListViewsClearFilter();
			ListViewsCreateColumnsAssignAspects();
			ListViewsSetDataSource();
			Cfg.TabPagePanelsListViewShow(tabControlListViews, TagSelectedTree, Table.Projects, ListViewSetCheckStateOfHeaderCheckBox);
			ListViewsRatioSelectedToAllRows();
			IfNoSelectionSelectMasterProjectRow(Cfg.TabPagePanelTreeListView(TagSelectedTree));
			TreeViewSort();
			UpdateRecycleBin();
			RecorderOverviewFilesWatcherAddToAndCreateIfConfigured();
			SetAndSelectCurrentWorkspace();
		}
		/// <summary>
		/// A subset of AfterOpenMasterProject: filters, columns, recycle bin, watcher and workspace
		/// selection are left as they were.
		/// </summary>
		private void AfterOpenReadOnlyProject()
		{
			TreeViewsSetDataSource();
			TreeViewsToReferenceDatabaseAddedOrModifiedDataRows();
			TreeViewsAutoGroup();
			TreeViewSelectedUpdate();
			ListViewsSetDataSource();
		}
		private void TreeViewSort()
		{
			// Sorting is skipped when fewer than two databases are loaded.
			if (TreeView == null || ELSAVIO.ProjectBrowser.VMPDB.DatabaseCount < 2)
				return;
			(TreeView as TreeListView4ProjectBrowser).SortAsRequired();
		}
		private void BeforeCloseReadOnlyProjects()
		{
			TreeViewsClearDataSource();
			ListViewsClear();
		}
		private void AfterCloseReadOnlyProjects()
		{
			TreeViewsSetDataSource();
			TreeViewsToReferenceDatabaseAddedOrModifiedDataRows();
			TreeViewSelectedUpdate();
			ListViewsSetDataSource();
			Cfg.TabPagePanelsListViewShow(tabControlListViews, TagSelectedTree, Table.Projects, ListViewSetCheckStateOfHeaderCheckBox);
		}

		private static void ProjectOpenError(string fileName, Exception exception)
		{
			var s = $"Invalid project file: {fileName}.";
			Logger.Error(s, exception);
			MessageBox.Show(MainWin32Window.Get(), s, "Invalid project file", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
		}
		/// <summary>
		/// The master database is unregistered first. If its row exists in the ProjectWorkspaces
		/// data, that row is then closed like any project row.
		/// </summary>
		private void CloseMasterProject()
		{
			ELSAVIO.ProjectBrowser.VMPDB.ProjectUnregister(ELSAVIO.ProjectBrowser.VMPDB.DatabaseMaster);
			var dataRow = ELSAVIO.ProjectBrowser.VMPDB.GetMasterProjectDataRow(TabPagePanel.ProjectWorkspaces);
			if (dataRow != null)
				ProjectClose(dataRow);
		}
		/// <summary>
		/// Only keys already in TabControlProjects are handled. A null, non-Form or disposed entry
		/// returns early.
		/// </summary>
		private static void ActionCloseTabControlProject(string aProgId, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			if (TabControlProjects.ContainsKey(aProgId))
			{
				// type conversion that handles null 
				if (!(TabControlProjects[aProgId] is Form w) || w.IsDisposed)
					return;
				// Pending window messages are pumped before the form is closed.
				Application.DoEvents();
				w.Close();
				// The entry is set to null rather than removed, so a later call finds the key and
				// returns at the type check.
				TabControlProjects[aProgId] = null;
				return;
			}
		}

		private static void ActionClose(string fileName, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			ELSAVIO.ProjectBrowser.VMPDB.Instance.SavePersistDatabaseValues();

			Logger.Trace("Try to terminate ODS instance.");
		}
		/// <summary>
		/// Closes every read-only project, then reopens fileName as the master through
		/// ActionProjectNew.
		/// </summary>
		private static void ActionProjectCloseAll(string fileName, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			if (File.Exists(fileName))
			{
				ActionProjectCloseAllButMaster(fileName, isNewProject, isRefresh, dataRow);
				ActionProjectNew(fileName, isNewProject);

			}
			else
			{
				MessageBox.Show($"Parameter 'fileName' must not be empty.");
			}
		}
		private static void ActionProjectCloseAllButMaster(string fileName, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			// With no read-only project rows, nothing is cleared or rebound.
			var lstDataRow = ELSAVIO.ProjectBrowser.VMPDB.GetReadOnlyProjectDataRows(TabPagePanel.ProjectWorkspaces);
			if (!lstDataRow.Any())
				return;
			Instance.BeforeCloseReadOnlyProjects();
			foreach (var i in lstDataRow)
				Instance.ProjectClose(i);
			(TreeView as Control)?.Invalidate();
			Instance.AfterCloseReadOnlyProjects();
		}
		/// <summary>
		/// dataRow is dereferenced directly, so it is expected to be non-null.
		/// </summary>
		private static void ActionProjectCloseReadOnly(string fileName, bool isNewProject, bool isRefresh = false, DataRow dataRow = null)
		{
			// Only rows from the Projects table are closed here. Any other row is ignored.
			if (dataRow.Table.TableName != Table.Projects.ToString())
				return;
			Instance.BeforeCloseOpenAnyProject();
			Instance.ProjectClose(dataRow);
			Instance.AfterCloseReadOnlyProjects();
		}
		/// <summary>
		/// The unregister, grouping reset and reference update run before the rows are removed,
		/// because they read the row's values. A DataRow marked Deleted no longer exposes its
		/// current values.
		/// </summary>
		internal void ProjectClose(DataRow dataRow)
		{
			// Master and read-only project rows are both in the Projects table.
			if (dataRow == null || !Equals(dataRow.Table.TableName, Table.Projects.ToString()))
				return;
			ELSAVIO.ProjectBrowser.VMPDB.ProjectUnregister(PBCfg.ColumnValueAsString(dataRow, ProjectsColumns._FullPathName.ToString()));
			GroupingReset(dataRow);
			Instance.ToReferenceDatabaseSingleDataRow(dataRow, false);
			RemoveDataRowsOfOneProject(dataRow);
		}
		private void RemoveDataRowsOfOneProject(DataRow aProjectDataRow)
		{
			if (aProjectDataRow == null || aProjectDataRow.Table.TableName != Table.Projects.ToString())
				return;
			try
			{
				// Dependent rows are marked deleted before the project row. AcceptChanges then
				// removes all marked rows from the view model. If any step throws, the error is
				// logged and AcceptChanges is skipped, so the deletions stay pending.
				DeleteDataNotEffectedByCascading(aProjectDataRow);
				aProjectDataRow.Delete();
				ELSAVIO.ProjectBrowser.VMPDB.ViewModel.AcceptChanges();
			}
			catch (Exception e)
			{
				Logger.Error($"table {Table.Projects}: _Id {PBCfg.ColumnValuePrimaryKey(aProjectDataRow)}", e);
			}
		}

		private void DeleteDataNotEffectedByCascading(DataRow aProjectDataRow)
		{
			// Collects the primary keys of all workspaces whose project id equals this project's
			// key, and turns them into an IN-list parameter.
			var projectId = PBCfg.ColumnValuePrimaryKey(aProjectDataRow);
			var @in = DBH.CreateParameterForWhereInOrNotInCondition(
				ELSAVIO.ProjectBrowser.VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => ColumnValueProjectId(x) == projectId).Select(x => PBCfg.ColumnValuePrimaryKey(x)).ToList());

			var tables = new List<Table>();
			tables.Add(Table.Geometries);
			tables.Add(Table.Modes);
			tables.Add(Table.Layouts);

			// For example, with workspace keys A and B, every Geometries, Modes and Layouts row
			// whose _Id is A or B is marked deleted. A table missing from the view model is
			// skipped.
			var filterExpression = string.Format("{0} in {1}", ColumnsCommonlyUsed._Id, @in);
			foreach (var i in tables)
				if (ELSAVIO.ProjectBrowser.VMPDB.ViewModel.Tables.Contains(i.ToString()))
					ELSAVIO.ProjectBrowser.VMPDB.ViewModel.Tables[i.ToString()].Select(filterExpression).ToList().ForEach(x => x.Delete());
		}

		/// <summary>
		/// Only persists database values; every argument is ignored.
		/// </summary>
		private static void ActionProjectSave(string fileName, bool isNewProject = false, bool isRefresh = false, DataRow dataRow = null)
		{
			ELSAVIO.ProjectBrowser.VMPDB.Instance.SavePersistDatabaseValues();
		}
		private static void ActionProjectSaveAs(string fileName, bool isNewProject = false, bool isRefresh = false, DataRow dataRow = null)
		{
			// After saving, a terminate event with argNew set to true is sent to three application
			// prog ids. The file is then reopened as master, and the same three events are sent
			// again with false. argOld fills every remaining ref argument.
			ELSAVIO.ProjectBrowser.VMPDB.Instance.SavePersistDatabaseValues();
			object argOld = new CEventParameter();
			object argNew = new CEventParameter();

			((dynamic)argNew).Type = netEventParameterType.EVENT_STRING;
			((dynamic)argNew).Value = true;
			Component.Manager.SendEvent("mpods.application", ManagerEvent.MM_EVENT_TERMINATE_APPLICATION_PROG_ID, ref argNew, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld);
			Component.Manager.SendEvent("mpsdofanalysis.application", ManagerEvent.MM_EVENT_TERMINATE_APPLICATION_PROG_ID, ref argNew, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld);
			Component.Manager.SendEvent("mpmdofanalysis.application", ManagerEvent.MM_EVENT_TERMINATE_APPLICATION_PROG_ID, ref argNew, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld);
			ActionProjectNewOpenMaster(fileName, isNewProject);

			((dynamic)argNew).Value = false;
			Component.Manager.SendEvent("mpods.application", ManagerEvent.MM_EVENT_TERMINATE_APPLICATION_PROG_ID, ref argNew, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld);
			Component.Manager.SendEvent("mpsdofanalysis.application", ManagerEvent.MM_EVENT_TERMINATE_APPLICATION_PROG_ID, ref argNew, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld);
			Component.Manager.SendEvent("mpmdofanalysis.application", ManagerEvent.MM_EVENT_TERMINATE_APPLICATION_PROG_ID, ref argNew, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld, ref argOld);
		}
		private static void ActionProjectImport(string fileName, bool isNewProject = false, bool isRefresh = false, DataRow dataRow = null)
		{
			ELSAVIO.ProjectBrowser.VMPDB.Instance.SavePersistDatabaseValues();
			// The master database is reopened, not fileName; fileName is only used to look up the
			// latest workspace id.
			ActionProjectNewOpenMaster(ELSAVIO.ProjectBrowser.VMPDB.DatabaseMaster, isNewProject);

			// The master row is the first Projects row for which IsMaster holds; null if there is
			// none.
			ELSAVIO.Common.PBCfg.OnImportSetFlagDeletedChildren(ELSAVIO.ProjectBrowser.VMPDB.ViewModel.Tables[Table.Projects.ToString()].Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster(x)).FirstOrDefault());
			string aWorkspaceId = DBH.GetLatestWorkspaceId(fileName);
			// Without a workspace id, no tab pages are refreshed.
			if (string.IsNullOrEmpty(aWorkspaceId))
				return;
			Instance.RefreshTabsPagesAddingWorkspaceWithMeasurementsOrAddingMeasurementsToWorkspace(aWorkspaceId);
		}
		private static void ActionProjectExport(string fileName, bool isNewProject = false, bool isRefresh = false, DataRow dataRow = null)
		{
		}
		private static void ActionProjectSaveAndRefresh(string fileName, bool isNewProject = false, bool isRefresh = false, DataRow dataRow = null)
		{
			ELSAVIO.ProjectBrowser.VMPDB.Instance.SavePersistDatabaseValues();
			// Saves, then reopens the master database with isRefresh true.
			ActionProjectNewOpenMaster(ELSAVIO.ProjectBrowser.VMPDB.DatabaseMaster, isNewProject, true);
		}
		
		private static void ActionProjectPersistency(string fileName, bool isNewProject = false, bool isRefresh = false, DataRow dataRow = null)
		{
			// Only persists database values; every argument is ignored.
			ELSAVIO.ProjectBrowser.VMPDB.Instance.SavePersistDatabaseValues();
		}
	}
}
