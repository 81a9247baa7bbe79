using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace zalteNia
{
    /// <summary>
    /// Definition of the Parameters class. Used to contain a collection of USK parameter.
    /// </summary>
    [Guid("787AEE0E-469D-4b1c-A83E-B3FEA9F033B3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetParameters
    {
        /// <summary>
        /// Add a <see cref="INetParameter"/> to this collection
        /// </summary>
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        /// <summary>
        /// Returns the number of <see cref="INetParameter"/>s in this collection
        /// </summary>
        int Count();

        /// <summary>
        /// Returns an <see cref="IEnumerator"/> for the current collection
        /// </summary>
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Returns an indexed <see cref="INetParameter"/> property
        /// </summary>
        /// <param name="Index">the <see cref="INetParameter"/> Index</param>
        new INetParameter Item(ref object Index);

        /// <summary>
        /// IndexerName gives the indexer the COM name _Default. It reads and writes through the
        /// same object key that Item and Remove accept.
        /// </summary>
        [IndexerName("_Default")]
        new INetParameter this[object Index] { get; set; }

        /// <summary>
        /// Remove <see cref="INetParameter"/> from the collectio
        /// </summary>
        /// <param name="Index"></param>
        void Remove(ref object Index);

        /// <summary>
        /// Return true if the current collection is read only.
        /// </summary>
        new bool IsReadOnly { get; }

        /// <summary>
        /// Return true if the collection contains the searched value.
        /// </summary>
        /// <param name="BusinessObject">Value to search for</param>
        /// <returns>true if the value is present, false otherwise</returns>
        new bool Contains(INetParameter BusinessObject);

        /// <summary>
        /// Copy the current collection to the searched array.
        /// </summary>
        /// <param name="BusinessObject">array of <see cref="INetParameter"/>s</param>
        /// <param name="index">index at which to start copy</param>
        new void CopyTo(INetParameter[] BusinessObject, int index);

        /// <summary>
        /// Clear the current collection
        /// </summary>
        void Clear();

        /// <summary>
        /// Returns the parame, if any, as a binary blob.
        /// </summary>
        byte[] ToBytes();

        /// <summary>
        /// Returns the parameters as a binary blob.
        /// </summary>
        string WriteShm();

        /// <summary>
        /// Retrieve from the specified shared memory, if any, parameters it contains 
        /// </summary>
        /// <param name="ShmId">Index of the shered memory to read</param>
        bool ReadShm(string ShmId);

        /// <summary>
        /// Returns a boolean flag specifying if a parameter with a given name is present in the current collection
        /// </summary>
        /// <param name="name">parameter's name to test</param>
        bool ContainsMetaDataName(string name);

        /// <summary>
        /// removes a parameter by the specified name
        /// </summary>
        /// <param name="name">parameter's name sought for</param>
        void RemoveParameter(string name);

        /// <summary>
        /// Returns the value for the corresponding parameter name
        /// </summary>
        /// <param name="name">parameter's name to return the value for</param>
        /// <returns></returns>
        string GetValueForMetaDataName(string name);

        /// <summary>
        /// sets the value for the corresponding parameter name
        /// </summary>
        /// <param name="name">parameter's name to set the value for</param>
        /// <param name="value">the new value</param>
        void SetValueForMetaDataName(string name, string value);

        /// <summary>
        /// Specifies explicitly to parse the collection as a blob, then adding it to the
        /// current collection.
        /// </summary>
        /// <param name="parametersBlob">the parameters blob</param>
        /// <returns></returns>
        bool ReadBlob(byte[] parametersBlob);

        /// <summary>
        /// duiplicates this collection
        /// </summary>
        INetParameters Clone();
    }
}
