/*
 * Declares a dispatch collection of frame shadows whose only operation is enumeration.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// There is no count or indexer, so callers reach the shadows only by using foreach over the
    /// inherited IEnumerable.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-F2DA-4617-AD07-FE7F08C16C0B")]
    public interface IFrameShadows : System.Collections.IEnumerable
    {
    
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the COM IEnumVARIANT as the
        /// IEnumerator that foreach uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]  
        [DispId(-4)]  
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        
    }
}
