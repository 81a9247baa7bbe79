/*
 * Delegate type for handlers of active-cursor-change events, taking the sender and the event
 * object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_ActiveCursorChangeEventHandler(object sender, _DMeasGraphEvents_ActiveCursorChangeEvent e);
}
