/*
 * Delegate type for handlers of pick events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_PickEventHandler(object sender, _DMeasGraphEvents_PickEvent e);
}
