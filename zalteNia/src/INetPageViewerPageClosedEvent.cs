using System.Runtime.InteropServices;
using System;

namespace zalteNia
{
    /// <summary>
    /// Interface used to share informations between pages when counterpart page is closed.
    /// This interface is used by the <see cref="NetPageViewerPageClosedEvent"/>
    /// </summary>
    [Guid("834CBB0E-B0F1-4067-8909-94EBF865DABC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPageViewerPageClosedEvent
    {
        /// <summary>
        /// Gets the component name of the pane to be closed? checked or unchecked
        /// </summary>
        string ComponentName { get; set; }

        /// <summary>
        /// Gets the component progId of the pane to be closed.
        /// </summary>
        string ComponentProgId { get; set; }

        /// <summary>
        /// Gets the OnPageClosed event handler for this collection
        /// </summary>
        NetPageViewerPageClosedEvent OnPageClosed { get; set; }
    }
}
