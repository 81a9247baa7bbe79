/*
 * Declares a creatable COM class: constructing it with new asks COM for the object registered
 * under the Guid, and each extern member is forwarded by the runtime to that native object. A
 * layout hands out its containers by index and can be walked with foreach. It exchanges its state
 * with a PropExchange.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  /// <summary>
  /// ClassInterface 0 is ClassInterfaceType.None, so no extra class interface is generated and
  /// callers work through IDockingPaneLayout.
  /// </summary>
  [ComImport]
  [ClassInterface((short) 0)]
  [Guid("C0DE1920-93E7-42CA-9FFD-7348328FDDF0")]
  public class DockingPaneLayoutClass : IDockingPaneLayout, DockingPaneLayout
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(1)]
    public virtual extern void DoPropExchange([In, MarshalAs(UnmanagedType.Interface)] PropExchange pPX);
    [DispId(4)]
    [return: MarshalAs(UnmanagedType.Interface)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [SpecialName]
    public virtual extern PaneContainer get_Container(int Index);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(-4)]
    [TypeLibFunc(1)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern System.Collections.IEnumerator GetEnumerator();
  }
}
