/*
 * Same nine fields and order as the pick event, three ints then six floats, filled from the
 * constructor. It is a separate type, so a handler written for one event type cannot be attached
 * to the other. Nothing is returned to the caller.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_PickMoveEvent
    {
        public int paneS1L2U3;
        public int paneWidth;
        public int paneHeight;
        public float fXuser;
        public float fY1user;
        public float fY2user;
        public float fXsi;
        public float fY1si;
        public float fY2si;

        public _DMeasGraphEvents_PickMoveEvent(int paneS1L2U3, int paneWidth, int paneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si)
        {
            this.paneS1L2U3 = paneS1L2U3;
            this.paneWidth = paneWidth;
            this.paneHeight = paneHeight;
            this.fXuser = fXuser;
            this.fY1user = fY1user;
            this.fY2user = fY2user;
            this.fXsi = fXsi;
            this.fY1si = fY1si;
            this.fY2si = fY2si;
        }
    }
}
