/*
 * Dispatch collection contract for input channels, shaped like a COM collection. Add and Remove
 * take variant-style ref objects, and items are reached through Item or a default indexer. Extra
 * members clear or trim the list, look up a channel by database id and mute list-change
 * notifications.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("A90A56C5-625F-4db2-BC58-FD40D107D471"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetInputChannels
	{
		/// <summary>
		/// Key, Before and After are optional ref parameters, so COM callers may leave them out.
		/// </summary>
		void Add(ref object BusinessObject, [Optional]ref object Key, [Optional]ref object Before, [Optional]ref object After);
		int Count();
		IEnumerator GetEnumerator();
		INetInputChannel Item(ref object Index);
		/// <summary>
		/// IndexerName makes the indexer appear to late-bound callers as a member named _Default.
		/// </summary>
		[IndexerName("_Default")]
		INetInputChannel this[object Index] { get; set; }
		void Remove(ref object Index);
		bool IsReadOnly { get; }
		bool Contains(INetInputChannel BusinessObject);
		void CopyTo(INetInputChannel[] BusinessObject, int index);
		void Clear();
        /// <summary>
        /// used to suppress event when the collection is changing
        /// </summary>
        bool RaiseListChangedEvent { get; set; }
		void Reduce(Int32 count);
		Int32 FindIndex(string databaseId);
	}
}
