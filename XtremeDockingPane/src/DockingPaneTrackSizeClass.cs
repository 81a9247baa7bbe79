/*
 * Declares a COM class for a pane track size; SetSize passes a width and height through dispatch
 * id 3, the same id declared on IDockingPaneTrackSize.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [Guid("C0DE1920-6804-4153-B45E-E349371FFB3E")]
  [ComImport]
  [ClassInterface((short) 0)]
  public class DockingPaneTrackSizeClass : IDockingPaneTrackSize, DockingPaneTrackSize
  {
    [DispId(3)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    public virtual extern void SetSize(int Width, int Height);
  }
}
