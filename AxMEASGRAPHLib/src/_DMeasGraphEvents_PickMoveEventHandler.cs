/*
 * Delegate type for handlers of pick-move events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_PickMoveEventHandler(object sender, _DMeasGraphEvents_PickMoveEvent e);
}
