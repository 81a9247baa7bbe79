/*
 * Lists image states as 0 to 4. xtpImageNormal is the default.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-5DA5-48E6-AA90-433DF9926E69")]
	public enum XTPImageState
	{
		xtpImageNormal,
		xtpImageDisabled,
		xtpImageHot,
		xtpImageChecked,
		xtpImagePressed
	}
}
