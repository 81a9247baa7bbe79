using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using System.Collections;

namespace zalteNia
{
    /// <summary>
    /// Interrface for <see cref="NetMenuItems"/> objet
    /// </summary>
    [Guid("891E8CE2-9948-443b-9651-86006433B9CF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetMenuItems
    {
        /// <summary>
        /// Adds a new menu item to the collection
        /// </summary>
        /// <param name="item">reference to <see cref="INetMenuItem"/> object to add</param>
        [DispId(1)]
        void Add(ref INetMenuItem item);

        /// <summary>
        /// Returns the count of elements of this collection.
        /// </summary>
        /// <param name="excludeVirtual"></param>
        /// <returns></returns>
        [DispId(2)]
        int Count(bool excludeVirtual = false);

        /// <summary>
        /// Returns an Enum Interface for this collection.
        /// </summary>
        /// <returns>IEnumerator Interface</returns>
        [DispId(-4)]
        new IEnumerator GetEnumerator();

        /// <summary>
        /// Returns item
        /// </summary>
        /// <param name="index">Index of element in the collectoon</param>
        /// <returns>INetMenuItem</returns>
        [DispId(0)]
        new INetMenuItem Item(ref int index);

        /// <summary>
        /// Removes the specified element from the collection
        /// </summary>
        /// <param name="index">index of element to be removed</param>
        [DispId(3)]
        void Remove(ref int index);

        /// <summary>
        /// Removes all elements having the same name and the same type from the list
        /// </summary>
        /// <param name="name">name of elements to be removed</param>
        /// <param name="type">type of items to be removed</param>
        new void Remove(string name, netMenuItemType type);

        /// <summary>
        /// Finds one menu item
        /// </summary>
        /// <param name="name">name of the element</param>
        /// <param name="type">type of the element</param>
        /// <returns>INetMenuItem</returns>
        INetMenuItem Find(string name, netMenuItemType type);
    }
}
