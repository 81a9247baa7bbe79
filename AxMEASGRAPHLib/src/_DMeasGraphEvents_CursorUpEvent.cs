/*
 * Holds button, shift and cursor for a cursor release. The values are stored unchanged and flow
 * one way.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_CursorUpEvent
    {
        public short button;
        public short shift;
        public int cursor;

        public _DMeasGraphEvents_CursorUpEvent(short button, short shift, int cursor)
        {
            this.button = button;
            this.shift = shift;
            this.cursor = cursor;
        }
    }
}
