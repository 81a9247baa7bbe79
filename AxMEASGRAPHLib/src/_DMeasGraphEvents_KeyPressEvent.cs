/*
 * Carries keyAscii. A handler's change to it is written back to the caller.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_KeyPressEvent
    {
        public short keyAscii;

        public _DMeasGraphEvents_KeyPressEvent(short keyAscii)
        {
            this.keyAscii = keyAscii;
        }
    }
}
