/*
 * Reads and writes node lists for a measurement setup in the SQLite reference database that
 * Common.DBH locates: geometries, their nodes, and named lists of excitation and response degrees
 * of freedom. Each list is one Points row whose _Dofs column holds a serialized
 * CManagedSqLiteDofs, with every entry tagged "E:" for excitation or "R:" for response. A setup
 * chooses its active list through the _ListId column of its Impacts rows: SaveList and LoadList
 * both end by calling LinkListToSetup, and ActiveList reads that link back. One reserved list
 * named "[Manual]" per setup also stores each node's Id inside the entry; InitLists hides it, and
 * it has its own save and load methods. Every method opens and disposes its own connection and
 * catches all exceptions, logging them, so the void methods give the caller no sign of failure.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Data.SQLite;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using static pelsaVio.CNetSqLiteSetups;
using Database = ELSAVIO.Common.Database;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using Common = ELSAVIO.Common;

namespace pelsaVio
{
    public static class SQLiteQueriesNodeControl
    {
        /// <summary>
        /// Returns the _Name and _Id of every geometry as a DataTable. Returns null if the database
        /// file name is empty or if the query throws.
        /// </summary>
        public static DataTable InitGeometries()
        {
            try
            {
                var strSqlQuery = "select _Name, _Id from Geometries";
                var strDbFullFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (strDbFullFileName == "")
                    return null;

                using (var conn = new SQLiteConnection(Common.DBH.CreateSqliteConnectionString(strDbFullFileName, true, true, 4096, 10000, 3), true))
                {
                    conn.Open();
                    using (var da = new SQLiteDataAdapter(strSqlQuery, conn))
                    {
                        DataSet dataSet = new DataSet();
                        dataSet.Reset();
                        da.Fill(dataSet);
                        // A single SELECT fills exactly one table, so index 0 is the result.
                        return dataSet.Tables[0];
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Fills BindingListGeometry with one label per node of the geometry whose id is
        /// selectedValue, and per ticked axis. For example, with x and z ticked, a node "N1" in
        /// component "Frame" adds "Frame.N1.X" and then "Frame.N1.Z". The geometry name in column 0
        /// is selected but not used in the labels.
        /// </summary>
        public static void FillNodes(string selectedValue, bool xChecked, bool yChecked, bool zChecked, BindingList<StringValue> BindingListGeometry)
        {
            try
            {
                // Joins each node to its geometry and its component. Only the geometry id is bound
                // as a parameter.
                var strSqlQuery = "select Geometries.[_Name], Components.[_Name], Nodes.[_Name] from Geometries, Components, Nodes Where" + " Nodes.[_GeometryId] = @geometryId" +
                                  " and Geometries.[_Id] = Nodes.[_GeometryId] and Nodes.[_ComponentId] = Components.[_Id]";
                var strDbFullFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                // Returns before the Clear below, so an empty file name leaves the list's old
                // contents in place.
                if (strDbFullFileName == "")
                    return;

                // The list is cleared before the query runs, so a query that throws leaves it
                // empty rather than stale.
                BindingListGeometry.Clear();

                using (var conn = new SQLiteConnection(Common.DBH.CreateSqliteConnectionString(strDbFullFileName, true, true, 4096, 10000, 3), true))
                {
                    conn.Open();
                    using (var da = new SQLiteDataAdapter(strSqlQuery, conn))
                    {
                        da.SelectCommand.Parameters.Add(new SQLiteParameter("@geometryId", selectedValue));
                        DataSet dataSet = new DataSet();
                        System.Data.DataTable dt = new System.Data.DataTable();

                        dataSet.Reset();
                        da.Fill(dataSet);
                        dt = dataSet.Tables[0];
                        // Axis order within one node is always X, Y, Z, and nodes follow the row
                        // order the database returns.
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            if (xChecked)
                            {
                                BindingListGeometry.Add(new StringValue(dt.Rows[i].ItemArray.ElementAt(1) + "." + dt.Rows[i].ItemArray.ElementAt(2) + ".X"));
                            }
                            if (yChecked)
                            {
                                BindingListGeometry.Add(new StringValue(dt.Rows[i].ItemArray.ElementAt(1) + "." + dt.Rows[i].ItemArray.ElementAt(2) + ".Y"));
                            }
                            if (zChecked)
                            {
                                BindingListGeometry.Add(new StringValue(dt.Rows[i].ItemArray.ElementAt(1) + "." + dt.Rows[i].ItemArray.ElementAt(2) + ".Z"));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Finds the node list a setup should show, trying three lookups in turn and returning the
        /// first row of the first one that finds anything. First it tries the list linked through
        /// an Impacts row of the setup. Next it tries the setup's list named "NodeList". Last it
        /// tries any list of the setup, and this last lookup does not skip "[Manual]". If none of
        /// them finds a row, or one throws, it returns a StringValue with an empty value and no Id.
        /// </summary>
        public static StringValue ActiveList(string setupId)
        {
            try
            {
                // Doubling each single quote lets the id sit inside the quoted literal that the
                // queries below build by string formatting; a null setupId stays null.
                var safeSetupId = setupId?.Replace("'", "''");
                // Placeholders 0 to 6 name Points, Points._Id, Impacts, Impacts._SetupId,
                // Impacts._ListId, the setup id and Points._Name. The join matches a list to the
                // setup through Impacts._ListId = Points._Id.
                var sqlString = string.Format(@"SELECT {0}.{1}, {0}.{6}, {2}.{3}, {2}.{4} FROM {0}, {2} WHERE {0}.{1}={2}.{4} AND {2}.{3}= '{5}'", Database.Table.Points,
                                          Database.PointsColumns._Id, Database.Table.Impacts,
                                          Database.ImpactsColumns._SetupId,
                                          Database.ImpactsColumns._ListId, safeSetupId,
                                          Database.PointsColumns._Name);
                var dt = Common.DBH.GetDataTable(sqlString);
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        // The loop body returns on its first pass, so only the first row is used.
                        // With no ORDER BY, which row that is depends on the database.
                        return new StringValue(row[Database.PointsColumns._Name.ToString()].ToString()) { Id = row[Database.PointsColumns._Id.ToString()].ToString() };
                    }
                }

                // Falls back to the setup's list whose name is gstrDefaultList ("NodeList").
                sqlString = string.Format(@"SELECT {0}, {1}, {5} FROM {2} WHERE {0}= '{3}' AND {1}='{4}'", Database.PointsColumns._Name, Database.PointsColumns._SetupId, Database.Table.Points, gstrDefaultList, safeSetupId, Database.PointsColumns._Id);
                dt = Common.DBH.GetDataTable(sqlString);
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        return new StringValue(row[Database.PointsColumns._Name.ToString()].ToString()) { Id = row[Database.PointsColumns._Id.ToString()].ToString() };
                    }
                }
                // Final fallback: any list belonging to the setup, whatever its name.
                sqlString = string.Format(@"SELECT {0}, {1}, {4} FROM {2} WHERE {1}='{3}'", Database.PointsColumns._Name, Database.PointsColumns._SetupId, Database.Table.Points, safeSetupId, Database.PointsColumns._Id);
                dt = Common.DBH.GetDataTable(sqlString);
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        return new StringValue(row[Database.PointsColumns._Name.ToString()].ToString()) { Id = row[Database.PointsColumns._Id.ToString()].ToString() };
                    }
                }

                return new StringValue(string.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new StringValue(string.Empty);
            }
        }

        /// <summary>
        /// Replaces the stored DOFs of the existing list whose Id is list.Id, and leaves its name
        /// and setup untouched. Excitation entries are written as "E:" plus the value, even when
        /// the value is null, while response entries with a null value are skipped. If no Points
        /// row has that Id, the update changes nothing.
        /// </summary>
        public static void SaveDofs(StringValue list, BindingList<StringValue> ExcitationNodesList, BindingList<StringValue> ResponseNodesList)
        {
            try
            {
                var managedSqLiteDofs = new CManagedSqLiteDofs();
                if (ExcitationNodesList != null)
                {
                    foreach (StringValue objExcitationNode in ExcitationNodesList)
                    {
                        var prDOF = new CManagedSqLiteDof();
                        prDOF.Dof = "E:" + objExcitationNode.Value;
                        managedSqLiteDofs.Items.Add(prDOF);
                    }
                }
                if (ResponseNodesList != null)
                {
                    foreach (StringValue objResponseNode in ResponseNodesList)
                    {
                        if (objResponseNode.Value != null)
                        {
                            var prDOF = new CManagedSqLiteDof();
                            prDOF.Dof = "R:" + objResponseNode.Value;
                            managedSqLiteDofs.Items.Add(prDOF);
                        }
                    }
                }

                var strFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                // The DOFs are built before this check, but nothing is written when the file name
                // is blank.
                if (string.IsNullOrWhiteSpace(strFileName)) return;
                var dbString = Common.DBH.CreateSqliteConnectionString(strFileName, true, true, 4096, 10000, 3);

                // open connection with SQLite database file
                using (var conn = new SQLiteConnection(dbString, true))
                {
                    conn.Open();

                    // begin SQLite transaction 
                    using (var tr = conn.BeginTransaction())
                    {
                        // prepare SQLite query 
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = updateQueryDofs;
                            // Parameter names are "@" plus the column name, matching the
                            // placeholders in updateQueryDofs.
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Dofs, managedSqLiteDofs.Serialize()));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Id, list.Id));
                            cmd.ExecuteNonQuery();
                            cmd.Transaction = tr;

                            tr.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saves the lists under the given name and then links that list to the setup. Any existing
        /// row with the same Id is deleted first, so saving again under the same Id replaces that
        /// row.
        /// </summary>
        public static void SaveList(StringValue strNewList, string setupID, BindingList<StringValue> ExcitationNodesList, BindingList<StringValue> ResponseNodesList)
        {
            try
            {
                // A blank name falls back to gstrDefaultList. The new name is written into the
                // caller's StringValue.
                if (string.IsNullOrWhiteSpace(strNewList.Value))
                    strNewList.Value = gstrDefaultList;
                // The impact object for the setup supplies the VersionNumber written with the new
                // row.
                var managedSqLiteImpact = new CManagedSqLiteImpact(setupID);
                // Deletes the row with this Id on its own connection and transaction, so the
                // delete and the insert below are not atomic together.
                DeleteList(strNewList);
                var managedSqLiteDofs = new CManagedSqLiteDofs();
                if (ExcitationNodesList != null)
                {
                    foreach (StringValue objExcitationNode in ExcitationNodesList)
                    {
                        var prDOF = new CManagedSqLiteDof();
                        prDOF.Dof = "E:" + objExcitationNode.Value;
                        managedSqLiteDofs.Items.Add(prDOF);
                    }
                }
                if (ResponseNodesList != null)
                {
                    foreach (StringValue objResponseNode in ResponseNodesList)
                    {
                        if (objResponseNode.Value != null)
                        {
                            var prDOF = new CManagedSqLiteDof();
                            prDOF.Dof = "R:" + objResponseNode.Value;
                            managedSqLiteDofs.Items.Add(prDOF);
                        }
                    }
                }

                var strFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (string.IsNullOrWhiteSpace(strFileName)) return;
                var dbString = Common.DBH.CreateSqliteConnectionString(strFileName, true, true, 4096, 10000, 3);

                // A list without an Id gets a fresh one, stored back on strNewList so the caller
                // and LinkListToSetup both see it.
                if (string.IsNullOrWhiteSpace(strNewList.Id)) strNewList.Id = DBHelper.CreateNewId();

                // open connection with SQLite database file
                using (var conn = new SQLiteConnection(dbString, true))
                {
                    conn.Open();

                    // begin SQLite transaction 
                    using (var tr = conn.BeginTransaction())
                    {
                        // prepare SQLite query 
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = insertQueryList;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._VersionNumber,
                                managedSqLiteImpact.VersionNumber.ToString()));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Id, strNewList.Id));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Name, strNewList.Value));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._SetupId, setupID));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Dofs, managedSqLiteDofs.Serialize()));
                            cmd.ExecuteNonQuery();
                            cmd.Transaction = tr;

                            tr.Commit();
                        }
                    }
                }
                // Runs only after the insert commits, so the setup's Impacts rows point at the row
                // that now exists. Returning early on a blank file name skips this step too.
                LinkListToSetup(strNewList, setupID);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Stores the setup's "[Manual]" list: every existing row with that name for the setup is
        /// deleted, then one row is inserted with a fresh Id. Entries keep the node Id in brackets,
        /// e.g. Id "42" and value "Frame.N1.X" give "E:[42]Frame.N1.X", which LoadManualList parses
        /// back. Both lists must be non-null, because neither is checked. The manual list is not
        /// linked to the setup. Note that the response list comes before the excitation list in the
        /// parameters.
        /// </summary>
        public static void SaveManualList(string setupID, BindingList<StringValue> ResponseNodesList, BindingList<StringValue> ExcitationNodesList)
        {
            try
            {
                var managedSqLiteImpact = new CManagedSqLiteImpact(setupID);
                // Deletes by name and setup rather than by Id, because each save makes a new Id
                // and so the old manual row can only be found by name.
                DeleteManualList(manualListName, setupID);
                var managedSqLiteDofs = new CManagedSqLiteDofs();

                foreach (StringValue objExcitationNode in ExcitationNodesList)
                {
                    var prDOF = new CManagedSqLiteDof();
                    prDOF.Dof = $"E:[{objExcitationNode.Id}]{objExcitationNode.Value}";
                    managedSqLiteDofs.Items.Add(prDOF);
                }

                foreach (StringValue objResponseNode in ResponseNodesList)
                {
                    if (objResponseNode.Value != null)
                    {
                        var prDOF = new CManagedSqLiteDof();
                        prDOF.Dof = $"R:[{objResponseNode.Id}]{objResponseNode.Value}";
                        managedSqLiteDofs.Items.Add(prDOF);
                    }
                }

                var strFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (string.IsNullOrWhiteSpace(strFileName)) return;
                var dbString = Common.DBH.CreateSqliteConnectionString(strFileName, true, true, 4096, 10000, 3);

                string strNewListId = DBHelper.CreateNewId();

                // open connection with SQLite database file
                using (var conn = new SQLiteConnection(dbString, true))
                {
                    conn.Open();

                    // begin SQLite transaction 
                    using (var tr = conn.BeginTransaction())
                    {
                        // prepare SQLite query 
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = insertQueryList;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._VersionNumber,
                                managedSqLiteImpact.VersionNumber.ToString()));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Id, strNewListId));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Name, manualListName));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._SetupId, setupID));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Dofs, managedSqLiteDofs.Serialize()));
                            cmd.ExecuteNonQuery();
                            cmd.Transaction = tr;

                            tr.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Fills BindingListNodeList with the setup's lists ordered by Id and hides the reserved
        /// "[Manual]" list. Each item carries the list name as its value and the Points _Id as its
        /// Id, the form ActiveList, LoadList and the save methods expect.
        /// </summary>
        public static void InitLists(BindingList<StringValue> BindingListNodeList, string setupId)
        {
            try
            {
                // The setup id is bound through the parameter "@" plus the _SetupId column name,
                // the same name the query text uses.
                var strSqlQuery = string.Format(@"SELECT {0}, {1}, {3} FROM {2} WHERE {1}=@{1} ORDER BY {3} ASC", Database.PointsColumns._Name, Database.PointsColumns._SetupId, Database.Table.Points, Database.PointsColumns._Id);
                var strDbFullFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (strDbFullFileName == "")
                    return;

                BindingListNodeList.Clear();

                using (var conn = new SQLiteConnection(Common.DBH.CreateSqliteConnectionString(strDbFullFileName, true, true, 4096, 10000, 3), true))
                {
                    conn.Open();
                    using (var da = new SQLiteDataAdapter(strSqlQuery, conn))
                    {
                        da.SelectCommand.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._SetupId, setupId));
                        DataSet dataSet = new DataSet();

                        dataSet.Reset();
                        da.Fill(dataSet);
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            var val = row[Database.PointsColumns._Name.ToString()];
                            // A user list renamed to "[Manual]" would also be hidden here.
                            if (val.ToString() == manualListName) continue;
                            var item = new StringValue(val.ToString()) { Id = row[Database.PointsColumns._Id.ToString()].ToString() };
                            BindingListNodeList.Add(item);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Points every Impacts row of the setup at the list Id, which makes that list the one
        /// ActiveList finds first. It does not check the database file name the way the other
        /// writers do.
        /// </summary>
        public static void LinkListToSetup(StringValue strList, string strSetupId)
        {
            try
            {

                using (var conn = new SQLiteConnection(Common.DBH.CreateSqliteConnectionString(Common.DBH.GetDatabaseFilenameFromReferenceDB(), true, true, 4096, 10000, 3), true))
                {
                    conn.Open();

                    // begin SQLite transaction 
                    using (var tr = conn.BeginTransaction())
                    {
                        // prepare SQLite query 
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = updateQueryImpacts;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.ImpactsColumns._ListId, strList.Id));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.ImpactsColumns._SetupId, strSetupId));
                            cmd.ExecuteNonQuery();
                            cmd.Transaction = tr;

                            tr.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Deletes the Points row whose _Id equals list.Id. Impacts rows that still point to that
        /// Id are not changed.
        /// </summary>
        public static void DeleteList(StringValue list)
        {
            try
            {
                var strFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (string.IsNullOrWhiteSpace(strFileName)) return;
                var dbString = Common.DBH.CreateSqliteConnectionString(strFileName, true, true, 4096, 10000, 3);

                // open connection with SQLite database file
                using (var conn = new SQLiteConnection(dbString, true))
                {
                    conn.Open();

                    // begin SQLite transaction 
                    using (var tr = conn.BeginTransaction())
                    {
                        // prepare SQLite query 
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = deleteQueryPoints;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Id, list.Id));
                            cmd.ExecuteNonQuery();
                            cmd.Transaction = tr;

                            tr.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The parameter shadows the static field of the same name, so the name deleted is the one
        /// the caller passes. It deletes every row of that setup with that name.
        /// </summary>
        private static void DeleteManualList(string manualListName, string setupId)
        {
            try
            {
                var strFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (string.IsNullOrWhiteSpace(strFileName)) return;
                var dbString = Common.DBH.CreateSqliteConnectionString(strFileName, true, true, 4096, 10000, 3);

                // open connection with SQLite database file
                using (var conn = new SQLiteConnection(dbString, true))
                {
                    conn.Open();

                    // begin SQLite transaction 
                    using (var tr = conn.BeginTransaction())
                    {
                        // prepare SQLite query 
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = deleteQueryManualPoints;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Name, manualListName));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._SetupId, setupId));
                            cmd.ExecuteNonQuery();
                            cmd.Transaction = tr;

                            tr.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Loads the list whose Id is strList.Id into the two lists by tag: "R:Frame.N1.Y" adds
        /// "Frame.N1.Y" to the response list. Only the first two characters are stripped, so a
        /// bracketed node Id stays in the value. Both lists are cleared only when a row is found.
        /// LinkListToSetup then runs whether or not a row was found.
        /// </summary>
        public static void LoadList(StringValue strList, string setupId, BindingList<StringValue> ExcitationNodesList, BindingList<StringValue> ResponseNodesList)
        {
            try
            {
                // Column index 2 of this select is _Dofs, which is read below as the serialized
                // byte array.
                var strSqlQuery = "select _Id, _Name _SetupId, _Dofs from Points Where _Id = @id";
                var strDbFullFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (strDbFullFileName == "")
                    return;

                using (var conn = new SQLiteConnection(Common.DBH.CreateSqliteConnectionString(strDbFullFileName, true, true, 4096, 10000, 3), true))
                {
                    conn.Open();
                    using (var da = new SQLiteDataAdapter(strSqlQuery, conn))
                    {
                        da.SelectCommand.Parameters.Add(new SQLiteParameter("@id", strList.Id));
                        DataSet dataSet = new DataSet();
                        System.Data.DataTable dt = new System.Data.DataTable();

                        dataSet.Reset();
                        da.Fill(dataSet);
                        dt = dataSet.Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            var managedSqLiteDofs = new CManagedSqLiteDofs();
                            CManagedSqLiteDof managedSqLiteDof = null;
                            managedSqLiteDofs.Deserialize((byte[])dt.Rows[0].ItemArray.ElementAt(2));
                            ExcitationNodesList.Clear();
                            ResponseNodesList.Clear();
                            for (int i = 0; i < managedSqLiteDofs.Items.Count; i++)
                            {
                                managedSqLiteDof = managedSqLiteDofs.Items[i];
                                if (managedSqLiteDof != null)
                                {
                                    // An entry shorter than two characters throws here and ends
                                    // the whole load through the catch below.
                                    if (managedSqLiteDof.Dof.Substring(0, 2) == "E:")
                                    {
                                        ExcitationNodesList.Add(new StringValue(managedSqLiteDof.Dof.Substring(2)));
                                    }
                                    if (managedSqLiteDof.Dof.Substring(0, 2) == "R:")
                                    {
                                        ResponseNodesList.Add(new StringValue(managedSqLiteDof.Dof.Substring(2)));
                                    }
                                }
                            }
                        }
                    }
                }

                LinkListToSetup(strList, setupId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Loads the setup's "[Manual]" list, taking the first matching row only, and restores each
        /// node's Id from the brackets. For "E:[42]Frame.N1.X", startIndex is 3 and endIndex is 5,
        /// so the Id is "42" and the value is "Frame.N1.X". Entries without both brackets fall back
        /// to stripping the "E:" or "R:" prefix. The lists are left untouched when no row matches,
        /// and the method does not link anything to the setup.
        /// </summary>
        public static void LoadManualList(string setupId, List<StringValue> ExcitationNodesList, List<StringValue> ResponseNodesList)
        {
            try
            {
                // The reserved name is a fixed constant written into the SQL as a quoted literal.
                // Only the setup id is bound as a parameter.
                var strSqlQuery = string.Format(@"SELECT {0}, {1}, {2} FROM {3} WHERE {0}='{4}' AND {1}=@{1}", Database.PointsColumns._Name, Database.PointsColumns._SetupId, Database.PointsColumns._Dofs, Database.Table.Points, manualListName);
                var strDbFullFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (strDbFullFileName == "")
                    return;

                using (var conn = new SQLiteConnection(Common.DBH.CreateSqliteConnectionString(strDbFullFileName, true, true, 4096, 10000, 3), true))
                {
                    conn.Open();
                    using (var da = new SQLiteDataAdapter(strSqlQuery, conn))
                    {
                        da.SelectCommand.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._SetupId, setupId));
                        DataSet dataSet = new DataSet();
                        System.Data.DataTable dt = new System.Data.DataTable();

                        dataSet.Reset();
                        da.Fill(dataSet);
                        dt = dataSet.Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            var managedSqLiteDofs = new CManagedSqLiteDofs();
                            CManagedSqLiteDof managedSqLiteDof = null;
                            managedSqLiteDofs.Deserialize((byte[])dt.Rows[0].ItemArray.ElementAt(2));
                            ExcitationNodesList.Clear();
                            ResponseNodesList.Clear();
                            for (int i = 0; i < managedSqLiteDofs.Items.Count; i++)
                            {
                                managedSqLiteDof = managedSqLiteDofs.Items[i];
                                if (managedSqLiteDof != null)
                                {
                                    if (managedSqLiteDof.Dof.Substring(0, 2) == "E:")
                                    {
                                        if (managedSqLiteDof.Dof.Contains("[") && managedSqLiteDof.Dof.Contains("]"))
                                        {
                                            var startIndex = managedSqLiteDof.Dof.IndexOf("[") + 1;
                                            var endIndex = managedSqLiteDof.Dof.IndexOf("]");
                                            // IndexOf finds the first "[" and the first "]", so a
                                            // value that itself contains brackets is split at
                                            // those first ones.
                                            var nodeId = managedSqLiteDof.Dof.Substring(startIndex, endIndex - startIndex);
                                            var node = new StringValue(managedSqLiteDof.Dof.Substring(endIndex + 1));
                                            node.Id = nodeId;
                                            ExcitationNodesList.Add(node);
                                        }
                                        else
                                        {
                                            ExcitationNodesList.Add(new StringValue(managedSqLiteDof.Dof.Substring(2)));
                                        }
                                    }
                                    if (managedSqLiteDof.Dof.Substring(0, 2) == "R:")
                                    {
                                        if (managedSqLiteDof.Dof.Contains("[") && managedSqLiteDof.Dof.Contains("]"))
                                        {
                                            var startIndex = managedSqLiteDof.Dof.IndexOf("[") + 1;
                                            var endIndex = managedSqLiteDof.Dof.IndexOf("]");
                                            var nodeId = managedSqLiteDof.Dof.Substring(startIndex, endIndex - startIndex);
                                            var node = new StringValue(managedSqLiteDof.Dof.Substring(endIndex + 1));
                                            node.Id = nodeId;
                                            ResponseNodesList.Add(node);
                                        }
                                        else
                                        {
                                            ResponseNodesList.Add(new StringValue(managedSqLiteDof.Dof.Substring(2)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes strOldList.Value as the new _Name of the row whose Id is strOldList.Id. The
        /// caller must put the new name in Value before calling.
        /// </summary>
        public static void RenameList(StringValue strOldList)
        {
            try
            {
                var strFileName = Common.DBH.GetDatabaseFilenameFromReferenceDB();
                if (string.IsNullOrWhiteSpace(strFileName)) return;
                var dbString = Common.DBH.CreateSqliteConnectionString(strFileName, true, true, 4096, 10000, 3);

                // open connection with SQLite database file
                using (var conn = new SQLiteConnection(dbString, true))
                {
                    conn.Open();

                    // begin SQLite transaction 
                    using (var tr = conn.BeginTransaction())
                    {
                        // prepare SQLite query 
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = updateQueryName;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Name, strOldList.Value));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.PointsColumns._Id, strOldList.Id));
                            cmd.ExecuteNonQuery();
                            cmd.Transaction = tr;

                            tr.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Fallback name for SaveList when no name is given, and the second lookup in ActiveList.
        /// </summary>
        private static readonly string gstrDefaultList = "NodeList";
        /// <summary>
        /// Reserved name for the per-setup manual list: InitLists hides it, and SaveManualList,
        /// DeleteManualList and LoadManualList find it by this name.
        /// </summary>
        private static readonly string manualListName = "[Manual]";
        /// <summary>
        /// The query texts are built once from the Database column names. Each parameter is named
        /// "@" plus its column, which is how every caller names the SQLiteParameter it adds.
        /// </summary>
        private static string insertQueryList = $"INSERT INTO {Database.Table.Points} ({Database.PointsColumns._VersionNumber}, {Database.PointsColumns._Id}, {Database.PointsColumns._Name}, {Database.PointsColumns._SetupId}, {Database.PointsColumns._Dofs}) VALUES (@{Database.PointsColumns._VersionNumber}, @{Database.PointsColumns._Id}, @{Database.PointsColumns._Name}, @{Database.PointsColumns._SetupId}, @{Database.PointsColumns._Dofs})";
        private static string deleteQueryPoints = $"DELETE FROM {Database.Table.Points} WHERE {Database.PointsColumns._Id}=@{Database.PointsColumns._Id}";
        private static string deleteQueryManualPoints = $"DELETE FROM {Database.Table.Points} WHERE {Database.PointsColumns._Name}=@{Database.PointsColumns._Name} AND {Database.PointsColumns._SetupId}=@{Database.PointsColumns._SetupId}";
        /// <summary>
        /// Has no row limit: every Impacts row with the setup id gets the same _ListId.
        /// </summary>
        private static string updateQueryImpacts = $"UPDATE {Database.Table.Impacts} SET {Database.ImpactsColumns._ListId} = @{Database.ImpactsColumns._ListId} WHERE {Database.ImpactsColumns._SetupId} = @{Database.ImpactsColumns._SetupId}";
        private static string updateQueryDofs = $"UPDATE {Database.Table.Points} SET {Database.PointsColumns._Dofs} = @{Database.PointsColumns._Dofs} WHERE {Database.PointsColumns._Id} = @{Database.PointsColumns._Id}";
        private static string updateQueryName = $"UPDATE {Database.Table.Points} SET {Database.PointsColumns._Name} = @{Database.PointsColumns._Name} where {Database.PointsColumns._Id} = @{Database.PointsColumns._Id}";
    }
}
