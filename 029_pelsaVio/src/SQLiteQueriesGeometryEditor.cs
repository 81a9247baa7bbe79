using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using lorbeVio;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace pelsaVio
{
    public static class SQLiteQueriesGeometryEditor
    {
        internal static readonly string DeleteQueryComponent =
            $"DELETE FROM {Table.Components} WHERE {ComponentsColumns.Id}=@{ComponentsColumns.Id}";

        internal static readonly string DeleteQueryNodes =
            $"DELETE FROM {Table.Nodes} WHERE {NodesColumns.Id}=@{NodesColumns.Id}";

        internal static readonly string DeleteQueryLines =
            $"DELETE FROM {Table.Lines} WHERE {LinesColumns.Id}=@{LinesColumns.Id}";

        internal static readonly string DeleteQueryTriangles =
            $"DELETE FROM {Table.Triangles} WHERE {TrianglesColumns.Id}=@{TrianglesColumns.Id}";

        private static readonly string InsertQueryComponent =
            $"INSERT INTO {Table.Components} ({ComponentsColumns.VersionNumber}, {ComponentsColumns.Id}, " +
            $"{ComponentsColumns.GeometryId}, {ComponentsColumns.Name}, {ComponentsColumns.ChildCount}, " +
            $"{ComponentsColumns.ColorIndex}, {ComponentsColumns.ShowLabel}, {ComponentsColumns.X}, " +
            $"{ComponentsColumns.Y}, {ComponentsColumns.Z}, {ComponentsColumns.RotationX}, " +
            $"{ComponentsColumns.RotationY}, {ComponentsColumns.RotationZ}, {ComponentsColumns.CoordinateType}, " +
            $"{ComponentsColumns.Flags}) " +
            $"VALUES (@{ComponentsColumns.VersionNumber}, @{ComponentsColumns.Id}, @{ComponentsColumns.GeometryId}, " +
            $"@{ComponentsColumns.Name}, @{ComponentsColumns.ChildCount}, @{ComponentsColumns.ColorIndex}, " +
            $"@{ComponentsColumns.ShowLabel}, @{ComponentsColumns.X}, @{ComponentsColumns.Y}, @{ComponentsColumns.Z}, " +
            $"@{ComponentsColumns.RotationX}, @{ComponentsColumns.RotationY}, @{ComponentsColumns.RotationZ}, " +
            $"@{ComponentsColumns.CoordinateType}, @{ComponentsColumns.Flags})";

        private static readonly string UpdateQueryComponent =
            $"UPDATE {Table.Components} SET {ComponentsColumns.VersionNumber}=@{ComponentsColumns.VersionNumber}, " +
            $"{ComponentsColumns.GeometryId}=@{ComponentsColumns.GeometryId}, " +
            $"{ComponentsColumns.Name}=@{ComponentsColumns.Name}, {ComponentsColumns.ChildCount}=@{ComponentsColumns.ChildCount}, " +
            $"{ComponentsColumns.ColorIndex}=@{ComponentsColumns.ColorIndex}, " +
            $"{ComponentsColumns.ShowLabel}=@{ComponentsColumns.ShowLabel}, {ComponentsColumns.X}=@{ComponentsColumns.X}, " +
            $"{ComponentsColumns.Y}=@{ComponentsColumns.Y}, {ComponentsColumns.Z}=@{ComponentsColumns.Z}, " +
            $"{ComponentsColumns.RotationX}=@{ComponentsColumns.RotationX}, {ComponentsColumns.RotationY}=@{ComponentsColumns.RotationY}, " +
            $"{ComponentsColumns.RotationZ}=@{ComponentsColumns.RotationZ}, {ComponentsColumns.CoordinateType}=@{ComponentsColumns.CoordinateType}, " +
            $"{ComponentsColumns.Flags}=@{ComponentsColumns.Flags} " +
            $"WHERE {ComponentsColumns.Id}=@{ComponentsColumns.Id}";

        private static readonly string InsertQueryNodes =
            $"INSERT INTO {Table.Nodes} ({NodesColumns.VersionNumber}, {NodesColumns.Id}, {NodesColumns.GeometryId}, " +
            $"{NodesColumns.ComponentId}, {NodesColumns.Name}, {NodesColumns.X}, {NodesColumns.Y}, {NodesColumns.Z}, " +
            $"{NodesColumns.RotationX}, {NodesColumns.RotationY}, {NodesColumns.RotationZ}, {NodesColumns.ColorIndex}, " +
            $"{NodesColumns.Highlight}, {NodesColumns.SlaveNode}, {NodesColumns.MasterNode1}, {NodesColumns.MasterNode2}, " +
            $"{NodesColumns.Flags}) " +
            $"VALUES (@{NodesColumns.VersionNumber}, @{NodesColumns.Id}, @{NodesColumns.GeometryId}, " +
            $"@{NodesColumns.ComponentId}, @{NodesColumns.Name}, @{NodesColumns.X}, " +
            $"@{NodesColumns.Y}, @{NodesColumns.Z}, @{NodesColumns.RotationX}, @{NodesColumns.RotationY}, " +
            $"@{NodesColumns.RotationZ}, @{NodesColumns.ColorIndex}, @{NodesColumns.Highlight}, " +
            $"@{NodesColumns.SlaveNode}, @{NodesColumns.MasterNode1}, @{NodesColumns.MasterNode2}, @{NodesColumns.Flags})";

        private static readonly string UpdateQueryNodes =
            $"UPDATE {Table.Nodes} SET {NodesColumns.VersionNumber}=@{NodesColumns.VersionNumber}, {NodesColumns.GeometryId}=@{NodesColumns.GeometryId}, " +
            $"{NodesColumns.ComponentId}=@{NodesColumns.ComponentId}, " +
            $"{NodesColumns.Name}=@{NodesColumns.Name}, {NodesColumns.X}=@{NodesColumns.X}, {NodesColumns.Y}=@{NodesColumns.Y}, " +
            $"{NodesColumns.Z}=@{NodesColumns.Z}, {NodesColumns.RotationX}=@{NodesColumns.RotationX}, {NodesColumns.RotationY}=@{NodesColumns.RotationY}, " +
            $"{NodesColumns.RotationZ}=@{NodesColumns.RotationZ}, {NodesColumns.ColorIndex}=@{NodesColumns.ColorIndex}, " +
            $"{NodesColumns.Highlight}=@{NodesColumns.Highlight}, {NodesColumns.SlaveNode}=@{NodesColumns.SlaveNode}, " +
            $"{NodesColumns.MasterNode1}=@{NodesColumns.MasterNode1}, {NodesColumns.MasterNode2}=@{NodesColumns.MasterNode2}, " +
            $"{NodesColumns.Flags}=@{NodesColumns.Flags}" +
            $" WHERE {NodesColumns.Id}=@{NodesColumns.Id}";

        private static readonly string InsertQueryLines =
            $"INSERT INTO {Table.Lines} ({LinesColumns.VersionNumber}, {LinesColumns.Id}, {LinesColumns.GeometryId}, " +
            $"{LinesColumns.ComponentId}, {LinesColumns.Node1}, {LinesColumns.Node2}, {LinesColumns.Visibility}, " +
            $"{LinesColumns.ColorIndex}, {LinesColumns.Flags}) " +
            $"VALUES (@{LinesColumns.VersionNumber}, @{LinesColumns.Id}, @{LinesColumns.GeometryId}, " +
            $"@{LinesColumns.ComponentId}, @{LinesColumns.Node1}, " +
            $"@{LinesColumns.Node2}, @{LinesColumns.Visibility}, @{LinesColumns.ColorIndex}, @{LinesColumns.Flags})";

        private static readonly string UpdateQueryLines =
            $"UPDATE {Table.Lines} SET {LinesColumns.VersionNumber}=@{LinesColumns.VersionNumber}, {LinesColumns.GeometryId}=@{LinesColumns.GeometryId}, {LinesColumns.ComponentId}=@{LinesColumns.ComponentId}, " +
            $"{LinesColumns.Node1}=@{LinesColumns.Node1}, {LinesColumns.Node2}=@{LinesColumns.Node2}, " +
            $"{LinesColumns.Visibility}=@{LinesColumns.Visibility}, {LinesColumns.ColorIndex}=@{LinesColumns.ColorIndex}, {LinesColumns.Flags}=@{LinesColumns.Flags}" +
            $" WHERE {LinesColumns.Id}=@{LinesColumns.Id}";

        private static readonly string InsertQueryTriangles =
            $"INSERT INTO {Table.Triangles} ({TrianglesColumns.VersionNumber}, {TrianglesColumns.Id}, {TrianglesColumns.GeometryId}, {TrianglesColumns.ComponentId}, {TrianglesColumns.Node1}, " +
            $"{TrianglesColumns.Node2}, {TrianglesColumns.Node3}, {TrianglesColumns.Visibility}, " +
            $"{TrianglesColumns.ColorIndex}, {TrianglesColumns.Flags}) " +
            $"VALUES (@{TrianglesColumns.VersionNumber}, @{TrianglesColumns.Id}, @{TrianglesColumns.GeometryId}, @{TrianglesColumns.ComponentId}, @{TrianglesColumns.Node1}, " +
            $"@{TrianglesColumns.Node2}, @{TrianglesColumns.Node3}, @{TrianglesColumns.Visibility}, " +
            $"@{TrianglesColumns.ColorIndex}, @{TrianglesColumns.Flags})";

        private static readonly string UpdateQueryTriangles =
            $"UPDATE {Table.Triangles} SET {TrianglesColumns.VersionNumber}=@{TrianglesColumns.VersionNumber}, {TrianglesColumns.GeometryId}=@{TrianglesColumns.GeometryId}, {TrianglesColumns.ComponentId}=@{TrianglesColumns.ComponentId}, " +
            $"{TrianglesColumns.Node1}=@{TrianglesColumns.Node1}, {TrianglesColumns.Node2}=@{TrianglesColumns.Node2}, " +
            $"{TrianglesColumns.Node3}=@{TrianglesColumns.Node3}, {TrianglesColumns.Visibility}=@{TrianglesColumns.Visibility}, " +
            $"{TrianglesColumns.ColorIndex}=@{TrianglesColumns.ColorIndex}, {TrianglesColumns.Flags}=@{TrianglesColumns.Flags}" +
            $" WHERE {TrianglesColumns.Id}=@{TrianglesColumns.Id}";

        public static bool SaveGeometryDataInWorkingDb(List<CNetGeometry> geometries, string projectId,
            string fullPathName)
        {
            try
            {
                // Foreign keys are switched on in the connection string, so parent rows must exist
                // before child rows are written. This is why each geometry is saved before its
                // components, and each component before its nodes, lines and triangles.
                using (var dbConnection =
                    new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
                {
                    dbConnection.Open();
                    // All writes share one transaction. Any early return leaves the using block
                    // without calling Commit, so disposing the transaction rolls back every row
                    // written so far in this call.
                    using (var transaction = dbConnection.BeginTransaction())
                    {
                        // One command object is shared by every insert and update in the loop.
                        // Each helper sets its CommandText before adding parameters and executing.
                        using (var command = dbConnection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            foreach (var geometry in geometries)
                        {
                            if (geometry.Modified)
                            {
                                // OverallModified is set to true whenever anything inside the
                                // geometry was written. It is never reset here, so it only ever
                                // changes from false to true during a save.
                                geometry.OverallModified = true;
                                // A false result aborts the whole save before Commit, so nothing
                                // from this call is persisted.
                                if (!QueriesForGeometries.CreateInsertOrUpdateGeometryCommand(
                                        projectId, geometry, command))
                                    return false;
                                // The in-memory flags are cleared as soon as each row's command
                                // succeeds, before the transaction commits.
                                geometry.IsNew = false;
                                geometry.Modified = false;
                            }

                            // Components are walked even when the geometry itself is unchanged,
                            // because a child can be modified on its own.
                            foreach (var component in geometry.Components)
                            {
                                if (component.Modified)
                                {
                                    geometry.OverallModified = true;
                                    if (!CreateInsertOrUpdateComponentCommand(
                                        component, command, geometry.Id)) return false;
                                    component.IsNew = false;
                                    component.Modified = false;
                                }

                                // Nodes are written before lines and triangles, which refer to
                                // nodes through Node1, Node2 and Node3.
                                foreach (var node in component.Nodes)
                                {
                                    if (!node.Modified) continue;

                                    geometry.OverallModified = true;
                                    if (!CreateInsertOrUpdateNodeCommand(
                                        node, command, geometry.Id, component.Id)) return false;
                                    node.IsNew = false;
                                    node.Modified = false;
                                }

                                foreach (var line in component.Lines)
                                {
                                    if (line.Modified)
                                    {
                                        geometry.OverallModified = true;
                                        if (!CreateInsertOrUpdateLineCommand(
                                            line, command, geometry.Id, component.Id)) return false;
                                        line.IsNew = false;
                                        line.Modified = false;
                                    }
                                }

                                foreach (var triangle in component.Triangles)
                                {
                                    if (!triangle.Modified) continue;

                                    geometry.OverallModified = true;
                                    if (!CreateInsertOrUpdateTriangleCommand(
                                        triangle, command, geometry.Id, component.Id)) return false;
                                    triangle.IsNew = false;
                                    triangle.Modified = false;
                                }
                            }
                        }

                        // Commit is reached only if every modified item was written. An empty
                        // geometry list, or one with nothing modified, commits an empty
                        // transaction and returns true.
                        transaction.Commit();
                        return true; } }
                }
            }
            catch (Exception exception)
            {
                // Open, BeginTransaction and Commit failures are caught here and reported as
                // false. Failures inside the helpers are logged there and returned as false.
                Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Inserts a component when it is new and not deleted; otherwise updates the row whose Id
        /// matches. A component that is both new and deleted takes the update path, which matches a
        /// row only if one already exists.
        /// </summary>
        private static bool CreateInsertOrUpdateComponentCommand(CNetComponent component,
            SQLiteCommand command, string geometryId)
        {
            try
            {
                // A new component gets the default flags instead of its own Flags value. Its
                // ColorIndex and other fields still come from the object.
                if (component.IsNew && !component.Deleted)
                {
                    command.CommandText = InsertQueryComponent;
                    command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                }
                else
                {
                    command.CommandText = UpdateQueryComponent;
                    command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.Flags, component.Flags));
                }

                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.VersionNumber,
                    component.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.Id,
                    component.Id));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.GeometryId,
                    geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.Name,
                    component.Name));
                // ChildCount holds the inverse of Hide, stored as an integer. For example, Hide =
                // true stores 0 and Hide = false stores 1.
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.ChildCount,
                    Convert.ToInt32(!component.Hide)));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.ColorIndex,
                    component.ColorIndex));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.ShowLabel,
                    Convert.ToInt32(component.ShowLabel)));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.X,
                    component.X));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.Y,
                    component.Y));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.Z,
                    component.Z));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.RotationX,
                    component.RotationX));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.RotationY,
                    component.RotationY));
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.RotationZ,
                    component.RotationZ));
                // CoordinateType is stored as the underlying integer of the enum, so reordering
                // the enum members changes how existing rows read back.
                command.Parameters.Add(new SQLiteParameter("@" + ComponentsColumns.CoordinateType,
                    (int)component.CoordinateType));

                // The parameter names must match the @-placeholders built from the same column
                // constants, so the insert and update queries both bind by name.
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                // Errors are swallowed here and surfaced only as false; the caller then returns
                // without committing.
                Logger.Error(exception);
                return false;
            }
        }

        /// <summary>
        /// Inserts or updates a node row keyed by Id, tying it to the given geometry and component
        /// ids. The new-and-not-deleted rule is the same one used for components.
        /// </summary>
        private static bool CreateInsertOrUpdateNodeCommand(CNetNode node,
            SQLiteCommand command, string geometryId, string componentId)
        {
            try
            {
                // New nodes take the default flags and colour index "0", ignoring the node's own
                // Flags and ColorIndex. Updates keep the node's values.
                if (node.IsNew && !node.Deleted)
                {
                    command.CommandText = InsertQueryNodes;
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                    // The value is passed as the string "0", not the integer 0; its stored form
                    // depends on the column's type affinity.
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.ColorIndex, "0"));
                }
                else
                {
                    command.CommandText = UpdateQueryNodes;
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.Flags,
                        node.Flags));
                    command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.ColorIndex, node.ColorIndex));
                }

                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.VersionNumber,
                    node.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.Id,
                    node.Id));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.GeometryId,
                    geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.ComponentId,
                    componentId));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.Name,
                    node.Name));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.X,
                    node.X));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.Y,
                    node.Y));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.Z,
                    node.Z));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.RotationX,
                    node.RotationX));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.RotationY,
                    node.RotationY));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.RotationZ,
                    node.RotationZ));
                // Highlight and SlaveNode are booleans stored as 0 or 1.
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.Highlight,
                    Convert.ToInt32(node.Highlight)));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.SlaveNode,
                    Convert.ToInt32(node.SlaveNode)));
                // MasterNode1 and MasterNode2 are written as they are, in both the insert and the
                // update path.
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.MasterNode1,
                    node.MasterNode1));
                command.Parameters.Add(new SQLiteParameter("@" + NodesColumns.MasterNode2,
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
        /// Inserts or updates a line row between Node1 and Node2. New lines are always written as
        /// visible, with colour index 1 and the default flags.
        /// </summary>
        private static bool CreateInsertOrUpdateLineCommand(CNetLine line,
            SQLiteCommand command, string geometryId, string componentId)
        {
            try
            {
                // The defaults apply only to new, non-deleted lines. Every other case updates the
                // existing row using the line's own Visibility, Flags and ColorIndex.
                if (line.IsNew && !line.Deleted)
                {
                    command.CommandText = InsertQueryLines;
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.Visibility,
                        1));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.ColorIndex,
                        1));
                }
                else
                {
                    command.CommandText = UpdateQueryLines;
                    // Visibility is converted to 0 or 1 here, whereas the triangle update binds
                    // its Visibility value without conversion.
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.Visibility,
                        Convert.ToInt32(line.Visibility)));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.Flags,
                        line.Flags));
                    command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.ColorIndex,
                        line.ColorIndex));
                }

                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.VersionNumber,
                    line.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.Id,
                    line.Id));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.GeometryId,
                       geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.ComponentId,
                    componentId));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.Node1,
                    line.Node1));
                command.Parameters.Add(new SQLiteParameter("@" + LinesColumns.Node2,
                    line.Node2));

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
        /// Inserts or updates a triangle row over Node1, Node2 and Node3. It uses the same defaults
        /// as lines: visible, colour index 1 and the default flags.
        /// </summary>
        private static bool CreateInsertOrUpdateTriangleCommand(CNetTriangle triangle,
            SQLiteCommand command, string geometryId, string componentId)
        {
            try
            {
                if (triangle.IsNew && !triangle.Deleted)
                {
                    command.CommandText = InsertQueryTriangles;
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Visibility,
                        1));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Flags,
                        ProjectBrowserHelper.FlagsDefaultValue));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.ColorIndex,
                        1));
                }
                else
                {
                    command.CommandText = UpdateQueryTriangles;
                    // Visibility is bound as the object's own value here, while new triangles
                    // always get the integer 1.
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Visibility,
                        triangle.Visibility));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Flags,
                        triangle.Flags));
                    command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.ColorIndex,
                        triangle.ColorIndex));
                }

                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.VersionNumber,
                    triangle.VersionNumber));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Id,
                    triangle.Id));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.GeometryId,
                    geometryId));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.ComponentId,
                    componentId));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Node1,
                    triangle.Node1));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Node2,
                    triangle.Node2));
                command.Parameters.Add(new SQLiteParameter("@" + TrianglesColumns.Node3,
                    triangle.Node3));

                // On an update, an Id with no matching row changes nothing and raises no error, so
                // this still returns true.
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
                return false;
            }
        }
    }
}
