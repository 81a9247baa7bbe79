/*
 * Declares a late-bound color manager interface. InterfaceType 2 sends every call through
 * IDispatch by its DispId, so the ids, not the declaration order, must match the native object.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4096)]
  [InterfaceType(2)]
  [Guid("C0DE1920-DE43-4B56-BCEB-E14B825CF245")]
  public interface IColorManager
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(1)]
    void SetColor(XTPColorManagerColor Index, [ComAliasName("stdole.OLE_COLOR")] uint Color);
    [DispId(2)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    XTPCurrentSystemTheme GetCurrentSystemTheme();
  }
}
