/*
 * Lists bar types as 0 to 3, with xtpBarTypeMenuBar as the default value 0.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-60B9-472F-8ED0-50225CDF88BB")]
	public enum XTPBarType
	{
		xtpBarTypeMenuBar,
		xtpBarTypeNormal,
		xtpBarTypePopup,
		xtpBarTypeRibbon
	}
}
