/*
 * Wraps a COM tab workspace the same way: the class Guid selects the COM object, and every member
 * is an extern call into it. Tabs are found by index through Item, by point through HitTest and by
 * window handle through FindItem. FindGroup, CreateGroup and MoveToGroup arrange tabs into groups.
 * IsWorkspaceCommandEnabled reports whether a workspace command is available, and
 * DoWorkspaceCommand runs it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
namespace XtremeCommandBars
{
	[ComImport, Guid("C0DE1920-C1B2-4583-B022-37367FE0CF90"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("XtremeCommandBars.ITabWorkspaceEvents\0\0")]
	public class TabWorkspaceClass : ITabWorkspace, TabWorkspace, ITabWorkspaceEvents_Event, IEnumerable
	{
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
		public extern virtual void EnableGroups();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
		public extern virtual void Refresh();

		/// <summary>
		/// DispId 0 makes Item the default member, so late-bound callers can index the workspace
		/// directly without naming Item.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual TabControlItem Item(int Index);

		/// <summary>
		/// Takes a point as separate x and y ints and returns the TabControlItem at that point.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual TabControlItem HitTest(int x, int y);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
		public extern virtual void DoWorkspaceCommand(XTPWorkspaceCommand Id);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(12)]
		public extern virtual bool IsWorkspaceCommandEnabled(XTPWorkspaceCommand Id);

		/// <summary>
		/// The handle is typed as OLE_HANDLE on the COM side but travels as a 32-bit int, matching
		/// the int window handles used elsewhere in these wrappers.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(21)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public extern virtual TabControlItem FindItem([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

		/// <summary>
		/// Returns the group as an int, the same kind of value MoveToGroup takes as its Group
		/// argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(22)]
		public extern virtual int FindGroup([MarshalAs(UnmanagedType.Interface)] TabControlItem pItem);

		/// <summary>
		/// Horiz chooses between the two split directions for the new group that Item is placed in.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(23)]
		public extern virtual void CreateGroup([MarshalAs(UnmanagedType.Interface)] TabControlItem Item, bool Horiz);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(24)]
		public extern virtual void MoveToGroup([MarshalAs(UnmanagedType.Interface)] TabControlItem Item, int Group);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(31)]
		public extern virtual void ShowNewWindowTab(bool Show, int Command);

		/// <summary>
		/// This enumerator works like the tab toolbar's: DispId -4 and the custom marshaler let
		/// foreach walk the workspace's items.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-4), TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public extern virtual System.Collections.IEnumerator GetEnumerator();
	}
}
