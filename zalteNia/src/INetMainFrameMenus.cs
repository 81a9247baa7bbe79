/*
 * Dispatch contract for the main frame's menus. It exposes the menu set, three most-recent-file
 * lists (projects, setups and layouts), a Show call keyed by menu item type, a settable refresh
 * callback, chart picker controls as late-bound objects and an acquisition-running flag.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("3E056B78-7EB0-4aaf-B229-CBC5947ED99D"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetMainFrameMenus
	{
		INetMenus Menus { get; }
		INetMostRecentFiles MostRecentProjectFiles { get; }
		INetMostRecentFiles MostRecentSetupFiles { get; }
		INetMostRecentFiles MostRecentLayoutFiles { get; }

		bool Show(ELSAVIO.Common.Enums.netMenuItemType menuItemType);
		/// <summary>
		/// This is a get/set property, not an event, so assigning it replaces any earlier delegate
		/// instead of adding another handler.
		/// </summary>
		RefreshMostRecentFilesDelegate RefreshMostRecentFilesEvent { get; set; }
		Object ChartPickerBarControl { get; }
		Object ChartPickerControl { get; }
		bool IsAcquisitionRunning { get; set; }
    }
}
