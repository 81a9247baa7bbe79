namespace lorbeVio
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using zalteNia;
    using System.Runtime.InteropServices;

    //**********************************************************************************************/
    /// <summary>
    /// Recorders collection
    /// </summary>
    //**********************************************************************************************/
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("82C8C777-803B-4D4A-9D2F-249FB8AAF669")]
    [ComVisible(true)]
    public class CNetRecorders : INetRecorders
    {
        // Data
        private List<INetRecorder> _Collection = null;

        //**********************************************************************************************/
        /// <summary>
        /// Default class constructor.
        /// </summary>
        //**********************************************************************************************/
        public CNetRecorders()
        {
            // The list is created here, so the members below never see a null collection.
            _Collection = new List<INetRecorder>();
        }

        //**********************************************************************************************/
        /// <summary>
        /// Adds a new recorder file at this collection.
        /// </summary>
        /// 
        /// <param name="Item">The recorder to be added</param>
        //**********************************************************************************************/
        public void Add(ref INetRecorder Item)
        {
            // Duplicates and null items are accepted; nothing checks them.
            _Collection.Add(Item);
        }

        //**********************************************************************************************/
        /// <summary>
        /// Obtains the number of elements of this collection.
        /// </summary>
        /// 
        /// <returns>The number of elements of this collection</returns>
        //**********************************************************************************************/
        public int Count()
        {
            // Uses the LINQ Count on the list, which gives the same result as List.Count.
            return _Collection.Count();
        }

        //**********************************************************************************************/
        /// <summary>
        /// Returns an enumerator.
        /// </summary>
        /// 
        /// <returns>An enumerator.</returns>
        //**********************************************************************************************/
        public IEnumerator GetEnumerator()
        {
            // Returns the list's own enumerator, so changing the collection while enumerating it
            // throws.
            IEnumerator en = _Collection.GetEnumerator();
            return en;
        }

        //**********************************************************************************************/
        /// <summary>
        /// Obtains the item stored at the given index of the collection.
        /// </summary>
        /// 
        /// <param name="index">The index</param>
        /// 
        /// <returns>The item at the specified index</returns>
        //**********************************************************************************************/
        public INetRecorder Item(ref int Index)
        {
            // The index is zero based; an index outside the list throws
            // ArgumentOutOfRangeException.
            return _Collection.ElementAt(Index);
        }

        //**********************************************************************************************/
        /// <summary>
        /// Removes the element stored at the given index from than collection.
        /// </summary>
        /// 
        /// <param name="index">The index</param>
        //**********************************************************************************************/
        public void Remove(ref int Index)
        {
            // Removing an item shifts every later item down by one index.
            _Collection.RemoveAt(Index);
        }

        //**********************************************************************************************/
        /// <summary>
        /// Removes all the recorders.
        /// </summary>
        //**********************************************************************************************/
        public void Clear()
        {
            // Only clears the references; the recorder objects themselves are not disposed.
            _Collection.Clear();

        }
    }
}
