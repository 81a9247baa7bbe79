/*
 * Declares the early-bound .NET view of a COM collection that holds dispatch items and carries a
 * free-text tag, database name and table, a database-activity setting and a fragmentation flag.
 * Every member is a stub supplied by the runtime, so each call goes straight through COM interop
 * to the registered object, and the interface holds no logic of its own. A foreach over the
 * collection is routed to the object's own enumerator by the custom marshaler on GetEnumerator.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibWorkspace
{
	/// <summary>
	/// Import of the COM collection interface. The Guid and
	/// DispIds must match the registered type library, or late-bound calls reach the wrong members.
	/// </summary>
	[ComImport]
	[Guid("08EF2439-6D39-45B2-BC80-A722CD8C3482")]
	public interface ICollection : IEnumerable
	{
		/// <summary>
		/// No InterfaceType attribute is given, so the interface is treated as dual and the order
		/// of members in source fixes the vtable slots; inserting or reordering members breaks
		/// early-bound calls even if every DispId is kept.
		/// </summary>
		[DispId(1610743808)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1610743808)]
			get;
		}

		/// <summary>
		/// Item crosses as an IDispatch pointer, and Key, Before and After are optional VARIANTs
		/// passed by reference, so C# callers may omit them on this COM interface.
		/// </summary>
		[DispId(1610743809)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int Add([In][MarshalAs(UnmanagedType.IDispatch)] object Item, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Key, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object Before, [In][Optional][MarshalAs(UnmanagedType.Struct)] ref object After);

		/// <summary>
		/// DispId 0 makes this the default member, so late-bound callers can index the object
		/// directly, and Index travels as a VARIANT rather than a fixed integer type.
		/// </summary>
		[DispId(0)]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		/// <summary>
		/// DispId -4 is the standard new-enum member; the custom marshaler wraps the returned COM
		/// enumerator as an IEnumerator, and new hides the inherited IEnumerable method so foreach
		/// binds to this one.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();

		/// <summary>
		/// Remove takes the same VARIANT index form as the indexer.
		/// </summary>
		[DispId(1610743812)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Remove([In][MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(1610743813)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveAll();

		/// <summary>
		/// The copy comes back as a plain interface pointer rather than as IDispatch.
		/// </summary>
		[DispId(1610743814)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ICollection Clone();

		/// <summary>
		/// Each read-write property gives its getter and setter one shared DispId, as COM property
		/// get and put do, and string values cross as BSTRs.
		/// </summary>
		[DispId(1610743815)]
		string Tag
		{
			[DispId(1610743815)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1610743815)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1610743817)]
		bool Fragmentation
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1610743817)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(1610743817)]
			[param: In]
			set;
		}

		[DispId(1610743819)]
		string Database
		{
			[DispId(1610743819)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1610743819)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(1610743821)]
		mmDatabaseActivity DatabaseActivity
		{
			[DispId(1610743821)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			get;
			[DispId(1610743821)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			set;
		}

		/// <summary>
		/// Only a count is passed; what gets added is decided by the COM object.
		/// </summary>
		[DispId(1610743823)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void MassiveAdd([In] int lCount);

		[DispId(1610743824)]
		string DatabaseTable
		{
			[DispId(1610743824)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(1610743824)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
