/*
 * Holds ca exactly as received. A handler's change to it is not returned.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_SetCalcEvent
    {
        public int ca;

        public _DMeasGraphEvents_SetCalcEvent(int ca)
        {
            this.ca = ca;
        }
    }
}
