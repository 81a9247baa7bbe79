/*
 * Defines edit alignment and scroll bar choices; xtpEditScrollBarsBoth (3) equals Horizontal |
 * Vertical (1 | 2).
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[Guid("C0DE1920-B568-4FCF-8C3B-6DA4D6C165B4")]
	public enum EditAlignment
	{
		xtpEditAlignLeft = 0,
		xtpEditAlignRight = 1,
		xtpEditAlignCenter = 2
	}
	[Guid("C0DE1920-99E6-45CD-A2A9-90BBAFA313F3")]
	public enum EditScrollBars
	{
		xtpEditScrollBarsNone = 0,
		xtpEditScrollBarsHorizontal = 1,
		xtpEditScrollBarsVertical = 2,
		xtpEditScrollBarsBoth = 3
	}
}
