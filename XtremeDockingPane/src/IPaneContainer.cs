/*
 * Declares a dispatch interface for a pane container whose only member returns an enumerator, so a
 * container can be walked with foreach; DispId -4 and the custom marshaler turn the native
 * IEnumVARIANT into an IEnumerator.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [Guid("C0DE1920-2E69-4810-B1EB-C9D75112ECC5")]
  [TypeLibType(4096)]
  [InterfaceType(2)]
  public interface IPaneContainer : IEnumerable
  {
    [TypeLibFunc(1)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [DispId(-4)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    new IEnumerator GetEnumerator();
  }
}
