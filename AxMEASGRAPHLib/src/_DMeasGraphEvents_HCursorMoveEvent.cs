/*
 * Holds button, shift, a float value and a cursor index, assigned in constructor order. The
 * multicaster never reads them back, so edits stay local.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_HCursorMoveEvent
    {
        public short button;
        public short shift;
        public float value;
        public int cursor;

        public _DMeasGraphEvents_HCursorMoveEvent(short button, short shift, float value, int cursor)
        {
            this.button = button;
            this.shift = shift;
            this.value = value;
            this.cursor = cursor;
        }
    }
}
