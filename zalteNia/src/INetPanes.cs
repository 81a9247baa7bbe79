using System.Runtime.InteropServices;
using System.Collections;

namespace zalteNia
{
    /// <summary>
    /// Collection interface for panes.
    /// </summary>
    [Guid("A869C9EF-FC30-47a8-AF04-A657C5A17237")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetPanes
    {
        /// <summary>
        /// Adds a <see cref="INetPane"/> to the collection.
        /// </summary>
        /// <param name="oControl">The pane to add</param>
        /// <param name="Key">Optional parameter specifying a unique key</param>
        /// <param name="Before">Optional If present, must be a 1-based collection index.</param>
        /// <param name="After">Optional. If present, must be a 1-based collection index.</param>
        void Add(ref INetPane oControl, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);
        /// <summary>
        /// returns the numer of panes in the collection
        /// </summary>
        /// <returns></returns>
        int Count();
        /// <summary>
        /// Returns an enmerator object for the current collection.
        /// </summary>
        /// <returns></returns>
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Returns an indexed property
        /// </summary>
        /// <param name="key">key to search for</param>
        /// <returns></returns>
        new INetPane this[object key] { get; }

        /// <summary>
        /// Clear the collection
        /// </summary>
        void Clear();
    }
}
