/*
 * Lists backstage styles.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-E030-4CD7-A5CC-813DAC29C611")]
	public enum XTPRibbonBackstageStyle
	{
		xtpRibbonBackstageOffice2010Style,
		xtpRibbonBackstageOffice2013Style,
		/// <summary>
		/// Office2016 is set to 1, the same value as Office2013, so the two cannot be told apart at
		/// runtime.
		/// </summary>
		xtpRibbonBackstageOffice2016Style = 1
	}
}
