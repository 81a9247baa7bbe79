/*
 * Lists where a bar can sit, numbered 0 to 6, with xtpBarComboBoxGalleryPopup set to 8.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-DA87-4DA7-A689-BC275ADC24DA")]
	public enum XTPBarPosition
	{
		xtpBarTop,
		xtpBarBottom,
		xtpBarLeft,
		xtpBarRight,
		xtpBarFloating,
		xtpBarPopup,
		xtpBarListBox,
		/// <summary>
		/// No member has the value 7.
		/// </summary>
		xtpBarComboBoxGalleryPopup = 8
	}
}
