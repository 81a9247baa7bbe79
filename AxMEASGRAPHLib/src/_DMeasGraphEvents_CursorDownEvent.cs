/*
 * Holds button, shift and cursor exactly as received. The shorts stay short, and nothing is
 * returned to the caller.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_CursorDownEvent
    {
        public short button;
        public short shift;
        public int cursor;

        public _DMeasGraphEvents_CursorDownEvent(short button, short shift, int cursor)
        {
            this.button = button;
            this.shift = shift;
            this.cursor = cursor;
        }
    }
}
