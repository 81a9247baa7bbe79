/*
 * Creatable COM class for a cursor collection; the runtime forwards every extern member to the
 * native object created from the class GUID, so no logic runs in managed code. Its DispIds are
 * written partly in decimal and partly in hex, but they must equal ICursorCollection's: 41 here is
 * 0x29 there, and 0x31 here is 49. Cursors come back as IDispatch objects and trace values as
 * floats.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("FB84063E-90BB-475B-93A8-FEEE01253158"), ClassInterface(ClassInterfaceType.None)]
    public class CursorCollectionClass : ICursorCollection, CursorCollection
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(40)][return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object AddCursor();
        [DispId(41), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveActiveCursor();
        [DispId(42), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void RemoveCursor(int nIndex);
        /// <summary>
        /// IncrementCursor, DecrementCursor and the seek methods take no arguments and return
        /// nothing. They can only act on cursor state held by the native object, and any change has
        /// to be read back through other calls such as GetCursor or CursorOrdinateValue.
        /// </summary>
        [DispId(43), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void IncrementCursor();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(44)]
        public virtual extern void DecrementCursor();
        [DispId(45), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SeekToUpperPeak();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(46)]
        public virtual extern void SeekToLowerPeak();
        [DispId(47), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetCursorCount();
        [return: MarshalAs(UnmanagedType.IDispatch)][MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(48)]
        public virtual extern object GetCursor(int nIndex);
        /// <summary>
        /// 0x31 is 49, the number right after GetCursor's 48. The call returns one float for the
        /// trace number passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x31)]
        public virtual extern float CursorOrdinateValue(int nTraceNum);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        public virtual extern void RemoveAllCursors();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x33)]
        public virtual extern void RemoveAllCursorsButOne();
        [DispId(0x34), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SeekToMax();
        /// <summary>
        /// The numbering jumps from 0x35 (53) to 0x37 (55). TachoParams must keep 55 to match the
        /// interface.
        /// </summary>
        [DispId(0x35), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern float GetCursorValueCv(int iTrace, int cv);
        /// <summary>
        /// Unit is marshaled as a BSTR and Mode as a 16-bit integer. An int mode value needs an
        /// explicit cast to short and must fit in its range.
        /// </summary>
        [DispId(0x37), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void TachoParams(float NbPulses, float Level, [MarshalAs(UnmanagedType.BStr)] string Unit, short Mode);
    }
}
