/*
 * Delegate type for handlers of cursor-click events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_CursorClickEventHandler(object sender, _DMeasGraphEvents_CursorClickEvent e);
}
