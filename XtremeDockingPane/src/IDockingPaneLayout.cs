/*
 * Declares the dispatch interface behind DockingPaneLayoutClass. It exposes property exchange,
 * indexed access to PaneContainer objects and enumeration, and it uses the same DispIds as that
 * class, since calls are matched by id.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [TypeLibType(4096)]
  [InterfaceType(2)]
  [Guid("C0DE1920-B860-4B3D-B4C5-115AD69A8235")]
  public interface IDockingPaneLayout : System.Collections.IEnumerable
  {
    [DispId(1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void DoPropExchange([In, MarshalAs(UnmanagedType.Interface)] PropExchange pPX);
    /// <summary>
    /// SpecialName marks this as the accessor of an indexed Container property that takes an index
    /// and returns a PaneContainer.
    /// </summary>
    [DispId(4)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [SpecialName]
    PaneContainer get_Container(int Index);
    /// <summary>
    /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the returned IEnumVARIANT as an
    /// IEnumerator, and new hides IEnumerable.GetEnumerator so foreach uses this call.
    /// </summary>
    [TypeLibFunc(1)]
    [DispId(-4)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new System.Collections.IEnumerator GetEnumerator();
  }
}
