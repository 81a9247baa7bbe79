/*
 * Writes two columns of one row in the Setups table: the parameter blob and the selected parameter
 * layout. Each write opens its own SQLite connection and transaction and disposes of them
 * afterwards. The SQL text is built once, into static fields, from the table and column names.
 * Each public method binds parameters whose names are "@" plus the column name, matching the
 * placeholders in that text. Any failure is logged and swallowed, so callers get neither a result
 * nor an exception.
 */
using System;

using System.Data.SQLite;

using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;

namespace pelsaVio
{
    public class SQLiteQueriesMetaData
    {
        //SQL scripts for Setups
        #region Setups

        /// <summary>
        /// Sql script updating the parameters of a setup
        /// </summary>
        static readonly string UpdateQueryParameters = String.Format(
                "UPDATE {2} SET {0}=@{0} WHERE {1}=@{1}",
                SetupsColumns._Parameters,
                SetupsColumns._Id,
                Table.Setups);

        /// <summary>
        /// Sql script updating the selected parameters layout of a setup
        /// </summary>
        static readonly string UpdateQueryParametersLayout = String.Format(
                "UPDATE {2} SET {0}=@{0} WHERE {1}=@{1}",
                SetupsColumns._ParametersLayout,
                SetupsColumns._Id,
                Table.Setups);

        /// <summary>
        /// Update parameters to Setups table
        /// </summary>
        /// <param name="setupId">Selected setup id</param>
        /// <param name="parametersAsByteArray">Parameters array</param>
        /// <param name="fullPathName">Database filename</param>
        public static void UpdateParameters(string setupId, byte[] parametersAsByteArray, string fullPathName)
        {
            // Exceptions from opening, executing or committing all end in the catch below, and
            // nothing is returned to the caller.
            try
            {
                // The connection string turns on foreign key enforcement for this connection and
                // names the file given by fullPathName.
                using (SQLiteConnection connection = new SQLiteConnection(String.Format(@"Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
                {
                    connection.Open();
                    // If an exception occurs before Commit, disposing of the transaction discards
                    // the update.
                    using (SQLiteTransaction transaction = connection.BeginTransaction())
                    {
                        using (SQLiteCommand command = connection.CreateCommand())
                        {
                            Logger.Debug(String.Format("Set parameters for setup with id {0}", setupId));
                            // The command is tied to the open transaction before it runs, so the
                            // update is part of it.
                            command.Transaction = transaction;
                            command.CommandText = UpdateQueryParameters;
                            // The name must match the placeholder in UpdateQueryParameters. For
                            // example, if the column is _Parameters, both the placeholder and this
                            // parameter are @_Parameters.
                            command.Parameters.Add(new SQLiteParameter("@" + SetupsColumns._Parameters, parametersAsByteArray));
                            command.Parameters.Add(new SQLiteParameter("@" + SetupsColumns._Id, setupId));

                            // When no row has this id, no rows change and no error is raised.
                            command.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                }
            }
            catch (Exception exc)
            {
                // The error is only logged, so the caller cannot tell that the update failed.
                Logger.Error(exc);
            }
        }

        /// <summary>
        /// Update parameters layout selection
        /// </summary>
        /// <param name="setupId">Selected setup id</param>
        /// <param name="selectedParameterLayout">Parameter layout selection</param>
        /// <param name="fullPathName">Database filename</param>
        public static void UpdateParametersLayout(string setupId, string selectedParameterLayout, string fullPathName)
        {
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(String.Format(@"Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
                {
                    connection.Open();
                    using (SQLiteTransaction transaction = connection.BeginTransaction())
                    {
                        using (SQLiteCommand command = connection.CreateCommand())
                        {
                            Logger.Debug(String.Format("Set parameters layout = {0} for setup with id {1}", selectedParameterLayout, setupId));
                            command.Transaction = transaction;
                            command.CommandText = UpdateQueryParametersLayout;
                            // The layout string is stored as given, and null or empty is not
                            // checked.
                            command.Parameters.Add(new SQLiteParameter("@" + SetupsColumns._ParametersLayout, selectedParameterLayout));
                            command.Parameters.Add(new SQLiteParameter("@" + SetupsColumns._Id, setupId));

                            command.ExecuteNonQuery();
                        }

                        // Commits the single update. The catch below handles any failure in the
                        // same way as in UpdateParameters.
                        transaction.Commit();
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }
        #endregion
    }
}
