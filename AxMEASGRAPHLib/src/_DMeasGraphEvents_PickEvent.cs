/*
 * Holds the nine values of a pick callback, three ints followed by six floats, assigned under the
 * same names and in the same order as the constructor parameters. The fields are public and
 * writable, but the multicaster never reads them back, so changes stay with the handlers.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_PickEvent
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

        public _DMeasGraphEvents_PickEvent(int paneS1L2U3, int paneWidth, int paneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si)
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
