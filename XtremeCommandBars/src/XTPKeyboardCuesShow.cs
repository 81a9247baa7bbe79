/*
 * Lists when keyboard cues show, as 0 to 2. xtpKeyboardCuesShowAlways is the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-2D28-4189-9FA9-7B61DF099598")]
	public enum XTPKeyboardCuesShow
	{
		xtpKeyboardCuesShowAlways,
		xtpKeyboardCuesShowNever,
		xtpKeyboardCuesShowWindowsDefault
	}
}
