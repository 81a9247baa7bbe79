/*
 * Defines plain integer option sets for shadows and scaling. FrameShadowMode names only 0 and 9 to
 * 11, and XTPFormShadowPosition starts at 1, so 0 has no name there.
 */
namespace XtremeSuiteControls
{
	public enum FrameShadowMode
	{
		xtpFrameShadowDisable = 0,
		xtpFrameShadowEnable = 9,
		xtpFrameShadowEnableClip = 10,
		xtpFrameShadowEnableClipPost = 11
	}
	public enum XTPScaleMode
	{
		xtpScaleNone = 0,
		xtpScaleVisible = 1,
		xtpScaleAll = 2
	}
	public enum XTPFormShadowMode
	{
		xtpFormShadowDisable = 0,
		xtpFormDesktopShadow = 1,
		xtpFormCustomShadow = 2,
		xtpFormLayeredShadow = 3,
		xtpFormSoftShadow = 4
	}
	public enum XTPFormShadowPosition
	{
		xtpFormShadowBottomRight = 1,
		xtpFormShadowTopLeft = 2
	}
}
