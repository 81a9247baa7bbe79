/*
 * Mixes an alignment value with separate flag bits.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-61F1-4EA0-BB7E-60C0AC4A9BCC")]
	public enum XTPCommandBarEditStyle
	{
		xtpEditStyleLeft,
		xtpEditStyleCenter,
		xtpEditStyleRight,
		/// <summary>
		/// Alignment uses 0 to 2, while LowerCase (16) and Password (32) are single bits that can
		/// be ORed with an alignment: Right | Password gives 34.
		/// </summary>
		xtpEditStyleLowerCase = 16,
		xtpEditStylePassword = 32
	}
}
