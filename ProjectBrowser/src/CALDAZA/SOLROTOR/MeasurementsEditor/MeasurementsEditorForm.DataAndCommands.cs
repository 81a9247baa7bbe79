/*
 * Loads, edits and saves the measurement data shown in the editor form: header values, parameter
 * metadata and the X/Y value arrays. FillDataSetMultipleDataRows compares every loaded measurement
 * row and shows a field as CompositeValue.MultipleValues wherever the rows disagree.
 * UpdateBlobColumns reverses this on save, turning the edited arrays and metadata back into blobs
 * and giving each measurement back its own value for any field still marked as multiple. CmdSave,
 * CmdSaveAndClose and the close prompt all finish any open cell edit, build the blobs, save
 * through MeasurementsEditorDB and then reset the shared modification flags that AnyModifications
 * reads.
 */
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    /// <summary>
    /// Measurements Editor Form sends commands to database
    /// </summary>
    public partial class MeasurementsEditorForm : ProjectForm
    {
        #region Handling measurements data

        /// <summary>
        /// Get data from Measurements dataset and fill header and metadata tables.
        /// This method used in HasMultipleDataRows is true
        /// </summary>
        private void FillDataSetMultipleDataRows()
        {
            // Any failure, including First() on an empty measurements table, is only logged, and
            // the tables stay as far as they were filled.
            try
            {
                // clear and refill Header datatable
                DataTableMeasurementsHeader.Clear();
                // The first row supplies the value of every header field that has one value across
                // all rows.
                var dataRow = MeasurementsEditorDB.MeasurementsDataTable.Select().First();
                int index = 1;
                // Each header property adds one row: a running index from 1, the display text from
                // Item2, and either the shared value or a multiple-values marker.
                foreach (var kvp in ColProp.HeaderPropertyValues)
                {
                    // compact headers that contains single values only
                    var isMultipleValues = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().Select(x => x[kvp.Key]).Distinct().Count() > 1;
                    string val = null;
                    if (isMultipleValues)
                    {
                        val = CompositeValue.MultipleValues;
                        // Composite-content columns get their own marker text from
                        // CompositeValue.Get instead of the generic one.
                        if (ColProp.IsCompositeContentCellEditor(kvp.Key))
                        {
                            val = CompositeValue.Get(kvp.Key);
                        }
                    }
                    else
                    {
                        val = GetPropertyValue(dataRow, kvp.Key);
                    }
                    DataTableMeasurementsHeader.Rows.Add(index++, kvp.Value.Item2, val);

                }
                ResizeIndexColumn(FDLVHeader, DataTableMeasurementsHeader.Rows.Count);

                // clear and refill metadata datatable
                MeasurementsParameters = new Dictionary<string, Dictionary<string, string>>();
                DataTableMeasurementsMetaData.Clear();
                // ToDictionary throws on a repeated _Id, which ends the fill in the catch below.
                var parametersPerMeasurementId = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().ToDictionary(x => (string)x[nameof(MeasurementsColumns._Id)], y => (byte[])y[nameof(MeasurementsColumns._Parameters)]);
                // Maps each parameter key to a one-entry dictionary holding the first value seen
                // and a flag that turns true once the measurements disagree on that key.
                var metaDataKeysAndValues = new Dictionary<string, Dictionary<string, bool>>();
                // Turns true after the first non-empty blob, so keys are only compared from the
                // second measurement on.
                bool multipleValuesFoundInParentProcess = false;
                var aListOfMultipleValueKeys = new List<string>();
                foreach (var parameters in parametersPerMeasurementId)
                {
                    // A measurement with an empty parameter blob is skipped completely, so it
                    // neither adds keys nor marks missing keys as multiple.
                    if (parameters.Value.Length == 0)
                        continue;
                    // evaluate parameters
                    var blobKeysAndValues = PBCfg.LoadMeasurementParametersBlob(parameters.Value, false).Item1;
                    MeasurementsParameters[parameters.Key] = blobKeysAndValues.ToDictionary(x => x.Key, x => x.Value);
                    // evaluate keys in metaDataKeysAndValues dictionary
                    if (multipleValuesFoundInParentProcess)
                        aListOfMultipleValueKeys.AddRange(blobKeysAndValues.Select(x => x.Key).ToList().Except(metaDataKeysAndValues.Keys.ToList()).ToList());
                    // Only the first stored value is compared, so the dictionary never holds more
                    // than one value per key.
                    foreach (var KeyAndValue in blobKeysAndValues)
                    {
                        if (!metaDataKeysAndValues.ContainsKey(KeyAndValue.Key))
                        {
                            metaDataKeysAndValues[KeyAndValue.Key] = new Dictionary<string, bool>();
                            metaDataKeysAndValues[KeyAndValue.Key][KeyAndValue.Value] = false;
                        }
                        else
                        {
                            var metaDataStoredValue = metaDataKeysAndValues[KeyAndValue.Key].First().Key;
                            if (metaDataStoredValue != KeyAndValue.Value)
                                metaDataKeysAndValues[KeyAndValue.Key][metaDataStoredValue] = true; // multiple values mark
                        }
                    }
                    // set multiple values property for keys that are not in current metadata
                    if (multipleValuesFoundInParentProcess)
                    {
                        // Keys seen earlier but missing from this blob are also multiple. Example:
                        // A = {Gain:1, Temp:20} and B = {Gain:1, Mode:x} give Gain = 1 and both
                        // Temp and Mode = MultipleValues.
                        aListOfMultipleValueKeys.AddRange(metaDataKeysAndValues.Keys.ToList().Except(blobKeysAndValues.Select(x => x.Key).ToList()).ToList());
                        // The list is never cleared, so a key that was marked once stays marked
                        // for all later measurements.
                        foreach (var restUnsetMultipleValues in metaDataKeysAndValues.Where(x => aListOfMultipleValueKeys.Contains(x.Key)))
                        {
                            restUnsetMultipleValues.Value[restUnsetMultipleValues.Value.First().Key] = true; // multiple values mark
                        }
                    }
                    multipleValuesFoundInParentProcess = true;
                }
                int indexOfRow = 0;
                // Metadata rows are numbered from 1 and show the marker text when the key's flag
                // is set.
                foreach (var kvp in metaDataKeysAndValues)
                    DataTableMeasurementsMetaData.Rows.Add(
                        ++indexOfRow,
                        kvp.Key,
                        kvp.Value.First().Value ? CompositeValue.MultipleValues : kvp.Value.First().Key);
                ResizeIndexColumn(FDLVMetaData, DataTableMeasurementsMetaData.Rows.Count);

                // AcceptChanges (else the table goes the the changed status)
                MeasurementsEditorDataSet.AcceptChanges();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// convert float array blob MeasurementsTable.MeasurementBlob to float[]
        /// </summary>
        /// <param name="aByteArray"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private float[] ConvertMeasurementBlobToFloatArray(byte[] aByteArray, int size)
        {
            if (aByteArray == null){
                return null;
            }
            
            // Four bytes make one float; any trailing bytes beyond a multiple of four are ignored.
            var FloatArray = new float[aByteArray.Length / 4];

            try
            {
                //## use BitConverter.ToSingle() with distance  = 4 to get next float
                var distance = 0;
                var j = 0;
                while (j < FloatArray.Length)
                {
                    // BitConverter reads each float in the machine's byte order.
                    FloatArray[j] = BitConverter.ToSingle(aByteArray, distance);
                    j++;
                    distance += 4;
                }
                // Trims or zero-pads the result to the requested length. Example: 12 bytes and
                // size 5 give three decoded floats followed by two zeros.
                Array.Resize(ref FloatArray, size);
            }
            catch (Exception ex)
            {
                // When decoding or resizing throws, the error is logged and the array is returned
                // as it stands at that point.
                Logger.Error(ex);
            }
            return FloatArray;
        }

        /// <summary>
        /// convert float array blob MeasurementsTable.MeasurementBlob to double[]
        /// </summary>
        /// <param name="aByteArray"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private double[] ConvertMeasurementBlobToDoubleArray(byte[] aByteArray, int size)
        {
            if (aByteArray == null){
                return null;
            }

            // The float array cannot be null here because the byte array was checked above; each
            // value is then widened to double.
            var tmpArray = ConvertMeasurementBlobToFloatArray(aByteArray, size);
            var DoubleArray = new double[0]{};
            Array.Resize(ref DoubleArray, tmpArray.Length);
            for (var i = 0; i < tmpArray.Length; i++)
            {
                DoubleArray[i] = tmpArray[i];
            }
            return DoubleArray;
        }

        public void MetaDataRowDelete()
        {
            // The selection is copied to a list first, so deleting rows does not change the
            // collection being walked.
            var selectedRows = FDLVMetaData.SelectedObjects.OfType<DataRowView>().Select(x => x.Row).ToList();
            selectedRows.ForEach(x => x.Delete());
        }

        public void MetaDataRowAdd()
        {
            try
            {
                // A ConstraintException from this add is treated as a duplicate name; the new
                // row's index is the current row count plus one.
                DataTableMeasurementsMetaData.Rows.Add(DataTableMeasurementsMetaData.Rows.Count + 1, AddName, AddValue);
                DataTableMeasurementsMetaData.AcceptChanges();
                // Opens the new last row for editing in column 1.
                FDLVMetaData.StartCellEdit((OLVListItem)FDLVMetaData.Items[FDLVMetaData.Items.Count - 1], 1);
            }
            catch (ConstraintException)
            {
                DuplicateMetaDataName(AddName);
            }
        }

        /// <summary>
        /// Paste metadata rows from clipboard into metadata table
        /// </summary>
        public void MetaDataPasteRows()
        {
            try
            {
                string clipboardText = Clipboard.GetText();
                if (string.IsNullOrWhiteSpace(clipboardText))
                    return;

                // Blank lines are dropped; both Windows and Unix line endings are accepted.
                string[] rows = clipboardText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                
                foreach (string row in rows)
                {
                    // Split row first, then check for empty values
                    string[] parts = Regex.Split(row.Trim(), @"\t|;|,");
                    
                    if (parts.Length >= 1)
                    {
                        string name,	value;
                        // One part gives a name with an empty value; three parts skip the first
                        // part, so "3\tGain\t1.5" gives Gain = 1.5; two or four or more parts use
                        // the first two.
                        if (parts.Length == 1)
                        {
                            name = parts[0].Trim();
                            value = string.Empty;
                        }
                        else if (parts.Length == 3)
                        {
                            name = parts[1].Trim();
                            value = parts[2].Trim();
                        }
                        else
                        {
                            name = parts[0].Trim();
                            value = parts[1].Trim();
                        }
                        try
                        {
                            // A duplicate name rejects only this row, and the remaining clipboard
                            // rows are still added.
                            DataTableMeasurementsMetaData.Rows.Add(DataTableMeasurementsMetaData.Rows.Count + 1, name, value);
                        }
                        catch (ConstraintException)
                        {
                            DuplicateMetaDataName(name);
                        }
                    }
                }

                // All pasted rows are accepted together after the loop.
                DataTableMeasurementsMetaData.AcceptChanges();
                
                if (FDLVMetaData.Items.Count > 0)
                {
                    FDLVMetaData.StartCellEdit((OLVListItem)FDLVMetaData.Items[FDLVMetaData.Items.Count - 1], 1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error pasting metadata rows: " + ex.Message);
            }
        }

        /// <summary>
        /// Copy selected metadata rows to clipboard in format: [Name] [tab] [Value]
        /// </summary>
        public void MetaDataCopySelectedRows()
        {
            try
            {
                if (FDLVMetaData.SelectedIndices.Count == 0)
                    return;
                var sb = new StringBuilder();
                // Each line is written as name, tab, value, which the paste method reads back as
                // two parts.
                foreach (DataRow row in FDLVMetaData.SelectedObjects.OfType<DataRowView>().Select(x => x.Row))
                {
                    // Selected objects are mapped to their data rows, and deleted rows are
                    // skipped.
                    if (row.RowState != DataRowState.Deleted)
                    {
                        // Fields of a row marked Deleted cannot be read, which is why such rows
                        // are skipped.
                        string name = row["_Name"].ToString();
                        string value = row["_Value"].ToString();
                        sb.AppendLine($"{name}\t{value}");
                    }
                }
                Clipboard.SetText(sb.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not copy metadata.");
                // The message box is shown first, and then the logger reports the full exception
                // text.
                Logger.ErrorWithMessageBox(e.ToString(), "Error");
            }
        }


        #endregion Handling measurements data

        #region Saving data

        /// <summary>
        /// convert array of doubles into array of float and store these arrays as blob
        /// </summary>
        private void UpdateBlobColumns()
        {
            try
            {
                // Blobs are built only when at least one array changed; any array that did not
                // change is passed on as null.
                if (IsXArrayModified || IsYRealArrayModified || IsYImagArrayModified)
                {
                    byte[] XArrayBlobData = null;
                    byte[] YRealArrayBlobData = null;
                    byte[] YImagArrayBlobData = null;

                    // Each value is stored as a four-byte float, so for example 100 rows give a
                    // 400-byte blob.
                    var dataLength = SortableBindingListMeasurementsData.Count * 4;

                    if (IsXArrayModified)
                    {
                        // X values are cast to float before their bytes are copied.
                        var XArrayData = SortableBindingListMeasurementsData.Select(x => (float)x._XArray).ToArray();
                        XArrayBlobData = new byte[dataLength];
                        Buffer.BlockCopy(XArrayData, 0, XArrayBlobData, 0, dataLength);
                    }

                    if (IsYRealArrayModified)
                    {
                        var YRealArrayData = SortableBindingListMeasurementsData.Select(x => x._YRealArray).ToArray();
                        YRealArrayBlobData = new byte[dataLength];
                        Buffer.BlockCopy(YRealArrayData, 0, YRealArrayBlobData, 0, dataLength);
                    }
                    
                    if (IsYImagArrayModified)
                    {
                        var YImagArrayData = SortableBindingListMeasurementsData.Select(x => x._YImagArray).ToArray();
                        YImagArrayBlobData = new byte[dataLength];
                        Buffer.BlockCopy(YImagArrayData, 0, YImagArrayBlobData, 0, dataLength);
                    }
                    
                    //## update MeasurementsTable
                    MeasurementsEditorDB.UpdateMeasurementsDataTable(
                        YRealArrayBlobData,
                        YImagArrayBlobData,
                        XArrayBlobData,
                        MeasurementsEditorDB.XAxisType());

                    // The array flags are cleared only after the table update, so a failed update
                    // leaves them set.
                    IsXArrayModified = false;
                    IsXArrayValueModified = false;
                    IsYRealArrayModified = false;
                    IsYImagArrayModified = false;
                }
                //## update parameter blob
                if (IsMeasurementsMetaDataModified)
                {
                    var keysAndValuesCurrent = DataTableMeasurementsMetaData.Rows.OfType<DataRow>().ToDictionary(x => (string)x[nameof(MeasurementsMetaDataColumns._Name)], x => (string)x[nameof(MeasurementsMetaDataColumns._Value)]);
                    // Collects the rows whose value the user left as the multiple-values marker.
                    var valuesMultiple = DataTableMeasurementsMetaData.Rows.OfType<DataRow>().Where(x => (string)x[nameof(MeasurementsMetaDataColumns._Value)] == CompositeValue.MultipleValues).ToDictionary(x => (string)x[nameof(MeasurementsMetaDataColumns._Name)], x => (string)x[nameof(MeasurementsMetaDataColumns._Value)]);
                    if (valuesMultiple.Any()) // changed to multiple values
                    {
                        foreach (DataRow dataRow in MeasurementsEditorDB.MeasurementsDataTable.Rows)
                        {
                            var measId = (string)dataRow[nameof(MeasurementsColumns._Id)];
                            // Each measurement starts from the current edited values. Every marked
                            // key is then set back to that measurement's stored value, or dropped
                            // if it never had one.
                            var keysAndValuesOrig = keysAndValuesCurrent.ToDictionary(x => x.Key, x => (string)x.Value.Clone());
                            // Example: with Temp marked as multiple, a measurement that had Temp =
                            // 20 gets Temp = 20 back, and one without Temp gets no Temp key.
                            foreach (var kvp in valuesMultiple)
                            {
                                if (MeasurementsParameters.TryGetValue(measId, out var measParams) && measParams.ContainsKey(kvp.Key))
                                    keysAndValuesOrig[kvp.Key] = measParams[kvp.Key];
                                else
                                    keysAndValuesOrig.Remove(kvp.Key);
                            }
                            var blobMetaData = PBCfg.CreateMeasurementParametersBlob(keysAndValuesOrig);
                            MeasurementsEditorDB.UpdateMeasurementsDataTable(blobMetaData, measId);
                        }
                    }
                    else
                    {
                        // With no marked keys, one blob built from the current values is written
                        // using the overload that takes no measurement id.
                        var blobMetaData = PBCfg.CreateMeasurementParametersBlob(keysAndValuesCurrent);
                        MeasurementsEditorDB.UpdateMeasurementsDataTable(blobMetaData);
                    }

                    IsMeasurementsMetaDataModified = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The exception is rethrown so that CmdSave or CmdSaveAndClose stop before calling
                // Save.
                throw;
            }
        }

        /// <summary>
        /// set datasource from SortableBindingListMeasurementsData depends on HasMultipleDataRows property
        /// </summary>
        private void SetDataSourceOfTabPageData(bool setTabPageDataVisible)
        {
            try
            {
                // call method in Windows-application thread
                if (TabControl.InvokeRequired)
                {
                    // BeginInvoke queues the call on the UI thread and returns at once, so this
                    // invocation does nothing more.
                    TabControl.BeginInvoke((MethodInvoker)delegate
                    {
                        SetDataSourceOfTabPageData(setTabPageDataVisible);
                    });
                    return;
                }
                // List-change events are switched off while the tab and data source change, then
                // switched back on, and one ResetBindings call refreshes the view.
                BindingSourceMeasurementsData.RaiseListChangedEvents = false;
                //## remove TabPage page that is used for scrolling through single elements
                if (CurrMeasurementsEditorData.HasMultipleDataRows)
                {
                    // With multiple data rows the single-row tab is removed; it is added back when
                    // only one row is shown.
                    if (TabControl.TabPages.Contains(TabPageData))
                        TabControl.TabPages.Remove(TabPageData);

                }
                else if (!TabControl.TabPages.Contains(TabPageData))
                {
                    TabControl.TabPages.Add(TabPageData);
                }

                // In the multiple-rows case the tab has just been removed, so it cannot be
                // selected and the data source becomes null.
                if (setTabPageDataVisible && (TabControl.SelectedTab == TabPageData))
                {
                    BindingSourceMeasurementsData.DataSource = SortableBindingListMeasurementsData;
                }
                else
                {
                    BindingSourceMeasurementsData.DataSource = null;
                }
                BindingSourceMeasurementsData.RaiseListChangedEvents = true;
                BindingSourceMeasurementsData.ResetBindings(false);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion Saving data

        #region Form Commands

        /// <summary>
        /// Save and Save-and-close are enabled together, whenever AnyModifications reports a
        /// change.
        /// </summary>
        private void ButtonSaveAndCloseSetEnabledProperty()
        {
            ToolStripButtonSaveAndClose.Enabled = AnyModifications();
            ToolStripButtonSave.Enabled = ToolStripButtonSaveAndClose.Enabled;
        }

        private void CmdSave()
        {
            try
            {
                // The open cell edit is committed first, so its value is included in the blobs and
                // the save.
                FinishCellEdit();
                UpdateBlobColumns();

                var ret = SaveChanges();
                // Flags are reset whether or not Save succeeded.
                ResetModificationFlags();

                if (ret)
                {
                    // NewDataReceived is detached while ActionFeedBack runs, so any
                    // NewDataProcessing raised during the feedback does not reach this form.
                    NewDataProcessing -= NewDataReceived;
                    MeasurementsEditorDB.ActionFeedBack(CurrMeasurementsEditorData);
                    NewDataProcessing += NewDataReceived;
                }

                ButtonSaveAndCloseSetEnabledProperty();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private bool SaveChanges()
        {
            return MeasurementsEditorDB.Save();
        }

        /// <summary>
        /// Save all changes, close the dialog window, and return to calling program
        /// </summary>
        private void CmdSaveAndClose()
        {
            try
            {
                // Same order as CmdSave, but SaveAndClose is used and the form is closed before
                // feedback is sent.
                FinishCellEdit();
                UpdateBlobColumns();

                var ret = SaveChangesAndClose();
                // Resetting before Close means AnyModifications reports no changes while the form
                // closes.
                ResetModificationFlags();
                Close();

                if (ret)
                {
                    MeasurementsEditorDB.ActionFeedBack(CurrMeasurementsEditorData);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private bool SaveChangesAndClose()
        {
            return MeasurementsEditorDB.SaveAndClose();
        }

        /// <summary>
        /// Close dialog and cancel all changes that were not saved
        /// </summary>
        public void CmdCancel(bool forceCancel = false)
        {
            try
            {
                // Forcing clears the flags first, so the form closes with no unsaved changes
                // reported.
                if (forceCancel)
                {
                    ResetModificationFlags();
                }
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns No when nothing is modified, and otherwise returns the user's answer to the save
        /// prompt.
        /// </summary>
        private DialogResult OnCancelCmdOrFormCloseOrNewData()
        {
            DialogResult dialogResult = DialogResult.No;

            if (AnyModifications())
            {
                string messageText = string.Format(@"Unsaved changes exist.{0}Save ?", Environment.NewLine);
                // No is the default button, so pressing Enter discards the changes.
                dialogResult = MessageBox.Show(this, messageText, @"Measurements Editor",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                if (dialogResult == DialogResult.Yes)
                {
                    // Yes saves through CmdSave; No clears the flags, which discards the pending
                    // changes as far as AnyModifications is concerned.
                    CmdSave();
                }
                else
                {
                    ResetModificationFlags();
                }
            }
            return dialogResult;
        }

        private void CmdHelp()
        {
            try
            {
                // This is executed when a user presses help
                ShowManual.Show();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void NewProjectDatabaseAction()
        {
            try
            {
                var hasBeenSaved = false;
                var dialogResult = DialogResult.No;

                // Only the dataset flag is checked here; changes tracked by the array, header or
                // metadata flags alone do not cause a prompt.
                if (MeasurementsEditorDB.IsDataSetModified)
                {
                    dialogResult = OnCancelCmdOrFormCloseOrNewData();
                }

                if (dialogResult == DialogResult.Yes)
                {
                    // On Yes the prompt has already run CmdSave; this Save result alone decides
                    // whether feedback is sent below.
                    hasBeenSaved = MeasurementsEditorDB.Save();
                }
                // The dataset's modified state is reset whatever the user answered.
                MeasurementsEditorDB.ResetIsModified();

                if (hasBeenSaved)
                {
                    MeasurementsEditorDB.ActionFeedBack(CurrMeasurementsEditorData);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Determine if any modification is done.
        /// </summary>
        private bool AnyModifications()
        {
            // Also stores the result in IsMeasurementsAnyModified; IsXArrayValueModified is not
            // part of this check.
            IsMeasurementsAnyModified = MeasurementsEditorDB.IsDataSetModified ||
                                        IsXArrayModified ||
                                        IsYRealArrayModified ||
                                        IsYImagArrayModified ||
                                        IsMeasurementsHeaderModified ||
                                        IsMeasurementsMetaDataModified;
            return IsMeasurementsAnyModified;
        }

        /// <summary>
        /// Reset modification flags for measurements table
        /// </summary>
        private void ResetModificationFlags()
        {
            IsXArrayModified = false;
            IsXArrayValueModified = false;
            IsYRealArrayModified = false;
            IsYImagArrayModified = false;
            IsMeasurementsMetaDataModified = false;
            IsMeasurementsHeaderModified = false;

            // Clearing the database flag as well makes AnyModifications return false until the
            // next edit.
            MeasurementsEditorDB.IsDataSetModified = false;
        }

        private void FinishCellEdit()
        {
            try
            {
                // Only the first list with an active cell editor is finished, checked in the order
                // header, metadata, data.
                if (FDLVHeader.CellEditor != null)
                {
                    FDLVHeader.FinishCellEdit();
                }
                else if (FDLVMetaData.CellEditor != null)
                {
                    FDLVMetaData.FinishCellEdit();
                }
                else if (FDLVData.CellEditor != null)
                {
                    FDLVData.FinishCellEdit();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion Form Commands
    }
}
