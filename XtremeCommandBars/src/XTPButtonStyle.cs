/*
 * Lists button display styles as 0 to 5. xtpButtonAutomatic is the default value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-C465-4EF4-8A30-328AD88EBE46")]
	public enum XTPButtonStyle
	{
		xtpButtonAutomatic,
		xtpButtonCaption,
		xtpButtonIcon,
		xtpButtonIconAndCaption,
		xtpButtonIconAndCaptionBelow,
		xtpButtonCaptionAndDescription
	}
}
