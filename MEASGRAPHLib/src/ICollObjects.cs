/*
 * Dispatch-only COM interface for a keyed object collection. Calls go through IDispatch by each
 * member's DispId rather than through a vtable, so those numbers are the contract with the native
 * object. Index, key and position arguments are VARIANTs, and items are IDispatch objects.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("686CC5B5-E585-419D-A823-995B3222620F"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICollObjects
    {
        /// <summary>
        /// SpecialName marks this as the getter of the _Item property. DispId 0 makes it the
        /// default member that late-bound callers reach when they index the collection.
        /// </summary>
        [SpecialName, DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object get__Item([MarshalAs(UnmanagedType.Struct)] object varIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        bool Remove([MarshalAs(UnmanagedType.Struct)] object varIndex);
        /// <summary>
        /// setMeasurementsModified is an optional VARIANT. If a C# caller omits it, it reaches the
        /// native side as a missing argument, not as false.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool RemoveAll([Optional, MarshalAs(UnmanagedType.Struct)] object setMeasurementsModified);
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int Add([MarshalAs(UnmanagedType.IDispatch)] object pObject, [Optional, MarshalAs(UnmanagedType.Struct)] object varKey, [Optional, MarshalAs(UnmanagedType.Struct)] object varBefore, [Optional, MarshalAs(UnmanagedType.Struct)] object varAfter);
        /// <summary>
        /// AxisItem is read-only here, because only its getter is declared. It returns an int for
        /// the VARIANT index passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(6)]
        int get_AxisItem([MarshalAs(UnmanagedType.Struct)] object varIndex);
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddV2([MarshalAs(UnmanagedType.IDispatch)] object pDispUnitTable, [MarshalAs(UnmanagedType.IDispatch)] object pObject, [Optional, MarshalAs(UnmanagedType.Struct)] object varKey, [Optional, MarshalAs(UnmanagedType.Struct)] object varBefore, [Optional, MarshalAs(UnmanagedType.Struct)] object varAfter);
    }
}
