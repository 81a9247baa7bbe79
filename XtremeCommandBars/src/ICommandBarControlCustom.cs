/*
 * Exposes a custom command-bar control over late-bound COM dispatch, with the common control
 * members at the usual DispIds and SetSize at DispId 0x33 taking a width and height pair.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
    [ComImport]
    [Guid("C0DE1920-CB1F-40FD-B073-4BC151A5205F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ICommandBarControlCustom
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x10)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Copy([MarshalAs(UnmanagedType.Interface)] CommandBar Bar, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before);
        [DispId(0x15)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetFocus();
        [DispId(0x16)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Execute();
        [DispId(0x19)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void GetRect(out int Left, out int Top, out int Right, out int Bottom);
        [DispId(0x1b)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Reset();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x23)]
        CommandBarControl Clone([In, Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);
        /// <summary>
        /// SetIconSize takes its own cx and cy separately from SetSize; the two have different
        /// DispIds and are not interchangeable.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x25)]
        void SetIconSize([In] int cx, [In] int cy);
        /// <summary>
        /// SetSize reuses DispId 0x33, which ICommandBarComboBox maps to AddItem; a DispId has
        /// meaning only within the object it is invoked on, so the two do not collide.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x33)]
        void SetSize(int cx, int cy);
    }
}
