using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Ice-Breaker recorder channel component interface
    /// </summary>
    [Guid("9ec7245c-212b-4747-88d2-bec1a5179418")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetRecorderChannel
    {
        /// <summary>
        /// Id of the related recorder
        /// </summary>
        string RecorderId { get; }

        /// <summary>
        /// Name of the channel
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Designates the ClsidLoader data element
        /// </summary>
        string ClsidLoader { get; }

        /// <summary>
        /// Designate the ChannelFileId data element
        /// </summary>
        string ChannelFileID { get; }
    }
}
