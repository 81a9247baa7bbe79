/*
 * Exposes tooltip settings of a COM object through extern methods that each forward one call.
 * Title, margins, images and vector icon size are set by separate calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace XtremeCommandBars
{
	[ComImport, Guid("C0DE1920-8C00-4F05-AF87-9F05BCB55475"), ClassInterface(ClassInterfaceType.None)]
	public class ToolTipContextClass : IToolTipContext, ToolTipContext
	{
		/// <summary>
		/// The bool turns the title-and-description layout on or off, and IconTitle picks the icon
		/// shown with the title.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
		public extern virtual void ShowTitleAndDescription(bool ShowTitleAndDescription, XTPToolTipIcon IconTitle);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
		public extern virtual bool IsBalloonStyleSupported();

		/// <summary>
		/// Margins are given in the order left, top, right, bottom.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
		public extern virtual void SetMargin(int Left, int Top, int Right, int Bottom);

		/// <summary>
		/// ImageBase is passed along with the ShowImage switch.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
		public extern virtual void ShowImage(bool ShowImage, int ImageBase);

		/// <summary>
		/// Takes width first, then height.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(12)]
		public extern virtual void SetVectorIconSize(int cx, int cy);
	}
}
