/*
 * Binds a creatable COM class that implements ILabel and Label. Every method is extern and runs in
 * the COM server, reached by its DispId.
 */
namespace MEASGRAPHLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface, so callers see
    /// only the implemented interfaces. Creating the class with new activates the COM object
    /// registered under this class GUID.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("1089645F-1BF8-4CF6-9DAE-28E74C459B2C")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class LabelClass : ILabel, Label {
        
        /// <summary>
        /// Remove, CopyToUserLabel and MoveToUserLabel each return a bool produced by the server.
        /// DispIds 14 to 17 must match the server's numbering because these methods have no managed
        /// body.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        public virtual extern bool Remove();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern bool CopyToUserLabel();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual extern bool MoveToUserLabel();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        public virtual extern void Refresh();
    }
}
