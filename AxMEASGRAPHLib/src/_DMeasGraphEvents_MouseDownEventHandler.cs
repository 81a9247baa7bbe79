/*
 * Delegate type for handlers of mouse-down events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_MouseDownEventHandler(object sender, _DMeasGraphEvents_MouseDownEvent e);
}
