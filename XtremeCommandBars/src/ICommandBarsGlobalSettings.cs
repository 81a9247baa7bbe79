/*
 * Declares a hidden dispatch interface for global command bar settings whose one member creates
 * PropExchange objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// ICommandBarsGlobalSettings wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-FEBF-4C62-BD49-AC6556035154")]
    public interface ICommandBarsGlobalSettings
    {
    
        /// <summary>
        /// FHidden on the interface keeps it out of object browsers. The returned COM interface is
        /// wrapped as PropExchange.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(107)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        PropExchange CreatePropExchange();
        
        
    }
}
