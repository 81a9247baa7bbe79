/*
 * Delegate type for handlers of HCursor-move events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_HCursorMoveEventHandler(object sender, _DMeasGraphEvents_HCursorMoveEvent e);
}
