/*
 * Delegate type for handlers of key-press events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_KeyPressEventHandler(object sender, _DMeasGraphEvents_KeyPressEvent e);
}
