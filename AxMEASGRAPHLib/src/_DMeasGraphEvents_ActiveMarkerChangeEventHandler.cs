/*
 * Delegate type for handlers of active-marker-change events, taking the sender and the event
 * object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_ActiveMarkerChangeEventHandler(object sender, _DMeasGraphEvents_ActiveMarkerChangeEvent e);
}
