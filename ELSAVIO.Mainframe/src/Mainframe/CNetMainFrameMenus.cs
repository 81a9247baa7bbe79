/*
 * Wraps the command-bar menu object, which is set later through SetMenuCtrl, and three recent-file
 * lists that the constructor builds from the same command bars. Until SetMenuCtrl runs, the
 * menu-backed properties give null or false. Show draws nothing itself: it hands the menu section
 * to the RefreshMostRecentFilesEvent delegate and reports whether a delegate was there to take it.
 */
using System;
using AxXtremeCommandBars;
using alroTia;
using lorbeVio;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using zalteNia;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// The main window's menus for the manager: the menu bar built on the command bars
    /// (alroTia.ClsMenus) and the recent project, setup and layout files.
    /// </summary>
    public class CNetMainFrameMenus : INetMainFrameMenus
    {
        /// <summary>
        /// Null until SetMenuCtrl runs. Every member below except MenuCtrl checks for null before
        /// reaching into it, so early calls get null or false instead of throwing.
        /// </summary>
        private ClsMenus _menuCtrl = null;
        private readonly CNetMostRecentFiles _mostRecentProjectFiles;
        private readonly CNetMostRecentFiles _mostRecentSetupFiles;
        private readonly CNetMostRecentFiles _mostRecentLayoutFiles;

        public CNetMainFrameMenus(AxCommandBars commandBars)
        {
            // Each list gets its own menu section type and the registry item that names its XML
            // file. All three share the one command bars object.
            _mostRecentProjectFiles = new CNetMostRecentFiles(commandBars, netMenuItemType.MostRecentProjectFiles, RegistryItem.RecentProjectFilesXmlFile);
            _mostRecentSetupFiles = new CNetMostRecentFiles(commandBars, netMenuItemType.MostRecentSetupFiles, RegistryItem.RecentSetupFilesXmlFile);
            _mostRecentLayoutFiles = new CNetMostRecentFiles(commandBars, netMenuItemType.MostRecentLayoutFiles, RegistryItem.RecentLayoutFilesXmlFile);
        }

        public void SetMenuCtrl(ClsMenus menus)
        {
            _menuCtrl = menus;
        }

        public ClsMenus MenuCtrl
        {
            get { return _menuCtrl; }
        }

        public INetMenus Menus
        {
            get { return _menuCtrl?.Menus; }
        }

        public INetMostRecentFiles MostRecentProjectFiles
        {
            get { return _mostRecentProjectFiles; }
        }

        public INetMostRecentFiles MostRecentSetupFiles
        {
            get { return _mostRecentSetupFiles; }
        }

        public INetMostRecentFiles MostRecentLayoutFiles
        {
            get { return _mostRecentLayoutFiles; }
        }

        /// <summary>Asks the main window to rebuild the given menu section.</summary>
        public bool Show(netMenuItemType menuItemType)
        {
            // With no subscriber nothing rebuilds the section, and false tells the caller so.
            if (RefreshMostRecentFilesEvent == null) return false;
            RefreshMostRecentFilesEvent(menuItemType);
            return true;
        }

        public RefreshMostRecentFilesDelegate RefreshMostRecentFilesEvent { get; set; }

        public object ChartPickerBarControl
        {
            get { return _menuCtrl?.ChartBarControl; }
        }

        public object ChartPickerControl
        {
            get { return _menuCtrl?.ChartPickerControl; }
        }

        public bool IsAcquisitionRunning
        {
            get { return _menuCtrl != null && _menuCtrl.IsAcquisitionRunning; }
            // A write made before SetMenuCtrl is dropped, not kept for later, and the getter then
            // reports false.
            set { if (_menuCtrl != null) _menuCtrl.IsAcquisitionRunning = value; }
        }
    }
}
