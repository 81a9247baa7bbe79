/*
 * Delegate type for handlers of key-down events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_KeyDownEventHandler(object sender, _DMeasGraphEvents_KeyDownEvent e);
}
