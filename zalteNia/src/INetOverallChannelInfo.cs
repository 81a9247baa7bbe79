using ELSAVIO.Common.Enums;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Interface <see cref="INetOverallChannelInfo"/> to access data on overall data for a measured channel
    /// </summary>
    [Guid("34411AFF-0180-4572-9076-E651A1A386E7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetOverallChannelInfo
    {
        /// <summary>
        /// Specifies the Channel Number
        /// </summary>
        int Id { get; set; }

        /// <summary>
        /// Specifies the Channel Name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Specifies the Channel Physical Unit (e.g. 'g') 
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// Specifies the Unit to mV/Unit
        /// </summary>
        float Sensitivity { get; set; }

        /// <summary>
        /// Specifies the Calibration type Default "Manual"
        /// </summary>
        string CalibrationType { get; set; }

        /// <summary>
        /// Specifies the Signal Conditioner Pre-Gain (dB)
        /// </summary>
        float PreGain { get; set; }

        /// <summary>
        /// Specifies the hardware input range (if Overload is detected)
        /// </summary>
        float Range { get; set; }

        /// <summary>
        /// Specifies the Hardware max acquisition system range
        /// </summary>
        float MaxRange { get; set; }

        /// <summary>
        /// Specifies if an Overload was detected - only Action='Log'
        /// </summary>
        OverloadStatus Flag { get; set; }

        /// <summary>
        /// Create a clone for this channel
        /// </summary>
        /// <returns>a new INetOverallChannelInfo</returns>
        INetOverallChannelInfo Clone();
    }
}
