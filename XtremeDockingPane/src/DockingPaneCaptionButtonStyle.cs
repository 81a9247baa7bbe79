/*
 * Lists seven caption button styles with implicit values, from PaneCaptionButtonDefault 0 to
 * PaneCaptionButtonThemedToolWindow 6; the four Themed members take 3 to 6.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeDockingPane
{
    /// <summary>
    /// DockingPaneCaptionButtonStyle Enum
    /// </summary>
    [Guid("C0DE1920-F53E-41F3-A9A8-4BC1C9EA74FE")]
    public enum DockingPaneCaptionButtonStyle
    {
        PaneCaptionButtonDefault,
        PaneCaptionButtonOffice,
        PaneCaptionButtonOffice2003,
        PaneCaptionButtonThemedExplorerBar,
        PaneCaptionButtonThemedButton,
        PaneCaptionButtonThemedToolBar,
        PaneCaptionButtonThemedToolWindow,
    }
}
