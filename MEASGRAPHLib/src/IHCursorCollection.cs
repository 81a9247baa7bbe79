/*
 * Dispatch-only COM interface for a smaller cursor collection than ICursorCollection, with its own
 * numbering from 3 to 8. CHCursorCollectionClass implements it under the same numbers, which is
 * what lets IDispatch calls reach the matching native member.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("777FFB71-8C4B-4176-A08F-8F1113A6DAB6")]
    public interface IHCursorCollection
    {
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveAllCursors();
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object AddCursor();
        /// <summary>
        /// Cursor is passed as an int, not as a cursor object returned by AddCursor. GetCursor
        /// below takes the same kind of int.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveCursor(int Cursor);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetCursorCount();
        [return: MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        object GetCursor(int Cursor);
        [DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveActiveCursor();
    }
}
