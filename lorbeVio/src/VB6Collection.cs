/*
 * Stands in for the VB Collection object as a COM-visible class backed by a dictionary from key to
 * item. Add stores each item under the key given or, failing that, under a component's Name or a
 * fresh GUID string. Item and Remove accept a string, matched against component names, item text
 * or stored keys. They also accept a 16-, 32- or 64-bit integer, used as a one-based position in
 * the dictionary's enumeration order. Remove can release a removed component's COM reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using VBA;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    ///  this class is replacement for the VB Collection object
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("A4C4671C-499F-101B-BB78-00AA00383CBB")]
    [ComVisible(true)]
    public class VB6Collection : _VB6Collection, _Collection, System.Collections.IEnumerable, Collection
    {
        #region Declarations
        /// <summary>
        /// Maps each key to its item; keys must be unique, so a second Add with the same key throws
        /// from Dictionary.Add.
        /// </summary>
        private Dictionary<object, object> _items = null;
        #endregion
        #region Constructors & Destructors

        public VB6Collection()
        {
            _items = new Dictionary<object, object>();
        }

        #endregion

        #region Implementation Methods

        /// <summary>
        /// Null items are ignored. Without a usable Key, a component is stored under its Name and
        /// any other object under a new GUID string; a component with an empty Name is not stored
        /// at all.
        /// </summary>
        [DispIdAttribute(1)]
        public void Add(ref object Item,
            [Optional]ref object Key,
            [Optional]ref object Before,
            [Optional]ref object After)
        {

            // ========================================
            // this function adds the item to the
            // collection, and identified them via specific
            // key, else we try to use the name or type;
            // ========================================
            Type type = null;
            string sKey = string.Empty;
            object oLocalKey = null;

            if (Item == null)
                return;

            // COM callers that omit the optional Key pass Type.Missing; an explicit null key ends
            // up the same way and also leads to a derived key.
            if (Key != System.Type.Missing)
            {
                oLocalKey = Key;
            }

            if (oLocalKey == null)
            {
                type = Item.GetType();
                if (type != null)
                {
                    // Two components with the same Name produce the same key, so the second Add
                    // throws.
                    if (typeof(IComponentInterface).IsAssignableFrom(type))
                    {
                        IComponentInterface o = null;

                        o = Item as IComponentInterface;
                        if (o == null)
                            return;
                        sKey = o.Name;
                    }
                    else
                    {
                        //COM not inherited from IComponentInterface
                        sKey = Guid.NewGuid().ToString();
                    }
                }
                // Only a component with a null or empty Name reaches here without a key; it is
                // dropped without error.
                if (string.IsNullOrEmpty(sKey))
                    return;
                oLocalKey = sKey;
            }

            _items.Add(oLocalKey, Item);

        }

        [DispIdAttribute(2)]
        public int Count()
        {
            return _items.Count;
        }

        /// <summary>
        /// DispId -4 is the standard COM enumerator id that VB For Each loops call; it yields the
        /// items, not the keys.
        /// </summary>
        [DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _items.Values.GetEnumerator();
        }

        /// <summary>
        /// DispId 0 makes this the default member, so coll(x) in VB calls it. It returns null for a
        /// null index, an empty string, an index of any other type, or no match; the first match in
        /// enumeration order wins.
        /// </summary>
        [DispIdAttribute(0)]
        public object Item(ref object Index)
        {
            object item = null;
            IComponentInterface o = null;
            object objReturn = null;
            string sIndex = string.Empty;
            string id = string.Empty;
            Int32 iIndex = 0;

            Type typeString = typeof(System.String);
            Type typeShort = typeof(System.Int16);
            Type typeInt = typeof(System.Int32);
            Type typeLong = typeof(System.Int64);

            if (Index == null)
                return o;

            Type type = Index.GetType();

            if (type.Equals(typeString))
            {
                id = System.Convert.ToString(Index);
                if (string.IsNullOrEmpty(id))return o;
            }
            if (type.Equals(typeShort) || type.Equals(typeInt) || type.Equals(typeLong))
            {
                // Convert.ToInt32 throws OverflowException for an Int64 outside the Int32 range.
                iIndex = System.Convert.ToInt32(Index);
            }

            for (int i = 0; i < _items.Count; i++)
            {
                item = _items.Values.ElementAt(i);
                if (item != null)
                {
                    // A string index matches a component's Name, or else an item's string form,
                    // or the key the item was stored under.
                    if (type.Equals(typeString))
                    {
                        
                        if (typeof(IComponentInterface).IsAssignableFrom(item.GetType()))
                        {
                            o = item as IComponentInterface;
                            // id.Equals with an object argument is true only when the stored key
                            // is itself a string with the same text, so non-string keys never
                            // match here.
                            if (o.Name == id || id.Equals(_items.Keys.ElementAt(i)))
                            {
                                objReturn = o;
                                break;
                            }
                        }
                        else
                        {
                            var strId = System.Convert.ToString(item);
                            if (strId == id || id.Equals(_items.Keys.ElementAt(i)))
                            {
                                objReturn = item;
                                break;
                            }
                        }
                    }
                    if (type.Equals(typeShort) || type.Equals(typeInt) || type.Equals(typeLong))
                    {
                        // Position is one-based: index 1 selects the first item, while 0 or
                        // anything past Count matches nothing.
                        if ((i + 1) == iIndex)
                        {
                            item = _items.Values.ElementAt(i);

                            if (item != null)
                            {
                                if (typeof(IComponentInterface).IsAssignableFrom(item.GetType()))
                                {
                                    o = item as IComponentInterface;
                                    objReturn = o;
                                }
                                else
                                {
                                    objReturn = item;
                                }

                                break;
                            }
                        }
                    }
                }
                o = null;
            }
            return objReturn;
        }

        /// <summary>
        /// Removes at most one item, the first match found by the same rules as Item; a null, empty
        /// or unmatched index, or an index of another type, changes nothing.
        /// </summary>
        [DispIdAttribute(3)]
        public void Remove(ref object Index)
        {

            IComponentInterface o = null;
            string sIndex = "";
            Int32 iIndex = 0;
            Type typeString = typeof(System.String);
            Type typeShort = typeof(System.Int16);
            Type typeInt = typeof(System.Int32);
            Type typeLong = typeof(System.Int64);
            bool addToRemoveList = false;
            object item = null;

            if (Index == null) return;


            if (Index == null) return;

            Type type = Index.GetType();

            if (type.Equals(typeString))
            {
                sIndex = System.Convert.ToString(Index);
                if (string.IsNullOrEmpty(sIndex)) return;
            }
            if (type.Equals(typeShort) || type.Equals(typeInt) || type.Equals(typeLong))
            {
                iIndex = System.Convert.ToInt32(Index);
            }

            for (int i = 0; i < _items.Count; i++)
            {
                item = _items.Values.ElementAt(i);
                o = null;

                if (item != null)
                {
                    addToRemoveList = false;
                    // ========================================
                    // this block to find the object by 'id'
                    // ========================================
                    if (type.Equals(typeString))
                    {
                        
                        if (typeof(IComponentInterface).IsAssignableFrom(item.GetType()))
                        {
                            o = item as IComponentInterface;
                            if (o.Name == sIndex || sIndex.Equals(_items.Keys.ElementAt(i)))
                            {
                                addToRemoveList = true;
                            }
                        }
                        else
                        {
                            string id = System.Convert.ToString(item);
                            if (id == sIndex || sIndex.Equals(_items.Keys.ElementAt(i)))
                            {
                                addToRemoveList = true;
                            }
                        }
                    }
                    else
                    {
                        if (type.Equals(typeShort) || type.Equals(typeInt) || type.Equals(typeLong))
                        {
                            if ((i + 1) == iIndex)
                                addToRemoveList = true;
                        }
                    }

                    if (addToRemoveList)
                    {
                        // The key is taken by position so it can be passed to Dictionary.Remove;
                        // returning right after means the loop never uses positions of the changed
                        // dictionary.
                        object v = _items.Keys.ElementAt(i);
                        _items.Remove(v);

                        // o is set only in the string branch, so a component removed by string
                        // index is released while one removed by numeric position is not.
                        if (o != null && typeof(IComponentInterface).IsAssignableFrom(o.GetType()))
                        {
                            ReleaseObject(o);
                            o = null;
                        }
                        return;
                    }
                }

            }

        }

        /// <summary>
        /// ReleaseComObject throws ArgumentException for an object that is not a COM object;
        /// nothing catches it here, so it reaches the Remove caller after GC.Collect runs in the
        /// finally block.
        /// </summary>
        private static void ReleaseObject(object obj)
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                obj = null;
            }
            finally
            {
                GC.Collect();
            }
        }

        #endregion

    }

}
