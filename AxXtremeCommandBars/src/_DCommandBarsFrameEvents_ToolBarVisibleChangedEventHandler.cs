/*
 * Delegate type for handlers that receive the sender and a
 * _DCommandBarsFrameEvents_ToolBarVisibleChangedEvent argument.
 */
using System.Windows.Forms;

namespace AxXtremeCommandBars
{
    public delegate void _DCommandBarsFrameEvents_ToolBarVisibleChangedEventHandler(object sender, _DCommandBarsFrameEvents_ToolBarVisibleChangedEvent e);
}
