/*
 * COM-imported collection of measurement objects that adds Add and enumeration to the library's
 * collection interface, implemented by a native object behind a runtime-callable wrapper.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LibWorkspace
{

    [Guid("EDC9362A-390C-4060-9A80-A13898470BF6")]
    [DefaultMember("Item")]
    [ComImport]
    public interface IMeasurements : LibWorkspace.ICollection
    {
        /// <summary>
        /// Item is passed as an IDispatch pointer, while Key, Before and After are optional
        /// by-reference VARIANTs, so callers may omit them.
        /// </summary>
        [DispId(1610743809)]
        int Add([MarshalAs(UnmanagedType.IDispatch)][In] object Item,
            [MarshalAs(UnmanagedType.Struct)][In][Optional] ref object Key,
            [MarshalAs(UnmanagedType.Struct)][In][Optional] ref object Before,
            [MarshalAs(UnmanagedType.Struct)][In][Optional] ref object After);

        /// <summary>
        /// Dispatch id -4 is the standard enumeration id; the custom marshaler wraps the native
        /// IEnumVARIANT as an IEnumerator so foreach can iterate the collection.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        IEnumerator GetEnumerator();
    }
}
