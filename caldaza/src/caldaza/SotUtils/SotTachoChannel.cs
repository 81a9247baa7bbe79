/*
 * Read result for tacho channels; adds nothing to the shared base.
 */
namespace caldaza.SotUtils
{
    public class SotTachoChannel : SotRecorderChannel
    {
        public SotTachoChannel()
        { }
    }
}
