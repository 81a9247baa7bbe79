/*
 * Delegate type for handlers that receive the sender and a _DCommandBarsFrameEvents_UpdateEvent
 * argument.
 */
using System.Windows.Forms;

namespace AxXtremeCommandBars
{
    public delegate void _DCommandBarsFrameEvents_UpdateEventHandler(object sender, _DCommandBarsFrameEvents_UpdateEvent e);
}
