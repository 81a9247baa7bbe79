/*
 * Builds once, as the class initialises, the INSERT into the measurements table: its columns come
 * from MeasurementsColumns, and each parameter is "@" plus the column name unless OtherParameters
 * names another.
 */
using System.Collections.Generic;
using System.Linq;
using ELSAVIO.Common.Database;

namespace pelsaVio
{
    /// <summary>Statements of the text import (SQLiteQueriesImpedanceTube); the parameters are named as it binds them.</summary>
    internal static class SQLiteQueriesImportText
    {
        /// <summary>Column and parameter where the parameter is not "@" + column.</summary>
        private static readonly Dictionary<MeasurementsColumns, string> OtherParameters = new Dictionary<MeasurementsColumns, string>
        {
            { MeasurementsColumns._WorkspaceId, "@" + MeasurementsColumns.Workspace },
        };

        /// <summary>
        /// TakeWhile stops at Workspace or at the first member without a leading underscore, so the
        /// enum's order decides which columns are inserted.
        /// </summary>
        private static readonly MeasurementsColumns[] Columns =
            ((MeasurementsColumns[])System.Enum.GetValues(typeof(MeasurementsColumns)))
            .TakeWhile(x => x != MeasurementsColumns.Workspace && x.ToString().StartsWith("_"))
            .Where(x => x != MeasurementsColumns._VirtualDatabaseName && x != MeasurementsColumns._NameId && x != MeasurementsColumns._GroupName)
            .ToArray();

        /// <summary>
        /// Static fields are set in textual order, so this field must stay below Columns and
        /// OtherParameters.
        /// </summary>
        internal static readonly string InsertQueryMeasurement =
            $"INSERT INTO {Table.Measurements} ({string.Join(", ", Columns)}) " +
            $"VALUES ({string.Join(", ", Columns.Select(x => OtherParameters.TryGetValue(x, out string p) ? p : "@" + x))})";
    }
}
