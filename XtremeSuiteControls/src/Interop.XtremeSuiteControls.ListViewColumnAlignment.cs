/*
 * Declares early-bound .NET views of a COM list view control's automation objects: column headers,
 * items and sub-items, each with a matching collection interface, plus enums for search target,
 * label-edit mode and view style. Each interface is an IDispatch interface, so every member call
 * goes through IDispatch::Invoke with its DispId, and the COM server that hands out these objects
 * does the work. A collection's Add returns the new element interface, and its DispId 0 indexer
 * gets an existing one. Enumerating a collection goes through its DispId -4 member.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace XtremeSuiteControls
{
	/// <summary>
	/// DefaultMember names Text, the same property that carries DispId 0, so late-bound callers
	/// that use the object's default value read or write the header caption.
	/// </summary>
	[ComImport, DefaultMember("Text"), Guid("C0DE1920-B593-483B-9C46-50DBD9FE3B8D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ListViewColumnHeader
	{
		[DispId(0)]string Text
		{
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(1)]object Tag
		{
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(2)]ListViewColumnAlignment Alignment
		{
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(3)]int Width
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(4)]int Icon
		{
			[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(5)]int Position
		{
			[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		/// <summary>
		/// Key and Resizable use DispIds 20 and 21 while sitting among 0 to 7. On a dispatch
		/// interface the call is routed by DispId, not by declaration order, so members can be
		/// reordered freely, but each number must match the server's type library or the call
		/// reaches a different member.
		/// </summary>
		[DispId(20)]string Key
		{
			[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(21)]bool Resizable
		{
			[DispId(21), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(21), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		/// <summary>
		/// Index and SubItemIndex declare only getters, so C# code cannot assign them. Their values
		/// come from the server.
		/// </summary>
		[DispId(6)]int Index
		{
			[DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]get;
			
		}

		[DispId(7)]int SubItemIndex
		{
			[DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]get;
			
		}

		/// <summary>
		/// Reports the header's rectangle as four edge coordinates rather than a size. For example,
		/// Left 10 and Right 110 mean a width of 100.
		/// </summary>
		[DispId(25), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]void GetRect([Out] out int Left, [Out] out int Top, [Out] out int Right, [Out] out int Bottom);
	}
	[ComImport, Guid("C0DE1920-24D8-4527-A226-062EF0F5F539"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]  public interface ListViewColumnHeaders : System.Collections.IEnumerable
	{		
		[DispId(1)]
		int Count
		{
			[DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Every argument is an optional object marshaled as a VARIANT, so C# callers may omit any
		/// of them and the compiler passes Type.Missing. The server decides how each supplied value
		/// is read and what defaults replace the missing ones.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ListViewColumnHeader Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Index, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Key, 
			[In][Optional][MarshalAs(UnmanagedType.Struct)]  object Text, [In][Optional][MarshalAs(UnmanagedType.Struct)]  object Width, 
			[In][Optional][MarshalAs(UnmanagedType.Struct)]  object Alignment, [In][Optional][MarshalAs(UnmanagedType.Struct)]  object Icon);

		[DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Clear();

		[DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Remove([MarshalAs(UnmanagedType.Struct)] object Index);

		/// <summary>
		/// DispId 0 makes this indexer the collection's default member. The Index argument is a
		/// VARIANT, so any value can be passed, and the server decides how to match it.
		/// </summary>
		[DispId(0)]
		ListViewColumnHeader this[[MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			
		}
		/// <summary>
		/// DispId -4 is the standard new-enumerator id. The custom marshaler wraps the IEnumVARIANT
		/// the server returns as a managed IEnumerator. This makes foreach work, and `new` puts
		/// this COM-backed member in place of the inherited IEnumerable one. Each element comes
		/// back as object and must be cast to the element interface.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new System.Collections.IEnumerator GetEnumerator();
	}
	/// <summary>
	/// Members have no explicit values, so they number from 0: text is 0, sub-item is 1 and tag is
	/// 2. These numbers go to the server as they are, so inserting or reordering members changes
	/// what is sent.
	/// </summary>
	[Guid("C0DE1920-AABB-4492-872B-3E39C45F354E")]
	public enum ListViewFindItemWhere
	{
		xtpListViewText,
		xtpListViewSubItem,
		xtpListViewTag
	}
	[ComImport, Guid("C0DE1920-248E-4DC2-9709-859ABE42389E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ListViewItem
	{
		[DispId(0)]string Text
		{
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(1)]object Tag
		{
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(2)]string ToolTipText
		{
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(3)]bool Checked
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(4)]bool Selected
		{
			[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(5)]bool Bold
		{
			[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		/// <summary>
		/// OLE_COLOR packs a color into 32 bits with red in the low byte, then green, then blue.
		/// For example, pure red is 0x000000FF and pure blue is 0x00FF0000. A set high byte marks a
		/// system color index rather than RGB. TextBackColor uses the same encoding.
		/// </summary>
		[DispId(6), ComAliasName("stdole.OLE_COLOR")]uint ForeColor
		{
			[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(7)]int Icon
		{
			[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(20)]string Key
		{
			[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(21)]bool Ghosted
		{
			[DispId(21), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(21), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(22), ComAliasName("stdole.OLE_COLOR")]uint TextBackColor
		{
			[DispId(22), MethodImpl(MethodImplOptions.InternalCall)]get;
			[DispId(22), MethodImpl(MethodImplOptions.InternalCall)]set;
		}

		[DispId(8)]int Index
		{
			[DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]get;
			
		}

		/// <summary>
		/// Returns the sub-item collection as an object, giving access to per-cell Tag, Key, Bold
		/// and colors. The SubItems indexer below reads and writes only the cell text.
		/// </summary>
		[DispId(9)]ListViewSubItems ListSubItems
		{
			[DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			
		}

		/// <summary>
		/// In C# this is used as item[i], but IndexerName makes the emitted property SubItems.
		/// Reflection and languages with named indexed properties see it as SubItems(i). Strings
		/// cross as BSTRs in both directions.
		/// </summary>
		[IndexerName("SubItems")]
		[DispId(16)]
		string this[int Index]
		{
			[DispId(16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(16), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]void EnsureVisible();
		[DispId(25), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]void GetRect([Out] out int Left, [Out] out int Top, [Out] out int Right, [Out] out int Bottom);
	}
	[ComImport, Guid("C0DE1920-1F0D-4E27-A336-A8E3896D0ADC"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ListViewItems : System.Collections.IEnumerable
	{
		[DispId(1)]
		int Count
		{
			[DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Like the column Add, but with four optional VARIANT arguments and no width or alignment.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ListViewItem Add([Optional, MarshalAs(UnmanagedType.Struct), In] object Index, [Optional, MarshalAs(UnmanagedType.Struct), In] object Key, 
			[Optional, MarshalAs(UnmanagedType.Struct), In]  object Text, [Optional, MarshalAs(UnmanagedType.Struct), In]  object Icon);

		[DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Clear();

		[DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Remove([MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(0)]
		ListViewItem this[[MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			
		}
		[DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new System.Collections.IEnumerator GetEnumerator();
	}
	/// <summary>
	/// Values are explicit, so reordering the members does not change the numbers sent to the
	/// server.
	/// </summary>
	[Guid("C0DE1920-BBB0-451D-80ED-D179AB1B8A60")]
	public enum ListViewLabelEdit
	{
		xtpListViewLabelAutomatic = 0,
		xtpListViewLabelManual = 1
	}
	/// <summary>
	/// Implicit numbering runs from icon at 0 to report at 3. Keep the order in step with the
	/// server's type library.
	/// </summary>
	[Guid("C0DE1920-4700-44D7-844A-8E77479A2FF0")]
	public enum ListViewStyle
	{
		xtpListViewIcon,
		xtpListViewSmallIcon,
		xtpListViewList,
		xtpListViewReport
	}

	/// <summary>
	/// Like the column header, DefaultMember points at the DispId 0 Text property, so the cell's
	/// text is the object's default value.
	/// </summary>
	[ComImport, Guid("C0DE1920-E965-4094-97F3-90B0E2A3D2CF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), DefaultMember("Text")]
	public interface ListViewSubItem
	{
		[DispId(0)]
		string Text
		{
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(0), MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(1)]
		object Tag
		{
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(2)]
		string ToolTipText
		{
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(3)]
		bool Bold
		{
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// Same OLE_COLOR encoding as the item's ForeColor: 0x00BBGGRR, with a set high byte
		/// meaning a system color.
		/// </summary>
		[DispId(4), ComAliasName("stdole.OLE_COLOR")]
		uint ForeColor
		{
			[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(20)]
		string Key
		{
			[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		[DispId(5)]
		int Index
		{
			[DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
			
		}

	}
	/// <summary>
	/// Collection of the cells belonging to one item. It follows the same Count, Add, Clear,
	/// Remove, indexer and enumerator pattern, with the same DispIds as the other two collections.
	/// </summary>
	[ComImport, Guid("C0DE1920-342F-41F0-A45D-4F1C1BB2ED22"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ListViewSubItems : System.Collections.IEnumerable
	{
		[DispId(1)]
		int Count
		{
			[DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Takes only three optional VARIANTs: position, key and text. Formatting is set afterwards
		/// through the returned sub-item.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		ListViewSubItem Add([Optional, MarshalAs(UnmanagedType.Struct), In] object Index, [Optional, MarshalAs(UnmanagedType.Struct), In] object Key, 
			[Optional, MarshalAs(UnmanagedType.Struct), In]  object Text);

		[DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Clear();

		[DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Remove([MarshalAs(UnmanagedType.Struct)] object Index);

		[DispId(0)]
		ListViewSubItem this[[MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[DispId(0), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
			
		}
		/// <summary>
		/// Same DispId -4 enumerator bridge as the other collections. Cast each element to
		/// ListViewSubItem.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted), DispId(-4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new System.Collections.IEnumerator GetEnumerator();
	}
}
