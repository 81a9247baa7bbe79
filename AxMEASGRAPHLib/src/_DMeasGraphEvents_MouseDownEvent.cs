/*
 * Holds button, shift and the integer x and y coordinates exactly as received. Nothing converts
 * them or copies them back to the caller.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_MouseDownEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _DMeasGraphEvents_MouseDownEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
