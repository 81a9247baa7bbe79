/*
 * Declares the late-bound COM contract for a check-box control on a command bar. A COM object cast
 * to this interface routes each call through IDispatch::Invoke by its DispId, so the DispIds must
 * match the server's, while the member order does not matter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
    [ComImport]
    [Guid("C0DE1920-5C60-475B-A774-4B22FAC0B9EC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ICommandBarCheckBox
    {
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();
        /// <summary>
        /// Copy returns the new control as a CommandBarControl interface pointer; when Before is
        /// left out, C# passes Type.Missing, which reaches the server as an empty optional VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(20)]
        CommandBarControl Copy([MarshalAs(UnmanagedType.Interface)] CommandBar Bar, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(21)]
        void SetFocus();
        [DispId(22)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Execute();
        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetRect(out int Left, out int Top, out int Right, out int Bottom);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(27)]
        void Reset();
        [DispId(0x23)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Clone([In, Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetIconSize([In] int cx, [In] int cy);
    }
}
