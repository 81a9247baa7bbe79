using System.Runtime.InteropServices;
using System.Collections;

namespace zalteNia
{
    /// <summary>
    /// Collection of per-channel overall info. Unlike the other collections, Count is a property,
    /// and the default member (DispId 0) is an int indexer with no key lookup.
    /// </summary>
    [Guid("52A34A52-6193-46ac-9AC7-43C9C9AE234D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetOverallChannelInfos
    {
        /// <summary>
        /// Add a <see cref="INetOverallChannelInfo"/>OverallChannelInfo to this collection
        /// </summary>
        /// <param name="netOverallChannelInfo">element to be added</param>
        [DispId(1)]
        void Add(ref INetOverallChannelInfo netOverallChannelInfo);

        /// <summary>
        /// Gets the count of OverallChannelInfos instance
        /// </summary>
        [DispId(2)]
        int Count { get; }

        /// <summary>
        /// Gets an <see cref="IEnumerator"/> for the current collection.
        /// </summary>
        /// <returns></returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Default getter
        /// </summary>  
        [DispId(0)]
        new INetOverallChannelInfo this[int index] { get; }

        /// <summary>
        /// Clear the collection
        /// </summary>
        void Clear();
    }
}
