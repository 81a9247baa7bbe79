/*
 * Dispatch contract for the central application manager that components talk to. It answers
 * license checks and holds the working project, user folders, acquisition automation, default
 * setup, main frame, loaded components and panes. It routes manager events to one component, to
 * all components or to the main form. It also opens and saves layouts, switches and configures
 * setups, manages listeners for acquisition, node and RPM events, and pushes measurements,
 * geometries, modes and recorders into main-frame viewers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("2A4F8D9A-9C11-4f05-922C-86DF8F194175"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetManager
	{
		INetLicensing Licenses { get; }
		/// <summary>
		/// IsLicensed takes a numeric feature id, while the acquisition and post-processing checks
		/// take no id.
		/// </summary>
		bool IsLicensed(int iFeature);

        bool IsAcquisitionLicensed();
        bool IsPostProcessingLicensed();

        INetProjectWatcher WorkingProject { get; }
        INetProjectWatcher UserProgramDirectory { get; }
        INetProjectWatcher UserAddinsDirectory { get; }

        INetAcquisitionAutomation Acquisition { get; }
        INetSetup DefaultSetup { get; set; }
		INetMainframe Mainframe { get; set; }
		INetModules Components { get; }
		/// <summary>
		/// The second overload takes the same progId and visibility plus four extra string
		/// arguments.
		/// </summary>
		IComponentInterface CreateComponent(string strProgId, bool visible);
		IComponentInterface CreateComponent(string strProgId, bool visible, string arg1, string arg2, string arg3, string arg4);

		bool ClosePage(int PanehWnd);

		/// <summary>
		/// SendEvent targets the component with the given progId, while SendAll and SendToFrmMain
		/// take no target. All three carry ten ref object slots, so a receiver can write results
		/// back into the caller's variables.
		/// </summary>
		bool SendEvent(string strProgId, ManagerEvent managerEvent, ref object varEvent1, ref object varEvent2, ref object varEvent3, ref object varEvent4, ref object varEvent5, ref object varEvent6, ref object varEvent7, ref object varEvent8, ref object varEvent9, ref object varEvent10);
		bool SendAll(ManagerEvent managerEvent, ref object varEvent1, ref object varEvent2, ref object IEventParameter, ref object varEvent4, ref object varEvent5, ref object varEvent6, ref object varEvent7, ref object varEvent8, ref object varEvent9, ref object varEvent10);
		bool SendToFrmMain(ManagerEvent managerEvent, ref object varEvent1, ref object varEvent2, ref object IEventParameter, ref object varEvent4, ref object varEvent5, ref object varEvent6, ref object varEvent7, ref object varEvent8, ref object varEvent9, ref object varEvent10);

		int hWnd { get; set; }
		INetPanes Panes { get; }

		bool UpdateAcquisition();
		/// <summary>
		/// Only SharedNameWriter and UpdateProjectBrowser are required. invokeReadSharedMemory
		/// defaults to true and bypassInitAcquisition to false, and these defaults are compiled
		/// into callers that omit them.
		/// </summary>
		bool UpdateDefaultSetup(string SharedNameWriter, bool UpdateProjectBrowser, bool invokeReadSharedMemory = true, bool bypassInitAcquisition = false);
        bool UpdateViewersDefaultSetup();
        bool ActivateDefaultSetup(string SetupId, bool UpdateProjectBrowser, string Database, string ProgId, bool bypassInitAcquisition);

		/// <summary>
		/// nPaneId defaults to -1 for LayoutOpen, while LayoutSave requires it.
		/// </summary>
		bool LayoutOpen(eLayoutOptions layoutOptions, eLayoutFlags layoutFlags, string strFilename, int nPaneId = -1 );
		bool LayoutSave(eLayoutOptions layoutOptions, eLayoutFlags layoutFlags, string strFilename, int nPaneId);
		/// <summary>
		/// All three strings default to empty, so callers may pass any subset by name.
		/// </summary>
		string LoadLayoutFromCurrentProject(string strDatabase = "", string strLayoutName = "", string strXMLFileName = "");

		/// <summary>
		/// The string parameters come in the reverse order of LoadLayoutFromCurrentProject's, so
		/// positional calls must not be copied between the two; leaving the flags out gives bAdd
		/// false and bEdit true.
		/// </summary>
		void SaveCurrentLayoutToProject(string xmlFile = "", string strLayoutName = "", string strDatabase = "", bool bAdd = false, bool bEdit = true);

		string LogfilePath {get; set;}

		void	DropAllTablesReferenceDatabase();
		bool RetrieveOnlineSavedMeasurementsNeededByExternalTool { get; set; }

        /// <summary>
        /// Listener registration takes the listener as a plain object, and each Add call here has a
        /// matching Remove call that takes the same type.
        /// </summary>
        void AddAcquisitionButtonEnabledChanged(Object classAsObject);
        void RemoveAcquisitionButtonEnabledChanged(Object classAsObject);
        void AddNodeControlEvent(Object classAsObject);
        void RemoveNodeControlEvent(Object classAsObject);
        void InvokeAcquisitionButtonsEvent(string buttonName, bool enabled);
        void InvokeNodeControlEvent(int status);

        INetMainframeToolbars Toolbars { get; }
		INetMainFrameMenus Menus { get; }
        void InitializeRpmForm();
        void SendActionStatus(INetActionStatusInfo info);
        void SendAveragesStatus(INetAveragesInfo info);
        void ShowTriggeringPane(bool visible);
        /// <summary>
        /// The RPM listener pair follows the same add/remove shape with a plain object argument.
        /// </summary>
        void AddCurrentRpmsChangedEvent(object classAsObject);
        void RemoveCurrentRpmsChangedEvent(object classAsObject);
        void ResetOverloadWindow();
        IUnManagedSetupSqLiteWrapper UnManagedSetupSqLiteWrapper { get; }
        bool IsActionStatusHandlerSilent { get; set; }
        bool UpdateSetupPages();
        /// <summary>
        /// Acquisition started and stopped each have add, remove and invoke members, with the add
        /// and remove calls taking plain objects like the button and node events.
        /// </summary>
        void InvokeAcquisitionStarted();
        void RemoveAcquisitionStartedEvent(object classAsObject);
        void AddAcquisitionStartedEvent(object classAsObject);
        void InvokeAcquisitionStopped();
        void RemoveAcquisitionStoppedEvent(object classAsObject);
        void AddAcquisitionStoppedEvent(object classAsObject);
        /// <summary>
        /// blockMainWindowHandler defaults to false when omitted.
        /// </summary>
        bool ConfigureAcquisitionProcesses(bool blockMainWindowHandler = false);
        bool LoadDefaultSetup(string SetupId);

        /// <summary>
        /// To be called from outside, to configure the DefaultSetup when no switching is needed
        /// </summary>
        bool ConfigureDefaultSetup(string databaseFilename, string projectId, ref string setupId);

        eControlType IsViewersType(string componentprogId);
        
        void CleanViewerHoster();
        /// <summary>
        /// Request to close all the children windows except the pages
        /// e.g viewers
        /// </summary>
        void CloseComponentProjectWindows();

        bool AcquisitionIsRunning { get; }
        
        bool TabExists(int id);

        /// <summary>
        /// This dictionary has the same tuple-valued type as the main frame's TabWindows, but it is
        /// get-only here.
        /// </summary>
        System.Collections.Generic.Dictionary<string, (string toolbarGUID, string contextTabGUID, int contextId, int tabIndex)> TabWindows { get; }
        bool EnableTabbedToolbars { get; set; }

        bool IsAnalyzerViewer { get; set; }

        /// <summary>
        /// 	Updates mainframe's DofBrowser, view layout and setup file user interface with new measurements
        /// </summary>
        /// <param name="cMeasurements"></param>
        /// <returns></returns>
        bool ShowMeasurementsInMainframeViewer(INetSqLiteCollection cMeasurements);

        /// <summary>
        /// Updates mainframe's dof geometry panel
        /// </summary>
        /// <param name="geometryId"></param>
        /// <param name="projectId"></param>
        /// <returns></returns>
        bool ShowGeometriesInMainframeViewer(string geometryId, string projectId);

        /// <summary>
        /// Modes come as a list of ids together with a workspace and a database, while recorders
        /// come as a SQLite collection.
        /// </summary>
        bool ShowModesInMainframeViewer(List<string> modeIds, string workspaceId, string database);
        bool ShowRecordersInMainframeViewer(INetSqLiteCollection recorderChannels);
        bool ConfigureSetup(string databaseFilename, string projectId, string setupId);

        void UpdateNodesInfoPanel(string node);

        /// <summary>
        /// The answer depends on both a device name and a bus number.
        /// </summary>
        bool IsCanDeviceFDCapable(string deviceName, int busNumber);
        void ProjectBrowserTaskPanelVisible(bool status);
        bool StartButtonInExternalTool { get; set; }
        bool ExclusiveSetupHandling { get; set; }
        bool ToolUsesAcquisition { get; set; }
        bool AcquistionStartedByExternalTool { get; set; }
        string AsyncEventWorkingPath { get; }
        void UpdateViewersDofs();
        bool IsDockPaneViewerTypes(string id);
    }
}
