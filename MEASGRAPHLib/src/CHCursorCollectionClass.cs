/*
 * Creatable COM class that handles cursor-list calls by dispatch ID. Creating it with new asks COM
 * for the coclass registered under the class GUID. The runtime then forwards each extern member to
 * that native object, so no logic runs in managed code. Its DispIds 3 to 8 must stay equal to
 * IHCursorCollection's, because callers using that interface reach members by number.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), ComImport, Guid("28AF9060-8666-412F-AECE-8C1CC07EBF38"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CHCursorCollectionClass : IHCursorCollection, CHCursorCollection
    {
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveAllCursors();
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object AddCursor();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        public virtual extern void RemoveCursor(int Cursor);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetCursorCount();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)][return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetCursor(int Cursor);
        [DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveActiveCursor();
    }
}
