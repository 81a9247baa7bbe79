/*
 * Holds the index of the removed horizontal cursor. It is stored as received.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_HCursorRemoveEvent
    {
        public int cursor;

        public _DMeasGraphEvents_HCursorRemoveEvent(int cursor)
        {
            this.cursor = cursor;
        }
    }
}
