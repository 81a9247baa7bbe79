using System;

using System.Data.SQLite;

using ELSAVIO.Common;
using ELSAVIO.Common.Database;

namespace pelsaVio
{
    /// <summary>
    /// Adds rows to the Workspaces table of a project database.
    /// </summary>
    public class SQLiteWorkspace
    {
        /// <summary>
        /// Column order here must match the parameters added in AddNewWorkspace.
        /// </summary>
        internal static readonly string insertWorkspace = String.Format(
            "INSERT INTO {0} ({1}, {2}, {3}, {4}) VALUES (@{1}, @{2}, @{3}, @{4})",
            Table.Workspaces,
            WorkspacesColumns._VersionNumber,
            WorkspacesColumns._Id,
            WorkspacesColumns._ProjectId,
            WorkspacesColumns._Name);

    #region add new workspace
        /// <summary>
        /// Add a new workspace
        /// </summary>
        /// <param name="strProjectId">ID of the project</param>
        /// <param name="strName">Name of the new workspace</param>
        /// <param name="workspaceId">ID of the workspace, not set means new</param>
        /// <param name="strDatabase">Database filename, not set means the reference database</param>
        /// <returns>The ID of the new workspace</returns>
        public static string AddNewWorkspace(string strProjectId, string strName, string workspaceId = "", string strDatabase = "")
        {
            // An empty or null database name falls back to the reference database; if that also
            // yields nothing, no row is written and an empty id is returned.
            string strDB = string.IsNullOrEmpty(strDatabase) ? DBH.GetDatabaseFilenameFromReferenceDB() : strDatabase;
            if (string.IsNullOrWhiteSpace(strDB))
            {
                return string.Empty;
            }

            string strConnection = DBH.CreateSqliteConnectionString(strDB);
            // A caller-supplied id is used as is, so passing an id that already exists makes the
            // insert fail.
            string newWorkspaceId = String.IsNullOrWhiteSpace(workspaceId) ? DBHelper.CreateNewId() : workspaceId;
            // The unique name is worked out before the connection opens, and it is written to the
            // Name column.
            string uniqueName = DBH.CreateUniqueName(strDB, Table.Workspaces.ToString(), strName);

            using (SQLiteConnection connection = new SQLiteConnection(strConnection, true))
            {
                connection.Open();
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = insertWorkspace;
                        command.Parameters.Add(
                            new SQLiteParameter("@" + WorkspacesColumns._VersionNumber, DBH.VersionWorkspace));
                        command.Parameters.Add(new SQLiteParameter("@" + WorkspacesColumns._Id, newWorkspaceId));
                        command.Parameters.Add(new SQLiteParameter("@" + WorkspacesColumns._ProjectId, strProjectId));
                        command.Parameters.Add(new SQLiteParameter("@" + WorkspacesColumns._Name, uniqueName));
                        // The insert runs before command.Transaction is assigned.
                        command.ExecuteNonQuery();

                        command.Transaction = transaction;

                        transaction.Commit();
                    }
                }
            }
            // The returned id is the one written, whether it was generated or passed in.
            return newWorkspaceId;
        }
        #endregion
    }
}
