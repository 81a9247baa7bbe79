/*
 * Exposes temperature channels to COM as a collection by wrapping one
 * CNetBusinessObjectCollection<INetTempChannel>; every method and property forwards to that
 * instance. The two constructors differ only in whether a read-only flag is passed, and both pass
 * Parent and true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using zalteNia;
using System.Runtime.InteropServices;

namespace lorbeVio
{
    [Guid("112CD004-ACBF-4989-9268-38D502D084E9")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetTempChannels : CNetBusinessObjectBase, INetTempChannels
    {
        /// <summary>
        /// Readonly and created only in a constructor, so all the collection's state lives in this
        /// one wrapped object.
        /// </summary>
        private readonly CNetBusinessObjectCollection<INetTempChannel> _Collection;

        public CNetTempChannels(CNetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<INetTempChannel>(Parent, true);
        }

        public CNetTempChannels(bool bIsReadOnly, CNetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<INetTempChannel>(bIsReadOnly, Parent, true);
        }

        #region INetTempChannels Members (Overloaded functions)

        /// <summary>
        /// Hidden from COM, which cannot expose generic types such as List&lt;T&gt;. .NET callers
        /// get the wrapped collection's list instead.
        /// </summary>
        [ComVisible(false)]
        public List<INetTempChannel> ToList()
        {
            return _Collection.ToList();
        }

        /// <summary>
        /// Only BusinessObject is forwarded. Key, Before and After are accepted but not passed on,
        /// so they have no effect here.
        /// </summary>
        public void Add(ref Object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            _Collection.Add(ref BusinessObject);
        }

        public int Count()
        {
            return _Collection.Count();
        }

        public IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        public INetTempChannel Item(ref object Index)
        {
            return _Collection.Item(ref Index);
        }

        #endregion

        #region INetTempChannels Members

        /// <summary>
        /// The indexer's default name would be Item, which clashes with the Item method below.
        /// Renaming it to _Default lets both exist.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public INetTempChannel this[object Index]
        {
            get { return _Collection[Index]; }
            set { _Collection[Index] = value; }
        }
        public void Remove(ref object Index)
        {
            _Collection.Remove(ref Index);
        }

        public bool IsReadOnly { get { return _Collection.IsReadOnly; } }

        public bool Contains(INetTempChannel BusinessObject)
        {
            return _Collection.Contains(BusinessObject);
        }

        public void CopyTo(INetTempChannel[] BusinessObject, int index)
        {
            _Collection.CopyTo(BusinessObject, index);
        }

        public void Clear()
        {
            _Collection.Clear();
        }

        /// <summary>
        /// Passes count straight to the wrapped collection's Reduce.
        /// </summary>
        public void Reduce(int count)
        {
            _Collection.Reduce(count);
        }

        #endregion
    }
}
