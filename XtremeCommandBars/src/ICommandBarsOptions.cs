/*
 * Declares the dispatch interface for command bar options: icon sizes for normal, large and popup
 * icons, a list of hidden commands, and DPI scaling switches. All calls pass plain integers and
 * booleans through IDispatch by DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// ICommandBarsOptions wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-48B2-4CCF-B8D7-CFD6A679F837")]
    public interface ICommandBarsOptions
    {
    
        /// <summary>
        /// The LargeIcons flag is passed alongside cx and cy. GetIconWidth and GetIconHeight take
        /// the same flag when reading a size back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]  
        void SetIconSize([In]bool LargeIcons, [In]int cx, [In]int cy);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]  
        int GetIconWidth([In]bool LargeIcons);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]  
        int GetIconHeight([In]bool LargeIcons);
        
        
        /// <summary>
        /// Commands are added one Id at a time. RemoveHiddenCommands takes no Id, so this interface
        /// offers no way to remove a single hidden command.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]  
        void AddHiddenCommand([In]int Command);
        
        /// <summary>
        /// Popup icons have their own setter and getters, with no LargeIcons flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]  
        void SetPopupIconSize([In]int cx, [In]int cy);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]  
        int GetPopupIconWidth();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]  
        int GetPopupIconHeight();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]  
        void RemoveHiddenCommands();
        
        /// <summary>
        /// Two separate flags are set here, while IsDPIScallingEnabled returns a single bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]  
        void SetDPIScallingOptions([In]bool bScaleGalleryItems, [In]bool bScaleToolbarIcons);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]  
        bool IsDPIScallingEnabled();
        
    }
}
