/*
 * Exposes a command bar's collection of controls over IDispatch. Add creates and returns a
 * control, AddControl inserts an existing one, Find looks one up, and DeleteAll clears the
 * collection. foreach walks the collection through the enumerator member.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
    [ComImport]
    [Guid("C0DE1920-27BF-4CB1-9ABF-1788D9835223")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ICommandBarControls : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM enumerator id. The custom marshaler wraps the server's
        /// IEnumVARIANT as a .NET IEnumerator, and new replaces IEnumerable.GetEnumerator so that
        /// foreach takes this path. FRestricted hides the member from type-library browsers.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.PreserveSig), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        CommandBarControl Add([In] XTPControlType Type, [In] int Id, [In, MarshalAs(UnmanagedType.BStr)] string Caption, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Temporary);
        /// <summary>
        /// Every Find argument is optional; any that is left out is sent as a missing VARIANT, so
        /// the server sees only the filters actually supplied.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        CommandBarControl Find([In, Optional, MarshalAs(UnmanagedType.Struct)] object Type, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Id, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Visible, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Recursive);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void DeleteAll();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(6)]
        void CreateOriginalControls();
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void AddControl([In, MarshalAs(UnmanagedType.Interface)] CommandBarControl Control, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Before);
    }
}
