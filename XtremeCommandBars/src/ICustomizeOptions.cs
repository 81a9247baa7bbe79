/*
 * Declares a dispatch interface whose one call adds a page to the customize options at a chosen
 * index, given a window handle and a caption.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// ICustomizeOptions wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-D3DB-49F4-AC22-14AA249772CB")]
    public interface ICustomizeOptions
    {
    
        /// <summary>
        /// hWnd is an OLE_HANDLE carried as a 32-bit integer, and Caption is sent as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]  
        void AddPage(int nIndex, [ComAliasName("stdole.OLE_HANDLE")]int hWnd, [MarshalAs(UnmanagedType.BStr)]string Caption);
         
    }
}
