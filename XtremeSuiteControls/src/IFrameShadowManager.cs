/*
 * Declares the dispatch interface for shadow settings. Some calls apply to one window and others
 * to every window. EnableShadow, DisableShadow, IsShadowEnabled and GetShadow name the window by a
 * handle passed as a 32-bit OLE_HANDLE int. EnableShadow and GetShadow return a FrameShadow object
 * through the interface marshaler.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C0DE1920-9BF8-4337-959A-4629C9286C7A")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IFrameShadowManager
	{
		/// <summary>
		/// The offsets and transparency default to zero on the managed side, so callers that omit
		/// them send 0. Color is an OLE_COLOR packed into a uint.
		/// </summary>
		[DispId(11)]
		[return: MarshalAs(UnmanagedType.Interface)]
		FrameShadow EnableShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd, [ComAliasName("stdole.OLE_COLOR")] uint Color, int OuterSize, int InnerSize, int xOffset = 0, int yOffset = 0, short Transparency = 0);

		[DispId(12)]
		void DisableShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

		[DispId(13)]
		bool IsShadowEnabled([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

		[DispId(14)]
		[return: MarshalAs(UnmanagedType.Interface)]
		FrameShadow GetShadow([ComAliasName("stdole.OLE_HANDLE")] int hWnd);

		[DispId(15)]
		void FreezeUpdates(bool freeze);

		[DispId(16)]
		void SetGlobalOuterSize(int size);

		[DispId(17)]
		void SetGlobalInnerSize(int size);

		[DispId(18)]
		void SetGlobalOffset([ComAliasName("stdole.OLE_XSIZE_PIXELS")] int OffsetX, [ComAliasName("stdole.OLE_YSIZE_PIXELS")] int OffsetY);

		[DispId(19)]
		void SetGlobalColor([ComAliasName("stdole.OLE_COLOR")] uint Color);

		[DispId(20)]
		void SetGlobalTransparency(short Transparency);

		/// <summary>
		/// The default and global blending setters take the same pair of VARIANT arguments as
		/// IFrameShadow.SetBlendingOptions.
		/// </summary>
		[DispId(21)]
		void SetDefaultBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);

		[DispId(22)]
		void SetGlobalBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);

		[DispId(25)]
		void SetGlobalClipOwner(bool clip);
	}
}
