/*
 * Declares the dispatch interface behind DockingPanePaintManagerClass, which sets four custom
 * title colors and reads one back.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4096)]
  [InterfaceType(2)]
  [Guid("C0DE1920-5B83-4371-AA36-E45E7CD86B3B")]
  public interface IDockingPanePaintManager
  {
    /// <summary>
    /// The four arguments cover active and inactive title colors for horizontal and vertical
    /// captions; each is an OLE_COLOR in 0x00BBGGRR order, so green is 0x0000FF00.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(11)]
    void SetCustomTitleColors([In, ComAliasName("stdole.OLE_COLOR")] uint clrActiveHorz, [In, ComAliasName("stdole.OLE_COLOR")] uint clrInactiveHorz, [In, ComAliasName("stdole.OLE_COLOR")] uint clrActiveVert, [ComAliasName("stdole.OLE_COLOR"), In] uint clrInactiveVert);
    [DispId(12)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: ComAliasName("stdole.OLE_COLOR")]
    uint GetCustomTitleColor([In] bool fActive, [In] bool fVert);
  }
}
