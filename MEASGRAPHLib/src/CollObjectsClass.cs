/*
 * Creatable COM class for a keyed object collection; the runtime forwards every member to the
 * native object created from the class GUID. Indexes, keys and positions travel as VARIANTs, so
 * one parameter can carry whatever index type the native side accepts. Objects travel as
 * IDispatch. The DispIds here mirror ICollObjects and must stay equal to them.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("BB8FB577-9517-42E9-823C-791BDA68C878"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CollObjectsClass : ICollObjects, CollObjects
    {
        /// <summary>
        /// DispId 0 is the COM default member, so late-bound callers that index the collection
        /// directly reach this getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0), SpecialName][return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object get__Item([MarshalAs(UnmanagedType.Struct)] object varIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern bool Remove([MarshalAs(UnmanagedType.Struct)] object varIndex);
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool RemoveAll([MarshalAs(UnmanagedType.Struct), Optional] object setMeasurementsModified);
        /// <summary>
        /// C# callers can leave out the three optional VARIANTs. The runtime then passes a
        /// missing-argument value in their place, not null.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int Add([MarshalAs(UnmanagedType.IDispatch)] object pObject, [Optional, MarshalAs(UnmanagedType.Struct)] object varKey, [MarshalAs(UnmanagedType.Struct), Optional] object varBefore, [MarshalAs(UnmanagedType.Struct), Optional] object varAfter);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(6)]
        public virtual extern int get_AxisItem([MarshalAs(UnmanagedType.Struct)] object varIndex);
        /// <summary>
        /// AddV2 takes Add's arguments plus an extra leading IDispatch argument. Both return an int
        /// computed by the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        public virtual extern int AddV2([MarshalAs(UnmanagedType.IDispatch)] object pDispUnitTable, [MarshalAs(UnmanagedType.IDispatch)] object pObject, [Optional, MarshalAs(UnmanagedType.Struct)] object varKey, [MarshalAs(UnmanagedType.Struct), Optional] object varBefore, [Optional, MarshalAs(UnmanagedType.Struct)] object varAfter);
    }
}
