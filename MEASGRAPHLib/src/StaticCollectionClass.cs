/*
 * Wraps a creatable COM collection class whose single member fetches an element by index as an
 * IDispatch object.
 */
namespace MEASGRAPHLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F471A38E-0B8E-46BD-BA0D-130C3A4F08B0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class StaticCollectionClass : IStaticCollection, StaticCollection {
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound indexing of the collection reaches
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object get__Item(int Index);
    }
}
