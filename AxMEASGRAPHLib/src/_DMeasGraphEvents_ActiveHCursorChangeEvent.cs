/*
 * Carries prevCursor for horizontal-cursor changes. The value flows one way, to the handlers only.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_ActiveHCursorChangeEvent
    {
        public int prevCursor;

        public _DMeasGraphEvents_ActiveHCursorChangeEvent(int prevCursor)
        {
            this.prevCursor = prevCursor;
        }
    }
}
