/*
 * Reads the reference database for measurements flagged as selected and turns each result row into
 * a (project file path, measurement id) pair. One query links each measurement to its workspace
 * and that workspace to its project. It runs through the mapper's grid reader on a connection
 * opened for this call, and both are disposed before the collection is returned.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using lorbeVio;
using System;
using System.Data.SQLite;

namespace pelsaVio
{
    /// <summary>
    /// Reads measurement selections from the reference database.
    /// </summary>
    public class QueriesForMeasurements
    {
        /// <summary>
        /// Returns (project file, measurement id) for each selected measurement, going measurement
        /// to workspace to project. On error the pairs collected so far are returned, never null.
        /// </summary>
        public static CNetSqLiteCollection GetSelectedMeasurements()
        {
            CNetSqLiteCollection measurements = new CNetSqLiteCollection();
            try
            {
                // The query uses only table and column names, with no input values, and compares
                // the selection flag with the text '1'. A measurement whose workspace or project
                // row is missing yields no row.
                string query = $"select {Table.Projects}.{ReferenceProjectsColumns._FullPathName}, {Table.Measurements}.{ReferenceMeasurementsColumns._Id} from {Table.Projects}, {Table.Workspaces}, {Table.Measurements} where {Table.Measurements}.{ReferenceMeasurementsColumns._IsSelected} = '1' and {Table.Measurements}.{ReferenceMeasurementsColumns._WorkspaceId} = {Table.Workspaces}._Id and {Table.Workspaces}.{ReferenceWorkspacesColumns._ProjectId} = {Table.Projects}.{ReferenceProjectsColumns._Id}";

                // The connection is opened for this one query and closed when the using block
                // ends.
                using (SQLiteConnection connection = new SQLiteConnection(DBH.GetReferenceDatabaseConnectionString(), true))
                {
                    connection.Open();

                    using (CNetSqLiteMapper.GridReader reader = CNetSqLiteMapper.QueryMultiple(connection, query))
                    {
                        if (reader != null)
                        {
                            var rows = reader.Read(true);
                            if (rows != null)
                            {
                                foreach (CNetSqLiteMapper.DapperRow row in rows)
                                {
                                    object currentDb = new object();
                                    // Rows missing either column are skipped.
                                    if (row.TryGetValue(ReferenceProjectsColumns._FullPathName.ToString(), out currentDb))
                                    {
                                        object currentId = new object();
                                        if (row.TryGetValue(ReferenceMeasurementsColumns._Id.ToString(), out currentId))
                                        {
                                            // Convert.ToString turns a null or DBNull value into
                                            // an empty string, so such a row still adds a pair
                                            // with an empty part.
                                            measurements.Add(Convert.ToString(currentDb), Convert.ToString(currentId));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The error is logged, not rethrown, so callers cannot tell a failed query from an
                // empty selection.
                Logger.Error(exc);
            }
            return measurements;
        }
    }
}
