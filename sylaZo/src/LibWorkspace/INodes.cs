namespace LibWorkspace
{
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    // This interface is partially imported from the
    // generated wrapper file _Worksheets.cs.

    /// <summary>
    /// A collection object containing
    /// all of the nodes.
    /// </summary>
    [ComImport]
    [Guid("CCA44C2C-B6B7-412B-ABF7-8D7DC69C4B70")]
    [DefaultMember("Item")]
    public interface INodes : ICollection
    {
        /// <summary>
        /// Optional Key, Before and After are passed by reference as VARIANTs; omitted ones still
        /// cross as missing-value variants.
        /// </summary>
        [DispId(1610743809)]
        int Add(
            [In] [MarshalAs(UnmanagedType.IDispatch)] object Item,
            [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Key,
            [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Before,
            [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object After);

        /// <summary>
        /// DispId -4 is the standard enumerator id; the custom marshaler turns the native
        /// enumerator into a .NET IEnumerator so foreach works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
