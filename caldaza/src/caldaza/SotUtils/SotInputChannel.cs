/*
 * Input channel read result that also carries the channel's recording time.
 */
using System;

namespace caldaza.SotUtils
{
    public class SotInputChannel : SotRecorderChannel
    {
        public DateTime RecordingDateTime { get; internal set; }

        public SotInputChannel()
        { }
    }
}
