/*
 * Binds a creatable COM marker class implementing IMarker and Marker that declares one dispatch
 * method, at DispId 4.
 */
namespace MEASGRAPHLib {
    using System.Runtime.InteropServices;
    
    
    [System.Runtime.InteropServices.GuidAttribute("E5633D65-94CC-426C-BAF6-3CDC1043E0E6")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class MarkerClass : IMarker, Marker {
        
        /// <summary>
        /// y and Y2 are passed by reference, so the server can write both values back into the
        /// caller's variables; the bool result comes from the server alongside them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern bool GetValueY(ref float y, ref float Y2);
    }
}
