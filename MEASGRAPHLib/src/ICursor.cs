/*
 * Dispatch-only COM interface for one cursor. GetValueY is called through IDispatch as DispId 5;
 * it writes two floats back through its ref arguments and returns a bool.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("9C8270D5-BF01-4899-BBCA-63105B2CA9F3"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICursor
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        bool GetValueY(ref float y, ref float Y2);
    }
}
