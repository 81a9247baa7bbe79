using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using ELSAVIO.Common.Logging;

namespace pelsaVio
{
    /// <summary>
    /// SQL helpers shared by the table classes. Columns are the property names with a leading
    /// "_"; values handed in by the callers go into the command's parameters. Queries that are
    /// kept as plain text (BuildSqlQuery, BuildRequest_DeleteTableRow) carry their values as
    /// quoted literals with single quotes doubled.
    /// </summary>
    public static class CNetSqLiteWrapper
    {
        /// <summary>Schema name of the connection's own database; attached projects use their alias.</summary>
        public static string DefaultDatabaseName()
        {
            return "main";
        }

        /// <summary>
        /// Column list of a CREATE TABLE statement, "_Name TYPE, ..." in property order. The
        /// callers splice their constraints into this text (e.g. "_Id TEXT", "_NameId INT64").
        /// </summary>
        public static string GetFields(List<string> cNames, List<Type> cTypes, string strTable, bool bUnused = false)
        {
            if (cNames == null || cTypes == null || cNames.Count != cTypes.Count)
                return string.Empty;

            var fields = new List<string>();
            for (int i = 0; i < cNames.Count; i++)
                fields.Add(ColumnName(cNames[i]) + " " + ColumnType(cTypes[i]));
            return string.Join(", ", fields);
        }

