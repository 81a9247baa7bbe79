/*
 * Declares two dispatch calls: a bool query over XTPTabColorStyle values and a setter taking width
 * and height in cx, cy order.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("C0DE1920-9CE6-4D40-B6C5-3B9425FBB55A")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	public interface ITabPaintManager
	{
		[DispId(10)]
		bool IsColorSupported(XTPTabColorStyle Color);

		[DispId(20)]
		void SetIconSize(int cx, int cy);
	}
}
