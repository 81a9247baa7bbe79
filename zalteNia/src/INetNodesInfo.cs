using System.Xml;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Defines a node information
    /// </summary>
    [Guid("893a4b10-6f0f-4aeb-b2c9-e044b77b3c3b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetNodesInfo
    {
        /// <summary>
        /// Gets the Node structure in Xml format
        /// </summary>
        /// <returns></returns>
        string ToXML();

        /// <summary>
        /// Identifier for a given part into a project in order to pass a ExportType to a
        /// Export component for a given Node(if any)
        /// </summary>
        string Identifier { get; set; }
    }
}
