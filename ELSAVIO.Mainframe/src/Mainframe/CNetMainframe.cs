/*
 * Holds the main form and its command bars, and builds the menus wrapper and the pages manager
 * from them in the constructor. The pages manager gets this object back and reads
 * MainDockingPaneManager from it whenever it creates or saves panes, so that property can be set
 * after construction. Page operations (add, child page, lookup, close, alerts) go straight to the
 * pages manager. Menu enable and check calls go through the menus wrapper's menu control and do
 * nothing until it is set. Members that reach into the form work only when it is a FrmMainViewer,
 * and otherwise give null, false or nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxXtremeCommandBars;
using AxXtremeDockingPane;
using XtremeCommandBars;
using ELSAVIO.Common.Enums;
using zalteNia;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// The viewer's main window as the manager sees it: the form, its command bars (toolbars and
    /// menus), the docking panes and the pages manager of the docked viewers.
    /// </summary>
    public class CNetMainframe : INetMainframe
    {
        private readonly Form _window;
        /// <summary>
        /// Created empty; the command-bar toolbars it forwards to arrive later through SetToolbar.
        /// </summary>
        private readonly CNetMainframeToolbars _toolbars = new CNetMainframeToolbars();
        private readonly CNetMainFrameMenus _menus;
        private readonly CNetMainframePagesManager _viewersManager;

        public CNetMainframe(Form window, AxCommandBars commandBars)
        {
            _window = window;
            CommandBars = commandBars;
            _menus = new CNetMainFrameMenus(commandBars);
            // Passes this object before the constructor has finished. The pages manager keeps the
            // reference and reads MainDockingPaneManager only when it is used, so pages added
            // while that property is still null get no docked pane.
            _viewersManager = new CNetMainframePagesManager(this);
        }

        /// <summary>The command bars of the main window (menus, toolbars, status bar).</summary>
        public AxCommandBars CommandBars { get; }

        public Form Window
        {
            get { return _window; }
        }

        public TabToolBar TabSetupToolbar { get; set; }

        public INetMainframeToolbars Toolbars
        {
            get { return _toolbars; }
        }

        public INetMainFrameMenus Menus
        {
            get { return _menus; }
        }

        public INetMainframePagesManager ViewersManager
        {
            get { return _viewersManager; }
        }

        public INetPageViewerPageCreatedEvent PageCreatedEvent
        {
            get { return _viewersManager.PageCreatedEvent; }
            // Replaces the whole event object held by the pages manager. AddPage invokes the
            // OnPageCreated handler carried by the object set here.
            set { _viewersManager.SetPageCreatedEvent(value); }
        }

        public INetPageViewerPageClosedEvent PageClosedEvent
        {
            get { return _viewersManager.PageClosedEvent; }
            set { _viewersManager.SetPageClosedEvent(value); }
        }

        public AxDockingPane MainDockingPaneManager { get; set; }

        public IFormRpm RpmForm
        {
            // The as-cast gives null for any form that is not a FrmMainViewer, so RpmForm is null
            // too.
            get { return (_window as FrmMainViewer)?.RpmForm; }
        }

        public eViewerAddingType AddingType
        {
            get { return _viewersManager.AddingType; }
            set { _viewersManager.AddingType = value; }
        }

        /// <summary>
        /// Starts empty and can be replaced as a whole through the setter.
        /// </summary>
        public Dictionary<string, (string toolbarGUID, string contextTabGUID, int contextId, int tabIndex)> TabWindows { get; set; } = new Dictionary<string, (string toolbarGUID, string contextTabGUID, int contextId, int tabIndex)>();

        public bool IsThroughputSequencerRunning
        {
            get { return (_window as FrmMainViewer)?.IsThroughputSequencerRunning() ?? false; }
        }

        public IComponentInterface AddPage(INetManager manager, int iRows, int iColumns, string progId, eControlType ctrlType = eControlType.Unknown)
        {
            int paneId;
            // The pane id is dropped, so callers get only the component, which is null when
            // creation failed.
            return _viewersManager.AddPage(manager, iRows, iColumns, progId, out paneId, ctrlType);
        }

        public IComponentInterface SetChildPage(int pageId, INetManager manager, int iRows, int iColumns, string progId, eViewerAddingType addingType = eViewerAddingType.None)
        {
            // The control type is fixed to Unknown. The pages manager's SetChildPage ignores
            // pageId and addingType and adds a new page the same way AddPage does.
            return _viewersManager.SetChildPage(pageId, manager, iRows, iColumns, progId, eControlType.Unknown, addingType);
        }

        public int GetPageId(string componentName)
        {
            return _viewersManager.GetPageId(componentName);
        }

        public bool ClosePage(INetManager manager, int pageHandle)
        {
            return _viewersManager.ClosePage(manager, pageHandle);
        }

        public bool CloseAllPanels()
        {
            // A null list means that every page is closed, whatever its control type.
            return _viewersManager.CloseAllViewerServerPanels(null);
        }

        public bool AlertPageCreated(eControlType ctrType)
        {
            return _viewersManager.AlertPageCreated(ctrType);
        }

        public void EnableMenuItem(string strCategory, bool bEnable)
        {
            // Copied into a local because the menu control takes the command bars by ref, and C#
            // cannot pass a property by ref.
            AxCommandBars commandBars = CommandBars;
            // Does nothing until the menus wrapper has its menu control.
            if (_menus.MenuCtrl != null) _menus.MenuCtrl.SetMenuItemEnableByCategory(ref commandBars, strCategory, bEnable);
        }

        public void CheckMenuItem(string strCategory, bool bEnable)
        {
            if (_menus.MenuCtrl != null) _menus.MenuCtrl.SetMenuItemCheckByCategory(CommandBars, strCategory, bEnable);
        }

        /// <summary>The viewer runs without licences: nothing is disabled.</summary>
        public void DisableUnlicensedFeaturesInMenusAndToolbars(INetManager manager)
        {
        }

        public void EnableOtherButtons(bool bEnable)
        {
        }

        public void SetProgressBarValue(int value)
        {
            ProgressBar bar = (_window as FrmMainViewer)?.ProgressBar;
            // Clamped into the bar's range, because ProgressBar.Value throws outside
            // Minimum..Maximum. On a 0..100 bar, 150 becomes 100 and -5 becomes 0.
            if (bar != null) bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
        }

        public void ResetProgress()
        {
            // If the bar's Minimum is above 0, the clamp raises this 0 to that Minimum.
            SetProgressBarValue(0);
        }

        public void UpdateSourcePanel(int sourceChannel, float sourceFrequnecy)
        {
        }

        public void ResetOverloadWindow()
        {
            (_window as FrmMainViewer)?.ResetOverloadWindow();
        }

        public string GetTabbedSetupFeatures()
        {
            return string.Empty;
        }
    }
}
