/*
 * Lists caption directions: two fixed ones, horizontal 0 and vertical 1, and two automatic ones
 * chosen by position 2 or by size 3.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeDockingPane
{
    /// <summary>
    /// DockingPaneCaptionDirection Enum
    /// </summary>
    [Guid("C0DE1920-F185-4A66-941D-56F7CEEFBBAA")]
    public enum DockingPaneCaptionDirection
    {
        PaneCaptionHorizontal,
        PaneCaptionVertical,
        PaneCaptionAutoByPosition,
        PaneCaptionAutoBySize,
    }
}
