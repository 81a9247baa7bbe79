/*
 * Wraps a generic business-object collection of transducers. It is either built empty for a parent
 * setup or filled from rows of a SQLite project database by the static Query. Add, the indexer
 * setter, Remove, Clear and Reduce each forward to the inner collection and then call
 * RaiseListChanged. That call fires ListChanged only while RaiseListChangedEvent is on. Read-only
 * members forward straight to the inner collection with no notification.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Linq.Expressions;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// This class defines a collection of SAFER Transducers.
    /// </summary>
    [Guid("E0AEC055-B6F3-48c7-94BA-7F91E7DB70D9")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CNetTransducers : CNetBusinessObjectBase, zalteNia.INetTransducers
    {
        #region Fields
        /// <summary>
        /// Starts false, so a new collection stays silent until RaiseListChangedEvent is set to
        /// true; changes made before then raise no event.
        /// </summary>
        private bool raiseListChangedEvent;
        private readonly CNetBusinessObjectCollection<INetTransducer> _Collection;
        #endregion Fields

        #region Constructors

        public CNetTransducers(CNetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<INetTransducer>(Parent, false);
        }

        public CNetTransducers(bool bIsReadOnly, CNetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<INetTransducer>(bIsReadOnly, Parent, false);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Turns the predicate into a SQL WHERE clause, runs it against the Transducers table and
        /// wraps each returned row in a CNetTransducer added through Add. The wrapper's
        /// notification flag is still false, so these adds raise no ListChanged. Any exception is
        /// logged and the collection built so far is returned, so a failure yields a partial or
        /// empty result rather than a thrown error.
        /// </summary>
        public static zalteNia.INetTransducers Query(string ProjectFilename, Expression<Func<INetSqlTransducer, bool>> predicate)
        {
            //Create a wrapper collection.  This will be our return value property.
            INetTransducers iTransducers = new CNetTransducers(null);
            object oMissing = Type.Missing;

            try
            {
                // Get datatable from database
                DataTable datatable = null;
                var providerConnectionString = DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename, true);
                
                // Convert predicate to a sql string
                string sSqlWherePredicate = predicate.ToSqlString();
                string sqlQuery = string.Empty;

                // Feed the sql string to the query statement and get the datatable
                sqlQuery = $"SELECT * FROM {Table.Transducers.ToString()} WHERE {sSqlWherePredicate}";
                datatable = DatabaseWrapper.GetDataTable(sqlQuery, providerConnectionString);

                // Validate our resultset
                if (datatable == null || datatable.Rows == null || datatable.Rows.Count == 0)
                {
                    Logger.Info($"Transducers table in working db ({ProjectFilename}) is empty.");
                    return iTransducers;
                }

                // Convert our datatable to our business objects object
                foreach (DataRow dr in datatable.Rows)
                {
                    bool includeTransducer = true; 
                    if (includeTransducer)
                    {
                        INetTransducer transducerSqlResult = new CNetTransducer(dr);
                        if (transducerSqlResult != null)
                        {
                            object obj = Type.Missing;
                            object transducerObject = transducerSqlResult;
                            iTransducers.Add(ref transducerObject, ref obj, ref obj, ref obj);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }

            return iTransducers;
        }

        /// <summary>
        /// Hidden from COM because a generic List cannot be exposed through the dual interface.
        /// </summary>
        [ComVisible(false)]
        public List<INetTransducer> ToList()
        {
            return _Collection.ToList();
        }

        #region ICollection Methods

        public event EventHandler ListChanged;

		/// <summary>
		/// Key, Before and After are accepted for the COM signature but not passed on; only the
		/// object itself reaches the inner collection.
		/// </summary>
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

        public INetTransducer Item(ref object Index)
        {
            return _Collection.Item(ref Index);
        }

		[IndexerName("_Default")]
		public INetTransducer this[object Index]
		{
			get {return _Collection[Index];}
			// Replacing an entry through the indexer counts as a list change and notifies like Add
			// and Remove.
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
            get { return _Collection.IsReadOnly; }
        }

        public bool Contains(INetTransducer BusinessObject)
        {
            return _Collection.Contains(BusinessObject);
        }

        public void CopyTo(INetTransducer[] BusinessObject, int index)
        {
            _Collection.CopyTo(BusinessObject, index);
        }

        #endregion ICollection Methods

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

        #endregion Public Methods

        #region Private Methods

        private void RaiseListChanged()
        {
            // Every mutating member funnels through here, so this flag is the single switch that
            // silences all notifications.
            if (!raiseListChangedEvent)
                return;
            // The null-conditional call skips the raise when no handler is attached.
            ListChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool RaiseListChangedEvent
        {
            get { return raiseListChangedEvent; }
            set
            {
                // Setting the same value again returns early, so repeated assignments cause no
                // extra notification.
                if (raiseListChangedEvent == value) return;
                raiseListChangedEvent = value;
                // Switching from false to true raises one catch-up ListChanged, so listeners learn
                // of changes made while notifications were off; switching to false raises nothing.
                if (raiseListChangedEvent)
                    RaiseListChanged();
            }
        }
        #endregion Private Methods
    }
}
