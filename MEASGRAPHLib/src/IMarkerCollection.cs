/*
 * Declares the late-bound COM contract for a marker collection. Each member is reached through
 * IDispatch::Invoke by its DispId rather than by its position in a vtable. The members add
 * markers, remove them singly, by index or all at once, move the current one and read counts,
 * markers and per-trace values. No member has a managed body: every call crosses into the COM
 * server that implements the interface.
 */
namespace MEASGRAPHLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The GUID is the interface identifier the runtime asks the COM object for. ComImport means
    /// the implementation lives in the COM server. Because this is an IDispatch-only interface, the
    /// DispId values, not the order of members, must match what the server expects.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("26FF8A21-9777-4089-87F4-54488F381306")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface IMarkerCollection {
        
        /// <summary>
        /// DispIds 16 to 26 repeat those on MarkerCollectionClass; changing a number on one side
        /// only sends the call to a different server member. The result is marshaled as an
        /// IDispatch pointer, so the caller receives a plain object and must cast it before using
        /// marker members early-bound.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object AddMarker();
        
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveActiveMarker();
        
        /// <summary>
        /// nIndex goes straight to the server; nothing on the managed side checks its range or
        /// whether it starts at zero or one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveMarker(int nIndex);
        
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IncrementMarker();
        
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DecrementMarker();
        
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SeekToUpperPeak();
        
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SeekToLowerPeak();
        
        /// <summary>
        /// Together with GetMarker, this allows walking the markers by index; the valid range comes
        /// from the server.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetMarkerCount();
        
        /// <summary>
        /// Like AddMarker, the marker comes back as an IDispatch-marshaled object typed as object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object GetMarker(int nIndex);
        
        /// <summary>
        /// nTraceNum selects a trace rather than a marker, and the value crosses back as a
        /// single-precision float.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float MarkerOrdinateValue(int nTraceNum);
        
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveAllMarkers();
    }
}
