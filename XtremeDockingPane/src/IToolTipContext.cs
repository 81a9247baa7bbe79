/*
 * Declares a dispatch interface for tooltip settings. It switches title and description display
 * with an XTPToolTipIcon, switches images with a base index, and sets margins and vector icon
 * size. It can also be asked whether balloon style is supported.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4096)]
  [Guid("C0DE1920-BFB7-4925-9BB5-D3A0DDA469AF")]
  [InterfaceType(2)]
  public interface IToolTipContext
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(2)]
    void ShowTitleAndDescription(bool ShowTitleAndDescription, XTPToolTipIcon IconTitle);
    [DispId(6)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool IsBalloonStyleSupported();
    /// <summary>
    /// The four sides go in left, top, right, bottom order, the same order that the other margin
    /// and rectangle calls in these interfaces use.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(7)]
    void SetMargin(int Left, int Top, int Right, int Bottom);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(8)]
    void ShowImage(bool ShowImage, int ImageBase);
    /// <summary>
    /// cx is the width and cy the height, matching SetIconSize on ITabPaintManager.
    /// </summary>
    [DispId(12)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SetVectorIconSize(int cx, int cy);
  }
}
