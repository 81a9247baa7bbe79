/*
 * Values GetCurrentSystemTheme can return for the active system color theme.
 */
namespace XtremeSuiteControls
{
	public enum XTPCurrentSystemTheme
	{
		xtpSystemThemeDefault = 0,
		xtpSystemThemeBlue = 1,
		xtpSystemThemeOlive = 2,
		xtpSystemThemeSilver = 3,
		xtpSystemThemeUnknown = 4
	}
}
