using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common;

namespace lorbeVio
{
    /// <summary>
    /// AutoDual exposes the class layout to COM clients, so the order of public members is part of
    /// the contract.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("FF5622B9-03CA-430e-A87E-265315BE9EF8")]
    
    public class CNetStrainChannels : CNetBusinessObjectBase, INetStrainChannels
    {
        private readonly CNetBusinessObjectCollection<INetStrainChannel> _Collection;

        public CNetStrainChannels(INetSetup Parent)
        {
            this._Collection = new CNetBusinessObjectCollection<INetStrainChannel>(Parent, true);
        }
        /// <summary>
        /// Unlike the other constructor this one needs the concrete CNetSetup, not the interface.
        /// </summary>
        public CNetStrainChannels(bool bIsReadOnly, CNetSetup Parent)
        {
            this._Collection = new CNetBusinessObjectCollection<INetStrainChannel>(bIsReadOnly, Parent, true);
        }
        [System.Runtime.InteropServices.ComVisible(false)]
        public List<INetStrainChannel> ToList()
        {
            return _Collection.ToList();
        }
        /// <summary>
        /// Key, Before and After are accepted for COM compatibility and ignored; Add always
        /// appends.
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
        public INetStrainChannel Item(ref object Index)
        {
            return _Collection.Item(ref Index);
        }
        /// <summary>
        /// "_Default" makes this the COM default member, so clients can index the collection
        /// directly.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public INetStrainChannel this[object Index]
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
        public bool Contains(INetStrainChannel BusinessObject)
        {
            return _Collection.Contains(BusinessObject);
        }
        public void CopyTo(INetStrainChannel[] BusinessObject, int index)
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
        /// <summary>
        /// Matches on DatabaseId with ordinal string equality and returns the position of the first
        /// match.
        /// </summary>
        public int FindIndex(string databaseId)
        {
            return _Collection.FindIndex((channel) => { return channel.DatabaseId == databaseId; });
        }
    }
}
