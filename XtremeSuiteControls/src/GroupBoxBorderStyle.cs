/*
 * Lists three group box border styles, numbered 0 to 2.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
	[Guid("C0DE1920-565C-405B-8217-F4B1C31FD792")]
	public enum GroupBoxBorderStyle
	{
		xtpFrameBorder = 0,
		xtpFrameSingleLine = 1,
		xtpFrameNone = 2
	}
}
