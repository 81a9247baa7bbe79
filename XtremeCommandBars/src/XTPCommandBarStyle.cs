/*
 * Holds one style bit, with the value 0x400000.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-98A5-4403-98ED-1A224CBEAF22")]
	public enum XTPCommandBarStyle
	{
		XTP_CBRS_GRIPPER = 4194304
	}
}
