/*
 * Declares a dispatch interface to a native image list keyed by integer nID. Bitmaps go in by
 * 32-bit OLE_HANDLE or by file path and are removed by id or all at once. AddBitmap, LoadBitmap
 * and Remove return a bool from the native side, while RemoveAll returns nothing.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [Guid("C0DE1920-F9CE-44F1-8991-0F6B7C19336B")]
  [InterfaceType(2)]
  [TypeLibType(4096)]
  public interface IResourceImageList
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(1)]
    bool AddBitmap([ComAliasName("stdole.OLE_HANDLE"), In] int Handle, [In] int nID);
    [DispId(2)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool LoadBitmap([In, MarshalAs(UnmanagedType.BStr)] string Path, [In] int nID);
    [DispId(3)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool Remove([In] int nID);
    [DispId(4)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void RemoveAll();
  }
}
