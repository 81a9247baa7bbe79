/*
 * Selects the picker's display format; values run 0 to 3 in order.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[Guid("C0DE1920-0365-4895-B8DD-8E7A3A774BBB")]
	public enum DateTimeFormat
	{
		xtpPickerLongDate = 0,
		xtpPickerShortDate = 1,
		xtpPickerTime = 2,
		xtpPickerCustom = 3
	}
}
