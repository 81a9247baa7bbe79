/*
 * Enumerates pane actions with implicit values 0 to 21. Most come in pairs of an ongoing form
 * followed by a completed one, such as PaneActionFloating 0 and PaneActionFloated 1.
 * PaneActionActivated, PaneActionDeactivated, PaneActionDetaching and PaneActionDragging have no
 * such partner.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeDockingPane
{
    /// <summary>
    /// DockingPaneAction Enum
    /// </summary>
    [Guid("C0DE1920-A28C-4E7A-B470-D47FD3BBA195")]
    public enum DockingPaneAction
    {
        PaneActionFloating,
        PaneActionFloated,
        PaneActionClosing,
        PaneActionClosed,
        PaneActionDocking,
        PaneActionDocked,
        PaneActionAttaching,
        PaneActionAttached,
        PaneActionPinning,
        PaneActionPinned,
        PaneActionCollapsing,
        PaneActionCollapsed,
        PaneActionExpanding,
        PaneActionExpanded,
        PaneActionActivated,
        PaneActionDeactivated,
        PaneActionDetaching,
        PaneActionDragging,
        PaneActionUnpinning,
        PaneActionUnpinned,
        PaneActionSplitterResizing,
        PaneActionSplitterResized,
    }
}
