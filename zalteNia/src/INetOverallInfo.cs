/*
 * Declares a COM dispatch contract grouping an overall action with per-channel overall data and an
 * XML export.
 */
using ELSAVIO.Common.Enums;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("C2462253-2D07-4054-B5D9-22459891DBE9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetOverallInfo
    {
        eOverallAction Action { get; set; }
        /// <summary>
        /// There is no setter, so channels are changed through the returned collection itself.
        /// </summary>
        INetOverallChannelInfos Channels { get; }
        string ToXML();
    }
}
