/*
 * Holds the cursor index of a cursor click. It is stored as received.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_CursorClickEvent
    {
        public int cursor;

        public _DMeasGraphEvents_CursorClickEvent(int cursor)
        {
            this.cursor = cursor;
        }
    }
}
