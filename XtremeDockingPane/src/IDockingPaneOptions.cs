/*
 * Declares the dispatch interface for docking options, with one method that sets the left, top,
 * right and bottom side docking margins; DispId 29 must match DockingPaneOptionsClass.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4096)]
  [InterfaceType(2)]
  [Guid("C0DE1920-E16F-4EE6-9C6C-F897F2B706AA")]
  public interface IDockingPaneOptions
  {
    [DispId(29)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SetSideDockingMargin(int Left, int Top, int Right, int Bottom);
  }
}
