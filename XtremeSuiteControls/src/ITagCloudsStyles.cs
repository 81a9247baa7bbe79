/*
 * Declares a dispatch collection of TagCloudStyle objects addressed by an integer Score. It has
 * add, remove, lookup, existence and create calls. The restricted DispId -4 member lets foreach
 * enumerate it through the IEnumVARIANT marshaler.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[Guid("C0DE1920-1697-4D67-B61A-0C23E6F8A0EE")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ITagCloudsStyles : System.Collections.IEnumerable
	{
		[DispId(1)]
		void InitDefaultStyles();

		/// <summary>
		/// Add and SetStyle both take a TagCloudStyle interface pointer, such as one returned by
		/// CreateStyle.
		/// </summary>
		[DispId(2)]
		void Add([MarshalAs(UnmanagedType.Interface)] TagCloudStyle style);

		[DispId(3)]
		void Remove(int Score);

		[DispId(4)]
		void RemoveAll();

		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Interface)]
		TagCloudStyle GetStyle(int Score);

		[DispId(6)]
		void SetStyle([MarshalAs(UnmanagedType.Interface)] TagCloudStyle style);

		/// <summary>
		/// Gives a bool test that callers can make before calling GetStyle or Remove with the same
		/// score.
		/// </summary>
		[DispId(7)]
		bool ScoreExists(int Score);

		[DispId(8)]
		[return: MarshalAs(UnmanagedType.Interface)]
		TagCloudStyle CreateStyle();

		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		System.Collections.IEnumerator GetEnumerator();
	}
}
