/*
 * Carries keyCode and shift. Only a handler's change to keyCode reaches the caller; shift is never
 * copied back.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_KeyDownEvent
    {
        public short keyCode;
        public short shift;

        public _DMeasGraphEvents_KeyDownEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
}
