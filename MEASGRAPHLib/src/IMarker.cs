/*
 * Dispatch-only COM interface for a marker. GetValueY is DispId 4; like ICursor's DispId 5 member,
 * it writes two floats back through its ref arguments and returns a bool.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("1FA41F36-169A-49B6-9197-CA3731B1AFF1")]
    public interface IMarker
    {
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetValueY(ref float y, ref float Y2);
    }
}
