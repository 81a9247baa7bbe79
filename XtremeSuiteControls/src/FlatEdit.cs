/*
 * Names five color slots, 26 to 30, passed to IColorManager.SetColor.
 */
namespace XtremeSuiteControls
{
	public enum XTPColorManagerColor
	{
		xtpColorEditNormalText = 26,
		xtpColorEditDisabled = 27,
		xtpColorSpinButtonNormal = 28,
		xtpColorSpinButtonPressed = 29,
		xtpColorSpinButtonHot = 30
	}

}
