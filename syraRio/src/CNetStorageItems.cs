/*
 * Two list wrappers with the same behaviour, one for attributes and one for elements. Each can
 * append items, look them up by position or by name, count, enumerate and clear them. Their
 * indexers take an object, so a caller can pass a number or a string: Int16, Int32 and Int64
 * select by position, and a string selects the first item whose name matches while ignoring case.
 * Any other type, or a miss, yields null. Only CNetAttributes has Contains, which compares names
 * with case.
 */
#region ************************************************************
#region CNetAttributes Class
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


using System.Xml.Serialization;

namespace syraRio
{
    [Serializable]
    public class CNetAttributes : zalteNia.INetAttributes
    {
        #region ************************************************************
        /// <summary>
        /// Keeps insertion order and allows several items with the same name.
        /// </summary>
        private List<zalteNia.INetStorageItem> _Attributes = new List<zalteNia.INetStorageItem>();


        /// <summary>
        /// Appends without any null or duplicate check and returns true every time.
        /// </summary>
        public bool Add(zalteNia.INetStorageItem Item)
        {
            _Attributes.Add(Item);
            return true;
        }
        #region ************************************************************
        /// <summary>
        /// The comparison is case-sensitive, unlike the string indexer. An item named "width" makes
        /// Contains("Width") return false while this["Width"] still finds it.
        /// </summary>
        public bool Contains(string Name)
        {
            bool bFound = false;

            foreach (zalteNia.INetStorageItem bItem in _Attributes)
            {
                if (bItem.Name == Name)
                {
                    bFound = true;
                    break;
                }
            }
            return bFound;
        }
        #endregion ************************************************************
        #region ************************************************************
        /// <summary>
        /// Lookup by position or by name. With duplicate names the earliest added item wins.
        /// </summary>
        public zalteNia.INetStorageItem this[object Index]
        {
            get 
            {
                zalteNia.INetStorageItem bResult = null;
                int nIndex = 0;
                string sName = string.Empty;

                Type typeInt16 = typeof(Int16);
                Type typeInt32 = typeof(Int32);
                Type typeInt64 = typeof(Int64);
                Type typeString = typeof(String);

                if (Index == null) return bResult;
                Type bType = Index.GetType();
                // The type must match exactly, so a byte, uint or double index falls through and
                // returns null. An Int64 outside the Int32 range makes Convert.ToInt32 throw an
                // OverflowException.
                if (bType.Equals(typeInt16) || bType.Equals(typeInt32) || bType.Equals(typeInt64))
                {
                    //int
                    nIndex = Convert.ToInt32(Index);
                    // With three items, indexes 0 to 2 return an item, while -1 or 3 return null
                    // instead of throwing.
                    if (nIndex < 0 || nIndex >= this._Attributes.Count()) return bResult;
                    bResult = this._Attributes.ElementAt(nIndex);
                }
                else if (bType.Equals(typeString))
                {
                    sName = Convert.ToString(Index);
                    if (!string.IsNullOrEmpty(sName))
                    {
                        // Both sides are lowered with the current culture before the comparison;
                        // an empty string never matches.
                        sName = sName.ToLower();
                        foreach (zalteNia.INetStorageItem bItem in this._Attributes)
                        {
                            if (bItem.Name.ToLower() == sName)
                            {
                                bResult = bItem;
                                break;
                            }
                        }
                    }
                }
                return bResult;
            }
        }
        #endregion ************************************************************
        public int Count()
        {
            return this._Attributes.Count();
        }
        /// <summary>
        /// Returns the list's non-generic enumerator, which throws if the list is changed during
        /// enumeration.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _Attributes.GetEnumerator();
        }
        public void Clear()
        {
            _Attributes.Clear();
        }
        #endregion ************************************************************
    }
}
#endregion CNetAttributes Class
#endregion ************************************************************
#region ************************************************************
#region CNetElements Class
namespace syraRio
{
    /// <summary>
    /// Behaves like CNetAttributes for child elements, without a Contains method.
    /// </summary>
    [Serializable]
    public class CNetElements : zalteNia.INetElements
    {
        #region ************************************************************
        private List<zalteNia.INetStorageItem> _Elements = new List<zalteNia.INetStorageItem>();


        public bool Add(zalteNia.INetStorageItem Item)
        {
            _Elements.Add(Item);
            return true;
        }
        #region ************************************************************
        /// <summary>
        /// Same rules as the CNetAttributes indexer: Int16/32/64 by position with a range check,
        /// strings by name ignoring case, otherwise null.
        /// </summary>
        public zalteNia.INetStorageItem this[object Index]
        {
            get 
            {
                zalteNia.INetStorageItem bResult = null;
                int nIndex = 0;
                string sName = string.Empty;

                Type typeInt16 = typeof(Int16);
                Type typeInt32 = typeof(Int32);
                Type typeInt64 = typeof(Int64);
                Type typeString = typeof(String);

                if (Index == null) return bResult;
                Type bType = Index.GetType();
                if (bType.Equals(typeInt16) || bType.Equals(typeInt32) || bType.Equals(typeInt64))
                {
                    //int
                    nIndex = Convert.ToInt32(Index);
                    // Out-of-range positions return null, for example 5 when there are 5 elements.
                    if (nIndex < 0 || nIndex >= this._Elements.Count()) return bResult;
                    bResult = this._Elements.ElementAt(nIndex);
                }
                else if (bType.Equals(typeString))
                {
                    sName = Convert.ToString(Index);
                    if (!string.IsNullOrEmpty(sName))
                    {
                        sName = sName.ToLower();
                        foreach (zalteNia.INetStorageItem bItem in this._Elements)
                        {
                            if (bItem.Name.ToLower() == sName)
                            {
                                bResult = bItem;
                                break;
                            }
                        }
                    }
                }
                return bResult;
            }
        }
        #endregion ************************************************************
        public int Count()
        {
            return this._Elements.Count();
        }
        /// <summary>
        /// Enumerates in insertion order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _Elements.GetEnumerator();
        }
        public void Clear()
        {
            _Elements.Clear();
        }
        #endregion ************************************************************
    }
}
#endregion CNetElements Class
#endregion ************************************************************
