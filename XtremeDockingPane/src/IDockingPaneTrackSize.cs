/*
 * Declares a dispatch interface for a track size whose only member, SetSize at DispId 3, passes a
 * width and height as two 32-bit integers to the native object.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [InterfaceType(2)]
  [Guid("C0DE1920-2228-4D03-A6B5-E0204CB31DC3")]
  [TypeLibType(4096)]
  public interface IDockingPaneTrackSize
  {
    [DispId(3)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SetSize(int Width, int Height);
  }
}
