/*
 * Exposes a collection of trigger definitions to COM callers by passing every list operation to an
 * inner business-object collection. Changes (Add, indexer set, Remove, Clear, Reduce) raise
 * ListChanged only while notifications are on. The static Query fills a new collection with no
 * parent from the project's SQLite Triggers table, using a WHERE clause produced from a LINQ
 * predicate. The class also finds a trigger by channel number and adds one default trigger when
 * the list is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using zalteNia;
using lorbeVio.Extensions;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("a1262013-d357-414b-b4d4-b245effb6c77")]
	[ComVisible(true)]
	public class CNetTriggers : CNetBusinessObjectBase, INetTriggers
	{
	    public event EventHandler ListChanged;
	    private bool raiseListChangedEvent = false;
		/// <summary>
		/// Every member of this class delegates to this collection, which also holds the read-only
		/// state.
		/// </summary>
		private readonly CNetBusinessObjectCollection<INetTrigger> _Collection;

		public CNetTriggers(CNetSetup Parent)
		{
			_Collection = new CNetBusinessObjectCollection<INetTrigger>(Parent);
		}

		public CNetTriggers(bool bIsReadOnly, CNetSetup Parent)
		{
			_Collection = new CNetBusinessObjectCollection<INetTrigger>(bIsReadOnly, Parent);
		}        
        
        public static INetTriggers Query(string ProjectFilename, Expression<Func<INetSqlTrigger, bool>> predicate)
        {
            // The collection comes back empty if the query throws or returns no rows. If an
            // exception stops the loop partway, the triggers added so far are kept.
            INetTriggers troutput = new CNetTriggers(null);

            try
            {
                var connString = DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename);
                // The predicate is converted to SQL text, so it must only use members that
                // ToSqlString can translate.
                string strTriggerWhere = predicate.ToSqlString();
                string strSQL = $"SELECT * FROM {ELSAVIO.Common.Database.Table.Triggers} WHERE {strTriggerWhere}";
                DataTable dbTriggers = DatabaseWrapper.GetDataTable(strSQL, connString);

                if (dbTriggers == null || dbTriggers.Rows.Count == 0)
                {
                    Logger.Info($"TriggerChannels table in working db ({ProjectFilename}) is empty.");
                    return troutput;
                }

                foreach (DataRow dr in dbTriggers.Rows)
                {
                    INetTrigger t = new CNetTrigger(dr);
                    object missing = Type.Missing;
                    object triggerToAdd = t;

                    // Going through Add means each row raises ListChanged only if notifications
                    // are on, and they are off on a new collection.
                    troutput.Add(ref triggerToAdd, ref missing, ref missing, ref missing);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return troutput;
        }

        [ComVisible(false)]
		public List<INetTrigger> ToList()
		{
			return _Collection.ToList();
		}

        /// <summary>
        /// Key, Before and After exist only for the COM collection signature; the object goes
        /// straight to the inner collection.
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

		public IEnumerator GetEnumerator()
		{
			return _Collection.GetEnumerator();
		}

		public INetTrigger Item(ref object Index)
		{
			return _Collection.Item(ref Index);
		}

		[System.Runtime.CompilerServices.IndexerName("_Default")]
		public INetTrigger this[object Index]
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
			get { return _Collection.IsReadOnly; }
		}

		public bool Contains(INetTrigger BusinessObject)
		{
			return _Collection.Contains(BusinessObject);
		}

		public void CopyTo(INetTrigger[] BusinessObject, int index)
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
	        // Notifications that are off are dropped, not queued.
	        if (!raiseListChangedEvent) return;

	        ListChanged?.Invoke(this, EventArgs.Empty);
	    }

	    public bool RaiseListChangedEvent
	    {
	        get { return raiseListChangedEvent; }
	        set
	        {
	            // Repeating the current value is ignored, so no duplicate event is raised.
	            if (raiseListChangedEvent == value) return;

	            raiseListChangedEvent = value;
	            // Turning notifications on fires one event at once, so listeners resync with any
	            // silent changes.
	            if (raiseListChangedEvent) RaiseListChanged();
	        }
	    }

	    public int FindIndex(string databaseId)
	    {
	        // Returns the inner collection's index for the first trigger whose DatabaseId equals
	        // the argument.
	        return _Collection.FindIndex(channel => channel.DatabaseId == databaseId);
	    }

	    public INetTrigger FirstOrDefault(int channel)
	    {
	        // A linear scan in collection order: the first trigger with a matching Channel wins,
	        // and null means none matched.
	        foreach (var ch in _Collection)
	        {
	            if (ch.Channel == channel) return ch;
	        }

	        return null;
	    }

	    public void AddDefaultTriggerIfMissing()
	    {
	        // Only an empty collection gets the default; an existing trigger list is left as it
	        // is.
	        if (_Collection.Count() <= 0)
	        {
	            var triggerChannel = new CNetTrigger();
                object triggerToAdd = triggerChannel;
                
	            object missing = Type.Missing;
	            // Uses this class's Add, so ListChanged fires here when notifications are on.
	            Add(ref triggerToAdd, ref missing, ref missing, ref missing);
	        }
	    }
	}
}
