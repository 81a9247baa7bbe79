/*
 * Gives the two combo styles: xtpComboNormal is 0 and xtpComboLabel is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeCommandBars
{
	[Guid("C0DE1920-F635-46F2-8DDF-8A57EDB13A95")]
	public enum XTPComboStyle
	{
		xtpComboNormal,
		xtpComboLabel
	}
}
