/*
 * Lists separator appearance styles with explicit, non-consecutive values.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-5DA5-44E6-BB90-854969926E69")]
	public enum XTPBackstageSeparatorControlAppearanceStyle
	{
		/// <summary>
		/// Resource is 6 here but 7 in the button appearance enum. Office2013/2016 (12) and
		/// VisualStudio2015 (16) do match that enum's values.
		/// </summary>
		xtpSeparatorAppearanceResource = 6,
		xtpSeparatorAppearanceOffice2013 = 12,
		xtpSeparatorAppearanceOffice2016 = 12,
		xtpSeparatorAppearanceVisualStudio2015 = 16
	}
}
