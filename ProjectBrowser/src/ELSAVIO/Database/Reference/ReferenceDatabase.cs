/*
 * Keeps a SQLite file in step with chosen rows of the project browser's tables, using one
 * background worker. Callers pass (row, flag) pairs to SendToReferenceDatabase or
 * SendToReferenceDatabaseWithWait. These go into a blocking queue that the worker started by
 * RunTask drains in passes, with 50 ms sleeps between them. Each pass copies the rows into an
 * in-memory DataSet whose keys and cascading relations mirror the SQLite schema, then writes all
 * pending changes in one transaction through data adapters. Each time the worker opens the file it
 * drops and recreates the tables, and on cancellation it clears all rows before it exits. A static
 * ManualResetEventSlim and a flag let a caller block until a batch ending in a null/null sentinel
 * is saved; Instance must exist first, because Init creates that event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;

using ColumnsCommonlyUsed = ELSAVIO.Common.Database.ColumnsCommonlyUsed;
using Table = ELSAVIO.Common.Database.Table;

namespace ELSAVIO.Database.Reference
{
    /// <summary>
    /// Only one instance exists, reached through Instance. The worker, queue, data set and adapters
    /// belong to the instance, while the reset event and its flag are static.
    /// </summary>
    public class ReferenceDatabase
    {
        /// <summary>
        /// Built on first access to Instance. Lazy's default mode runs this factory only once, even
        /// under concurrent access. Constructor.Invoke wraps an exception from Init in
        /// TargetInvocationException, and Lazy then rethrows that same exception on every later
        /// access.
        /// </summary>
        private static readonly Lazy<ReferenceDatabase> _instance = new Lazy<ReferenceDatabase>(() =>
        {
            // Looks up both public and non-public instance constructors so that the private one is
            // found. Adding any second constructor makes Instance throw.
            var constructors = typeof(ReferenceDatabase).GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (constructors.Count() != 1)
            {
                throw new InvalidOperationException(string.Format("Type {0} must have exactly one constructor.", typeof(ReferenceDatabase)));
            }

            // The single constructor must also be private and take no parameters; Invoke(null)
            // passes no arguments.
            var constructor = constructors.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);
            if (constructor == null)
            {
                throw new InvalidOperationException(string.Format("The constructor for {0} must be private and take no parameters.", typeof(ReferenceDatabase)));
            }

            return (ReferenceDatabase)constructor.Invoke(null);
        });

        public static ReferenceDatabase Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// The set state means no caller is waiting. Init creates it already set, so a wait that
        /// comes before any block returns at once.
        /// </summary>
        public static ManualResetEventSlim ResetEventSlim { get; private set; }

        /// <summary>
        /// Becomes true when the worker takes a null/null sentinel, and is cleared after a wait returns. It
        /// guards ManualResetEventSlimUnblock so the event is only set again once a marked batch
        /// has gone through.
        /// </summary>
        private static bool ThreadIsAllowedToUnblockResetEventSlim { get; set; }

        /// <summary>
        /// A sending caller calls this before it queues a marked batch. Resetting the event makes
        /// the next ManualResetEventSlimWait block until the worker sets it again.
        /// </summary>
        public static void ManualResetEventSlimBlock()
        {
            if (ResetEventSlim.IsSet)
            {
                ResetEventSlim.Reset();
            }
        }

        /// <summary>
        /// The worker calls this after each pass. It sets the event only when a sentinel was taken
        /// since the last release, so a pass without a sentinel leaves waiting callers blocked.
        /// Clearing the flag means the next release needs a new sentinel.
        /// </summary>
        private static void ManualResetEventSlimUnblock()
        {
            if (ThreadIsAllowedToUnblockResetEventSlim && !ResetEventSlim.IsSet)
            {
                ResetEventSlim.Set();
                ThreadIsAllowedToUnblockResetEventSlim = false;
            }
        }

        /// <summary>
        /// Blocks with no timeout while the event is reset, so the caller waits until a worker pass
        /// that took its sentinel has saved. Returns at once if the event is already set.
        /// </summary>
        public static void ManualResetEventSlimWait()
        {
            if (!ResetEventSlim.IsSet)
            {
                ResetEventSlim.Wait();
                ThreadIsAllowedToUnblockResetEventSlim = false;
            }
        }

        private Stopwatch sw = new Stopwatch();

        /// <summary>
        /// Queue between callers and the worker. The bool? is true for add or update and false for
        /// delete; null together with a null row marks the end of a batch. It is created without a
        /// bound, so an add never waits for room.
        /// </summary>
        private BlockingCollection<KeyValuePair<DataRow, bool?>> _bc = new BlockingCollection<KeyValuePair<DataRow, bool?>>();

        /// <summary>
        /// Queues the rows and blocks the caller until the worker has applied them and written them
        /// to the file. An empty list, or no worker (cancelled at closing), returns at once without
        /// blocking.
        /// </summary>
        public void SendToReferenceDatabaseWithWait(List<KeyValuePair<DataRow, bool?>> aList)
        {
            if (!aList.Any() || _task == null)
            {
                return;
            }
            // Appends the sentinel to the caller's own list, so the list passed in grows by one
            // item. Because it is last, the worker takes it after the batch's rows.
            aList.Add(new KeyValuePair<DataRow, bool?>(null, null));

            // The reset comes before queuing so that the event is already reset when the worker
            // takes the sentinel and releases it.
            ManualResetEventSlimBlock();

            SendToReferenceDatabase(aList);

            try
            {
                // An exception from the wait is logged and not passed on to the caller.
                ManualResetEventSlimWait();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Queues the (row, flag) pairs without blocking the caller. The flag is true for add or
        /// update and false for delete. A null row with false clears all rows. The caller
        /// attributes are not used in this body. Without a worker nothing is queued.
        /// </summary>
        public void SendToReferenceDatabase(List<KeyValuePair<DataRow, bool?>> aList, [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = -1)
        {
            if (!aList.Any() || _task == null)
            {
                return;
            }

            // Adding runs on a pool task, so the caller never waits on the queue. Items of one
            // list are added in list order; each separate call gets its own task. If the token is
            // already cancelled, the task does not start and nothing is queued.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    foreach (var kvp in aList)
                    {
                        // Cancellation ends this loop with an OperationCanceledException, which is
                        // swallowed below, so items after that point are not queued.
                        _bc.TryAdd(kvp, 250, _cts.Token);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                return;
            }, _cts.Token);
        }

        /// <summary>
        /// Only requests cancellation. It neither waits for the worker nor clears _task or the
        /// token source.
        /// </summary>
        public void CancelTask()
        {
            if (_task != null)
            {
                _cts.Cancel();
            }
        }

        /// <summary>
        /// Cancels the worker and waits for it; for example, timeoutSeconds 5 waits up to 5,000 ms.
        /// Returns false only when the wait times out, and true when there is no worker. Afterwards
        /// _task is null, so sends are ignored and RunTask can start a new worker with a new token
        /// source.
        /// </summary>
        public bool CancelTaskWithWait(int timeoutSeconds)
        {
            bool isOK = true;

            if (_task != null)
            {
                _cts.Cancel();

                try
                {
                    // _task is the continuation created in RunTask, which finishes once Run has
                    // returned, so this waits for the worker's final clear and save.
                    isOK = _task.Wait(timeoutSeconds * 1_000);
                }
                catch (AggregateException ae)
                {
                    Logger.Error(ae);
                    foreach (var aex in ae.InnerExceptions)
                    {
                        Logger.Error("DoTask AggregateException.", aex);
                    }
                }

                // Cleared and disposed even after a timeout, while the worker may still be
                // running.
                _task = null;
                _cts.Dispose();
            }

            return isOK;
        }

        /// <summary>
        /// Starts a worker only when none exists, so repeated calls give a single worker.
        /// </summary>
        public void RunTask()
        {
            if (_task == null)
            {
                // Logs each inner exception of any unobserved faulted task in the process and
                // marks it observed. A handler is added on every start, so after a restart each
                // such exception is logged once per handler.
                TaskScheduler.UnobservedTaskException += (sender, eventArgs) =>
                {
                    eventArgs.SetObserved();
                    eventArgs.Exception.Handle
                    (
                        (e) =>
                        {
                            Logger.Error(string.Format("UnobservedTaskException '{0}'.", e.GetType()), e);
                            return true;
                        }
                    );
                };

                // Run receives the cancellation token as the task's state object.
                Action<object> action = (obj) =>
                {
                    Run((CancellationToken)obj);
                };

                _cts = new CancellationTokenSource();
                var token = _cts.Token;
                // LongRunning asks for a dedicated thread, since Run loops until cancelled. _task
                // holds the ContinueWith task, not the worker task itself.
                _task = Task.Factory.StartNew(action, token, token, TaskCreationOptions.LongRunning, TaskScheduler.Current)
                    .ContinueWith(OnAnyOperation);

                Logger.Info(string.Format("Task t status is {0}", _task.Status));
            }
        }

        /// <summary>
        /// Continuation of the worker task. It runs once Run has ended, whatever the final status.
        /// </summary>
        private void OnAnyOperation(Task task)
        {
            if (task.IsCompleted)
            {
                switch (task.Status)
                {
                    case TaskStatus.RanToCompletion:
                        {
                            break;
                        }
                    case TaskStatus.Canceled:
                        {
                            break;
                        }
                    case TaskStatus.Faulted:
                        {
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Takes a file path, not a folder, and creates the file's parent folder when it is
        /// missing.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            string directory = Path.GetDirectoryName(path);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        /// <summary>
        /// Body of the worker. The outer loop reopens the file after an error. Each opening drops
        /// and recreates the tables and reloads the data set, so rows applied before the error are
        /// gone from both. The inner loop runs the passes until cancellation.
        /// </summary>
        private void Run(CancellationToken ct)
        {
            Logger.Debug("ReferenceDatabase - Run - Start");

            while (!ct.IsCancellationRequested)
            {
                try
                {
                    ReferenceDatabase.CreateDirectory(_db);
                    Logger.Debug("ReferenceDatabase - Run - Dir Create");

                    // The connection is disposed at the end of each outer iteration. The
                    // connection string comes from DBH, built from the file path and options.
                    using var session = new SQLiteConnection(DBH.CreateSqliteConnectionString(_db,
                                                                                                false, true,
                                                                                                4_096, 10_000), true);//4K 
                    Logger.Debug("ReferenceDatabase - Run - Before Open");
                    session.Open();
                    Logger.Debug("ReferenceDatabase - Run - After Open");

                    // InitDatabase empties the schema first, so the data set built next starts
                    // with empty tables.
                    InitDatabase(session);
                    Logger.Debug("ReferenceDatabase - Run - After Init");

                    // Builds _ds and the adapters on this connection; UpdateDatabase depends on
                    // both.
                    GetDataSet(session);
                    Logger.Debug("ReferenceDatabase - Run - After GetDataSet");

                    // A named manual-reset wait handle, so a handle opened elsewhere under the
                    // same name shares its state. A pass runs only while the handle is unset: the
                    // worker sets it for the length of the pass and resets it afterwards.
                    using var mre = new EventWaitHandle(false, EventResetMode.ManualReset, "2ccf1875-8ff2-4392-9b5f-bfaef1260135");

                    while (!ct.IsCancellationRequested)
                    {
                        // WaitOne(0) tests the state without waiting. When the handle is set, no
                        // pass runs and the loop checks again.
                        if (!mre.WaitOne(0))
                        {
                            mre.Set();

                            // Holds the form's lock while the data set changes and is saved, so
                            // the UI does not read the tables half-updated. Exit is in a
                            // finally block, so an exception from UpdateDatabase still releases
                            // the lock.
                            System.Threading.Monitor.Enter(ProjectBrowserForm.lockObject);
                            try
                            {
                                KeyValuePair<DataRow, bool?> kvp;
                                // Waits up to 10 ms for the first item. Cancellation throws
                                // OperationCanceledException, which is caught below.
                                if (_bc.TryTake(out kvp, millisecondsTimeout: 10, cancellationToken: ct))
                                {
                                    countBCs++;
                                    UpdateDataSet(kvp);
                                    // A null row is either a sentinel or a clear request. The data
                                    // set is saved at once, before any later items of this pass
                                    // are applied.
                                    if (kvp.Key == null)
                                    {
                                        UpdateDatabase(session);
                                    }
                                    // Any sentinel taken in this pass allows the release after the
                                    // save, even if real rows follow it in the same drain.
                                    ThreadIsAllowedToUnblockResetEventSlim |= kvp.Key == null && kvp.Value == null;

                                    // Drains until the queue has stayed empty for 10 ms, so one
                                    // pass can apply several batches.
                                    while (_bc.TryTake(out kvp, millisecondsTimeout: 10, cancellationToken: ct))
                                    {
                                        countBCs++;
                                        UpdateDataSet(kvp);
                                        ThreadIsAllowedToUnblockResetEventSlim |= kvp.Key == null && kvp.Value == null;
                                    }
                                }
                            }
                            catch (OperationCanceledException) { }
                            catch (Exception ex)
                            {
                                // An error from one item stops this pass's drain. The remaining
                                // items stay queued for the next pass, and the changes already
                                // applied are still saved below.
                                Logger.Error(ex);
                            }

                            try
                            {
                                // Saves every change of this pass in one transaction. An exception
                                // here goes to the outer catch, which reopens and reinitialises
                                // the database.
                                UpdateDatabase(session);
                            }
                            finally
                            {
                                System.Threading.Monitor.Exit(ProjectBrowserForm.lockObject);
                            }

                            // Runs after the save and after the lock is released, so a waiting
                            // sender returns only once its rows are in the file.
                            ManualResetEventSlimUnblock();

                            // countBCs counts the items taken in this pass and is zeroed here, so
                            // it never carries over to the next pass.
                            if (countBCs != 0)
                            {
                                countBCs = 0;
                            }

                            // The reset and a 50 ms sleep end the pass; new items wait in the
                            // queue meanwhile.
                            mre.Reset();
                            Thread.Sleep(50);
                        }
                    }

                    // On cancellation, a null row with false deletes all Projects rows. The
                    // relations cascade this to every other table, and the deletions are then
                    // saved.
                    UpdateDataSet(new KeyValuePair<DataRow, bool?>(null, false));

                    UpdateDatabase(session);

                    // Drops and recreates the tables, so after shutdown the file holds the schema
                    // with no rows.
                    InitDatabase(session);
                }
                catch (SQLiteException sqex)
                {
                    Logger.Error("Exception.", sqex);

                    // Waits one second before reopening after a SQLite error; any other error
                    // retries at once while not cancelled.
                    Thread.Sleep(1_000);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                Logger.Debug("ReferenceDatabase - Run - End");
            }
        }

        /// <summary>
        /// Applies one queued item to _ds only; nothing reaches the file until UpdateDatabase runs.
        /// A null flag, as in the sentinel, changes nothing.
        /// </summary>
        private void UpdateDataSet(KeyValuePair<DataRow, bool?> kvp)
        {
            if (kvp.Value.HasValue)
            {
                // Skips rows already deleted or detached in their own table, with a warning,
                // because the current values of a deleted row can no longer be read.
                if (kvp.Key != null && (kvp.Key.RowState == DataRowState.Deleted || kvp.Key.RowState == DataRowState.Detached))
                {
                    Logger.Warn(string.Format("Operation '{0}': Row of table '{1}' has invalid state 'DataRowState.{2}'",
                                              kvp.Value.GetValueOrDefault() ? "AddOrUpdate" : "Delete",
                                              kvp.Key.Table.TableName,
                                              kvp.Key.RowState));
                    return;
                }

                if (kvp.Key != null)
                {
                    // Only rows of a table named like a TableRef member, or of a group table, are
                    // applied. Rows of any other table are ignored without a log.
                    if (Enum.IsDefined(typeof(TableRef), kvp.Key.Table.TableName) || PBCfg.IsAGroupDataTable(kvp.Key.Table))
                    {
                        if (kvp.Value.GetValueOrDefault())
                        {
                            DataSetAddOrUpdateRow(kvp.Key);
                            return;
                        }
                        DataSetDeleteRow(kvp.Key, false);
                        return;
                    }
                }
                else
                {
                    // A null row with either flag value clears the data set. Only Projects rows
                    // are deleted directly; the cascade rules remove their children.
                    try
                    {
                        var projectRows = _ds.Tables[TableRef.Projects.ToString()].Rows;
                        // Loops backwards because Delete on a row added since the last save
                        // removes it from the collection at once, which shifts the later indexes.
                        for (int i = projectRows.Count - 1; i >= 0; i--)
                        {
                            projectRows[i].Delete();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(string.Format("Exception while deleting all rows in the dataset '{0}'.", _ds.DataSetName), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors a source row into the matching table by _Id. Each value comes from the source
        /// column of the same name, or, when the source lacks that column, from the
        /// ConvertFromFlags function for it. For example, a Workspaces row with no _IsCurrent
        /// column gets PBCfg.IsCurrentWorkspace(row).
        /// </summary>
        private void DataSetAddOrUpdateRow(DataRow dr)
        {
            var table = TableLookup(dr);
            DataTable dataTable = _ds.Tables[table.ToString()];
            // Find uses the _Id primary key set in AddPrimaryKeysAndRelations.
            DataRow existingRow = dataTable.Rows.Find(dr[ColumnsCommonlyUsed._Id.ToString()]);

            if (existingRow == null)
            {
                DataRow newRow = dataTable.NewRow();
                try
                {
                    foreach (string columnName in TableColumnNames[table])
                    {
                        // A column missing from both the source and ConvertFromFlags throws
                        // KeyNotFoundException. It is logged, and the row goes on with the values
                        // copied so far.
                        newRow[columnName] = dr.Table.Columns.Contains(columnName) ? dr[columnName] : ConvertFromFlags[columnName](dr);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("table {0}: copying column values.", dr.Table.TableName), ex);
                }

                try
                {
                    // Adds the row only if every parent row it refers to is already present;
                    // otherwise it is dropped without a log, which avoids the foreign key
                    // constraint exception. For example, a Modes row whose _WorkspaceId is not in
                    // Workspaces is not added. Projects has no parent relation, so its rows skip
                    // this check.
                    bool parentsExist = true;
                    string tableName = newRow.Table.TableName;
                    for (int i = 0; i < dataTable.ParentRelations.Count && parentsExist; i++)
                    {
                        DataRelation relation = dataTable.ParentRelations[i];
                        string childTableName = relation.ChildTable.TableName;
                        string parentTableName = relation.ParentTable.TableName;
                        if (tableName == childTableName
                            && relation.ChildColumns.Count() > 0
                            && relation.ChildColumns.Count() == relation.ParentColumns.Count())
                        {
                            for (int j = 0; j < relation.ChildColumns.Count() && parentsExist; j++)
                            {
                                string childColumnName = relation.ChildColumns[j].ColumnName;
                                // Values are compared as strings, matching the text _Id keys.
                                string parentId = Convert.ToString(newRow[childColumnName]);
                                if (_ds.Tables[parentTableName].Rows.Find(parentId) == null)
                                {
                                    parentsExist = false;
                                }
                            }
                        }
                    }

                    if (parentsExist)
                    {
                        dataTable.Rows.Add(newRow);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Exception {0}: Should not happen -> Check", ex.Message));
                    try
                    {
                        // When Add throws, the source row is passed to PBCfg.DeletedSet if the
                        // first parent table has no row whose _Id equals the source row's _Id. For
                        // a table with no parent relation this lookup itself throws, and only the
                        // detailed log below is written.
                        if (!newRow.Table.ParentRelations[0].ParentTable.Rows.OfType<DataRow>()
                                .Any(x => Equals(x[ColumnsCommonlyUsed._Id.ToString()], dr[ColumnsCommonlyUsed._Id.ToString()])))
                        {
                            PBCfg.DeletedSet(dr);
                        }
                    }
                    catch (Exception)
                    {
                        Logger.Error(string.Format("table {0}: Rows.Add(_Id = '{1}'; _Name = '{2}') exception '{3}.",
                                                   dr.Table.TableName,
                                                   dr[ColumnsCommonlyUsed._Id.ToString()],
                                                   dr[ColumnsCommonlyUsed._Name.ToString()],
                                                   ex));
                    }
                }
            }
            else
            {
                // An existing row is overwritten column by column. An exception here is not caught
                // in this method and ends the current pass's drain in Run.
                foreach (string columnName in TableColumnNames[table])
                {
                    existingRow[columnName] = dr.Table.Columns.Contains(columnName) ? dr[columnName] : ConvertFromFlags[columnName](dr);
                }
            }
        }

        /// <summary>
        /// Gets the position of the _Id column in the source row's own table, which need not match
        /// its position in _ds.
        /// </summary>
        private static int OrdinalOfId(DataRow dataRow)
        {
            return dataRow.Table.Columns[Column._Id.ToString()].Ordinal;
        }

        /// <summary>
        /// Deletes the row with the same _Id from _ds. Rows that are already deleted are ignored.
        /// </summary>
        private void DataSetDeleteRow(DataRow dr, bool isStateDetachedOK = false)
        {
            if (dr.RowState == DataRowState.Deleted)
            {
                return;
            }

            try
            {
                var table = TableLookup(dr);
                DataTable dataTable = _ds.Tables[table.ToString()];
                // Single quotes are doubled for the Select expression; for example, id a'b gives
                // the filter _Id = 'a''b'.
                string filter = string.Format("{0} = '{1}'", Column._Id, Convert.ToString(dr[OrdinalOfId(dr)]).Replace("'", "''"));
                DataRow[] rows = dataTable.Select(filter);
                // No match does nothing. More than one match is logged, and nothing is deleted.
                if (rows.Count() == 1)
                {
                    rows[0].Delete();
                }
                else if (rows.Count() != 0)
                {
                    Logger.Error(string.Format("table {0} (filter '{1}'): {2} ids selected; (valid: one id).", dr.Table.TableName, filter, rows.Count()));
                }
            }
            catch (ConstraintException)
            {
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("table {0}: delete row exception.", dr.Table.TableName), ex);
            }
        }

        /// <summary>
        /// Writes pending changes in one transaction, table by table in ListOfTableRefs order, so
        /// parents are inserted before their children. ContinueUpdateOnError gives a failing row a
        /// RowError instead of stopping its table. AcceptChanges then marks every row unchanged,
        /// failed ones included, so they are not sent again.
        /// </summary>
        private void UpdateDatabase(SQLiteConnection session)
        {
            if (_ds.HasChanges())
            {
                using (var tr = session.BeginTransaction())
                {
                    foreach (var table in ListOfTableRefs)
                    {
                        try
                        {
                            _tda[table].ContinueUpdateOnError = true;
                            _tda[table].Update(_ds.Tables[table.ToString()]);
                        }
                        catch (DBConcurrencyException dbcex)
                        {
                            Logger.Error("Exception:", dbcex);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("Exception:", ex);
                        }
                    }

                    // Committed even when some tables logged errors.
                    tr.Commit();
                }

                _ds.AcceptChanges();
            }
        }

        /// <summary>
        /// Number of items taken in the current pass. Only the worker thread touches it.
        /// </summary>
        private static long countBCs;

        /// <summary>
        /// Fallback values for flag columns that a source row lacks, looked up by column name
        /// through ConvertFromFlags.
        /// </summary>
        private static Func<DataRow, object> ConvertIsMaster = (x) => PBCfg.IsMaster(x);
        private static Func<DataRow, object> ConvertIsCurrent = (x) => PBCfg.IsCurrentWorkspace(x);
        private static Func<DataRow, object> ConvertIsSelected = (x) => PBCfg.IsSelected(x);
        private static Func<DataRow, object> ConvertIsCheckedOrIndeterminate = (x) => PBCfg.IsCheckStateCheckedOrIndeterminate(x);

        /// <summary>
        /// Only these four columns can be derived; every other listed column must exist in the
        /// source table.
        /// </summary>
        private static IDictionary<string, Func<DataRow, object>> ConvertFromFlags = new Dictionary<string, Func<DataRow, object>>
        {
            { Column._IsMaster.ToString(), ConvertIsMaster },
            { Column._IsCurrent.ToString(), ConvertIsCurrent },
            { Column._IsSelected.ToString(), ConvertIsSelected },
            { Column._IsChecked.ToString(), ConvertIsCheckedOrIndeterminate },
        };

        /// <summary>
        /// Turned into column names for SQL, parameters and DataTable lookups through ToString, so
        /// renaming a member renames the column.
        /// </summary>
        private enum Column
        {
            _Id,
            _FullPathName,
            _ProjectId,
            _WorkspaceId,
            _IsMaster,
            _IsCurrent,
            _IsSelected,
            _IsChecked,
        }

        /// <summary>
        /// Member names are the SQLite and DataTable table names. No member is zero, so
        /// default(TableRef) matches no table, and ETable and TableLookup use it as the not-found
        /// value. Enum.GetValues lists the members by numeric value, not in this order.
        /// </summary>
        private enum TableRef
        {
            Projects = 19,
            Workspaces = 40,
            Measurements = 9,
            Modes = 10,
            Geometries = 4,
            Setups = 25,
            GPSTracks = 45,
        }

        /// <summary>
        /// InitDatabase uses this to drop each table before recreating it.
        /// </summary>
        private const string _alterFmt = "DROP TABLE IF EXISTS [{0}]";

        /// <summary>
        /// Save order for UpdateDatabase, in which each parent table comes before its children.
        /// </summary>
        private static List<TableRef> ListOfTableRefs = new List<TableRef>
        {
            TableRef.Projects,
            TableRef.Workspaces,
            TableRef.Measurements,
            TableRef.Modes,

            TableRef.Geometries,
            TableRef.Setups,
            TableRef.GPSTracks,
        };

        /// <summary>
        /// Columns copied into _ds, and the columns the statements in Init are built from. Setups
        /// has no _IsChecked.
        /// </summary>
        private static Dictionary<TableRef, List<string>> TableColumnNames = new Dictionary<TableRef, List<string>>
        {
            {
                TableRef.Projects,
                new List<string>
                {
                    Column._Id.ToString(),
                    Column._FullPathName.ToString(),
                    Column._IsMaster.ToString(),
                    Column._IsChecked.ToString(),
                }
            },

            {
                TableRef.Workspaces,
                new List<string>
                {
                    Column._Id.ToString(),
                    Column._ProjectId.ToString(),
                    Column._IsCurrent.ToString(),
                    Column._IsChecked.ToString(),
                }
            },

            {
                TableRef.Measurements,
                new List<string>
                {
                    Column._Id.ToString(),
                    Column._WorkspaceId.ToString(),
                    Column._IsChecked.ToString(),
                    Column._IsSelected.ToString(),
                }
            },

            {
                TableRef.Modes,
                new List<string>
                {
                    Column._Id.ToString(),
                    Column._WorkspaceId.ToString(),
                    Column._IsChecked.ToString(),
                    Column._IsSelected.ToString(),
                }
            },

            {
                TableRef.Geometries,
                new List<string>
                {
                    Column._Id.ToString(),
                    Column._ProjectId.ToString(),
                    Column._IsChecked.ToString(),
                    Column._IsSelected.ToString(),
                }
            },

            {
                TableRef.Setups,
                new List<string>
                {
                    Column._Id.ToString(),
                    Column._ProjectId.ToString(),
                    Column._IsSelected.ToString(),
                }
            },

            {
                TableRef.GPSTracks,
                new List<string>
                {
                    Column._Id.ToString(),
                    Column._WorkspaceId.ToString(),
                    Column._IsChecked.ToString(),
                    Column._IsSelected.ToString(),
                }
            },
        };

        private static readonly Dictionary<TableRef, List<string>> TableColumnParameterNames = new Dictionary<TableRef, List<string>>();
        /// <summary>
        /// SQLite schema. Column 0 is always the _Id primary key, and in each child table column 1
        /// is the foreign key; AddPrimaryKeysAndRelations relies on both positions. The foreign
        /// keys cascade on delete and on update.
        /// </summary>
        private static readonly Dictionary<TableRef, string> TableCreateStmts = new Dictionary<TableRef, string>
        {
            { TableRef.Projects,
                $"create table if not exists [{TableRef.Projects}] (" +
                    $"[{Column._Id}] text, " +
                    $"[{Column._FullPathName}] text not null on conflict fail, " +
                    $"[{Column._IsMaster}] bool(1,1) not null on conflict fail default 0, " +
                    $"[{Column._IsChecked}] bool(1,1) not null on conflict fail default 0, " +
                    $"primary key ([{Column._Id}]) on conflict fail)"
            },

            { TableRef.Workspaces,
                $"create table if not exists [{TableRef.Workspaces}] (" +
                    $"[{Column._Id}] text, " +
                    $"[{Column._ProjectId}] text not null on conflict fail references [{TableRef.Projects}]([{Column._Id}]) on delete cascade on update cascade match full, " +
                    $"[{Column._IsCurrent}] bool(1,1) not null on conflict fail default 0, " +
                    $"[{Column._IsChecked}] bool(1,1) not null on conflict fail default 0, " +
                    $"primary key ([{Column._Id}]) on conflict fail)"
            },

            { TableRef.Measurements,
                $"create table if not exists [{TableRef.Measurements}] ( " +
                    $"[{Column._Id}] text, " +
                    $"[{Column._WorkspaceId}] text not null on conflict fail references [{TableRef.Workspaces}]([{Column._Id}]) on delete cascade on update cascade match full, " +
                    $"[{Column._IsSelected}] bool(1,1) not null on conflict fail default 0, " +
                    $"[{Column._IsChecked}] bool(1,1) not null on conflict fail default 0, " +
                    $"primary key ([{Column._Id}]) on conflict fail)"
            },

            { TableRef.Modes,
                $"create table if not exists [{TableRef.Modes}] ( " +
                    $"[{Column._Id}] text, " +
                    $"[{Column._WorkspaceId}] text not null on conflict fail references [{TableRef.Workspaces}]([{Column._Id}]) on delete cascade on update cascade match full, " +
                    $"[{Column._IsSelected}] bool(1,1) not null on conflict fail default 0, " +
                    $"[{Column._IsChecked}] bool(1,1) not null on conflict fail default 0, " +
                    $"primary key ([{Column._Id}]) on conflict fail)"
            },

            { TableRef.Geometries,
                $"create table if not exists [{TableRef.Geometries}] ( " +
                    $"[{Column._Id}] text, " +
                    $"[{Column._ProjectId}] text not null on conflict fail references [{TableRef.Projects}]([{Column._Id}]) on delete cascade on update cascade match full, " +
                    $"[{Column._IsSelected}] bool(1,1) not null on conflict fail default 0, " +
                    $"[{Column._IsChecked}] bool(1,1) not null on conflict fail default 0, " +
                    $"primary key ([{Column._Id}]) on conflict fail)"
            },

            { TableRef.Setups,
                $"create table if not exists [{TableRef.Setups}] ( " +
                    $"[{Column._Id}] text, " +
                    $"[{Column._ProjectId}] text not null on conflict fail references [{TableRef.Projects}]([{Column._Id}]) on delete cascade on update cascade match full, " +
                    $"[{Column._IsSelected}] bool(1,1) not null on conflict fail default 0, " +
                    $"primary key ([{Column._Id}]) on conflict fail)"
            },

            { TableRef.GPSTracks,
                $"create table if not exists [{TableRef.GPSTracks}] ( " +
                    $"[{Column._Id}] text, " +
                    $"[{Column._WorkspaceId}] text not null on conflict fail references [{TableRef.Workspaces}]([{Column._Id}]) on delete cascade on update cascade match full, " +
                    $"[{Column._IsSelected}] bool(1,1) not null on conflict fail default 0, " +
                    $"[{Column._IsChecked}] bool(1,1) not null on conflict fail default 0, " +
                    $"primary key ([{Column._Id}]) on conflict fail)"
            }
        };

        /// <summary>
        /// After an insert of a row with _IsMaster = 1 into the table named by Table.Projects,
        /// deletes every other master row, so inserts leave at most one master project.
        /// </summary>
        private static readonly Dictionary<TableRef, string> TriggerCreateStmts = new Dictionary<TableRef, string>
        {
            { TableRef.Projects,
                $"create trigger if not exists [TriggerOn{Table.Projects}] " +
                    "after insert " +
                    $"on [{Table.Projects}] " +
                    $"when new._IsMaster = 1 BEGIN " +
                        $"delete from [{Table.Projects}] where _IsMaster = 1 and _Id != new._Id; " +
                        "END"
            }
        };

        private static readonly Dictionary<TableRef, Dictionary<DataRowState, string>> _tableToInsertAndDeleteStmt =
                                                                                          new Dictionary<TableRef, Dictionary<DataRowState, string>>();

        /// <summary>
        /// Path of the SQLite file, read once in Init.
        /// </summary>
        private string _db;

        /// <summary>
        /// Private, so the only instance comes from the Lazy factory, which checks for this.
        /// </summary>
        private ReferenceDatabase()
        {
            Init();
        }

        /// <summary>
        /// _task is the continuation of the worker started by RunTask. While it is null there is no
        /// worker, and sends are ignored.
        /// </summary>
        private Task _task;
        private CancellationTokenSource _cts;

        /// <summary>
        /// Runs once from the constructor. Creates the static event already set and clears its
        /// flag, reads the file path, creates its folder, and builds the parameter names and
        /// statement texts.
        /// </summary>
        private void Init()
        {
            if (_task == null)
            {
                ResetEventSlim = new ManualResetEventSlim(initialState: true);
                ThreadIsAllowedToUnblockResetEventSlim = false;

                _db = RegistryItem.ReferenceDatabaseFile;

                ReferenceDatabase.CreateDirectory(_db);

                foreach (var kvp in TableColumnNames)
                {
                    // Insert returns a new string, so TableColumnNames keeps the plain names.
                    TableColumnParameterNames[kvp.Key] = kvp.Value.Select(x => x.Insert(0, "@")).ToList();
                }

                foreach (TableRef kvp in Enum.GetValues(typeof(TableRef)))
                {
                    _tableToInsertAndDeleteStmt[kvp] = new Dictionary<DataRowState, string>();

                    _tableToInsertAndDeleteStmt[kvp][DataRowState.Added] =
                        $"insert into {kvp} ({string.Join(",", TableColumnNames[kvp])}) values ({string.Join(",", TableColumnParameterNames[kvp])})";
                    _tableToInsertAndDeleteStmt[kvp][DataRowState.Deleted] =
                        $"delete from {kvp} where {Column._Id} = @{Column._Id}";
                    // The update text is built in parts, with a comma after every column but the
                    // last. For Setups it becomes update Setups set _Id = @_Id, _ProjectId =
                    // @_ProjectId, _IsSelected = @_IsSelected where _Id = @_Id.
                    _tableToInsertAndDeleteStmt[kvp][DataRowState.Modified] =
                        $"update {kvp} set ";
                    for (int i = 0; i < TableColumnNames[kvp].Count; ++i)
                    {
                        _tableToInsertAndDeleteStmt[kvp][DataRowState.Modified] +=
                            $"{TableColumnNames[kvp][i]} = {TableColumnParameterNames[kvp][i]}";
                        if (i < TableColumnNames[kvp].Count - 1)
                        {
                            _tableToInsertAndDeleteStmt[kvp][DataRowState.Modified] +=
                                ", ";
                        }
                    }
                    _tableToInsertAndDeleteStmt[kvp][DataRowState.Modified] +=
                        $" where {Column._Id} = @{Column._Id}";
                }
            }
        }

        /// <summary>
        /// Maps a DataRow's table name to a TableRef. Any name that is not a member, such as a
        /// group table's name, maps to Measurements.
        /// </summary>
        private ReferenceDatabase.TableRef TableLookup(DataRow dataRow)
        {
            var result = ETable(dataRow.Table.TableName);
            if (result == default(ReferenceDatabase.TableRef))
            {
                result = ReferenceDatabase.TableRef.Measurements;
            }
            return result;
        }

        /// <summary>
        /// Case-sensitive parse; an unknown name gives default(TableRef), which is no member.
        /// Enum.TryParse also accepts numeric strings, so "19" gives Projects.
        /// </summary>
        private ReferenceDatabase.TableRef ETable(string tableName)
        {
            ReferenceDatabase.TableRef result;
            bool isDefined = Enum.TryParse<ReferenceDatabase.TableRef>(value: tableName,
                                                                        ignoreCase: false,
                                                                        result: out result);
            if (!isDefined)
            {
                return default(ReferenceDatabase.TableRef);
            }

            return result;
        }

        /// <summary>
        /// Case-sensitive; a name that is not a member throws ArgumentException.
        /// </summary>
        private Column EColumn(string columnName)
        {
            return (Column)Enum.Parse(typeof(Column), columnName, false);
        }

        /// <summary>
        /// In one transaction, drops every table, recreates them and adds the trigger, so each call
        /// leaves the file with empty tables. A failing statement is logged, and the others still
        /// run before the commit.
        /// </summary>
        public void InitDatabase(SQLiteConnection session)
        {
            using (var tr = session.BeginTransaction())//just for block AlterDatabase ... InitDatabase ... release
            {
                foreach (var kvp in TableColumnNames)
                {
                    var table = kvp.Key;
                    var alterStmt = string.Format(_alterFmt, table);

                    SQLiteCommand cmdAlter = new SQLiteCommand(alterStmt, session);

                    try
                    {
                        cmdAlter.ExecuteNonQuery();
                    }
                    catch (SQLiteException sqex)
                    {
                        Logger.Error(string.Format("AlterDatabaseDropTable '{0}'.", table), sqex);
                    }
                }

                foreach (var kvp in TableCreateStmts)
                {
                    var database = kvp.Key;
                    var createStmt = kvp.Value;

                    SQLiteCommand cmdCreate = new SQLiteCommand(createStmt, session);

                    try
                    {
                        cmdCreate.ExecuteNonQuery();
                    }
                    catch (SQLiteException sqex)
                    {
                        Logger.Error("CreateTable.", sqex);
                    }
                }

                foreach (var kvp in TriggerCreateStmts)
                {
                    var database = kvp.Key;
                    var triggerStmt = kvp.Value;

                    SQLiteCommand cmdTrigger = new SQLiteCommand(triggerStmt, session);

                    try
                    {
                        cmdTrigger.ExecuteNonQuery();
                    }
                    catch (SQLiteException sqex)
                    {
                        Logger.Error("CreateTrigger.", sqex);
                    }
                }

                tr.Commit();
            }
        }

        private DataSet _ds;
        private Dictionary<TableRef, SQLiteDataAdapter> _tda;
        private Dictionary<TableRef, SQLiteCommandBuilder> _cb;

        /// <summary>
        /// Replaces _ds and the adapters with new ones on this connection. Each table is loaded
        /// with select * inside one transaction. It then gets delete, insert and update commands
        /// from a command builder, with parameters named after the columns.
        /// </summary>
        private void GetDataSet(SQLiteConnection session)
        {
            _ds = new DataSet("pbRef");
            _tda = new Dictionary<TableRef, SQLiteDataAdapter>();
            _cb = new Dictionary<TableRef, SQLiteCommandBuilder>();

            using (var tr = session.BeginTransaction())
            {
                var selectFmt = $"select * from {{0}}";
                var stmt = string.Empty;
                foreach (ReferenceDatabase.TableRef table in Enum.GetValues(typeof(ReferenceDatabase.TableRef)))
                {
                    stmt = string.Format(selectFmt, table.ToString());
                    _tda[table] = new SQLiteDataAdapter(stmt, session);
                    _tda[table].Fill(_ds, table.ToString());
                    _cb[table] = new SQLiteCommandBuilder(_tda[table]);
                    // The command builder needs the key in the select result to build delete and
                    // update commands; the schema declares _Id as primary key.
                    _tda[table].DeleteCommand = _cb[table].GetDeleteCommand(useColumnsForParameterNames: true);
                    _tda[table].InsertCommand = _cb[table].GetInsertCommand(useColumnsForParameterNames: true);
                    _tda[table].UpdateCommand = _cb[table].GetUpdateCommand(useColumnsForParameterNames: true);
                }

                tr.Commit();
            }

            // Keys and relations are added only after every table is filled, so the Enum.GetValues
            // load order does not trip any constraint.
            AddPrimaryKeysAndRelations();
        }

        /// <summary>
        /// Sets _Id, column 0, as the primary key of each DataTable, then links column 1 of each
        /// child table to its parent's _Id. createConstraints adds a unique constraint on the
        /// parent key and a foreign key constraint on the child. The cascade rules make deleting or
        /// changing a parent row delete or change its child rows in _ds.
        /// </summary>
        private void AddPrimaryKeysAndRelations()
        {
            foreach (ReferenceDatabase.TableRef table in Enum.GetValues(typeof(ReferenceDatabase.TableRef)))
            {
                DataColumn[] columns = new DataColumn[]
                {
                    _ds.Tables[table.ToString()].Columns[0] // _Id
                };
                _ds.Tables[table.ToString()].PrimaryKey = columns;
            }

            var dr0 = _ds.Relations.Add("WorkspacesToProjects",               //projects <1-> workspace
                _ds.Tables[TableRef.Projects.ToString()].Columns[0],        // _Id
                _ds.Tables[TableRef.Workspaces.ToString()].Columns[1],  // projects._Id <-> workspaces.projectsId
                createConstraints: true);
            dr0.ChildKeyConstraint.DeleteRule = Rule.Cascade;
            dr0.ChildKeyConstraint.UpdateRule = Rule.Cascade;

            var dr1 = _ds.Relations.Add("MeasurementsToWorkspaces",               //workspaces <1-> measurements
                _ds.Tables[TableRef.Workspaces.ToString()].Columns[0],        // _Id
                _ds.Tables[TableRef.Measurements.ToString()].Columns[1], // workspaces._Id <-> measurements.workspacesId
                createConstraints: true);
            dr1.ChildKeyConstraint.DeleteRule = Rule.Cascade;
            dr1.ChildKeyConstraint.UpdateRule = Rule.Cascade;

            var dr2 = _ds.Relations.Add("ModesWorkspaces",           //workspaces <1-> modes
                _ds.Tables[TableRef.Workspaces.ToString()].Columns[0],  // _Id
                _ds.Tables[TableRef.Modes.ToString()].Columns[1],  // workspaces._Id <-> modes.workspaceId
                createConstraints: true);
            dr2.ChildKeyConstraint.DeleteRule = Rule.Cascade;
            dr2.ChildKeyConstraint.UpdateRule = Rule.Cascade;

            var dr3 = _ds.Relations.Add("GeometriesToProjects",               //projects <1-> geometries
                _ds.Tables[TableRef.Projects.ToString()].Columns[0],        // _Id
                _ds.Tables[TableRef.Geometries.ToString()].Columns[1],// projects._Id <-> geometries.projectsId
                createConstraints: true);
            dr3.ChildKeyConstraint.DeleteRule = Rule.Cascade;
            dr3.ChildKeyConstraint.UpdateRule = Rule.Cascade;

            var dr4 = _ds.Relations.Add("SetupsToProjects",           //projects <1-> setups
                _ds.Tables[TableRef.Projects.ToString()].Columns[0],  // _Id
                _ds.Tables[TableRef.Setups.ToString()].Columns[1],   // projects._Id <-> setups.projectsId
                createConstraints: true);
            dr4.ChildKeyConstraint.DeleteRule = Rule.Cascade;
            dr4.ChildKeyConstraint.UpdateRule = Rule.Cascade;

            var dr5 = _ds.Relations.Add("GpsTracksWorkspaces",               //workspaces <1-> gpsTracks
                _ds.Tables[TableRef.Workspaces.ToString()].Columns[0],       // _Id
                _ds.Tables[TableRef.GPSTracks.ToString()].Columns[1], // workspaces._Id <-> gpsTracks.workspacesId
                createConstraints: true);
            dr5.ChildKeyConstraint.DeleteRule = Rule.Cascade;
            dr5.ChildKeyConstraint.UpdateRule = Rule.Cascade;
        }
    }
}
