using System;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Interface for <see cref="INetMeasurement"/> collection object
    /// </summary>
    [Guid("3DC0FB99-CF6F-4123-AE09-01635907EA5E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetMeasurements: INetDatabaseBusinessObjects
    {
        /// <summary>
        /// Adds an item to the collection
        /// </summary>
        /// <param name="BusinessObject"><see cref="INetMeasurement"/> object to insert</param>
        /// <param name="Key">Optional parameter specifying a key</param>
        /// <param name="Before">Optional, If present, must be a 1-based collection index.</param>
        /// <param name="After">Optional. If present, must be a 1-based collection index.</param>
        [DispId(1)]
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        /// <summary>
        /// Returns the number of items in the collection
        /// </summary>
        /// <returns>Count</returns>
        [DispId(2)]
        int Count();

        /// <summary>
        /// Returns an enumerator for this collection
        /// </summary>
        /// <returns>IEnumerator</returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Returns an item from the collection
        /// </summary>
        /// <param name="Index">either Integer containing the 1-based index into the collection or String containing the key (index metric)</param>
        /// <returns></returns>
        [DispId(0)]
        new INetMeasurement this[object Index] { get; }

        /// <summary>
        /// Clear the collection
        /// </summary>
        void Clear();

        /// <summary>
        /// Specifies to check the unic id for measurements
        /// </summary>
        bool CheckOnUnicId { get; set; }

        /// <summary>
        /// Return a typed list from the collection.
        /// </summary>
        List<INetMeasurement> ToList();
    }
}
