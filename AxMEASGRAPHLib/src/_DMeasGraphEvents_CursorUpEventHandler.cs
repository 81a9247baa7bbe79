/*
 * Delegate type for handlers of cursor-up events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_CursorUpEventHandler(object sender, _DMeasGraphEvents_CursorUpEvent e);
}
