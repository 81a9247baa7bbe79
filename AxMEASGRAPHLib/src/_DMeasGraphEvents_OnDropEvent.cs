/*
 * Holds the measurements object reference as passed, not copied, together with the integer
 * dropEffect.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_OnDropEvent
    {
        public object measurements;
        public int dropEffect;

        public _DMeasGraphEvents_OnDropEvent(object measurements, int dropEffect)
        {
            this.measurements = measurements;
            this.dropEffect = dropEffect;
        }
    }
}
