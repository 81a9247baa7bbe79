/*
 * Runs SQL against the reference database and against project databases for geometry records. The
 * reference queries return the geometries flagged selected, as (project file, geometry id) pairs,
 * or those flagged checked, as bare ids. CreateInsertOrUpdateGeometryCommand fills and executes a
 * caller-supplied command that either inserts a new geometry with default values or overwrites an
 * existing one by id. GetGeometryBelongingToModes reads a mode's shapes from a project database
 * and maps their component names to geometry ids. It keeps only the checked ones through
 * GetCheckedGeometries, then picks one geometry whose nodes cover every node the mode uses.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using lorbeVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace pelsaVio
{
    public class QueriesForGeometries
    {
        // Geometries
        private static readonly string SelectQuerySelectedGeometries = $"SELECT {Table.Projects}.{ReferenceProjectsColumns._FullPathName}, {Table.Geometries}.{ReferenceGeometriesColumns._Id} FROM {Table.Projects}, {Table.Geometries} WHERE {Table.Geometries}.{ReferenceGeometriesColumns._IsSelected} = '1' AND {Table.Geometries}.{ReferenceGeometriesColumns._ProjectId} = {Table.Projects}.{ReferenceProjectsColumns._Id}";
        private static readonly string SelectQueryCheckedGeometries = $"SELECT {Table.Geometries}.{ReferenceGeometriesColumns._Id} FROM {Table.Geometries} WHERE {Table.Geometries}.{ReferenceGeometriesColumns._IsChecked} = '1'";
        /// <summary>
        /// Parameter names equal the column names prefixed with '@', which is how the command
        /// builder below binds each value.
        /// </summary>
        private static readonly string InsertQueryGeometry = $"INSERT INTO {Table.Geometries} ({GeometriesColumns._VersionNumber}, {GeometriesColumns._Id}, {GeometriesColumns._ProjectId}, {GeometriesColumns._Name}, {GeometriesColumns._CoordinateType}, {GeometriesColumns._Flags}, {GeometriesColumns._NameId}) VALUES (@{GeometriesColumns._VersionNumber}, @{GeometriesColumns._Id}, @{GeometriesColumns._ProjectId}, @{GeometriesColumns._Name}, @{GeometriesColumns._CoordinateType}, @{GeometriesColumns._Flags}, @{GeometriesColumns._NameId})";
        /// <summary>
        /// Matches on Id, so every other listed column of that row is overwritten with the supplied
        /// values.
        /// </summary>
        private static readonly string UpdateQueryGeometry = $"UPDATE {Table.Geometries} SET {GeometriesColumns._VersionNumber}=@{GeometriesColumns._VersionNumber}, {GeometriesColumns._ProjectId}=@{GeometriesColumns._ProjectId}, {GeometriesColumns._Name}=@{GeometriesColumns._Name}, {GeometriesColumns._CoordinateType}=@{GeometriesColumns._CoordinateType}, {GeometriesColumns._Flags}=@{GeometriesColumns._Flags}, {GeometriesColumns._NameId}=@{GeometriesColumns._NameId} WHERE {GeometriesColumns._Id}=@{GeometriesColumns._Id}";

        /// <summary>
        /// Binds the parameters and executes at once on the command's existing connection. The
        /// parameters are appended to whatever the command already holds. Returns false, after
        /// logging, if building or executing throws.
        /// </summary>
        public static bool CreateInsertOrUpdateGeometryCommand(string projectId, CNetGeometry geometry, SQLiteCommand command)
        {
            try
            {
                // Only a new geometry that is not deleted is inserted. A new but deleted one, like
                // any existing one, takes the update path, and an UPDATE changes no row when its
                // id is absent.
                if ((geometry.IsNew) && (!geometry.Deleted))
                {
                    // Insert
                    command.CommandText = InsertQueryGeometry;
                    // Inserts ignore the geometry's own flags, name id and coordinate type and use
                    // fixed defaults instead.
                    command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Flags.ToString(), ProjectBrowserHelper.FlagsDefaultValue));
                    command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._NameId.ToString(), 3));
                    command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._CoordinateType.ToString(), 1401));
                }
                else
                {
                    // Update
                    command.CommandText = UpdateQueryGeometry;
                    command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Flags.ToString(), geometry.Flags));
                    command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._NameId.ToString(), geometry.NameId));
                    command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._CoordinateType.ToString(), (int)geometry.CoordinateType));
                }
                // These four values are bound for both statements.
                command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._VersionNumber.ToString(), geometry.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._Id.ToString(), geometry.Id));
                command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._ProjectId.ToString(), projectId));
                command.Parameters.Add(new SQLiteParameter("@" + GeometriesColumns._Name.ToString(), geometry.Name));
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                return false;
            }
        }

        /// <summary>
        /// Returns a collection holding exactly one (dbFilename, geometry id) entry. It returns
        /// null when the mode has no shapes, no component resolves to an eligible geometry, no
        /// candidate covers the mode's nodes, or an exception is thrown.
        /// </summary>
        public static CNetSqLiteCollection GetGeometryBelongingToModes(string modeId, string dbFilename, string currentGeometryId, bool ignoreChecked = false)
        {
            try
            {
                CNetSqLiteCollection geometries = new CNetSqLiteCollection();
                var modesDbConnectionString = DBH.CreateSqliteConnectionString(dbFilename, true, true, 4096, 10000, 3);
                List<string> geoList = new List<string>();
                List<string> ffList = new List<string>();
                // Single quotes in the id are doubled so the value stays inside its SQL literal; a
                // null modeId yields an empty literal.
                var queryMode = $"SELECT {ShapesColumns._Component.ToString()}, {ShapesColumns._Node.ToString()} from {Table.Shapes.ToString()} WHERE {ShapesColumns._ModeId.ToString()} = '{modeId?.Replace("'", "''")}'";
                using (DataTable modesTable = DBH.GetDataTable(queryMode, modesDbConnectionString))
                {
                    if ((modesTable != null) && (modesTable.Rows != null) && (modesTable.Rows.Count > 0))
                    {
                        foreach (DataRow row in modesTable.Rows)
                        {
                            // Component names go into geoList and node names into ffList, each
                            // without duplicates and in first-seen order.
                            var id1 = row[ShapesColumns._Component.ToString()].ToString();
                            if (!geoList.Contains(id1))
                            {
                                geoList.Add(id1);
                            }
                            var id2 = row[ShapesColumns._Node.ToString()].ToString();
                            if (!ffList.Contains(id2))
                            {
                                ffList.Add(id2);
                            }
                        }
                    }
                    else
                    {
                        Logger.Info($"Empty result ({queryMode})");
                    }
                }

                // A mode without shapes cannot be matched to any geometry.
                if (geoList.Count <= 0)
                    return null;

                string selectQueryGeometriesOfMode = string.Empty;
                // Builds one LIKE term per component name, joined by OR. Example: names Wing and
                // Tail give a WHERE clause of name like 'Wing' OR name like 'Tail'. Without
                // wildcards, LIKE acts as a comparison that SQLite treats case-insensitively for
                // ASCII letters.
                if (geoList.Count == 1)
                {
                    selectQueryGeometriesOfMode = $"SELECT {ComponentsColumns._Id.ToString()} from {Table.Components.ToString()} WHERE {ComponentsColumns._Name.ToString()} like '{geoList[0].Replace("'", "''")}'";
                }
                else
                {
                    foreach (var id in geoList)
                    {
                        if (string.IsNullOrWhiteSpace(selectQueryGeometriesOfMode))
                        {
                            selectQueryGeometriesOfMode = $"SELECT {ComponentsColumns._Id.ToString()} from {Table.Components.ToString()} WHERE {ComponentsColumns._Name.ToString()} like '{id.Replace("'", "''")}'";
                        }
                        else
                        {
                            selectQueryGeometriesOfMode += $" OR {ComponentsColumns._Name.ToString()} like '{id.Replace("'", "''")}'";
                        }
                    }
                }

                List<string> geometriesIds = new List<string>();
                // Checked ids come from the reference database, not the project database. If that
                // lookup fails it returns null; with ignoreChecked false, the Contains call on
                // that null then ends in the catch, which returns null.
                List<string> checkedGeometriesIds = GetCheckedGeometries();
  
                using (DataTable modesTable = DBH.GetDataTable(selectQueryGeometriesOfMode, modesDbConnectionString))
                {
                    if ((modesTable != null) && (modesTable.Rows != null) && (modesTable.Rows.Count > 0))
                    {
                        foreach (DataRow row in modesTable.Rows)
                        {
                            var id = row[ComponentsColumns._Id.ToString()].ToString();
                            // With ignoreChecked, every resolved id is a candidate. Otherwise only
                            // ids that are also checked in the reference database are kept.
                            if (ignoreChecked)
                            {
                                if (!geometriesIds.Contains(id))
                                {
                                    geometriesIds.Add(id);
                                }
                            }
                            else 
                            {
                                if ((!geometriesIds.Contains(id)) && checkedGeometriesIds.Contains(id))
                                {
                                    geometriesIds.Add(id);
                                }
                            }
                        }
                    }
                    else
                    {
                        Logger.Info($"Empty result ({selectQueryGeometriesOfMode})");
                    }
                }

                if (geometriesIds.Count <= 0)
                    return null;

                // A single candidate is returned without checking its nodes.
                if (geometriesIds.Count == 1)
                {
                    geometries.Add(dbFilename, geometriesIds[0]);
                    return geometries;
                }
                else if(geometriesIds.Count > 1)
                {
                    // Check if the current geometry is specified and it is in the list
                    if (!string.IsNullOrWhiteSpace(currentGeometryId) && geometriesIds.Contains(currentGeometryId))
                    {
                        // If so, move it in the first element of the list
                        geometriesIds.Remove(currentGeometryId);
                        // The loop returns the first match, so moving the current geometry to the
                        // front makes it win whenever it covers the mode's nodes.
                        geometriesIds.Insert(0, currentGeometryId);
                    }

                    // if more than 1, check which one of selected contains all the nodes selected by modes
                    foreach (var id in geometriesIds)
                    {
                        List<string> geoNodesList = new List<string>();
                        // Reads the node names of this candidate geometry from the same project
                        // database.
                        string queryGeoNodes = $"SELECT {NodesColumns._Name.ToString()} from {Table.Nodes.ToString()} WHERE {NodesColumns._GeometryId.ToString()} = '{id.Replace("'", "''")}'";
                        using (DataTable geoNodesTable = DBH.GetDataTable(queryGeoNodes, modesDbConnectionString))
                        {
                            if ((geoNodesTable != null) && (geoNodesTable.Rows != null) && (geoNodesTable.Rows.Count > 0))
                            {
                                foreach (DataRow row in geoNodesTable.Rows)
                                {
                                    var nodeId = row[NodesColumns._Name.ToString()].ToString();
                                    geoNodesList.Add(nodeId);
                                }
                            }
                            else
                            {
                                Logger.Info($"Empty result ({queryGeoNodes})");
                            }
                        }

                        // Accepts the candidate when every mode node name appears among its node
                        // names; the count test is a quick reject. ffList is already distinct, so
                        // the Intersect count equals ffList.Count exactly when all of its names
                        // are present. Example: mode nodes {1, 2} against geometry nodes {1, 2, 3}
                        // give 2 of 2 and match; against {1, 3} they give 1, and the next
                        // candidate is tried.
                        if ((ffList.Count <= geoNodesList.Count) && (ffList.Intersect(geoNodesList).Count() == ffList.Count))
                        {
                            geometries.Add(dbFilename, id);
                            return geometries;
                        }
                    }
                }
                // Reached when several candidates exist but none covers all of the mode's nodes.
                return null;
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                return null;
            }
        }

        /// <summary>
        /// Returns every selected geometry as a (project path, geometry id) pair. It returns an
        /// empty collection when none are selected, and null only if an exception is thrown.
        /// </summary>
        public static CNetSqLiteCollection GetSelectedGeometries()
        {
            try
            {
                CNetSqLiteCollection geometries = new CNetSqLiteCollection();
                string referencesDbConnectionString = DBH.GetReferenceDatabaseConnectionString();

                using (DataTable geoProjectsTable = DBH.GetDataTable(SelectQuerySelectedGeometries, referencesDbConnectionString))
                {
                    if ((geoProjectsTable == null) || (geoProjectsTable.Rows == null) || (geoProjectsTable.Rows.Count == 0))
                    {
                        Logger.Info($"Empty result ({SelectQuerySelectedGeometries})");                        
                        return geometries;
                    }

                    foreach (DataRow row in geoProjectsTable.Rows)
                    {
                        var dbFilename = row[ReferenceProjectsColumns._FullPathName.ToString()].ToString();
                        var geoId = row[ReferenceGeometriesColumns._Id.ToString()].ToString();
                        geometries.Add(dbFilename, geoId);
                    }
                }

                return geometries;
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                return null;
            }
        }

        /// <summary>
        /// Returns the ids of all checked geometries, with no filter by project. The list is empty
        /// when none are checked, and null is returned on an exception.
        /// </summary>
        public static List<string> GetCheckedGeometries()
        {
            try
            {
                List<string> geometries = new List<string>();
                string referencesDbConnectionString = DBH.GetReferenceDatabaseConnectionString();

                using (DataTable geoTable = DBH.GetDataTable(SelectQueryCheckedGeometries, referencesDbConnectionString))
                {
                    if ((geoTable == null) || (geoTable.Rows == null) || (geoTable.Rows.Count == 0))
                    {
                        Logger.Info($"Empty result ({SelectQueryCheckedGeometries})");
                        return geometries;
                    }

                    foreach (DataRow row in geoTable.Rows)
                    {
                        var geoId = row[ReferenceGeometriesColumns._Id.ToString()].ToString();
                        geometries.Add(geoId);
                    }
                }

                return geometries;
            }

            catch (Exception exc)
            {
                Logger.Error(exc);
                return null;
            }
        }
    }
}
