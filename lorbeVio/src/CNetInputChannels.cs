/*
 * Wraps a generic business-object collection of input channels behind a COM-visible list
 * interface, and builds such lists from the InputChannels table of a project's SQLite database.
 * Query turns a LINQ predicate into a SQL WHERE clause, reads the matching rows, wraps each row in
 * a CNetInputChannel and appends it through Add. Add, the indexer setter, Remove, Clear and Reduce
 * each forward to the inner collection and then call RaiseListChanged. That method fires
 * ListChanged only while RaiseListChangedEvent is true; the flag starts false, so callers must
 * switch it on to get events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System.Linq.Expressions;
using zalteNia;
using syraRio;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("FAB22198-4E26-4a6c-9C01-89AE9E765B24"),
    ComVisible(true)]
    public class CNetInputChannels :
        CNetBusinessObjectBase,
        INetInputChannels
    {
        /// <summary>
        /// Gate for ListChanged. It starts false, so bulk loading such as Query raises no events
        /// until a caller enables it through RaiseListChangedEvent.
        /// </summary>
        private bool raiseListChangedEvent = false;
        /// <summary>
        /// Holds the actual items. It is readonly and set once in a constructor, so every member
        /// below can delegate to it without null checks.
        /// </summary>
        private readonly CNetBusinessObjectCollection<INetInputChannel> _Collection = null;
        public event System.EventHandler ListChanged;

        public CNetInputChannels(CNetSetup Parent)
        {
            // Query calls this overload with a null Parent.
            _Collection = new CNetBusinessObjectCollection<INetInputChannel>(Parent, false);
        }

        public CNetInputChannels(bool bIsReadOnly, CNetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<INetInputChannel>(bIsReadOnly, Parent, false);
        }

        public static INetInputChannels Query(string ProjectFilename,
            Expression<Func<INetSqlInputChannel, bool>> predicate)
        {
            // Created before the try so the caller gets a list on every path, possibly empty or
            // partly filled, even after an exception.
            INetInputChannels list = new CNetInputChannels(null);

            try
            {
                var connString = DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename);

                // The translated predicate becomes the whole WHERE clause, concatenated into the
                // statement text.
                var sqlFilter = ExpressionExtensions.ToSqlString(predicate);

                var query = "SELECT * FROM " + Table.InputChannels + " WHERE " + sqlFilter;

                var dt = DatabaseWrapper.GetDataTable(query, connString);
                // A null table and a table with no rows are handled alike: an info log, then the
                // empty list.
                if (dt == null || dt.Rows.Count == 0)
                {
                    Logger.Info("InputChannels table in working db (" + ProjectFilename + ") is empty.");
                    return list;
                }
                else
                {
                    foreach (var dr in dt.Rows)
                    {
                        var channel = new CNetInputChannel(dr as System.Data.DataRow);
                        // Add takes its optional parameters by ref, so these Type.Missing locals
                        // stand in for the omitted Key, Before and After. obj is a separate object
                        // local because a ref argument must be a variable of exactly type object.
                        object indexNull = Type.Missing;
                        object indexAfter = Type.Missing;
                        object indexBefore = Type.Missing;
                        object obj = channel;
                        list.Add(ref obj, ref indexNull, ref indexBefore, ref indexAfter);
                    }
                    return list;
                }
            }
            catch (System.Exception oExc)
            {
                // Any failure in connecting, translating or reading is logged and swallowed. Rows
                // added before the failure stay in the returned list.
                Logger.Error(oExc, 62, "Query");
                return list;
            }
        }

        #region #Methods

        [ComVisible(false)]
        public List<INetInputChannel> ToList()
        {
            return _Collection.ToList();
        }

        public void Add(ref object BusinessObject, [Optional]
            ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            // The event is raised after the insert, so handlers see the new count.
            _Collection.Add(ref BusinessObject);
            RaiseListChanged();
        }

        public int Count()
        {
            return _Collection.Count();
        }

        public IEnumerator GetEnumerator()
        {
            return (IEnumerator)_Collection.GetEnumerator();
        }

        public INetInputChannel Item(ref object Index)
        {
            return _Collection.Item(ref Index);
        }

        /// <summary>
        /// Renames the indexer from the default Item so it does not clash with the Item method
        /// above.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public INetInputChannel this[object Index]
        {
            get
            {
                return _Collection[Index];
            }
            set
            {
                _Collection[Index] = value;
                // Fires after the assignment, like the other mutators here.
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

        public bool Contains(INetInputChannel BusinessObject)
        {
            return _Collection.Contains(BusinessObject);
        }

        public void CopyTo(INetInputChannel[] BusinessObject, int index)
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

        #endregion #Methods

        private void RaiseListChanged()
        {
            // Both the gate and at least one subscriber are required. With no subscriber nothing
            // happens.
            if (raiseListChangedEvent)
            {
                if (ListChanged != null)
                    ListChanged(this, EventArgs.Empty);
            }
        }

        public bool RaiseListChangedEvent
        {
            get { return this.raiseListChangedEvent; }
            set
            {
                // Only a real change acts. Turning the flag on raises one event at once, so
                // listeners learn of changes made while events were off. Turning it off raises
                // nothing.
                if (raiseListChangedEvent != value)
                {
                    raiseListChangedEvent = value;
                    if (raiseListChangedEvent)
                        RaiseListChanged();
                }
            }
        }

        public int FindIndex(string databaseId)
        {
            // Compares DatabaseId with string ==, which is ordinal and case-sensitive. The result
            // when nothing matches comes from the inner collection's FindIndex.
            return this._Collection.FindIndex(channel => (channel.DatabaseId == databaseId));
        }
    }
}
