/*
 * Binds the dispatch members of a combo-box command-bar control: the shared control operations
 * plus a list of text items. AddItem fills the list, FindItem searches it, RemoveItem and Clear
 * remove entries, and ItemData attaches an integer to each item. Every call is late-bound by
 * DispId through IDispatch, so each DispId must equal the server's.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
    [ComImport]
    [Guid("C0DE1920-1A6F-478C-8C8D-38C067A2BC1F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICommandBarComboBox
    {
        [DispId(0x10)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Delete();
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        CommandBarControl Copy([MarshalAs(UnmanagedType.Interface)] CommandBar Bar, [In, MarshalAs(UnmanagedType.Struct), Optional] object Before);
        [DispId(0x15)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetFocus();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x16)]
        void Execute();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x19)]
        void GetRect(out int Left, out int Top, out int Right, out int Bottom);
        [DispId(0x1b)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Reset();
        [DispId(0x23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        CommandBarControl Clone([In, MarshalAs(UnmanagedType.Struct), Optional] object Recursive);
        [DispId(0x25)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void SetIconSize([In] int cx, [In] int cy);
        /// <summary>
        /// Leaving Index out sends the server a missing-argument VARIANT, so the server decides
        /// where the item goes; any Index that is given is boxed into a VARIANT.
        /// </summary>
        [DispId(0x33)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddItem([In, MarshalAs(UnmanagedType.BStr)] string Text, [In, MarshalAs(UnmanagedType.Struct), Optional] object Index);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x38)]
        void Clear();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x3a)]
        void RemoveItem(int nIndex);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(0x3d)]
        int FindItem([MarshalAs(UnmanagedType.BStr)] string Text);
        /// <summary>
        /// get_ItemData and set_ItemData share DispId 0x3e because they are the read and write
        /// halves of one indexed dispatch property; C# cannot declare such a property, so it
        /// appears as two methods.
        /// </summary>
        [DispId(0x3e)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SpecialName]
        int get_ItemData(int Index);
        [DispId(0x3e)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SpecialName]
        void set_ItemData(int Index, int p1);
    }
}
