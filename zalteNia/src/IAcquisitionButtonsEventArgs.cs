/*
 * COM-visible event data naming an acquisition button and whether it is enabled.
 */
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid( "3F9E9F3F-518F-4CF4-8741-94911B2AF560" )]
    [ComVisible( true )]
    public interface IAcquisitionButtonsEventArgs
    {
        string Button { get; set; }
        bool Enabled { get; set; }
    }
}
