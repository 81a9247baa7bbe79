/*
 * Holds business objects keyed by their UniqueId and gives access to them by position, by a
 * case-insensitive string match, or by enumeration in the dictionary's order. Add can first repair
 * an object's Name through reflection: a blank name becomes the object's Prefix plus the next
 * count, and then a name already in use gets the next count appended in parentheses. The indexer
 * and the name repair share PropertyInfo fields for Name, UniqueId and DatabaseId, which are
 * looked up on T the first time they are needed. Remove takes a position or an object, drops the
 * entry and passes it to ReleaseObject, which releases COM wrappers and forces a garbage
 * collection. Most members catch exceptions, log them and fall back to default, null or -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using zalteNia;

using ELSAVIO.Common.Logging;


namespace lorbeVio
{
    /// <summary>
    ///新集合类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CNetBusinessObjectCollection<T> : IEnumerable<T> where T : INetBusinessObjectBase
    {
        /// <summary>
        /// Only the second constructor sets this; the first leaves it false.
        /// </summary>
        private readonly bool _bIsReadOnly;
        
        /// <summary>
        /// Keyed by each object's UniqueId at the time it was added. Positional access everywhere
        /// in this class follows this dictionary's enumeration order.
        /// </summary>
        private Dictionary<string, T> _Array;

        private INetBusinessObjectBase _Parent;

        /// <summary>
        /// These are filled lazily from typeof(T) by the indexer and by both name-repair methods,
        /// and then all of them reuse the cached values.
        /// </summary>
        private PropertyInfo _PropName;
        private PropertyInfo _PropUniqueId;
        private PropertyInfo _PropDatabaseId;
        /// <summary>
        /// When true, Add runs both name-repair steps before storing the object.
        /// </summary>
        private bool _bCheckOnObjectName;
        
        #region private types
        /// <summary>
        /// These are compared by exact Type equality, so only Int16, Int32 and Int64 indices count
        /// as positions. Other numeric types, such as byte or uint, do not.
        /// </summary>
        private readonly System.Type eInteger16 = typeof(System.Int16);
        private readonly System.Type eInteger32 = typeof(System.Int32);
        private readonly System.Type eInteger64 = typeof(System.Int64);
        private readonly System.Type eString = typeof(string);
        #endregion

        internal CNetBusinessObjectCollection(INetBusinessObjectBase Parent, bool bCheckOnObjectName = true)
        {
            this._Array = new Dictionary<string, T>();
            this._Parent = Parent;
            this._bCheckOnObjectName = bCheckOnObjectName;
        }

        internal CNetBusinessObjectCollection(bool bIsReadOnly, INetBusinessObjectBase Parent, bool bCheckOnObjectName = true)
        {
            this._bIsReadOnly = bIsReadOnly;
            this._Array = new Dictionary<string, T>();
            this._Parent = Parent;
            this._bCheckOnObjectName = bCheckOnObjectName;
        }

        /// <summary>
        /// Returns a new list in enumeration order; adding to or removing from it does not change
        /// the collection.
        /// </summary>
        internal List<T> ToList()
        {
            return _Array.Values.ToList();
        }

        internal void Add(ref object BusinessObject)
        {
            try
            {
                var obj = BusinessObject as INetBusinessObjectBase;
                // An object that does not implement INetBusinessObjectBase is ignored without
                // logging.
                if (obj == null) return;
                // The order matters: the blank name is filled first, so the duplicate check then
                // sees the generated name. Example: with Prefix "P" and 2 items stored, an empty
                // name becomes "P3"; if an item is already named "P3", it becomes "P3(3)".
                if (_bCheckOnObjectName)
                {
                    CorrectIfObjectNamePropertyBlank(obj);
                    CorrectIfObjectNamePropertyExist(obj);
                }
               
                // A UniqueId already in the dictionary makes Add throw ArgumentException, and an
                // object that is not a T fails the cast. Either error is logged and the object is
                // not stored, although its Name may already have been changed.
                this._Array.Add(obj.UniqueId, (T)obj);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        internal int Count()
        {
            return this._Array.Count;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates the dictionary values. Adding or removing during a foreach makes the
            // enumerator throw InvalidOperationException.
            return this._Array.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void CopyTo(T[] BusinessObject, int index)
        {
            // An array too short from index onward throws ArgumentException, which is not caught
            // here.
            this._Array.Values.CopyTo(BusinessObject, index);
        }

        internal T Item(ref object Index)
        {
            // Uses the same lookup as the indexer; the ref argument is never reassigned.
            return this[Index];
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        internal T this[object Index]
        {
            get
            {
                T res = default(T);
                try
                {
                    if (Index == null) return res;
                    var idxType = Index.GetType();
                    // An Int64 outside the Int32 range makes Convert.ToInt32 throw
                    // OverflowException, which is logged, and default is returned. A position
                    // outside 0 to Count-1 also returns default.
                    if (idxType == eInteger16 || idxType == eInteger32 || idxType == eInteger64)
                    {
                        int _Index = Convert.ToInt32(Index);
                        if (_Index < 0 || _Index >= _Array.Count) return res;
                        // ElementAt walks the values in sequence, so a positional read costs time
                        // in proportion to the position.
                        res = _Array.Values.ElementAt(_Index);
                    }
                    if (idxType == eString)
                    {
                        object[] parObjs = new object[0];
                        string bszIndex = Convert.ToString(Index);
                        // A null or empty string returns default without scanning.
                        if (!string.IsNullOrEmpty(bszIndex))
                        {
                            // Lowercasing the index here and each candidate below makes the match
                            // case-insensitive, so "tank" finds an item named "Tank".
                            bszIndex = bszIndex.ToLower();
                       
                            // The cache is refilled only when Name or UniqueId is missing, so a T
                            // that lacks either one rescans its properties on every string lookup.
                            if (_PropName == null || _PropUniqueId == null)
                            {
                                var pr = typeof(T).GetProperties();
                                foreach (PropertyInfo item in pr)
                                {
                                    switch (item.Name)
                                    {
                                        case "DatabaseId":
                                        _PropDatabaseId = item;
                                            break;
                                        case "Name":
                                        _PropName = item;
                                            break;
                                        case nameof(INetBusinessObjectBase.UniqueId):
                                        _PropUniqueId = item;
                                            break;
                                        default:
                                            break;
                                    }
                              
                                }
                               
                            }
       
                            // Items are scanned in order, and the first one that matches on
                            // DatabaseId, UniqueId or Name wins. So an earlier item matching by
                            // Name beats a later item matching by DatabaseId.
                            if (_PropName != null || _PropUniqueId != null || _PropDatabaseId != null)
                            {
                                for (int i = 0; i < _Array.Count; i++)
                                {
                                    INetBusinessObjectBase tempBusinessObjectBase = _Array.Values.ElementAt(i);
                                    string objUniqueId = string.Empty;
                                    string objName = string.Empty;
                                    string objDatabaseId = string.Empty;

                                    // UniqueId is turned into text with ToString, while the Name
                                    // and DatabaseId values must already be strings; otherwise the
                                    // cast throws and the lookup returns default after logging.
                                    if (_PropUniqueId != null)
                                        objUniqueId = _PropUniqueId.GetValue(tempBusinessObjectBase, parObjs).ToString();

                                    if (_PropName != null)
                                        objName = (string)_PropName.GetValue(tempBusinessObjectBase, parObjs);

                                    if (_PropDatabaseId != null)
                                        objDatabaseId = (string)_PropDatabaseId.GetValue(tempBusinessObjectBase, parObjs);

                                    if (!string.IsNullOrEmpty(objDatabaseId))
                                    {
                                        if (objDatabaseId.ToLower() == bszIndex)
                                        {
                                            res = _Array.Values.ElementAt(i);
                                            break;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(objUniqueId))
                                    {
                                        if (objUniqueId.ToLower() == bszIndex)
                                        {
                                            res = _Array.Values.ElementAt(i);
                                            break;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(objName))
                                    {
                                        if (objName.ToLower() == bszIndex)
                                        {
                                            res = _Array.Values.ElementAt(i);
                                            break;
                                        }
                                    }
                                }
                            }
                            
                        }
                    }

                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }


                return res;
            }//get
            set
            {
                try
                {
                    if (Index==null)
                    {
                        return;
                    }
                    var idxType = Index.GetType();
                    // The setter honours only integer positions; string and other indices do
                    // nothing.
                    if (idxType == eInteger16 || idxType == eInteger32 || idxType == eInteger64)
                    {
                        int _Index = Convert.ToInt32(Index);
                        if (_Index < 0 || _Index >= _Array.Count) return;
                        var dish = _Array.ElementAt(_Index);
                        // The slot keeps its old key, so the stored key no longer has to equal the
                        // new object's UniqueId.
                        this._Array[dish.Key] = value;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }//set
        }


        internal void Remove(ref object Index)
        {
            try
            {
                int Idx = 0;
                
                if (Index==null)
                {
                    return;
                }

                var idxType = Index.GetType();
                
                // Int16 is not part of this test, so a short index goes to the object branch,
                // fails the cast there and removes nothing.
                if (idxType == eInteger32 || idxType == eInteger64)
                {
                    Idx = Convert.ToInt32(Index);
                    if (Idx < 0 || Idx >= _Array.Count) return;
                    string di = _Array.Keys.ElementAt(Idx);
                    var dish = (INetBusinessObjectBase)_Array.Values.ElementAt(Idx);
                    this._Array.Remove(di);
                    ReleaseObject(dish);
                }
                else
                {
                    // Any index that is not an Int32 or Int64 is treated as the object to remove;
                    // anything that is not a CNetBusinessObjectBase is ignored.
                    var obj = Index as CNetBusinessObjectBase;
                    if (obj == null) return;
                    // Matches by UniqueId value, not by reference, and removes only the first
                    // match.
                    for (int i = 0; i < _Array.Count; i++)
                    {
                        var dish = (INetBusinessObjectBase)_Array.Values.ElementAt(i);
                        if (dish.UniqueId == obj.UniqueId)
                        {
                            string di = _Array.Keys.ElementAt(i);
                            _Array.Remove(di);
                            ReleaseObject(dish);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        internal INetBusinessObjectBase Parent
        {
            get { return this._Parent; }
            set { this._Parent = value; }
        }

        /// <summary>
        /// Returns readonly object state
        /// </summary>
        internal bool IsReadOnly
        {
            get { return this._bIsReadOnly; }
        }


        /// <summary>
        /// Check if a Business Obkect already exists 
        /// </summary>
        /// <param name="BusinessObject"></param>
        /// <returns></returns>
        internal virtual bool Contains(T BusinessObject)
        {
            // Scans every item and compares UniqueId values instead of looking up the key, so a
            // different instance that carries the same id counts as contained.
            if (BusinessObject == null)
                return false;

            foreach (T businessObject in this)
            {
                if (businessObject.UniqueId == BusinessObject.UniqueId)
                {
                    return true;
                }
            }
            return false;
        }


        internal void Clear()
        {
            // Unlike Remove, cleared items are not passed to ReleaseObject.
            this._Array.Clear();
        }
        /// <summary>
        /// Linq
        /// </summary>
        /// <param name="count"></param>
        internal void Reduce(int count)
        {
            // Keeps the first count entries in enumeration order by building a new dictionary. A
            // count of zero or less empties the collection, and a count at or above Count keeps
            // every entry.
            _Array = _Array.Take(count).ToDictionary(x => x.Key, x => x.Value);
        }


        /// <summary>
        /// 如果名字属性存在则做相应处理, 如果名字属性不存在则不处理
        /// </summary>
        /// <param name="BusinessObject"></param>
        private void CorrectIfObjectNamePropertyExist(INetBusinessObjectBase BusinessObject)
        {
            try
            {
                object[] parObjs = new object[0];
                string res = null;
                if (BusinessObject == null) return;
                if (_PropName == null)
                {
                    // Here the cache is filled with GetProperty on T, while the blank-name step
                    // scans GetProperties; both store into the same field.
                    _PropName = typeof(T).GetProperty("Name");
                }
                // 如果名字属性不存在则不处理
                if (_PropName == null) return;
                var obj1 = (string)_PropName.GetValue(BusinessObject, parObjs);
                res = obj1;
                // Gathers the Name of each stored item whose runtime type has a Name property,
                // keyed by that item's UniqueId, so the check below runs against every existing
                // name.
                Dictionary<string, string> b = new Dictionary<string, string>();
                foreach (T item in _Array.Values)
                {
                    PropertyInfo prop = item.GetType().GetProperty("Name");
                    if (prop != null)
                    {
                        string s = (string)_PropName.GetValue(item, parObjs);
                        b.Add(item.UniqueId, s);
                    }
                }
                // The suffix is the count after adding; nothing searches for an unused number.
                // With 4 items stored and a duplicate "Tank", the new name is "Tank(5)", even if
                // that name already exists.
                if (b.ContainsValue(obj1))
                {
                    long _index = _Array.Count + 1;
                    res = obj1 + "(" + _index.ToString() + ")";
                }

                // The setter is called only when a suffix was added.
                if (res != obj1)
                {
                    _PropName.SetValue(BusinessObject, res, parObjs);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
      

        /// <summary>
        /// 如果名字属性空白，则取前缀，如果前缀存在，取（前缀+序号）的值为新的名字
        /// </summary>
        /// <param name="BusinessObject"></param>
        private void CorrectIfObjectNamePropertyBlank(INetBusinessObjectBase BusinessObject)
        {
            try
            {
                object[] parObjs = new object[0];
                if (BusinessObject == null) return;
                // 如果是空前缀退出
                if (string.IsNullOrEmpty(BusinessObject.Prefix)) return;
                if (_PropName == null)
                {
                    PropertyInfo[] pr = typeof(T).GetProperties();
                    foreach (PropertyInfo item in pr)
                    {
                        if (item.Name == "Name")
                        {
                            _PropName = item;
                            break;
                        }
                    }
                }

                if (_PropName == null) return;

                string res = (string)_PropName.GetValue(BusinessObject, parObjs);
                // 利用反射改变名字的值
                if (string.IsNullOrEmpty(res))
                {
                    // Uses the count before adding plus one: with 2 stored items and Prefix "M",
                    // the name becomes "M3".
                    res = BusinessObject.Prefix + (_Array.Count + 1).ToString();
                    _PropName.SetValue(BusinessObject, res, parObjs);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// 释放业务对象 释放点比对象定义位置低时会释放掉
        /// </summary>
        /// <param name="obj"></param>
        private static void ReleaseObject(INetBusinessObjectBase obj)
        {
            try
            {
             
                {
                    // Only runtime COM wrappers are released. A null obj throws at GetType, and
                    // that is logged.
                    if (obj.GetType().IsCOMObject)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                // This runs on every removal, including after a logged failure, so each Remove
                // triggers a full blocking collection.
                GC.Collect();
            }
        }

        internal int FindIndex(Predicate<T> match)
        {
            int index = -1;
            try
            {
                // The index refers to a snapshot of the values in enumeration order, the same
                // order the integer indexer and Remove use. A null match or a predicate that
                // throws is logged and gives -1.
                index = _Array.Values.ToList().FindIndex(match);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return index;
        }

        /// <summary>
        /// 对象名的检测标记
        /// </summary>
        internal bool CheckOnObjectName
        {
            // Changing this affects only later Add calls; names already stored are not revisited.
            get { return _bCheckOnObjectName; }
            set { _bCheckOnObjectName = value; }
        }
    }
}
