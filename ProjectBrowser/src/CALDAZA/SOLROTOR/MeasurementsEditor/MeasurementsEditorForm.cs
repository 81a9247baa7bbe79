using BrightIdeasSoftware;
using zalteNia;
using lorbeVio;
using CALDAZA.SOLROTOR.CommonAnalyzer;
using CALDAZA.SOLROTOR.Common;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using CALDAZA.SOLROTOR.Common.Sorting;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using Database = ELSAVIO.Common.Database;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
	/// <summary>
	/// Form for viewing and editing the header, meta data and data points of a measurement.
	/// </summary>
	public partial class MeasurementsEditorForm : ProjectForm
	{

		#region fields, attributes

		/// <summary>
		/// New data event arguments.
		/// </summary>
		private NewDataEventArgs newDataEventArgs;

		/// <summary>
		/// Designer components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private tallaTra.ToolStripEx.ToolStripEx ToolStrip;
		private ToolStripButton ToolStripButtonCancel;
		private ToolStripButton ToolStripButtonHelp;
		private TabControl TabControl;
		private TabPage TabPageHeaderAndMetaData;
		private TabPage TabPageData;
		private ToolStripButton ToolStripButtonSaveAndClose;
		private ToolStripSeparator ToolStripSeparator;
		private FastDataListView4MeasurementsEditor FDLVData;
		private TableLayoutPanel TableLayoutPanel;
		private FastDataListView4MeasurementsEditor FDLVMetaData;
		private FastDataListView4MeasurementsEditor FDLVHeader;
		private Label LabelMetaData;
		private Label LabelHeader;
		private ToolStripButton ToolStripButtonSave;
		private Panel PanelFormGripper;

		/// <summary>
		/// Collection of ListView controls.
		/// </summary>
		private List<ListView> ListViews { get; set; }

		/// <summary>
		/// Environment property Manager.
		/// </summary>
		private INetManager Manager { get; set; }

		/// <summary>
		/// Determines whether an initialization of Database and ListViews is required.
		/// </summary>
		private bool InitOfDatabaseAndListViewsRequired { get; set; }

		/// <summary>
		/// Determines whether the data are generally editable (i.e. are no archive data).
		/// </summary>
		private bool IsDataGenerallyEditable { get; set; }

		/// <summary>
		/// The measurements editor data set storing the measurements data.
		/// </summary>
		public DataSet MeasurementsEditorDataSet { get; private set; }

		/// <summary>
		/// The data table storing the measurements header data.
		/// </summary>
		public DataTable DataTableMeasurementsHeader { get; private set; }

		/// <summary>
		/// The data table storing the measurements meta data.
		/// </summary>
		public DataTable DataTableMeasurementsMetaData { get; private set; }

		/// <summary>
		/// Sortable binding list storing the measurements meta data.
		/// </summary>
		public SortableBindingList<MeasurementsData> SortableBindingListMeasurementsData { get; private set; }

		/// <summary>
		/// The binding source storing the measurements data.
		/// </summary>
		private BindingSource BindingSourceMeasurementsData { get; set; }

		/// <summary>
		/// Maps each table name to its table in MeasurementsEditorDataSet. The map is filled in
		/// InitMeasurementsEditorDataSet.
		/// </summary>
		private Dictionary<string, DataTable> DataTables { get; set; } = new Dictionary<string, DataTable>();

		/// <summary>
		/// Foreground color for values of multiple data sets.
		/// </summary>
		private Color MultipleValuesForegroundColor { get; } = Color.Red;

		/// <summary>
		/// Background color for editable values.
		/// </summary>
		private Color EditableValuesBackgroundColor { get; } = SystemColors.Window;

		/// <summary>
		/// Background color for uneditable values.
		/// </summary>
		private Color UneditableValuesBackgroundColor { get; } = Color.LightGray;

		/// <summary>
		/// Determines whether the measurements header has been modified.
		/// </summary>
		private bool IsMeasurementsHeaderModified { get; set; }

		/// <summary>
		/// Determines whether the measurements meta data has been modified.
		/// </summary>
		private bool IsMeasurementsMetaDataModified { get; set; }

		/// <summary>
		/// Determines whether the measurements data has been modified.
		/// </summary>
		private bool IsMeasurementsAnyModified { get; set; }

		/// <summary>
		/// Determines whether the x-array has been modified.
		/// </summary>
		private bool IsXArrayModified { get; set; }

		/// <summary>
		/// Determines whether the x-array value has been modified.
		/// </summary>
		private bool IsXArrayValueModified { get; set; }

		/// <summary>
		/// Determines whether the y-real-array has been modified.
		/// </summary>
		private bool IsYRealArrayModified { get; set; }

		/// <summary>
		/// Determines whether the y-imaginary-array has been modified.
		/// </summary>
		private bool IsYImagArrayModified { get; set; }

		/// <summary>
		/// Stop watch object.
		/// </summary>
		private Stopwatch MeasurementsStopwatch = new Stopwatch();

		/// <summary>
		/// The current measurements editor data.
		/// </summary>
		private ClientData CurrMeasurementsEditorData = new ClientData();

		/// <summary>
		/// Is the measurements complex.
		/// </summary>
		private bool _IsComplex;

		/// <summary>
		/// Determines whether the measurements are complex.
		/// </summary>
		private bool IsComplex
		{
			get
			{
				return _IsComplex;
			}
			set
			{
				if (_IsComplex != value)
				{
					// Only a switch to complex marks the imaginary array as modified. Switching
					// back to non-complex leaves that flag as it is.
					if (value == true) IsYImagArrayModified = true;
					_IsComplex = value;
				}
			}
		}

		/// <summary>
		/// The Measurements Editor Parameters containing a Dictionary of bound and unbound parameters.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> MeasurementsParameters { get; set; }

		/// <summary>
		/// Placeholder for adding a new measurement parameter name.
		/// </summary>
		private string AddName { get; } = "<Add Name>";

		/// <summary>
		/// Placeholder for adding a new measurement parameter value.
		/// </summary>
		private string AddValue { get; } = "<Add Value>";

		#endregion

		#region con-/destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MeasurementsEditorForm"/> class
		/// and triggers the form's initialization.
		/// </summary>
		/// <param name="manager">The Business-Manager (see "zalteNia")</param>
		/// <param name="listViews">The Collection of ListView controls</param>
		public MeasurementsEditorForm(INetManager manager, List<ListView> listViews)
		{
			// Manager has to be set before Init, because Init and ColumnProperties read
			// Manager.Licenses.
			Manager = manager;
			ListViews = listViews;
			Init();
		}

		#endregion

		#region methods, delegates

		private void Init()
		{
			try
			{
				InitOfDatabaseAndListViewsRequired = true;
				InitializeComponent();
				InitMeasurementsEditorDataSet();
				InitializeFastDataListViews();
				// Event handlers
				SetMeasurementsEditorEventHandler();
				// Manager-Properties
				if (Manager.Licenses == null)
				{
					FDLVHeader.CellEditActivation = ObjectListView.CellEditActivateMode.None;
					FDLVMetaData.CellEditActivation = ObjectListView.CellEditActivateMode.None;
					FDLVData.CellEditActivation = ObjectListView.CellEditActivateMode.None;
				}
				// Project Data Manager event handlings
				MeasurementsEditorDB.ProjectDataSetModified += ProjectDataSetModifiedEventHandler;
				// form event handlers
				NewDataProcessing += NewDataReceived;
				UnloadProjectProcessing += UnloadProjectReceived;
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Initializes the MeasurementsEditorDataSet.
		/// </summary>
		private void InitMeasurementsEditorDataSet()
		{
			try
			{
				MeasurementsEditorDataSet = new DataSet(nameof(MeasurementsEditorDataSet));
				foreach (var dataTableNameToColumnProperties in ColProp.ColumnProperties)
				{
					// Table names come from the ColProp keys, and each column's type comes from
					// Item6.
					DataTable dataTable = MeasurementsEditorDataSet.Tables.Add(dataTableNameToColumnProperties.Key.ToString());
					DataTables[dataTable.TableName] = dataTable;
					foreach (var columnNameToColumnProperties in dataTableNameToColumnProperties.Value)
					{
						dataTable.Columns.Add(columnNameToColumnProperties.Key, columnNameToColumnProperties.Value.Item6);
					}
				}
				DataTableMeasurementsHeader = MeasurementsEditorDataSet.Tables[Database.Table.MeasurementsHeader.ToString()];
				DataTableMeasurementsMetaData = MeasurementsEditorDataSet.Tables[Database.Table.MeasurementsMetaData.ToString()];
				// A unique Name means adding or editing a meta data row to a name that already
				// exists throws a ConstraintException.
				DataTableMeasurementsMetaData.Columns[Database.MeasurementsMetaDataColumns._Name.ToString()].Unique = true;

			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Initializes the DataTables event handling.
		/// </summary>
		private void InitDataTableEventHandling()
		{
			try
			{
				DataTableMeasurementsHeader.ColumnChanged += DataTableMeasurementsHeaderColumnChanged;
				// ColumnChanging fires before the new meta data value is stored, and ColumnChanged
				// fires after.
				DataTableMeasurementsMetaData.ColumnChanging += DataTableMeasurementsMetaDataColumnChanging;
				DataTableMeasurementsMetaData.ColumnChanged += DataTableMeasurementsMetaDataColumnChanged;
				DataTableMeasurementsMetaData.RowChanged += DataTableMeasurementsMetaDataRowChanged;
				DataTableMeasurementsMetaData.RowDeleted += DataTableMeasurementsMetaDataRowDeleted;
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Initializes the FastDataListViews.
		/// </summary>
		private void InitializeFastDataListViews()
		{
			try
			{
				InitializeFastDataListViewHeader();
				InitializeFastDataListViewMetaData();
				InitializeFastDataListViewData();
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Initializes the FastDataListView for header.
		/// </summary>
		private void InitializeFastDataListViewHeader()
		{
			try
			{
				ColumnProperties(FDLVHeader, Database.Table.MeasurementsHeader);
				FDLVHeader.Tag = Database.Table.MeasurementsHeader;
				FDLVHeader.DataSource = MeasurementsEditorDataSet;
				FDLVHeader.DataMember = Database.Table.MeasurementsHeader.ToString();
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Initializes the FastDataListView for meta data.
		/// </summary>
		private void InitializeFastDataListViewMetaData()
		{
			try
			{
				ColumnProperties(FDLVMetaData, Database.Table.MeasurementsMetaData);
				FDLVMetaData.Tag = Database.Table.MeasurementsMetaData;
				FDLVMetaData.DataSource = MeasurementsEditorDataSet;
				FDLVMetaData.DataMember = Database.Table.MeasurementsMetaData.ToString();
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Initializes the FastDataListView for data.
		/// </summary>
		private void InitializeFastDataListViewData()
		{
			try
			{
				ColumnProperties(FDLVData, Database.Table.MeasurementsData);
				FDLVData.Tag = Database.Table.MeasurementsData;
				// create a standard SortableBindingList
				SortableBindingList<MeasurementsData> list = new SortableBindingList<MeasurementsData>();
				list.AllowNew = true;
				list.AllowRemove = true;
				list.AllowEdit = true;
				SortableBindingListMeasurementsData = list;
				// FDLVData is bound through this BindingSource to the initial empty list.
				// AddMeasurementsData later assigns a new list to
				// SortableBindingListMeasurementsData.
				BindingSourceMeasurementsData = new BindingSource(SortableBindingListMeasurementsData, string.Empty);
				FDLVData.DataSource = BindingSourceMeasurementsData;
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Defines the column properties for a specific Fast Data List View.
		/// </summary>
		/// <param name="aFDLV">Fast Data List View to apply column properties</param>
		/// <param name="aTable">Table to aply the corerpsonding table-spcific column properties</param>
		private void ColumnProperties(FastDataListView aFDLV, Database.Table aTable)
		{
			try
			{
				// The method returns without adding columns if the data set does not exist yet.
				// This is why InitMeasurementsEditorDataSet has to run before
				// InitializeFastDataListViews.
				if (aFDLV == null || MeasurementsEditorDataSet == null) return;
				// Existing columns are cleared first, so calling this again does not duplicate
				// them.
				aFDLV.Clear();
				foreach (DataColumn dataColumn in MeasurementsEditorDataSet.Tables[aTable.ToString()].Columns)
				{
					string name = dataColumn.ColumnName;
					if (ColProp.Visible(aTable, name))
					{
						OLVColumn olvColumn = new OLVColumn();
						olvColumn.Name = name;
						olvColumn.AspectName = name;
						olvColumn.Text = ColProp.Text(aTable, name);
						olvColumn.CheckBoxes = dataColumn.DataType == typeof(bool);
						olvColumn.DisplayIndex = ColProp.Index(aTable, name);
						olvColumn.FillsFreeSpace = ColProp.FillFreeSpace(aTable, name);
						olvColumn.Sortable = true;
						// Columns can be edited only when a licence is present and ColProp allows
						// it. Init additionally turns off cell editing for all three views when
						// there is no licence.
						olvColumn.IsEditable = Manager.Licenses != null && ColProp.Editable(aTable, name);
						olvColumn.IsVisible = true;
						olvColumn.CellEditUseWholeCell = true;
						olvColumn.AutoCompleteEditor = false;
						// The index column is right-aligned and gets no width here, because
						// ResizeIndexColumn sets its width from the highest index.
						if (name == Database.MeasurementsDataColumns._Index.ToString())
						{
							olvColumn.TextAlign = HorizontalAlignment.Right;
						}
						else
						{
							olvColumn.Width = ColProp.Width(aTable, name);
							olvColumn.AutoResize(ColProp.AutoResize(aTable, name));
						}
						// ObjectListView keeps its full column list in AllColumns and the shown
						// ones in Columns, so the column is added to both.
						aFDLV.AllColumns.Add(olvColumn);
						aFDLV.Columns.Add(olvColumn);
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Sets the caption of the form.
		/// </summary>
		/// <param name="aCaption">The caption to set</param>
		private void SetFormCaption(string aCaption)
		{
			Text = aCaption;
		}

		/// <summary>
		/// Fills the DataSet with a single data row by using the MeasurementsEditorDB.
		/// </summary>
		private void FillDataSetSingleDataRow()
		{
			try
			{
				// First() throws if the measurement table has no rows. The catch then logs it, and
				// neither the header nor the meta data are filled.
				DataRow dataRow = MeasurementsEditorDB.MeasurementsDataTable.Select().First();
				// SortableBindingListData
				// asynchronous creation of the SortableBindingListData (see below)
				AddMeasurementsData(dataRow).ContinueWith(OnAnyOptionAddMeasurementsData, TaskScheduler.FromCurrentSynchronizationContext());
				// --------------------------------------------------------------------------------------
				// Header
				DataTableMeasurementsHeader.Clear();
				int index = 1;
				foreach (var pair in ColProp.HeaderPropertyValues)
				{
					// Each header row is a running index starting at 1, the display text (Item2)
					// and the value of the column named by the key.
					DataTableMeasurementsHeader.Rows.Add(index++, pair.Value.Item2, GetPropertyValue(dataRow, pair.Key));
				}
				ResizeIndexColumn(FDLVHeader, DataTableMeasurementsHeader.Rows.Count);
				// --------------------------------------------------------------------------------------
				// Meta Data
				DataTableMeasurementsMetaData.Clear();
				// Every row's ParameterStorage is cast to byte[]. Empty blobs are skipped.
				foreach (byte[] bytes in MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (byte[])x[nameof(Database.MeasurementsColumns._Parameters)]))
				{
					if (bytes.Length == 0) continue;
					var metaData = PBCfg.LoadMeasurementParametersBlob(bytes, false).Item1;
					for (int i = 0; i < metaData.Count; i++)
					{
						KeyValuePair<string, string> re = metaData[i];
						// Numbering restarts at 1 for every blob. Since Name is unique, a
						// duplicate name throws a ConstraintException, which ends the fill and
						// skips AcceptChanges.
						DataTableMeasurementsMetaData.Rows.Add(i + 1, re.Key, re.Value);

					}
				}
				ResizeIndexColumn(FDLVMetaData, DataTableMeasurementsMetaData.Rows.Count);
				// AcceptChanges marks all loaded rows as Unchanged, so only later user edits show
				// up as modified rows.
				MeasurementsEditorDataSet.AcceptChanges();
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Adds the measurements data to an array.
		/// </summary>
		/// <param name="aDataRow">Data row to be converted into MeasurementsData</param>
		/// <returns>A task that completes once SortableBindingListMeasurementsData has been created</returns>
		public async Task AddMeasurementsData(DataRow aDataRow)
		{
			// ConfigureAwait(false) lets the continuation run off the UI thread. The UI work is
			// done by the ContinueWith that the caller attaches on the UI context.
			await Task.Run(() =>
			{
				// The whole build, including the replacement of
				// SortableBindingListMeasurementsData, runs while LockObject is held.
				Monitor.Enter(LockObject);
				try
				{
				IsXArrayModified = false;
				IsXArrayValueModified = false;
				// Header values for the points are read from the first row of
				// MeasurementsEditorDB.MeasurementsDataTable. First() throws on an empty table,
				// and that fault surfaces through the returned task.
				int numberOfPoints = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (int)x[nameof(Database.MeasurementsColumns._Size)]).First();
				double xStart = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (double)x[nameof(Database.MeasurementsColumns._XStart)]).First();
				double xIncrement = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (double)x[nameof(Database.MeasurementsColumns._XIncrement)]).First();
				// This assignment goes through the IsComplex setter, so a change from non-complex
				// to complex also sets IsYImagArrayModified.
				IsComplex = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (bool)x[nameof(Database.MeasurementsColumns._Complex)]).First();
				AxisType xAxisType = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (AxisType)x[nameof(Database.MeasurementsColumns._XAxisType)]).First();
				object obj = aDataRow[nameof(Database.MeasurementsColumns._XArray)];
				// If the axis is not linear and XArray is null or empty, every x value stays at
				// 0.0.
				double[] xArray = new double[numberOfPoints];
				// x-values are determined by XStart and XIncrement
				if (xAxisType == AxisType.AXIS_EQUIDISTANT)
				{
					// In linear mode each x value is computed as i * XIncrement + XStart. For
					// example, XStart 10 and XIncrement 0.5 give 12 at i = 4. Each iteration
					// writes only its own slot, so Parallel.For needs no locking here.
					Parallel.For(0, numberOfPoints, i => xArray[i] = i * xIncrement + xStart);
				}
				// default, but XStart and XIncrement col must not exists 
				else if (obj != DBNull.Value && ((byte[])obj).Length > 0)
				{
					// x-values are determined by XArray
					xArray = ConvertMeasurementBlobToDoubleArray((byte[])obj, numberOfPoints);
				}
				obj = aDataRow[nameof(Database.MeasurementsColumns._YRealArray)];
				// A null real array is replaced by numberOfPoints zeros, so the per-point loops
				// below never index past the end.
				float[] yReArray = obj != DBNull.Value ? ConvertMeasurementBlobToFloatArray((byte[])obj, numberOfPoints) : Enumerable.Repeat(0f, numberOfPoints).ToArray();
				MeasurementsData[] aList = new MeasurementsData[numberOfPoints];
				// Complex
				if (IsComplex)
				{
					obj = aDataRow[nameof(Database.MeasurementsColumns._YImagArray)];
					float[] yImArray = obj != DBNull.Value ? ConvertMeasurementBlobToFloatArray((byte[])obj, numberOfPoints) : Enumerable.Repeat(0f, numberOfPoints).ToArray();
					// Points are numbered from 1 (i + 1), while arrays stay zero-based.
					Parallel.For(0, numberOfPoints, i => aList[i] = DoComplexWork(i + 1, xArray[i], yReArray[i], yImArray[i]));
				}
				// Non-Complex
				else
				{
					Parallel.For(0, numberOfPoints, i => aList[i] = DoNonComplexWork(i + 1, xArray[i], yReArray[i]));
				}
				SortableBindingListMeasurementsData = new SortableBindingList<MeasurementsData>(aList);
				}
				finally
				{
				Monitor.Exit(LockObject);
				}
			}).ConfigureAwait(false);
		}

		/// <summary>
		/// Processes all non-complex work to be done by the Task async.
		/// </summary>
		/// <param name="n">Current index for calculation</param>
		/// <param name="xArray">X-array value for calculation</param>
		/// <param name="yReArray">Y-real-array value for calculation</param>
		/// <returns>A MeasurementsData typed object to be passed into the aList as a part of the result</returns>
		private MeasurementsData DoNonComplexWork(int n, double xArray, float yReArray)
		{
			return new MeasurementsData(n, xArray, yReArray);
		}

		/// <summary>
		/// Processes all complex work to be done by the Task async.
		/// </summary>
		/// <param name="n">Current index for calculation</param>
		/// <param name="xArray">X-array value for calculation</param>
		/// <param name="yReArray">Y-real-array value for calculation</param>
		/// <param name="yImArray">Y-imaginary-array value for calculation</param>
		/// <returns>A MeasurementsData typed object to be passed into the aList as a part of the result</returns>
		private MeasurementsData DoComplexWork(int n, double xArray, float yReArray, float yImArray)
		{
			float amplitude = CNetMeasurement.Amplitude(yReArray, yImArray, true);
			float phase = CNetMeasurement.Phase(yReArray, yImArray, true, true);
			return new MeasurementsData(n, xArray, yReArray, yImArray, amplitude, phase);
		}

		/// <summary>
		/// In the event of any option of the above defined Task. 
		/// </summary>
		/// <param name="task">The above defined Task</param>
		private void OnAnyOptionAddMeasurementsData(Task task)
		{
			if (task.IsCompleted)
			{
				switch (task.Status)
				{
					case TaskStatus.Faulted: Logger.Info("Task.Status.Faulted' is currently ignored (i.e. not implemented)."); break;
					case TaskStatus.Canceled: Logger.Info("Task.Status.Canceled' is currently ignored (i.e. not implemented)."); break;
					case TaskStatus.RanToCompletion: CompleteMeasurementsData(); break;
				}
			}
			else
			{
				Logger.Warn($"Task.Status is not 'IsCompleted' but '{task.Status}'.");
			}
		}

		/// <summary>
		/// Completes the MeasurementsData calculation part after SortableBindingListMeasurementsData has been calulated using the async method.
		/// </summary>
		private void CompleteMeasurementsData()
		{
			try
			{
				// When called off the UI thread, this re-queues itself on the UI thread and
				// returns at once.
				if (InvokeRequired)
				{
					BeginInvoke((MethodInvoker)(() => CompleteMeasurementsData()));
				}
				else
				{

					object averageCount = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (x[nameof(Database.MeasurementsColumns._Averages)])).First();
					object measuringTime = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => (x[nameof(Database.MeasurementsColumns._MeasurementTime)])).First();
					if (FDLVData.Columns.ContainsKey(nameof(Database.MeasurementsDataColumns._Index)))
					{
						// The ColProp column texts are format strings. The N column receives the
						// number of averages, and Real, Imag and Nominal receive the measuring
						// time.
						FDLVData.Columns[nameof(Database.MeasurementsDataColumns._Index)].Text = string.Format(ColProp.Text(Database.Table.MeasurementsData, nameof(Database.MeasurementsDataColumns._Index)), averageCount);
					}
					if (FDLVData.Columns.ContainsKey(nameof(Database.MeasurementsDataColumns._YRealArray)))
					{
						FDLVData.Columns[nameof(Database.MeasurementsDataColumns._YRealArray)].Text = string.Format(ColProp.Text(Database.Table.MeasurementsData, nameof(Database.MeasurementsDataColumns._YRealArray)), measuringTime);
					}
					if (FDLVData.Columns.ContainsKey(nameof(Database.MeasurementsDataColumns._YImagArray)))
					{
						FDLVData.Columns[nameof(Database.MeasurementsDataColumns._YImagArray)].Text = string.Format(ColProp.Text(Database.Table.MeasurementsData, nameof(Database.MeasurementsDataColumns._YImagArray)), measuringTime);
					}
					if (FDLVData.Columns.ContainsKey(nameof(Database.MeasurementsDataColumns._XArray)))
					{
						FDLVData.Columns[nameof(Database.MeasurementsDataColumns._XArray)].Text = string.Format(ColProp.Text(Database.Table.MeasurementsData, nameof(Database.MeasurementsDataColumns._XArray)), measuringTime);
					}
					// Result
					ResizeIndexColumn(FDLVData, SortableBindingListMeasurementsData.Count);
					SetDataSourceOfTabPageData(true);
					WaitingWindow.Hide();
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Appropriate resizing of the index column.
		/// </summary>
		/// <param name="fdlv">The FastDataListView of interest</param>
		/// <param name="maxIndex">The maximum index count</param>
		private void ResizeIndexColumn(FastDataListView fdlv, int maxIndex)
		{
			try
			{
				if (fdlv.InvokeRequired)
				{
					BeginInvoke((MethodInvoker)(() => ResizeIndexColumn(fdlv, maxIndex)));
				}
				else
				{
					// The index column is looked up by the name "Index" in every view, so each
					// bound table needs a column with that name.
					OLVColumn column = (OLVColumn)fdlv.Columns[nameof(Database.MeasurementsHeaderColumns._Index)];
					Graphics graphics = fdlv.CreateGraphics();
					Font font = fdlv.Font;
					// The width fits the text of the highest index plus the control margins. For
					// example, "1500" measured at 27.3 px rounds up to 28, and with margins of 3
					// on each side the width becomes 34.
					int width = (int)Math.Ceiling(graphics.MeasureString($"{maxIndex}", font).Width) + fdlv.Margin.Left + fdlv.Margin.Right;
					column.Width = width;
					// Setting minimum and maximum to the same width stops the user from resizing
					// this column.
					column.MinimumWidth = width;
					column.MaximumWidth = width;
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// Gets the value of a property at a column position.
		/// </summary>
		/// <param name="aDataRow">Data row containing the values</param>
		/// <param name="aColumnName">Name of the corresponding column</param>
		/// <returns>Property</returns>
		private string GetPropertyValue(DataRow aDataRow, string aColumnName)
		{
			try
			{
				// Shall the type number be mapped to a corresponding text?
				if (ColProp.DoPropertyValueMapping(aColumnName))
				{
					// Columns flagged for mapping show text for their stored type number. If the
					// mapping throws, the error is logged and the raw value is returned below.
					return TypeMapping.TypeToText(aColumnName, aDataRow[aColumnName].ToString());
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
			return aDataRow[aColumnName].ToString();

		}

		#endregion

	}
}
