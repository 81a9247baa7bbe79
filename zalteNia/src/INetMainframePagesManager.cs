/*
 * Dispatch contract for the manager of viewer pages inside the docking panes. It adds pages and
 * child pages, finds pages by component name and closes single pages or all viewer server panels
 * of given types. It also exposes the panes, the docking pane and the page-created and page-closed
 * events.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using XtremeDockingPane;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("43F7F962-00F1-4872-8127-D96BA505C2D5"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetMainframePagesManager
	{
		INetPanes Panes
		{
			get;
		}
		/// <summary>
		/// paneId is an out parameter, so the new pane's id comes back alongside the component.
		/// When omitted, copyPaneId defaults to -1 and ctrlType to Unknown.
		/// </summary>
		IComponentInterface AddPage(INetManager Manager, int iRows, int iColumns, string ProgId, out int paneId, eControlType ctrlType = eControlType.Unknown , int copyPaneId = -1);

		IComponentInterface SetChildPage(int PageId, INetManager Manager, int iRows, int iColumns, string ProgId, eControlType ctrlType, eViewerAddingType addingType = eViewerAddingType.None);

		/// <summary>
		/// GetPage returns the docking Pane object itself, while GetPageId returns only its numeric
		/// id.
		/// </summary>
		Pane GetPage(string ComponentName);

		int GetPageId(string ComponentName);

		IXtremeDockingPane DockingPane { get; }

		bool ClosePage(INetManager Manager, int PageHandle);

		INetPageViewerPageCreatedEvent PageCreatedEvent { get; }

		INetPageViewerPageClosedEvent PageClosedEvent { get; }

		bool AlertPageCreated(eControlType ctrlType);

		eViewerAddingType AddingType { get; set; }

		/// <summary>
		/// Takes a list of control types, so a single call can close panels of several kinds.
		/// </summary>
		bool CloseAllViewerServerPanels(List<eControlType> contrType);
	}
}
