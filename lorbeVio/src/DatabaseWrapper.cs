/*
 * Loads an object tree from SQLite project databases and writes edited objects back to them. Each
 * query method builds a SELECT from a table name plus the text returned by
 * predicate.ToSqlString(), runs it through GetDataTable on a fresh connection, and builds one
 * business object per row. Loading descends project → geometries → components → nodes, lines and
 * triangles, and project → workspaces → measurements and modes → mode coefficients. Several
 * loaders also filter rows against lists of "checked" ids read from a separate reference database,
 * whose path comes from RegistryItem.ReferenceDatabaseFile. Most errors are logged and swallowed,
 * so callers receive empty or partial collections rather than exceptions. The two commit methods
 * run inside a transaction on a caller-supplied open connection and push their changes through a
 * data adapter.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// Stateless static helpers: each method either opens its own connections or uses the one
    /// passed in, and the class has no fields shared between calls.
    /// </summary>
    public class DatabaseWrapper
    {
        #region Methods -> Connection String

        /// <summary>
        /// Builds a System.Data.SQLite connection string by plain interpolation, inserting the path
        /// as is; booleans render as True or False. Example:
        /// CreateSqliteConnectionString("proj.db") gives "Data Source = proj.db;
        /// FailIfMissing=True; Foreign Keys=True; Page Size=4096; Cache Size=10000".
        /// </summary>
        public static string CreateSqliteConnectionString(string pathDatabase, bool failIfMissing = true, bool foreignKeys = true, int pageSize = 4096, int cacheSize = 10000)
        {
            return ($"Data Source = {pathDatabase}; FailIfMissing={failIfMissing}; Foreign Keys={foreignKeys}; Page Size={pageSize}; Cache Size={cacheSize}");
        }

        #endregion

        #region Methods -> Database Working Related

        /// <summary>
        /// Returns a tabular or columnar view of database based on the given sql
        /// </summary>
        /// <param name="sql">a valid sql string</param>
        /// <param name="dbConnection">a valid database connection string</param>
        public static DataTable GetDataTable(string sql, string dbConnection)
        {
            // Created before the try, so a failure anywhere below still returns this empty table
            // instead of null; callers only need to check Rows.Count, although they also guard
            // against null.
            DataTable dt = new DataTable();

            try
            {
                // Each call opens and disposes its own connection, so nothing stays open between
                // queries; the nested Query methods therefore open one connection per child query.
                using (SQLiteConnection cnn = new SQLiteConnection(dbConnection, true))
                {
                    cnn.Open();
                    SQLiteCommand cmd = new SQLiteCommand(cnn);
                    cmd.CommandText = sql;
                    // The command is wrapped in using only after CommandText is set, which
                    // disposes it once reading finishes.
                    using (SQLiteCommand sqlcmd = cmd)
                    {
                        SQLiteDataReader dr = sqlcmd.ExecuteReader();
                        // DataTable.Load reads the reader to its end and infers the columns from
                        // the result set; an empty result yields a table that has columns but no
                        // rows.
                        dt.Load(dr);
                        dr.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Bad SQL, a missing file (FailIfMissing=True in strings from
                // CreateSqliteConnectionString) or a locked database all end here; the error is
                // only logged, and the caller gets an empty table.
                Logger.Error(e);
            }
            return dt;
        }

        /// <summary>
        /// Serializes any serializable object graph with BinaryFormatter into a byte array. Null
        /// gives null, and a non-serializable type throws SerializationException, which is not
        /// caught here.
        /// </summary>
        public static byte[] ObjectToByteArray(Object obj)
        {
            if (obj == null) return null;
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }

        /// <summary>
        /// Reads one column of a row and maps both DBNull and failure to defValue. Example: a NULL
        /// in the column returns defValue (null by default); a column name that is absent from the
        /// table throws ArgumentException inside the try, which is logged and also yields defValue.
        /// </summary>
        public static object GetDataRowFieldValue(DataRow dr, string propertyName, object defValue = null)
        {
            try
            {
                if (dr == null) { return defValue; }
                var retVal = dr[propertyName];
                return retVal is DBNull ? defValue : retVal;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return defValue;
            }
        }

        /// <summary>
        /// Writes one column of a row and reports the outcome as a bool instead of throwing; a null
        /// row, a missing column or a value the column type rejects each return false.
        /// </summary>
        public static bool SetDataRowFieldValue(DataRow dr, string propertyName, object value)
        {
            try
            {
                if (dr == null) return false;

                // The measurements _Sample column is the only column treated specially: its value
                // must arrive as a boxed float.
                if (propertyName == MeasurementsColumns._Sample.ToString())
                {
                    // Unboxing with (float) requires the boxed value to be exactly float, so a
                    // boxed double or int throws InvalidCastException, which the catch turns into
                    // false. The float is widened to double and rounded to 8 decimals; for
                    // example, 0.1f widens to 0.100000001490116 and is stored as 0.1.
                    dr[propertyName] = Math.Round((float)value, 8);
                }
                else
                {
                    dr[propertyName] = value;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Writes a list of business objects to one table in a single transaction, choosing insert,
        /// update or delete by commitType; it returns true only when both the adapter update and
        /// the commit succeed. Items are read through dynamic, so at run time each must expose a
        /// string Id, and for Update also IsNew and Modified. The caller owns the connection and
        /// must pass it already open; it is neither opened nor closed here.
        /// </summary>
        public static bool CommitRowsToDatabase<T>(SQLiteConnection connection, Table table, ParentedBindingList<T> items, eCommitType commitType)
        {
            bool bSuccessfull = false;

            // An undefined enum value, such as an integer cast to eCommitType that is outside its
            // members, or a null list returns false without touching the database.
            if ((!Enum.IsDefined(typeof(eCommitType), commitType)) || items == null) { return bSuccessfull; }
            // An empty list is also reported as false, so the return value alone cannot tell
            // "nothing to do" apart from a failure.
            if (items.Count() <= 0) { return bSuccessfull; }

            try
            {
                if (connection == null) { return bSuccessfull; }

                // SQLite keeps one transaction per connection, so the adapter's statements on this
                // connection run inside it. If anything below throws, leaving the using block
                // without Commit disposes the transaction and rolls it back, and the method
                // returns false.
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    // For Insert this SELECT covers the whole table, but the table is never
                    // filled; the query then serves only to obtain the schema.
                    string sql = $"SELECT * FROM {table.ToString()}";
                    if ((commitType == eCommitType.Update) || (commitType == eCommitType.Delete))
                    {
                        // Collects each item's Id through dynamic and passes the list to
                        // CreateParameterForWhereInOrNotInCondition; its output is appended after
                        // IN, so only rows belonging to the given items are fetched for update or
                        // delete. An Id that is not a string makes the (string) cast throw at run
                        // time.
                        var sqlParameter = ELSAVIO.Common.DBH.CreateParameterForWhereInOrNotInCondition(items.ToList().Select(x => (string)((dynamic)x).Id).ToList());
                        sql += $" WHERE _Id IN {sqlParameter}";
                    }

                    using (SQLiteDataAdapter adapter = ELSAVIO.Common.DBH.CreateSqliteDataAdapter(sql, connection))
                    {
                        DataTable dtable = new DataTable();

                        // FillSchema with SchemaType.Source copies the column types and the
                        // primary key from the database, so rows built below match the stored
                        // table.
                        adapter.FillSchema(dtable, SchemaType.Source);

                        // CreateOnly never reads existing rows, so every item becomes an insert.
                        // Items that are not INetDatabaseRowBusinessObject are skipped
                        // silently.
                        if (commitType == eCommitType.Insert)
                        {
                            foreach (var item in items)
                            {
                                if (item is INetDatabaseRowBusinessObject item_)
                                {
                                    DataRow dr = dtable.NewRow();
                                    if (dr == null) { continue; }
                                    item_.ToDataRow(dr, commitType);
                                    // Rows.Add gives the row the Added state, which makes
                                    // adapter.Update issue an INSERT for it.
                                    dtable.Rows.Add(dr);
                                }
                            }
                        }
                        else
                        {
                            // Fill loads only the rows chosen by the _Id IN filter, as Unchanged
                            // rows in the schema already loaded.
                            adapter.Fill(dtable);
                            if (commitType == eCommitType.Delete)
                            {
                                // Every fetched row, that is, every stored row whose _Id belongs
                                // to one of the items, is marked Deleted whatever the item's IsNew
                                // or Modified state. ToList takes a snapshot first, so the row
                                // collection is not enumerated while rows change state.
                                dtable.Rows.OfType<DataRow>().ToList().ForEach(x => x.Delete());
                            }
                            else
                            {
                                // For Update, each item is routed by its flags. IsNew is tested
                                // before Modified, so a new item that is also modified is handled
                                // only as new; items with neither flag are left alone.
                                foreach (var item in items)
                                {
                                    // Kept dynamic so that the comparison in the lookups below is
                                    // bound at run time against the string _Id column.
                                    dynamic itemId = ((dynamic)item).Id;

                                    if (((dynamic)item).IsNew)
                                    {
                                        if (item is INetDatabaseRowBusinessObject item_)
                                        {
                                            // Looks for a fetched row with the same _Id. Because
                                            // the SELECT fetched only ids from this list, a match
                                            // means the "new" item already exists in the database.
                                            var dr = dtable.Rows.OfType<DataRow>().FirstOrDefault(x => (string)x[ColumnsCommonlyUsed._Id.ToString()] == itemId);
                                            // A fresh row is inserted only when no such row
                                            // exists, so a new item whose id is already stored is
                                            // skipped, neither duplicated nor overwritten.
                                            // Example: item A is new and not stored, and item B is
                                            // modified and stored; A gets an Added row, while B's
                                            // fetched row is edited in place.
                                            if (dr == null)
                                            {
                                                dr = dtable.NewRow();
                                                if (dr == null) { continue; }
                                                item_.ToDataRow(dr, commitType);
                                                dtable.Rows.Add(dr);
                                            }
                                        }
                                    }
                                    else if (((dynamic)item).Modified)
                                    {
                                        if (item is INetDatabaseRowBusinessObject item_)
                                        {
                                            // A modified item whose id has no fetched row is
                                            // skipped by the continue below, so this path never
                                            // creates rows.
                                            var dr = dtable.Rows.OfType<DataRow>().FirstOrDefault(x => (string)x[ColumnsCommonlyUsed._Id.ToString()] == itemId);
                                            if (dr == null) { continue; }
                                            item_.ToDataRow(dr, commitType);
                                        }
                                    }
                                }
                            }
                        }

                        // Update sends one statement per changed row: Added rows become INSERTs,
                        // rows edited by ToDataRow become UPDATEs and Deleted rows become DELETEs.
                        // Unchanged rows are ignored.
                        adapter.Update(dtable);
                    }

                    // Commit runs only after Update has succeeded; without it, the rows written
                    // above would be rolled back when the transaction is disposed.
                    transaction.Commit();
                }

                // Reached only when no exception was thrown, so true means the commit completed.
                bSuccessfull = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return bSuccessfull;
        }
        /// <summary>
        /// Single-object counterpart of CommitRowsToDatabase, with the same rules for the
        /// transaction, the connection and the enum. For Update only Modified is consulted, not
        /// IsNew, and the row is located by an _Id equality filter instead of an IN list.
        /// </summary>
        public static bool CommitRowToDatabase<T>(SQLiteConnection connection, Table table, T item, eCommitType commitType)
        {
            bool bSuccessfull = false;

            // Returns false for a null item or an undefined commitType; unlike the list version,
            // there is no count check.
            if ((!Enum.IsDefined(typeof(eCommitType), commitType)) || item == null) { return bSuccessfull; }

            try
            {
                if (connection == null) { return bSuccessfull; }

                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    string sql = $"SELECT * FROM {table.ToString()}";
                    if ((commitType == eCommitType.Update) || (commitType == eCommitType.Delete))
                    {
                        // The id is converted to text and embedded as a quoted SQL literal with
                        // each single quote doubled; for example, the id a'b produces WHERE _Id =
                        // 'a''b'. Convert.ToString turns a null Id into an empty string.
                        sql += $" WHERE _Id = '{Convert.ToString((object)((dynamic)item).Id).Replace("'", "''")}'";
                    }

                    using (SQLiteDataAdapter adapter = ELSAVIO.Common.DBH.CreateSqliteDataAdapter(sql, connection))
                    {
                        DataTable dtable = new DataTable();
                        // At this point only the schema is loaded. For Insert the table is never
                        // filled, so the single new row is the only row that Update sees.
                        adapter.FillSchema(dtable, SchemaType.Source);

                        dynamic itemId = ((dynamic)item).Id;
                        DataRow dr = null;

                        if (commitType == eCommitType.Insert)
                        {
                            // NewRow builds a detached row with the schema's columns; it becomes
                            // an INSERT once it is added to the table.
                            dr = dtable.NewRow();
                            if (item is INetDatabaseRowBusinessObject item_)
                            {
                                item_.ToDataRow(dr, commitType);
                            }
                            dtable.Rows.Add(dr);
                        }
                        else
                        {
                            // Fill brings in at most the rows that match the single _Id.
                            adapter.Fill(dtable);
                            if (commitType == eCommitType.Delete)
                            {
                                // Marks the fetched row Deleted. With no match, nothing is deleted
                                // and Update sends nothing, yet the method still returns true.
                                dtable.Rows.OfType<DataRow>().ToList().ForEach(x => x.Delete());
                            }
                            else
                            {
                                // An item whose Modified flag is false is not written, so an
                                // Update of an unchanged item sends nothing.
                                if (((dynamic)item).Modified)
                                {
                                    itemId = ((dynamic)item).Id;
                                    if (item is INetDatabaseRowBusinessObject item_)
                                    {
                                        // Finds the fetched row by _Id; ToDataRow then overwrites
                                        // its columns, which gives the row the Modified state for
                                        // the adapter.
                                        dr = dtable.Rows.OfType<DataRow>().FirstOrDefault(x => (string)x[ColumnsCommonlyUsed._Id.ToString()] == itemId);
                                        item_.ToDataRow(dr, commitType);
                                    }
                                }
                            }
                        }

                        // Sends the pending INSERT, UPDATE or DELETE for this one row over the
                        // same connection, inside the transaction.
                        adapter.Update(dtable);
                    }

                    transaction.Commit();
                }

                bSuccessfull = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return bSuccessfull;
        }

        #endregion

        #region Queries

        #region Queries -> GIS

        /// <summary>
        /// Loads every node row that matches the predicate from the project database into a list
        /// owned by parent. The text from predicate.ToSqlString() is placed after WHERE as is, so
        /// the expression must be one that extension can translate, such as the ComponentId filter
        /// used by QueryComponents.
        /// </summary>
        public static ParentedBindingList<CNetNode> QueryNodes(string projectFilename, System.Linq.Expressions.Expression<Func<CNetNode, bool>> predicate, CNetBusinessObjectBase parent)
        {
            ParentedBindingList<CNetNode> result = new ParentedBindingList<CNetNode>(parent);

            try
            {
                #region Query

                // FailIfMissing and Foreign Keys are both true, so a missing project file makes
                // the open inside GetDataTable fail, and that surfaces here as an empty list.
                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();
                string sql = $"SELECT * FROM {Table.Nodes} WHERE {query}";

                // GetDataTable does not return null, so the null checks below act only as guards;
                // an empty result returns early with an info log.
                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Nodes table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    CNetNode item = new CNetNode(dr);      // Reads the properties from the data row
                    result.Add(item);                        // Add the item to the collection, then next row....
                    // Reset after the row has been read and the item attached, so a freshly loaded
                    // node starts unmodified; the Update path of CommitRowsToDatabase writes only
                    // items whose Modified is true.
                    item.Modified = false;
                }

                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Same pattern as QueryNodes, for the Lines table: one connection, one SELECT with the
        /// translated predicate, and one CNetLine per row, each reset to unmodified.
        /// </summary>
        public static ParentedBindingList<CNetLine> QueryLines(string projectFilename, System.Linq.Expressions.Expression<Func<CNetLine, bool>> predicate, CNetBusinessObjectBase parent)
        {
            ParentedBindingList<CNetLine> result = new ParentedBindingList<CNetLine>(parent);

            try
            {
                #region Query
                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();
                string sql = $"SELECT * FROM {Table.Lines} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Lines table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    CNetLine item = new CNetLine(dr);      // Reads the properties from the data row
                    result.Add(item);                        // Add the item to the collection, then next row....
                    item.Modified = false;
                }
                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Same pattern as QueryNodes, for the Triangles table.
        /// </summary>
        public static ParentedBindingList<CNetTriangle> QueryTriangles(string projectFilename, System.Linq.Expressions.Expression<Func<CNetTriangle, bool>> predicate, CNetBusinessObjectBase parent)
        {
            ParentedBindingList<CNetTriangle> result = new ParentedBindingList<CNetTriangle>(parent);

            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();
                string sql = $"SELECT * FROM {Table.Triangles} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Triangles table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    CNetTriangle item = new CNetTriangle(dr);      // Reads the properties from the data row
                    result.Add(item);                        // Add the item to the collection, then next row....
                    item.Modified = false;
                }

                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Loads components and, for each one, its nodes, lines and triangles, so one call builds
        /// the whole component subtree. Each child query opens its own connection, so n components
        /// cost 1 + 3n queries against the same file; for example, 4 components run 13 SELECTs.
        /// </summary>
        public static ParentedBindingList<CNetComponent> QueryComponents(string projectFilename, System.Linq.Expressions.Expression<Func<CNetComponent, bool>> predicate, CNetBusinessObjectBase parent)
        {
            ParentedBindingList<CNetComponent> result = new ParentedBindingList<CNetComponent>(parent);

            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();
                string sql = $"SELECT * FROM {Table.Components} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Components table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    CNetComponent item = new CNetComponent(dr);      // Reads the properties from the data row
                    // The child lists are parented to the component and filtered by its Id. Each
                    // loop iteration declares a new item, so every lambda captures its own
                    // component, not the last one.
                    item.Nodes = QueryNodes(projectFilename, x => x.ComponentId == item.Id, item);
                    item.Lines = QueryLines(projectFilename, x => x.ComponentId == item.Id, item);
                    item.Triangles = QueryTriangles(projectFilename, x => x.ComponentId == item.Id, item);

                    result.Add(item); // Add the item to the collection, then next row....
                    // Modified is cleared after the children have been assigned and the component
                    // attached, so the component leaves this method unmodified whatever those
                    // steps did to the flag.
                    item.Modified = false;
                }

                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Reads the ids of geometries flagged as checked in the reference database and returns
        /// them lowercased, which allows case-insensitive matching in QueryGeometries. A missing
        /// reference file gives an empty list, so nothing passes the check filter; any database
        /// error gives null.
        /// </summary>
        private static List<string> GetCheckedGeometryIds()
        {
            try
            {
                // The path is fetched from RegistryItem.ReferenceDatabaseFile each time this
                // method runs.
                var databasePathRefrenceDatabase = ELSAVIO.Common.RegistryItem.ReferenceDatabaseFile;

                List<string> nodeIds = new List<string>();
                string sql = default;

                // Only rows whose IsChecked equals '1' are returned, and only their id column is
                // read.
                sql = $"select {ReferenceMeasurementsColumns._Id} from {Table.Geometries} where {ReferenceWorkspacesColumns._IsChecked} = '1'";

                // File.Exists is checked before connecting, so an absent reference database yields
                // an empty list rather than an exception.
                if (File.Exists(databasePathRefrenceDatabase))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DatabaseWrapper.CreateSqliteConnectionString(databasePathRefrenceDatabase), true))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            using (SQLiteDataReader dr = cmd.ExecuteReader())
                            {
                                // HasRows is false for an empty result, which ends the loop before
                                // Read is called.
                                while (dr.HasRows && dr.Read())
                                {
                                    nodeIds.Add(dr[0].ToString().ToLower());
                                }
                            }
                        }
                    }
                }
                return nodeIds;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // On failure callers receive null, which differs from the empty list that means
                // nothing is checked.
                return null;
            }
        }

        /// <summary>
        /// Look for Geometries in Working (MPDB) Database
        /// </summary>
        public static CNetGeometries QueryGeometries(string projectFilename, System.Linq.Expressions.Expression<Func<CNetGeometry, bool>> predicate, CNetBusinessObjectBase parent, bool ignoreCheckState = false)
        {
            CNetGeometries result = new CNetGeometries(parent);

            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                // A null predicate is accepted here and selects the whole table; most other Query
                // methods call ToSqlString on the predicate without a null test.
                string query = (predicate == null) ? string.Empty : predicate.ToSqlString();
                string sql = string.Empty;

                var checkedObjects = new List<string>();
                // The checked list comes from the reference database while the rows come from
                // projectFilename; the two are linked only through the geometry _Id.
                checkedObjects = GetCheckedGeometryIds();

                if (query == string.Empty)
                    sql = $"SELECT * FROM {Table.Geometries}";
                else
                {
                    sql = $"SELECT * FROM {Table.Geometries} WHERE {query}";
                }

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Geometries table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    bool isValid = true;
                    // Convert.ToString turns the null that GetDataRowFieldValue returns for DBNull
                    // into an empty string, so the ToLower call below does not fail on a missing
                    // id.
                    var id = Convert.ToString(GetDataRowFieldValue(dr, GeometriesColumns._Id.ToString()));

                    // Unless ignoreCheckState is set, a geometry is kept only when its lowercased
                    // id is in the checked list. Example: a row with id ABC passes whether the
                    // reference database stores abc or ABC, because both sides are lowercased.
                    if (!ignoreCheckState && (!checkedObjects.Contains(id.ToLower()))) isValid = false;
                    if (!isValid) continue;

                    CNetGeometry item = new CNetGeometry(dr);      // Reads the properties from the data row
                    // Each kept geometry loads its components, which in turn load their nodes,
                    // lines and triangles, so this call pulls in the full geometry tree.
                    item.Components = QueryComponents(projectFilename, x => x.GeometryId == item.Id, item);

                    result.Add(item); // Add the item to the collection, then next row....
                    // Cleared last, after the component tree has been attached, so the geometry
                    // leaves this method unmodified.
                    item.Modified = false;
                }

                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Get All Checked Projects that themselves are present in database
        /// </summary>
        /// <returns>Dictionary one by one</returns>
        private static Dictionary<string, KeyValuePair<string, string>> GetCheckedProjectIds()
        {
            // Returns the checked projects keyed by project id, each value pairing that id with
            // the project's database path. A missing reference file gives an empty dictionary; any
            // error gives null.
            try
            {
                var databasePathRefrenceDatabase = ELSAVIO.Common.RegistryItem.ReferenceDatabaseFile;

                Dictionary<string, KeyValuePair<string, string>> projectIds = new Dictionary<string, KeyValuePair<string, string>>();
                string sql = default;

                // Selects _Id and _FullPathName of projects whose IsChecked is '1'. The column
                // order matters because the rows are read by index below.
                sql = $"select {Table.Projects}.{ReferenceProjectsColumns._Id}, {Table.Projects}.{ReferenceProjectsColumns._FullPathName} from {Table.Projects} where {Table.Projects}.{ReferenceWorkspacesColumns._IsChecked} = '1'";

                if (File.Exists(databasePathRefrenceDatabase))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DatabaseWrapper.CreateSqliteConnectionString(databasePathRefrenceDatabase), true))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            using (SQLiteDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.HasRows && dr.Read())
                                {
                                    var id = dr[0].ToString();
                                    var path = dr[1].ToString();
                                    // If the same id appears twice, only the first path is kept.
                                    if(!projectIds.Keys.Contains(id)) projectIds.Add(id, new KeyValuePair<string, string>(id, path));
                                }
                            }
                        }
                    }
                }
                return projectIds;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Look for Projects in Working (MPDB) Database
        /// </summary>
        public static ParentedBindingList<CNetProject> QueryProjects(System.Linq.Expressions.Expression<Func<CNetProject, bool>> predicate = null,
                                                        bool headerOnly = false, List<Table> excludeChildren = null)
        {
            // Loads each checked project from its own database file, then its geometries and
            // workspaces unless excludeChildren removes them. The result list has no parent
            // because projects are the root of the tree.
            ParentedBindingList<CNetProject> result = new ParentedBindingList<CNetProject>(null);
            Dictionary<KeyValuePair<string, string>, List<string>> projectIds_Grouped = null;
            Dictionary<string, KeyValuePair<string, string>> projectIds = null;
            // The predicate is translated once and reused against every project database.
            string query = predicate == null ? string.Empty : predicate.ToSqlString();
            String sql = string.Empty;
            try
            {
                projectIds = GetCheckedProjectIds();
                // Groups the checked ids by their (id, path) pair. Because the pair already
                // contains the id, each group holds exactly one id; for example, {p1 → (p1, a.db)}
                // becomes {(p1, a.db) → [p1]}.
                projectIds_Grouped = projectIds
                                .GroupBy(r => r.Value)
                                    .ToDictionary(t => t.Key, t => t.Select(r => r.Key).ToList());

                // PID.Key.Value is the project database path and PID.Key.Key is the project id;
                // each project file is opened separately because a SQLite connection addresses a
                // single file.
                foreach (KeyValuePair<KeyValuePair<string, string>, List<string>> PID in projectIds_Grouped)
                {
                    string dbPath = string.Empty;
                    dbPath = PID.Key.Value;

                    string projectId = string.Empty;
                    projectId = PID.Key.Key;

                    // Built inline rather than through CreateSqliteConnectionString; it sets
                    // Version=3 and no FailIfMissing.
                    string dbConnection = $"Data Source={dbPath};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;";
                    // Without a predicate the query selects the single project row with the
                    // checked id, its quotes doubled for the literal. With a predicate the
                    // caller's condition is used instead, and the id test below limits the rows to
                    // the checked project.
                    if (string.IsNullOrEmpty(query))
                        sql = $"SELECT * FROM {Table.Projects} WHERE {ProjectsColumns._Id.ToString()} = '{projectId.Replace("'", "''")}'";
                    else
                        sql = $"SELECT * FROM {Table.Projects} WHERE {query}";

                    DataTable dt = GetDataTable(sql, dbConnection);

                    if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                    {
                        Logger.Info($"Projects table in working db ({dbPath}) is empty.");
                        continue;
                    }

                    foreach (DataRow dr in dt.Rows)
                    {
                        bool isValid = true;

                        var id = Convert.ToString(GetDataRowFieldValue(dr, ProjectsColumns._Id.ToString()));

                        // Rows whose id is not the checked project id for this file are skipped.
                        // This comparison is case-sensitive, unlike the lowercased geometry and
                        // mode checks.
                        if (!PID.Value.Contains(id)) isValid = false;
                        if (!isValid) continue;

                        CNetProject item = new CNetProject(dr);      // Reads the properties from the data row

                        // A null excludeChildren loads everything; listing Geometries skips the
                        // whole geometry tree.
                        if (excludeChildren == null || !excludeChildren.Contains(Table.Geometries))
                        {
                            item.Geometries = QueryGeometries(dbPath, x => x.ProjectId == item.Id, item);
                        }

                        if (excludeChildren == null || !excludeChildren.Contains(Table.Workspaces))
                        {
                            bool checkFlag = false;
                            // Listing Measurements keeps the workspaces but passes
                            // ignoreMeasurements = true, so their measurement lists are not
                            // loaded.
                            if (excludeChildren != null && excludeChildren.Contains(Table.Measurements))
                                checkFlag = true;
                            // Workspaces are loaded with the check state enforced
                            // (ignoreCheckState false) and headerOnly false.
                            item.Workspaces = QueryWorkspaces(dbPath, x => x.ProjectId == item.Id, item, false, false, checkFlag);
                        }


                        result.Add(item); // Add the item to the collection, then next row....
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        #endregion

        #region Queries -> Tests

        /// <summary>
        /// Look for Workspaces in Working (MPDB) Database
        /// </summary>
        public static CNetWorkspaces QueryWorkspaces(string projectFilename, System.Linq.Expressions.Expression<Func<CNetWorkspace, bool>> predicate, CNetBusinessObjectBase parent, bool headerOnly = false, bool ignoreCheckState = false, bool ignoreMeasurements = false)
        {
            // Loads the workspaces in one project database that match the predicate, filters them
            // by the checked workspace ids unless ignoreCheckState is set, and attaches each one's
            // measurements and modes. Name-uniqueness checking is switched off on the collection
            // before any item is added.
            CNetWorkspaces result = new CNetWorkspaces(parent) { CheckForUniqueNames = false };

            try
            {
                #region Query

                var checkedObjects = new List<string>();
                // Only the keys of the checked map, which are workspace ids, are needed here; they
                // are compared as stored, without lowercasing. A null map from a failed reference
                // read makes .Keys throw, and the method then returns an empty list.
                checkedObjects = GetCheckedWorkspaceIds().Keys.ToList();

                string query = predicate.ToSqlString();
                string dbConnection = $"Data Source={projectFilename};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;";
                string sql = $"SELECT * FROM {Table.Workspaces} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Workspaces table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    bool isValid = true;

                    var id = Convert.ToString(GetDataRowFieldValue(dr, WorkspacesColumns._Id.ToString()));

                    // With ignoreCheckState false, a workspace is kept only if its id is one of
                    // the checked workspace ids.
                    if (!ignoreCheckState && (!checkedObjects.Contains(id))) isValid = false;
                    if (isValid)
                    {
                        // CNetWorkspace is constructed from the project file path as well as the
                        // row.
                        CNetWorkspace item = new CNetWorkspace(dr, projectFilename);

                        if(item != null)
                        {
                            // The id read from the row is written back onto the item, so the id
                            // used for filtering and the id used by the child queries below are
                            // the same string.
                            item.Id = id;

                            // When ignoreMeasurements is true, the measurement list stays as the
                            // constructor left it.
                            if (!ignoreMeasurements)
                            {
                                // Measurements are loaded through CNetMeasurements.Query with the
                                // same ignoreCheckState, then copied one by one into the
                                // workspace's own Measurements collection.
                                var testParams = CNetMeasurements.Query(projectFilename, x => x.WorkspaceId == item.Id,
                                                                        false, true, ignoreCheckState);

                                foreach (CNetMeasurement tp in testParams)
                                {
                                    item.Measurements.Add(tp);
                                }
                            }

                            // Modes are loaded for every kept workspace, whatever
                            // ignoreMeasurements says, using the same check-state setting.
                            item.Modes = QueryModes(projectFilename, x => x.WorkspaceId == item.Id, item, ignoreCheckState);

                            result.Add(item);      // Add the item to the collection, then next row....
                            checkedObjects.Add(id);
                        }
                    }
                }

                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Collects checked workspaces across all project databases listed in the reference
        /// database. For each checked workspace it queries that workspace's project file, either by
        /// its id (no predicate) or with the caller's predicate, always enforcing the check state
        /// and loading measurements.
        /// </summary>
        public static ParentedBindingList<CNetWorkspace> QueryWorkspaces(CNetBusinessObjectBase parent,
                                                            System.Linq.Expressions.Expression<Func<CNetWorkspace, bool>> predicate = null)
        {
            ParentedBindingList<CNetWorkspace> result = new ParentedBindingList<CNetWorkspace>(parent);

            string databaseName = string.Empty;
            string projectId = string.Empty;
            bool IsAllQuery = predicate == null;

            Dictionary<string, KeyValuePair<string, string>> wsIds = null;
                
            try
            {
                // Each key is a workspace id; Value.Key is its project id and Value.Value the
                // project database path.
                wsIds = GetCheckedWorkspaceIds();

                foreach (var item in wsIds)
                {
                    databaseName = item.Value.Value;
                    projectId = item.Value.Key;

                    ParentedBindingList<CNetWorkspace> workspaces = null;

                    // Without a predicate only the one checked workspace is fetched from its file.
                    // A predicate is instead run once per checked workspace against that
                    // workspace's project file; for example, two checked workspaces in the same
                    // file make that file be queried twice.
                    if (IsAllQuery)
                    {
                        workspaces = QueryWorkspaces(databaseName, x => x.Id == item.Key, parent, false, false);
                    }
                    else
                    {
                        workspaces = QueryWorkspaces(databaseName, predicate, parent, false, false);
                    }

                    foreach (var workspace in workspaces)
                    {
                        bool IsWorkspaceMatchesCriteria = true;
                        var id = workspace.Id;
                        if (!item.Key.Contains(id)) IsWorkspaceMatchesCriteria = false;
                        if (IsWorkspaceMatchesCriteria)
                        {
                            result.Add(workspace);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// To Get all Checked Workspace Ids from Reference Database in Workspaces Table (ColumnName - Checked)
        /// </summary>
        /// <returns> Workspace Ids mapped to their project id and project database path </returns>
        private static Dictionary<string, KeyValuePair<string, string>> GetCheckedWorkspaceIds()
        {
            try
            {
                var databasePathRefrenceDatabase = ELSAVIO.Common.RegistryItem.ReferenceDatabaseFile;

                Dictionary<string, KeyValuePair<string, string>> wsIds = new Dictionary<string, KeyValuePair<string, string>>();
                string sql = default;

                /* This query not only verifies that there is a project with same _Id of that in Database Path column of workspace but
                    also will load the workspace's project id value to find out the path of that project database
                    So, at the end we have all Project Ids loaded for the project database from the selected input
                    for what we have map project database to project id (technically our folder). Because sqlite operates
                    at one file at a times
                 */
                sql = $"select {Table.Workspaces}.{ReferenceWorkspacesColumns._Id}, {Table.Projects}.{ReferenceProjectsColumns._Id}, {Table.Projects}.{ReferenceProjectsColumns._FullPathName} " +
                      $"from {Table.Workspaces}, {Table.Projects} where {Table.Workspaces}.{ReferenceWorkspacesColumns._IsChecked} = '1' AND {Table.Projects}.{ReferenceProjectsColumns._Id} = {Table.Workspaces}.{ReferenceWorkspacesColumns._ProjectId}";

                // As with the other readers, an absent reference file yields an empty map and an
                // error yields null.
                if (File.Exists(databasePathRefrenceDatabase))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DatabaseWrapper.CreateSqliteConnectionString(databasePathRefrenceDatabase), true))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            using (SQLiteDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.HasRows && dr.Read())
                                {
                                    // Column order follows the SELECT: workspace id, project id,
                                    // project path.
                                    var id = dr[0].ToString();
                                    var wid = dr[1].ToString();
                                    var dbPath = dr[2].ToString();
                                    // A workspace id that appears again keeps its first project
                                    // mapping.
                                    if(!wsIds.Keys.Contains(id)) wsIds.Add(id, new KeyValuePair<string, string>(wid, dbPath));
                                }
                            }
                        }
                    }
                }
                return wsIds;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Look for Mode Result in Working Database, that is collected only for Checked Mode
        /// </summary>
        public static ParentedBindingList<CNetMode> QueryModes(string projectFilename, System.Linq.Expressions.Expression<Func<CNetMode, bool>> predicate, CNetBusinessObjectBase parent, bool ignoreCheckState = false)
        {
            ParentedBindingList<CNetMode> result = new ParentedBindingList<CNetMode>(parent);

            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();

                var checkedObjects = new List<string>();
                // Mode ids from the reference database, lowercased like the row ids they are
                // compared with below.
                checkedObjects = GetCheckedModeIds();

                string sql = $"SELECT * FROM {Table.Modes} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Modes table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    bool isValid = true;
                    string id = Convert.ToString(GetDataRowFieldValue(dr, ModesColumns._Id.ToString()));

                    // Unless ignoreCheckState is set, a mode is kept only if its lowercased id is
                    // checked in the reference database.
                    if (!ignoreCheckState && (!checkedObjects.Contains(id.ToLower()))) isValid = false;
                    if (!isValid) continue;

                    CNetMode item = new CNetMode(dr);      // Reads the properties from the data row

                    // Four coefficient sets are read from four tables with the same ModeId filter,
                    // each over its own connection, so every kept mode costs four more queries.
                    var originParticipation = QueryModeCoeffs(projectFilename, Table.OriginParticipations, x => x.ModeId == item.Id);
                    foreach (var coeff in originParticipation) item.OriginParticipation.Add(coeff);

                    var originShape = QueryModeCoeffs(projectFilename, Table.OriginShapes, x => x.ModeId == item.Id);
                    foreach (var coeff in originShape) item.OriginShape.Add(coeff);

                    var participation = QueryModeCoeffs(projectFilename, Table.Participations, x => x.ModeId == item.Id);
                    foreach (var coeff in participation) item.Participation.Add(coeff);

                    var shape = QueryModeCoeffs(projectFilename, Table.Shapes, x => x.ModeId == item.Id);
                    foreach (var coeff in shape)
                    {
                        // Of the four sets, only the shape coefficients have their Parent set
                        // explicitly to the mode.
                        coeff.Parent = item;
                        item.Shape.Add(coeff);
                    }

                    result.Add(item); // Add the item to the collection, then next row....
                }

                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Same reader as the geometry one, run against the Modes table: lowercased ids on success,
        /// an empty list without a reference file, and null on error.
        /// </summary>
        private static List<string> GetCheckedModeIds()
        {
            try
            {
                var databasePathRefrenceDatabase = ELSAVIO.Common.RegistryItem.ReferenceDatabaseFile;

                List<string> modeIds = new List<string>();
                string sql = default;

                sql = $"select {ReferenceModesColumns._Id} from {Table.Modes} where {ReferenceWorkspacesColumns._IsChecked} = '1'";

                if (File.Exists(databasePathRefrenceDatabase))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DatabaseWrapper.CreateSqliteConnectionString(databasePathRefrenceDatabase), true))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            using (SQLiteDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.HasRows && dr.Read())
                                {
                                    modeIds.Add(dr[0].ToString().ToLower());
                                }
                            }
                        }
                    }
                }
                return modeIds;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Generic loader for any mode-coefficient table: the table argument changes only the FROM
        /// clause, so the same CNetModeCoeff mapping serves all four tables. An empty result
        /// returns quietly, without logging.
        /// </summary>
        public static ParentedBindingList<CNetModeCoeff> QueryModeCoeffs(string projectFilename, ELSAVIO.Common.Database.Table table, System.Linq.Expressions.Expression<Func<CNetModeCoeff, bool>> predicate)
        {
            ParentedBindingList<CNetModeCoeff> result = new ParentedBindingList<CNetModeCoeff>(null);

            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();
                string sql = $"SELECT * FROM {table} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    CNetModeCoeff item = new CNetModeCoeff(dr);      // Reads the properties from the data row
                    result.Add(item);                        // Add the item to the collection, then next row....
                }

                #endregion
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        #endregion

        #region Queries -> Measurements           

        /// <summary>
        /// Look for Test Parameters in Working (MPDB) Database
        /// </summary>
        private static List<DataRow> QueryMeasurements(string projectFilename,
                                                       System.Linq.Expressions.Expression<Func<CNetMeasurement, bool>> predicate,
                                                       bool headerOnly = false, bool referenceDatabaseInvoked = true, bool ignoreCheckState = false)
        {
            // Returns the raw rows that pass the filter rather than objects, so the public
            // overloads can build CNetMeasurement or read extra columns themselves. Each DataRow
            // keeps a reference to its owning DataTable, so the rows stay usable after this method
            // returns.
            List<DataRow> result = new List<DataRow>();
            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();

                var checkedObjects = new List<string>();

                // With referenceDatabaseInvoked false the reference database is not opened at all,
                // and every selected row is returned.
                if(referenceDatabaseInvoked)
                {
                    checkedObjects = GetCheckedMeasurementIds();
                }

                string sql = $"SELECT * FROM {Table.Measurements} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Measurements table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    bool isValid = true;

                    if (referenceDatabaseInvoked)
                    {
                        var id = Convert.ToString(GetDataRowFieldValue(dr, MeasurementsColumns._Id.ToString()));
                        
                        // The checked list filters rows only when referenceDatabaseInvoked is true
                        // and ignoreCheckState is false; ids are lowercased on both sides.
                        if (!ignoreCheckState && (!checkedObjects.Contains(id.ToLower()))) isValid = false;
                    }

                    if (!isValid) continue;

                    result.Add(dr);
                }

                #endregion 
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Look for the first Test Parameter in Working (MPDB) Database
        /// </summary>
        private static DataRow QueryFirstMeasurement(string projectFilename,
                                                     System.Linq.Expressions.Expression<Func<CNetMeasurement, bool>> predicate,
                                                     bool headerOnly = false, bool referenceDatabaseInvoked = true, bool ignoreCheckState = false)
        {
            // Same selection and filtering as the private QueryMeasurements, but it stops at the
            // first row that passes and returns null when none does.
            DataRow result = null;
            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();

                var checkedObjects = new List<string>();
                if (referenceDatabaseInvoked)
                    checkedObjects = GetCheckedMeasurementIds();

                string sql = $"SELECT * FROM {Table.Measurements} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Measurements table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    bool isValid = true;

                    if (referenceDatabaseInvoked)
                    {
                        var id = Convert.ToString(GetDataRowFieldValue(dr, MeasurementsColumns._Id.ToString()));

                        if (!ignoreCheckState && (!checkedObjects.Contains(id.ToLower()))) isValid = false;
                    }

                    if (!isValid) continue;

                    // break leaves the loop at the first accepted row, so the row order from
                    // SQLite decides which row is returned; the SELECT has no ORDER BY.
                    result = dr; break;
                }

                #endregion 
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Public overload that wraps each filtered row in a CNetMeasurement, passing headerOnly to
        /// its constructor, and adds it to a list owned by parent.
        /// </summary>
        public static ParentedBindingList<CNetMeasurement> QueryMeasurements(string projectFilename,
                                                                System.Linq.Expressions.Expression<Func<CNetMeasurement, bool>> predicate,
                                                                CNetBusinessObjectBase parent, bool headerOnly = false, bool referenceDatabaseInvoked = true, bool ignoreCheckState = false)
        {
            ParentedBindingList<CNetMeasurement> result = new ParentedBindingList<CNetMeasurement>(parent);

            try
            {
                // The caller's ignoreCheckState is forwarded. The check state is therefore applied
                // only when referenceDatabaseInvoked is true and ignoreCheckState is false.
                var list = QueryMeasurements(projectFilename, predicate, headerOnly, referenceDatabaseInvoked, ignoreCheckState);
                foreach (var dr in list) result.Add(new CNetMeasurement(dr, headerOnly));
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Returns one CNetMeasurement built from the first accepted row, or null when no row
        /// passes or an error occurs.
        /// </summary>
        public static CNetMeasurement QueryFirstMeasurement(string projectFilename,
                                                                System.Linq.Expressions.Expression<Func<CNetMeasurement, bool>> predicate,
                                                                CNetBusinessObjectBase parent, bool headerOnly = false, bool referenceDatabaseInvoked = true, bool ignoreCheckState = false)
        {
            CNetMeasurement result = null;

            try
            {
                var dr = QueryFirstMeasurement(projectFilename, predicate, headerOnly, referenceDatabaseInvoked, ignoreCheckState);
                if (dr == null) return result; 
                result = new CNetMeasurement(dr, headerOnly);
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Reads measurements without any check-state filtering (referenceDatabaseInvoked false)
        /// and also returns the recorder id of the first row. The list in the tuple has no parent.
        /// </summary>
        public static (string RecordedBy, ParentedBindingList<CNetMeasurement> Measurements)
            QueryMeasurements(string projectFilename,
                              System.Linq.Expressions.Expression<Func<CNetMeasurement, bool>> predicate, bool headerOnly = false)
        {
            (string RecordedBy, ParentedBindingList<CNetMeasurement> Result) result = (string.Empty, new ParentedBindingList<CNetMeasurement>(null));

            try
            {
                var list = QueryMeasurements(projectFilename, predicate, headerOnly, false, false);
                foreach (var dr in list) result.Result.Add(new CNetMeasurement(dr, headerOnly));
                // RecordedBy comes from the _RecorderId column of the first row only and stays
                // empty when there are no rows; a NULL there becomes an empty string through
                // Convert.ToString.
                if (list.Count > 0) result.RecordedBy = Convert.ToString(GetDataRowFieldValue(list[0], ColumnsCommonlyUsed._RecorderId.ToString()));
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        #endregion

        #region Queries -> MASS

        /// <summary>
        /// Loads the recorders that match the predicate, with no check-state filtering; unlike the
        /// GIS loaders, the items' Modified flags are left as the constructor set them.
        /// </summary>
        public static ParentedBindingList<CNetRecorder> QueryRecorders(string projectFilename, System.Linq.Expressions.Expression<Func<CNetRecorder, bool>> predicate, CNetBusinessObjectBase parent)
        {
            ParentedBindingList<CNetRecorder> result = new ParentedBindingList<CNetRecorder>(parent);

            try
            {
                #region Query
                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();
                string sql = $"SELECT * FROM {Table.Recorders} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"Recorders table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    result.Add(new CNetRecorder(dr));      // Reads the properties from the data row
                }
                #endregion 
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Same pattern for recorder channels: no check-state filtering, and one
        /// CNetRecorderChannel per row.
        /// </summary>
        public static ParentedBindingList<CNetRecorderChannel> QueryRecorderChannels(string projectFilename, System.Linq.Expressions.Expression<Func<CNetRecorderChannel, bool>> predicate, CNetBusinessObjectBase parent)
        {
            ParentedBindingList<CNetRecorderChannel> result = new ParentedBindingList<CNetRecorderChannel>(parent);

            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();
                string sql = $"SELECT * FROM {Table.RecorderChannels} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"RecorderChannels table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    result.Add(new CNetRecorderChannel(dr));               // Reads the properties from the data row                    
                }
                #endregion 
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Loads the GPS tracks that match the predicate. As with the measurement loaders, the
        /// checked GPS track ids filter rows only when referenceDatabaseInvoked is true and
        /// ignoreCheckState is false.
        /// </summary>
        public static ParentedBindingList<CNetGPSTrack> QueryGPSTracks(string projectFilename, System.Linq.Expressions.Expression<Func<CNetGPSTrack, bool>> predicate, CNetBusinessObjectBase parent,
                                                            bool referenceDatabaseInvoked = true, bool ignoreCheckState = false)
        {
            ParentedBindingList<CNetGPSTrack> result = new ParentedBindingList<CNetGPSTrack>(parent);

            try
            {
                #region Query

                string dbConnection = CreateSqliteConnectionString(projectFilename, true, true);

                string query = predicate.ToSqlString();

                var checkedObjects = new List<string>();

                if (referenceDatabaseInvoked)
                {
                    checkedObjects = GetCheckedGpsTracks();
                }

                string sql = $"SELECT * FROM {ELSAVIO.Common.Database.Table.GPSTracks} WHERE {query}";

                DataTable dt = GetDataTable(sql, dbConnection);

                if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                {
                    Logger.Info($"GPSTracks table in working db ({projectFilename}) is empty.");
                    return result;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    bool isValid = true;

                    if (referenceDatabaseInvoked)
                    {
                        var id = Convert.ToString(GetDataRowFieldValue(dr, MeasurementsColumns._Id.ToString()));

                        // Ids are lowercased on both sides, so the match ignores case.
                        if (!ignoreCheckState && (!checkedObjects.Contains(id.ToLower()))) isValid = false;
                    }

                    if (!isValid) continue;

                    result.Add(new CNetGPSTrack(dr));
                }

                #endregion 
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// To Get all Checked Measurement Ids from Reference Database in Measurements Table (ColumnName - Checked)
        /// </summary>
        /// <returns> All Measurement Ids in List<string> </returns>
        private static List<string> GetCheckedMeasurementIds()
        {
            // Returns the checked measurement ids lowercased. An absent reference file gives an
            // empty list, which then filters out every measurement when the check applies; an
            // error gives null.
            try
            {
                var databasePathRefrenceDatabase = ELSAVIO.Common.RegistryItem.ReferenceDatabaseFile;

                List<string> nodeIds = new List<string>();
                string sql = default;

                sql = $"select {ReferenceMeasurementsColumns._Id} from {Table.Measurements} where {ReferenceWorkspacesColumns._IsChecked} = '1'";

                if (File.Exists(databasePathRefrenceDatabase))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DatabaseWrapper.CreateSqliteConnectionString(databasePathRefrenceDatabase), true))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            using (SQLiteDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.HasRows && dr.Read())
                                {
                                    nodeIds.Add(dr[0].ToString().ToLower());
                                }
                            }
                        }
                    }
                }
                return nodeIds;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// To Get all Checked GpsTrack ids from Reference Database in GPSTracks Table (ColumnName - Checked)
        /// </summary>
        /// <returns> All Gps Track Ids in List<string> </returns>
        private static List<string> GetCheckedGpsTracks()
        {
            // Same contract for GPS tracks: lowercased ids, an empty list without the reference
            // file, and null on error.
            try
            {
                var databasePathRefrenceDatabase = ELSAVIO.Common.RegistryItem.ReferenceDatabaseFile;

                List<string> nodeIds = new List<string>();
                string sql = default;

                sql = $"select {ReferenceMeasurementsColumns._Id} from {Table.GPSTracks} where {ReferenceWorkspacesColumns._IsChecked} = '1'";

                if (File.Exists(databasePathRefrenceDatabase))
                {
                    using (SQLiteConnection cnn = new SQLiteConnection(DatabaseWrapper.CreateSqliteConnectionString(databasePathRefrenceDatabase), true))
                    {
                        cnn.Open();
                        using (SQLiteCommand cmd = new SQLiteCommand(sql, cnn))
                        {
                            using (SQLiteDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.HasRows && dr.Read())
                                {
                                    nodeIds.Add(dr[0].ToString().ToLower());
                                }
                            }
                        }
                    }
                }
                return nodeIds;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Reads a float array stored as a blob directly from an open reader. Unlike the DataRow
        /// overload nothing is caught, so a missing column or a value that is not a blob throws to
        /// the caller.
        /// </summary>
        public static float[] GetRealArray(SQLiteDataReader dr, string propName)
        {
            var result = dr[propName];
            // A NULL column value yields null rather than an empty array.
            if (result == null || result is DBNull) return null;
            byte[] oArray = (byte[])result;
            if (oArray == null) return null;
            return GetRealArray(oArray);
        }

        public static float[] GetRealArray(DataRow dr, string propName)
        {
            object result = null;
            // GetDataRowFieldValue already maps DBNull, a null row and a missing column to null,
            // so each of those cases returns null here.
            result = GetDataRowFieldValue(dr, propName);
            if (result == null) return null;
            // A non-null value that is not a byte[] makes this cast throw, and nothing here
            // catches it.
            byte[] oArray = (byte[])result;
            if (oArray == null) return null;
            return GetRealArray(oArray);
        }

        /// <summary>
        /// Reinterprets raw bytes as 32-bit floats in the machine's byte order, 4 bytes per value.
        /// Example: 12 bytes give 3 floats, while null or a zero-length array gives null, not an
        /// empty array.
        /// </summary>
        public static float[] GetRealArray(byte[] oYRealArray)
        {
            if (oYRealArray == null) return null;

            if (oYRealArray.Length == 0) return null;

            // Integer division sizes the target. For a length that is not a multiple of 4, the
            // target is shorter than the byte count copied below, and Buffer.BlockCopy then throws
            // ArgumentException.
            float[] floatArray_YReal = new float[oYRealArray.Length / 4];

            // BlockCopy counts bytes, not elements, so the offsets and the count are in bytes on
            // both sides.
            Buffer.BlockCopy(oYRealArray, 0, floatArray_YReal, 0, oYRealArray.Length);

            return floatArray_YReal;
        }

        #endregion
    }
}
