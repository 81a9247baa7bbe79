/*
 * Declares a COM collection of INetSourceChannel objects with add, remove, lookup, enumeration,
 * containment, copying, clearing and Reduce.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("92129D7D-E829-4217-9CA2-B763E1913601")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSourceChannels
    {
        void Add(ref Object BusinessObject, [Optional] ref Object Key, [Optional] ref Object Before, [Optional] ref Object After);
        Int32 Count();
        IEnumerator GetEnumerator();
        INetSourceChannel Item(ref Object Index);

        /// <summary>
        /// Renames the indexer's underlying property from Item to _Default, because the method Item
        /// above already uses that name and the two would otherwise clash.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        INetSourceChannel this[dynamic Index] { get;set; }
        void Remove(ref Object Index);
        bool IsReadOnly { get; }

        bool Contains(INetSourceChannel BusinessObject);
        void CopyTo(INetSourceChannel[] BusinessObject, int index);
        void Clear();
        void Reduce(int count);
    }
}
