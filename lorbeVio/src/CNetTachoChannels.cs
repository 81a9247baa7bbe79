/*
 * Exposes a collection of tacho channels to COM callers by passing every list operation to an
 * inner business-object collection. After each change (Add, indexer set, Remove, Clear, Reduce) it
 * raises ListChanged, but only while notifications are switched on. The static Query builds a new
 * collection with no parent: it turns a LINQ predicate into a SQL WHERE clause, reads the matching
 * rows from the project's SQLite database and adds one channel per row through the same Add path.
 * Notifications start off, so loading in bulk raises nothing until RaiseListChangedEvent is set.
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
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("6882fe92-808f-498a-93e3-484a96b78d08")]
	[ComVisible(true)]
	public class CNetTachoChannels : CNetBusinessObjectBase, INetTachoChannels
	{
		public event EventHandler ListChanged;
		private bool raiseListChangedEvent = false;
		/// <summary>
		/// Holds the channels and the read-only flag; every member of this class delegates to it.
		/// </summary>
		private readonly CNetBusinessObjectCollection<INetTachoChannel> _Collection;

		public CNetTachoChannels(CNetSetup Parent)
		{
			_Collection = new CNetBusinessObjectCollection<INetTachoChannel>(Parent);
		}

		public CNetTachoChannels(bool bIsReadOnly, CNetSetup Parent)
		{
			_Collection = new CNetBusinessObjectCollection<INetTachoChannel>(bIsReadOnly, Parent);
		}

        public static INetTachoChannels Query(string ProjectFilename, Expression<Func<INetSqlTachoChannel, bool>> predicate)
        {
            // If the query fails or finds no rows, this empty collection is returned, not null. If
            // an exception stops the loop partway, the rows already added are kept.
            INetTachoChannels ctroutput = new CNetTachoChannels(null);

            try
            {
                var connString = DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename);
                // ToSqlString turns the expression tree into the text after WHERE, so the
                // predicate may only use members that this translation can handle.
                string strTachoWhere = predicate.ToSqlString();
                string strSQL = $"SELECT * FROM {ELSAVIO.Common.Database.Table.TachoChannels} WHERE {strTachoWhere}";
                DataTable dbTachoChannels = DatabaseWrapper.GetDataTable(strSQL, connString);

                if (dbTachoChannels == null || dbTachoChannels.Rows.Count == 0)
                {
                    Logger.Info($"TachoChannels table in working db ({ProjectFilename}) is empty.");
                    return ctroutput;
                }

                foreach (DataRow dr in dbTachoChannels.Rows)
                {
                    INetTachoChannel t = new CNetTachoChannel(dr);
                    object missing = Type.Missing;
                    object channelToAdd = t;

                    // Key, Before and After are passed as Type.Missing; Add ignores them and
                    // stores only the channel.
                    ctroutput.Add(ref channelToAdd, ref missing, ref missing, ref missing);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return ctroutput;
        }

        [ComVisible(false)]
		public List<INetTachoChannel> ToList()
		{
			return _Collection.ToList();
		}

        /// <summary>
        /// The optional Key, Before and After parameters fill out the COM collection signature and
        /// are never read.
        /// </summary>
        public void Add(
			ref object BusinessObject,
			[Optional] ref object Key,
			[Optional] ref object Before,
			[Optional] ref object After)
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

		public INetTachoChannel Item(ref object Index)
		{
			return _Collection.Item(ref Index);
		}

		[System.Runtime.CompilerServices.IndexerName("_Default")]
		public INetTachoChannel this[object Index]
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

		public bool Contains(INetTachoChannel BusinessObject)
		{
			return _Collection.Contains(BusinessObject);
		}

		public void CopyTo(INetTachoChannel[] BusinessObject, int index)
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
			// While notifications are off, changes are silent and nothing records that an event
			// was skipped.
			if (!raiseListChangedEvent) return;

			ListChanged?.Invoke(this, EventArgs.Empty);
		}

		public bool RaiseListChangedEvent
		{
			get { return raiseListChangedEvent; }
			set
			{
				// Assigning the current value does nothing, so setting true twice does not raise a
				// duplicate event.
				if (raiseListChangedEvent == value) return;

				raiseListChangedEvent = value;
				// Switching on raises one ListChanged at once, so subscribers can refresh after
				// changes made while notifications were off.
				if (raiseListChangedEvent) RaiseListChanged();
			}
		}

		public int FindIndex(string databaseId)
		{
			// Returns whatever index the inner collection reports for the first channel whose
			// DatabaseId equals the given text.
			return _Collection.FindIndex(channel => channel.DatabaseId == databaseId);
		}
	}
}
