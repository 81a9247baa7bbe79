using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.ProjectBrowser.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using TabPagePanel = ELSAVIO.Common.PBCfg.TabPagePanel;

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// The form's static set-up: the context menu items (one bit each), their texts, groups and
    /// actions, the items each panel shows for each table, the dispatch of the host's section and
    /// action requests, the group-by columns and the drag and drop relations.
    /// </summary>
    public partial class ProjectBrowserForm
    {
        /// <summary>
        /// Builds every static table once, before the type is first used. Any exception here, such
        /// as a repeated key in a dictionary initializer or a missing key in an indexer lookup,
        /// fails the type initializer, and the form type then stays unusable for the rest of the
        /// process. The tables are built in dependency order: XCMI before all, SubMenuGroups before
        /// groupBy, and XCMIFlags before the first call of Of.
        /// </summary>
        static ProjectBrowserForm()
        {
            aBigIntegerOne = BigInteger.One;
            var key = 0;
            // Each call returns the next single bit and moves the counter on. keySeparator is 1 <<
            // 0 = 1, keyNew is 2, and keyShow is 1 << 10 = 1024. The 65 calls below reach bit 64
            // with keyTest03, one more than a 64-bit integer holds. Bits follow the order of the
            // calls, so inserting a key moves every later one.
            BigInteger Next() => aBigIntegerOne << key++;

            // Zero has no bit, so ORing keyMain into a mask or clearing it from one changes
            // nothing. It can serve as a dictionary key but can never be told apart by a flag
            // test.
            keyMain = BigInteger.Zero;
            keySeparator = Next();
            keyNew = Next(); keyOpen = Next(); keyLoad = Next(); keyImport = Next(); keyImportToWorkspace = Next();
            keyAddWorkspace = Next(); keyAddLinkToRecording = Next(); keyAddDocument = Next(); keyMakeRecording = Next();
            keyShow = Next(); keyShowChart = Next(); keyShowWaterfall = Next(); keyShowAnimation = Next(); keyShowModes = Next();
            keyShowColorMapping = Next(); keyShowModeProperties = Next(); keyShowMeasurementsEditor = Next();
            keyShowGpsTracks = Next(); keyShowGpsPositions = Next();
            keyEdit = Next(); keyActivate = Next(); keyProcessSetup = Next(); keyProcessExecute = Next(); keyRPMExtractor = Next();
            keyCut = Next(); keyCopy = Next(); keyPaste = Next(); keyCopyReadOnlyPasteMaster = Next(); keyDuplicate = Next(); keyRename = Next();
            keyDelete = Next(); keyDeleteAll = Next(); keyRestore = Next(); keyRemoveRecorderLink = Next();
            keyGroupBy = Next(); keyGroupByName = Next(); keyGroupByFunctionType = Next(); keyGroupByResponse = Next();
            keyGroupByResponseChannel = Next(); keyGroupByReference = Next(); keyGroupByReferenceChannel = Next();
            keyGroupByMeasurementTime = Next(); keyGroupByUserId = Next(); keyGroupByZ = Next(); keyGroupByPropertyValue = Next();
            keyUngroup = Next(); keyExpandAll = Next(); keyCollapseAll = Next(); keyRefresh = Next();
            keySave = Next(); keySaveCurrent = Next(); keySaveAsDefault = Next(); keyExport = Next(); keyExportCurrent = Next();
            keyExportToFile = Next(); keyExportToGpx = Next(); keyDumpToFile = Next(); keyCreateOverviewFile = Next(); keyDeleteOverviewFile = Next();
            keyReportProject = Next(); keyReportWorkspace = Next(); keyReportSetup = Next();
            keyClose = Next(); keyTest03 = Next();

            // The dictionary initializer throws on a repeated key, so every key must be distinct.
            // Next gives that for every key but keyMain, which is zero.
            XCMI = new Dictionary<BigInteger, string>
            {
                { keyMain, "Main" }, { keySeparator, "Separator" },
                { keyNew, "New" }, { keyOpen, "Open..." }, { keyLoad, "Load" }, { keyImport, "Import..." }, { keyImportToWorkspace, "Import File..." },
                { keyAddWorkspace, "Add Workspace" }, { keyAddLinkToRecording, "Add Link to Recording..." }, { keyAddDocument, "Add Document..." },
                { keyMakeRecording, "Make Recording" },
                { keyShow, "Show" }, { keyShowChart, "Chart" }, { keyShowWaterfall, "Waterfall" }, { keyShowAnimation, "Animation" },
                { keyShowModes, "Modes" }, { keyShowColorMapping, "Color Mapping" }, { keyShowModeProperties, "Mode Properties" },
                { keyShowMeasurementsEditor, "Measurements Editor" }, { keyShowGpsTracks, "GPS Tracks" }, { keyShowGpsPositions, "GPS Positions" },
                { keyEdit, "Edit" }, { keyActivate, "Activate" }, { keyProcessSetup, "Process Setup..." }, { keyProcessExecute, "Process" },
                { keyRPMExtractor, "RPM Extractor..." },
                { keyCut, "Cut" }, { keyCopy, "Copy" }, { keyPaste, "Paste" }, { keyCopyReadOnlyPasteMaster, "Copy to Master Project" },
                { keyDuplicate, "Duplicate" }, { keyRename, "Rename" },
                { keyDelete, "Delete" }, { keyDeleteAll, "Empty Recycle Bin" }, { keyRestore, "Restore" }, { keyRemoveRecorderLink, "Remove Link to Recording" },
                { keyGroupBy, "Group by" }, { keyGroupByName, "Name" }, { keyGroupByFunctionType, "Function Type" }, { keyGroupByResponse, "Response" },
                { keyGroupByResponseChannel, "Response Channel" }, { keyGroupByReference, "Reference" }, { keyGroupByReferenceChannel, "Reference Channel" },
                { keyGroupByMeasurementTime, "Measurement Time" }, { keyGroupByUserId, "User Id" }, { keyGroupByZ, "Z" },
                { keyGroupByPropertyValue, "Property Value" },
                { keyUngroup, "Ungroup" }, { keyExpandAll, "Expand All" }, { keyCollapseAll, "Collapse All" }, { keyRefresh, "Refresh" },
                { keySave, "Save" }, { keySaveCurrent, "Save Current As..." }, { keySaveAsDefault, "Save as Default" }, { keyExport, "Export..." },
                { keyExportCurrent, "Export Current..." }, { keyExportToFile, "Export to File" }, { keyExportToGpx, "Export to GPX File..." },
                { keyDumpToFile, "Dump to File" }, { keyCreateOverviewFile, "Create Overview File" }, { keyDeleteOverviewFile, "Delete Overview File" },
                { keyReportProject, "Quick Report Project" }, { keyReportWorkspace, "Quick Report Workspace" }, { keyReportSetup, "Quick Report Setup" },
                { keyClose, "Close" }, { keyTest03, "Test" },
            };

            // Groups are numbered 1 to 8, and each group but the last ends with keySeparator.
            MenuGroups = new Dictionary<int, IList<BigInteger>>
            {
                { 1, new[] { keyNew, keyOpen, keyLoad, keyImport, keyImportToWorkspace, keyAddWorkspace, keyAddLinkToRecording, keyAddDocument, keyMakeRecording, keySeparator } },
                { 2, new[] { keyShow, keyEdit, keyActivate, keyProcessSetup, keyProcessExecute, keyRPMExtractor, keySeparator } },
                { 3, new[] { keyCut, keyCopy, keyPaste, keyCopyReadOnlyPasteMaster, keyDuplicate, keyRename, keySeparator } },
                { 4, new[] { keyDelete, keyDeleteAll, keyRestore, keyRemoveRecorderLink, keySeparator } },
                { 5, new[] { keyGroupBy, keyUngroup, keyExpandAll, keyCollapseAll, keyRefresh, keySeparator } },
                { 6, new[] { keySave, keySaveCurrent, keyExport, keyExportCurrent, keyExportToFile, keyExportToGpx, keyDumpToFile, keyCreateOverviewFile, keyDeleteOverviewFile, keySeparator } },
                { 7, new[] { keyReportProject, keyReportWorkspace, keyReportSetup, keySeparator } },
                { 8, new[] { keyClose } },
            };

            // Lists the children under each parent item. The keyGroupBy list also feeds the
            // groupBy mask below.
            SubMenuGroups = new Dictionary<BigInteger, IList<BigInteger>>
            {
                { keyShow, new[] { keyShowChart, keyShowWaterfall, keyShowAnimation, keyShowModes, keyShowColorMapping, keyShowModeProperties, keyShowMeasurementsEditor, keyShowGpsTracks, keyShowGpsPositions } },
                { keyGroupBy, new[] { keyGroupByName, keyGroupByFunctionType, keyGroupByResponse, keyGroupByResponseChannel, keyGroupByReference, keyGroupByReferenceChannel, keyGroupByMeasurementTime, keyGroupByUserId, keyGroupByZ, keyGroupByPropertyValue } },
            };

            // Only these items carry a licence check delegate, and the three report items share
            // one.
            IsLicensed = new Dictionary<BigInteger, Func<bool>>
            {
                { keyReportProject, IsReportingLicensed }, { keyReportWorkspace, IsReportingLicensed }, { keyReportSetup, IsReportingLicensed },
                { keyProcessSetup, IsPostProcessingLicensed }, { keyProcessExecute, IsPostProcessingLicensed }, { keyRPMExtractor, IsRPMSplineFitLicensed },
            };

            // ORs the given bits together. No keys gives zero, and a repeated key changes nothing.
            BigInteger Keys(params BigInteger[] keys) => keys.Aggregate(BigInteger.Zero, (x, y) => x | y);
            // Built from the keys of XCMI, so a key without a text there is missing from all. The
            // NotImplementedItemsInvisible and NotAllowdInReadOnlyContext masks start from all, so
            // such a key is cleared from every panel entry and never shown.
            var all = Keys(XCMI.Keys.ToArray());
            // showMeasurement and showMode both carry keyShowAnimation, so animation appears for
            // measurements and modes alike.
            var showMeasurement = Keys(keyShow, keyShowChart, keyShowWaterfall, keyShowAnimation, keyShowColorMapping, keyShowMeasurementsEditor);
            var showMode = Keys(keyShow, keyShowModes, keyShowAnimation, keyShowModeProperties);
            // Example: keyShow, keyShowChart and keyShowWaterfall are bits 10 to 12, so this is
            // 1024 + 2048 + 4096 = 7168.
            var showRecorder = Keys(keyShow, keyShowChart, keyShowWaterfall);
            var showGps = Keys(keyShow, keyShowGpsTracks, keyShowGpsPositions);
            // This reads SubMenuGroups, so it must stay after that table is built. The parent bit
            // is ORed in separately because the children list does not hold it.
            var groupBy = Keys(SubMenuGroups[keyGroupBy].ToArray()) | keyGroupBy;
            var tree = Keys(keyExpandAll, keyCollapseAll, keyRefresh);
            var recorder = showRecorder | Keys(keyProcessSetup, keyProcessExecute, keyRPMExtractor, keyCreateOverviewFile, keyDeleteOverviewFile, keyExportToFile);
            var recycled = Keys(keyRestore, keyDelete);

            // Visible items per target, one bit per item. Each show or group-by mask carries
            // keyShow or keyGroupBy together with its children. The entries after
            // ListViewGpsTracks are masks rather than menu targets, and the last two are ANDed
            // into every panel entry below. keySeparator is in no target, so no panel entry
            // carries it. A repeated target throws during initialization.
            XCMIFlags = new Dictionary<XTarget, BigInteger>
            {
                { XTarget.None, BigInteger.Zero },
                { XTarget.WorkspacesRootOfProjects, tree },
                { XTarget.WorkspacesProject, tree | Keys(keyAddWorkspace, keyAddLinkToRecording, keyPaste, keySave, keyReportProject) },
                { XTarget.WorkspacesProjectReadOnly, tree | Keys(keyCopy, keyClose, keyReportProject) },
                { XTarget.WorkspacesWorkspace, tree | showMeasurement | groupBy | Keys(keyImportToWorkspace, keyAddLinkToRecording, keyAddDocument, keyMakeRecording, keyCut, keyCopy, keyPaste, keyDuplicate, keyRename, keyDelete, keyUngroup, keyDumpToFile, keyReportWorkspace) },
                { XTarget.WorkspacesGroup, showMeasurement | Keys(keyCopy, keyDelete, keyUngroup, keyExpandAll, keyCollapseAll) },
                { XTarget.WorkspacesMeasurement, showMeasurement | Keys(keyCut, keyCopy, keyRename, keyDelete, keyDumpToFile) },
                { XTarget.WorkspacesMode, showMode | Keys(keyCut, keyCopy, keyRename, keyDelete) },
                { XTarget.WorkspacesRecorderGroup, recorder | Keys(keyAddLinkToRecording) },
                { XTarget.WorkspacesRecorder, recorder | Keys(keyRemoveRecorderLink, keyRename) },
                { XTarget.WorkspacesRecorderChannel, showRecorder | Keys(keyCopy) },
                { XTarget.WorkspacesGPSTracks, showGps | Keys(keyExportToGpx, keyRename, keyDelete) },
                { XTarget.WorkspacesNone, tree },
                { XTarget.GeometriesRootOfProjects, tree },
                { XTarget.GeometriesProject, tree | Keys(keyPaste) },
                { XTarget.GeometriesGeometry, Keys(keyShow, keyShowAnimation, keyEdit, keyCut, keyCopy, keyDuplicate, keyRename, keyDelete) },
                { XTarget.GeometriesGeometryReadOnly, Keys(keyShow, keyShowAnimation, keyCopy, keyCopyReadOnlyPasteMaster) },
                { XTarget.GeometriesNone, tree },
                { XTarget.SetupsRootOfProjects, tree },
                { XTarget.SetupsProject, tree | Keys(keyNew, keyImport, keyPaste, keySaveCurrent, keyExportCurrent) },
                { XTarget.SetupsSetup, Keys(keyActivate, keyCopy, keyDuplicate, keyRename, keyDelete, keyExport, keyReportSetup) },
                { XTarget.SetupsSetupActive, Keys(keyCopy, keyDuplicate, keyRename, keyExport, keyReportSetup) },
                { XTarget.SetupsSetupReadOnly, Keys(keyCopy, keyCopyReadOnlyPasteMaster, keyExport) },
                { XTarget.SetupsNone, tree },
                { XTarget.LayoutsRootOfProjects, tree },
                { XTarget.LayoutsProject, tree | Keys(keyNew, keyImport, keyPaste, keySaveCurrent, keyExportCurrent) },
                { XTarget.LayoutsGroup, tree },
                { XTarget.LayoutsLayout, Keys(keyActivate, keyCopy, keyDuplicate, keyRename, keyDelete, keyExport) },
                { XTarget.LayoutsLayoutReadOnly, Keys(keyActivate, keyCopy, keyCopyReadOnlyPasteMaster, keyExport) },
                { XTarget.LayoutsNone, tree },
                { XTarget.RecycleBinRootOfProjects, tree | Keys(keyDeleteAll) },
                { XTarget.RecycleBinProject, tree | Keys(keyDeleteAll) },
                { XTarget.RecycleBinWorkspace, recycled },
                { XTarget.RecycleBinGroup, recycled },
                { XTarget.RecycleBinMeasurement, recycled },
                { XTarget.RecycleBinMode, recycled },
                { XTarget.RecycleBinGeometry, recycled },
                { XTarget.RecycleBinLayout, recycled },
                { XTarget.RecycleBinSetup, recycled },
                { XTarget.RecycleBinRecorderGroup, recycled },
                { XTarget.RecycleBinRecorder, recycled },
                { XTarget.RecycleBinGPSTracks, recycled },
                { XTarget.RecycleBinNone, tree },
                { XTarget.ListViewMeasurements, showMeasurement | Keys(keyCut, keyCopy, keyRename, keyDelete, keyRestore, keyDumpToFile) },
                { XTarget.ListViewMeasurementsViewer, Keys(keyShow, keyShowMeasurementsEditor) },
                { XTarget.ListViewMeasurementsTimeRecording, showMeasurement | Keys(keyCut, keyCopy, keyRename, keyDelete, keyRestore, keyDumpToFile, keyMakeRecording) },
                { XTarget.ListViewModes, showMode | Keys(keyCopy, keyRename, keyDelete, keyRestore) },
                { XTarget.ListViewGeometries, Keys(keyShow, keyShowAnimation, keyEdit, keyCopy, keyRename, keyDelete, keyRestore) },
                { XTarget.ListViewSetups, Keys(keyActivate, keyCopy, keyRename, keyDelete, keyRestore, keyExport) },
                { XTarget.ListViewLayouts, Keys(keyActivate, keyCopy, keyRename, keyDelete, keyRestore, keyExport) },
                { XTarget.ListViewRecorders, recorder | Keys(keyRemoveRecorderLink, keyRestore) },
                { XTarget.ListViewRecorderChannels, showRecorder | Keys(keyCopy) },
                { XTarget.ListViewGpsTracks, showGps | Keys(keyExportToGpx, keyRename, keyDelete, keyRestore) },
                // In the recycle bin only the recycle bin items stay; elsewhere they go.
                { XTarget.ListViewRemoveItemsNotUsedWithRecycleBin, recycled },
                { XTarget.ListViewRemoveItemsUsedWithRecycleBin, all & ~Keys(keyRestore, keyDeleteAll) },
                // Items whose action is not written yet.
                { XTarget.NotImplementedItemsInvisible, all & ~Keys(keyOpen, keyLoad, keySave, keyTest03, keyGroupByPropertyValue) },
                { XTarget.NotAllowdInReadOnlyContext, all & ~Keys(keyCut, keyPaste, keyRename, keyDelete, keyDeleteAll, keyRestore, keyAddWorkspace, keyAddLinkToRecording, keyImportToWorkspace, keyMakeRecording, keyActivate) },
            };

            // For each panel and table the items for master rows [0] and read-only rows [1].
            BigInteger Of(XTarget target) => XCMIFlags[target] & XCMIFlags[XTarget.NotImplementedItemsInvisible];
            // Slot 0 holds the items for master rows and slot 1 those for read-only rows. Both
            // slots drop the items hidden as not implemented, and slot 1 also drops the items not
            // allowed in a read-only context. Example: the WorkspacesProject master slot is tree
            // plus AddWorkspace, AddLinkToRecording, Paste and ReportProject, because keySave is
            // cleared as not implemented.
            BigInteger[] Pair(XTarget master, XTarget readOnly) => new[] { Of(master), Of(readOnly) & XCMIFlags[XTarget.NotAllowdInReadOnlyContext] };
            // With one target for both slots, the read-only slot is still cut down by the
            // read-only mask. Example: for WorkspacesWorkspace the read-only slot loses
            // ImportToWorkspace, AddLinkToRecording, MakeRecording, Cut, Paste, Rename and Delete.
            // It keeps Copy, Duplicate, the show and group-by items and DumpToFile.
            // GroupByPropertyValue is gone from both slots as not implemented.
            BigInteger[] Same(XTarget target) => Pair(target, target);
            // Maps a panel to a table and then to the [master, read-only] pair. A panel or table
            // not listed has no entry. In the workspaces panel, _SubWorkspace rows take the
            // measurement items and Geometries rows take the geometry items of the geometries
            // panel. Each list-view panel knows one table only.
            MenuItemsVisible = new Dictionary<TabPagePanel, IDictionary<Table, BigInteger[]>>
            {
                { TabPagePanel.ProjectWorkspaces, new Dictionary<Table, BigInteger[]>
                    {
                        { Table.RootOfProjects, Same(XTarget.WorkspacesRootOfProjects) },
                        { Table.Projects, Pair(XTarget.WorkspacesProject, XTarget.WorkspacesProjectReadOnly) },
                        { Table.Workspaces, Same(XTarget.WorkspacesWorkspace) },
                        { Table._SubWorkspace, Same(XTarget.WorkspacesMeasurement) },
                        { Table._Groups, Same(XTarget.WorkspacesGroup) },
                        { Table.Measurements, Same(XTarget.WorkspacesMeasurement) },
                        { Table.Modes, Same(XTarget.WorkspacesMode) },
                        { Table.Geometries, Same(XTarget.GeometriesGeometry) },
                        { Table.WorkspacesRecorderGroup, Same(XTarget.WorkspacesRecorderGroup) },
                        { Table.Recorders, Same(XTarget.WorkspacesRecorder) },
                        { Table.RecorderChannels, Same(XTarget.WorkspacesRecorderChannel) },
                        { Table.GPSTracks, Same(XTarget.WorkspacesGPSTracks) },
                        { Table.None, Same(XTarget.WorkspacesNone) },
                    } },
                { TabPagePanel.ProjectGeometries, new Dictionary<Table, BigInteger[]>
                    {
                        { Table.RootOfProjects, Same(XTarget.GeometriesRootOfProjects) },
                        { Table.Projects, Same(XTarget.GeometriesProject) },
                        { Table.Geometries, Pair(XTarget.GeometriesGeometry, XTarget.GeometriesGeometryReadOnly) },
                        { Table.None, Same(XTarget.GeometriesNone) },
                    } },
                { TabPagePanel.ProjectSetups, new Dictionary<Table, BigInteger[]>
                    {
                        { Table.RootOfProjects, Same(XTarget.SetupsRootOfProjects) },
                        { Table.Projects, Same(XTarget.SetupsProject) },
                        { Table.Setups, Pair(XTarget.SetupsSetup, XTarget.SetupsSetupReadOnly) },
                        { Table.None, Same(XTarget.SetupsNone) },
                    } },
                { TabPagePanel.ProjectLayouts, new Dictionary<Table, BigInteger[]>
                    {
                        { Table.RootOfProjects, Same(XTarget.LayoutsRootOfProjects) },
                        { Table.Projects, Same(XTarget.LayoutsProject) },
                        { Table._Groups, Same(XTarget.LayoutsGroup) },
                        { Table.Layouts, Pair(XTarget.LayoutsLayout, XTarget.LayoutsLayoutReadOnly) },
                        { Table.None, Same(XTarget.LayoutsNone) },
                    } },
                { TabPagePanel.RecycleBin, new Dictionary<Table, BigInteger[]>
                    {
                        { Table.RootOfProjects, Same(XTarget.RecycleBinRootOfProjects) },
                        { Table.Projects, Same(XTarget.RecycleBinProject) },
                        { Table.Workspaces, Same(XTarget.RecycleBinWorkspace) },
                        { Table.XWorkspacesDeleted, Same(XTarget.RecycleBinWorkspace) },
                        { Table._SubWorkspace, Same(XTarget.RecycleBinGroup) },
                        { Table._Groups, Same(XTarget.RecycleBinGroup) },
                        { Table.Measurements, Same(XTarget.RecycleBinMeasurement) },
                        { Table.Modes, Same(XTarget.RecycleBinMode) },
                        { Table.Geometries, Same(XTarget.RecycleBinGeometry) },
                        { Table.Layouts, Same(XTarget.RecycleBinLayout) },
                        { Table.Setups, Same(XTarget.RecycleBinSetup) },
                        { Table.RecycleBinRecorderGroup, Same(XTarget.RecycleBinRecorderGroup) },
                        { Table.Recorders, Same(XTarget.RecycleBinRecorder) },
                        { Table.GPSTracks, Same(XTarget.RecycleBinGPSTracks) },
                        { Table.None, Same(XTarget.RecycleBinNone) },
                    } },
                { TabPagePanel.Measurements, new Dictionary<Table, BigInteger[]> { { Table.Measurements, Same(XTarget.ListViewMeasurements) } } },
                { TabPagePanel.Modes, new Dictionary<Table, BigInteger[]> { { Table.Modes, Same(XTarget.ListViewModes) } } },
                { TabPagePanel.Recorders, new Dictionary<Table, BigInteger[]> { { Table.Recorders, Same(XTarget.ListViewRecorders) } } },
                { TabPagePanel.RecorderChannels, new Dictionary<Table, BigInteger[]> { { Table.RecorderChannels, Same(XTarget.ListViewRecorderChannels) } } },
                { TabPagePanel.Geometries, new Dictionary<Table, BigInteger[]> { { Table.Geometries, Same(XTarget.ListViewGeometries) } } },
                { TabPagePanel.Setups, new Dictionary<Table, BigInteger[]> { { Table.Setups, Same(XTarget.ListViewSetups) } } },
                { TabPagePanel.Layouts, new Dictionary<Table, BigInteger[]> { { Table.Layouts, Same(XTarget.ListViewLayouts) } } },
                { TabPagePanel.ProjectGpsTracks, new Dictionary<Table, BigInteger[]> { { Table.GPSTracks, Same(XTarget.ListViewGpsTracks) } } },
            };

            // Puts the action under Table.__NotDefined alone.
            Dictionary<Table, DelegateContextMenuItem> Any(DelegateContextMenuItem action) => new Dictionary<Table, DelegateContextMenuItem> { { Table.__NotDefined, action } };
            // Maps an item bit to a table and then to an action. Entries built with Any hold only
            // Table.__NotDefined. Import, SaveCurrent, Export and ExportCurrent have only
            // per-table entries and none under __NotDefined. keyShow and keyGroupBy have no entry;
            // only their children do. keyRemoveRecorderLink runs the same ActionDelete as
            // keyDelete.
            ActionContextMenuItem = new Dictionary<BigInteger, Dictionary<Table, DelegateContextMenuItem>>
            {
                { keyNew, new Dictionary<Table, DelegateContextMenuItem> { { Table.__NotDefined, ActionNew }, { Table.Projects, ActionNew }, { Table.Setups, ActionNewSetups }, { Table.Layouts, ActionNewLayouts } } },
                { keyOpen, Any(ActionOpen) },
                { keyLoad, Any(ActionLoad) },
                { keyImport, new Dictionary<Table, DelegateContextMenuItem> { { Table.Setups, ActionImportSetups }, { Table.Layouts, ActionImportLayouts } } },
                { keyImportToWorkspace, Any(ActionImportToWorkspace) },
                { keyAddWorkspace, Any(ActionAddWorkspace) },
                { keyAddLinkToRecording, Any(ActionAddRecorders) },
                { keyAddDocument, Any(ActionAddDocument) },
                { keyMakeRecording, Any(ActionMakeRecording) },
                { keyShowChart, Any(ActionShowChart) },
                { keyShowWaterfall, Any(ActionShowWaterfall) },
                { keyShowAnimation, Any(ActionShowAnimation) },
                { keyShowModes, Any(ActionShowModes) },
                { keyShowColorMapping, Any(ActionShowColorMapping) },
                { keyShowModeProperties, Any(ActionShowModePropertiesViewer) },
                { keyShowMeasurementsEditor, Any(ActionShowMeasurementsEditor) },
                { keyShowGpsTracks, Any(ActionShowGpsTracks) },
                { keyShowGpsPositions, Any(ActionShowGpsPositions) },
                { keyEdit, Any(ActionEditGeometry) },
                { keyActivate, new Dictionary<Table, DelegateContextMenuItem> { { Table.__NotDefined, ActionActivate }, { Table.Setups, ActionActivateSetups }, { Table.Layouts, ActionActivateLayout } } },
                { keyProcessSetup, Any(ActionRecordersProcessSetup) },
                { keyProcessExecute, Any(ActionRecordersProcessExecute) },
                { keyRPMExtractor, Any(ActionRecordersRPMExtractor) },
                { keyCut, Any(ActionCut) },
                { keyCopy, Any(ActionCopy) },
                { keyPaste, Any(ActionPaste) },
                { keyCopyReadOnlyPasteMaster, Any(ActionCopyReadOnlyPasteMaster) },
                { keyDuplicate, Any(ActionDuplicate) },
                { keyRename, Any(ActionRename) },
                { keyDelete, new Dictionary<Table, DelegateContextMenuItem> { { Table.__NotDefined, ActionDelete }, { Table.Setups, ActionDeleteSetup } } },
                { keyDeleteAll, Any(ActionDeleteAll) },
                { keyRestore, Any(ActionRestore) },
                { keyRemoveRecorderLink, Any(ActionDelete) },
                { keyGroupByName, Any(ActionGroupByName) },
                { keyGroupByFunctionType, Any(ActionGroupByFunctionType) },
                { keyGroupByResponse, Any(ActionGroupByResponse) },
                { keyGroupByResponseChannel, Any(ActionGroupByResponseChannel) },
                { keyGroupByReference, Any(ActionGroupByReference) },
                { keyGroupByReferenceChannel, Any(ActionGroupByReferenceChannel) },
                { keyGroupByMeasurementTime, Any(ActionGroupByMeasurementTime) },
                { keyGroupByUserId, Any(ActionGroupByUserId) },
                { keyGroupByZ, Any(ActionGroupByZ) },
                { keyGroupByPropertyValue, Any(ActionGroupByPropertyValue) },
                { keyUngroup, Any(ActionUngroup) },
                { keyExpandAll, Any(ActionExpandAll) },
                { keyCollapseAll, Any(ActionCollapseAll) },
                { keyRefresh, Any(ActionRefresh) },
                { keySave, Any(ActionSave) },
                { keySaveCurrent, new Dictionary<Table, DelegateContextMenuItem> { { Table.Setups, ActionSaveCurrentSetup }, { Table.Layouts, ActionSaveCurrentLayout }, { Table.Projects, ActionSaveCurrent } } },
                { keyExport, new Dictionary<Table, DelegateContextMenuItem> { { Table.Setups, ActionExportSelectedSetup }, { Table.Layouts, ActionExportSelectedLayout } } },
                { keyExportCurrent, new Dictionary<Table, DelegateContextMenuItem> { { Table.Setups, ActionExportCurrentSetup }, { Table.Layouts, ActionExportCurrentLayout }, { Table.Projects, ActionExportCurrent } } },
                { keyExportToFile, Any(ActionRecordersExportToFile) },
                { keyExportToGpx, Any(ActionExportToGpxFile) },
                { keyDumpToFile, Any(ActionDumpToFile) },
                { keyCreateOverviewFile, Any(ActionCreateOverviewFiles) },
                { keyDeleteOverviewFile, Any(ActionDeleteOverviewFiles) },
                { keyReportProject, Any(ActionReportProject) },
                { keyReportWorkspace, Any(ActionReportWorkspace) },
                { keyReportSetup, Any(ActionReportSetup) },
                { keyClose, new Dictionary<Table, DelegateContextMenuItem> { { Table.__NotDefined, ActionCloseReadOnlyProject }, { Table.Projects, ActionCloseReadOnlyProject } } },
                { keyTest03, Any(ActionTest03) },
            };

            // The commands the project command component carries out for the setups and layouts.
            var setups = new Dictionary<BigInteger, int>
            {
                { keyNew, (int)EventAction.SetupNew }, { keyImport, (int)EventAction.SetupImport }, { keyExport, (int)EventAction.SetupExportSelected },
                { keyExportCurrent, (int)EventAction.SetupExportCurrent }, { keySaveCurrent, (int)EventAction.SetupSaveAsDefault },
            };
            var layouts = new Dictionary<BigInteger, int>
            {
                { keyNew, (int)EventAction.LayoutNew }, { keyImport, (int)EventAction.LayoutImport }, { keyExport, (int)EventAction.LayoutExportSelected },
                { keyExportCurrent, (int)EventAction.LayoutExportCurrent }, { keySaveAsDefault, (int)EventAction.LayoutSaveAsDefault },
            };
            // Several panels share one setups or layouts dictionary instance, so a change made
            // through one panel's entry shows in all of them.
            ActionTabsPage = new Dictionary<TabPagePanel, IDictionary<BigInteger, int>>
            {
                { TabPagePanel.ProjectSetups, setups }, { TabPagePanel.Setups, setups },
                { TabPagePanel.ProjectLayouts, layouts }, { TabPagePanel.Layouts, layouts }, { TabPagePanel.TabPageLayouts, layouts },
            };

            // Maps a menu bit to the stored grouping value. keyGroupByPropertyValue has no entry
            // here.
            MapToGroupByValue = new Dictionary<BigInteger, long>
            {
                { keyGroupByFunctionType, (long)ProjectBrowserWorkspaceGrouping.keyGroupByFunctionType },
                { keyGroupByReference, (long)ProjectBrowserWorkspaceGrouping.keyGroupByReference },
                { keyGroupByReferenceChannel, (long)ProjectBrowserWorkspaceGrouping.keyGroupByReferenceChannel },
                { keyGroupByResponse, (long)ProjectBrowserWorkspaceGrouping.keyGroupByResponse },
                { keyGroupByResponseChannel, (long)ProjectBrowserWorkspaceGrouping.keyGroupByResponseChannel },
                { keyGroupByMeasurementTime, (long)ProjectBrowserWorkspaceGrouping.keyGroupByMeasurementTime },
                { keyGroupByName, (long)ProjectBrowserWorkspaceGrouping.keyGroupByName },
                { keyGroupByUserId, (long)ProjectBrowserWorkspaceGrouping.keyGroupByUserId },
                { keyGroupByZ, (long)ProjectBrowserWorkspaceGrouping.keyGroupByZ },
            };
            // Maps a grouping value to the Measurements column name, which is taken from the enum
            // member name by ToString. Renaming the member changes the column looked up.
            GroupByColumnName = new Dictionary<long, string>
            {
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByFunctionType, MeasurementsColumns._FunctionType.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByReference, MeasurementsColumns._Reference.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByReferenceChannel, MeasurementsColumns._ReferenceChannel.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByResponse, MeasurementsColumns._Response.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByResponseChannel, MeasurementsColumns._ResponseChannel.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByMeasurementTime, MeasurementsColumns._MeasurementTime.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByName, MeasurementsColumns._Name.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByUserId, MeasurementsColumns._UserId.ToString() },
                { (long)ProjectBrowserWorkspaceGrouping.keyGroupByZ, MeasurementsColumns._Z.ToString() },
            };
            // Older project files store the grouping as 1 (function type) to 9 (Z).
            GroupByValueOldMin1 = 1;
            GroupByValueOldMax1 = 9;
            // The current values start at the value of the function-type grouping, the counterpart
            // of old value 1.
            GroupByValueNewMin1 = (long)ProjectBrowserWorkspaceGrouping.keyGroupByFunctionType;

            // Dragged table -> tables it may be dropped on.
            var inWorkspace = new List<string> { Table.Workspaces.ToString(), Table._SubWorkspace.ToString(), Table._Groups.ToString() };
            var inProject = new List<string> { Table.Projects.ToString() };
            // Both the dragged table and its drop targets are Table member names as strings, so
            // renaming a Table member changes the name looked up. Measurements, modes, recorders
            // and GPS tracks drop on a workspace, subworkspace or group. Workspaces, geometries,
            // setups and layouts drop only on a project.
            var relations = new Dictionary<string, List<string>>
            {
                { Table.Measurements.ToString(), inWorkspace },
                { Table.Modes.ToString(), inWorkspace },
                { Table.Recorders.ToString(), inWorkspace },
                { Table.GPSTracks.ToString(), inWorkspace },
                { Table.Workspaces.ToString(), inProject },
                { Table.Geometries.ToString(), inProject },
                { Table.Setups.ToString(), inProject },
                { Table.Layouts.ToString(), inProject },
            };
            // DragSource.None gets an empty map, so nothing dragged from it has a drop target. The
            // other three sources share the same relations instance.
            DragSourceDropSinkRelations_ = new Dictionary<DragSource, Dictionary<string, List<string>>>
            {
                { DragSource.None, new Dictionary<string, List<string>>() },
                { DragSource.TreeView, relations },
                { DragSource.ListView, relations },
                { DragSource.Extern, relations },
            };

            HeaderCheckState = new Dictionary<CheckState, string> { { CheckState.Checked, "[x]" }, { CheckState.Unchecked, "[ ]" }, { CheckState.Indeterminate, "[-]" } };

            // Builds the (section, action) key used by the four tables below. A lookup matches
            // only when both parts match, and the same pair twice in one table throws during
            // initialization.
            KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType> On(ProjectBrowserSectionType section, ProjectBrowserActionType action) => new KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>(section, action);
            // Several requests share a handler. Create and Open both run
            // ActionProjectNewOpenMaster. SaveAndRefresh on the project and Reset on the working
            // data set both run ActionProjectSaveAndRefresh.
            Actions_ = new Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, DelegateProjectAction>
            {
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.New), ActionProjectNew },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Create), ActionProjectNewOpenMaster },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Open), ActionProjectNewOpenMaster },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.AddAsReadOnly), ActionProjectAddAsReadOnly },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Close), ActionClose },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.CloseAll), ActionProjectCloseAll },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.CloseAllButMaster), ActionProjectCloseAllButMaster },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.CloseReadOnlyProject), ActionProjectCloseReadOnly },
                { On(ProjectBrowserSectionType.eWorkspaceReadOnly, ProjectBrowserActionType.Close), ActionProjectCloseReadOnly },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Save), ActionProjectSave },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.SaveAs), ActionProjectSaveAs },
                { On(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.SaveAs), ActionProjectSaveAs },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Import), ActionProjectImport },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Export), ActionProjectExport },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.SaveAndRefresh), ActionProjectSaveAndRefresh },
                { On(ProjectBrowserSectionType.eWorkingProjectDataSet, ProjectBrowserActionType.Reset), ActionProjectSaveAndRefresh },
                { On(ProjectBrowserSectionType.eProject, ProjectBrowserActionType.Persistency), ActionProjectPersistency },
                { On(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Add), ActionWorkspaceNew },
                { On(ProjectBrowserSectionType.eTabControlProject, ProjectBrowserActionType.Close), ActionCloseTabControlProject },
            };
            // Each request gives the handler and the panel it concerns. Insert and AddedRecorders
            // on recorders run the same handler.
            RefreshActions_ = new Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, Tuple<DelegateRefreshActivity, TabPagePanel>>
            {
                { On(ProjectBrowserSectionType.eAll, ProjectBrowserActionType.Refresh), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionRefresh, TabPagePanel.ProjectWorkspaces) },
                { On(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Refresh), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionRefreshWorkspace, TabPagePanel.Measurements) },
                { On(ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Added), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedWorkspaceWithMeasurementsOrAddedMeasurementsToWorkspace, TabPagePanel.ProjectWorkspaces) },
                { On(ProjectBrowserSectionType.eMeasurements, ProjectBrowserActionType.Added), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedMeasurements, TabPagePanel.ProjectWorkspaces) },
                { On(ProjectBrowserSectionType.eMeasurement, ProjectBrowserActionType.Refresh), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionRefreshMeasurement, TabPagePanel.Measurements) },
                { On(ProjectBrowserSectionType.eMeasurement, ProjectBrowserActionType.Delete), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionDeleteMeasurement, TabPagePanel.Measurements) },
                { On(ProjectBrowserSectionType.eGeometries, ProjectBrowserActionType.Added), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ProjectActionAddedGeometries, TabPagePanel.ProjectGeometries) },
                { On(ProjectBrowserSectionType.eModes, ProjectBrowserActionType.Added), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedModes, TabPagePanel.ProjectWorkspaces) },
                { On(ProjectBrowserSectionType.eSetups, ProjectBrowserActionType.Refresh), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedSetups, TabPagePanel.ProjectSetups) },
                { On(ProjectBrowserSectionType.eLayouts, ProjectBrowserActionType.Refresh), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedLayouts, TabPagePanel.ProjectLayouts) },
                { On(ProjectBrowserSectionType.eLayouts, ProjectBrowserActionType.RefreshAndActivateCellEditing), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedLayoutsAndActivateCellEditing, TabPagePanel.ProjectLayouts) },
                { On(ProjectBrowserSectionType.eRecorders, ProjectBrowserActionType.Insert), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedRecorders, TabPagePanel.ProjectWorkspaces) },
                { On(ProjectBrowserSectionType.eRecorders, ProjectBrowserActionType.AddedRecorders), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionAddedRecorders, TabPagePanel.ProjectWorkspaces) },
                { On(ProjectBrowserSectionType.eRecorders, ProjectBrowserActionType.Refresh), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionRefresh, TabPagePanel.ProjectWorkspaces) },
                { On(ProjectBrowserSectionType.eWorkspaces, ProjectBrowserActionType.Refresh), Tuple.Create<DelegateRefreshActivity, TabPagePanel>(ActionRefreshWorkspace, TabPagePanel.Measurements) },
            };
            AddDataRowsActions_ = new Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, Action<DataSet>>
            {
                { On(ProjectBrowserSectionType.eMode, ProjectBrowserActionType.AddDataRows), ActionAddModes },
            };
            AddExternalDataActions_ = new Dictionary<KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>, Action<string, lorbeVio.CNetWorkspace>>
            {
                { On(ProjectBrowserSectionType.eAll, ProjectBrowserActionType.DragAndDropExtern), ActionAddExternalMeasurements },
            };

            // These fields are static and so are shared by every instance of the form.
            sw = new Stopwatch();
            GroupsPresent = new Dictionary<KeyValuePair<string, string>, List<DataRow>>();
            TabControlProjects = new Dictionary<string, object>();
            lockObject = new object();
            previewCreationLock = new object();
            // Lazy in its default thread-safe mode builds exactly one form, on the first read of
            // Value, not when this constructor runs.
            Instance_ = new Lazy<ProjectBrowserForm>(() => new ProjectBrowserForm());
        }
    }
}
