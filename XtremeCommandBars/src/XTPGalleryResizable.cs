/*
 * Defines two resize bits: width is 1 and height is 2. Allowing both is 3, which has no name of
 * its own.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-FE83-44AB-A438-7A09F20D2304")]
	public enum XTPGalleryResizable
	{
		xtpAllowResizeWidth = 1,
		xtpAllowResizeHeight
	}
}
