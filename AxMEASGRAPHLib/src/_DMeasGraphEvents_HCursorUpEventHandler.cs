/*
 * Delegate type for handlers of HCursor-up events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_HCursorUpEventHandler(object sender, _DMeasGraphEvents_HCursorUpEvent e);
}
