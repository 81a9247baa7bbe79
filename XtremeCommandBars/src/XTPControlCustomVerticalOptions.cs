/*
 * Lists three options as 0 to 2. xtpVerticalHide is the default.
 */
namespace XtremeCommandBars
{
	public enum XTPControlCustomVerticalOptions
	{
		xtpVerticalHide,
		xtpVerticalShow,
		xtpVerticalButton
	}
}
