/*
 * Dispatch-only COM interface for a cursor collection whose members are reached through IDispatch
 * by number. Each DispId must therefore match both the native object and CursorCollectionClass.
 * Cursors are added, fetched by index, stepped or sought, and removed one at a time, all but one,
 * or all. Results come back as IDispatch cursors, ints or floats.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("0EB3B315-2C80-48E9-8497-48F14FF8053A")]
    public interface ICursorCollection
    {
        /// <summary>
        /// The cursor comes back as an IDispatch object. Its members are reached late-bound or by
        /// casting it to a declared interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(40)][return: MarshalAs(UnmanagedType.IDispatch)]
        object AddCursor();
        /// <summary>
        /// 0x29 through 0x2e are 41 to 46 in decimal, the form CursorCollectionClass uses for the
        /// same members.
        /// </summary>
        [DispId(0x29), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveActiveCursor();
        [DispId(0x2a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveCursor(int nIndex);
        [DispId(0x2b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void IncrementCursor();
        [DispId(0x2c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DecrementCursor();
        [DispId(0x2d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SeekToUpperPeak();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2e)]
        void SeekToLowerPeak();
        [DispId(0x2f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetCursorCount();
        [DispId(0x30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)]
        object GetCursor(int nIndex);
        /// <summary>
        /// Returns one float for the trace number passed in. GetCursorValueCv below takes the trace
        /// plus a second int argument.
        /// </summary>
        [DispId(0x31), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float CursorOrdinateValue(int nTraceNum);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        void RemoveAllCursors();
        [DispId(0x33), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveAllCursorsButOne();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x34)]
        void SeekToMax();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
        float GetCursorValueCv(int iTrace, int cv);
        /// <summary>
        /// No member uses DispId 0x36 (54); TachoParams is 0x37 (55). Unit is passed as a BSTR and
        /// Mode as a 16-bit short.
        /// </summary>
        [DispId(0x37), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void TachoParams(float NbPulses, float Level, [MarshalAs(UnmanagedType.BStr)] string Unit, short Mode);
    }
}
