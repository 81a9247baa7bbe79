/*
 * Lists system themes as 0 to 6. xtpSystemThemeUnknown is the default value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-F093-478A-A745-0BE78B9CF98E")]
	public enum XTPCurrentSystemTheme
	{
		xtpSystemThemeUnknown,
		xtpSystemThemeBlue,
		xtpSystemThemeOlive,
		xtpSystemThemeSilver,
		xtpSystemThemeRoyale,
		xtpSystemThemeAero,
		xtpSystemThemeAuto
	}
}
