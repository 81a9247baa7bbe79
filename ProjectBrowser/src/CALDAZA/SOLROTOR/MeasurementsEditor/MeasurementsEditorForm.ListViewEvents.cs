/*
 * Drives cell editing, cell formatting and mouse handling for the measurements editor's three
 * FastDataListView grids: header, metadata and measurement data. When an edit starts,
 * IsCellEditable and GetCellEditorType are checked, and a factory from MapCellEditorTypeToFunc
 * builds the editor control. Key handlers are attached to that control then and detached in the
 * matching finishing handler, so each starting and finishing pair must change together. The
 * finishing handlers decide whether an edit is cancelled, and the finished handlers push accepted
 * values on: header X start or increment edits recompute every row's _XArray, and data edits mark
 * the data set modified. Dispose runs on the UI thread and unhooks the form from its data sources.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BrightIdeasSoftware;
using zalteNia;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using CALDAZA.SOLROTOR.ProjectData.Enums;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Extensions;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    using static MeasurementsEditorForm;

    public partial class MeasurementsEditorForm : ProjectForm
    {
        #region FDLVHeader event handlers -- Measurements Editor treeView: Header

        /// <summary>
        /// Starts an edit in the header or metadata grid, cancelling it when IsCellEditable rejects
        /// the cell. The grid's Tag must hold a Table, and SelectedIndex is used as the row index.
        /// An editor is built only when the editor type is not None and has a factory entry. After
        /// that, key-press handlers are attached for the types DoHandleKeyPressEvents accepts.
        /// Otherwise combo boxes and date pickers get change handlers that flag the header as
        /// modified. Exceptions are logged and the edit is left as it stands.
        /// </summary>
        private void FDLV_CellEditStarting(object sender, CellEditEventArgs e)
        {
            try
            {
                FastDataListView fdlv = sender as FastDataListView;
                if (fdlv != null && IsCellEditable((Table)fdlv.Tag, 
                    e.Column.Name, e.SubItemIndex, fdlv.SelectedIndex))
                {
                    // The property row's Index is one-based, so subtracting 1 gives the zero-based
                    // row index the header rules expect: Index 1 selects row 0.
                    int selectedMeasurementsId = 
                        (int)(((DataRowView)e.RowObject).Row[MeasurementsHeaderColumns._Index.ToString()]) - 1;

                    // Create and configure the cell editor.
                    MeasurementsEditorFlags cellEditorType = GetCellEditorType((Table)fdlv.Tag, e.Column.Name, e.SubItemIndex, selectedMeasurementsId);
                    if (cellEditorType != MeasurementsEditorFlags.None && MapCellEditorTypeToFunc.ContainsKey(cellEditorType))
                    {
                        DataRow dataRow = ((DataRowView) e.RowObject).Row;
                        // Header rows hold one property per row, so the factory gets the database
                        // column name mapped from the row's _Property text instead of the grid
                        // column name; other tables use the grid column name directly.
                        string 
                            columnName = dataRow.Table.TableName == Table.MeasurementsHeader.ToString()
                                ? ColProp.
                                    PropertyNameToDataBaseName((string)dataRow[MeasurementsHeaderColumns._Property.ToString()])
                                : e.Column.Name;

                        // Item1 is the factory, called with the current value, the cell bounds and
                        // the column name. When it returns null, the grid's own editor already in
                        // e.Control is kept and gets the KeyDown handler.
                        Control control = MapCellEditorTypeToFunc[cellEditorType].Item1.Invoke(e.Value, e.CellBounds, columnName);
                        if (control != null)
                        {
                            e.Control = control;
                        }
                        e.Control.KeyDown += EditingControlKeyDown;
                    }

                    if (DoHandleKeyPressEvents(cellEditorType))
                    {
                        if (fdlv.Name == FDLVHeader.Name)
                        {
                            // A composite value editor is a container of TextBoxes. Each child
                            // gets the key handlers itself, and entering the container moves focus
                            // to its first box. The loop casts every child to TextBox.
                            if (cellEditorType == MeasurementsEditorFlags.CompositeValue)
                            {
                                e.Control.Enter += CompositeValueTextBoxDoubleClick;
                                foreach (TextBox textBox in e.Control.Controls)
                                {
                                    textBox.KeyDown += EditingControlKeyDown;
                                    textBox.KeyPress += EditingMeasurementsHeaderKeyPress;
                                }
                            }
                            else
                            {
                                e.Control.KeyPress += EditingMeasurementsHeaderKeyPress;
                            }
                            // Header edits stop here, so the metadata key-press handler below is
                            // never attached to a header editor.
                            return;
                        }

                        if (fdlv.Name == FDLVMetaData.Name)
                        {
                            e.Control.KeyPress += EditingMeasurementsMetaDataKeyPress;
                        }
                    }
                    else
                    {
                        // These editors report changes through events rather than key presses.
                        // Each handler sets IsMeasurementsHeaderModified and calls EditingKeyPress
                        // only on the first change, because the flag guards every later call.
                        switch (e.Control)
                        {
                            case ComboBox cboBox:
                                cboBox.SelectedIndexChanged += (o, args) =>
                                {
                                    if (IsMeasurementsHeaderModified) return;
                                    IsMeasurementsHeaderModified = true;
                                    EditingKeyPress();
                                };
                                break;
                            case DateTimePicker dtPicker:
                                dtPicker.ValueChanged += (o, args) =>
                                {
                                    if (IsMeasurementsHeaderModified) return;
                                    IsMeasurementsHeaderModified = true;
                                    EditingKeyPress();
                                };
                                break;
                        }
                    }
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2177, nameof(FDLV_CellEditStarting));
            }
        }

        /// <summary>
        /// Attached to the composite editor's Enter event, not to a double click. It focuses the
        /// first TextBox in the panel and does nothing when the panel has none.
        /// </summary>
        private void CompositeValueTextBoxDoubleClick(object sender, EventArgs e)
        {
            if (sender is FlowLayoutPanel)
            {
                ((FlowLayoutPanel)sender).Controls.OfType<TextBox>().FirstOrDefault()?.Focus();
            }
        }

        /// <summary>
        /// Covers a header combo box whose text was typed rather than picked. When the text exactly
        /// matches an item, that item is selected, so FDLV_CellEditFinishing finds a SelectedItem
        /// and does not cancel the edit.
        /// </summary>
        private void FDLV_CellEditValidating(object sender, CellEditEventArgs e)
        {
            try
            {
                var fdlv = sender as FastDataListView;

                // ComboBox -- event not raised if the ComboBox items did not change
                if (e.Control is ComboBox cb && Equals(fdlv, FDLVHeader) && cb.SelectedItem == null)
                {
                    int itemIndex = cb.FindStringExact(cb.Text, 0);
                    if (itemIndex != -1)
                    {
                        cb.SelectedIndex = itemIndex;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2215, nameof(FDLV_CellEditValidating));
            }
        }

        /// <summary>
        /// Undoes the subscriptions made in FDLV_CellEditStarting and decides whether the edit is
        /// cancelled. A FlowLayoutPanel marks a composite editor, which is handed to
        /// CompositeValue.EditFinishing before any of the checks below. Exceptions, such as a null
        /// e.Value at GetType, are logged.
        /// </summary>
        private void FDLV_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            try
            {
                e.Control.KeyDown -= EditingControlKeyDown;
                if (e.Control is FlowLayoutPanel)
                {
                    e.Control.Enter -= CompositeValueTextBoxDoubleClick;
                    foreach (TextBox textBox in e.Control.Controls)
                    {
                        textBox.KeyDown -= EditingControlKeyDown;
                        textBox.KeyPress -= EditingMeasurementsHeaderKeyPress;
                    }

                    CompositeValue.EditFinishing(e);
                    return;
                }

                var fdlv = sender as FastDataListView;
                if ((sender as FastDataListView).Name == FDLVHeader.Name)
                {
                    e.Control.KeyPress -= EditingMeasurementsHeaderKeyPress;
                }

                if (fdlv.Name == FDLVMetaData.Name)
                {
                    e.Control.KeyPress -= EditingMeasurementsMetaDataKeyPress;
                }

                Type newValueType = e.Value.GetType();

                // For combo boxes the selected item becomes the new value. A float original is
                // compared after unboxing the item as double and narrowing it. For example, an
                // item of 0.5d against a Value of 0.5f compares equal, so the unchanged edit is
                // cancelled. This requires the item to be a boxed double.
                if (e.Control is ComboBox)
                {
                    object selectedValue = (e.Control as ComboBox).SelectedItem;
                    if (selectedValue != null)
                    {
                        e.NewValue = selectedValue;
                        // cancel event if combo box value is unchanged
                        e.Cancel =
                            newValueType == typeof(float)
                                ? Equals((float)(double)e.NewValue, e.Value)
                                : Equals(e.NewValue, e.Value);
                    }
                    else // combo box has no selection
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // Text editors are cancelled when nothing changed or when the editor was
                    // coloured AnyNumberInvalid, the colour that marks input rejected as a number.
                    e.Cancel = Equals(e.NewValue, e.Value) || e.Control.BackColor == AnyNumberInvalid;
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2277, nameof(FDLV_CellEditFinishing));
            }
        }

        /// <summary>
        /// Cancels unchanged edits and, for the _Name column, also blank or whitespace-only names,
        /// so a metadata entry cannot lose its name. NewValue must be a string for that column.
        /// </summary>
        private void FDLV_MetaDataCellEditFinishing(object sender, CellEditEventArgs e)
        {
            // cancel event if value is unchanged
            e.Cancel = Equals(e.NewValue, e.Value);

            if (e.Column.Name == MeasurementsMetaDataColumns._Name.ToString())
            {
                e.Cancel |= string.IsNullOrWhiteSpace((string)e.NewValue);
            }
        }

        /// <summary>
        /// Runs after a header value is stored. It is skipped while several data rows are being
        /// edited together, and for rows already removed from their table. All values are read from
        /// the first row of MeasurementsDataTable, so an empty table throws and the exception is
        /// logged.
        /// </summary>
        private void FDLV_CellEditFinished(object sender, CellEditEventArgs e)
        {
            try
            {
                if (CurrMeasurementsEditorData.HasMultipleDataRows)
                    return;

                DataRow dataRow = (e.RowObject as DataRowView).Row;
                if (dataRow.RowState == DataRowState.Detached) return;

                if (Equals(dataRow.Table.TableName, Table.MeasurementsHeader.ToString()))
                {
                    // HeaderPropertyValues maps a data column name to a tuple whose Item2 is the
                    // text held in a header row's _Property cell. This is how the edited row is
                    // recognised as X start or X increment.
                    if (Equals(dataRow[MeasurementsHeaderColumns._Property.ToString()],
                            ColProp.HeaderPropertyValues[MeasurementsColumns._XStart.ToString()].Item2) ||
                        Equals(dataRow[MeasurementsHeaderColumns._Property.ToString()],
                            ColProp.HeaderPropertyValues[MeasurementsColumns._XIncrement.ToString()].Item2))
                    {
                        double xStart = (double)MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().First()[
                            MeasurementsColumns._XStart.ToString()];
                        double xInc =
                            (double)MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().First()[
                                MeasurementsColumns._XIncrement.ToString()];
                        AxisType tAxis = (AxisType)MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().First()[MeasurementsColumns._XAxisType.ToString()];
                        // update _XArray on xStart or xIncrement change and not on axis type change 
                        // when xStart or xIncrement are currently selected axis type properties
                        UpdateXAxisData(xStart, xInc, (tAxis));
                    }
                }

                if (Equals(dataRow.Table.TableName, Table.MeasurementsHeader.ToString()))
                {
                    // Changing the axis type does not recompute X values. It only sets both
                    // X-array flags, and only when the new axis type is known.
                    if (Equals(dataRow[MeasurementsHeaderColumns._Property.ToString()],
                        ColProp.HeaderPropertyValues[MeasurementsColumns._XAxisType.ToString()].Item2))
                    {
                        AxisType tAxis = (AxisType)MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>().First()[MeasurementsColumns._XAxisType.ToString()];
                        if ((int)tAxis != (int)AxisType.AXIS_UNKNWON)
                        {
                            IsXArrayModified = true;
                            IsXArrayValueModified = true;
                        }
                    }

                }

            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2328, nameof(FDLV_CellEditFinished));
            }
        }

        /// <summary>
        /// Rewrites every row's X value from the header's start and increment. Indexes are
        /// one-based. For example, start 10, increment 0.5 and _Index 3 give 10 + 2 × 0.5 = 11. The
        /// values are rewritten for any axis type, but IsXArrayModified is set only for a known
        /// one.
        /// </summary>
        private void UpdateXAxisData(double xStart, double xIncrement, AxisType axisType)
        {
            try
            {
                foreach (MeasurementsData data in SortableBindingListMeasurementsData)
                {
                    data._XArray = xStart + (data._Index - 1) * xIncrement;
                }
                if (axisType != AxisType.AXIS_UNKNWON) IsXArrayModified = true;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2349, nameof(UpdateXAxisData));
            }
        }

        /// <summary>
        /// Shows the default cursor over cells that can be edited and a "No" cursor everywhere
        /// else. Editing also requires Manager.Licenses to be set, which IsCellEditable itself does
        /// not check.
        /// </summary>
        private void FDLV_CellOver(object sender, CellOverEventArgs e)
        {
            FastDataListView fdlv = sender as FastDataListView;
            // no need to address mouse over messages for the index column
            if (e.ColumnIndex == -1)
                return;

            if (IsCellEditable((Table)fdlv.Tag, 
                    fdlv.Columns[e.ColumnIndex].Name, e.ColumnIndex, e.RowIndex) && Manager.Licenses != null)
            {
                fdlv.Cursor = Cursors.Default;
            }
            else
            {
                fdlv.Cursor = Cursors.No;
            }
        }

        /// <summary>
        /// Returns false whenever IsDataGenerallyEditable is off. A row index of -1, meaning no
        /// row, counts as editable. Header rows follow per-row property rules that also depend on
        /// whether the data set has a single row, and other tables follow per-column rules.
        /// </summary>
        private bool IsCellEditable(Table aTable, string aColumnName, int aColumnIndex, int aRowIndex)
        {
            if (IsDataGenerallyEditable)
            {
                if (aRowIndex != -1)
                {
                    return aTable.Equals(Table.MeasurementsHeader)
                        ? ColProp.EditableHeaderProperty(aColumnName, aRowIndex, MeasurementsEditorDB.HasSingleDataRow)
                        : ColProp.Editable(aTable, aColumnName);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same split as IsCellEditable. Header editors are chosen by property row and the
        /// single-row state, and editors for other tables are chosen by column.
        /// </summary>
        private MeasurementsEditorFlags GetCellEditorType(Table aTable, string aColumnName, int aColumnIndex, int aRowIndex)
        {
            return aTable != Table.MeasurementsHeader
                ? ColProp.CellEditor(aTable, aColumnName)
                : ColProp.CellEditorHeaderProperty(aColumnName, aRowIndex, MeasurementsEditorDB.HasSingleDataRow);
        }

        /// <summary>
        /// Formats only the Value column, and only cells that hold a value. A cell is marked as
        /// multiple values when it equals or contains the CompositeValue.MultipleValues text, or
        /// when it already shows MultipleValuesForegroundColor. Its background then shows whether
        /// the cell can be edited.
        /// </summary>
        private void FDLVHeader_FormatCell(object sender, FormatCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex != (int)MeasurementsHeaderColumnIndex.Value)
                    return;

                if (e.CellValue == null)
                    return;

                if (e.ColumnIndex == (int)MeasurementsHeaderColumnIndex.Value)
                {
                    if (Equals(e.CellValue, CompositeValue.MultipleValues) || e.CellValue.ToString().Contains(CompositeValue.MultipleValues) || e.SubItem.ForeColor == MultipleValuesForegroundColor)
                    {
                        SetMultiValuesForegroundColor(e.SubItem);
                    }
                }

                var fdlv = sender as FastDataListView;
                e.SubItem.BackColor = IsCellEditable((Table)fdlv.Tag, 
                    fdlv.Columns[e.ColumnIndex].Name, e.ColumnIndex, e.RowIndex) 
                    ? EditableValuesBackgroundColor 
                    : UneditableValuesBackgroundColor;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2404, nameof(FDLVHeader_FormatCell));
            }
        }

        #endregion


        #region FDLVMetaData event handlers -- Measurements Editor treeView: MetaData

        /// <summary>
        /// Same as the header formatting, with two differences. Multiple values are recognised only
        /// by an exact match. Null cell values are not skipped, because Equals accepts null.
        /// </summary>
        private void FDLVMetaData_FormatCell(object sender, FormatCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex != (int)MeasurementsMetaDataColumnIndex.Value)
                    return;

                if (Equals(e.CellValue, CompositeValue.MultipleValues) || e.SubItem.ForeColor == MultipleValuesForegroundColor)
                {
                    SetMultiValuesForegroundColor(e.SubItem);
                }

                var fdlv = sender as FastDataListView;
                e.SubItem.BackColor = IsCellEditable((Table)fdlv.Tag, 
                    fdlv.Columns[e.ColumnIndex].Name, e.ColumnIndex, e.RowIndex) 
                    ? EditableValuesBackgroundColor 
                    : UneditableValuesBackgroundColor;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2430, nameof(FDLVMetaData_FormatCell));
            }
        }


        /// <summary>
        /// A double click on empty space in the metadata grid adds a new metadata row. HotRowIndex
        /// of -1 means no row is under the pointer. A licence is required.
        /// </summary>
        private void FDLVMetaData_CellClick(object sender, CellClickEventArgs e)
        {
            try
            {
                var fdlv = sender as FastDataListView;

                if (fdlv == null ||
                    (Table)fdlv.Tag != Table.MeasurementsMetaData ||
                    fdlv.HotRowIndex != -1 ||
                    e.ClickCount != 2 ||
                    Manager.Licenses == null) return;

                MetaDataRowAdd();
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2446, nameof(FDLVMetaData_CellClick));
            }

        }

        /// <summary>
        /// A right click opens the metadata context menu at the pointer's screen position. The
        /// model object is the clicked row, or null when the click is below the rows. Nothing
        /// happens when the hit test returns nothing or the data cannot be edited.
        /// </summary>
        private void FDLVMetaData_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                var fdlv = sender as FastDataListView;
                OlvListViewHitTestInfo info = fdlv.OlvHitTest(e.X, e.Y);

                if (info == null)
                    return;

                if (!IsDataGenerallyEditable)
                {
                    return;
                }

                if (e.Button == MouseButtons.Right)
                {
                    object clickedModelObject = null;
                    if (info.Item != null)
                        clickedModelObject = info.Item.RowObject;

                    Point screenLocation = fdlv.PointToScreen(new Point(e.X, e.Y));
                    ContextMenuMetaData.ShowContextMenu(this, clickedModelObject, screenLocation);
                }
            }
            catch (Exception exc)
            { 
                Logger.Error(exc, 2486, nameof(FDLVMetaData_MouseDown));
            }
        }

        #endregion

        /// <summary>
        /// Not a plain setter. A sub-item already in MultipleValuesForegroundColor gets
        /// SystemColors.Window, and any other colour becomes Color.Red.
        /// </summary>
        private void SetMultiValuesForegroundColor(OLVListSubItem olvListSubItem)
        {
            olvListSubItem.ForeColor = olvListSubItem.ForeColor == MultipleValuesForegroundColor
                ? SystemColors.Window
                : Color.Red;
        }

        #region FDLVMeasurementsData event handlers -- Measurements Editor treeView: MeasurementsData

        /// <summary>
        /// The data-grid column whose cell editor is open. It is set when a data edit starts and
        /// cleared when it finishes, so within this code it is null between edits.
        /// </summary>
        private OLVColumn CellEditingColumn { get; set; }

        /// <summary>
        /// Starts an edit in the measurement data grid. Unlike the header path, the factory's
        /// result replaces e.Control directly. When no editor type is mapped, the method returns
        /// without cancelling, so the grid's own editor runs without these key handlers and
        /// CellEditingColumn stays unset.
        /// </summary>
        private void FDLVMeasurementsData_CellEditStarting(object sender, CellEditEventArgs e)
        {
            try
            {
                var fdlv = sender as FastDataListView;
                if (IsCellEditable((Table)fdlv.Tag,
                    e.Column.Name, e.SubItemIndex, fdlv.SelectedIndex))
                {
                    // Create and configure the cell editor.
                    MeasurementsEditorFlags cellEditorType = GetCellEditorType((Table)fdlv.Tag,
                        e.Column.Name, e.SubItemIndex, fdlv.SelectedIndex);

                    if (cellEditorType == MeasurementsEditorFlags.None ||
                        !MapCellEditorTypeToFunc.ContainsKey(cellEditorType))
                    {
                        return;
                    }

                    CellEditingColumn = e.Column;
                    e.Control = MapCellEditorTypeToFunc[cellEditorType].Item1.Invoke(e.Value, e.CellBounds, e.Column.Name);
                    e.Control.KeyDown += EditingControlKeyDown;
                    e.Control.KeyPress += EditingMeasurementsDataKeyPress;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2523, nameof(FDLVMeasurementsData_CellEditStarting));
            }
        }

        private void FDLVMeasurementsData_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            try
            {
                // The handlers are removed before parsing, so they are detached even when the
                // parse throws and the edit is cancelled.
                e.Control.KeyDown -= EditingControlKeyDown;
                e.Control.KeyPress -= EditingMeasurementsDataKeyPress;
                CellEditingColumn = null;

                // Data cells are edited as text and stored as double. Parsing uses the current
                // culture. On bad input the exception is logged and the edit is cancelled.
                e.NewValue = double.Parse(e.NewValue as string);
            }
            catch (Exception exc)
            {
                e.Cancel = true;
                Logger.Error(exc, 2540, nameof(FDLVMeasurementsData_CellEditFinishing));
            }
        }

        /// <summary>
        /// Treats a value as unchanged when the objects are equal or their double conversions are
        /// equal. For example, 2.0f before and 2.0d after convert to the same double, so the edit
        /// is cancelled. A real change sets the data-set modified flag and is passed to
        /// MeasurementsDataPropertyChanged.
        /// </summary>
        private void FDLVMeasurementsData_CellEditFinished(object sender, CellEditEventArgs e)
        {
            try
            {
                if (e.NewValue.Equals(e.Value) ||
                    Convert.ToDouble(e.Value) == Convert.ToDouble(e.NewValue))
                {
                    e.Cancel = true;
                    return;
                }

                if (!MeasurementsEditorDB.IsDataSetModified)
                {
                    MeasurementsEditorDB.IsDataSetModified = true;
                }

                MeasurementsDataPropertyChanged(e);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2577, nameof(FDLVMeasurementsData_CellEditFinished));
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposal must happen on the UI thread. A call from another thread is queued with
            // BeginInvoke and returns at once, so disposal there finishes later and
            // asynchronously.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => Dispose(disposing)));
                return;
            }

            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }

                base.Dispose(disposing);

                // The measurements database may outlive the form, so its modification event is
                // unhooked after the base disposal.
                if (MeasurementsEditorDB != null)
                {
                    MeasurementsEditorDB.ProjectDataSetModified -= ProjectDataSetModifiedEventHandler;
                }

                // The sources keep a reference to this form while it is subscribed. Detaching lets
                // the form be released. The tab control may live on in the viewer's editor tab, so
                // its VisibleChanged must not replay the last data into this disposed form.
                NewDataProcessing -= NewDataReceived;
                TabControl.VisibleChanged -= MeasurementsEditorForm_VisibleChanged;

                // Every handler attached to the header and metadata tables is removed, so later
                // table changes do not reach the disposed form. Tables that were never created are
                // skipped.
                if (DataTableMeasurementsHeader != null)
                {
                    DataTableMeasurementsHeader.ColumnChanged -= DataTableMeasurementsHeaderColumnChanged;
                }

                if (DataTableMeasurementsMetaData != null)
                {
                    DataTableMeasurementsMetaData.ColumnChanging -= DataTableMeasurementsMetaDataColumnChanging;
                    DataTableMeasurementsMetaData.ColumnChanged -= DataTableMeasurementsMetaDataColumnChanged;
                    DataTableMeasurementsMetaData.RowChanged -= DataTableMeasurementsMetaDataRowChanged;
                    DataTableMeasurementsMetaData.RowDeleted -= DataTableMeasurementsMetaDataRowDeleted;
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 2788, nameof(Dispose));
            }
        }

        #endregion
    }
}
