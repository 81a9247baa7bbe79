/*
 * Declares the dispatch interface for a single frame shadow, as returned by the shadow manager's
 * EnableShadow and GetShadow. It can show, hide and reposition the shadow, freeze its updates and
 * set its blending.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// IFrameShadow wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-87E4-460A-8491-32BD8DE3269C")]
    public interface IFrameShadow
    {
    
        /// <summary>
        /// Freezing and unfreezing share this one call, chosen by the bool argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]  
        void FreezeUpdates(bool freeze);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]  
        void Show();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]  
        void Hide();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]  
        void UpdatePosition();
        
        /// <summary>
        /// factors and positions are each marshalled as a VARIANT, so an array or any other variant
        /// value can be passed. The manager's blending setters take the same two arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]  
        void SetBlendingOptions([MarshalAs(UnmanagedType.Struct)]object factors, [MarshalAs(UnmanagedType.Struct)]object positions);
        
    }
}
