/*
 * Declares tooltip dispatch calls for title and icon display, margins, image display and vector
 * icon size. IsBalloonStyleSupported is the only member that returns a value, a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C0DE1920-BFB7-4925-9BB5-D3A0DDA469AF")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface IToolTipContext
	{
		[DispId(2)]
		void ShowTitleAndDescription(bool ShowTitleAndDescription, XTPToolTipIcon IconTitle);

		[DispId(6)]
		bool IsBalloonStyleSupported();

		[DispId(7)]
		void SetMargin(int Left, int Top, int Right, int Bottom);

		[DispId(8)]
		void ShowImage(bool ShowImage, int ImageBase);

		[DispId(12)]
		void SetVectorIconSize(int cx, int cy);
	}
}
