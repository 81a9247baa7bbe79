/*
 * Wraps a CNetBusinessObjectCollection of INetMeasFunction items that belong to a saving object
 * and exposes COM collection members that forward to it. Both Add overloads catch and log any
 * exception, so the caller gets no error from a failed add. The other members let exceptions from
 * the inner collection through.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;
using ELSAVIO.Common;
using zalteNia;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Extensions;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("B7F37F5C-D9C1-4a79-9AF7-953B7154AE24"), ComVisible(true)]
    public class CNetMeasFunctions : CNetBusinessObjectBase, INetMeasFunctions
    {

        #region private Members

        private readonly CNetBusinessObjectCollection<INetMeasFunction> _Collection = null;

        #endregion

        #region Constructor

        public CNetMeasFunctions(CNetSaving Parent)
        {
            // Both constructors pass true as the collection's last argument, while CNetDofs and
            // CNetFrontends pass false.
            this._Collection = new CNetBusinessObjectCollection<INetMeasFunction>(Parent, true);
        }

        public CNetMeasFunctions(bool bIsReadOnly, INetSaving Parent)
        {
            this._Collection = new CNetBusinessObjectCollection<INetMeasFunction>(bIsReadOnly, Parent, true);
        }
        #endregion

        [ComVisible(false)]
        public List<INetMeasFunction> ToList()
        {
            return this._Collection.ToList();
        }

        /// <summary>
        /// Only BusinessObject reaches the collection. A failure is logged and swallowed, so use
        /// Count or Contains when the caller must know whether the item was added.
        /// </summary>
        public void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            try
            {
                this._Collection.Add(ref BusinessObject);

            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Hidden from COM; it takes the object by value for .NET callers. The parameter itself is
        /// what goes by ref, so the caller's variable is never changed.
        /// </summary>
        [ComVisible(false)]
        public void Add(Object BusinessObject)
        {
            try
            {
                this._Collection.Add(ref BusinessObject);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        public int Count()
        {
            return this._Collection.Count();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._Collection.GetEnumerator();
        }

        public INetMeasFunction Item(ref object Index)
        {
            return this._Collection.Item(ref Index);
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public INetMeasFunction this[object Index]
        {
            get { return this._Collection[Index]; }
            set { this._Collection[Index] = value; }
        }

        public void Remove(ref object Index)
        {
            // Unlike Add, Remove has no catch, so errors reach the caller.
            this._Collection.Remove(ref Index);
        }

        public bool IsReadOnly
        {
            get
            {
                return this._Collection.IsReadOnly;
            }
        }

        public bool Contains(INetMeasFunction BusinessObject)
        {
            return this._Collection.Contains(BusinessObject);
        }

        public void CopyTo(INetMeasFunction[] BusinessObject, int index)
        {
            this._Collection.CopyTo(BusinessObject, index);
        }

        public void Clear()
        {
            this._Collection.Clear();
        }
    }
}
