/*
 * Declares a dispatch interface to a tab painter. IsColorSupported takes an XTPTabColorStyle and
 * returns a bool from the native side, and SetIconSize passes an icon width and height.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [Guid("C0DE1920-9CE6-4D40-B6C5-3B9425FBB55A")]
  [InterfaceType(2)]
  [TypeLibType(4096)]
  public interface ITabPaintManager
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(10)]
    bool IsColorSupported(XTPTabColorStyle Color);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(20)]
    void SetIconSize(int cx, int cy);
  }
}
