/*
 * Runs database tasks on the SQLite file named by a project's master row, and keeps one shared
 * instance. DoTask finds the handler for a task in ActionTaskItem and resolves the database path
 * from the Projects table of the row's DataSet. It then opens a connection into the static Session
 * property and runs the handler inside one transaction. Handlers are static and reach the
 * connection only through Session, so they must run while DoTask holds it open. CopySetups uses
 * its own connection and duplicates each setup and its dependent rows under new ids.
 */
using System.Collections.Generic;
using System.Linq;

using ColType = System.Int32;

using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;

namespace ELSAVIO.ProjectBrowser
{
    public class PDB
    {
        /// <summary>
        /// Path resolved by the last DoTask call; it is also used in the error log message.
        /// </summary>
        private static string Database { get; set; }
        /// <summary>
        /// Connection shared between DoTask and the static handlers; DoTask's using statement sets
        /// it and disposes it when that block ends.
        /// </summary>
        private static System.Data.SQLite.SQLiteConnection Session { get; set; }

        private delegate bool DelegateTaskItem(System.Data.DataRow aDataRow);

        /// <summary>
        /// Do whatever is requested.
        /// </summary>
        private readonly System.Collections.Generic.IDictionary<TasksToPerform, DelegateTaskItem> ActionTaskItem =
            new System.Collections.Generic.Dictionary<TasksToPerform, DelegateTaskItem>()
            {
                { TasksToPerform.SetDefaultSetup, ActionSetDefaultSetup },
            };

        /// <summary>
        /// Returns false without opening any database when the task has no handler, and also when
        /// the handler fails or throws. Errors from opening, the handler or the commit are logged
        /// here and not rethrown. The transaction is committed whenever the handler returns, even
        /// with false, so any updates it made are kept.
        /// </summary>
        internal bool DoTask(TasksToPerform taskToPerform, System.Data.DataRow dataRow)
        {
            var bResult = false;

            if (ActionTaskItem.ContainsKey(taskToPerform))
            {
                // The target database is the full path of the first master row in Projects;
                // First throws if there is none, and that happens outside the try.
                Database =
                    dataRow
                        .Table
                        .DataSet
                        .Tables[Table.Projects.ToString()]
                        .Rows
                        .OfType<System.Data.DataRow>()
                        .Where(x => PBCfg.IsMaster(x))
                        .Select(x => PBCfg.GetProjectFullPathName(x))
                        .First();

                try
                {
                    // Assigning to Session in the using header makes the open connection visible
                    // to the static handler called below.
                    using (Session = new System.Data.SQLite.SQLiteConnection(DBH.CreateSqliteConnectionString(Database, true, true, 4096, 10000, 3), true))
                    {
                        Session.Open();
                        using (var tr = Session.BeginTransaction())
                        {
                            // If the handler throws, Commit is skipped and disposing tr rolls the
                            // transaction back.
                            bResult = ActionTaskItem[taskToPerform](dataRow);
                            tr.Commit();
                        }
                        Session.Close();
                    }
                }
                catch (System.Exception e)
                {
                    Logger.Error(string.Format("Database '{0}' : DoTask {1}", Database, taskToPerform), e);
                }
            }

            return bResult;
        }

        /// <summary>
        /// Multithreading-Save lazy initializiation of the singleton-instance.
        /// The instance is created only when it is accessed the first time.
        /// </summary>
        private static readonly System.Lazy<PDB> _instance = new System.Lazy<PDB>(() =>
        {
            // Adding a second constructor, or making the only one public or giving it parameters,
            // makes the first read of Instance throw InvalidOperationException.
            var ctors = typeof(PDB).GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (ctors.Count() != 1) throw new System.InvalidOperationException(string.Format("Type {0} must have exactly one constructor.", typeof(PDB)));
            var ctor = ctors.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);
            if (ctor == null) throw new System.InvalidOperationException(string.Format("The constructor for {0} must be private and take no parameters.", typeof(PDB)));
            return (PDB)ctor.Invoke(null);
        });

        /// <summary>
        /// Singleton Instance.
        /// </summary>
        public static PDB Instance { get { return _instance.Value; } }

        private PDB()
        {
        }

