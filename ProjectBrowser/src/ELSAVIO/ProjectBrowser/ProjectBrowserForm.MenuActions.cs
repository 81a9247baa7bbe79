/*
 * Menu and drag-and-drop handlers for the project browser form. Most Action methods read the
 * current selection from the shared list or tree view, then do one of four things: change the
 * master database, send the selected data rows to a viewer through the component manager, open an
 * editor hosted by the manager, or start a report or export. Editor forms are cached in
 * TabControlProjects under their component id and rebuilt when missing or disposed. They are then
 * announced to the analyser with an MM_EVENT_CREATE_COMPONENT event carrying that id and a window
 * handle. The tree view's ItemDrag and DragEnter handlers write the drag state into the shared
 * DragAndDropExchange object.
 */
#region Initializes and Directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using BrightIdeasSoftware;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;

using CALDAZA.SOLROTOR.DragAndDropXCOM;


using ELSAVIO;
using ELSAVIO.Common.Enums;

using static ELSAVIO.Common.PBCfg;

using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;

using pelsaVio;
using mpNetDispatch;
using mpNetDragDrop;
using mpQuickReport;
using System.Windows.Forms.VisualStyles;
using static BrightIdeasSoftware.FastObjectListView;
using static BrightIdeasSoftware.ObjectListView;
using static ELSAVIO.ProjectBrowser.VMPDB;

// ReSharper disable BuiltInTypeReferenceStyle
#endregion Initializes and Directives

#region Namespace
namespace ELSAVIO.ProjectBrowser
{
  // ReSharper disable once InconsistentNaming
  public partial class ProjectBrowserForm : Form
  {
    #region Action

    /// <summary>
    /// Deletes the selected top-level rows after confirmation, then makes sure the project still
    /// holds its Post Process and Measure system setups, recreating any that are missing.
    /// </summary>
    private static void ActionDeleteSetup()
    {
      #region Delete selection

      var action = Operations.DeleteSetups;
      var count = DataRowsOfSelectedTopLevelType.Count;
      var mtitle = $"Delete item{(count > 1 ? "s" : string.Empty)}";
      var message = $"Are you sure you want to permanently delete {(count > 1 ? "these items" : "this item")}.";
      // Button2 (Cancel) is the default, so pressing Enter on the dialog does not delete anything.
      var result = MessageBox.Show(
                                   (MainWin32Window.Get()), message, mtitle, MessageBoxButtons.OKCancel,
                                   MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
      // Focus goes back to the tree view whatever the answer, because the dialog took it away.
      TreeView.Focus();
      if (result == DialogResult.OK)
      {
        // The deletion works on the current table and on every row in
        // DataRowsOfSelectedTopLevelType, so the count shown in the dialog matches what is
        // deleted.
        new OpMoveRestoreDelete().DoTask(Instance, VMPDB.DatabaseMaster,
                                         action, PBCfg.TableEnum(DataTableCurr), DataRowsOfSelectedTopLevelType);

        // mark locally the currently opened project as dirty (unsaved)
        // in order to allow the user saving changes done
        Instance.DirtyMasterProjectFile();
        Instance.RefreshTabsPagesAddingNewSetups();
      }
      else return;
      // CheckForSetupCreators is read as bit flags: bit value 1 means a Measure setup exists and
      // bit value 2 means a Post Process setup exists. For example, a result of 2 recreates only
      // the Measure setup, and a result of 0 recreates both, Post Process first.
      using (var dbSqLite = new CNetSqLiteDatabase())
      {
        var nsetup = dbSqLite.CheckForSetupCreators(VMPDB.DatabaseMaster);
        // With both setups present the method returns here, so the tabs are refreshed only once,
        // by the refresh inside the OK branch.
        if (nsetup == 3) return;
        if ((nsetup & 2) == 0)
        {
          var message1 = "A necessary Post Process setup will be added!";
          MessageBox.Show(
                          (MainWin32Window.Get()), message1, "Post Process Setup", MessageBoxButtons.OK,
                          MessageBoxIcon.Information);
          dbSqLite.SystemPostProcessSetup(VMPDB.DatabaseMaster, true);
        }
        if ((nsetup & 1) == 0)
        {
          var message1 = "A necessary Measure setup will be added!";
          MessageBox.Show(
                          (MainWin32Window.Get()), message1, "Measure Setup", MessageBoxButtons.OK,
                          MessageBoxIcon.Information);
          // The recreated Measure setup is sized from the input, source and tacho channel counts
          // of the hardware the acquisition manager currently reports.
          var nI = Component.Manager.Acquisition.CurrentHardwareInfo.InputChannelsCount;
          var nS = Component.Manager.Acquisition.CurrentHardwareInfo.SourceChannelsCount;
          var nT = Component.Manager.Acquisition.CurrentHardwareInfo.TachoChannelsCount;
          dbSqLite.SystemMeasureSetup(VMPDB.DatabaseMaster, nI, nS, nT, true);
        }
        dbSqLite.Close();
      }
      // The tabs are refreshed a second time so that setups added just above appear in them.
      Instance.RefreshTabsPagesAddingNewSetups();
      #endregion Delete selection
    }
    private static void ActionShowChart()
    {
      // Each Show action converts the view selection to DataRows and sends it with a one-element
      // control-type list naming the single viewer to open.
      GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(ListViewOrTreeView), Component, new List<eControlType>(new [] { eControlType.eChart }));
    }

