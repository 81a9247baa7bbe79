/*
 * Delegate type for handlers of set-calc events, taking the sender and the event object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_SetCalcEventHandler(object sender, _DMeasGraphEvents_SetCalcEvent e);
}
