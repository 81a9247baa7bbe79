using System.Collections;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Interface for <see cref="INetMenus"/> collection object
    /// </summary>
    [Guid("1D8B3594-C5D4-4e9d-8BF6-91CC28BF39B4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetMenus
    {
        /// <summary>
        /// Adds an <see cref="INetMenu"/> to the collection
        /// </summary>
        /// <param name="Item">Reference to <see cref="INetMenu"/> object</param>
        [DispId(1)]
        void Add(ref INetMenu Item);

        /// <summary>
        /// Returns the number of items in the collection
        /// </summary>
        /// <returns></returns>
        [DispId(2)]
        int Count();

        /// <summary>
        /// Returns an enumerator for this collection
        /// </summary>
        /// <returns>returns IEnumerator</returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Returns an item from the collection using direct indexing
        /// </summary>
        /// <param name="Index">direct intex of the item to be returned</param>
        /// <returns>Returns an INetMenu object</returns>
        [DispId(0)]
        new INetMenu Item(ref int Index);

        /// <summary>
        /// Removes an item from the collection
        /// </summary>
        /// <param name="Index">direct index of the item to remove</param>
        [DispId(3)]
        void Remove(ref int Index);

        /// <summary>
        /// Clear the collection
        /// </summary>
        [DispId(4)]
        void Clear();

        /// <summary>
        /// Clone this collection
        /// </summary>
        /// <returns></returns>
        [DispId(5)]
        INetMenus Clone();

        /// <summary>
        /// Loads the menus from the given xml file
        /// </summary>
        /// <param name="XmlFilename">full filename of the xml file containing menu informations</param>
        /// <param name="bAll">flag to load all menus</param>
        /// <param name="skipAddinsSection">flag to skip the addins section</param>
        /// <returns>true if successful</returns>
        [DispId(6)]
        bool Load(string XmlFilename, bool bAll, bool skipAddinsSection);

        /// <summary>
        /// Returns the full filename of the XmlMenus.xml containing menu informations
        /// </summary>
        [DispId(7)]
        string XmlMainMenusFilename { get; }

        /// <summary>
        /// Inserts an <see cref="INetMenu"/> to the collection
        /// </summary>
        /// <param name="Index">Index of element to insert the new menu</param>
        /// <param name="Item">Reference to <see cref="INetMenu"/> object</param>
        [DispId(9)]
        void Insert(ref int Index, ref INetMenu Item);
    }
}
