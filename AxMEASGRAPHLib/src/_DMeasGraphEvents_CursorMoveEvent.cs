/*
 * Holds button, shift and cursor for a cursor move. The values are stored unchanged and never
 * copied back.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_CursorMoveEvent
    {
        public short button;
        public short shift;
        public int cursor;

        public _DMeasGraphEvents_CursorMoveEvent(short button, short shift, int cursor)
        {
            this.button = button;
            this.shift = shift;
            this.cursor = cursor;
        }
    }
}
