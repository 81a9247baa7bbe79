using System;

using System.Runtime.InteropServices;
using System.Collections;

namespace zalteNia
{
    /// <summary>
    /// Interface for <see cref="NetModules"/> collection object
    /// </summary>
    [Guid("FDF62320-7D5A-4b4f-A5B1-6969E728DCF6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetModules
    {
        /// <summary>
        /// Adds a new element to the collection
        /// </summary>
        /// <param name="Item">The element to add into the collection</param>
        /// <param name="Key">Optional Key</param>
        /// <param name="Before">Optional, If present, must be a 1-based collection index.</param>
        /// <param name="After">Optional. If present, must be a 1-based collection index.</param>
        [DispId(1)]
        void Add(ref IComponentInterface Item, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);
        
        /// <summary>
        /// Returns the number of elements in the collection
        /// </summary>
        /// <returns>count</returns>
        [DispId(2)]
        int Count();
        
        /// <summary>
        /// Returns an enumerator for this collection.
        /// </summary>
        /// <returns>IEnumerator</returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();
        
        /// <summary>
        /// Returns an indexed element
        /// </summary>
        /// <param name="Index"></param>
        /// <returns>the indexed element</returns>
        [DispId(0)]
        IComponentInterface Item(ref object Index);

        /// <summary>
        /// Removes an element from the collection
        /// </summary>
        /// <param name="Index">The unique index or key of the element to remove</param>
        [DispId(3)]
        void Remove(ref object Index);

        /// <summary>
        /// Clear the collection
        /// </summary>
        [DispId(4)]
        void Clear();

        /// <summary>
        /// Whether elements are released when they are removed. It is hidden from COM by
        /// ComVisible(false), so only managed callers can set it, even though it has DispId 5.
        /// </summary>
        [DispId(5)]
        [ComVisible(false)]
        bool ReleaseAtRemove { get; set; }


        /// <summary>
        /// Accessors for specific components. They return object, so late-bound callers must cast
        /// the result themselves. hWnd is optional and passed by reference.
        /// </summary>
        object Chart([Optional] ref object hWnd);

        /// <summary>
        /// Takes no arguments and returns object, unlike Chart, which accepts a window handle.
        /// </summary>
        object MultiChart();
        
        /// <summary>
        /// Returns object, like Chart and MultiChart, so callers cast it.
        /// </summary>
        object ProjectBrowser();
    }
}
