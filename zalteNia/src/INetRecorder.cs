using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Ice-Breaker recorder component interface
    /// </summary>
    [Guid("0F1C6626-CA56-4306-9AC0-B43F6E618D3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetRecorder
    {
        /// <summary>
        /// Returns the recorder workspace id 
        /// </summary>
        string WorkspaceId { get; }

        /// <summary>
        /// Returns or sets the recorder file name
        /// </summary>
        string Filename { get; set; }
    }
}
