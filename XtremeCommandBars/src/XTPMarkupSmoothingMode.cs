/*
 * Lists markup smoothing modes as 0 to 4. xtpMarkupSmoothingDefault is 0 and so the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-BC37-450F-90C8-7168C5216B2D")]
	public enum XTPMarkupSmoothingMode
	{
		xtpMarkupSmoothingDefault,
		xtpMarkupSmoothingNone,
		xtpMarkupSmoothingHighSpeed,
		xtpMarkupSmoothingHighQuality,
		xtpMarkupSmoothingAntiAlias
	}
}
