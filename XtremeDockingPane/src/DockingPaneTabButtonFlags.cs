/*
 * Lists three tab button modes, numbered 0 to 2, which are passed to the native control as
 * integers.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("C0DE1920-B594-432A-AD67-350EC5C9F253")]
  public enum DockingPaneTabButtonFlags
  {
    PaneTabButtonNone = 0,
    PaneTabButtonSelected = 1,
    PaneTabButtonAlways = 2,
  }
}
