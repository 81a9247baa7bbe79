/*
 * Delegate type for handlers of drop events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_OnDropEventHandler(object sender, _DMeasGraphEvents_OnDropEvent e);
}
