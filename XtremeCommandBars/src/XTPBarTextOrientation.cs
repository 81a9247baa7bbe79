/*
 * Lists text orientation for a bar as 0 to 2. xtpBarTextAuto is the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-64C7-4904-B4EC-A93EE72964EE")]
	public enum XTPBarTextOrientation
	{
		xtpBarTextAuto,
		xtpBarTextVertical,
		xtpBarTextHorizontal
	}
}
