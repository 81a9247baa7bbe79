using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ELSAVIO.Common.Logging;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using EventArgs = System.EventArgs;
using ELSAVIO.Common.Database;
using static ELSAVIO.Common.DBH;
using System.Text.RegularExpressions;
using System.Reflection;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
	/// <summary>
	/// Provide all Database functions.
	/// </summary>
	public class MeasurementsEditorDB
	{
		/// <summary>
		/// The parts of the form caption
		/// </summary>
		private enum CaptionFormat
		{
			/// <summary>
			/// Base holds a {0} slot that is filled afterwards with either nothing, Add2ndId or
			/// AddLastId.
			/// </summary>
			Base,
			Add2ndId,
			AddLastId
		}

		/// <summary>
		/// The SelectStatement container
		/// </summary>
		private static Dictionary<bool, Dictionary<string, string>> SelectStatements = new Dictionary<bool, Dictionary<string, string>>()
		{
			{
				false,      // for single measurement
				new Dictionary<string, string>()
				{
					{ Table.Measurements.ToString(),     $"select * from {Table.Measurements} where {MeasurementsColumns._Id} = {{0}}" },
					{ Table.RecorderChannels.ToString(), $"select * from {Table.RecorderChannels} where {RecorderChannelsColumns._Id} = {{0}}" },
					{ Table.Workspaces.ToString(),       $"select {WorkspacesColumns._Id}, {WorkspacesColumns._Name} from {Table.Workspaces} where {WorkspacesColumns._Id} = '{{0}}'" },
					{ Table.Recorders.ToString(),        $"select {RecordersColumns._Id}, {RecordersColumns._Name} from {Table.Recorders} where {RecordersColumns._Id} = '{{0}}'" },
				}
			},
			{
				true,     // for multiple measurements
				new Dictionary<string, string>()
				{
					{ Table.Measurements.ToString(),     $"select {{0}}, {{1}} from {Table.Measurements} where {MeasurementsColumns._Id} in {{{{0}}}}" },
					{ Table.RecorderChannels.ToString(), $"select {{0}}, {{1}} from {Table.RecorderChannels} where {RecorderChannelsColumns._Id} in {{{{0}}}}" },
					{ Table.Workspaces.ToString(),       $"select {WorkspacesColumns._Id}, {WorkspacesColumns._Name} from {Table.Workspaces} where {WorkspacesColumns._Id} = '{{0}}'" },
					{ Table.Recorders.ToString(),        $"select {RecordersColumns._Id}, {RecordersColumns._Name} from {Table.Recorders} where {RecordersColumns._Id} = '{{0}}'" },
				}
			},
		};
		/// <summary>
		/// For these tables the multiple-rows statements still hold column placeholders.
		/// CreateMultipleRowsMeasurementsSelectStmt fills them in once from the database schema.
		/// </summary>
		private static List<Table> MultiMeasurementTables = new List<Table>()
		{
			Table.Measurements,
			Table.RecorderChannels,
		};

		/// <summary>
		/// The format strings of the form caption
		/// </summary>
		private static Dictionary<CaptionFormat, string> CaptionFormats = new Dictionary<CaptionFormat, string>()
		{
			{ CaptionFormat.Base,     ("Measurements Editor [ {0} '{1}': '{2}'{{0}} ]") },
			{ CaptionFormat.Add2ndId, (", '{0}'") },
			{ CaptionFormat.AddLastId, (", ..., '{0}'") },
		};

		/// <summary>
		/// Backing field of <see cref="IsDataSetModified"/>
		/// </summary>
		private bool IsDataSetModified_;

		/// <summary>
		/// Gets or sets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is disposed; otherwise, <c>false</c>.
		/// </value>
		private bool disposed = false;


		// Singleton
		/// <summary>
		/// Stores the singleton instance of the <see cref="MeasurementsEditorDB"/> class.
		/// </summary>
		private static readonly Lazy<MeasurementsEditorDB> _instance = new Lazy<MeasurementsEditorDB>(() =>
		{
			// The reflection check makes sure the singleton can only be built through the single
			// private parameterless constructor. Adding any other constructor makes the first
			// access to Instance throw.
			ConstructorInfo[] ctors = typeof(MeasurementsEditorDB).GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

			if (ctors.Count() != 1)
			{
				throw new InvalidOperationException(String.Format("Type {0} must have exactly one constructor.", typeof(MeasurementsEditorDB)));
			}

			var ctor = ctors.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);
			if (ctor == null)
			{
				throw new InvalidOperationException(String.Format("The constructor for {0} must be private and take no parameters.", typeof(MeasurementsEditorDB)));
			}

			return (MeasurementsEditorDB)ctor.Invoke(null);
		});

		/// <summary>
		/// Gets the instance of the <see cref="MeasurementsEditorDB"/> class.
		/// </summary>
		public static MeasurementsEditorDB Instance
		{
			get
			{
				return _instance.Value;
			}
		}

		#region properties

		/// <summary>
		/// Event for Measurements-Data-Dataset modifications
		/// </summary>
		public event EventHandler<EventArgs> ProjectDataSetModified;

		/// <summary>
		/// Gets or sets the ActionFeedBack.
		/// </summary>
		/// <value>
		/// The CurrMeasurementsEditorData.
		/// </value>
		internal Action<CALDAZA.SOLROTOR.Common.IPCM.Data.ClientData> ActionFeedBack
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the CurrMeasurementsEditorData.
		/// </summary>
		/// <value>
		/// The CurrMeasurementsEditorData.
		/// </value>
		private ClientData CurrMeasurementsEditorData
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the project data set.
		/// </summary>
		/// <value>
		/// The project data set.
		/// </value>
		public DataSet ProjectDataSet
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the workspaces data table.
		/// </summary>
		/// <value>
		/// The workspaces data table.
		/// </value>
		public DataTable WorkspacesDataTable
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the measurements data table.
		/// </summary>
		/// <value>
		/// The measurements data table.
		/// </value>
		public DataTable MeasurementsDataTable
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the data tables.
		/// </summary>
		/// <value>
		/// The data tables.
		/// </value>
		private Dictionary<string, DataTable> DataTables
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the data table default views.
		/// </summary>
		/// <value>
		/// The data table default views.
		/// </value>
		private Dictionary<string, DataView> DataTableDefaultViews
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="MeasurementsEditorDB"/> is multiple rows measurements select stmt created.
		/// </summary>
		/// <value>
		///   <c>true</c> if [was multiple rows measurements select statement created]; otherwise, <c>false</c>.
		/// </value>
		private bool WasMultipleRowsMeasurementsSelectStmtCreated
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates whether or not the <see cref="ProjectDataSet"/> was modified.
		/// </summary>
		public bool IsDataSetModified
		{
			get
			{
				return IsDataSetModified_;
			}

			set
			{
				// The event fires only when the value actually changes, so subscribers see
				// transitions rather than every edit.
				if (value == IsDataSetModified_)
				{
					return;
				}

				IsDataSetModified_ = value;

				ProjectDataSetModified?.Invoke(this, new EventArgs());
			}
		}

		/// <summary>
		/// Determines whether this instance is multiple measurements.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is multiple measurements; otherwise, <c>false</c>.
		/// </returns>
		public bool HasManyDataRows
		{
			get
			{
				// CurrMeasurementsEditorData is set only by NewData, so this must not be read
				// before NewData has run.
				return CurrMeasurementsEditorData.HasMultipleDataRows;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has single data row.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance has single data row; otherwise, <c>false</c>.
		/// </value>
		public bool HasSingleDataRow
		{
			get
			{
				return !CurrMeasurementsEditorData.HasMultipleDataRows;
			}
		}

		#endregion // properties

		// private constructor for instance
		/// <summary>
		/// Prevents a default instance of the <see cref="MeasurementsEditorDB" /> class from being created.
		/// </summary>
		private MeasurementsEditorDB()
		{
			Init();
		}

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Init()
		{
			ProjectDataSet = new DataSet(nameof(ProjectDataSet));
			// With constraints enforced, filled or edited rows that break table constraints throw
			// instead of being kept.
			ProjectDataSet.EnforceConstraints = true;

			DataTables = new Dictionary<string, DataTable>();
			DataTableDefaultViews = new Dictionary<string, DataView>();
		}

		/// <summary>
		/// Saves the specified table.
		/// </summary>
		public bool Save()
		{
			bool rowsAffected = false;

			// Update only the Table 'Measurements'
			string table = Table.Measurements.ToString();

			// Measurement-Table CommandText ('select * / addtl. where')
			string selectStmt = string.Format(SelectStatements[HasManyDataRows][table],
																				ELSAVIO.Common.DBH.CreateParameterForWhereInOrNotInCondition(
																					MeasurementsDataTable.Rows.OfType<DataRow>().
																					Select(x => (string)x[MeasurementsColumns._Id.ToString()]).
																					ToList()));

			// Composite values are written into the rows first, so the adapter update below
			// includes them.
			MeasurementsEditorForm.CompositeValue.UpdateDataRows(ProjectDataSet.Tables[table]);

			using (var sqliteConnection = NewSqliteConnection(CurrMeasurementsEditorData.ProjectDatabasePath))
			{
				sqliteConnection.Open();

				using (var dataAdapter = CreateSqliteDataAdapter(selectStmt, sqliteConnection))
				{
					using (var transaction = sqliteConnection.BeginTransaction())
					{
						// Update the single measurement in the dataset
						rowsAffected = (dataAdapter.Update(ProjectDataSet, table) > 0);
						// The flag is reset after the commit even when no row was written, so Save
						// returns false and the form is no longer marked as modified.
						transaction.Commit();
					}
				}
			}

			// Reset the Entities-Modified-'Flag'
			IsDataSetModified = false;
			return rowsAffected;
		}


		/// <summary>
		/// Saves the data before the Measurements Editor is closed.
		/// </summary>
		/// <returns>
		///	<c>true</c> if there are changes else <c>false</c>.
		/// </returns>
		public bool SaveAndClose()
		{
			return Save();
		}

		/// <summary>
		/// Open Measurement Editor with actual data.
		/// </summary>
		/// <param name="currMeasurementsEditorData">List of items to edit in Measurement Editor</param>
		/// <param name="actionFeedBack">Action to tell the client to show "Save" MessageBox</param>
		public void NewData(ClientData currMeasurementsEditorData, Action<CALDAZA.SOLROTOR.Common.IPCM.Data.ClientData> actionFeedBack)
		{
			ActionFeedBack = actionFeedBack;
			CurrMeasurementsEditorData = currMeasurementsEditorData;

			// When IsNewData is false, the tables from the previous fill are kept unchanged.
			if (CurrMeasurementsEditorData.IsNewData)
			{
				FillDataSet();
			}
		}

		/// <summary>
		/// Fills the data set.
		/// </summary>
		private void FillDataSet()
		{
			// create the two-/multiple-rows version of the 'Select' stmt
			CreateMultipleRowsMeasurementsSelectStmt();

			// create all data tables from actual select stmt
			CreateAndFillTables();

			// add some more info for both kind of tables
			if (CurrMeasurementsEditorData.Table == Table.Measurements)
			{
				// The Workspaces or Recorders table acts as the parent and supplies the name shown
				// in the form caption.
				WorkspacesDataTable = ProjectDataSet.Tables[Table.Workspaces.ToString()];
				MeasurementsDataTable = ProjectDataSet.Tables[Table.Measurements.ToString()];
			}
			else if (CurrMeasurementsEditorData.Table == Table.RecorderChannels)
			{
				WorkspacesDataTable = ProjectDataSet.Tables[Table.Recorders.ToString()];
				MeasurementsDataTable = ProjectDataSet.Tables[Table.RecorderChannels.ToString()];
			}
		}

		/// <summary>
		/// Creates the multiple rows measurements select statement.
		/// </summary>
		private void CreateMultipleRowsMeasurementsSelectStmt()
		{
			// The statements are rewritten in place in a static dictionary. A second rewrite would
			// find no column placeholders left, so it runs only once per process.
			if (WasMultipleRowsMeasurementsSelectStmtCreated)
			{
				return;
			}

			using (var sqliteConnection = NewSqliteConnection(CurrMeasurementsEditorData.ProjectDatabasePath))
			{
				sqliteConnection.Open();

				foreach (var entry in MultiMeasurementTables)
				{
					string table = entry.ToString();

					// record the non-blob column names from the project database file
					var columnNames = sqliteConnection.GetSchema("TableColumns", new string[] { null, null, table, null }).
							Rows.
							OfType<DataRow>().
							Where(x => !Equals(x["DATA_TYPE"], "blob")).
							Select(x => x["COLUMN_NAME"]).
							ToList();

					// record the statement with the column names
					string selectStatement = SelectStatements[true][table];
					// The interpolated string already turned {{{{0}}}} into {{0}}. This Format
					// fills {0} with the columns and {1} with the name column, and leaves {0} for
					// the ID list. Example: "select {0}, {1} from Measurements where MeasurementID
					// in {{0}}" becomes "select A,B, Name from Measurements where MeasurementID in
					// {0}". Blob columns are left out.
					SelectStatements[true][table] =
												string.Format(selectStatement,
															  string.Join(",", columnNames),
															  ColumnsCommonlyUsed._Name);
				}

				// Going by the shown code, the schema query is the only use of this connection.
				sqliteConnection.Close();
			}

			WasMultipleRowsMeasurementsSelectStmtCreated = true;
		}

		/// <summary>
		/// Creates the and fill tables.
		/// </summary>
		private void CreateAndFillTables()
		{
			// The handlers are detached before clearing and filling, so loading the data does not
			// mark the set as modified.
			RemoveEventHandlers();

			ProjectDataSet.Tables.Clear();

			// This relies on Measurements or RecorderChannels being enumerated before Workspaces
			// or Recorders, because those parent queries read Rows[0] of the table filled earlier.
			// An empty result leaves no Rows[0] to read.
			foreach (KeyValuePair<string, string> entry in SelectStatements[HasManyDataRows])
			{
				// create Workspace/Recorder-Tables
				if (string.Equals(entry.Key, Table.Workspaces.ToString()))
				{
					// Only the first row's WorkspaceID is used. Single quotes are doubled so the
					// value fits inside the quoted SQL literal.
					if (CurrMeasurementsEditorData.Table == Table.Measurements)
					{
						// create Workspace-Table
						CreateAndFillTable(entry.Key, string.Format(entry.Value,
														   DataTables[Table.Measurements.ToString()].Rows[0][MeasurementsColumns._WorkspaceId.ToString()].ToString().Replace("'", "''")));
					}
				}
				// create Recorder-Table
				else if (string.Equals(entry.Key, Table.Recorders.ToString()))
				{
					if (CurrMeasurementsEditorData.Table == Table.RecorderChannels)
					{
						// create Recorder-Table
						CreateAndFillTable(entry.Key, string.Format(entry.Value, DataTables[Table.RecorderChannels.ToString()].Rows[0][RecorderChannelsColumns._RecorderSerialNo.ToString()].ToString().Replace("'", "''")));
					}
				}
				else
				{
					// create Measurements-/Recorderchannels-Table
					CreateAndFillTable(entry.Key, string.Format(entry.Value,
																ELSAVIO.Common.DBH.CreateParameterForWhereInOrNotInCondition(CurrMeasurementsEditorData.ListOfIds)));
				}
			}

			// prepare for fresh start
			ProjectDataSet.AcceptChanges();

			// AcceptChanges has already marked the filled rows as unchanged. Attaching the
			// handlers only now means only later edits set IsDataSetModified.
			AddEventHandlers();
		}

		/// <summary>
		/// Creates the and fill tables.
		/// </summary>
		/// <param name="aSelectStmt">The select statement.</param>
		/// <param name="aTableName">Name of the table.</param>
		private void CreateAndFillTable(string aTableName, string aSelectStmt)
		{
			using (var sqliteConnection = NewSqliteConnection(CurrMeasurementsEditorData.ProjectDatabasePath))
			{
				sqliteConnection.Open();

				using (var dataAdapter = CreateSqliteDataAdapter(aSelectStmt, sqliteConnection))
				{
					// Fill adds rows to the table with this name. The tables were cleared
					// beforehand, so repeated loads do not pile up rows.
					dataAdapter.Fill(ProjectDataSet, aTableName);

					DataTables[aTableName] = ProjectDataSet.Tables[aTableName];
					DataTableDefaultViews[aTableName] = ProjectDataSet.Tables[aTableName].DefaultView;
				}

				sqliteConnection.Close();
			}
		}


		/// <summary>
		/// Sets the given column of all measurement rows to the given value.
		/// </summary>
		/// <param name="aDataBaseColumnName">The database column name.</param>
		/// <param name="aValue">The new value.</param>
		public void UpdateMeasurementsDataTable(string aDataBaseColumnName, object aValue)
		{
			try
			{
				// Every assignment raises ColumnChanged, which sets IsDataSetModified. Exceptions
				// are logged and not passed on, so rows before the failing one keep their new
				// value.
				MeasurementsDataTable.
								Rows.
								OfType<DataRow>().ToList().
								ForEach(x =>
								{
									// update Measurements-Table cell with the 'new' value
									x[aDataBaseColumnName] = aValue;
								});
			}
			catch (Exception ex)
			{
				Logger.Error($"Updating table '{Table.Measurements}': {aDataBaseColumnName} = '{aValue}'", ex);
			}
		}

		/// <summary>
		/// Sets the array blobs of the first measurement row.
		/// </summary>
		/// <param name="aYRealArrayBlob">The YRealArray blob.</param>
		/// <param name="aYImagArrayBlob">The YImagArray blob.</param>
		/// <param name="aXArrayBlob">The XArray blob.</param>
		/// <param name="aXAxisType">The x axis type.</param>
		public void UpdateMeasurementsDataTable(byte[] aYRealArrayBlob, byte[] aYImagArrayBlob, byte[] aXArrayBlob, long aXAxisType)
		{
			try
			{
				// Only the first row is written. With no rows the call does nothing.
				var row = MeasurementsDataTable.Rows.OfType<DataRow>().FirstOrDefault();
				if (row == null)
				{
					return;
				}

				// A null blob leaves that cell untouched, so callers pass null for arrays that did
				// not change.
				if (aYRealArrayBlob != null)
				{
					// update Measurements-Table cell with the 'new' value
					row[MeasurementsColumns._YRealArray.ToString()] = aYRealArrayBlob;
				}
				if (aYImagArrayBlob != null)
				{
					// update Measurements-Table cell with the 'new' value
					row[MeasurementsColumns._YImagArray.ToString()] = aYImagArrayBlob;
				}
				if (aXArrayBlob != null)
				{
					// update Measurements-Table cell with the 'new' value
					row[MeasurementsColumns._XArray.ToString()] = aXArrayBlob;
					// XAxisType is written only together with XArray.
					row[MeasurementsColumns._XAxisType.ToString()] = aXAxisType;
				}
			}
			catch (Exception ex)
			{
				Logger.Error($"Updating table '{Table.Measurements}': with blobs for YRealArray, YImagArray and XArray", ex);
			}
		}

		/// <summary>
		/// Sets the parameters blob of all or of the matching measurement rows.
		/// </summary>
		public void UpdateMeasurementsDataTable(byte[] aParametersBlob, string aMeasurementId = null)
		{
			string idColumnName = MeasurementsColumns._Id.ToString();
			string parametersColumnName = MeasurementsColumns._Parameters.ToString();

			try
			{
				// A null ID updates every row. Otherwise only the rows whose MeasurementID equals
				// the given ID are updated, and no match changes nothing.
				if (aMeasurementId == null)
				{
					// single measurement -> all 'Measurement's with 'Parameters' column set
					MeasurementsDataTable.
								Rows.
								OfType<DataRow>().ToList().
								ForEach(x =>
								{
									// update Measurements-Table cell with the 'new' value
									x[parametersColumnName] = aParametersBlob;
								});
				}
				else
				{
					// multiple measurement -> only matching 'Measurement'
					MeasurementsDataTable.
								Rows.
								OfType<DataRow>().
								Where(x => (string)x[idColumnName] == aMeasurementId).ToList().
								ForEach(x =>
								{
									// update Measurements-Table cell with the 'new' value
									x[parametersColumnName] = aParametersBlob;
								});
				}

			}
			catch (Exception ex)
			{
				Logger.Error($"Updating table '{Table.Measurements}': {parametersColumnName} with blob", ex);
			}
		}

		/// <summary>
		/// Called when [MPA unload project received].
		/// </summary>
		public void OnUnloadProjectReceived()
		{
			// The flag is cleared so an unloaded project is not reported as having unsaved
			// changes.
			ProjectDataSet.Tables.Clear();
			IsDataSetModified = false;
		}
		#region metadata and advises

		/// <summary>
		/// Is the single measurement's XAxisType of specified type.
		/// </summary>
		/// <param name="aXAxisType">AxisType to test single measurement against</param>
		/// <returns>
		/// 	<c>true</c> if [this instance] [the specified x axis type]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsXAxisType(int aXAxisType)
		{
			// For multiple rows this always returns false and never reads XAxisType.
			if (HasSingleDataRow)
			{
				// it is a single measurement -> exactly 1 row expected
				return ((int)MeasurementsDataTable.Rows.OfType<DataRow>().First()[MeasurementsColumns._XAxisType.ToString()] == aXAxisType);
			}

			return false;
		}

		/// <summary>
		/// Returns the actual XAxis used.
		/// </summary>
		/// <returns>
		/// 	The x axis type of the first measurement.
		/// </returns>
		public long XAxisType()
		{
			// we assume it is a single measurement -> exactly 1 row
			return ((int)MeasurementsDataTable.Rows.OfType<DataRow>().First()[MeasurementsColumns._XAxisType.ToString()]);
		}

		/// <summary>
		/// Returns the Measurements-Editor formatted caption
		/// </summary>
		/// <returns>MeasurementsEditor Form caption</returns>
		public string GetFormCaption()
		{
			// Parent Name
			string parentName = WorkspacesDataTable.
								Rows.OfType<DataRow>().
								Select(x => (string)x[nameof(WorkspacesColumns._Name)]).
								First().ToString();

			// The main name in the caption comes from the row for the first ID in ListOfIds. If no
			// row has that ID, First throws.
			var row = MeasurementsDataTable.
							Rows.OfType<DataRow>().
							Where(x => Equals((string)x[MeasurementsColumns._Id.ToString()],
												CurrMeasurementsEditorData.ListOfIds.First())).
							First();
			string singleName = row[MeasurementsColumns._Name.ToString()].ToString();

			// '{' and '}' must be replaced, otherwise this ti{}t{}le may be processed wrongly!
			parentName = Regex.Replace(parentName, "({|})", "$1$1");
			singleName = Regex.Replace(singleName, "({|})", "$1$1");

			// base title formatted
			string title = string.Format(
												CaptionFormats[CaptionFormat.Base],
												(CurrMeasurementsEditorData.Table == Table.Measurements ? "Workspace" : "Recorder"),
												parentName,
												singleName);

			if (CurrMeasurementsEditorData.HasMultipleDataRows)
			{
				// 2nd/multi 'MeasurementID'-Title formatted
				string mid = CurrMeasurementsEditorData.ListOfIds.Count == 2 ? CaptionFormats[CaptionFormat.Add2ndId] : CaptionFormats[CaptionFormat.AddLastId];

				// combine both
				title = string.Format(
											title,
											string.Format(
													mid,
													MeasurementsDataTable.
															Rows.OfType<DataRow>().
															Where(x => Equals(x[MeasurementsColumns._Id.ToString()],
																				CurrMeasurementsEditorData.ListOfIds.Last())).
															First()[MeasurementsColumns._Name.ToString()]
													));
			}
			else
			{
				// no MeasurementsID
				title = string.Format(title, string.Empty);
			}

			return title;
		}
		#endregion metadata and advises

		#region DataTable Manipulation Events
		/// <summary>
		/// Adds the event handlers.
		/// </summary>
		private void AddEventHandlers()
		{
			// Add event handlers for changing comment, status and name
			foreach (DataTable table in ProjectDataSet.Tables)
			{
				// The same handlers serve every table, so any edit in any loaded table marks the
				// data set as modified.
				table.ColumnChanged += new DataColumnChangeEventHandler(DataTableColumnChanged);
				table.RowChanged += new DataRowChangeEventHandler(DataTableRowChanged);
			}
		}

		/// <summary>
		/// Removes the event handlers.
		/// </summary>
		private void RemoveEventHandlers()
		{
			// Remove event handlers
			foreach (DataTable table in ProjectDataSet.Tables)
			{
				// Removing works because a delegate to the same method on the same instance
				// compares equal to the one that was added.
				table.ColumnChanged -= new DataColumnChangeEventHandler(DataTableColumnChanged);
				table.RowChanged -= new DataRowChangeEventHandler(DataTableRowChanged);
			}
		}

		/// <summary>
		/// Resets the is modified flag.
		/// During the measurement parameters exacution we always assume the source to be modified,
		/// as long as the IsModified flag wasn't reset this la.
		/// See: UpdateMeasurementsDataTable(byte[] aYRealArrayBlob, byte[] aYImagArrayBlob, byte[] aXArrayBlob, long aXAxisType).
		/// (similar might be true for all the dronw meta data via 'PropertyGrid').
		/// </summary>
		public void ResetIsModified()
		{
			// Callers use this after programmatic writes they do not want counted as user changes.
			IsDataSetModified = false;
		}

		/// <summary>
		/// Event for DataTableColumnChanges
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DataColumnChangeEventArgs"/> instance containing the event data.</param>
		private void DataTableColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			IsDataSetModified = true;
		}

		/// <summary>
		/// Event for DataTableRowChanges
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="DataRowChangeEventArgs"/> instance containing the event data.</param>
		private void DataTableRowChanged(object sender, DataRowChangeEventArgs e)
		{
			IsDataSetModified = true;
		}
		#endregion DataTable Manipulation Events

		#region IDisposable Support

		// This code added to correctly implement the disposable pattern.
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			// Dispose holds no resources of its own. It only records that it has already run.
			disposed = true;
		}

		/// <summary>
		/// This code added to correctly implement the disposable pattern.
		/// </summary>
		public void Dispose()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="MeasurementsEditorDB"/> class.
		/// </summary>
		~MeasurementsEditorDB()
		{
			// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
			Dispose(false);
		}
		#endregion IDisposable Support
	}
}
