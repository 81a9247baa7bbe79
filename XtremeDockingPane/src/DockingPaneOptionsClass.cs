/*
 * Declares a COM class for docking options whose single method sends four side docking margins, in
 * left, top, right, bottom order, to the native object under dispatch id 29.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [Guid("C0DE1920-065B-43BF-8175-266F50EAC4B1")]
  [ClassInterface((short) 0)]
  public class DockingPaneOptionsClass : IDockingPaneOptions, DockingPaneOptions
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(29)]
    public virtual extern void SetSideDockingMargin(int Left, int Top, int Right, int Bottom);
  }
}
