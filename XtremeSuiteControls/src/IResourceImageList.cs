/*
 * Declares a dispatch interface for a bitmap list keyed by integer nID. AddBitmap, LoadBitmap and
 * Remove each return a bool, while RemoveAll returns nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C0DE1920-F9CE-44F1-8991-0F6B7C19336B")]
	public interface IResourceImageList
	{
		[DispId(1)]
		bool AddBitmap([In, ComAliasName("stdole.OLE_HANDLE")] int Handle, [In] int nID);

		[DispId(2)]
		bool LoadBitmap([In, MarshalAs(UnmanagedType.BStr)] string Path, [In] int nID);

		[DispId(3)]
		bool Remove([In] int nID);

		[DispId(4)]
		void RemoveAll();
	}
}
