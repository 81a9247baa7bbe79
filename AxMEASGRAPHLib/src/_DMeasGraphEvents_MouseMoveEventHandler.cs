/*
 * Delegate type for handlers of mouse-move events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_MouseMoveEventHandler(object sender, _DMeasGraphEvents_MouseMoveEvent e);
}
