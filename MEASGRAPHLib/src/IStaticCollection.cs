/*
 * Declares an IDispatch-only COM interface whose single member fetches an element by integer index
 * and returns it as an IDispatch object.
 */
namespace MEASGRAPHLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.GuidAttribute("55E7A2E0-B8B3-4648-B668-A406554703EA")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IStaticCollection {
        
        /// <summary>
        /// DispId 0 is the dispatch default member, and SpecialName marks get__Item as the getter
        /// of an Item property, so late-bound clients can index the object directly.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get__Item(int Index);
    }
}
