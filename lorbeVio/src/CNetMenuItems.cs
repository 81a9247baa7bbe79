/*
 * Keeps menu items in a plain in-memory List, with no parent and no business-object base class.
 * Items are reached by position or found by name and menu item type. Name comparison ignores case
 * and the first match wins, and Count can leave out virtual items.
 */
using zalteNia;
using ELSAVIO.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lorbeVio
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.Guid("C6899C01-9E42-4783-9A06-3452B452C6AA"), System.Runtime.InteropServices.ComVisible(true)]
    public class CNetMenuItems : INetMenuItems
    {

        #region Private Members

        private List<INetMenuItem> _Collection = null;

        #endregion

        #region Constructor

        public CNetMenuItems()
        {
            this._Collection = new List<INetMenuItem>();
        }

        #endregion

        #region methods

        /// <summary>
        /// Items are appended without a duplicate check, so Find and Remove act on the earliest of
        /// equal entries.
        /// </summary>
        public void Add(ref INetMenuItem Item)
        {
            this._Collection.Add(Item);
        }

        /// <summary>
        /// With ExcludeVirtual, the result is the number of non-virtual items plus one: three items
        /// of which one is virtual give 2 + 1 = 3. Without it, the plain count is also 3.
        /// </summary>
        public Int32 Count(Boolean ExcludeVirtual = false)
        {
            Int32 iRetVal = 0;

            if (ExcludeVirtual)
            {
                foreach (INetMenuItem oItem in _Collection)
                {
                    if (!oItem.Virtual)
                        iRetVal++;
                }
                iRetVal++; // we must count the item '-'
            }
            else
            {
                iRetVal = _Collection.Count;
            }

            return iRetVal;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        public INetMenuItem Item(ref Int32 Index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
            return _Collection.ElementAt(Index);
        }

        public void Remove(ref Int32 Index)
        {
            _Collection.RemoveAt(Index);
        }

        /// <summary>
        /// Removes only the first item whose name matches ignoring case and whose type equals type;
        /// if none match, nothing happens. A null Name, or a null item name, throws on ToLower.
        /// </summary>
        public void Remove(String Name, netMenuItemType type)
        {
            for (Int32 i = 0; i < _Collection.Count; i++)
            {
                INetMenuItem mi = _Collection[i];
                if (mi.Name.ToLower() == Name.ToLower() && type == mi.Type)
                {
                    _Collection.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the first item matching by the same rule as Remove, or null when none matches.
        /// </summary>
        public INetMenuItem Find(String Name, netMenuItemType type)
        {
            INetMenuItem retVal = null;

            foreach (INetMenuItem oItem in _Collection)
            {
                if (oItem.Name.ToLower() == Name.ToLower() && type == oItem.Type)
                {
                    retVal = oItem;
                    break;
                }
            }

            return retVal;
        }

        #endregion
    }
}
