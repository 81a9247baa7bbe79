/*
 * Declares a dispatch interface for a tab margin whose single SetRect call passes left, top, right
 * and bottom as four 32-bit integers through DispId 5.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4096)]
  [Guid("C0DE1920-B4E9-45C7-AAF6-EF340E785590")]
  [InterfaceType(2)]
  public interface ITabManagerMargin
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(5)]
    void SetRect(int Left, int Top, int Right, int Bottom);
  }
}
