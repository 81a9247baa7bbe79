/*
 * Delegate type for handlers of fixed-measurements-dropped events, taking the sender and the event
 * object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_FixedMeasurementsDroppedEventHandler(object sender, _DMeasGraphEvents_FixedMeasurementsDroppedEvent e);
}
