/*
 * Declares a hidden dispatch interface for global settings; TypeLibType 4112 adds the hidden flag
 * to dispatchable. Its one method returns a PropExchange object from the native side.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4112)]
  [InterfaceType(2)]
  [Guid("C0DE1920-F12D-4505-A024-BED9CFE58E50")]
  public interface IDockingPaneGlobalSettings
  {
    [DispId(107)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    PropExchange CreatePropExchange();
  }
}
