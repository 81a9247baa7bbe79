/*
 * Declares the late-bound COM contract of a gallery command-bar control. It combines the shared
 * control members with two gallery calls: SetItemsMargin, which passes four integer margins, and
 * EnsureVisible, which takes an item index.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
    [ComImport]
    [Guid("C0DE1920-55CC-4D4C-A6CF-260F62044127")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ICommandBarGallery
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x10)]
        void Delete();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(20)]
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
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x23)]
        CommandBarControl Clone([In, Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetIconSize([In] int cx, [In] int cy);
        /// <summary>
        /// SetItemsMargin takes its four values in Left, Top, Right, Bottom order, the same order
        /// GetRect returns; swapped arguments would go unnoticed because all four are int.
        /// </summary>
        [DispId(0x3b)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetItemsMargin(int Left, int Top, int Right, int Bottom);
        /// <summary>
        /// EnsureVisible uses DispId 0x3d, the same number ICommandBarComboBox gives FindItem; each
        /// interface is invoked on its own object, so the numbers do not clash.
        /// </summary>
        [DispId(0x3d)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void EnsureVisible(int Index);
    }
}
