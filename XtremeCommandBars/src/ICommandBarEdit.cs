/*
 * Gives late-bound access to an edit-box command-bar control; it declares only the shared control
 * members, so no text-specific call is reachable through this interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
    /// <summary>
    /// This Guid is the interface id used for QueryInterface when a COM object is cast to this
    /// type, so it must match the server's.
    /// </summary>
    [ComImport]
    [Guid("C0DE1920-7A03-46D9-B095-9FB1F825530D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICommandBarEdit
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x10)]
        void Delete();
        [DispId(20)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Copy([MarshalAs(UnmanagedType.Interface)] CommandBar Bar, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x15)]
        void SetFocus();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x16)]
        void Execute();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x19)]
        void GetRect(out int Left, out int Top, out int Right, out int Bottom);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x1b)]
        void Reset();
        /// <summary>
        /// Clone returns CommandBarControl rather than ICommandBarEdit; to use edit members on the
        /// copy, cast the returned COM object to the interface needed, which issues a
        /// QueryInterface.
        /// </summary>
        [DispId(0x23), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Clone([In, Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetIconSize([In] int cx, [In] int cy);
    }
}
