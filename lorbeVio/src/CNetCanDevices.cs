/*
 * Wraps a CNetBusinessObjectCollection of CAN devices behind a COM-visible collection interface
 * and forwards each operation to that inner collection. Every operation that changes the list then
 * calls RaiseListChanged, which fires ListChanged only while RaiseListChangedEvent is on. The
 * static Query reads matching rows of the CAN devices table from a project's SQLite file and
 * builds one CNetCanDevice per row.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using zalteNia;
using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using ELSAVIO.Common;
using System.Reflection;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("2a99f86d-40b7-4c20-b3cc-271334b398a7")]
    [ComVisible(true)]
    public class CNetCanDevices : CNetBusinessObjectBase, INetCanDevices
    {
		#region fields
        public event EventHandler ListChanged;
        /// <summary>
        /// This is false by default, so a new collection raises no ListChanged until a caller
        /// enables it; as a result, Query fills its result without raising events.
        /// </summary>
        private bool raiseListChangedEvent;
		private readonly CNetBusinessObjectCollection<INetCanDevice> _Collection;
        #endregion

        #region constructors
            public CNetCanDevices(CNetSetup Parent)
            {
                _Collection = new CNetBusinessObjectCollection<INetCanDevice>(Parent, false);
            }
            public CNetCanDevices(bool bIsReadOnly, CNetSetup Parent)
            {
                _Collection = new CNetBusinessObjectCollection<INetCanDevice>(bIsReadOnly, Parent, false);
            }
        #endregion

        #region methods
            /// <summary>
            /// The predicate is turned into a SQL WHERE clause and run against the CanDevices
            /// table, and the resulting collection has no parent setup. A missing or empty result
            /// is logged as info and returns an empty collection. Any exception is logged, and the
            /// devices added before it remain in the result.
            /// </summary>
            public static INetCanDevices Query(string ProjectFilename, Expression<Func<INetSqlCanDevice, bool>> predicate)
            {
                INetCanDevices retVal = new CNetCanDevices(null);
                try
                {
                    string connstr = DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename);
                    string strPredicate = predicate.ToSqlString();
                    String strSelect = String.Format("SELECT * FROM {0} WHERE {1}",Table.CanDevices,strPredicate);
                    DataTable dataTable = DatabaseWrapper.GetDataTable(strSelect, connstr);
                    if (dataTable == null || dataTable.Rows.Count == 0)
                    {
                        Logger.Info(string.Format("CanDevices table in working db ({0}) is empty.", ProjectFilename));
                        return retVal;
                    }
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        INetCanDevice o = new CNetCanDevice(dataRow);
                        object Key = Type.Missing;
                        object obi = o;
                        // Key is Type.Missing, and Add ignores it anyway.
                        retVal.Add(ref obi, ref Key, ref Key, ref Key);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e,62, "Query");
                }
                return retVal;
            }

            [ComVisible(false)]
            public List<INetCanDevice> ToList()
            {
                return _Collection.ToList();
            }
			/// <summary>
			/// Only the object reaches the inner collection; Key, Before and After are accepted but
			/// ignored.
			/// </summary>
			public new void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
			{
				_Collection.Add(ref BusinessObject);
				RaiseListChanged();
			}

			public int Count()
			{
				return _Collection.Count();
			}

			public new IEnumerator GetEnumerator()
			{
				return _Collection.GetEnumerator();
			}
			
			public new INetCanDevice Item(ref object Index)
			{
				return _Collection.Item(ref Index);
			}
		
			/// <summary>
			/// The indexer is exposed under the name _Default. Reading goes straight through to the
			/// inner collection, while assigning an item also raises ListChanged.
			/// </summary>
			[System.Runtime.CompilerServices.IndexerName("_Default")]
			public new INetCanDevice this[object Index]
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

			public new void Remove(ref object Index)
			{
				_Collection.Remove(ref Index);
				RaiseListChanged();
			}

			public bool IsReadOnly => _Collection.IsReadOnly;

			public bool Contains(INetCanDevice BusinessObject)
			{
				return _Collection.Contains(BusinessObject);
			}

			public void CopyTo(INetCanDevice[] BusinessObject, int index)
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
				if (!raiseListChangedEvent) return;
				ListChanged?.Invoke(this, EventArgs.Empty);
			}

			/// <summary>
			/// Turning the flag on fires one ListChanged at once, so listeners catch up on changes
			/// made while it was off, for example after a bulk Add. Setting the current value again
			/// does nothing, and turning the flag off raises no event.
			/// </summary>
			public bool RaiseListChangedEvent
			{
				get { return raiseListChangedEvent; }
				set
				{
					if (raiseListChangedEvent == value) return;
					raiseListChangedEvent = value;
					if (raiseListChangedEvent) RaiseListChanged();
				}
			}
		#endregion

        /// <summary>
        /// Matches devices by DatabaseId using ordinal, case-sensitive string equality and returns
        /// whatever index the inner collection's FindIndex reports.
        /// </summary>
        public int FindIndex(string databaseId)
        {
            return _Collection.FindIndex(channel => channel.DatabaseId == databaseId);
        }
    }

}
