/*
 * Declares a dispatch interface to a native icon store keyed by command id. Images enter from
 * handles, file paths, module resources or vector code, each tagged with an XTPImageState, and
 * come back through GetImage or enumeration. AddIcons accepts another ImageManagerIcons, and
 * DoPropExchange exchanges the store with a PropExchange. Calls go through IDispatch by DispId, so
 * the ids, not the member order, must match the native object.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4096)]
  [Guid("C0DE1920-CD87-48F0-AD57-63682A2F3FCC")]
  [InterfaceType(2)]
  public interface IImageManagerIcons : IEnumerable
  {
    /// <summary>
    /// Handle is a 64-bit long, marshaled as an 8-byte integer, unlike the 32-bit OLE_HANDLE int
    /// that IResourceImageList.AddBitmap takes.
    /// </summary>
    [DispId(2)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void AddIcon(long Handle, int Command, XTPImageState imageState);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(3)]
    void LoadIcon([MarshalAs(UnmanagedType.BStr)] string Path, int Command, XTPImageState imageState);
    /// <summary>
    /// Commands is marshaled as a VARIANT built from the object's runtime type, so an int array
    /// arrives on the native side as a SAFEARRAY of 32-bit integers.
    /// </summary>
    [DispId(8)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void AddBitmap(long Handle, [MarshalAs(UnmanagedType.Struct), In] object Commands, XTPImageState imageState, bool Alpha);
    [DispId(4)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void LoadBitmap([MarshalAs(UnmanagedType.BStr)] string Path, [In, MarshalAs(UnmanagedType.Struct)] object Commands, XTPImageState imageState);
    /// <summary>
    /// Module is passed as a 64-bit long, and Resource as an integer resource id.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(14)]
    void LoadBitmapFromResource(long Module, int Resource, [MarshalAs(UnmanagedType.Struct), In] object Commands, XTPImageState imageState);
    [DispId(16)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void LoadIconFromResource(long Module, int Resource, int Command, XTPImageState imageState);
    /// <summary>
    /// The three vector loaders return a bool instead of void and take a width nWidth as well as a
    /// command id, unlike the bitmap and icon loaders above.
    /// </summary>
    [DispId(17)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool LoadVectorIcon([MarshalAs(UnmanagedType.BStr)] string Path, int nIDCommand, int nWidth, XTPImageState imageState);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(18)]
    bool LoadVectorIconCode([MarshalAs(UnmanagedType.BStr)] string Code, int nIDCommand, int nWidth, XTPImageState imageState);
    [DispId(19)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool LoadVectorIconFromResource(long Module, [MarshalAs(UnmanagedType.BStr)] string ResourceType, int Resource, int nIDCommand, int nWidth, XTPImageState imageState);
    [DispId(5)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void RemoveAll();
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(7)]
    void AddIcons([MarshalAs(UnmanagedType.Interface)] ImageManagerIcons Icons);
    [DispId(10)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void RemoveIcon(int Command);
    [DispId(12)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void RefreshAll();
    /// <summary>
    /// Looks up an image by command id and width and returns it as an ImageManagerIcon interface.
    /// </summary>
    [DispId(13)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    ImageManagerIcon GetImage(int Command, int Width);
    /// <summary>
    /// DispId -4 marks the enumerator, and TypeLibFunc 1 flags it restricted; the custom marshaler
    /// turns the native IEnumVARIANT into an IEnumerator so foreach works.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [TypeLibFunc(1)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DispId(-4)]
    new IEnumerator GetEnumerator();
    [DispId(15)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void DoPropExchange([In, MarshalAs(UnmanagedType.Interface)] PropExchange pPX);
  }
}
