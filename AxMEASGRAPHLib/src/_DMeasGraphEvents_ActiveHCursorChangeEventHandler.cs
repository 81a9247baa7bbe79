/*
 * Delegate type for handlers of active-HCursor-change events, taking the sender and the event
 * object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_ActiveHCursorChangeEventHandler(object sender, _DMeasGraphEvents_ActiveHCursorChangeEvent e);
}
