/*
 * Lists print orientation starting at 1.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-0C2F-42A5-9E16-C9E042B6E005")]
	public enum XTPPrintOrientation
	{
		/// <summary>
		/// Because numbering starts at 1, a default-initialized value of 0 matches no member.
		/// </summary>
		xtpOrientationPortrait = 1,
		xtpOrientationLandscape
	}
}
