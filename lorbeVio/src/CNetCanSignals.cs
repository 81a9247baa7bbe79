/*
 * Keeps a list of CAN signal objects, passing storage, lookup and removal to a
 * CNetBusinessObjectCollection, and raises ListChanged after each change only while
 * RaiseListChangedEvent is true. The static Query method opens a project's SQLite file, selects
 * the CanSignals rows matching a LINQ predicate turned into SQL, and adds one CNetCanSignal per
 * row to a new collection. Events start disabled, so loading notifies no listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Microsoft.CSharp.RuntimeBinder;

namespace lorbeVio
{
    [Guid("9d043ed1-65d5-4e4a-82d8-931475e343f1"),
     ClassInterface(ClassInterfaceType.AutoDual),
     ComVisible(true)]
    public class CNetCanSignals : CNetBusinessObjectBase, zalteNia.INetCanSignals
    {

        public event EventHandler ListChanged;

        /// <summary>
        /// Both constructors hand Parent to the inner collection as its parent object; Query passes
        /// null.
        /// </summary>
        public CNetCanSignals(CNetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<zalteNia.INetCanSignal>((zalteNia.INetBusinessObjectBase)Parent, false);
        }
        public CNetCanSignals(bool bIsReadOnly, CNetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<zalteNia.INetCanSignal>(bIsReadOnly, (zalteNia.INetBusinessObjectBase)Parent, false);
        }

        /// <summary>
        /// Never returns null: with no rows, or after an exception, which is logged, it returns the
        /// collection holding whatever signals were added up to that point.
        /// </summary>
        public static zalteNia.INetCanSignals Query(string ProjectFilename, System.Linq.Expressions.Expression<Func<zalteNia.INetSqlCanSignal, bool>> predicate)
        {
            zalteNia.INetCanSignals _Signals = new CNetCanSignals(null);

            try
            {
                #region CONNECT TO PROJECT DATABASE

                //Constructs strConnection required for the follwing db connections
                string strConnection = DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename, true, true, 4096, 10000);

                #endregion

                #region QUERY AND STORE SIGNALS DATA FROM PROJECT TO SIGNAL OBJECT

                // The predicate is translated by ToSqlString and inserted as the WHERE clause of a
                // query against the CanSignals table.
                string strPredicate = predicate.ToSqlString();
                string strSql = string.Format("SELECT * FROM {0} WHERE {1}", ELSAVIO.Common.Database.Table.CanSignals, strPredicate);
                System.Data.DataTable dtSignals = DatabaseWrapper.GetDataTable(strSql, strConnection);

                if ((dtSignals == null) || (dtSignals.Rows.Count == 0))
                {
                    ELSAVIO.Common.Logging.Logger.Info(string.Format("CanSignals table in working db ({0}) is empty.", ProjectFilename));
                    return _Signals;
                }

                foreach (System.Data.DataRow dr in dtSignals.Rows)
                {
                    zalteNia.INetCanSignal Signal = new CNetCanSignal(dr);
                    // Type.Missing fills the optional Key, Before and After arguments, which Add
                    // ignores.
                    object BeforeAfterType = Type.Missing;
                    object BusinessObject = Signal;
                    _Signals.Add(ref BusinessObject, ref BeforeAfterType, ref BeforeAfterType, ref BeforeAfterType);
                }

                #endregion

            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 62, "Query");
            }

            return _Signals;
        }





        /// <summary>
        /// Hidden from COM, since a generic List cannot be exposed through COM interop.
        /// </summary>
        [ComVisible(false)]
        public List<zalteNia.INetCanSignal> ToList()
        {
            return _Collection.ToList();
        }
        public void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            _Collection.Add(ref BusinessObject);
            RaiseListChanged();
        }

        public int Count()
        {
            return _Collection.Count();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        public zalteNia.INetCanSignal Item(ref object Index)
        {
            return _Collection.Item(ref Index);
        }

        /// <summary>
        /// Names the compiled indexer property _Default, because the default name Item would clash
        /// with the Item method.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public zalteNia.INetCanSignal this[object Index]
        {
            get
            {
                return _Collection[Index];
            }
            set
            {
                _Collection[Index] = value;
                RaiseListChanged();
            }
        }

        public void Remove(ref object Index)
        {
            _Collection.Remove(ref Index);
            RaiseListChanged();
        }

        public bool IsReadOnly
        {
            get
            {
                return _Collection.IsReadOnly;
            }
        }

        public bool Contains(zalteNia.INetCanSignal BusinessObject)
        {
            return _Collection.Contains(BusinessObject);
        }

        public void CopyTo(zalteNia.INetCanSignal[] BusinessObject, Int32 index)
        {
            _Collection.CopyTo(BusinessObject, index);
        }

        public void Clear()
        {
            _Collection.Clear();
            RaiseListChanged();
        }

        public void Reduce(int count)
        {
            _Collection.Reduce(count);
            RaiseListChanged();
        }

        private void RaiseListChanged()
        {
            // Nothing is raised while the flag is false, its initial value, or when no handler is
            // attached.
            if (!raiseListChangedEvent) return;

            if (ListChanged != null)
                ListChanged(this, EventArgs.Empty);
        }

        private bool raiseListChangedEvent = false;
        public bool RaiseListChangedEvent
        {
            get { return raiseListChangedEvent; }
            set
            {
                if (raiseListChangedEvent == value) return;
                raiseListChangedEvent = value;
                if (raiseListChangedEvent) RaiseListChanged(); //a new controler can be used on the same object that has "index pointers" not assigned properly -> this is a forced reset
            }
        }

        public int FindIndex(string databaseId)
        {
            // Delegates to the collection's FindIndex with a case-sensitive DatabaseId match.
            return _Collection.FindIndex(channel => channel.DatabaseId == databaseId);
        }

        private readonly CNetBusinessObjectCollection<zalteNia.INetCanSignal> _Collection;
    }
}
