/*
 * Defines reasons a control is hidden. Each nonzero member is a single bit, so several reasons can
 * be held at once.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-23E1-438A-A69D-39188D72E447")]
	public enum XTPControlHideFlags
	{
		xtpNoHide,
		/// <summary>
		/// xtpHideNoHide is an alias for xtpNoHide, so both mean 0, meaning no hide bit is set.
		/// </summary>
		xtpHideNoHide = xtpNoHide,
		/// <summary>
		/// xtpHideGeneric is 1 and xtpHideWrap is 2, and the explicit values continue doubling from
		/// 4 up to 128.
		/// </summary>
		xtpHideGeneric,
		xtpHideWrap,
		xtpHideDockingPosition = 4,
		xtpHideScroll = 8,
		xtpHideCustomize = 16,
		xtpHideExpand = 32,
		xtpHideDocTemplate = 64,
		xtpHideRibbonTab = 128
	}
}
