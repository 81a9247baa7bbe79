/*
 * Declares the hidden dispatch interface of a resizer control with two calls, AddControl and the
 * stock AboutBox. Both reach the control through IDispatch by their ids.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComImport]
[Guid("C0DE1920-39C1-424F-9D94-FCA6112260B9")]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
public interface _DResizer
{
    /// <summary>
    /// Name is marshalled as a BSTR, and x, y, Width and Height pass by value as 32-bit ints; the
    /// call is dispatched by id 16, not by name.
    /// </summary>
    [DispId(16)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void AddControl([In][MarshalAs(UnmanagedType.BStr)] string Name, [In] int x, [In] int y, [In] int Width, [In] int Height);

    [DispId(-552)]
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
    [PreserveSig]
    void AboutBox();
}
