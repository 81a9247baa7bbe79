/*
 * Makes a COM collection usable from .NET enumeration. DispId -4 is the standard NewEnum slot, and
 * the custom marshaler wraps the returned IEnumVARIANT as an IEnumerator, so foreach can walk it.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C0DE1920-F2DA-4617-AD07-FE7F08C16C0B")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IFrameShadows : System.Collections.IEnumerable
	{
		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		System.Collections.IEnumerator GetEnumerator();
	}
}
