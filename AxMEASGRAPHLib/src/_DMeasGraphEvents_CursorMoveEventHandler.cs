/*
 * Delegate type for handlers of cursor-move events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_CursorMoveEventHandler(object sender, _DMeasGraphEvents_CursorMoveEvent e);
}
