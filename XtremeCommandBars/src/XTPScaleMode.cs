/*
 * Lists scale modes as 0 to 2. xtpScaleAuto is the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-5DA5-48E6-AA90-433DF9922339")]
	public enum XTPScaleMode
	{
		xtpScaleAuto,
		xtpScalePixel,
		xtpScaleTwip
	}
}