        /// <summary>
        /// The SQL type GetFields gives a column of the property type. System.Data.SQLite reads a
        /// column back as the type its declared type names: INT as Int32, INT64 as Int64, BOOL as
        /// Boolean; a column of object type holds text (_GroupName).
        /// </summary>
        internal static string ColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(object))
                return "TEXT";
            if (type == typeof(bool))
                return "BOOL(1,1) NOT NULL DEFAULT 0";
            if (type == typeof(long) || type == typeof(ulong))
                return "INT64";
            if (type.IsEnum || type == typeof(int) || type == typeof(uint) || type == typeof(short) || type == typeof(ushort) || type == typeof(byte))
                return "INT";
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                return "REAL";
            return "BLOB";
        }

        private static string ColumnName(string strName)
        {
            return strName.StartsWith("_") ? strName : "_" + strName;
        }

        private static string Literal(object value)
        {
            return "'" + Convert.ToString(value).Replace("'", "''") + "'";
        }

        private static object ParameterValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ToInt64(value);
            return value;
        }

        /// <summary>
        /// "select db.table._A, ... from db.table where db.keyTable._K = 'v' and ...". A given
        /// strFrom (its own " from ... where ...") replaces the plain from clause.
        /// </summary>
        public static StringBuilder BuildSqlQuery(string strDatabase, string strKeyTable, List<string> cQueryKeys, List<string> cQueryValues,
            List<string> cFields, string strTable, string strVirtualDatabase, string strFrom = null)
        {
            if (cQueryKeys == null || cQueryValues == null || cFields == null || cQueryKeys.Count != cQueryValues.Count || cFields.Count == 0)
                return null;

            string db = string.IsNullOrEmpty(strVirtualDatabase) ? strDatabase : strVirtualDatabase;
            var sb = new StringBuilder("select ");
            sb.Append(string.Join(", ", cFields.Select(f => $"{db}.{strTable}.{ColumnName(f)}")));

            bool hasWhere;
            if (string.IsNullOrEmpty(strFrom))
            {
                sb.Append($" from {db}.{strTable}");
                hasWhere = false;
            }
            else
            {
                sb.Append(strFrom);
                hasWhere = strFrom.IndexOf(" where ", StringComparison.OrdinalIgnoreCase) >= 0;
            }

            for (int i = 0; i < cQueryKeys.Count; i++)
            {
                sb.Append(hasWhere ? " and " : " where ");
                hasWhere = true;
                sb.Append($"{db}.{strKeyTable}.{ColumnName(cQueryKeys[i])} = {Literal(cQueryValues[i])}");
            }
            return sb;
        }

        /// <summary>"INSERT INTO table (_A, ...) VALUES (@A, ...)" with the values added to cParameters.</summary>
        public static StringBuilder BuildInsertRequest(string strTable, List<string> cNames, List<object> cValues, SQLiteParameterCollection cParameters)
        {
            if (string.IsNullOrEmpty(strTable) || cNames == null || cValues == null || cNames.Count != cValues.Count || cNames.Count == 0 || cParameters == null)
                return null;

            var names = new List<string>();
            var parameters = new List<string>();
            for (int i = 0; i < cNames.Count; i++)
            {
                string parameter = "@p" + i;
                names.Add(ColumnName(cNames[i]));
                parameters.Add(parameter);
                cParameters.Add(new SQLiteParameter(parameter, ParameterValue(cValues[i])));
            }
            return new StringBuilder($"INSERT INTO {strTable} ({string.Join(", ", names)}) VALUES ({string.Join(", ", parameters)})");
        }

        /// <summary>"UPDATE table SET _A = @A, ... WHERE _Key = @key" with the values added to cParameters.</summary>
        public static StringBuilder BuildUpdateRequest(string strTable, List<string> cNames, List<object> cValues, string strWhereField, object oWhereValue,
            SQLiteParameterCollection cParameters)
        {
            if (string.IsNullOrEmpty(strTable) || string.IsNullOrEmpty(strWhereField) || cNames == null || cValues == null ||
                cNames.Count != cValues.Count || cNames.Count == 0 || cParameters == null)
                return null;

            var sets = new List<string>();
            for (int i = 0; i < cNames.Count; i++)
            {
                string parameter = "@p" + i;
                sets.Add($"{ColumnName(cNames[i])} = {parameter}");
                cParameters.Add(new SQLiteParameter(parameter, ParameterValue(cValues[i])));
            }
            cParameters.Add(new SQLiteParameter("@key", ParameterValue(oWhereValue)));
            return new StringBuilder($"UPDATE {strTable} SET {string.Join(", ", sets)} WHERE {ColumnName(strWhereField)} = @key");
        }

        /// <summary>"DELETE FROM table WHERE _Field = 'value'"; an empty field deletes every row.</summary>
        public static bool BuildRequest_DeleteTableRow(string strTable, string strField, string strValue, ref string strRequest)
        {
            if (string.IsNullOrEmpty(strTable))
                return false;

            strRequest = string.IsNullOrEmpty(strField)
                ? $"DELETE FROM {strTable}"
                : $"DELETE FROM {strTable} WHERE {ColumnName(strField)} = {Literal(strValue ?? string.Empty)}";
            return true;
        }

        public static bool IsTableExists(SQLiteConnection session, string strTable)
        {
            if (session == null || string.IsNullOrEmpty(strTable))
                return false;

            using (var cmd = new SQLiteCommand("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @name", session))
            {
                cmd.Parameters.AddWithValue("@name", strTable);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>Runs all statements in one transaction; any failure rolls back and returns false.</summary>
        public static bool ExecuteTransactionsList(SQLiteConnection session, List<string> cStatements)
        {
            if (session == null || cStatements == null)
                return false;

            using (var transaction = session.BeginTransaction())
            {
                try
                {
                    foreach (string statement in cStatements)
                    {
                        using (var cmd = new SQLiteCommand(statement, session, transaction))
                            cmd.ExecuteNonQuery();
                    }
                    transaction.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    transaction.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Inserts one row from the parallel name and value lists. The name column and flag are
        /// passed as "Name"/null and false by every caller: no name check is made.
        /// </summary>
        public static bool AddSqLite(SQLiteConnection session, string strTable, List<string> cNames, List<object> cValues, string strNameField = null, bool bUnused = false)
        {
            if (session == null)
                return false;

            using (var cmd = new SQLiteCommand(session))
            {
                StringBuilder sb = BuildInsertRequest(strTable, cNames, cValues, cmd.Parameters);
                if (sb == null)
                    return false;

                cmd.CommandText = sb.ToString();
                return cmd.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// Runs each query and adds one result per row: the column names without their leading
        /// "_", DBNull as null, the query's result type and the attached database it reads.
        /// </summary>
        public static bool GetSqLiteQueryResults<T>(SQLiteConnection session, CNetSqLiteQueries cQueries, CNetSqLiteQueryResults cResults)
        {
            if (session == null || cQueries == null || cResults == null)
                return false;

            try
            {
                for (int i = 0; i < cQueries.Count; i++)
                {
                    string query = cQueries.GetQuery(i);
                    string database = cQueries.VirtualProjects?.Keys.FirstOrDefault(k => query.Contains(" " + k + ".")) ?? string.Empty;

                    using (var cmd = new SQLiteCommand(query, session))
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var result = new CNetSqLiteQueryResult();
                            for (int c = 0; c < reader.FieldCount; c++)
                                result.Add(reader.GetName(c).TrimStart('_'), reader.IsDBNull(c) ? null : reader.GetValue(c));
                            result.IsType = cQueries.GetResultType(i);
                            result.VirtualDatabaseName = database;
                            cResults.Add(result);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public static byte[] ConvertFloatToByteArray(float[] floats)
        {
            return lorbeVio.UnManagedBusinessDataLayer.ConvertFloatToByteArray(floats);
        }
    }
}
