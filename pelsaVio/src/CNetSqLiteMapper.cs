/*
 * QueryMultiple builds one command from the connection, binds each public property of param as an
 * @-named parameter and starts a reader, handing command and reader to a GridReader that disposes
 * both. Each Read call drains the current result set into DapperRows and moves to the next set;
 * after the last one the GridReader disposes itself, and later Read calls return empty lists. A
 * DapperRow pairs column names, stripped of leading underscores, with values in which DBNull has
 * become null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace pelsaVio
{
    /// <summary>
    /// Reads the result sets of one command as rows of column names (without the leading "_")
    /// and values.
    /// </summary>
    public static class CNetSqLiteMapper
    {
        public static GridReader QueryMultiple(this IDbConnection cnn, string sql, object param = null, IDbTransaction transaction = null,
            int? commandTimeout = null, CommandType? commandType = null)
        {
            IDbCommand cmd = cnn.CreateCommand();
            cmd.CommandText = sql;
            cmd.Transaction = transaction;
            if (commandTimeout.HasValue)
                cmd.CommandTimeout = commandTimeout.Value;
            if (commandType.HasValue)
                cmd.CommandType = commandType.Value;
            if (param != null)
            {
                foreach (var property in param.GetType().GetProperties())
                {
                    IDbDataParameter parameter = cmd.CreateParameter();
                    parameter.ParameterName = "@" + property.Name;
                    // A null property value becomes DBNull.Value, so new { Id = 5, Name =
                    // (string)null } binds @Id to 5 and @Name to NULL.
                    parameter.Value = property.GetValue(param) ?? DBNull.Value;
                    cmd.Parameters.Add(parameter);
                }
            }
            return new GridReader(cmd, cmd.ExecuteReader());
        }

        /// <summary>Hands out the result sets one after the other.</summary>
        public class GridReader : IDisposable
        {
            private readonly IDbCommand _command;
            private IDataReader _reader;

            internal GridReader(IDbCommand command, IDataReader reader)
            {
                _command = command;
                _reader = reader;
            }

            /// <summary>The rows of the current result set; the reader then moves to the next set.</summary>
            public IEnumerable<DapperRow> Read(bool buffered = true)
            {
                var rows = new List<DapperRow>();
                // Dispose sets _reader to null, so a Read after the last set lands here.
                if (_reader == null || _reader.IsClosed)
                    return rows;

                // TrimStart removes every leading underscore, so a column _Id is named Id, and __a
                // becomes a.
                var fields = Enumerable.Range(0, _reader.FieldCount).Select(i => _reader.GetName(i).TrimStart('_')).ToList();
                while (_reader.Read())
                {
                    var values = new object[_reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = _reader.IsDBNull(i) ? null : _reader.GetValue(i);
                    rows.Add(new DapperRow(fields, values));
                }
                // A false NextResult means no set remains, so the reader and command are released
                // here.
                if (!_reader.NextResult())
                    Dispose();
                return rows;
            }

            public void Dispose()
            {
                _reader?.Dispose();
                _reader = null;
                _command?.Dispose();
            }
        }

        /// <summary>One row: GetFields and GetValues are parallel.</summary>
        public class DapperRow
        {
            public DapperRow(List<string> fields, object[] values)
            {
                GetFields = fields;
                GetValues = values;
            }

            public List<string> GetFields { get; }

            public object[] GetValues { get; }

            /// <summary>Finds a column by its name, with or without the leading "_".</summary>
            public bool TryGetValue(string name, out object value)
            {
                // The lookup trims the same way and compares ordinally, so _Id and Id both find
                // column _Id but id does not; a null name is looked up as empty, and the first of
                // two columns that trim alike wins.
                int index = GetFields.IndexOf((name ?? string.Empty).TrimStart('_'));
                value = index < 0 ? null : GetValues[index];
                return index >= 0;
            }
        }
    }
}
