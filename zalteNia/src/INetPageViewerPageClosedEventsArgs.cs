using System.Runtime.InteropServices;
using System;

namespace zalteNia
{
    /// <summary>
    /// Interface used to share information between pages when counterpart page is closed.
    /// This interface is used by the <see cref="NetPageViewerPageClosedEvent"/> event
    /// </summary>
    [Guid("8847E0B8-DD1D-4526-BD71-003137CBB927")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPageViewerPageClosedEventsArgs
    {
        /// <summary>
        /// the closed component name
        /// </summary>
        string ComponentName { get; set; }
    }
}
