/*
 * Declares the event interface a scroll bar control calls through IDispatch, with three
 * parameterless events. Change is id 1, Scroll is id 2 and ReCreated is 10001000. The slider event
 * interface uses the same two names with the ids swapped, so ids cannot be copied across.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComImport]
[Guid("C0DE1920-FBBC-40DB-846D-05B2CE330888")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FDispatchable)]
public interface _DScrollBarEvents
{
    [DispId(1)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void Change();

    [DispId(2)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void Scroll();

    [DispId(10001000)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void ReCreated();
}
