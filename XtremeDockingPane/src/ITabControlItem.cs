/*
 * Declares a dispatch interface to one tab item. Move takes an index, GetRect reports a rectangle
 * through four out integers in left, top, right, bottom order, and EnsureVisible takes no
 * arguments.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [InterfaceType(2)]
  [TypeLibType(4096)]
  [Guid("C0DE1920-9479-48D5-A14D-077A9FD5D276")]
  public interface ITabControlItem
  {
    [DispId(11)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Move(int Index);
    [DispId(13)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void GetRect(out int Left, out int Top, out int Right, out int Bottom);
    [DispId(14)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void EnsureVisible();
  }
}
