/*
 * Lists special command ids with explicit values.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-9F1F-4BA8-8943-8AC219C9E80F")]
	public enum XTPCommandBarsSpecialCommands
	{
		XTP_ID_RIBBONCONTROLTAB = 9604,
		XTP_ID_RIBBONCUSTOMIZE = 9607,
		XTP_ID_CUSTOMIZE_ADDORREMOVE = 9122,
		XTP_ID_CUSTOMIZE_RESET = 9123,
		XTP_ID_TOOLBAR_EXPAND = 9148,
		XTP_ID_TOOLBAR_HIDE = 9149,
		XTP_ID_WORKSPACE_CANCEL = 9159,
		XTP_ID_WINDOWLIST = 35000,
		/// <summary>
		/// Implicit values follow the previous member: XTP_ID_CUSTOMIZE is 35001 and
		/// XTP_ID_WORKSPACE_ACTIONS is 35002.
		/// </summary>
		XTP_ID_CUSTOMIZE,
		XTP_ID_WORKSPACE_ACTIONS,
		XTP_ID_TOOLBARLIST = 59392,
		/// <summary>
		/// XTP_ID_FILE_MRU is set explicitly to 35003 because the member before it jumps to 59392.
		/// </summary>
		XTP_ID_FILE_MRU = 35003
	}
}