    private static void ActionShowWaterfall()
    {
      GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(ListViewOrTreeView), Component, new List<eControlType>(new [] { eControlType.eWaterfall }));
    }

    private static void ActionShowColorMapping()
    {
      GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(ListViewOrTreeView), Component, new List<eControlType>(new [] { eControlType.eSpectrogram }));
    }

    private static void ActionShowModes()
    {
      // Modes are shown with the animation viewer.
      ActionShowAnimation();
    }

    private static void ActionShowAnimation()
    {
      VMPDB.GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(ListViewOrTreeView), Component, new List<eControlType>(new[] { eControlType.eAnimation }));
    }

    private static void ActionShowGpsTracks()
    {
      GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(ListViewOrTreeView), Component, new List<eControlType>(new [] { eControlType.eGPSViewer }));
    }
    private static void ActionShowGpsPositions()
    {
      // Uses the same GPS viewer control type as ActionShowGpsTracks.
      GridSendSelectedItemsToChart(SelectedObjectsToArrayListOfDataRows(ListViewOrTreeView), Component, new List<eControlType>(new [] { eControlType.eGPSViewer }));
    }

    /// <summary>
    /// Aktuell die selektierten DataRows
    /// aus der ListView auslesen und liefern
    /// </summary>
    static public ArrayList SelectedObjectsToArrayListOfDataRows(ObjectListView aObjectListView)
    {
      // A null selection gives an empty list. OfType also drops any selected object that is not a
      // DataRowView, such as a plain DataRow held by the tree view.
      if (aObjectListView.SelectedObjects != null)
      {
        return
          new ArrayList(
                        aObjectListView.SelectedObjects.OfType<DataRowView>()
                                       .Select(x => x.Row)
                                       .ToList());
      }
      return new ArrayList();
    }
    /// <summary>
    /// Reuses or creates the measurements editor form, then asks the analyser to host it. In the
    /// Licenses == null branch and in the analyzer-viewer branch when the measurements tab is
    /// active, a reused form gets "SelectView" straight away. When Licenses is null, a newly
    /// created form first gets the component id and then a "SelectView" event sent afterwards.
    /// </summary>
    private static void ActionShowMeasurementsEditor()
    {
      // Despite its name, existed becomes true only when the form had to be created during this
      // call.
      var existed = false;
      // A null entry is stored first so that the read just below always finds the key.
      if (!TabControlProjects.ContainsKey("mpmeasurementseditor.application"))
        TabControlProjects["mpmeasurementseditor.application"] = null;
      // The as cast yields null for the placeholder entry or for an object of another type, which
      // sends the code into the creation branch.
      var formMeasurementsEditor = TabControlProjects["mpmeasurementseditor.application"] as CALDAZA.SOLROTOR.MeasurementsEditor.MeasurementsEditorForm;
      if (formMeasurementsEditor == null || formMeasurementsEditor.IsDisposed)
      {
        existed = true;
        // The editor is bound to both the measurements list and the recorder channels list; the
        // active tab decides further down which one feeds it.
        formMeasurementsEditor = new CALDAZA.SOLROTOR.MeasurementsEditor.MeasurementsEditorForm(Component.Manager, new List<ListView>(){Instance.fdlvMeasurements, Instance.fdlvRecorderChannels});
        TabControlProjects["mpmeasurementseditor.application"] = formMeasurementsEditor;
      }
      object emp = new CEventParameter();
      object cp;
      object cp1;
      // In analyzer-viewer mode the form is made non-top-level so it can be embedded, and the
      // handle passed is that of its TabControlBig.
      if (Component.Manager.IsAnalyzerViewer)
      {
        formMeasurementsEditor.TopLevel = false;
        cp = new CEventParameter { Type = netEventParameterType.EVENT_STRING, Value = TagSelectedList == TabPagePanel.Measurements && !existed ? "SelectView" : "mpmeasurementseditor.application" };
        cp1 = new CEventParameter { Type = netEventParameterType.EVENT_INTEGER, Value = formMeasurementsEditor.TabControlBig.Handle.ToInt32() };
      }
      else
      {
        // Without licenses the embedded TabControlBig handle is passed; with licenses the whole
        // form's handle is passed.
        cp = new CEventParameter { Type = netEventParameterType.EVENT_STRING, Value = Component.Manager.Licenses == null && !existed ? "SelectView" : "mpmeasurementseditor.application" };
        cp1 = new CEventParameter { Type = netEventParameterType.EVENT_INTEGER, Value = Component.Manager.Licenses == null ? formMeasurementsEditor.TabControlBig.Handle.ToInt32() : formMeasurementsEditor.Handle.ToInt32() };
      }
      Component.Manager.SendEvent("mpnetanalyser.application", ManagerEvent.MM_EVENT_CREATE_COMPONENT, ref cp, ref cp1, ref emp, ref emp, ref emp, ref emp, ref emp, ref emp, ref emp, ref emp);
      // Loads the editor from the list that matches the active tab, measurements or recorder
      // channels.
      formMeasurementsEditor.ItemSelectionChanged(TagSelectedList == TabPagePanel.Measurements ? Instance.fdlvMeasurements : Instance.fdlvRecorderChannels, null);
      // Example: with Licenses null and a new form, the first event carries
      // "mpmeasurementseditor.application" and this block sends the same event again with
      // "SelectView". For a reused form the first event already carried "SelectView", so this
      // block is skipped.
      if (Component.Manager.Licenses == null && existed)
      {
        formMeasurementsEditor.Refresh();
        // Pumps pending messages so the refreshed form is painted before the second event arrives.
        Application.DoEvents();
        ((dynamic)cp).Value = "SelectView"; // aktivieren view mode
        Component.Manager.SendEvent("mpnetanalyser.application", ManagerEvent.MM_EVENT_CREATE_COMPONENT, ref cp, ref cp1, ref emp, ref emp, ref emp, ref emp, ref emp, ref emp, ref emp, ref emp);
      }
    }

    /// <summary>
    /// Uses the same caching and create-event pattern as the measurements editor, but always passes
    /// the whole form's handle and binds only the modes list.
    /// </summary>
    private static void ActionShowModePropertiesViewer()
    {
      if (!TabControlProjects.ContainsKey("mpmodepropertiesviewer.application"))
        TabControlProjects["mpmodepropertiesviewer.application"] = null;
      var formModePropertiesViewerForm = TabControlProjects["mpmodepropertiesviewer.application"] as CALDAZA.SOLROTOR.GUI.ModeProperties.ModePropertiesViewerForm;
      if (formModePropertiesViewerForm == null || formModePropertiesViewerForm.IsDisposed)
      {
        formModePropertiesViewerForm = new CALDAZA.SOLROTOR.GUI.ModeProperties.ModePropertiesViewerForm(Component.Manager, new List<ListView>(){ Instance.fdlvModes });
        TabControlProjects["mpmodepropertiesviewer.application"] = formModePropertiesViewerForm;
      }
      object emp = new CEventParameter();
      object cp = new CEventParameter { Type = netEventParameterType.EVENT_STRING, Value = "mpmodepropertiesviewer.application" };
      object cp1 = new CEventParameter { Type = netEventParameterType.EVENT_INTEGER, Value = formModePropertiesViewerForm.Handle.ToInt32() };
      Component.Manager.SendEvent("mpnetanalyser.application", ManagerEvent.MM_EVENT_CREATE_COMPONENT, ref  cp, ref  cp1, ref  emp, ref  emp, ref  emp, ref  emp, ref  emp, ref  emp, ref  emp, ref   emp);
      // A synthetic left-button mouse-up makes the viewer load whatever is currently selected in
      // the modes list.
      formModePropertiesViewerForm.OnLeftMouseButtonUpUpdate(Instance.fdlvModes, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
    }

    private static void ActionEditGeometry()
    {
      try
      {
        string geometryPath = "";
        DataRow dataRow = null;
        // A FastDataListView holds DataRowView objects, while the tree view holds DataRow objects
        // directly, so the row is unwrapped differently for each.
        if ((ListViewOrTreeView) is BrightIdeasSoftware.FastDataListView)
        {
          dataRow = (ListViewOrTreeView.SelectedObject as DataRowView).Row;
        }
        else
        {
          dataRow = ListViewOrTreeView.SelectedObject as DataRow;
        }

        if (dataRow != null)
        {
          // The geometry file path is taken from the _Path column of the selected row.
          geometryPath = dataRow[GeometriesColumns._Path.ToString()].ToString();
        }

        // cp0 is an empty parameter used to fill the unused slots of SendEvent.
        object cp0 = new CEventParameter();
        CEventParameter cp = new CEventParameter();
        CEventParameter cp1 = new CEventParameter();
        cp.Type = netEventParameterType.EVENT_STRING;
        cp.Value = ComponentsIDs.GeometryEditorProgId;
        // The geometry editor is created only when the tab registered for its prog id does not
        // exist yet; Item3 of the TabWindows entry is the value checked for that tab.
        if (!Component.Manager.TabExists
            (Component.Manager.TabWindows[ComponentsIDs.GeometryEditorProgId].Item3))
        {
          Component.Manager.CreateComponent(ComponentsIDs.GeometryEditorProgId, true);
        }
      
        // The file path is sent only when one was found, so without a selected row the editor
        // opens with nothing loaded.
        if (!string.IsNullOrEmpty(geometryPath))
        {
          object cpar = new CEventParameter();
          ((dynamic)cpar).Type = netEventParameterType.EVENT_STRING;
          ((dynamic)cpar).Value = geometryPath;
          Component.Manager.SendEvent(ComponentsIDs.GeometryEditorProgId, ManagerEvent.MM_EVENT_UPDATE_VIEW, ref cpar, ref cp0, ref cp0, ref cp0, ref cp0, ref cp0, ref cp0, ref cp0, ref cp0, ref cp0);
        }
      }
      catch (Exception ex)
      {
        // Failures are logged, not rethrown, so a failed menu action leaves the browser running.
        Logger.Error(ex, 185, "ActionEditGeometry");
      }
    }

    private static void ActionShowModifyColumns()
    {
      // When TableGroup is _Groups the columns of TableRegular are edited; otherwise those of
      // TableGroup are.
      var form = new PersistencyForm
                   (TableGroup == Table._Groups ? TableRegular : TableGroup);
      form.ShowDialog(Instance);
      // initialize boolean
      if (Persistency.Instance.RefreshProjectBrowser||Instance.RefreshProjectBrowser)
      {
        // Both refresh flags are cleared before the project is marked dirty, so the next dialog
        // starts from false.
        Persistency.Instance.RefreshProjectBrowser = false;
        Instance.RefreshProjectBrowser = false;
        Instance.DirtyMasterProjectFile();
      }
    }

    private static void ActionNew()
    {
      Logger.Info($"?? Required ??");
    }

    private static void ActionOpen()
    {
      Logger.Info($"** ToDo **");
    }

    private static void ActionLoad()
    {
      Logger.Info($"?? Required ??");
    }

    private static void ActionSave()
    {
      Logger.Info($"** ToDo **");
    }

    private static void ActionSaveAs()
    {
      Logger.Info($"?? Required ??");
    }

    private static void ActionDumpToFile()
    {
      Logger.Info($"** ToDo **");
    }

    private static void ActionActivate()
    {
      Logger.Info($"?? Required ??");
    }

    private static void ActionCut()
    {
      Logger.Info($"** ToDo **");
    }

    private static void ActionCopy()
    {
      Logger.Info($"** ToDo **");
    }

    private static void ActionPaste()
    {
      Logger.Info($"** ToDo **");
    }

    public static void ActionCloseReadOnlyProject()
    {
      // Assigning Instance.Action raises a Close request for the read-only workspace section,
      // carrying the current row.
      Instance.Action = new ActionEventArgs(ProjectBrowserSectionType.eWorkspaceReadOnly, ProjectBrowserActionType.Close, null, null, DataRowCurr);
    }

    public static void ActionCloseAllReadOnlyProjects()
    {
    }

    public static void ActionClose()
    {
    }

    private static void ActionImportToWorkspace()
    {
      return;
    }

    private static void ActionAddDocument()
    {
      return;
    }

    private static void ActionReportProject()
    {
      try
      {
        // The report actions pass a code to CreateQuickReport: 1 for the project, 2 for the
        // current workspace, 3 for the setup of the current row.
        CreateQuickReport(1);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, 108, "ActionReportProject");
      }
    }

    private static void ActionReportWorkspace()
    {
      try
      {
        CreateQuickReport(2);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, 120, "ActionReportWorkspace");
      }
    }
    private static void ActionReportSetup()
    {
      try
      {
        CreateQuickReport(3);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, 132, "ActionReportSetup");
      }
    }

    /// <summary>
    /// Codes other than 1, 2 or 3 fall through the switch and create no report.
    /// </summary>
    private static void CreateQuickReport(int type)
    {
      try
      {
        String workspaceid;
        mpQuickReport.ExternalAccess externalAccess = new ExternalAccess();
        switch (type)
        {
            case 1:
                externalAccess.CreateReportForProject(Component.Manager);
                break;
            case 2:
                externalAccess.CreateReportForCurrentWorkspace(Component.Manager);
                break;
            case 3:
                // A setup report needs the workspace id, taken from the _WorkspaceId column of
                // DataRowCurr and converted to a string.
                workspaceid = System.Convert.ToString(DataRowCurr[ColumnsCommonlyUsed._WorkspaceId.ToString()]);
                externalAccess.CreateReportForSetup(workspaceid, Component.Manager);
                break;
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex, 161, "CreateQuickReport");
      }
    }
    private static void ActionSaveCurrent()
    {
      // Only the layouts and setups tabs have a save action; on any other tab nothing happens.
      switch (TabsPage)
      {
        case TabPagePanel.ProjectLayouts:
          ActionSaveCurrentLayout();
          break;
        case TabPagePanel.ProjectSetups:
          ActionSaveCurrentSetup();
          break;
      }
    }

    private static void ActionExportCurrent()
    {
      // Export follows the same tab dispatch as save.
      switch (TabsPage)
      {
        case TabPagePanel.ProjectLayouts:
          ActionExportCurrentLayout();
          break;
        case TabPagePanel.ProjectSetups:
          ActionExportCurrentSetup();
          break;
      }
    }

    private static void ActionExportToGpxFile()
    {
      try
      {
        // Only the first selected row is exported. With an empty selection the index access throws
        // and the error is logged.
        ArrayList gridSelectedItems = SelectedObjectsToArrayListOfDataRows(ListViewOrTreeView);
        DataRow dataRow = (DataRow)gridSelectedItems[0];
        string gpsTrackid = Convert.ToString(dataRow[GPSTracksColumns._Id.ToString()]);
        string wsid = Convert.ToString(dataRow[GPSTracksColumns._WorkspaceId.ToString()]);
        // The project file that holds the track is found from the row's workspace id.
        string prjfile = DBH.GetProjectPathForWorkspaceId(wsid);
        CALDAZA.SOLROTOR.Common.XML.XML.ExportToGpxFile(prjfile, gpsTrackid);
      }
      catch (Exception ex)
      {
        Logger.Error(ex, 201, "ActionExportToGpxFile");
      }
    }

    /// <summary>
    /// These three methods call the measurement refresh, measurement delete and workspace refresh
    /// handlers with fixed identifier strings on the measurements tab.
    /// </summary>
    private static void ActionTest01()
    {
      string cfg = "0xAFAFE8AD-0xAB17-0x4b3a-0x83DE-0x4C12C46C9BA1";
      ActionRefreshMeasurement(TabPagePanel.Measurements, cfg);
    }
    private static void ActionTest02()
    {
      string cfg = "0xAFAFE8AD-0xAB17-0x4b3a-0x83DE-0x4C12C46C9BA1";
      ActionDeleteMeasurement(TabPagePanel.Measurements, cfg);
    }
    private static void ActionTest03()
    {
      string cfg = "0x03CF9C7A-0x080C-0x4750-0x9876-0xF85FFF82A8C9";
      ActionRefreshWorkspace(TabPagePanel.Measurements, cfg);
    }
    private void TreeViewItemDrag(object sender, ItemDragEventArgs e)
    {
      try
      {
        // Only a drag that includes the left mouse button is handled.
        if ((e.Button & MouseButtons.Left) != MouseButtons.Left) return;
        // Bei ItemDrag ist das 'selected=false'
        var tlv = sender as TreeListView;
        // The shared exchange state is reset before the new drag source is recorded, so no values
        // from an earlier drag remain.
        DragAndDropExchange.Reset(true);
        DragAndDropExchange.DragSourceDataRowIndex = ((ListViewItem)e.Item).Index;
        var element = e.Item as OLVListItem;
        // An index of -1 means no row is under the drag.
        if (DragAndDropExchange.DragSourceDataRowIndex != -1) // wir haben eine row ("&& isValidrow)" Entfernt, da der 1.Nr-spalte ist nicht als drag und daher wird keine isvalideDaten gefunden
        {
          // Only checked or indeterminate items start a drag; any other case clears
          // DragBoxFromMouseDown.
          if (element.CheckState == CheckState.Checked || element.CheckState == CheckState.Indeterminate)
          {
            DragAndDropExchange.DragSource = DragSource.TreeView;
            DragAndDropExchange.DragSourceDataRow = element.RowObject as DataRow;
            DragAndDropExchange.DragSourceType = GetDragSourceOrDropSinkTableName(DragAndDropExchange.DragSourceDataRow);
            DragAndDropExchange.DropSinkType = string.Empty;
            DragAndDropExchange.DragDropSelectedAndCheckedItems = new List<DataRow> { DragAndDropExchange.DragSourceDataRow };

            // For a sub-workspace measurements row or a group row, the payload is every row in the
            // visible list view, not just the dragged tree item. The tree row itself is still
            // stored as the single entry in DragDropSelectedAndCheckedItems.
            if (PBCfg.IsASubWorkspaceMeasurementsRow(DragAndDropExchange.DragSourceDataRow))
            {
              var lv = GetVisibleListView();
              CNetDrag.DoDragDrop(tlv, DragDropEffects.All,
                                                      DragCollection
                                                        (((BrightIdeasSoftware.ObjectListView)lv).Objects.OfType<DataRowView>().Select(x => x.Row).ToList()));
            }
            else if (PBCfg.IsAGroupDataTable(DragAndDropExchange.DragSourceDataRow))
            {
              var lv = GetVisibleListView();
              CNetDrag.DoDragDrop(tlv, DragDropEffects.All,
                                                      DragCollection
                                                        (((BrightIdeasSoftware.ObjectListView)lv).Objects.OfType<DataRowView>().Select(x => x.Row).ToList()));
            }
            else // to avoid crash
            {
              Logger.Info("No valid data dragged: " + e.Item.ToString());
              // Other rows start a drag with empty text, and the resulting effect is stored in the
              // exchange.
              DragAndDropExchange.DragDropEffect = (sender as Control).DoDragDrop(new DataObject(DataFormats.Text, string.Empty), DragDropEffects.All);
            }
          }
          else DragBoxFromMouseDown = Rectangle.Empty;
        }
        else DragBoxFromMouseDown = Rectangle.Empty;
      }
      catch (Exception ex)
      {
        Logger.Error(ex, 72, "TreeViewItemDrag");
      }
    }

    private void TreeViewDragEnter(object sender, DragEventArgs e)
    {
      // Non-empty text data is handled first, then file drops; anything else is refused.
      if (e.Data.GetDataPresent(DataFormats.Text) && !string.IsNullOrEmpty((string)e.Data.GetData(DataFormats.Text)))
      {
        // Only for external drag successful detection (xml, xcom, ..., file-drag)
        if (e.Data.GetDataPresent(DataFormats.Text) && !string.IsNullOrEmpty((string)e.Data.GetData(DataFormats.Text)))
        {
          // For an external source the configured external effect is used, and the text is parsed
          // into a DragAndDropXDOM whose Type() becomes the drag source type.
          if (DragAndDropExchange.DragSource == DragSource.Extern)
          {
            e.Effect = DragAndDropExchange.DragDropEffectExtern;
            DragAndDropXDOM = new DragAndDropXDOM((string)e.Data.GetData(DataFormats.Text), e.Effect);
            DragAndDropExchange.DragSourceType = DragAndDropXDOM.Type();
          }
          else
          {
            // For internal text drags the effect comes from GetBasicDragDropEffect.
            e.Effect = GetBasicDragDropEffect();
          }
        }
      }
      else if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        // Dropped files are always accepted as a copy.
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }

      // extra, weil log wird im CheckReadOnlyProjectsAndGetTargetFromDataRows overwrite
      DragAndDropExchange.DragDropEffect = e.Effect;
    }
    #endregion Action
  }
}
#endregion Namespace
