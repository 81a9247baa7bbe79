/*
 * Dispatch-only COM interface for a label. Its four members are reached through IDispatch by
 * DispIds 14 to 17.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("B2E2C625-02ED-4709-912F-E80969F8570F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILabel
    {
        [DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Remove();
        /// <summary>
        /// CopyToUserLabel and MoveToUserLabel each return a bool from the native side. Refresh
        /// returns nothing, so it reports no result to the caller.
        /// </summary>
        [DispId(15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool CopyToUserLabel();
        [DispId(0x10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool MoveToUserLabel();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        void Refresh();
    }
}
