/*
 * Names the background images, numbered 0 to 14, with XTPNone as 0 and so the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-9B81-4BD7-A10A-78835F63F82E")]
	public enum XTPBackImage
	{
		XTPNone,
		XTPCalligraphy,
		XTPCirclesAndStripes,
		XTPCircuit,
		XTPClouds,
		XTPDoodleCircles,
		XTPDoodleDiamonds,
		XTPGeometry,
		XTPLunchBox,
		XTPSchoolSupplies,
		XTPSpring,
		XTPStars,
		XTPStraws,
		XTPTreeRings,
		XTPUnderWater
	}
}
