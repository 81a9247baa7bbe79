/*
 * Declares the late-bound COM interface for a gallery's item collection. Callers add items, labels
 * and separators, remove one item or all of them, and walk the collection with foreach. Each call
 * is dispatched through IDispatch by its DispId, and each added item comes back as a
 * CommandBarGalleryItem wrapper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
	/// <summary>
    /// ICommandBarGalleryItems wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-0AFA-4EC8-A49E-4DC7671C4AC7")]
    public interface ICommandBarGalleryItems : System.Collections.IEnumerable
    {
    
        /// <summary>
        /// Id is sent as a 32-bit integer and Caption as a BSTR, and the returned COM interface is
        /// wrapped as a CommandBarGalleryItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarGalleryItem AddItem(int Id, [MarshalAs(UnmanagedType.BStr)]string Caption);
        
        
        /// <summary>
        /// Takes only a caption, with no Id, unlike AddItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarGalleryItem AddLabel([MarshalAs(UnmanagedType.BStr)]string Caption);
        
        
        /// <summary>
        /// Takes no arguments and still returns an item wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarGalleryItem AddSeparator();
        
        
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM. The custom marshaler turns the COM
        /// IEnumVARIANT into an IEnumerator, which is what foreach over the inherited IEnumerable
        /// calls. FRestricted hides it from scripting clients.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]  
        [DispId(-4)]  
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]  
        void DeleteAll();
        
        
        /// <summary>
        /// Removes by the Index argument rather than by the Id passed to AddItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]  
        void DeleteAt(int Index);
        
    }
}
