/*
 * Defines control flags as single bits from 1 to 256, so several can be combined with bitwise OR.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-7C30-460F-9E06-929147FF52BD")]
	public enum XTPControlFlags
	{
		xtpFlagRightAlign = 1,
		/// <summary>
		/// With no explicit value, xtpFlagSkipFocus takes 2, which fits the bit sequence.
		/// </summary>
		xtpFlagSkipFocus,
		xtpFlagLeftPopup = 4,
		xtpFlagManualUpdate = 8,
		xtpFlagNoMovable = 16,
		xtpFlagControlStretched = 32,
		xtpFlagShowPopupBarTip = 64,
		xtpFlagWrapRow = 128,
		xtpFlagRibbonTabBackground = 256
	}
}
