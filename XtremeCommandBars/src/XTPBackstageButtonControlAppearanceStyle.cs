/*
 * Lists backstage button appearance styles. Values run in sequence, so Office2013 is 12, and
 * Office2016 is also set explicitly to 12.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-4AD6-55E6-AC91-854969926E70")]
	public enum XTPBackstageButtonControlAppearanceStyle
	{
		xtpAppearanceStandard,
		xtpAppearanceFlat,
		xtpAppearanceUltraFlat,
		xtpAppearanceOffice2000,
		xtpAppearanceOfficeXP,
		xtpAppearanceOffice2003,
		xtpAppearanceOffice2007,
		xtpAppearanceResource,
		xtpAppearanceNativeWinXP,
		xtpAppearanceVisualStudio2005,
		xtpAppearanceVisualStudio2008,
		xtpAppearanceVisualStudio2010,
		xtpAppearanceOffice2013,
		/// <summary>
		/// Office2013 and Office2016 share the value 12, so a switch cannot use both as separate
		/// case labels. Counting resumes here, making VisualStudio2012 13 and VisualStudio2015 16.
		/// </summary>
		xtpAppearanceOffice2016 = 12,
		xtpAppearanceVisualStudio2012,
		xtpAppearanceVisualStudio2012Light,
		xtpAppearanceVisualStudio2012Dark,
		xtpAppearanceVisualStudio2015
	}
}
