/*
 * Delegate type for handlers that receive the sender and a
 * _DCommandBarsFrameEvents_TrackingModeChangedEvent argument.
 */
using System.Windows.Forms;

namespace AxXtremeCommandBars
{
    public delegate void _DCommandBarsFrameEvents_TrackingModeChangedEventHandler(object sender, _DCommandBarsFrameEvents_TrackingModeChangedEvent e);
}
