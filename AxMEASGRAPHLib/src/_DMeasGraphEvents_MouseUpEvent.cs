/*
 * Holds button, shift and the integer x and y coordinates of a release. They are stored unchanged
 * and flow one way.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_MouseUpEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DMeasGraphEvents_MouseUpEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
