/*
 * Lists control kinds as 0 to 11.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-A3F1-440B-A8BB-4235F3DE131A")]
	public enum XTPControlType
	{
		/// <summary>
		/// xtpControlError is 0, so a default-initialized value reads as the error kind.
		/// </summary>
		xtpControlError,
		xtpControlButton,
		xtpControlPopup,
		xtpControlButtonPopup,
		xtpControlSplitButtonPopup,
		xtpControlComboBox,
		xtpControlEdit,
		xtpControlCustom,
		xtpControlLabel,
		xtpControlCheckBox,
		xtpControlGallery,
		xtpControlRadioButton
	}
}
