/*
 * Writes edited geometry data from memory into an SQLite working database inside one transaction.
 * SaveGeometryDataInWorkingDb walks each geometry, then its components, then each component's
 * nodes, lines and triangles. For every item whose Modified flag is set, it hands one shared
 * SQLiteCommand to a per-type helper. Each helper clears the command's parameters and picks the
 * INSERT text for a new, undeleted item or the UPDATE text otherwise, then binds values and runs
 * the statement. Any helper failure ends the save with false and no commit. After a successful
 * commit, queued callbacks reset IsNew and Modified on every item that was written.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using lorbeVio;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace pelsaVio
{
    /// <summary>
    /// Holds the SQL text for the components, nodes, lines and triangles tables, plus the save
    /// routine that chooses and runs it. Every placeholder is named as its column constant with an
    /// "@" prefix, so each helper binds parameters with "@" + the same constant.
    /// </summary>
    public static class SQLiteQueriesGeometryEditor
    {
        /// <summary>
        /// Delete statements keyed on the row Id alone; a caller binds a single "@" + _Id
        /// parameter. Being internal, they can be run from elsewhere in the assembly with their own
        /// command.
        /// </summary>
        internal static readonly string DeleteQueryComponent =
            $"DELETE FROM {Table.Components} WHERE {ComponentsColumns._Id}=@{ComponentsColumns._Id}";

        internal static readonly string DeleteQueryNodes =
            $"DELETE FROM {Table.Nodes} WHERE {NodesColumns._Id}=@{NodesColumns._Id}";

        internal static readonly string DeleteQueryLines =
            $"DELETE FROM {Table.Lines} WHERE {LinesColumns._Id}=@{LinesColumns._Id}";

        internal static readonly string DeleteQueryTriangles =
            $"DELETE FROM {Table.Triangles} WHERE {TrianglesColumns._Id}=@{TrianglesColumns._Id}";

        /// <summary>
        /// The column list and the VALUES list must keep the same columns. A column added here also
        /// needs a binding in CreateInsertOrUpdateComponentCommand, because ExecuteNonQuery throws
        /// when a placeholder has no bound parameter.
        /// </summary>
        private static readonly string InsertQueryComponent =
            $"INSERT INTO {Table.Components} ({ComponentsColumns._VersionNumber}, {ComponentsColumns._Id}, " +
            $"{ComponentsColumns._GeometryId}, {ComponentsColumns._Name}, {ComponentsColumns._Visibility}, " +
            $"{ComponentsColumns._ColorIndex}, {ComponentsColumns._ShowLabel}, {ComponentsColumns._X}, " +
            $"{ComponentsColumns._Y}, {ComponentsColumns._Z}, {ComponentsColumns._RotX}, " +
            $"{ComponentsColumns._RotY}, {ComponentsColumns._RotZ}, {ComponentsColumns._CoordinateType}, " +
            $"{ComponentsColumns._Flags}) " +
            $"VALUES (@{ComponentsColumns._VersionNumber}, @{ComponentsColumns._Id}, @{ComponentsColumns._GeometryId}, " +
            $"@{ComponentsColumns._Name}, @{ComponentsColumns._Visibility}, @{ComponentsColumns._ColorIndex}, " +
            $"@{ComponentsColumns._ShowLabel}, @{ComponentsColumns._X}, @{ComponentsColumns._Y}, @{ComponentsColumns._Z}, " +
            $"@{ComponentsColumns._RotX}, @{ComponentsColumns._RotY}, @{ComponentsColumns._RotZ}, " +
            $"@{ComponentsColumns._CoordinateType}, @{ComponentsColumns._Flags})";

        /// <summary>
        /// Sets every column except Id, which appears only in WHERE, so an update never changes a
        /// row's key. An Id with no matching row updates nothing and raises no error.
        /// </summary>
        private static readonly string UpdateQueryComponent =
            $"UPDATE {Table.Components} SET {ComponentsColumns._VersionNumber}=@{ComponentsColumns._VersionNumber}, " +
            $"{ComponentsColumns._GeometryId}=@{ComponentsColumns._GeometryId}, " +
            $"{ComponentsColumns._Name}=@{ComponentsColumns._Name}, {ComponentsColumns._Visibility}=@{ComponentsColumns._Visibility}, " +
            $"{ComponentsColumns._ColorIndex}=@{ComponentsColumns._ColorIndex}, " +
            $"{ComponentsColumns._ShowLabel}=@{ComponentsColumns._ShowLabel}, {ComponentsColumns._X}=@{ComponentsColumns._X}, " +
            $"{ComponentsColumns._Y}=@{ComponentsColumns._Y}, {ComponentsColumns._Z}=@{ComponentsColumns._Z}, " +
            $"{ComponentsColumns._RotX}=@{ComponentsColumns._RotX}, {ComponentsColumns._RotY}=@{ComponentsColumns._RotY}, " +
            $"{ComponentsColumns._RotZ}=@{ComponentsColumns._RotZ}, {ComponentsColumns._CoordinateType}=@{ComponentsColumns._CoordinateType}, " +
            $"{ComponentsColumns._Flags}=@{ComponentsColumns._Flags} " +
            $"WHERE {ComponentsColumns._Id}=@{ComponentsColumns._Id}";

        /// <summary>
        /// Besides its own values, each node row carries both the owning geometry Id and the owning
        /// component Id, which the save loop passes in from the enclosing objects.
        /// </summary>
        private static readonly string InsertQueryNodes =
            $"INSERT INTO {Table.Nodes} ({NodesColumns._VersionNumber}, {NodesColumns._Id}, {NodesColumns._GeometryId}, " +
            $"{NodesColumns._ComponentId}, {NodesColumns._Name}, {NodesColumns._X}, {NodesColumns._Y}, {NodesColumns._Z}, " +
            $"{NodesColumns._RotX}, {NodesColumns._RotY}, {NodesColumns._RotZ}, {NodesColumns._ColorIndex}, " +
            $"{NodesColumns._Highlight}, {NodesColumns._Slavenode}, {NodesColumns._MasterNode1}, {NodesColumns._MasterNode2}, " +
            $"{NodesColumns._Flags}) " +
            $"VALUES (@{NodesColumns._VersionNumber}, @{NodesColumns._Id}, @{NodesColumns._GeometryId}, " +
            $"@{NodesColumns._ComponentId}, @{NodesColumns._Name}, @{NodesColumns._X}, " +
            $"@{NodesColumns._Y}, @{NodesColumns._Z}, @{NodesColumns._RotX}, @{NodesColumns._RotY}, " +
            $"@{NodesColumns._RotZ}, @{NodesColumns._ColorIndex}, @{NodesColumns._Highlight}, " +
            $"@{NodesColumns._Slavenode}, @{NodesColumns._MasterNode1}, @{NodesColumns._MasterNode2}, @{NodesColumns._Flags})";

        private static readonly string UpdateQueryNodes =
            $"UPDATE {Table.Nodes} SET {NodesColumns._VersionNumber}=@{NodesColumns._VersionNumber}, {NodesColumns._GeometryId}=@{NodesColumns._GeometryId}, " +
            $"{NodesColumns._ComponentId}=@{NodesColumns._ComponentId}, " +
            $"{NodesColumns._Name}=@{NodesColumns._Name}, {NodesColumns._X}=@{NodesColumns._X}, {NodesColumns._Y}=@{NodesColumns._Y}, " +
            $"{NodesColumns._Z}=@{NodesColumns._Z}, {NodesColumns._RotX}=@{NodesColumns._RotX}, {NodesColumns._RotY}=@{NodesColumns._RotY}, " +
            $"{NodesColumns._RotZ}=@{NodesColumns._RotZ}, {NodesColumns._ColorIndex}=@{NodesColumns._ColorIndex}, " +
            $"{NodesColumns._Highlight}=@{NodesColumns._Highlight}, {NodesColumns._Slavenode}=@{NodesColumns._Slavenode}, " +
            $"{NodesColumns._MasterNode1}=@{NodesColumns._MasterNode1}, {NodesColumns._MasterNode2}=@{NodesColumns._MasterNode2}, " +
            $"{NodesColumns._Flags}=@{NodesColumns._Flags}" +
            $" WHERE {NodesColumns._Id}=@{NodesColumns._Id}";

        /// <summary>
        /// A line row stores its two node references plus the geometry and component Ids it belongs
        /// to; the UPDATE below rewrites all of them by Id.
        /// </summary>
        private static readonly string InsertQueryLines =
            $"INSERT INTO {Table.Lines} ({LinesColumns._VersionNumber}, {LinesColumns._Id}, {LinesColumns._GeometryId}, " +
            $"{LinesColumns._ComponentId}, {LinesColumns._Node1}, {LinesColumns._Node2}, {LinesColumns._Visibility}, " +
            $"{LinesColumns._ColorIndex}, {LinesColumns._Flags}) " +
            $"VALUES (@{LinesColumns._VersionNumber}, @{LinesColumns._Id}, @{LinesColumns._GeometryId}, " +
            $"@{LinesColumns._ComponentId}, @{LinesColumns._Node1}, " +
            $"@{LinesColumns._Node2}, @{LinesColumns._Visibility}, @{LinesColumns._ColorIndex}, @{LinesColumns._Flags})";

        private static readonly string UpdateQueryLines =
            $"UPDATE {Table.Lines} SET {LinesColumns._VersionNumber}=@{LinesColumns._VersionNumber}, {LinesColumns._GeometryId}=@{LinesColumns._GeometryId}, {LinesColumns._ComponentId}=@{LinesColumns._ComponentId}, " +
            $"{LinesColumns._Node1}=@{LinesColumns._Node1}, {LinesColumns._Node2}=@{LinesColumns._Node2}, " +
            $"{LinesColumns._Visibility}=@{LinesColumns._Visibility}, {LinesColumns._ColorIndex}=@{LinesColumns._ColorIndex}, {LinesColumns._Flags}=@{LinesColumns._Flags}" +
            $" WHERE {LinesColumns._Id}=@{LinesColumns._Id}";

        /// <summary>
        /// Same shape as the line insert, with a third node reference.
        /// </summary>
        private static readonly string InsertQueryTriangles =
            $"INSERT INTO {Table.Triangles} ({TrianglesColumns._VersionNumber}, {TrianglesColumns._Id}, {TrianglesColumns._GeometryId}, {TrianglesColumns._ComponentId}, {TrianglesColumns._Node1}, " +
            $"{TrianglesColumns._Node2}, {TrianglesColumns._Node3}, {TrianglesColumns._Visibility}, " +
            $"{TrianglesColumns._ColorIndex}, {TrianglesColumns._Flags}) " +
            $"VALUES (@{TrianglesColumns._VersionNumber}, @{TrianglesColumns._Id}, @{TrianglesColumns._GeometryId}, @{TrianglesColumns._ComponentId}, @{TrianglesColumns._Node1}, " +
            $"@{TrianglesColumns._Node2}, @{TrianglesColumns._Node3}, @{TrianglesColumns._Visibility}, " +
            $"@{TrianglesColumns._ColorIndex}, @{TrianglesColumns._Flags})";

        private static readonly string UpdateQueryTriangles =
            $"UPDATE {Table.Triangles} SET {TrianglesColumns._VersionNumber}=@{TrianglesColumns._VersionNumber}, {TrianglesColumns._GeometryId}=@{TrianglesColumns._GeometryId}, {TrianglesColumns._ComponentId}=@{TrianglesColumns._ComponentId}, " +
            $"{TrianglesColumns._Node1}=@{TrianglesColumns._Node1}, {TrianglesColumns._Node2}=@{TrianglesColumns._Node2}, " +
            $"{TrianglesColumns._Node3}=@{TrianglesColumns._Node3}, {TrianglesColumns._Visibility}=@{TrianglesColumns._Visibility}, " +
            $"{TrianglesColumns._ColorIndex}=@{TrianglesColumns._ColorIndex}, {TrianglesColumns._Flags}=@{TrianglesColumns._Flags}" +
            $" WHERE {TrianglesColumns._Id}=@{TrianglesColumns._Id}";

        /// <summary>
        /// Returns true only when every modified item was written and the transaction committed. On
        /// any failure it returns false and logs the error, and no rows from this call remain in
        /// the database. An empty list still opens the file, commits an empty transaction and
        /// returns true.
        /// </summary>
        public static bool SaveGeometryDataInWorkingDb(List<CNetGeometry> geometries, string projectId,
            string fullPathName)
        {
            try
            {
                // A fresh connection is opened and disposed on each call. "foreign keys=true"
                // turns on SQLite's foreign key enforcement for this connection, which SQLite
                // otherwise leaves off per connection.
                using (var dbConnection =
                    new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
                {
                    dbConnection.Open();
                    // Each early "return false" below leaves this using block without Commit.
                    // Disposing an uncommitted transaction rolls back every statement already run
                    // in this call, so a partial save is never kept.
                    using (var transaction = dbConnection.BeginTransaction())
                    {
                        using (var command = dbConnection.CreateCommand())
                        {
                            // The helpers reuse this one command object, so every statement they
                            // run belongs to the same transaction.
                            command.Transaction = transaction;
                            // Callbacks are queued rather than run at once. If a later statement
                            // fails, the in-memory items keep IsNew and Modified, and the next
                            // save attempt writes them again with the same insert-or-update
                            // choice.
                            var savedItems = new List<Action>();
                            // The order puts each geometry row before its components and each
                            // component before its nodes, lines and triangles. This way, any
                            // foreign key from a child row to its parent finds the parent already
                            // written in this transaction.
                            foreach (var geometry in geometries)
                        {
                            // OverallModified is set on the geometry whenever it or any of its
                            // descendants is written; this method never resets it.
                            if (geometry.Modified)
                            {
                                geometry.OverallModified = true;
                                // Clears parameters left by the previous iteration's statement
                                // before the geometry helper receives the same command. The other
                                // helpers clear the parameters themselves.
                                command.Parameters.Clear();
                                if (!QueriesForGeometries.CreateInsertOrUpdateGeometryCommand(
                                        projectId, geometry, command))
                                    return false;
                                // The in-memory flags are cleared only after the transaction
                                // commits.
                                savedItems.Add(() => { geometry.IsNew = false; geometry.Modified = false; });
                            }

                            // The child loops run whether or not the parent was modified. For
                            // example, an unmodified geometry with one moved node produces a
                            // single node UPDATE, and OverallModified still becomes true.
                            foreach (var component in geometry.Components)
                            {
                                if (component.Modified)
                                {
                                    geometry.OverallModified = true;
                                    if (!CreateInsertOrUpdateComponentCommand(
                                        component, command, geometry.Id)) return false;
                                    savedItems.Add(() => { component.IsNew = false; component.Modified = false; });
                                }

                                // Nodes of a component are written before its lines and triangles,
                                // which hold node references.
                                foreach (var node in component.Nodes)
                                {
                                    if (!node.Modified) continue;

                                    geometry.OverallModified = true;
                                    if (!CreateInsertOrUpdateNodeCommand(
                                        node, command, geometry.Id, component.Id)) return false;
                                    savedItems.Add(() => { node.IsNew = false; node.Modified = false; });
                                }

                                foreach (var line in component.Lines)
                                {
                                    if (line.Modified)
                                    {
                                        geometry.OverallModified = true;
                                        if (!CreateInsertOrUpdateLineCommand(
                                            line, command, geometry.Id, component.Id)) return false;
                                        savedItems.Add(() => { line.IsNew = false; line.Modified = false; });
                                    }
                                }

                                foreach (var triangle in component.Triangles)
                                {
                                    if (!triangle.Modified) continue;

                                    geometry.OverallModified = true;
                                    if (!CreateInsertOrUpdateTriangleCommand(
                                        triangle, command, geometry.Id, component.Id)) return false;
                                    savedItems.Add(() => { triangle.IsNew = false; triangle.Modified = false; });
                                }
                            }
                        }

                        // If Commit throws, the outer catch logs the error and returns false, and
                        // the queued callbacks never run.
                        transaction.Commit();
                        // In C# each foreach iteration has its own loop variable, so every queued
                        // lambda clears the flags of the item captured when it was added.
                        foreach (var markSaved in savedItems) markSaved();
                        return true; } }
                }
            }
            catch (Exception exception)
            {
                // This catches exceptions from opening the connection, starting the transaction,
                // the geometry helper or Commit. The per-type helpers catch and log their own
                // exceptions and report them as false.
                Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Binds one component row and executes it on the shared command, returning true once the
        /// statement has run. For an insert, Flags comes from
        /// ProjectBrowserHelper.FlagsDefaultValue instead of component.Flags; an update writes the
        /// component's own Flags.
        /// </summary>
        private static bool CreateInsertOrUpdateComponentCommand(CNetComponent component,
            SQLiteCommand command, string geometryId)
        {
            try
            {
                // Removes bindings from the previous statement so that no parameter is added twice
                // under the same name.
                command.Parameters.Clear();
                // A component that is new and not deleted is inserted. Every other case, including
                // an existing component or a new one flagged Deleted, takes the UPDATE keyed on
                // Id.
                if (component.IsNew && !component.Deleted)
                {
                    command.CommandText = InsertQueryComponent;
                    command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                }
                else
                {
                    command.CommandText = UpdateQueryComponent;
                    command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Flags, component.Flags));
                }

                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._VersionNumber,
                    component.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Id,
                    component.Id));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._GeometryId,
                    geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Name,
                    component.Name));
                // Visibility is stored as the inverse of Hide. For example, Hide=true gives
                // !true=false, which binds as 0, and Hide=false binds as 1.
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Visibility,
                    Convert.ToInt32(!component.Hide)));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._ColorIndex,
                    component.ColorIndex));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._ShowLabel,
                    Convert.ToInt32(component.ShowLabel)));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._X,
                    component.X));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Y,
                    component.Y));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._Z,
                    component.Z));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._RotX,
                    component.RotationX));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._RotY,
                    component.RotationY));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._RotZ,
                    component.RotationZ));
                // The enum is stored as its underlying integer value, so reading it back needs the
                // same cast the other way.
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns._CoordinateType,
                    (int)component.CoordinateType));

                // The affected-row count is not checked, so an UPDATE whose Id matches no row
                // still returns true.
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Binds one node row, with the same insert-or-update rule as components. A new node gets
        /// the default Flags and a colour index of "0", while an update writes the node's own Flags
        /// and ColorIndex.
        /// </summary>
        private static bool CreateInsertOrUpdateNodeCommand(CNetNode node,
            SQLiteCommand command, string geometryId, string componentId)
        {
            try
            {
                command.Parameters.Clear();
                if (node.IsNew && !node.Deleted)
                {
                    command.CommandText = InsertQueryNodes;
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                    // This binds the text "0" rather than a number. How it is stored depends on
                    // the column's declared type under SQLite type affinity.
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._ColorIndex, "0"));
                }
                else
                {
                    command.CommandText = UpdateQueryNodes;
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Flags,
                        node.Flags));
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._ColorIndex, node.ColorIndex));
                }

                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._VersionNumber,
                    node.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Id,
                    node.Id));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._GeometryId,
                    geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._ComponentId,
                    componentId));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Name,
                    node.Name));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._X,
                    node.X));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Y,
                    node.Y));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Z,
                    node.Z));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._RotX,
                    node.RotationX));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._RotY,
                    node.RotationY));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._RotZ,
                    node.RotationZ));
                // The Highlight and SlaveNode booleans are stored as 1 or 0. The two master node
                // values are bound unchanged.
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Highlight,
                    Convert.ToInt32(node.Highlight)));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._Slavenode,
                    Convert.ToInt32(node.SlaveNode)));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._MasterNode1,
                    node.MasterNode1));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns._MasterNode2,
                    node.MasterNode2));

                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Binds one line row. An inserted line always gets visibility 1, the default Flags and
        /// colour index 1, so Visibility, Flags and ColorIndex set on a new line before its first
        /// save are not written. Once saved, the line is no longer new, so later edits go through
        /// the UPDATE with the line's own values.
        /// </summary>
        private static bool CreateInsertOrUpdateLineCommand(CNetLine line,
            SQLiteCommand command, string geometryId, string componentId)
        {
            try
            {
                command.Parameters.Clear();
                // Same insert-or-update rule as for components: only a new, undeleted line is
                // inserted.
                if (line.IsNew && !line.Deleted)
                {
                    command.CommandText = InsertQueryLines;
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._Visibility,
                        1));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._ColorIndex,
                        1));
                }
                else
                {
                    command.CommandText = UpdateQueryLines;
                    // On update, the line's Visibility is converted to an integer before binding.
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._Visibility,
                        Convert.ToInt32(line.Visibility)));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._Flags,
                        line.Flags));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._ColorIndex,
                        line.ColorIndex));
                }

                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._VersionNumber,
                    line.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._Id,
                    line.Id));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._GeometryId,
                       geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._ComponentId,
                    componentId));
                // The node references are bound as the line holds them; nothing here looks them
                // up.
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._Node1,
                    line.Node1));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns._Node2,
                    line.Node2));

                // Runs inside the caller's transaction; until Commit it is visible only on this
                // connection.
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                // Returning false here makes the caller return false at once, which rolls back the
                // whole save.
                Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Binds one triangle row, following the line helper. An insert gets fixed visibility 1,
        /// the default Flags and colour index 1, while an update writes the triangle's own values.
        /// </summary>
        private static bool CreateInsertOrUpdateTriangleCommand(CNetTriangle triangle,
            SQLiteCommand command, string geometryId, string componentId)
        {
            try
            {
                command.Parameters.Clear();
                // Only a triangle that is new and not deleted is inserted; every other case
                // updates by Id.
                if (triangle.IsNew && !triangle.Deleted)
                {
                    command.CommandText = InsertQueryTriangles;
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Visibility,
                        1));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._ColorIndex,
                        1));
                }
                else
                {
                    command.CommandText = UpdateQueryTriangles;
                    // Unlike the line helper, the triangle's Visibility is bound as it stands,
                    // with no integer conversion.
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Visibility,
                        triangle.Visibility));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Flags,
                        triangle.Flags));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._ColorIndex,
                        triangle.ColorIndex));
                }

                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._VersionNumber,
                    triangle.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Id,
                    triangle.Id));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._GeometryId,
                    geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._ComponentId,
                    componentId));
                // The three node references are written as held by the triangle, in the order
                // Node1, Node2, Node3.
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Node1,
                    triangle.Node1));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Node2,
                    triangle.Node2));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns._Node3,
                    triangle.Node3));

                // As in the other helpers, the affected-row count is ignored, so success means
                // only that the statement ran without an exception.
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                // Any binding or execution error is logged here and reported as false, and the
                // caller then abandons the transaction.
                Logger.Error(exception);
                return false;
            }
        }
    }
}
