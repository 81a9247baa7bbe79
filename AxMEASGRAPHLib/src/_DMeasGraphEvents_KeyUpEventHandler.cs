/*
 * Delegate type for handlers of key-up events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_KeyUpEventHandler(object sender, _DMeasGraphEvents_KeyUpEvent e);
}
