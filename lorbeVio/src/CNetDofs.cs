/*
 * Wraps a CNetBusinessObjectCollection of INetDof items for COM clients, with an INetImpact as
 * parent. Every member forwards straight to that inner collection, so ordering, lookup and
 * read-only checks are decided there. The two constructors differ only in whether a read-only flag
 * is passed.
 */
using System;
using System.Collections.Generic;
using zalteNia;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using System.Linq;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("70EF2329-F14C-4e3b-B4BD-F0B1E6DA4F4B"), ComVisible(true)]
    public class CNetDofs : CNetBusinessObjectBase, INetDofs
    {

        #region private Members

        /// <summary>
        /// Assigned once in a constructor and never replaced; all of this object's contents live
        /// here.
        /// </summary>
        private readonly CNetBusinessObjectCollection<INetDof> _Collection = null;

        #endregion

        #region Constructor

        public CNetDofs(INetImpact Parent)
        {
        	// The collection receives the parent and a final argument of false, the same value
        	// CNetFrontends uses; CNetMeasFunctions passes true.
        	this._Collection = new CNetBusinessObjectCollection<INetDof>(Parent, false);
        }

        public CNetDofs(bool bIsReadOnly, INetImpact Parent)
        {
	        this._Collection = new CNetBusinessObjectCollection<INetDof>(bIsReadOnly, Parent, false);
        }
        #endregion

        /// <summary>
        /// Marked not COM-visible because it returns a generic List, which COM interop cannot
        /// expose.
        /// </summary>
        [ComVisible(false)]
        public List<INetDof> ToList()
        {
            return this._Collection.ToList();
        }

        /// <summary>
        /// Only BusinessObject is passed on to the collection; the optional Key, Before and After
        /// do not reach it.
        /// </summary>
        public void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            this._Collection.Add(ref BusinessObject);
        }

        public int Count()
        {
            return this._Collection.Count();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._Collection.GetEnumerator();
        }

        public INetDof Item(ref object Index)
        {
            return this._Collection.Item(ref Index);
        }

        /// <summary>
        /// IndexerName compiles this indexer as a property named _Default, which is the name COM
        /// clients see.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public INetDof this[object Index]
        {
            get { return this._Collection[Index]; }
            set { this._Collection[Index] = value; }
        }

        public void Remove(ref object Index)
        {
            this._Collection.Remove(ref Index);
        }

        public bool IsReadOnly
        {
            get
            {
                return this._Collection.IsReadOnly;
            }
        }

        public bool Contains(INetDof BusinessObject)
        {
            return this._Collection.Contains(BusinessObject);
        }

        public void CopyTo(INetDof[] BusinessObject, int index)
        {
            this._Collection.CopyTo(BusinessObject, index);
        }

        public void Clear()
        {
            this._Collection.Clear();
        }
    }
}
