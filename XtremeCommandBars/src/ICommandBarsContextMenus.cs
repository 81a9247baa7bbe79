/*
 * Declares the dispatch collection of context-menu command bars. Menus are added and found by an
 * integer Id, an existing popup bar can be added as an IDispatch object, and all menus can be
 * removed at once. The collection can be walked with foreach.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// ICommandBarsContextMenus wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-9D11-4373-B444-BC1F646D2B4D")]
    public interface ICommandBarsContextMenus : System.Collections.IEnumerable
    {
    
        /// <summary>
        /// DispId -4 (DISPID_NEWENUM) together with the custom marshaler converts the COM
        /// IEnumVARIANT into the IEnumerator that foreach over the inherited IEnumerable needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-4)]  
        [TypeLibFunc(TypeLibFuncFlags.FRestricted)]  
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
        
        /// <summary>
        /// The Id given here is the same kind of integer key that Find takes. Caption is sent as a
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBar Add([In]int Id, [In, MarshalAs(UnmanagedType.BStr)]string Caption);
        
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]  
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBar Find([In]int Id);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]  
        void DeleteAll();
        
        /// <summary>
        /// PopupBar is marshalled as an IDispatch pointer, so the object passed must expose
        /// IDispatch to COM. It is typed as object, not CommandBar.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]  
        void AddPopup([MarshalAs(UnmanagedType.IDispatch)]object PopupBar);
        
    }
}
