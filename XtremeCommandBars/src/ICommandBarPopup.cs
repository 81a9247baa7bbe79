/*
 * Declares the late-bound dispatch interface for a popup control. It covers deleting, copying and
 * cloning it, focusing and executing it, reading its bounds, resetting it and setting its icon
 * size. Members are matched by DispId through IDispatch, so the numbers, not the order of
 * declaration, must agree with the COM type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// ICommandBarPopup wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-D452-4856-BAA4-17E86BD08CBA")]
    public interface ICommandBarPopup
    {
    
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]  
        void Delete();
        
        /// <summary>
        /// Before is a VARIANT marked optional, so callers may leave it out. The copy is placed on
        /// the given bar and returned as a CommandBarControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Copy([MarshalAs(UnmanagedType.Interface)]CommandBar Bar, [In, Optional, MarshalAs(UnmanagedType.Struct)]object Before);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]  
        void SetFocus();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]  
        void Execute();
        
        /// <summary>
        /// The four bounds come back through out parameters instead of a return value, so callers
        /// need four int variables to receive them.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]  
        void GetRect(out int Left, out int Top, out int Right, out int Bottom);
        
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]  
        void Reset();
        
        
        /// <summary>
        /// Recursive is an optional VARIANT, marshalled the same way as Before in Copy, and the
        /// result is returned as a CommandBarControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Clone([In, Optional, MarshalAs(UnmanagedType.Struct)]object Recursive);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]  
        void SetIconSize([In]int cx, [In]int cy);
        
        
    }
}
