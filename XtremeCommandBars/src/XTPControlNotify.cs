/*
 * Lists notification codes that controls send. The values are not in numeric order.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-B517-400F-AFE9-930DAD63776A")]
	public enum XTPControlNotify
	{
		/// <summary>
		/// The implicit members continue from here: XTP_EN_SPINDOWN is 4105 and
		/// XTP_EN_BUDDYBUTTONCLICK is 4106.
		/// </summary>
		XTP_EN_SPINUP = 4104,
		XTP_EN_SPINDOWN,
		XTP_EN_BUDDYBUTTONCLICK,
		/// <summary>
		/// The gallery codes run from 4112 to 4117, ending with XTP_GN_SELCHANGE.
		/// </summary>
		XTP_GN_PREVIEWSTART = 4112,
		XTP_GN_PREVIEWCANCEL,
		XTP_GN_PREVIEWAPPLY,
		XTP_GN_PREVIEWCHANGE,
		XTP_GN_STARTDRAG,
		XTP_GN_SELCHANGE,
		XTP_EN_CHANGE = 768,
		XTP_EN_SETFOCUS = 256,
		XTP_EN_KILLFOCUS = 512,
		XTP_CBN_EDITCHANGE = 5,
		XTP_CBN_SETFOCUS = 3,
		/// <summary>
		/// XTP_CBN_KILLFOCUS takes 4, one more than XTP_CBN_SETFOCUS.
		/// </summary>
		XTP_CBN_KILLFOCUS,
		XTP_CBN_CLOSEUP = 8,
		XTP_CBN_DROPDOWN = 7,
		XTP_BS_TABCHANGED = 4352
	}
}
