/*
 * Declares the dispatch interface for an icon store. Images go in from handles, file paths, module
 * resources or vector sources, under an integer command id and an XTPImageState. They can be
 * removed, refreshed, looked up by command and width, enumerated through DispId -4, or exchanged
 * with a PropExchange.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C0DE1920-CD87-48F0-AD57-63682A2F3FCC")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IImageManagerIcons : System.Collections.IEnumerable
	{
		/// <summary>
		/// Handle is a C# long, so it marshals as a 64-bit integer, while other handles in this
		/// library are 32-bit OLE_HANDLE ints. Its width must match the server's declaration.
		/// </summary>
		[DispId(2)]
		void AddIcon(long Handle, int Command, XTPImageState imageState);

		[DispId(3)]
		void LoadIcon([MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, int Command, XTPImageState imageState);

		/// <summary>
		/// Unlike the icon methods, Commands crosses as an input-only VARIANT rather than a single
		/// int, so only the server reads its contents.
		/// </summary>
		[DispId(8)]
		void AddBitmap(long Handle, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), In] object Commands, XTPImageState imageState, bool Alpha);

		[DispId(4)]
		void LoadBitmap([MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), In] object Commands, XTPImageState imageState);

		[DispId(14)]
		void LoadBitmapFromResource(long Module, int Resource, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct), In] object Commands, XTPImageState imageState);

		[DispId(16)]
		void LoadIconFromResource(long Module, int Resource, int Command, XTPImageState imageState);

		/// <summary>
		/// The vector loaders return a bool instead of void, which gives callers a result to check
		/// after each load.
		/// </summary>
		[DispId(17)]
		bool LoadVectorIcon([MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Path, int nIDCommand, int nWidth, XTPImageState imageState);

		[DispId(18)]
		bool LoadVectorIconCode([MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Code, int nIDCommand, int nWidth, XTPImageState imageState);

		[DispId(19)]
		bool LoadVectorIconFromResource(long Module, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ResourceType, int Resource, int nIDCommand, int nWidth, XTPImageState imageState);

		[DispId(5)]
		void RemoveAll();

		[DispId(7)]
		void AddIcons([MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ImageManagerIcons Icons);

		[DispId(10)]
		void RemoveIcon(int Command);

		[DispId(12)]
		void RefreshAll();

		[DispId(13)]
		[return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
		ImageManagerIcon GetImage(int Command, int Width);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		System.Collections.IEnumerator GetEnumerator();

		/// <summary>
		/// Takes an input-only PropExchange interface pointer, the type returned by
		/// ISuiteControlsGlobalSettings.CreatePropExchange.
		/// </summary>
		[DispId(15)]
		void DoPropExchange([In, MarshalAs(UnmanagedType.Interface)] PropExchange pPX);
	}
}
