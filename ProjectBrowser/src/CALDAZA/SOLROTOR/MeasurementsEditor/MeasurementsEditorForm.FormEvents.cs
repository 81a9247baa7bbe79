/*
 * Implements the measurements editor form's event side: pasting clipboard columns into the data
 * grid, single-cell edit handling, and reactions to form, key, tab and DataTable events. Incoming
 * data is stored in newDataEventArgs and only loaded while TabControlBig is visible, so data
 * arriving while hidden is replayed on the next VisibleChanged. Edits to the data grid flow
 * through MeasurementsDataPropertyChanged or PasteClipboard, both of which keep amplitude/phase
 * and real/imaginary values in step and may prompt to switch the data to complex or the X axis to
 * arbitrary. Modification flags (header, metadata, data set, X and Y arrays) are shared across
 * handlers, and after most changes ButtonSaveAndCloseSetEnabledProperty is called to refresh the
 * Save & Close button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.CommonAnalyzer;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using zalteNia;
using lorbeVio;
using mpNetDispatch;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    public partial class MeasurementsEditorForm : ProjectForm
    {
        #region cell editing
        /// <summary>
        /// Pastes one clipboard value per line into the column being edited, starting at the
        /// selected row and moving down in _Index order. It only runs for FDLVData while a cell
        /// edit column is set. Only the first tab-separated field of each line is used, and no rows
        /// are added: lines beyond the last row are dropped.
        /// </summary>
        private void PasteClipboard(FastDataListView fdlv)
        {
         
            // No-op follow-up for columns that have no dependent values to recompute.
            Action<MeasurementsData> OnNewDoNothing = (MeasurementsData add) => { };
            if(fdlv != FDLVData || CellEditingColumn == null)
                return;
            try {
                // Empty lines are dropped by the split, so blank lines in the clipboard don't
                // consume rows.
                var lines = Clipboard.GetText().Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                MeasurementsData md = (MeasurementsData)fdlv.GetItem(fdlv.SelectedIndex).RowObject;
                var xTotalRows = SortableBindingListMeasurementsData.Count;
                var clipboardTotalRows = lines.Length;
                var pasteFirstIndex = md._Index;
                // The column's display position is cast to a MeasurementsDataColumns value and its
                // name is used to find the property, so the enum order must match the display
                // order of the grid columns.
                var pasteFirstDataSetColumnIndex = CellEditingColumn.LastDisplayIndex;
                var requiredColumnType = CellEditingColumn.DataType;
                var dataSetColumnName = Enum.GetName(typeof(MeasurementsDataColumns), pasteFirstDataSetColumnIndex);
                MeasurementsDataColumns dataSetColumnType = (MeasurementsDataColumns)pasteFirstDataSetColumnIndex;
                // Cancelling the open edit before writing keeps the editor from later committing
                // its own text over the pasted value.
                fdlv.CancelCellEdit();
                Action<MeasurementsData> OnNew = OnNewDoNothing;
                // Amplitude/phase pastes recompute real/imaginary parts, and real/imaginary pastes
                // recompute amplitude and phase, using the same helpers as a single-cell edit.
                if (dataSetColumnType == MeasurementsDataColumns._Amplitude || dataSetColumnType == MeasurementsDataColumns._Phase)
                    OnNew = OnNewAmplitudeOrPhaseValue;
                else if (dataSetColumnType == MeasurementsDataColumns._YRealArray || dataSetColumnType == MeasurementsDataColumns._YImagArray)
                    OnNew = OnNewYRealOrYImagValue;
                PropertyInfo pi = typeof (MeasurementsData).GetProperty(dataSetColumnName);
                // A display index with no matching MeasurementsData property ends the paste
                // without changes.
                if(pi == null)
                    return;
                var pasteSet = SortableBindingListMeasurementsData.Where(x => x._Index >= pasteFirstIndex).OrderBy(x => x._Index).Take(clipboardTotalRows).ToList();
                clipboardTotalRows = Math.Min(clipboardTotalRows, pasteSet.Count);
                for (int i = 0; i < clipboardTotalRows; i++)
                {
                    // Splitting on tab and carriage return removes the trailing '\r' of Windows
                    // line endings and keeps only the first cell of a copied row.
                    var parts = lines[i].Split(new string[] { "\t", "\r" }, StringSplitOptions.RemoveEmptyEntries);
                    try
                    {
                        var ci = CultureInfo.InvariantCulture;
                        // Normalises European number formats for the invariant culture. "1.234,5"
                        // becomes "1234,5" and then "1234.5". "3,5" becomes "3.5". A comma without
                        // any dot is always read as a decimal separator, so "1,234" becomes 1.234.
                        if (parts[0].Contains(","))
                        {
                            if (parts[0].Contains("."))
                            {
                                parts[0] = parts[0].Replace(".", "");
                                parts[0] = parts[0].Replace(",", ".");
                            }
                            else
                                parts[0] = parts[0].Replace(",", ".");
                        }
                        float newValueFloat = 1;
                        // The result of TryParse is not checked: unparsable text leaves
                        // newValueFloat at 0, and that 0 is what gets written.
                        float.TryParse(parts[0], NumberStyles.Float, ci, out newValueFloat);
                        
                        object pasteValue = newValueFloat;
                        bool setValue = true;
                        if (fdlv == FDLVData)
                        {
                            // Here a value is written only when the text also parses as a double.
                            // _XArray takes the double directly, while every other column takes
                            // the float parsed above.
                            setValue = false;
                            double newValue;
                            if (double.TryParse(parts[0], NumberStyles.Float, ci, out newValue))
                            {
                                if (dataSetColumnType == MeasurementsDataColumns._XArray)
                                {
                                    MeasurementsData md1 = pasteSet[i];
                                    // The X-axis confirmation is asked until it is accepted once.
                                    // After OK, IsXArrayValueModified stays true and later rows of
                                    // the same paste are written without asking. After Cancel, the
                                    // old value is restored and the next row asks again.
                                    if (!IsXArrayValueModified)
                                    {
                                        var oldValue = md1._XArray;
                                        md1._XArray = newValue;
                                        if (ForceXAxisTypeToArbitrary())
                                        {
                                            IsXArrayModified = true;
                                            IsXArrayValueModified = true; 
                                            // Writes the display text of AXIS_ARBITRARY into the
                                            // header row whose property is "XAxisType", which is
                                            // _XAxisType with underscores removed. First() throws
                                            // when no such row exists, and the per-line catch then
                                            // logs it.
                                            DataTableMeasurementsHeader.Rows.OfType<DataRow>().Where(x => (string) x[MeasurementsHeaderColumns._Property.ToString()] == MeasurementsColumns._XAxisType.ToString().Replace("_", string.Empty)).First()[MeasurementsHeaderColumns._Value.ToString()] = ELSAVIO.Common.Enums.EnumTranslate.AxisTypeMapping[(long)AxisType.AXIS_ARBITRARY];
                                        }
                                        else
                                            md1._XArray = oldValue;
                                    }
                                    else
                                        md1._XArray = newValue;
                                }
                                else
                                    setValue = true;
                            }
                        }
                        if (setValue)
                        {
                            // Reflection writes the float into the property named after the
                            // column. A type mismatch throws and is caught per line, so only that
                            // row is skipped.
                            pi.SetValue(pasteSet[i], pasteValue);
                            OnNew(pasteSet[i]);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing line is logged as a warning, and pasting continues with the
                        // next line.
                        Logger.Warn(ex);
                    }
                }
                // update modified flags
                if (fdlv == FDLVData && md != null)
                {
                    // Marks the data set as modified even when every line failed to parse or was
                    // skipped.
                    if (!MeasurementsEditorDB.IsDataSetModified)
                        MeasurementsEditorDB.IsDataSetModified = true;
                    if(Enum.IsDefined(typeof(MeasurementsDataColumns), pasteFirstDataSetColumnIndex))
                    {
                        var mdc = (MeasurementsDataColumns)pasteFirstDataSetColumnIndex;
                        var olvColumn = (OLVColumn)fdlv.Columns[mdc.ToString()];
                        // Rebuilds a cell-edit event for the selected cell with the new value
                        // equal to its current value. The single-cell edit path then runs once:
                        // validation, the complex or axis prompts, derived values, and the button
                        // state.
                        var rect = fdlv.CalculateCellBounds(fdlv.GetItem(fdlv.SelectedIndex), pasteFirstDataSetColumnIndex);
                        var e = new CellEditEventArgs(olvColumn, this, rect, fdlv.GetItem(fdlv.SelectedIndex), pasteFirstDataSetColumnIndex);
                        e.NewValue = e.Value;
                        MeasurementsDataPropertyChanged(e);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Pastes tab-separated clipboard text into the MeasurementsData DataTable cell by cell,
        /// starting at the selected row. When the data grid is the target, the table grows so that
        /// every line fits. Each cell is converted to its column type with the invariant culture.
        /// </summary>
        private void PasteClipboard_Original(FastDataListView dataGridView)
        {
            try
            {
                string s = Clipboard.GetText();
                string[] lines = s.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Logger.Debug(string.Format("Lines count: {0}", lines.Length));
                int iFail = 0;
                int iRow = dataGridView.SelectedIndex;
                int iCol = 0;
                // Works on the DataTable in MeasurementsEditorDataSet rather than on
                // SortableBindingListMeasurementsData.
                DataTable DataTableMeasurementsData = MeasurementsEditorDataSet.Tables[Table.MeasurementsData.ToString()];
                if (dataGridView == FDLVData)
                {
                    // For the data grid, pasting starts at column 1 because column 0 holds the row
                    // number.
                    iCol = 1;
                    FDLVData.CancelCellEdit();
                    // Rows needed beyond the end of the table. Example: 10 rows, selected index 8
                    // and 5 lines give 5 - (10 - 8) = 3 new rows, numbered 11, 12 and 13 in column
                    // 0.
                    var diffLinesRows = lines.Length - (DataTableMeasurementsData.Rows.Count - iRow);
                    var addRow = false;
                    while (diffLinesRows > 0)
                    {
                        var rowadd = DataTableMeasurementsData.NewRow();
                        rowadd[0] = DataTableMeasurementsData.Rows.Count + 1;
                        DataTableMeasurementsData.Rows.Add(rowadd);
                        diffLinesRows -= 1;
                        addRow = true;
                    }
                    if (addRow)
                    {
                        // Keeps the header "Size" entry (column 1 of the header table holds the
                        // property name, column 2 its value) equal to the new row count.
                        foreach (DataRow row in MeasurementsEditorDataSet.Tables[Table.MeasurementsHeader.ToString()].Rows)
                        {
                            if ((string) row[1] == MeasurementsColumns._Size.ToString().Replace("_", string.Empty))
                            {
                                row[2] = DataTableMeasurementsData.Rows.Count;
                                break;
                            }
                        }
                    }
                }
                foreach (string line in lines)
                {
                    if (iRow >= DataTableMeasurementsData.Rows.Count)
                        break;
                    if (line.Length <= 0)
                        break;
                    // Cells fill consecutive columns from iCol. Cells past the last table column
                    // are cut off by the check below.
                    var cells = line.Replace("\r", string.Empty).Trim().Split('\t');
                    Logger.Debug(string.Format("Cells count: {0}", cells.Length));
                    for (int i = 0; i < cells.GetLength(0); i++)
                    {
                        if (iCol + i >= DataTableMeasurementsData.Columns.Count)
                            break;
                        try
                        {
                            cells[i] = cells[i].Trim();
                            Type tp = DataTableMeasurementsData.Columns[iCol + i].DataType;
                            // A cell that fails conversion is logged and counted in iFail, and the
                            // rest of the row is still pasted.
                            object val = Convert.ChangeType(cells[i], tp, CultureInfo.InvariantCulture);
                            DataTableMeasurementsData.Rows[iRow][iCol + i] = val;
                        }
                        catch (Exception ex)
                        {
                            Logger.Warn(ex);
                            iFail++;
                        }
                    }
                    iRow++;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion

        #region Event Handlers
        #region form&controls

        /// <summary>
        /// Hiding the tab control runs the same cleanup as cancel or close. Showing it reloads the
        /// last data received while hidden, because NewDataReceived stores its arguments before
        /// checking visibility.
        /// </summary>
        private void MeasurementsEditorForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!TabControlBig.Visible)
            {
                OnCancelCmdOrFormCloseOrNewData();
            }
            else
            {
                if (TabControlBig.Visible)
                {
                    if (newDataEventArgs != null)
                        NewDataReceived(this, newDataEventArgs);
                }
            }
        }

        /// <summary>
        /// Loads newly delivered client data into the editor. Any pending cell edit is finished,
        /// the previous state is cleared, and the data is passed to MeasurementsEditorDB and then
        /// into the header/metadata lists.
        /// </summary>
        private void NewDataReceived(object sender, NewDataEventArgs e)
        {
            try
            {
                newDataEventArgs = e;
                if (!TabControlBig.Visible)
                    return;

                FinishCellEdit();
                OnCancelCmdOrFormCloseOrNewData();

                // The waiting window is shown only for single-row data.
                if (e.ClientData.HasMultipleDataRows == false)
                    ELSAVIO.Common.WaitingWindow.SetTitleTextDelayAndShow("Measurement Editor", "Loading Data...", 2000, Manager.Mainframe.Window);
                
                CompositeValue.Reset();

                // Header and metadata list redraws are suspended while their data is rebuilt, and
                // resumed at the end.
                FDLVHeader.BeginUpdate();
                FDLVMetaData.BeginUpdate();

                CurrMeasurementsEditorData = e.ClientData;
                SetDataSourceOfTabPageData(false);

                // Editing is allowed only for master rows of the Measurements table.
                IsDataGenerallyEditable = (CurrMeasurementsEditorData.Table == Table.Measurements && CurrMeasurementsEditorData.IsMaster) ? true : false;
                if (CurrMeasurementsEditorData.IsNewProjectDatabasePath)
                    NewProjectDatabaseAction();

                MeasurementsEditorDB.NewData(CurrMeasurementsEditorData, e.ActionFeedBack);
                SetFormCaption(e.ClientData.Caption);
                // Single-row and multi-row data fill the data sets differently; the choice comes
                // from MeasurementsEditorDB after NewData.
                if (MeasurementsEditorDB.HasSingleDataRow)
                    FillDataSetSingleDataRow();
                else
                    FillDataSetMultipleDataRows();

                // Flags are reset after filling, so changes made by the fill are not counted as
                // user edits. For example, the metadata RowChanged handler sets
                // IsMeasurementsMetaDataModified during the fill.
                ResetModificationFlags();
                ButtonSaveAndCloseSetEnabledProperty();
                FDLVHeader.EndUpdate();
                FDLVMetaData.EndUpdate();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// On project unload, ends editing, clears all three lists and modification flags, then
        /// tells MeasurementsEditorDB to release its data.
        /// </summary>
        private void UnloadProjectReceived(object sender, EventArgs e)
        {
            try
            {
                FinishCellEdit();
                OnCancelCmdOrFormCloseOrNewData();
                ResetModificationFlags();
                FDLVData.ClearObjects();
                FDLVHeader.ClearObjects();
                FDLVMetaData.ClearObjects();
                MeasurementsEditorDB.OnUnloadProjectReceived();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void ToolStripButtonSave_Click(object sender, EventArgs e)
        {
            CmdSave();
        }

        private void ToolStripButtonSaveAndClose_Click(object sender, EventArgs e)
        {
            CmdSaveAndClose();
        }

        private void ToolStripButtonCancel_Click(object sender, EventArgs e)
        {
            CmdCancel(false);
        }

        private void ToolStripButtonHelp_Click(object sender, EventArgs e)
        {
            CmdHelp();
        }

        /// <summary>
        /// F1 opens help and marks the key handled so no other handler acts on it.
        /// </summary>
        private void KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                CmdHelp();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Return saves and closes, and Escape cancels without saving.
        /// </summary>
        private void PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                CmdSaveAndClose();
                return;
            }
            if (e.KeyCode == Keys.Escape)
            {
                CmdCancel(false);
                return;
            }
        }

        /// <summary>
        /// Ctrl+V in a text box editor hosted by the data grid is routed to PasteClipboard. The key
        /// press is suppressed so the text box does not also paste the clipboard text into itself.
        /// </summary>
        private void EditingControlKeyDown(object sender, KeyEventArgs args)
        {
            try
            {
                if ((args.KeyCode == Keys.V) && (args.Modifiers == Keys.Control))
                {
                    var tb = sender as TextBox;
                    if (tb != null && tb.Parent == FDLVData)
                    {
                        var fdlv = tb.Parent as FastDataListView;
                        PasteClipboard(fdlv);
                        args.SuppressKeyPress = true;
                        args.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns false for the combo box editors and the date/time picker, and true for every
        /// other cell editor type.
        /// </summary>
        private bool DoHandleKeyPressEvents(MeasurementsEditorFlags aCelLEditorType)
        {
            switch(aCelLEditorType)
            {
                case MeasurementsEditorFlags.ComboBox:
                case MeasurementsEditorFlags.ComboBoxBoolean:
                case MeasurementsEditorFlags.ComboBoxOnOff:
                    return false;
            }
            return !(aCelLEditorType == MeasurementsEditorFlags.DateTimePicker);
        }
                          
        /// <summary>
        /// Only the first key press in a header editor sets the flag and refreshes the button.
        /// Later presses return at once.
        /// </summary>
        private void EditingMeasurementsHeaderKeyPress(object sender, KeyPressEventArgs e)
        {
            if (IsMeasurementsHeaderModified == true)
                return;
            IsMeasurementsHeaderModified = true;
            EditingKeyPress();
        }

        private void EditingMeasurementsMetaDataKeyPress(object sender, KeyPressEventArgs e)
        {
            if (IsMeasurementsMetaDataModified == true)
                return;
            IsMeasurementsMetaDataModified = true;
            EditingKeyPress();
        }

        /// <summary>
        /// Unlike the header and metadata variants, this handler doesn't set a flag itself; it only
        /// skips work once the data set is already marked modified.
        /// </summary>
        private void EditingMeasurementsDataKeyPress(object sender, KeyPressEventArgs e)
        {
            if (MeasurementsEditorDB.IsDataSetModified == true)
                return;
            EditingKeyPress();
        }

        /// <summary>
        /// Refreshes the Save &amp; Close state only while IsMeasurementsAnyModified reports no
        /// modification.
        /// </summary>
        private void EditingKeyPress()
        {
            try
            {
                if (IsMeasurementsAnyModified)
                    return;
                ButtonSaveAndCloseSetEnabledProperty();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void ProjectDataSetModifiedEventHandler(object sender, EventArgs e)
        {
            ButtonSaveAndCloseSetEnabledProperty();
        }

        /// <summary>
        /// Closing runs the same cleanup as cancel and clears the modification flags, so no edit
        /// state survives to the next load.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                FinishCellEdit();
                OnCancelCmdOrFormCloseOrNewData();
                ResetModificationFlags();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Notifies the analyser application that the data viewer closed, passing this editor's
        /// node name as a string parameter. The other nine parameters share one empty
        /// CEventParameter. Event handlers are removed afterwards.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                object eventParam = new CEventParameter();
                object nodeNameParam = new CEventParameter() { Type = netEventParameterType.EVENT_STRING, Value = "mpmeasurementseditor.application" };
                Manager.SendEvent("mpnetanalyser.application", ManagerEvent.MM_EVENT_DATA_VIEWER_CLOSED, ref nodeNameParam, ref eventParam, ref eventParam, ref eventParam, ref eventParam, ref eventParam, ref eventParam, ref eventParam, ref eventParam, ref eventParam);
                RemoveMeasurementsEditorEventHandler();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion
        #region db datatable

        /// <summary>
        /// After a metadata row is deleted, renumbers _Index from 1 in the current row order (rows
        /// 1, 2, 3, 4 with 2 deleted become 1, 2, 3). The changes are accepted so the renumbering
        /// is not pending, and the metadata is then marked modified.
        /// </summary>
        private void DataTableMeasurementsMetaDataRowDeleted(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                // Accepting the deleted row removes it from Rows before the renumbering pass.
                e.Row.AcceptChanges();
                int index = 1;
                // BeginLoadData suspends notifications and constraints while every index is
                // rewritten.
                DataTableMeasurementsMetaData.BeginLoadData();
                DataTableMeasurementsMetaData.Rows.OfType<DataRow>().ToList().ForEach(x => x[MeasurementsMetaDataColumns._Index.ToString()] = index++);
                DataTableMeasurementsMetaData.EndLoadData();
                DataTableMeasurementsMetaData.AcceptChanges();
                IsMeasurementsMetaDataModified = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Forwards an edited header value to the measurements data. The header property name is
        /// mapped to its database name, and non-comment values are converted from text to the
        /// column's type.
        /// </summary>
        private void DataTableMeasurementsHeaderColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            try
            {
                string header = ColProp.PropertyNameToDataBaseName((string)e.Row[MeasurementsHeaderColumns._Property.ToString()]);
                object proposedValue = e.Row[MeasurementsHeaderColumns._Value.ToString()];
                // Values containing the CompositeValue marker for differing values across rows are
                // not written back.
                if (Convert.ToString(proposedValue).Contains(CompositeValue.MultipleValues))
                    return;
                if (header != MeasurementsColumns._Comment.ToString())
                    proposedValue = TypeMapping.TextToType(header, proposedValue);
                MeasurementsEditorDB.UpdateMeasurementsDataTable(header, proposedValue);
                // When the edited property is the Complex entry, IsComplex follows whether the
                // value is the text "True".
                if ((string)e.Row[MeasurementsHeaderColumns._Property.ToString()] == ColProp.HeaderPropertyValues[MeasurementsColumns._Complex.ToString()].Item2)
                    IsComplex = (string)proposedValue == "True";
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Rejects a metadata name already used by another row. It shows a message and sets a
        /// column error, which the ColumnChanged handler then reacts to by rolling the row back.
        /// </summary>
        private void DataTableMeasurementsMetaDataColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            try
            {
                if (Object.Equals(e.Column.ColumnName, MeasurementsMetaDataColumns._Name.ToString())
                    && DataTableMeasurementsMetaData.Rows.OfType<DataRow>().Any(x => Object.Equals(x[MeasurementsMetaDataColumns._Name.ToString()], e.ProposedValue) && e.Row != x))
                {
                    DuplicateMetaDataName((string)e.ProposedValue);
                    e.Row.SetColumnError(e.Column, "Error");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void DuplicateMetaDataName(string aDuplicateName)
        {
            // The column name in the message comes from Item5 of the _Name entry in the metadata
            // column properties.
            MessageBox.Show(string.Format("Column '{0}' is constrained to be unique.{1}Value '{2}' is already present", ColProp.ColumnProperties[Table.MeasurementsMetaData][MeasurementsMetaDataColumns._Name.ToString()].Item5, Environment.NewLine, aDuplicateName), "Metadata", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
        /// <summary>
        /// A row with an error (such as a duplicate name) or a value carrying the multiple-values
        /// marker is reverted to its last accepted values, and its errors are cleared. Any other
        /// change marks the metadata modified.
        /// </summary>
        private void DataTableMeasurementsMetaDataColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            try
            {
                if (e.Row.HasErrors || Convert.ToString(e.ProposedValue).Contains(CompositeValue.MultipleValues))
                {
                    e.Row.RejectChanges();
                    e.Row.ClearErrors();
                    return;
                }
                IsMeasurementsMetaDataModified = true;
                ButtonSaveAndCloseSetEnabledProperty();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void DataTableMeasurementsMetaDataRowChanged(object sender, DataRowChangeEventArgs e)
        {
            IsMeasurementsMetaDataModified = true;
            ButtonSaveAndCloseSetEnabledProperty();
        }
        #endregion

        #region cell editing
        /// <summary>
        /// Applies a committed cell edit in the data grid. It validates the new value against the
        /// column's cell editor rule, then updates dependent values per column, sets the matching
        /// modification flags and refreshes the Save &amp; Close button.
        /// </summary>
        private void MeasurementsDataPropertyChanged(CellEditEventArgs e)
        {
            try
            {
                if (ColProp.ColumnProperties[Table.MeasurementsData].ContainsKey(e.Column.AspectName))
                {
                    // Only the cell-editor bits of the column's Item7 flags select the validator.
                    ELSAVIO.ProjectBrowser.Enums.MeasurementsEditorFlags cellEditorType = ColProp.ColumnProperties[Table.MeasurementsData][e.Column.AspectName].Item7 & MeasurementsEditorFlags.CellEditors;
                    // A validator exists only for some editor types. Its Item2 gets the new value
                    // as a float, and false keeps the old value.
                    if (MapCellEditorTypeToFunc.ContainsKey(cellEditorType) && !MapCellEditorTypeToFunc[cellEditorType].Item2(Convert.ToSingle(e.NewValue)))
                    {
                        Logger.Trace(string.Format("Column '{0}': newValue '{1}' is invalid (keeping '{2}').", e.Column.Name, e.NewValue, e.Value));
                        return;
                    }
                }
                MeasurementsData md = e.RowObject as MeasurementsData;
                if (Object.Equals(e.Column.AspectName, MeasurementsDataColumns._YRealArray.ToString())
                    || Object.Equals(e.Column.AspectName, MeasurementsDataColumns._YImagArray.ToString()))
                {
                    // Setting the imaginary part on non-complex data needs the user to accept
                    // switching to complex; Cancel drops the edit.
                    if (!ForceComplexToTrue(e.Column.AspectName))
                        return;
                    if (Object.Equals(e.Column.AspectName, MeasurementsDataColumns._YRealArray.ToString()))
                    {
                        md._YRealArray = Convert.ToSingle(e.NewValue);
                        IsYRealArrayModified = true;
                    }
                    else
                    {
                        md._YImagArray = Convert.ToSingle(e.NewValue);
                        IsYImagArrayModified = true;
                    }
                    OnNewYRealOrYImagValue(md); // calculate Ampl and Phase
                }
                else if (Object.Equals(e.Column.AspectName, MeasurementsDataColumns._Amplitude.ToString())
                    || Object.Equals(e.Column.AspectName, MeasurementsDataColumns._Phase.ToString()))
                {
                    // Phase edits on non-complex data need the same confirmation; amplitude edits
                    // do not.
                    if (!ForceComplexToTrue(e.Column.AspectName))
                        return;
                    if (Object.Equals(e.Column.AspectName, MeasurementsDataColumns._Amplitude.ToString()))
                        md._Amplitude = Convert.ToSingle(e.NewValue);
                    else
                        md._Phase = Convert.ToSingle(e.NewValue);
                    OnNewAmplitudeOrPhaseValue(md); // calculate YReal and YImag
                    IsYRealArrayModified = true;
                    IsYImagArrayModified = true;
                }
                else if (Object.Equals(e.Column.AspectName, MeasurementsDataColumns._XArray.ToString()))
                {
                    // Same rule as pasting: the first X value change asks to switch the axis to
                    // arbitrary. On Cancel the old value is restored; once accepted, later X edits
                    // are written without asking.
                    if (!IsXArrayValueModified)
                    {
                        double oldValue = (double)e.Value;
                        md._XArray = Convert.ToDouble(e.NewValue);
                        if(ForceXAxisTypeToArbitrary())
                        {
                            IsXArrayModified = true;
                            IsXArrayValueModified = true;
                            DataTableMeasurementsHeader.Rows.OfType<DataRow>().Where(x => (string)x[MeasurementsHeaderColumns._Property.ToString()] == MeasurementsColumns._XAxisType.ToString().Replace("_", string.Empty)).First()[MeasurementsHeaderColumns._Value.ToString()] = ELSAVIO.Common.Enums.EnumTranslate.AxisTypeMapping[(long)AxisType.AXIS_ARBITRARY];
                        }
                        else
                            md._XArray = oldValue;
                    }
                    else
                        md._XArray = Convert.ToDouble(e.NewValue);
                }
                ButtonSaveAndCloseSetEnabledProperty();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Asks only when data is not yet complex and the column is _YImagArray or _Phase;
        /// otherwise returns true at once. The dialog defaults to Cancel. OK writes true into the
        /// header row for the Complex property.
        /// </summary>
        private bool ForceComplexToTrue(string aColumnName)
        {
            if (IsComplex || (aColumnName != MeasurementsDataColumns._YImagArray.ToString() && aColumnName != MeasurementsDataColumns._Phase.ToString()))
                return true;
            var result = MessageBox.Show(this, "Data will be changed to Complex.", "Complex Data", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.OK)
                DataTableMeasurementsHeader.Rows.OfType<DataRow>().Where(x => (string)x[MeasurementsHeaderColumns._Property.ToString()] == ColProp.HeaderPropertyValues[MeasurementsColumns._Complex.ToString()].Item2).First()[MeasurementsHeaderColumns._Value.ToString()] = true;
            return result == DialogResult.OK;
        }

        /// <summary>
        /// Asks only when the axis type is not already AXIS_ARBITRARY; otherwise the change is accepted
        /// silently. Cancel is the default button.
        /// </summary>
        private bool ForceXAxisTypeToArbitrary()
        {
            // Starts as OK so the change is accepted without a dialog when the axis is already
            // AXIS_ARBITRARY.
            DialogResult isConfirmed = DialogResult.OK;
            if (!CALDAZA.SOLROTOR.MeasurementsEditor.MeasurementsEditorDB.Instance.IsXAxisType((int)AxisType.AXIS_ARBITRARY))
            {
                isConfirmed = MessageBox.Show(this, "XAxis Type will be changed to AXIS_ARBITRARY.", "XAxis Type", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            }
            return isConfirmed == DialogResult.OK;
        }

        /// <summary>
        /// Derives amplitude and phase from the row's real and imaginary parts, taking IsComplex
        /// into account.
        /// </summary>
        private void OnNewYRealOrYImagValue(MeasurementsData md)
        {
            md._Amplitude = CNetMeasurement.Amplitude(md._YRealArray, md._YImagArray, IsComplex);
            md._Phase = CNetMeasurement.Phase(md._YRealArray, md._YImagArray, IsComplex, true);
        }

        /// <summary>
        /// Derives the real and imaginary parts from the row's amplitude and phase. The tuple
        /// returns real first and imaginary second.
        /// </summary>
        private void OnNewAmplitudeOrPhaseValue(MeasurementsData md)
        {
            var newReIm = CNetMeasurement.NewReIm(md._Amplitude, md._Phase, true);
            md._YRealArray = newReIm.Item1;
            md._YImagArray = newReIm.Item2;
        }

        #endregion

        /// <summary>
        /// Clears cached display info of the lists on the newly selected tab. The data list is
        /// bound to SortableBindingListMeasurementsData only the first time the Data tab is shown
        /// while its source is null, so large data sets load on demand behind a waiting window.
        /// </summary>
        private void HandleTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (TabControl.SelectedTab == TabPageHeaderAndMetaData)
                {
                    FDLVHeader.ClearCachedInfo();
                    FDLVMetaData.ClearCachedInfo();
                }
                else if (TabControl.SelectedTab == TabPageData)
                {
                    FDLVData.ClearCachedInfo();
                    if (BindingSourceMeasurementsData.DataSource == null) 
                    {
                        ELSAVIO.Common.WaitingWindow.SetTitleTextDelayAndShow("Measurement Editor", "Loading Data...", 1000, Manager.Mainframe.Window);
                        BindingSourceMeasurementsData.DataSource = SortableBindingListMeasurementsData;
                        ELSAVIO.Common.WaitingWindow.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
