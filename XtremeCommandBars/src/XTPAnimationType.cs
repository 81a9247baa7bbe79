/*
 * Lists the animation choices as consecutive values from 0 to 5.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-7080-4CEF-A435-2A54421BD592")]
	public enum XTPAnimationType
	{
		xtpAnimateWindowsDefault,
		xtpAnimateRandom,
		xtpAnimateUnfold,
		xtpAnimateSlide,
		xtpAnimateFade,
		/// <summary>
		/// xtpAnimateNone is the last value, 5, and is not the default. The default, 0, is
		/// xtpAnimateWindowsDefault.
		/// </summary>
		xtpAnimateNone
	}
}
