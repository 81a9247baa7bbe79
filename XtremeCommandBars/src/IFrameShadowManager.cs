/*
 * Declares the dispatch interface that manages frame shadows window by window. Shadows are turned
 * on, turned off, tested and fetched by window handle, and EnableShadow and GetShadow return
 * FrameShadow objects for per-window control. A second group of setters changes global size,
 * offset, color, transparency, blending and clipping. Window handles and colors cross the boundary
 * as 32-bit integers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// IFrameShadowManager wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-9BF8-4337-959A-4629C9286C7A")]
    public interface IFrameShadowManager
    {
    
        /// <summary>
        /// xOffset, yOffset and Transparency have default values, so EnableShadow(hWnd, color, 5,
        /// 2) sends 0, 0 and 0 for them. Color is an OLE_COLOR passed as uint, and Transparency is
        /// a 16-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        FrameShadow EnableShadow([ComAliasName("stdole.OLE_HANDLE")]int hWnd, [ComAliasName("stdole.OLE_COLOR")]uint Color, int OuterSize, int InnerSize, int xOffset= 0, int yOffset = 0, Int16 Transparency = 0);
        
        /// <summary>
        /// Takes the same window handle that was passed to EnableShadow.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]  
        void DisableShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd);
        
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]  
        bool IsShadowEnabled([ComAliasName("stdole.OLE_HANDLE")] int hWnd);
        
        /// <summary>
        /// Returns the shadow for hWnd as a FrameShadow wrapper. The same handle is the key for
        /// IsShadowEnabled and DisableShadow.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        FrameShadow GetShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd);
        
        /// <summary>
        /// Uses the same single bool switch as FrameShadow.FreezeUpdates, but on the manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]  
        void FreezeUpdates(bool freeze);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]  
        void SetGlobalOuterSize(int size);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]  
        void SetGlobalInnerSize(int size);
        
        /// <summary>
        /// OffsetX and OffsetY carry the OLE pixel-size aliases, so both values are in pixels.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]  
        void SetGlobalOffset([ComAliasName("stdole.OLE_XSIZE_PIXELS")]int OffsetX, [ComAliasName("stdole.OLE_YSIZE_PIXELS")]int OffsetY);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]  
        void SetGlobalColor([ComAliasName("stdole.OLE_COLOR")]uint Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]  
        void SetGlobalTransparency(Int16 Transparency);
        
        /// <summary>
        /// The default and the global blending setters each take two VARIANT arguments, in the same
        /// form as FrameShadow.SetBlendingOptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]  
        void SetDefaultBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]  
        void SetGlobalBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]  
        void SetGlobalClipOwner(bool clip);
        
    }
}
