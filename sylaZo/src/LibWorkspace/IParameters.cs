/*
 * Declares a COM collection of parameter objects that can be counted, extended with Add, read by
 * index, enumerated and emptied with RemoveAll.
 */
namespace LibWorkspace
{
    using System.Collections;
    using System.Runtime.InteropServices;

    // This interface is partially imported from the
    // generated wrapper file _Objects.cs.
    /// <summary>
    /// A collection object containing
    /// all of the parameters.
    /// </summary>
    [ComImport]
    [Guid("0EE670FF-7737-4C66-ACA6-B94BE94D5FE2")]
    public interface IParameters : ICollection
    {
        /// <summary>
        /// The new keyword hides ICollection.Count, so code holding an IParameters reference gets
        /// the COM count, while the same object cast to ICollection uses the inherited member.
        /// </summary>
        [DispId(1610743808)]
        new int Count
        {
            [DispId(1610743808)]
            get;
        }

        [DispId(1610743809)]
        int Add(
            [In] [MarshalAs(UnmanagedType.IDispatch)] object Item,
            [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Key,
            [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object Before,
            [In] [Optional] [MarshalAs(UnmanagedType.Struct)] ref object After);

        [DispId(0)]
        object this[[In] [MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Dispatch id -4 is the standard enumerator id, and the custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator so foreach works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();

        [DispId(1610743813)]
        void RemoveAll();
    }
}
