/*
 * Lists splitter drawing styles, sent as integers; the gripper values 256 and 512 sit in bits
 * above the low styles 0 to 4.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.InteropServices;

  [Guid("C0DE1920-6BA6-4942-830B-EF2BCBCD15CA")]
  public enum DockingPaneSplitterStyle
  {
    PaneSplitterFlat = 0,
    PaneSplitter3D = 1,
    PaneSplitterSoft3D = 2,
    PaneSplitterGradient = 4,
    PaneSplitterGripperOfficeXP = 256,
    PaneSplitterGripperOffice2003 = 512,
  }
}
