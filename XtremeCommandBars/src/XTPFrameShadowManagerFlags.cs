/*
 * Defines frame shadow options as single bits from 1 to 16.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-1672-4631-91EF-D74C059264DB")]
	public enum XTPFrameShadowManagerFlags
	{
		xtpFrameShadowsDisabled = 1,
		/// <summary>
		/// xtpFrameShadowsInvisible takes 2 implicitly, which keeps the members combinable with OR.
		/// </summary>
		xtpFrameShadowsInvisible,
		xtpFrameShadowsNotResizeable = 4,
		xtpFrameShadowsDisabledInTSS = 8,
		xtpFrameShadowsInvisibleInTSS = 16
	}
}
