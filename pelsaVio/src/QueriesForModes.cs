/*
 * Looks up modes in the reference database, opening a new connection per call and mapping rows
 * through CNetSqLiteMapper. GetSelectedModes lists every mode flagged selected as a (project full
 * path, mode id) pair. It follows each mode to its workspace and that workspace to its project.
 * GetModeInformation takes a row from a Modes table and resolves, through the same chain, the full
 * path of the project that owns that mode.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using lorbeVio;
using System;
using System.Data;
using System.Data.SQLite;

namespace pelsaVio
{
    public class QueriesForModes
    {
        public static CNetSqLiteCollection GetSelectedModes()
        {
            // Created before the try so the catch can return it. After a failure, the caller gets
            // the entries added before the exception, or an empty collection.
            CNetSqLiteCollection modes = new CNetSqLiteCollection();
            try
            {
                string query = $"select {Table.Projects}.{ReferenceProjectsColumns._FullPathName}, {Table.Modes}.{ReferenceModesColumns._Id} from {Table.Projects}, {Table.Modes}, {Table.Workspaces} where {Table.Modes}.{ReferenceModesColumns._IsSelected} = '1' and {Table.Modes}.{ReferenceModesColumns._WorkspaceId} = {Table.Workspaces}.{ReferenceWorkspacesColumns._Id} and {Table.Workspaces}.{ReferenceWorkspacesColumns._ProjectId} = {Table.Projects}.{ReferenceProjectsColumns._Id}";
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
                                    // Rows missing either column are skipped; both values are
                                    // converted to strings before being added.
                                    if (row.TryGetValue(ReferenceProjectsColumns._FullPathName.ToString(), out currentDb))
                                    {
                                        object currentId = new object();
                                        if (row.TryGetValue(ReferenceModesColumns._Id.ToString(), out currentId))
                                        {
                                            modes.Add(Convert.ToString(currentDb), Convert.ToString(currentId));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return modes;
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                return modes;
            }
        }

        /// <summary>
        /// Returns true only when a project path is found, and modeFilename is then set. modeId
        /// keeps the row's id even when the lookup itself returns false.
        /// </summary>
        public static bool GetModeInformation(DataRow mode, ref string modeId, ref string modeFilename)
        {
            bool res = false;
            // Both outputs are cleared first, so a row from another table returns with both of
            // them empty.
            modeId = string.Empty;
            modeFilename = string.Empty;
            try
            {
                // Only rows whose DataTable is named after the Modes table are accepted.
                if (mode.Table.TableName != Table.Modes.ToString())
                {
                    // Not a mode row
                    return res;
                }

                modeId = Convert.ToString(mode[ModesColumns._Id.ToString()]);
                if (string.IsNullOrEmpty(modeId))
                {
                    return res;
                }

                // The mode id is quoted with doubled single quotes. Table and column names are
                // written out here instead of being taken from the column enums.
                string query = $"select Projects._FullPathName from Projects, Modes, Workspaces where Modes._id = '{modeId.Replace("'", "''")}' and Modes._WorkspaceId = Workspaces._Id and Workspaces._ProjectId = Projects._Id";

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
                                    if (row.TryGetValue(ReferenceProjectsColumns._FullPathName.ToString(), out currentDb))
                                    {
                                        // The first row carrying the path wins, and the loop stops
                                        // there.
                                        modeFilename = Convert.ToString(currentDb);
                                        res = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            // Exceptions are logged and leave res false.
            return res;
        }
    }
}
