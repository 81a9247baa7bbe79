/*
 * Declares a late-bound COM dispatch interface. Each of its five methods is called by its DispId
 * through IDispatch, so the attribute numbers must match the server.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C0DE1920-87E4-460A-8491-32BD8DE3269C")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IFrameShadow
	{
		[DispId(10)]
		void FreezeUpdates(bool freeze);

		[DispId(11)]
		void Show();

		[DispId(12)]
		void Hide();

		[DispId(13)]
		void UpdatePosition();

		/// <summary>
		/// Both arguments cross as VARIANTs, so their types and lengths are checked only by the COM
		/// server, not by the compiler.
		/// </summary>
		[DispId(14)]
		void SetBlendingOptions([MarshalAs(UnmanagedType.Struct)] object factors, [MarshalAs(UnmanagedType.Struct)] object positions);
	}
}
