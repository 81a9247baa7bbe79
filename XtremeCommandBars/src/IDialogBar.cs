/*
 * Declares the dispatch interface for a dialog bar, used to enable docking, delete the bar, read
 * its window rectangle and set its size.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// IDialogBar wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-46A4-4F99-83D8-C6D3C2B390FC")]
    public interface IDialogBar
    {    
        /// <summary>
        /// dwFlags crosses the boundary as the underlying integer value of XTPToolBarFlags.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]  
        void EnableDocking(XTPToolBarFlags dwFlags);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]  
        void Delete();
        
        /// <summary>
        /// The rectangle comes back through four out parameters rather than a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]  
        void GetWindowRect(out int Left, out int Top, out int Right, out int Bottom);
        
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(104)]  
        void SetSize(int cx, int cy);
        
    }
}
