/*
 * Lists four docking directions with implicit values, from DockLeftOf 0 to DockBottomOf 3.
 */
using System;
using System.Runtime.InteropServices;

namespace XtremeDockingPane
{
    /// <summary>
    /// DockingDirection Enum
    /// </summary>
    [Guid("C0DE1920-ED99-4D66-B2EE-C6C7034767A4")]
    public enum DockingDirection
    {
        DockLeftOf,
        DockRightOf,
        DockTopOf,
        DockBottomOf,
    }
}
