/*
 * Carries prevMarker to handlers. Nothing copies a changed value back to the caller.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_ActiveMarkerChangeEvent
    {
        public int prevMarker;

        public _DMeasGraphEvents_ActiveMarkerChangeEvent(int prevMarker)
        {
            this.prevMarker = prevMarker;
        }
    }
}
