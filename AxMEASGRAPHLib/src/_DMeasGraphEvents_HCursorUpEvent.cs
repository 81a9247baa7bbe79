/*
 * Holds button, shift and a float value, with no cursor index. The values flow one way, to the
 * handlers only.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_HCursorUpEvent
    {
        public short button;
        public short shift;
        public float value;

        public _DMeasGraphEvents_HCursorUpEvent(short button, short shift, float value)
        {
            this.button = button;
            this.shift = shift;
            this.value = value;
        }
    }
}
