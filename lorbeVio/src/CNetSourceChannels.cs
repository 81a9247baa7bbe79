using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// AutoDual exposes the class layout to COM clients, so reordering or removing public members
    /// changes what compiled clients bind to.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("31F09304-E0A8-4870-8516-69ADCC6BA9B3")]

    public class CNetSourceChannels : CNetBusinessObjectBase, INetSourceChannels
    {
        private readonly CNetBusinessObjectCollection<INetSourceChannel> _Collection;

        /// <summary>
        /// The strDb argument is accepted but never used; the collection is built from Parent
        /// alone.
        /// </summary>
        public CNetSourceChannels(INetSetup Parent, string strDb = "")
        {
            this._Collection = new CNetBusinessObjectCollection<INetSourceChannel>(Parent, true);
        }
        public CNetSourceChannels(bool bIsReadOnly, INetSetup Parent)
        {
            this._Collection = new CNetBusinessObjectCollection<INetSourceChannel>(bIsReadOnly, Parent, true);
        }
        /// <summary>
        /// Hidden from COM because a generic List cannot be marshalled; .NET callers use it for
        /// LINQ.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public List<INetSourceChannel> ToList()
        {
            return _Collection.ToList();
        }
        /// <summary>
        /// Key, Before and After exist only to match the COM collection signature and are ignored;
        /// items are always appended.
        /// </summary>
        public void Add(ref object BusinessObject, [System.Runtime.InteropServices.Optional] ref object Key, [System.Runtime.InteropServices.Optional] ref object Before, [System.Runtime.InteropServices.Optional] ref object After)
        {
            _Collection.Add(ref BusinessObject);
        }
        public int Count()
        {
            return _Collection.Count();
        }
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }
        public INetSourceChannel Item(ref object Index)
        {
            return _Collection.Item(ref Index);
        }
        /// <summary>
        /// Naming the indexer "_Default" gives COM clients a default member, so channels(i) works
        /// as well as Item(i).
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public INetSourceChannel this[object Index]
        {
            get { return _Collection[Index]; }
            set { _Collection[Index] = value; }
        }
        public void Remove(ref object Index)
        {
            _Collection.Remove(ref Index);
        }
        public bool IsReadOnly
        {
            get { return _Collection.IsReadOnly; }
        }
        public bool Contains(INetSourceChannel BusinessObject)
        {
            return _Collection.Contains(BusinessObject);
        }
        public void CopyTo(INetSourceChannel[] BusinessObject, int index)
        {
            _Collection.CopyTo(BusinessObject, index);
        }
        public void Clear()
        {
            _Collection.Clear();
        }
        public void Reduce(int count)
        {
            _Collection.Reduce(count);
        }
    }
}
