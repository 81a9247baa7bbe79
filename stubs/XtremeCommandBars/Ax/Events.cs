// Stand-in for the event argument classes and handler delegates of the command bars ActiveX
// wrapper (AxXtremeCommandBars): the _DCommandBarsEvents_* events AxCommandBars raises and the
// event classes the part's _DCommandBarsFrameEvents_* delegates name.
using XtremeCommandBars;

namespace AxXtremeCommandBars
{
    public delegate void _DCommandBarsEvents_ExecuteEventHandler(object sender, _DCommandBarsEvents_ExecuteEvent e);
    public delegate void _DCommandBarsEvents_GetClientBordersWidthEventHandler(object sender, _DCommandBarsEvents_GetClientBordersWidthEvent e);
    public delegate void _DCommandBarsEvents_ToolBarVisibleChangedEventHandler(object sender, _DCommandBarsEvents_ToolBarVisibleChangedEvent e);

    public class _DCommandBarsEvents_ExecuteEvent
    {
        public CommandBarControl control;

        public _DCommandBarsEvents_ExecuteEvent(CommandBarControl control)
        {
            this.control = control;
        }
    }

    /// <summary>
    /// Widths the handler reserves at the edges of the client area.
    /// </summary>
    public class _DCommandBarsEvents_GetClientBordersWidthEvent
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public class _DCommandBarsEvents_ToolBarVisibleChangedEvent
    {
        public CommandBar toolBar;

        public _DCommandBarsEvents_ToolBarVisibleChangedEvent(CommandBar toolBar)
        {
            this.toolBar = toolBar;
        }
    }

    public class _DCommandBarsFrameEvents_ToolBarVisibleChangedEvent
    {
    }

    public class _DCommandBarsFrameEvents_TrackingModeChangedEvent
    {
    }

    public class _DCommandBarsFrameEvents_UpdateEvent
    {
    }
}
