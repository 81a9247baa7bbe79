/*
 * Helpers for PBCfg that work on ADO.NET rows and tables: row-state checks, tracing of flag bits
 * that changed, workspace grouping queries, a cache of SQLite schema information, and
 * column-ordinal lookups. Lookups reads four GetSchema collections from a SQLiteConnection into
 * static lookups keyed by table name, then writes column ordinals into the foreign-key and
 * index-column rows. PrimaryKeySet, the primary-key helpers and TableRelationsViaLookupForeignKeys
 * read those static lookups, so Lookups must have run before them. The ordinal helpers built on
 * GetColumnOrdinal return -1 for a missing column, while the key helpers that call First throw
 * when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.IO; // includes Directory, File, FileStream, FileInfo, FileFormatException
using System.Drawing; // includes Image
using System.Linq;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Collections;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Data; // includes DataColumn, DataRow
using System.Management;
using System.Data.Common;

namespace ELSAVIO.Common
{
	/// <summary> Purposedrivename configuration.</summary>
	public partial class PBCfg
	{
		#region CurrentImagePath
		public static string CurrentSetupImageKey(DataRow dataRow)
		{
			// Delegates to the bool overload, passing whether the row is the default setup.
			return CurrentSetupImageKey(IsRowDefaultSetup(dataRow));
		}
		#endregion CurrentImagePath
		public static bool IsDetachedOrDeleted(DataRow dataRow)
		{
			// Deleted and Detached rows cannot be read like normal rows: reading the current
			// values of a Deleted row throws. Callers use this check to skip such rows.
			return dataRow.RowState == DataRowState.Deleted || dataRow.RowState == DataRowState.Detached;
		}
		public static bool IsNotDetachedOrDeleted(this DataRow dataRow)
		{
			return !IsDetachedOrDeleted(dataRow);
		}
		public static bool IsDetachedOrDeleted(System.Data.DataRowView dataRowView)
		{
			return IsDetachedOrDeleted(dataRowView.Row);
		}
		public static bool IsNotDetachedOrDeleted(this System.Data.DataRowView dataRowView)
		{
			return IsNotDetachedOrDeleted(dataRowView.Row);
		}
		private static void FlagsShowDifferences(UInt64 oldFlags, UInt64 newFlags, DataRow dataRow)
		{
			// Walks every value of FlagNoOfBitsToShift and treats each one as a bit position. For
			// example, value 3 gives mask 8, so old 8 and new 0 trace "(1 -> 0)" with the number
			// padded to "03".
			foreach (FlagNoOfBitsToShift item in Enum.GetValues(typeof(FlagNoOfBitsToShift)))
			{
				// C# uses only the low six bits of a ulong shift count, so only enum values 0 to
				// 63 map to distinct bits.
				UInt64 mask = (UInt64)1 << (int)item;
				int oldBit = ((oldFlags & mask) == 0) ? 0 : 1;
				int newBit = ((newFlags & mask) == 0) ? 0 : 1;
				// Only bits that changed are traced. Equal flags produce no output.
				if (oldBit != newBit)
					ELSAVIO.Common.Logging.Logger.Trace(String.Format("({0} -> {1}) : {2} (#{3:D2}; '{4}; {5} -> {6}')",
						oldBit,
						newBit,
						item,
						(int)item,
						ColumnValueName(dataRow),
						oldFlags,
						newFlags));
			}
		}
		private static void FlagsShowDifferences(object oldFlags, Int64 newFlags, DataRow dataRow)
		{
			// oldFlags must be a boxed Int64, or the unboxing cast throws. In the default
			// unchecked context, negative values keep their bit pattern when reinterpreted as
			// UInt64.
			FlagsShowDifferences((UInt64)(Int64)oldFlags, (UInt64)newFlags, dataRow);
		}
		public static bool IsWorkspaceGrouped(DataRow aWorkspaceDataRow)
		{
			// Null rows and rows that are not from the workspaces table count as not grouped, so
			// the column read below cannot throw for those rows.
			if (aWorkspaceDataRow == null || !IsAWorkspacesDataTable(aWorkspaceDataRow))
				return false;
			// Masking with Int64.MaxValue clears the sign bit, so only bits 0 to 62 count. A
			// GroupBy of Int64.MinValue (sign bit only) gives false.
			return ((((Int64)aWorkspaceDataRow[Database.WorkspacesColumns._GroupBy.ToString()]) & Int64.MaxValue) != 0);
		}
		public static bool IsAGroupDataTable(this DataRow aDataRow)
		{
			return IsAGroupDataTable(aDataRow.Table);
		}
		public static bool IsAGroupDataTable(this DataTable aDataTable)
		{
			return aDataTable.TableName == Database.Table._Groups.ToString();
		}
		///<summary>Returns the GroupBy value of the workspace with the given id, or 0 if there is none.</summary> 
		///<param name="aDataSet" type="DataSet">The data set holding the workspaces table.</param>
		///<param name="aWorkspaceId" type="string">The id of the workspace.</param>
		public static Int64 GroupBy(DataSet aDataSet, string aWorkspaceId)
		{
			// Returns 0 for a null data set or a missing workspaces table, the same value as for a
			// workspace without grouping.
			if (aDataSet == null || !aDataSet.Tables.Contains(Database.Table.Workspaces.ToString()))
				return 0;
			// Matches by ordinal string equality on the id column. If ids repeat, the first row in
			// table order wins.
			DataRow workspaceRow = aDataSet.Tables[Database.Table.Workspaces.ToString()].Rows.OfType<DataRow>()
				.Where(x => (string)x[Database.WorkspacesColumns._Id.ToString()] == aWorkspaceId).FirstOrDefault();
			if (workspaceRow != null)
				return (Int64)workspaceRow[Database.WorkspacesColumns._GroupBy.ToString()];
			return 0;
		}
		#region Lookups
		private static ILookup<string, System.Data.DataRow> LookupForeignKeys { get; set; }
		private static ILookup<string, System.Data.DataRow> LookupIndexColumns { get; set; }
		private static ILookup<string, System.Data.DataRow> LookupColumns { get; set; }
		private static ILookup<string, System.Data.DataRow> LookupTables { get; set; }
		public static void Lookups(this System.Data.SQLite.SQLiteConnection session)
		{
			// The static getSchemaInformation flag makes the schema read happen once. Later calls
			// do nothing, even with a different connection, until the flag is set to true again.
			if (getSchemaInformation)
			{
				LookupForeignKeys = session.GetSchema("ForeignKeys").Rows.OfType<DataRow>().ToLookup(x => (string)x[(int)LUFK.TableName], x => x);
				LookupIndexColumns = session.GetSchema("IndexColumns").Rows.OfType<DataRow>().ToLookup(x => (string)x[(int)LUIC.TableName], x => x);
				// The TableColumns rows are grouped by the value at index 2 and must be built
				// before the post-pass below, which reads LookupColumns.
				LookupColumns = session.GetSchema("TableColumns").Rows.OfType<DataRow>().ToLookup(x => (string)x[2], x => x);
				LookupTables = session.GetSchema("Tables").Rows.OfType<DataRow>().ToLookup(x => (string)x[(int)LUT.TableName], x => x);
				LookupForeignKeysAndLookupIndexColumnsMakeUsefulForInternalPurposes();
				// The flag is cleared only after every step succeeded, so an exception above
				// leaves the read to be retried on the next call.
				getSchemaInformation = false;
			}
		}
		/// <summary> Stores the column ordinal of each foreign key and index column, taken from the table columns schema, in its schema row.</summary>
		private static void LookupForeignKeysAndLookupIndexColumnsMakeUsefulForInternalPurposes()
		{
			foreach (var lookupGroup in LookupForeignKeys)
			{
				foreach (var childConstraintColumn in lookupGroup)
				{
					// Takes the column name at index 10, finds the row in the same table's column
					// schema whose index-3 value equals it, and copies that row's index-6 value
					// into index 11. First throws if no column matches.
					string cnForeignKey = (string)childConstraintColumn[10];
					int ordinal = (int)LookupColumns[lookupGroup.Key].Where(x => (string)x[3] == cnForeignKey).First()[6];
					childConstraintColumn[11] = ordinal;
					// AcceptChanges keeps the edited schema row in the Unchanged state.
					childConstraintColumn.AcceptChanges();
				}
			}
			foreach (var lookupGroup in LookupIndexColumns)
			{
				foreach (var childConstraintColumn in lookupGroup)
				{
					// Same pass for the index columns: the name is read from index 6 and the
					// ordinal is written to index 7.
					string cnIndex = (string)childConstraintColumn[6];
					int ordinal = (int)LookupColumns[lookupGroup.Key].Where(x => (string)x[3] == cnIndex).First()[6];
					childConstraintColumn[7] = ordinal;
					childConstraintColumn.AcceptChanges();
				}
			}
		}
		public static Dictionary<string, Dictionary<string, KeyValuePair<List<string>, List<string>>>> TableRelationsViaLookupForeignKeys(string aTableType)
		{
			var dict = new Dictionary<string, Dictionary<string, KeyValuePair<List<string>, List<string>>>>();
			// A table is picked when the TableType of its first Tables-schema row equals
			// aTableType, compared with object.Equals.
			foreach (var key in LookupTables.AsQueryable().Where(x => object.Equals(x.First()[(int)LUT.TableType], aTableType)).Select(x => x.Key).ToList())
			{
				// Tables without foreign keys stay in the result with a null value.
				dict[key] = null;
				if (LookupForeignKeys.Contains(key))
				{
					// Creates one entry for each distinct referenced table, each holding two empty
					// lists.
					dict[key] = LookupForeignKeys[key].Select(x => (string)x[(int)LUFK.FKeyToTable]).Distinct().ToDictionary(x => x, x => new KeyValuePair<List<string>, List<string>>(new List<string>(), new List<string>()));
					foreach (var childConstraintColumn in LookupForeignKeys[key])
					{
						// Each entry is looked up by the value at index 14, which must be among
						// the keys built from LUFK.FKeyToTable, or the indexer throws. The value
						// at index 10 goes to Key and the value at index 15 goes to Value, so both
						// lists stay paired by position. For example, two foreign-key rows from A
						// to B give dict["A"]["B"] holding two names in each list.
						dict[key][(string)childConstraintColumn[14]].Key.Add((string)childConstraintColumn[10]);
						dict[key][(string)childConstraintColumn[14]].Value.Add((string)childConstraintColumn[15]);
					}
				}
			}
			return dict;
		}
		#endregion Lookups
		#region ColumnNames
		public static List<string> ColumnNames(this DataTable aDataTable, bool withBlobs = false)
		{
			// Returns every column name in ordinal order.
			return (aDataTable.Columns.OfType<DataColumn>().Select(x => x.ColumnName)).ToList();
		}
		public static string ColumnNamesAsCommaSeparatedString(this DataTable aDataTable, bool withBlobs = false)
		{
			// dbid and rowid, and the irregular columns ProjectType and Version the view model adds,
			// are always left out. For columns dbid,a,b the result is "a,b".
			return String.Join(
				",",
				ColumnNames(aDataTable, withBlobs)
				.Except(new List<string>() { Database.ColumnsCommonlyUsed.dbid.ToString(), Database.ColumnsCommonlyUsed.rowid.ToString(), Database.ProjectsColumns.ProjectType.ToString(), Database.ProjectsColumns.Version.ToString() })
				);
		}
		private static IList<string> GetPrimaryKeyColumnNames(DataTable aDataTable)
		{
			// Collects the columns of every unique constraint marked as primary key, in constraint
			// order.
			return aDataTable.Constraints.OfType<UniqueConstraint>().Where(x => x.IsPrimaryKey).SelectMany(x => x.Columns)
				.OfType<DataColumn>().Select(x => x.ColumnName).ToList();
		}

		public static void PrimaryKeySet(this DataTable dataTable)
		{
			// Acts only on tables without a primary key that appear in the index schema.
			// LookupIndexColumns must already be filled by Lookups.
			if (dataTable.PrimaryKey.Length == 0 && LookupIndexColumns.Contains(dataTable.TableName))
			{
				IList<string> columnNames = GetPrimaryKeyColumnNames(dataTable);
				// The key array follows column ordinal order, not the order of the constraint
				// columns.
				dataTable.PrimaryKey = dataTable.Columns.OfType<DataColumn>().Where(x => columnNames.Contains(x.ColumnName)).ToArray();
			}
		}
		#endregion ColumnNames
		#region ColumnOrdinal
		private static Int32 GetColumnOrdinal(string columnName, DataTable aDataTable)
		{
			// A missing column gives -1 rather than an exception. Callers that index a row with
			// the result must check for -1.
			if (!aDataTable.Columns.Contains(columnName))
				return -1;
			return aDataTable.Columns[columnName].Ordinal;
		}
		/// <summary> String(columnKey) + String(table to fetch ordinal off). </summary>
		public static int ColumnOrdinal(string columnName, DataTable dataTable)
		{
			return GetColumnOrdinal(columnName, dataTable);
		}
		/// <summary> String(columnKey) + DataRow(from which the table is inferred to fetch ordinal off).</summary>
		public static int ColumnOrdinal(string columnName, DataRow dataRow)
		{
			return GetColumnOrdinal(columnName, dataRow.Table);
		}
		private static Int32 GetColumnOrdinalId(DataTable aDataTable)
		{
			// The wrappers below differ only in the column name they resolve and in whether the
			// table comes directly or from a row. Those that call ColumnOrdinal give the same
			// result as GetColumnOrdinal.
			return GetColumnOrdinal(Database.ColumnsCommonlyUsed._Id.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalId(this DataTable dataTable)
		{
			return GetColumnOrdinalId(dataTable);
		}
		public static Int32 ColumnOrdinalId(this DataRow dataRow)
		{
			return GetColumnOrdinalId(dataRow.Table);
		}
		public static Int32 ColumnOrdinalRowid(DataTable aDataTable)
		{
			return GetColumnOrdinal(Database.ColumnsCommonlyUsed.rowid.ToString(), aDataTable);
		}
		private static Int32 GetColumnOrdinalProjectId(DataTable aDataTable)
		{
			return GetColumnOrdinal(Database.ColumnsCommonlyUsed._ProjectId.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalProjectId(DataTable dataTable)
		{
			return GetColumnOrdinalProjectId(dataTable);
		}
		public static Int32 ColumnOrdinalProjectId(DataRow dataRow)
		{
			return GetColumnOrdinalProjectId(dataRow.Table);
		}
		private static Int32 GetColumnOrdinalWorkspaceId(DataTable aDataTable)
		{
			return ColumnOrdinal(Database.ColumnsCommonlyUsed._WorkspaceId.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalWorkspaceId(this DataTable dataTable)
		{
			return GetColumnOrdinalWorkspaceId(dataTable);
		}
		public static Int32 ColumnOrdinalWorkspaceId(this DataRow dataRow)
		{
			return GetColumnOrdinalWorkspaceId(dataRow.Table);
		}
		private static Int32 GetColumnOrdinalRecorderId(DataTable aDataTable)
		{
			return ColumnOrdinal(Database.ColumnsCommonlyUsed._RecorderId.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalRecorderId(this DataTable aDataTable)
		{
			return GetColumnOrdinalRecorderId(aDataTable);
		}
		public static Int32 ColumnOrdinalRecorderId(this DataRow dataRow)
		{
			return GetColumnOrdinalRecorderId(dataRow.Table);
		}
		private static Int32 GetColumnOrdinalName(DataTable aDataTable)
		{
			return ColumnOrdinal(Database.ColumnsCommonlyUsed._Name.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalName(this DataTable dataTable)
		{
			return GetColumnOrdinalName(dataTable);
		}
		public static Int32 ColumnOrdinalName(this DataRow dataRow)
		{
			return GetColumnOrdinalName(dataRow.Table);
		}
		private static Int32 GetColumnOrdinalFlags(DataTable aDataTable)
		{
			return ColumnOrdinal(Database.ColumnsCommonlyUsed._Flags.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalFlags(this DataTable dataTable)
		{
			return GetColumnOrdinalFlags(dataTable);
		}
		public static Int32 ColumnOrdinalFlags(this DataRow dataRow)
		{
			return GetColumnOrdinalFlags(dataRow.Table);
		}
		private static Int32 GetColumnOrdinalFullPathName(DataTable aDataTable)
		{
			return ColumnOrdinal(Database.ColumnsCommonlyUsed._FullPathName.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalFullPathName(DataTable dataTable)
		{
			return GetColumnOrdinalFullPathName(dataTable);
		}
		private static Int32 GetColumnOrdinalIsDefault(DataTable aDataTable)
		{
			return ColumnOrdinal(Database.ColumnsCommonlyUsed._IsDefault.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalIsDefault(DataRow dataRow)
		{
			return GetColumnOrdinalIsDefault(dataRow.Table);
		}
		public static bool ColumnValueIsDefault(DataRow dataRow)
		{
			// Throws if the row's table has no IsDefault column, because the ordinal is then -1,
			// and throws if the value is not a bool, such as DBNull.
			return (bool)dataRow[ColumnOrdinalIsDefault(dataRow)];
		}
		private static int GetColumnOrdinalNameId(DataTable aDataTable)
		{
			return GetColumnOrdinal(Database.ColumnsCommonlyUsed._NameId.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalNameId(DataRow dataRow)
		{
			return GetColumnOrdinalNameId(dataRow.Table);
		}
		private static Int32 GetColumnOrdinalNameOfRelatedTable(DataTable aDataTable)
		{
			return GetColumnOrdinal(Database.ColumnsCommonlyUsed._NameOfRelatedTable.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalNameOfRelatedTable(DataTable dataTable)
		{
			return GetColumnOrdinalNameOfRelatedTable(dataTable);
		}
		public static Int32 ColumnOrdinalNameOfRelatedTable(DataRow dataRow)
		{
			return GetColumnOrdinalNameOfRelatedTable(dataRow.Table);
		}
		private static Int32 GetColumnOrdinalNameOfBaseTable(DataTable aDataTable)
		{
			return GetColumnOrdinal(Database.ColumnsCommonlyUsed._NameOfBaseTable.ToString(), aDataTable);
		}
		public static Int32 ColumnOrdinalNameOfBaseTable(DataRow dataRow)
		{
			return GetColumnOrdinalNameOfBaseTable(dataRow.Table);
		}
		public static Int32 ColumnOrdinalIdOfProjectOrWorkspaceOrRecorderOfDraggableRow(DataRow aDataRow)
		{
			if (aDataRow == null)
				return -1;
			System.Data.DataTable dataTable = aDataRow.Table;

			// Checks in priority order: WorkspaceId, then ProjectId, then RecorderId. For example,
			// a table with both ProjectId and RecorderId gives the ProjectId ordinal.
			if (!dataTable.Columns.Contains(Database.ColumnsCommonlyUsed._WorkspaceId.ToString()))
			{
				if (!dataTable.Columns.Contains(Database.ColumnsCommonlyUsed._ProjectId.ToString()))
				{
					if (!dataTable.Columns.Contains(Database.ColumnsCommonlyUsed._RecorderId.ToString()))
						return -1;
					return dataTable.Columns.IndexOf(Database.ColumnsCommonlyUsed._RecorderId.ToString());
				}
				return dataTable.Columns.IndexOf(Database.ColumnsCommonlyUsed._ProjectId.ToString());
			}
			return dataTable.Columns.IndexOf(Database.ColumnsCommonlyUsed._WorkspaceId.ToString());
		}
		public static Int32 ColumnOrdinalOfWorkspaceIdOrRecorderIdOrSetupId(DataTable aDataTable)
		{
			if (aDataTable == null)
				return -1;
			// Priority here is WorkspaceId, then RecorderId, then SetupId, and -1 when none of
			// them exists.
			if (!aDataTable.Columns.Contains(Database.ColumnsCommonlyUsed._WorkspaceId.ToString()))
			{
				if (!aDataTable.Columns.Contains(Database.ColumnsCommonlyUsed._RecorderId.ToString()))
				{
					if (!aDataTable.Columns.Contains(Database.ColumnsCommonlyUsed._SetupId.ToString()))
						return -1;
					return aDataTable.Columns.IndexOf(Database.ColumnsCommonlyUsed._SetupId.ToString());
				}
				return aDataTable.Columns.IndexOf(Database.ColumnsCommonlyUsed._RecorderId.ToString());
			}
			return aDataTable.Columns.IndexOf(Database.ColumnsCommonlyUsed._WorkspaceId.ToString());
		}
		public static Int32 ColumnOrdinalOfWorkspaceIdOrRecorderIdOrSetupId(DataRow aDataRow)
		{
			if (aDataRow != null)
				return ColumnOrdinalOfWorkspaceIdOrRecorderIdOrSetupId(aDataRow.Table);
			return -1;
		}
		private static Int32 GetColumnOrdinalPrimaryKey(DataTable aDataTable)
		{
			// For the SubWorkspace table, only the index-schema row whose column is _Id is used.
			// If there is none, FirstOrDefault returns 0, which is also a valid ordinal.
			if (aDataTable.TableName == Database.Table._SubWorkspace.ToString())
			{
				// The ordinal comes from the schema's OrdinalPosition, not from the DataTable. It
				// is valid as a DataTable ordinal only when the DataTable's columns follow the
				// schema order.
				return LookupIndexColumns[aDataTable.TableName]
					.Where(x => (string)x[(int)LUIC.ColumnName] == Database._SubWorkspaceColumns._Id.ToString())
					.Select(x => (int)x[(int)LUIC.OrdinalPosition]).FirstOrDefault();
			}
			else if (LookupIndexColumns.Contains(aDataTable.TableName))
				return LookupIndexColumns[aDataTable.TableName].Select(x => (int)x[(int)LUIC.OrdinalPosition]).First();
			// Without index-schema rows, falls back to the first column of the first unique
			// constraint. This throws when the table has no unique constraint.
			return aDataTable.Constraints.OfType<UniqueConstraint>().First().Columns.OfType<DataColumn>().First().Ordinal;
		}
		public static Int32 ColumnOrdinalPrimaryKey(this DataTable dataTable)
		{
			return GetColumnOrdinalPrimaryKey(dataTable);
		}
		public static Int32 ColumnOrdinalPrimaryKey(this DataRow dataRow)
		{
			return GetColumnOrdinalPrimaryKey(dataRow.Table);
		}
		public static string ColumnValuePrimaryKey(this DataRow aDataRow)
		{
			if (aDataRow == null)
				return null;
			// Always reads the _Id column by name, whatever column the key helpers would pick, and
			// converts the value with ToString.
			return aDataRow[Database.ColumnsCommonlyUsed._Id.ToString()].ToString();
		}
		private static string GetColumnNamePrimaryKey(DataTable aDataTable)
		{
			if (aDataTable.TableName == Database.Table._SubWorkspace.ToString())
			{
				return LookupIndexColumns[aDataTable.TableName]
					.Select(x => (string)x[(int)LUIC.ColumnName])
					.Where(x => x == Database._SubWorkspaceColumns._Id.ToString()).FirstOrDefault();
			}
			else if (LookupIndexColumns.Contains(aDataTable.TableName))
				return LookupIndexColumns[aDataTable.TableName].Select(x => (string)x[(int)LUIC.ColumnName]).First();
			// Same fallback as for the ordinal: the first column of the first unique constraint,
			// which throws if there is none.
			return aDataTable.Constraints.OfType<UniqueConstraint>().First().Columns.OfType<DataColumn>().First().ColumnName;
		}
		public static string ColumnNamePrimaryKey(this DataTable dataTable)
		{
			return GetColumnNamePrimaryKey(dataTable);
		}
		private static Int32 GetColumnOrdinalForeignKey(DataTable aDataTable)
		{
			// Uses the first foreign key constraint in collection order and its first column, and
			// throws if the table has no foreign key.
			return aDataTable.Constraints.OfType<ForeignKeyConstraint>().First().Columns.OfType<DataColumn>().First().Ordinal;
		}
		public static Int32 ColumnOrdinalForeignKey(DataTable dataTable)
		{
			return GetColumnOrdinalForeignKey(dataTable);
		}
		public static Int32 ColumnOrdinalForeignKey(DataRow dataRow)
		{
			return GetColumnOrdinalForeignKey(dataRow.Table);
		}
		private static string GetColumnNameForeignKey(DataTable aDataTable)
		{
			return aDataTable.Constraints.OfType<ForeignKeyConstraint>().First().Columns.OfType<DataColumn>().First().ColumnName;
		}
		public static string ColumnValueForeignKey(this DataRow dataRow)
		{
			// The cast throws when the value is DBNull or not a string.
			return (string)dataRow[ColumnOrdinalForeignKey(dataRow)];
		}
		public static string ColumnNameForeignKey(DataTable dataTable)
		{
			return GetColumnNameForeignKey(dataTable);
		}
		#endregion ColumnOrdinal
		public static bool HasTableSingleColumnForeignKey(DataTable aDataTable)
		{
			// Counts foreign key constraints, not columns: the result is true for exactly one
			// constraint, however many columns it spans.
			return aDataTable.Constraints.OfType<ForeignKeyConstraint>().Count() == 1;
		}
		/// <summary> Gets related tables </summary>
		public static DataRelationCollection GetChildRelation(this DataRow dataRow)
		{
			// Returns the table's live collection of relations in which the table is the parent,
			// so it is the same for every row of that table.
			return dataRow.Table.ChildRelations;
		}
	}
}
