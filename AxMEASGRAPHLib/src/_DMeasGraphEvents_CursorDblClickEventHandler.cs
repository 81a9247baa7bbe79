/*
 * Delegate type for handlers of cursor-double-click events, taking the sender and the event
 * object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_CursorDblClickEventHandler(object sender, _DMeasGraphEvents_CursorDblClickEvent e);
}
