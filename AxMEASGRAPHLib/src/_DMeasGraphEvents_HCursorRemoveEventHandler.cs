/*
 * Delegate type for handlers of HCursor-remove events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_HCursorRemoveEventHandler(object sender, _DMeasGraphEvents_HCursorRemoveEvent e);
}
