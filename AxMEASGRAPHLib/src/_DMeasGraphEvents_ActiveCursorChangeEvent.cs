/*
 * Carries prevCursor to handlers. A handler's change to it is not passed back to the caller.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_ActiveCursorChangeEvent
    {
        public int prevCursor;

        public _DMeasGraphEvents_ActiveCursorChangeEvent(int prevCursor)
        {
            this.prevCursor = prevCursor;
        }
    }
}
