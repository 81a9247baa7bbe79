/*
 * Carries the xml string. A handler's replacement, including null, is copied back to the caller.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_FixedMeasurementsDroppedEvent
    {
        public string xml;

        public _DMeasGraphEvents_FixedMeasurementsDroppedEvent(string xml)
        {
            this.xml = xml;
        }
    }
}