        /// <summary>
        /// Copies each row of Setups, and of every table with a foreign key to Setups, under new
        /// ids. The copies are inserted, so the original rows stay as they are. The local Session
        /// hides the static property, so this method does not rely on DoTask.
        /// </summary>
        private void CopySetups(string database)
        {
            using (var Session = new System.Data.SQLite.SQLiteConnection(DBH.CreateSqliteConnectionString(database, true, true, 4096, 10000, 3), true))
            {
                Session.Open();
                var tableNames = new System.Collections.Generic.List<string>() { "Setups" };
                // Adds each table from the ForeignKeys schema whose column 14 equals "Setups",
                // taking column 5 of the match as the table name; Setups stays first in the list.
                tableNames.AddRange(Session.GetSchema("ForeignKeys").Rows.OfType<System.Data.DataRow>().Where(x => (string)x[14] == tableNames[0]).Select(x => (string)x[5]).ToList());

                var ds = new System.Data.DataSet();

                var commandText = "select * from {0}";
                var adapters = new System.Collections.Generic.Dictionary<string, System.Data.SQLite.SQLiteDataAdapter>();
                foreach (var tableName in tableNames)
                {
                    var cmd = new System.Data.SQLite.SQLiteDataAdapter(string.Format(commandText, tableName), Session);
                    cmd.AcceptChangesDuringUpdate = true;
                    cmd.Fill(ds, tableName);
                    {
                        var dd = new System.Data.SQLite.SQLiteCommandBuilder(cmd);
                        cmd.DeleteCommand = dd.GetDeleteCommand();
                        cmd.UpdateCommand = dd.GetUpdateCommand();
                        cmd.InsertCommand = dd.GetInsertCommand();
                    }
                    adapters[tableName] = cmd;
                }

                // Example: a setup with _Id A and two child rows with _SetupId A gets id B; both
                // children get fresh _Id values and _SetupId B.
                foreach (System.Data.DataRow rootRow in ds.Tables["Setups"].Rows)
                {
                    var idOld = (string)rootRow[ColumnsCommonlyUsed._Id.ToString()];
                    var idNew = DBHelper.CreateNewId();

                    foreach (var tableName in tableNames.Skip(1))
                    {
                        var childRows = ds.Tables[tableName].Rows.OfType<System.Data.DataRow>().Where(x => (string)x["_SetupId"] == idOld).ToList();

                        childRows.ForEach(x => x[ColumnsCommonlyUsed._Id.ToString()] = DBHelper.CreateNewId());
                        childRows.ForEach(x => x["_SetupId"] = idNew); // _SetupId not _Id !!!
                        // AcceptChanges first makes the rows Unchanged, because SetAdded works
                        // only on Unchanged rows; once Added, the rows are written as inserts.
                        childRows.ForEach(x => x.AcceptChanges());
                        childRows.ForEach(x => x.SetAdded());
                    }

                    rootRow[ColumnsCommonlyUsed._Id.ToString()] = idNew;
                    rootRow.AcceptChanges();
                    rootRow.SetAdded(); // --> to update while having all children with initial populated row states.
                }

                using (var trx = Session.BeginTransaction())
                {
                    // Setups comes first, so the new setup rows are inserted before the child rows
                    // that refer to them.
                    foreach (var tableName in tableNames)
                    {
                        adapters[tableName].Update(ds.Tables[tableName]);
                    }
                    trx.Commit();
                }

                foreach (var item in adapters.Values) item.Dispose();
                adapters.Clear();
                Session.Close();
            }
        }

        /// <summary>
        /// Makes the given setup the only default of its project and the only creator default of
        /// its creator. Both flags are cleared across the matching rows first and then set on this
        /// row's _Id; reversing that order would clear the new flags again. For a row from any
        /// other table nothing runs and the result is false.
        /// </summary>
        private static bool ActionSetDefaultSetup(System.Data.DataRow aDataRow)
        {
            var nResult = 0;

            if (object.Equals(aDataRow.Table.TableName, Table.Setups.ToString()))
            {
                var projectId = (string)aDataRow[PBCfg.ColumnOrdinalProjectId(aDataRow.Table)];
                var creator = PBCfg.ColumnValueAsString(aDataRow, "_Creator");

                using (var cmd = new System.Data.SQLite.SQLiteCommand("update Setups set _IsDefault = 0 where _ProjectId = @projectId", Session))
                {
                    cmd.Parameters.AddWithValue("@projectId", projectId);
                    nResult = cmd.ExecuteNonQuery();
                }

                using (var cmd = new System.Data.SQLite.SQLiteCommand("update Setups set _IsCreatorDefault = 0 where _Creator = @creator", Session))
                {
                    cmd.Parameters.AddWithValue("@creator", creator);
                    nResult = cmd.ExecuteNonQuery();
                }

                var id = (string)aDataRow[(ColType)PBCfg.ColumnOrdinalId(aDataRow)];
                using (var cmd = new System.Data.SQLite.SQLiteCommand("update Setups set _IsDefault = 1, _IsCreatorDefault = 1 where _Id = @id", Session))
                {
                    cmd.Parameters.AddWithValue("@id", id);
                    nResult = cmd.ExecuteNonQuery();
                }
            }

            // Only the last update counts: if the three updates hit 4, 2 and 1 rows, nResult is 1
            // and the result is true.
            return nResult == 1;
        }
    }
}
