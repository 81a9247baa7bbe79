/*
 * Defines menu bar flags as bit values that can be combined.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-2145-4DBA-9B5C-E70443F5B5BD")]
	public enum XTPMenuBarFlags
	{
		xtpFlagHideMinimizeBox = 256,
		xtpFlagHideMaximizeBox = 512,
		xtpFlagHideClose = 4096,
		/// <summary>
		/// xtpFlagHideMDIButtons is the union of the three hide flags: 256 + 512 + 4096 = 4864.
		/// </summary>
		xtpFlagHideMDIButtons = 4864,
		xtpFlagAddMDISysPopup = 8192
	}
}
