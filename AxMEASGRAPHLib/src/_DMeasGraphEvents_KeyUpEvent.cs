/*
 * Carries keyCode and shift. keyCode is copied back to the caller after the handlers run, while
 * shift is not.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_KeyUpEvent
    {
        public short keyCode;
        public short shift;

        public _DMeasGraphEvents_KeyUpEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
}
