/*
 * Describes the base command-bar control contract as a pure dispatch interface. The other control
 * interfaces in this document repeat these eight members with the same DispIds and add their own.
 * Copy and Clone return CommandBarControl, so their results can be used through this shape.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
    [ComImport]
    [Guid("C0DE1920-9E07-4079-924A-4CB1C11FC700")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ICommandBarControl
    {
        [DispId(0x10)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Copy([MarshalAs(UnmanagedType.Interface)] CommandBar Bar, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x15)]
        void SetFocus();
        [DispId(0x16)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Execute();
        /// <summary>
        /// GetRect returns four integers through out parameters; the caller must supply variables
        /// for all four and reads the bounds after the call.
        /// </summary>
        [DispId(0x19)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetRect(out int Left, out int Top, out int Right, out int Bottom);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x1b)]
        void Reset();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x23)]
        CommandBarControl Clone([In, MarshalAs(UnmanagedType.Struct), Optional] object Recursive);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x25)]
        void SetIconSize([In] int cx, [In] int cy);
    }
}
