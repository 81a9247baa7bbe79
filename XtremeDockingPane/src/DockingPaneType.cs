/*
 * Lists the kinds of docking pane node, numbered 0 to 6 without gaps; the values cross COM as
 * integers, so renumbering breaks callers built against the type library.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("C0DE1920-9F74-4939-B582-18BEFE10817E")]
  public enum DockingPaneType
  {
    PaneTypeDockingPane = 0,
    PaneTypeTabbedContainer = 1,
    PaneTypeSplitterContainer = 2,
    PaneTypeMiniWnd = 3,
    PaneTypeClient = 4,
    PaneTypeAutoHidePanel = 5,
    PaneTypeSidePanel = 6,
  }
}
