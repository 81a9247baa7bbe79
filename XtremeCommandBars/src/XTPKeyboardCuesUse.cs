/*
 * Lists where keyboard cues apply.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-8211-43CB-8B2F-A96657053FCC")]
	public enum XTPKeyboardCuesUse
	{
		xtpKeyboardCuesUseMenuOnly,
		xtpKeyboardCuesUseAll,
		xtpKeyboardCuesUseNone,
		/// <summary>
		/// The value 3 is skipped, and AmpersandOnly is 4.
		/// </summary>
		xtpKeyboardCuesUseAmpersandOnly = 4
	}
}
