/*
 * Delegate type for handlers of mouse-up events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_MouseUpEventHandler(object sender, _DMeasGraphEvents_MouseUpEvent e);
}
