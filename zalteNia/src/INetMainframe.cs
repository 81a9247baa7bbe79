/*
 * Dispatch contract for the application's main window. It creates, attaches and closes viewer
 * pages for a manager, and exposes the form, toolbars and menus. It switches menu and toolbar
 * items on or off, drives the progress bar and the source and overload panels, and carries
 * page-created and page-closed event objects. It also holds the tabbed setup toolbar, the
 * docking-pane manager and the tab window map.
 */
using System;
using XtremeCommandBars;
using XtremeDockingPane;
using AxXtremeDockingPane;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;


namespace zalteNia
{
	[ComVisible(true)]
	[Guid("BD67F0D8-D2CA-4304-9E2E-E8E10D712889"), 
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetMainframe
	{
		/// <summary>
		/// The page is sized by iRows and iColumns and hosts the component named by progId;
		/// ctrlType defaults to Unknown when omitted.
		/// </summary>
		IComponentInterface AddPage(INetManager manager, int iRows, int iColumns, string progId, eControlType ctrlType = eControlType.Unknown);
		/// <summary>
		/// Adds to an existing page identified by pageId; adding type defaults to None.
		/// </summary>
		IComponentInterface SetChildPage(int pageId, INetManager manager, int iRows, int iColumns, string progId, eViewerAddingType addingType = eViewerAddingType.None);
		/// <summary>
		/// Looks up a page by component name and returns its int id, the same type SetChildPage
		/// expects as pageId.
		/// </summary>
		int GetPageId(string componentName);

		bool ClosePage(INetManager manager, int pageHandle);
		bool CloseAllPanels();
		bool AlertPageCreated(eControlType ctrType);

		Form Window { get; }
		TabToolBar TabSetupToolbar { get; set; }

		INetMainframeToolbars Toolbars { get; }
		INetMainFrameMenus Menus { get; }

		void EnableMenuItem(string strCategory, bool bEnable);
		void DisableUnlicensedFeaturesInMenusAndToolbars(INetManager manager);
		void EnableOtherButtons(bool bEnable);
		void CheckMenuItem(string strCategory, bool bEnable);
		void SetProgressBarValue(int value);
		void ResetProgress();
        INetPageViewerPageCreatedEvent PageCreatedEvent { get; set; }

        INetPageViewerPageClosedEvent PageClosedEvent { get; set; }

        INetMainframePagesManager ViewersManager { get; }

        void UpdateSourcePanel(int sourceChannel, float sourceFrequnecy);

        void ResetOverloadWindow();

        /// <summary>
        /// Check if the actual throughput sequencer is running
        /// </summary>
        bool IsThroughputSequencerRunning { get; }

        eViewerAddingType AddingType { get; set; }

        /// <summary>
        /// Gets the tabbedToolbar names used in the setup
        /// </summary>
        /// <returns>The tabbed toolbar names as “;” seperated string</returns>
        string GetTabbedSetupFeatures();
        IFormRpm RpmForm { get; }
        /// <summary>
        /// This property is typed as the ActiveX docking-pane wrapper rather than a plain object,
        /// which ties this contract to that control library.
        /// </summary>
        AxDockingPane MainDockingPaneManager { get; set; }
        /// <summary>
        /// Keyed by string; each entry bundles a toolbar GUID, a context-tab GUID, a context id and
        /// a tab index in a named tuple. The setter lets callers replace the whole dictionary.
        /// </summary>
        System.Collections.Generic.Dictionary<string, (string toolbarGUID, string contextTabGUID, int contextId, int tabIndex)> TabWindows { get; set; }

    }
}
