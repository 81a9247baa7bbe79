/*
 * Runs one of five recycle-bin operations on rows of the project browser's in-memory view model:
 * move to the recycle bin, restore from it, delete from it, delete rows, and delete setups. DoTask
 * validates the operation and stores the form, database path, table, selected rows and visible
 * views in properties. OperationSync then picks a runner by testing the operation's flags in a
 * fixed order: move, restore, delete from recycle bin, then plain delete. Move and restore only
 * change Deleted and DeletedChildren flags through PBCfg, walking parent relations so that
 * ancestors' flags stay in step. The delete runners open a SQLite connection into Session and
 * write removals through data adapters. Every runner logs exceptions instead of throwing and
 * finishes by recomputing row visibility.
 */
using BrightIdeasSoftware;

using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Database = ELSAVIO.Common.Database;


namespace ELSAVIO.ProjectBrowser
	{
	/// <summary>
	/// Holds its working state in properties that DoTask sets on each call, so every call
	/// overwrites what the previous one stored.
	/// </summary>
	public class OpMoveRestoreDelete
		{
		/// <summary>
		/// Maps each operation except None to its handler. The delete and restore runners dispatch
		/// through this map, while the move runner calls its handler directly. A key missing from
		/// the map raises KeyNotFoundException, which the runner's catch logs.
		/// </summary>
		Dictionary<Enums.Operations, Func<bool>> OperationsMoveRestoreDeleteAndDeleteFromRecycleBin;
		private bool disposed;

		public OpMoveRestoreDelete()
			{
			Init();
			}

		private void Init()
			{

			OperationsMoveRestoreDeleteAndDeleteFromRecycleBin = new Dictionary<Enums.Operations, Func<bool>>
					{
						{ Enums.Operations.Delete, OperationDelete},
						{ Enums.Operations.DeleteSetups, OperationDeleteSetups},
						{ Enums.Operations.MoveToRecycleBin, OperationMoveToRecycleBin},
						{ Enums.Operations.RestoreFromRecyleBin, OperationRestoreFromRecycleBin},
						{ Enums.Operations.DeleteFromRecyleBin, OperationDeleteFromRecycleBin}
						};
			}

		/// <summary>
		/// Assigned by the using blocks in the delete runners and disposed when those blocks end,
		/// so Delete, DeleteGroup, DeleteSetup and UpdateDatabase work only while one of those
		/// blocks is open.
		/// </summary>
		SQLiteConnection Session { get; set; }
		Enums.Operations Operation { get; set; }
		ProjectBrowserForm PBF { get; set; }
		string ProjectDataBase { get; set; }
		Table Table { get; set; }
		DataSet DataSet { get; set; }
		System.Data.DataTable DataTable { get; set; }
		List<DataRow> DataRowsSelected { get; set; }
		TreeListView TreeView { get; set; }
		FastDataListView ListView { get; set; }

		internal void DoTask(ProjectBrowserForm pbfInstance, string pathMasterProjectDatabase, Enums.Operations operation, Table aTable, List<DataRow> aListOfDataRows)
			{
			// A null or empty selection returns before the operation is validated, so no exception
			// is raised for an undefined operation in that case.
			if (aListOfDataRows == null || !aListOfDataRows.Any())
				{
				return;
				}

			IfInvalidOperationThrowException(operation, aTable);

			Operation = operation;
			PBF = pbfInstance;
			ProjectDataBase = pathMasterProjectDatabase;
			Table = aTable;
			DataRowsSelected = aListOfDataRows;

			// The working table is looked up by the Table enum's name in the shared view-model
			// DataSet, and every handler edits rows of this DataSet.
			DataSet = VMPDB.ViewModel;
			DataTable = DataSet.Tables[Table.ToString()];

			TreeView = PBF.GetVisibleTreeView();
			ListView = PBF.GetVisibleListView();

			OperationSync();
			}
		/// <summary>
		/// The first matching flag wins. An operation that matches none of the three tests falls to
		/// the plain delete runner, which dispatches through the map. DoTask ignores the returned
		/// value.
		/// </summary>
		private bool OperationSync()
			{
			if (IsMoveOperation())
				{
				return OperationsMoveBasic();
				}
			else if (IsRestoreOperation())
				{
				return OperationsRestoreBasic();
				}
			else if (IsDeleteFromRecycleBinOperation())
				{
				return OperationsDeleteFromRecycleBinBasic();
				}
			else
				{
				return OperationsDeleteBasic();
				}
			}
		/// <summary>
		/// The finally block always runs: it commits the DataSet's pending changes, recomputes
		/// visibility and commits again. This removes rows left in Deleted state from their tables
		/// and keeps the visibility edits from staying pending. The method always returns true.
		/// </summary>
		private bool OperationsDeleteBasic()
			{
			try
				{
				using (Session = new SQLiteConnection(DBH.CreateSqliteConnectionString(ProjectDataBase, true, true, 4096, 10000, 3), true))
					{
					Session.Open();

					OperationsMoveRestoreDeleteAndDeleteFromRecycleBin[Operation].Invoke();

					Session.Close();
					}
				}
			catch (Exception ex)
				{
				Logger.Error(ex, 101, "OperationsDeleteBasic");
				}
			finally
				{
				DataSet.AcceptChanges();
				PBCfg.VisibleIfCanHaveChildrenAndHasChildren(DataSet, false);
				DataSet.AcceptChanges();
				}

			return true;
			}
		/// <summary>
		/// Only the first selected row decides the path: a group row goes to DeleteGroup, and any
		/// other selection is deleted as a whole through Delete.
		/// </summary>
		private bool OperationDelete()
			{
			DataRow theDataRowSelected = DataRowsSelected.First();

			if (PBCfg.IsAGroupDataTable(theDataRowSelected))
				{
				// DeleteGroup returns false only for a row outside _Groups; in that case the flags
				// of that row and its ancestors are recomputed.
				if (!DeleteGroup(theDataRowSelected))
					{
					OnDeleteSetDeletedChildrenFlagForParentsOfSelectedDataRows(theDataRowSelected);
					}

				return true;
				}

			PBCfg.IsASubWorkspaceDataTable(DataTable);

			// From here on, theDataRowSelected is the parent reached through relation 0, when such
			// a relation exists. That parent is where the flag recomputation starts.
			DataRelation theDataRelation = PBCfg.GetParentDataRelation(theDataRowSelected, 0);
			if (theDataRelation != null)
				{
				theDataRowSelected = theDataRowSelected.GetParentRow(theDataRelation);
				}

			int ordinalIdForIndexOf = PBCfg.ColumnOrdinalId(DataTable);
			List<string> IDs = DataRowsSelected.Select(x => (string)x[ordinalIdForIndexOf]).ToList();
			// Delete returns false while any row of the table is still flagged deleted or has
			// deleted children.
			if (!Delete(DataTable, DataRowsSelected))
				{
				OnDeleteSetDeletedChildrenFlagForParentsOfSelectedDataRows(theDataRowSelected);
				}

			// When the parent is a sub-workspace row whose base table is RecorderChannels, channel
			// rows left without a recorder channel are pruned.
			if (theDataRowSelected != null && PBCfg.IsASubWorkspaceDataTable(theDataRowSelected))
				{
				var aTable = PBCfg.ColumnValueNameOfBaseTable(theDataRowSelected);
				if (aTable == Common.Database.Table.RecorderChannels.ToString())
					{
					DeleteDataRowsOfTableRecorderChannels();
					}
				}

			return true;
			}
		/// <summary>
		/// Follows the same steps as OperationDelete without the group branch. When DeleteSetup
		/// reports rows still flagged, flags are recomputed upward from the parent of the first
		/// selected row.
		/// </summary>
		private bool OperationDeleteSetups()
			{
			
			DataRow theDataRowSelected = DataRowsSelected.First();
			DataRelation theDataRelation = PBCfg.GetParentDataRelation(theDataRowSelected, 0);
			if (theDataRelation != null)
				{
				theDataRowSelected = theDataRowSelected.GetParentRow(theDataRelation);
				}

			if (!DeleteSetup(DataTable, DataRowsSelected))
				{
				OnDeleteSetDeletedChildrenFlagForParentsOfSelectedDataRows(theDataRowSelected);
				}

			return true;
			}

		/// <summary>
		/// Recurses through each row's first parent relation before setting that row's flag, so the
		/// top row is updated first and each lower row after it. A row with a parent relation gets
		/// DeletedChildren set from HasDeletedChildren. The top row is set when any child is
		/// deleted or has deleted children, and cleared otherwise. A null parent ends the walk.
		/// </summary>
		private static void OnDeleteSetDeletedChildrenFlagForParentsOfSelectedDataRows(System.Data.DataRow aDataRow)
			{
			if (aDataRow == null)
				{
				return;
				}

			if (aDataRow.Table.ParentRelations.Count > 0)
				{
				DataRow parent = aDataRow.GetParentRow(aDataRow.Table.ParentRelations[0]);
				OnDeleteSetDeletedChildrenFlagForParentsOfSelectedDataRows(parent);

				PBCfg.DeletedChildrenSet(aDataRow, PBCfg.HasDeletedChildren(aDataRow));
				}
			else
				{
				if (PBCfg.GetChildren(aDataRow)
					.Any(x => PBCfg.IsDeletedOrHasDeletedChildren(x)))
					{
					PBCfg.DeletedChildrenSet(aDataRow);
					}
				else
					{
					PBCfg.DeletedChildrenClear(aDataRow);
					}

				return;
				}

			}

		/// <summary>
		/// Each row is flagged deleted and passed to the form's reference database, then deleted
		/// locally. The adapter then writes the table inside one transaction. Returns true when no
		/// row left in the table is deleted or has deleted children.
		/// </summary>
		private bool Delete(System.Data.DataTable aDataTable, List<DataRow> aListOfDataRows)
			{
			List<string> IDs = aListOfDataRows.Select(x => PBCfg.ColumnValuePrimaryKey(x)).ToList();


			DataTable dataTable = aDataTable;


			using (SQLiteDataAdapter SqlDataAdapter = DBH.CreateSqliteDataAdapterCompletely(
					VMPDB.Instance[dataTable.TableName],
					Session,
					DBH.WhereClause(ColumnsCommonlyUsed._Id.ToString(), IDs, false, false),
					false,
					true,
					0))
				{
				// Without this, a later run of the IN statement that matches no rows would throw a
				// concurrency exception. With it, the update continues and that row gets an error
				// set instead.
				SqlDataAdapter.ContinueUpdateOnError = true;
				// The generated per-row delete command is replaced by one statement naming every
				// selected ID. For example, rows with IDs a, b and c are all matched by its first
				// run.
				SqlDataAdapter.DeleteCommand.CommandText = string.Format("delete from {0} where {1} in {2}",
					dataTable,
					ColumnsCommonlyUsed._Id,
					DBH.CreateParameterForWhereInOrNotInCondition(IDs));

				// Order matters here: the flag and the reference-database call must happen while
				// the rows can still be read, because a row's current values are inaccessible
				// after Delete.
				aListOfDataRows.ForEach(x => PBCfg.DeletedSet(x));
				PBF.ToReferenceDatabaseDataRows(aListOfDataRows.ToArray(), "Delete", 212);
				aListOfDataRows.ForEach(x => x.Delete());

				using (SQLiteTransaction sqlTransaction = Session.BeginTransaction())
					{
					// Update writes every pending change in the table, not only the selected rows.
					SqlDataAdapter.Update(aDataTable);

					sqlTransaction.Commit();
					}

				// The single IN statement removes all selected rows on its first run, so the
				// remaining selected rows are accepted once one of them went through.
				if (aListOfDataRows.Any(x => x.RowState == DataRowState.Detached))
					{
					aListOfDataRows.Where(x => x.RowState == DataRowState.Deleted).ToList().ForEach(x => x.AcceptChanges());
					}
				}

			//== test result
			bool finalResult = !dataTable
				.Rows
				.OfType<DataRow>()
				.Where(x => PBCfg.IsDeletedOrHasDeletedChildren(x))
				.Any();

			return finalResult;
			}

		/// <summary>
		/// Returns false for rows outside _Groups and true otherwise. It collects the primary keys
		/// of base-table rows that share the group row's workspace id, its name in the group's
		/// column, and its NameId. It then removes the group row from memory only, because Delete
		/// followed by AcceptChanges writes nothing. Finally it deletes the collected rows both
		/// locally and in the database.
		/// </summary>
		private bool DeleteGroup(DataRow aDataRow)
			{
			if (aDataRow.Table.TableName != Common.Database.Table._Groups.ToString())
				return false;

			DataTable dataTable = PBCfg.GetBaseDataTableOfGroupTable(aDataRow);

			// The group row's values are read before it is deleted, because they can't be read
			// afterwards.
			string workspaceId = PBCfg.ColumnValueWorkspaceId(aDataRow);
			string aGroupName = PBCfg.ColumnValueName(aDataRow);
			string aColumnName = PBCfg.ColumnValueColumnName(aDataRow);
			long aNameId = PBCfg.ColumnValueNameId(aDataRow);

			// For a group named X over column C, a base row qualifies when its C value is X and
			// its workspace id and NameId equal the group's.
			List<string> IDs = (from DataRow dr in dataTable.Rows
								where PBCfg.ColumnValueWorkspaceId(dr) == workspaceId
								where PBCfg.ColumnValueAsString(dr, aColumnName) == aGroupName
								where PBCfg.ColumnValueNameId(dr) == aNameId
								select PBCfg.ColumnValuePrimaryKey(dr))
								.ToList();


			aDataRow.Delete();
			aDataRow.AcceptChanges();

			// Rows already in Deleted state are filtered out before their key is read.
			List<DataRow> groupedDataRows = dataTable.Rows.OfType<DataRow>()
				.Where(x => x.RowState != DataRowState.Deleted && IDs.Contains(PBCfg.ColumnValuePrimaryKey(x)))
				.ToList();
			groupedDataRows.ForEach(x => x.Delete());

			using (SQLiteDataAdapter SqlDataAdapter = DBH.CreateSqliteDataAdapterCompletely(
					VMPDB.Instance[dataTable.TableName],
					Session,
					DBH.WhereClause(ColumnsCommonlyUsed._Id.ToString(), IDs, false, false),
					false,
					true,
					0))
				{
				SqlDataAdapter.ContinueUpdateOnError = true;
				SqlDataAdapter.DeleteCommand.CommandText = string.Format("delete from {0} where {1} in {2}",
					dataTable,
					ColumnsCommonlyUsed._Id,
					DBH.CreateParameterForWhereInOrNotInCondition(IDs));

				using (SQLiteTransaction sqlTransaction = Session.BeginTransaction())
					{
					// Only base-table rows from this table marked Deleted are written; the grouped
					// rows were marked Deleted above.
					SqlDataAdapter.Update(dataTable);

					sqlTransaction.Commit();
					}

				if (groupedDataRows.Any(x => x.RowState == DataRowState.Detached))
					{
					groupedDataRows.Where(x => x.RowState == DataRowState.Deleted).ToList().ForEach(x => x.AcceptChanges());
					}
				}

			return true;
			}
		/// <summary>
		/// Deletes the selected rows except default ones. The extra condition keeps rows whose
		/// _IsDefault isn't '0' in the database, and those same rows are never deleted locally. For
		/// example, with IDs a, b and c where b is default, a and c are deleted and b stays in both
		/// places. Exceptions are logged, and the result reports whether any row of the base table
		/// is still deleted or has deleted children.
		/// </summary>
		private bool DeleteSetup(System.Data.DataTable aDataTable, List<DataRow> aListOfDataRows)
			{
			List<string> IDs = aListOfDataRows.Select(x => PBCfg.ColumnValuePrimaryKey(x)).ToList();


			// Example Query that may be used: DELETE FROM Games WHERE Platform NOT IN ('PC','XBox360') AND IsDefault = '0';
			string whereClauseAdditionForIsDefault = string.Format(" and {0} == '0'", ColumnsCommonlyUsed._IsDefault);

			DataTable dataTable = aDataTable;

			try
				{
				// For a group table, the adapter and the final check use the base table of the
				// first row's group, while the Update call below writes aDataTable.
				if (PBCfg.IsAGroupDataTable(aDataTable))
					{
					dataTable = PBCfg.GetBaseDataTableOfGroupTable(aListOfDataRows[0]);
					}

				using (SQLiteDataAdapter SqlDataAdapter = DBH.CreateSqliteDataAdapterCompletely(
					VMPDB.Instance[dataTable.TableName],
					Session,
					DBH.WhereClause(ColumnsCommonlyUsed._Id.ToString(), IDs, false, false) + whereClauseAdditionForIsDefault,
					false,
					true,
					0))
					{
					SqlDataAdapter.ContinueUpdateOnError = true;
					SqlDataAdapter.DeleteCommand.CommandText = string.Format("delete from {0} where {1} in {2}{3}",
						dataTable,
						ColumnsCommonlyUsed._Id,
						DBH.CreateParameterForWhereInOrNotInCondition(IDs),
						whereClauseAdditionForIsDefault);


					aListOfDataRows
						.Where(x => !PBCfg.ColumnValueIsDefault(x))
						.ToList()
						.ForEach(x => x.Delete());

					using (SQLiteTransaction sqlTransaction = Session.BeginTransaction())
						{
						SqlDataAdapter.Update(aDataTable);

						sqlTransaction.Commit();
						}

					if (aListOfDataRows.Any(x => x.RowState == DataRowState.Detached))
						{
						aListOfDataRows.Where(x => x.RowState == DataRowState.Deleted).ToList().ForEach(x => x.AcceptChanges());
						}
					}
				}
			catch (Exception ex)
				{
				Logger.Error(ex, 292, "DeleteSetup");
				}


			bool finalResult = !dataTable
				.Rows
				.OfType<DataRow>()
				.Where(x => PBCfg.IsDeletedOrHasDeletedChildren(x))
				.Any();
			return finalResult;
			}

		/// <summary>
		/// Deletes in memory every Channels row whose foreign key matches no RecorderChannels
		/// primary key. For example, with recorder-channel keys {r1} and channel foreign keys {r1,
		/// r2}, the channels pointing at r2 are deleted. The closing AcceptChanges detaches them,
		/// so no later adapter update sees them as pending deletes.
		/// </summary>
		private void DeleteDataRowsOfTableRecorderChannels()
			{
			var dataTableRecorderChannels = DataSet.Tables[Table.RecorderChannels.ToString()];
			var dataTableChannels = DataSet.Tables[Common.Database.Table.Channels.ToString()];

			// Committing first drops channel rows already in Deleted state, whose foreign key
			// could not be read below.
			dataTableChannels.AcceptChanges();

			var listOfPrimaryKeysOfRecorderChannels = dataTableRecorderChannels
											.Rows
											.OfType<DataRow>()
											.Select(x => PBCfg.ColumnValuePrimaryKey(x))
											.ToList();

			var listOfForeignKeys = dataTableChannels
											.Rows
											.OfType<DataRow>()
											.Select(x => PBCfg.ColumnValueForeignKey(x))
											.Distinct()
											.Except(listOfPrimaryKeysOfRecorderChannels)
											.ToList();

			int ordinalOfForeignKey = PBCfg.ColumnOrdinalForeignKey(dataTableChannels);
			dataTableChannels
				.Rows
				.OfType<DataRow>()
				.Where(x => listOfForeignKeys.Contains<object>(x[ordinalOfForeignKey]))
				.ToList()
				.ForEach(x => x.Delete());

			DataSet.AcceptChanges();
			}
		private bool IsDeleteFromRecycleBinOperation()
			{
			return (Operation & Enums.Operations.DeleteFromRecyleBin) == Enums.Operations.DeleteFromRecyleBin;
			}
		/// <summary>
		/// Works like the plain delete runner but suspends tree redraws while the handler runs.
		/// Afterwards it rebuilds the tree's roots from the view model so that removed rows
		/// disappear from the tree.
		/// </summary>
		private bool OperationsDeleteFromRecycleBinBasic()
			{
			try
				{
				TreeView.BeginUpdate();

				using (Session = new SQLiteConnection(DBH.CreateSqliteConnectionString(ProjectDataBase, true, true, 4096, 10000, 3), true))
					{
					Session.Open();

					OperationsMoveRestoreDeleteAndDeleteFromRecycleBin[Operation].Invoke();

					Session.Close();
					}
				}
			catch (Exception ex)
				{
				Logger.Error(ex, 337, "OperationsDeleteFromRecycleBinBasic");
				}
			finally
				{
				DataSet.AcceptChanges();
				PBCfg.VisibleIfCanHaveChildrenAndHasChildren(DataSet, false);
				DataSet.AcceptChanges();
				TreeView.EndUpdate();
				TreeView.Roots = VMPDB.TreeGetRoot();
				}

			return true;
			}
		/// <summary>
		/// Rows are removed locally first. DeletedLog and its child tables are then written both
		/// before and after the ancestors' flags are recomputed, so the removals and the new flag
		/// values both reach the database. Nothing is written when DeleteFromRecycleBin returns
		/// false.
		/// </summary>
		private bool OperationDeleteFromRecycleBin()
			{
			DataRow theDataRowSelected = DataRowsSelected.First();
			DataRelation theDataRelation = PBCfg.GetParentDataRelation(theDataRowSelected, 0);
			if (theDataRelation != null)
				{
				theDataRowSelected = theDataRowSelected.GetParentRow(theDataRelation);
				}

			if (DeleteFromRecycleBin(DataTable, DataRowsSelected))
				{
				UpdateDatabase(DataSet.Tables[Common.Database.Table.DeletedLog.ToString()]);

				OnDeleteFromRecycleBinSetDeletedChildrenFlagForParentsOfSelectedDataRows(theDataRowSelected);

				UpdateDatabase(DataSet.Tables[Common.Database.Table.DeletedLog.ToString()]);
				}

			return true;
			}

		/// <summary>
		/// Writes the pending changes of every child table first, recursing through child
		/// relations, and then the table itself. Each table gets its own transaction. A failed
		/// update is logged and its transaction is disposed without commit, which rolls it back,
		/// while tables already written stay committed.
		/// </summary>
		private void UpdateDatabase(System.Data.DataTable aDataTable)
			{
			using (SQLiteDataAdapter sqlDataAdapter = DBH.CreateSqliteDataAdapterCompletely(
					VMPDB.Instance[aDataTable.TableName],
					Session,
					(string)null,
					false,
					true,
					0))
				{
				sqlDataAdapter.ContinueUpdateOnError = true;

				if (aDataTable.ChildRelations.Count > 0)
					{
					foreach (DataRelation cr in aDataTable.ChildRelations)
						{
						UpdateDatabase(cr.ChildTable);
						}
					}

				using (SQLiteTransaction sqlTransaction = Session.BeginTransaction())
					{
					try
						{
						sqlDataAdapter.Update(aDataTable);

						sqlTransaction.Commit();
						}
					catch (Exception ex)
						{
						Logger.Error(ex, 397, "UpdateDatabase");
						}
					}
				}

			}
		/// <summary>
		/// Sets this row's DeletedChildren flag from HasDeletedChildren and then repeats for the
		/// parent of every parent relation. The walk therefore runs from the row upward, whereas
		/// the delete variant updates ancestors first.
		/// </summary>
		private static void OnDeleteFromRecycleBinSetDeletedChildrenFlagForParentsOfSelectedDataRows(System.Data.DataRow aDataRow)
			{
			bool res = PBCfg.HasDeletedChildren(aDataRow);
			PBCfg.DeletedChildrenSet(aDataRow, res);

			if (aDataRow.Table.ParentRelations.Count > 0)
				{
				foreach (DataRelation theDataRelation in aDataRow.Table.ParentRelations)
					{
					DataRow todoDataRow = aDataRow.GetParentRow(theDataRelation);

					OnDeleteFromRecycleBinSetDeletedChildrenFlagForParentsOfSelectedDataRows(todoDataRow);
					}
				}
			}
		/// <summary>
		/// A table without child relations deletes all its given rows and returns true. Above that
		/// level, the result is true only when some recursion reached such a table. For each row,
		/// qualifying children are removed recursively. The row itself is deleted only when no
		/// relation left a child that is not in Deleted state and not flagged deleted. Otherwise it
		/// keeps DeletedChildren when deleted children also remain.
		/// </summary>
		private bool DeleteFromRecycleBin(System.Data.DataTable aDataTable, List<DataRow> aListOfDataRows)
			{
			bool result = false;



			if (aDataTable.ChildRelations.Count != 0)
				{
				foreach (DataRow dataRow in aListOfDataRows.ToList())
					{
					if (dataRow.Table.TableName == Common.Database.Table._Groups.ToString())
						{
						// Groups rows with no name are skipped, which leaves them in place.
						if (dataRow[Common.Database._GroupsColumns._Name.ToString()] == System.DBNull.Value)
							{
							continue;
							}
						}

					bool localIsSetAsDeleted = true;
					bool isNonGroupGroupsChild = false;

					foreach (DataRelation localDataRelation in dataRow.Table.ChildRelations)
						{
						DataTable localChildTable = localDataRelation.ChildTable;
						// Children already in Deleted state are skipped. Children that have
						// children but are neither deleted nor have deleted children are left out
						// of the recursion.
						List<DataRow> tempListOfDataRows =
							dataRow
							.GetChildRows(localDataRelation)
							.Where(x => !(x.RowState == DataRowState.Deleted))
							.Where(x => !(PBCfg.HasChildren(x) && !PBCfg.IsDeletedOrHasDeletedChildren(x)))
							.ToList();

						// The row's own flags are cleared on every relation pass, and
						// DeletedChildren may be set again below.
						PBCfg.DeletedAndDeletedChildrenClear(dataRow);

						if (tempListOfDataRows.Any())
							{
							result |= DeleteFromRecycleBin(localChildTable, tempListOfDataRows);
							}

						// Children the recursion did not delete that are still flagged deleted
						// mean the row keeps deleted content.
						bool isInformationOrChannelsChild = tempListOfDataRows
							.Where(x => !(x.RowState == DataRowState.Deleted))
							.Any(x => PBCfg.IsDeleted(x));

						// For a _Groups child table, unnamed group rows don't count as live
						// children, matching the skip at the top of the loop.
						if (localDataRelation.ChildTable.TableName == Common.Database.Table._Groups.ToString())
							{
							isNonGroupGroupsChild |= dataRow
										.GetChildRows(localDataRelation)
										.Where(x => !(x.RowState == DataRowState.Deleted))
										.Where(x => !(x[Common.Database._GroupsColumns._Name.ToString()] == System.DBNull.Value))
										.Any(x => PBCfg.IsNotDeleted(x));
							}
						else
							{
							System.Data.DataRow[] rcs = dataRow.GetChildRows(localDataRelation);
							isNonGroupGroupsChild |= rcs
								.Where(x => !(x.RowState == DataRowState.Deleted))
								.Any(x => PBCfg.IsNotDeleted(x));
							}

						if (isInformationOrChannelsChild && isNonGroupGroupsChild)
							{
							PBCfg.DeletedChildrenSet(dataRow);
							localIsSetAsDeleted = false;
							}
						}

					if (localIsSetAsDeleted && !isNonGroupGroupsChild)
						{
						dataRow.Delete();
						}
					}

				return result;
				}
			else
				{
				aListOfDataRows.ForEach(x => x.Delete());
				return true;
				}
			}
		private bool IsMoveOperation()
			{
			return (Operation & Enums.Operations.MoveToRecycleBin) == Enums.Operations.MoveToRecycleBin;
			}
		/// <summary>
		/// Moving opens no connection and writes nothing to the database. It only sets flags in the
		/// DataSet and, unlike the delete runners, leaves those edits pending.
		/// </summary>
		private bool OperationsMoveBasic()
			{
			try
				{
				OperationMoveToRecycleBin();
				}
			catch (Exception ex)
				{
				Logger.Error(ex, 507, "OperationsMoveBasic");
				}
			finally
				{
				PBCfg.VisibleIfCanHaveChildrenAndHasChildren(DataSet, false);
				}

			return true;
			}
		/// <summary>
		/// Flags are pushed upward from the parent of every selected row through every parent
		/// relation, and each parent's group visibility is refreshed. Nothing above the selection
		/// changes when Move returns false.
		/// </summary>
		private bool OperationMoveToRecycleBin()
			{
			if (Move(DataTable, DataRowsSelected))
				{
				foreach (DataRow theDataRow in DataRowsSelected)
					{
					foreach (DataRelation theDataRelation in theDataRow.Table.ParentRelations)
						{
						DataRow theTargetDataRow = theDataRow.GetParentRow(theDataRelation);

						if (theTargetDataRow != null)
							{
							OnMoveSetDeletedChildrenFlagForParentsOfSelectedDataRows(theTargetDataRow);

							ProjectBrowserForm.GroupDataRowVisibility(theTargetDataRow);
							}
						}
					}

				int ordinalOfId = PBCfg.ColumnOrdinalId(DataTable);
				List<string> IDs = DataRowsSelected.Select(x => (string)x[ordinalOfId]).ToList();
				}

			return true;
			}
		/// <summary>
		/// Walks to the top through the first parent relation, then sets DeletedChildren on each
		/// row on the way back down. A null row or a non-grouping group row stops the walk, so rows
		/// above such a group stay unchanged.
		/// </summary>
		private static void OnMoveSetDeletedChildrenFlagForParentsOfSelectedDataRows(System.Data.DataRow aDataRow)
			{
			if (aDataRow == null || PBCfg.IsNonGroupingGroup(aDataRow))
				{
				return;
				}

			if (aDataRow.Table.ParentRelations.Count > 0)
				{
				DataRow parent = aDataRow.GetParentRow(aDataRow.Table.ParentRelations[0]);
				OnMoveSetDeletedChildrenFlagForParentsOfSelectedDataRows(parent);
				}

			PBCfg.DeletedChildrenSet(aDataRow);
			}
		/// <summary>
		/// A table without child relations flags all given rows and returns true. Otherwise each
		/// row's children are moved first. A row with no undeleted child left gets Deleted and
		/// DeletedChildren; otherwise it gets only DeletedChildren. A relation with no children
		/// flags the row Deleted. Because the result accumulates across rows, once it is true a
		/// later row takes the flag branch even if its own recursion returned false.
		/// </summary>
		private bool Move(System.Data.DataTable aDataTable, List<DataRow> aListOfDataRows)
			{
			bool result = false;
			if (aDataTable.ChildRelations.Count > 0)
				{
				foreach (DataRow theDataRow in aListOfDataRows)
					{
					foreach (DataRelation theDataRelation in aDataTable.ChildRelations)
						{
						System.Data.DataTable theChildTable = theDataRelation.ChildTable;
						List<DataRow> theListOfChildRows;
						theListOfChildRows = theListOfChildRows = theDataRow.GetChildRows(theDataRelation).ToList();

						if (theListOfChildRows.Any())
							{
							result |= Move(theChildTable, theListOfChildRows);

							if (result)
								{
								if (theListOfChildRows.Any(x => PBCfg.IsNotDeleted(x)))
									{
									PBCfg.DeletedChildrenSet(theDataRow);
									}
								else
									{
									PBCfg.DeletedSet(theDataRow);
									PBCfg.DeletedChildrenSet(theDataRow);
									}
								}
							}
						else
							{
							PBCfg.DeletedSet(theDataRow);
							}
						}
					}

				return result;
				}
			else
				{
				return MoveBySetDeletedFlag(aListOfDataRows, PBCfg.DeletedSet);
				}
			}
		/// <summary>
		/// Applies the given action to every row and always returns true; Move passes
		/// PBCfg.DeletedSet.
		/// </summary>
		private bool MoveBySetDeletedFlag(List<DataRow> aListOfSourceDataRows, Action<System.Data.DataRow> Action)
			{
			aListOfSourceDataRows
						.ForEach(x => Action.Invoke(x));

			return true;
			}
		private bool IsRestoreOperation()
			{
			return (Operation & Enums.Operations.RestoreFromRecyleBin) == Enums.Operations.RestoreFromRecyleBin;
			}
		/// <summary>
		/// Restoring only clears flags in memory. Afterwards the tree's roots are rebuilt from the
		/// view model and sorted, so restored rows reappear in order.
		/// </summary>
		private bool OperationsRestoreBasic()
			{
			try
				{
				TreeView.BeginUpdate();

				OperationsMoveRestoreDeleteAndDeleteFromRecycleBin[Operation].Invoke();
				}
			catch (Exception ex)
				{
				Logger.Error(ex, 641, "OperationsRestoreBasic");
				}
			finally
				{
				PBCfg.VisibleIfCanHaveChildrenAndHasChildren(DataSet, false);

				TreeView.EndUpdate();

				TreeView.Roots = VMPDB.TreeGetRoot();
				TreeView.Sort();
				}

			return true;
			}
		/// <summary>
		/// Only the first selected row's parents are walked, so ancestors of other selected rows
		/// keep their flags when those parents differ.
		/// </summary>
		private bool OperationRestoreFromRecycleBin()
			{
			if (Restore(DataTable, DataRowsSelected, null))
				{
				DataRow theDataRowSelected = DataRowsSelected.First();
				foreach (DataRelation theDataRelation in theDataRowSelected.Table.ParentRelations)
					{
					OnRestoreSetDeletedChildrenFlagForParentsOfSelectedDataRows(theDataRowSelected.GetParentRow(theDataRelation));
					}
				}

			return true;
			}

		/// <summary>
		/// Recurses through parent relation 0 to the top first, so ancestors are cleared before
		/// this row. Each row also has ToReferenceDatabase set and Invisible cleared.
		/// </summary>
		private void DeletedClear(System.Data.DataRow aDataRow)
			{
			if (aDataRow.Table.ParentRelations.Count > 0)
				{
				DataRow parent = aDataRow.GetParentRow(PBCfg.GetParentDataRelation(aDataRow, 0));
				DeletedClear(parent);
				}

			PBCfg.DeletedClear(aDataRow);
			PBCfg.ToRefereneceDatabaseSet(aDataRow);
			PBCfg.InvisibleClear(aDataRow);
			}

		/// <summary>
		/// For a row with parent relations, this clears Deleted, and also DeletedChildren when no
		/// deleted children remain, then continues to the parent through each relation. The top row
		/// only has DeletedChildren cleared when nothing under it is deleted, and its Deleted flag
		/// is left unchanged.
		/// </summary>
		private static void OnRestoreSetDeletedChildrenFlagForParentsOfSelectedDataRows(System.Data.DataRow aDataRow)
			{
			if (aDataRow.Table.ParentRelations.Count > 0)
				{
				foreach (DataRelation theDataRelation in aDataRow.Table.ParentRelations)
					{
					if (!PBCfg.HasDeletedChildren(aDataRow))
						{
						PBCfg.DeletedChildrenClear(aDataRow);
						PBCfg.DeletedClear(aDataRow);
						}
					else
						{
						PBCfg.DeletedClear(aDataRow);
						}

					DataRow parent = aDataRow.GetParentRow(theDataRelation);

					OnRestoreSetDeletedChildrenFlagForParentsOfSelectedDataRows(parent);
					}
				}
			else
				{
				// Assume it's a Project folder that has no parent row

				if (!PBCfg.HasDeletedChildren(aDataRow))
					{
					PBCfg.DeletedChildrenClear(aDataRow);
					}

				return;
				}
			}
		/// <summary>
		/// Mirrors Move but clears flags instead of setting them. Each row's children are restored
		/// first, with the row passed as their parent. A row loses both flags only when none of its
		/// children stays deleted, and a relation with no children clears the row's Deleted flag.
		/// </summary>
		private bool Restore(System.Data.DataTable aDataTable, List<DataRow> aListOfDataRows, System.Data.DataRow aParentDataRow)
			{
			bool result = false;
			if (aDataTable.ChildRelations.Count > 0)
				{
				foreach (DataRow theDataRow in aListOfDataRows)
					{
					foreach (DataRelation theDataRelation in aDataTable.ChildRelations)
						{
						System.Data.DataTable theChildTable = theDataRelation.ChildTable;
						List<DataRow> theListOfChildRows;
						theListOfChildRows = theListOfChildRows = theDataRow.GetChildRows(theDataRelation).ToList();

						if (theListOfChildRows.Any())
							{
							result |= Restore(theChildTable, theListOfChildRows, theDataRow);

							if (result)
								{
								if (!theListOfChildRows.Any(x => PBCfg.IsDeleted(x)))
									{
									PBCfg.DeletedChildrenClear(theDataRow);
									PBCfg.DeletedClear(theDataRow);
									}
								}
							}
						else
							{
							PBCfg.DeletedClear(theDataRow);
							}
						}
					}

				return result;
				}
			else
				{
				return RestoreByClearDeletedFlag(aListOfDataRows, aParentDataRow, PBCfg.DeletedClear);
				}
			}
		/// <summary>
		/// Clears the flag on every row. With a parent given, returns false while any master row
		/// under the parent's first child relation is still deleted.
		/// No list shows when the browser hides every empty one (GetVisibleListView gives null).
		/// </summary>
		private bool RestoreByClearDeletedFlag(List<DataRow> aListOfDataRows, DataRow aParentDataRow, Action<DataRow> Action)
			{
			ListView?.BeginUpdate();

			DataRow item = aListOfDataRows.First();

			aListOfDataRows.ForEach(x => Action.Invoke(x));

			ListView?.EndUpdate();

			// For example, if the parent's first child relation holds two master rows and one is
			// still flagged deleted, this returns false. Restore then leaves the parent's flags
			// unchanged unless an earlier result was already true.
			if (aParentDataRow != null)
				{
				return !(aParentDataRow
				.GetChildRows(PBCfg.GetChildDataRelation(aParentDataRow, 0))
				.Where(x => PBCfg.IsMaster(x))
				.Any(x => PBCfg.IsDeleted(x))
				);
				}
			else
				{
				return true;
				}

			}

		/// <summary>
		/// Removes from the visible list every row whose deleted flag is now clear; an absent or
		/// empty list is left alone.
		/// </summary>
		private void RemoveRestoredRowsFromListView()
			{
			if (ListView == null || ListView.GetItemCount() < 1)
				{
				return;
				}

			ListView.BeginUpdate();

			ListView.RemoveObjects(ListView.Objects.OfType<DataRow>().Where(x => PBCfg.IsNotDeleted(x)).ToList());

			ListView.EndUpdate();
			}

		/// <summary>
		/// Logs a finished task's status: RanToCompletion and Faulted at debug level, Canceled at
		/// info level, and any other status not at all. An unfinished task is logged as a warning.
		/// </summary>
		private void OnAnyOption(System.Threading.Tasks.Task<bool> task)
			{
			if (task.IsCompleted)
				{
				switch (task.Status)
					{
					default:
						break;
					case System.Threading.Tasks.TaskStatus.RanToCompletion:
						Logger.Debug(string.Format("{0}", task.Status));
						break;
					case System.Threading.Tasks.TaskStatus.Faulted:
						Logger.Debug(string.Format("{0}", task.Status));
						break;
					case System.Threading.Tasks.TaskStatus.Canceled:
						Logger.Info("Task.Status.Canceled' is currently ignored (i.e. not implemented).");
						break;
					}
				}
			else
				{
				Logger.Warn(string.Format("Task.Status is not 'IsCompleted' but '{0}'.", task.Status));
				}
			}

		private static void IfInvalidOperationThrowException(Enums.Operations operation, Table aTable)
			{
			// Enum.IsDefined accepts only values equal to a named member, so a combination of
			// flags without its own member is rejected, and None is rejected as well.
			if (!Enum.IsDefined(typeof(Enums.Operations), operation)
				|| operation == Enums.Operations.None
				)
				{
				throw new InvalidEnumArgumentException(
					operation.ToString(),
					(int)operation,
					typeof(Enums.Operations));
				}
			}

		#region IDisposable & IDisposable Impl

		/// <summary>
		/// Only marks the instance as disposed and releases no field, so the Session connection's
		/// lifetime depends solely on the using blocks.
		/// </summary>
		protected virtual void Dispose(bool disposing)
			{
			if (disposed)
				return;

			disposed = true;
			}

		public void Dispose()
			{
			this.Dispose(true);
			GC.SuppressFinalize(this);
			}

		public void Close()
			{
			this.Dispose();
			}

		~OpMoveRestoreDelete()
			{
			this.Dispose(false);
			}
		#endregion

		}

	}
