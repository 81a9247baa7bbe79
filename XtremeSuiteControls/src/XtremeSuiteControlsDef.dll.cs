/*
 * Declares COM-visible enumerations whose integer values pick drag and drop modes, picture
 * placement, orientations, progress scrolling, button styles, resizer borders and slider tick
 * placement for the controls. Each carries a fixed Guid so that COM clients and the type library
 * agree on the type's identity.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls
{
    [Guid("C0DE1920-B76E-427A-A6C9-6A19E0F0E3C7")]
    public enum OLEDragConstants
    {
        xtpOLEDragManual = 0,
        xtpOLEDragAutomatic = 1
    }

    [Guid("C0DE1920-4E87-4F1A-AEDD-84AD8BF4C3B6")]
    public enum OLEDropConstants
    {
        xtpOLEDropNone = 0,
        xtpOLEDropManual = 1
    }

    /// <summary>
    /// xtpPictureLeft and xtpPictureTop both equal 0, while Bottom, Middle, Stretch and Tile are
    /// single bits (4, 8, 16, 32) above the horizontal values 0 to 2. ORing one horizontal value
    /// with one of these bits therefore gives a distinct number: for example, xtpPictureCenter |
    /// xtpPictureBottom is 2 | 4 = 6. A value of 0 means both left and top, so mapping 0 back to a
    /// name cannot tell the two apart.
    /// </summary>
    [Guid("C0DE1920-A45D-4181-83EE-72F2FB8D1F0E")]
    public enum PictureAlignmentStyle
    {
        xtpPictureLeft = 0,
        xtpPictureRight = 1,
        xtpPictureCenter = 2,
        xtpPictureTop = 0,
        xtpPictureBottom = 4,
        xtpPictureMiddle = 8,
        xtpPictureStretch = 16,
        xtpPictureTile = 32
    }

    [Guid("C0DE1920-872E-42A7-BCC2-B67E8BD3C734")]
    public enum ProgressBarOrientation
    {
        xtpProgressBarHorizontal = 0,
        xtpProgressBarVertical = 1
    }

    [Guid("C0DE1920-7A5C-47CD-A3CB-25527E08967A")]
    public enum ProgressBarScrolling
    {
        xtpProgressBarStandard = 0,
        xtpProgressBarSmooth = 1,
        xtpProgressBarMarquee = 2
    }

    [Guid("C0DE1920-B1D5-4B3D-9172-14241BC03FC9")]
    public enum PushButtonStyle
    {
        xtpButtonNormal = 0,
        xtpButtonDropDown = 1,
        xtpButtonDropDownRight = 2,
        xtpButtonSplitDropDown = 3
    }

    [Guid("C0DE1920-7669-44AC-8834-6790DD2277F9")]
    public enum ResizerBorderStyle
    {
        xtpBorderNone = 0,
        xtpBorderFlat = 1,
        xtpBorderStaticEdge = 2,
        xtpBorderClientEdge = 3,
        xtpBorderFrame = 4
    }

    [Guid("C0DE1920-2964-4D21-9C6B-A6017F600A9F")]
    public enum ScrollBarOrientation
    {
        xtpScrollBarHorizontal = 0,
        xtpScrollBarVertical = 1
    }

    [Guid("C0DE1920-3D30-4185-915D-577CE41C6F49")]
    public enum SliderOrientation
    {
        xtpSliderHorizontal = 0,
        xtpSliderVertical = 1
    }

    [Guid("C0DE1920-C795-4DBA-A880-603A226E4951")]
    public enum SliderTickStyle
    {
        xtpSliderBottomRight = 0,
        xtpSliderTopLeft = 1,
        xtpSliderBoth = 2,
        xtpSliderNoTicks = 3
    }
}
