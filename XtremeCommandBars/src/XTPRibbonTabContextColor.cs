/*
 * Lists ribbon tab context colors as 0 to 7. xtpRibbonTabContextColorNone is 0, the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-DFB4-4659-B71C-7C0AA488EB95")]
	public enum XTPRibbonTabContextColor
	{
		xtpRibbonTabContextColorNone,
		xtpRibbonTabContextColorBlue,
		xtpRibbonTabContextColorYellow,
		xtpRibbonTabContextColorGreen,
		xtpRibbonTabContextColorRed,
		xtpRibbonTabContextColorPurple,
		xtpRibbonTabContextColorCyan,
		xtpRibbonTabContextColorOrange
	}
}
