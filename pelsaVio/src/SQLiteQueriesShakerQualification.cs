/*
 * Clears the shaker qualification table in a SQLite database file and holds the SQL text for
 * storing one test result. Each call opens its own connection from the given path, runs the delete
 * inside a transaction and reports success as a bool instead of throwing.
 */
using System;
using velleNo;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System.Data.SQLite;

namespace pelsaVio
{
    public static class SQLiteQueriesShakerQualification
    {

        #region Queries
        /// <summary>
        /// Has no WHERE clause, so every row of the table is removed.
        /// </summary>
        private static readonly string DeleteAll = string.Format("DELETE FROM {0}", Table.ShakerQualification);
        #endregion

        #region Commands
        /// <summary>
        /// Parameter names are the column names prefixed with @, so a command using this text must
        /// add its parameters under those exact names.
        /// </summary>
        private static readonly string InsertShakerQualificationTestResult =
            $"INSERT INTO {Table.ShakerQualification} ({ShakerQualificationColumns.UnionId}, {ShakerQualificationColumns.PreviousTestAnnualMeasTime}, {ShakerQualificationColumns.StandardMeanCPMHourly}, {ShakerQualificationColumns.TestMeanCPM}) " +
            $"VALUES (@{ShakerQualificationColumns.UnionId}, @{ShakerQualificationColumns.PreviousTestAnnualMeasTime}, @{ShakerQualificationColumns.StandardMeanCPMHourly}, @{ShakerQualificationColumns.TestMeanCPM})";

        #endregion

        /// <summary>
        /// Deletes all shaker results
        /// </summary>
        /// <param name="fullPathName">path to the data file</param>
        /// <returns>whether successful</returns>
        public static bool DeleteAllResults(string fullPathName)
        {
            //sqlite database configuration
            string connectionString = string.Format(
               "Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName);

            try
            {
                using (var connection = new SQLiteConnection(connectionString, true))
                {
                    connection.Open();
                    // If anything throws before Commit, disposing the uncommitted transaction
                    // rolls it back, leaving the table unchanged.
                    using (var transaction = connection.BeginTransaction())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = DeleteAll;
                            command.ExecuteNonQuery();
                            transaction.Commit();
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening, deleting or committing, including a foreign key
                // violation now that the connection string enforces foreign keys, is logged and
                // turned into false.
                Logger.Error(ex, (int)LogCode.BU, nameof(SQLiteQueriesShakerQualification.DeleteAllResults));
                return false;
            }
        }
    }
}
