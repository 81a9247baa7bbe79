/*
 * Delegate type for handlers of cursor-down events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_CursorDownEventHandler(object sender, _DMeasGraphEvents_CursorDownEvent e);
}
