/*
 * Lets the user edit the stored display settings of each column, one table at a time: position,
 * visibility and header text. Radio buttons built from Persistency.TablesUserConfigurable choose
 * the table. The grid is bound to Persistency.Instance for the table held in the static
 * Persistency.TagSelectedTable, and ProjectBrowserForm.Instance is rebound to that table on Load
 * and on each switch. After each bind, DataBindingComplete sorts the rows and SetReadState locks
 * cells according to each row's Flags. Cell events validate edits, commit them into the bound
 * objects and set ModifiedPersistency, and Save & Close then calls Persistency.Instance.Save and
 * disposes the form.
 */
namespace ELSAVIO.ProjectBrowser
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Common;
    using Common.Database;
    using Common.Logging;
    using Properties;

    public class PersistencyForm : Form
    {
        /// <summary>
        /// The members are cast to int and used only as grid column display indexes, so changing
        /// their order changes the on-screen column order.
        /// </summary>
        private enum DisplayIndex { Position, Visible, ColumnText, DefaultColumnText, ColumnWidth }
        private IContainer components;
        private FlowLayoutPanel FlowLayoutPanel;
        private GroupBox GroupBoxTables;
        private FlowLayoutPanel FlowLayoutGroupBoxTables;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        /// <summary>
        /// Holds one row per persisted column of the selected table. Its columns are generated from
        /// the bound item's properties.
        /// </summary>
        private tallaTra.DataGridView.DataGridViewExtended DataGridViewPV;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private RadioButton radioButton6;
        private RadioButton radioButton7;
        private tallaTra.ToolStripEx.ToolStripEx ToolStrip;
        private ToolStripButton ToolStripButtonSaveAndClose;
        private ToolStripButton ToolStripButtonCancel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton ToolStripButtonHelp;
        private Panel Panel;
        private static bool Cancel { get; set; }
        /// <summary>
        /// Replaced with the grid's SelectedRows on every SelectionChanged. Because SelectionMode
        /// is FullRowSelect, it holds whole rows.
        /// </summary>
        private DataGridViewSelectedRowCollection RowCollectionSelected { get; set; }
        private RadioButton radioButton8;

        /// <summary>
        /// The given table becomes the checked radio button and the first table bound when the form
        /// loads.
        /// </summary>
        public PersistencyForm(Table table)
        {
            this.InitializeComponent();
            // The selected table is held statically on Persistency and shared with the main form,
            // so the last selection persists after the dialog closes.
            Persistency.TagSelectedTable = table;
            Cancel = false;
            // Must follow InitializeComponent, which creates the buttons, and the TagSelectedTable
            // assignment, because each button's Checked state is compared against it.
            this.InitializeRadioButtonsOfComponentFlowLayoutGroupBoxTables();
        }

        /// <summary>
        /// There are eight designer buttons, so a ninth configurable table would get no button.
        /// With fewer tables, the loop stops after the last table and the remaining buttons keep
        /// their designer settings.
        /// </summary>
        private void InitializeRadioButtonsOfComponentFlowLayoutGroupBoxTables()
        {
            // Each entry supplies a TableName for the button text and a Table used as the key into
            // Persistency.Instance.
            var tablesUserConfigurable = Persistency.TablesUserConfigurable;

            // Radio buttons are matched to TablesUserConfigurable by position: the n-th
            // RadioButton child gets the n-th configurable table, and its Tag holds that Table for
            // the CheckedChanged handler.
            if (this.FlowLayoutGroupBoxTables.HasChildren && tablesUserConfigurable.Count > 0)
            {
                // Starts at -1 so that the first increment yields index 0 for the first
                // RadioButton found.
                var radioButtonTabIndex = -1;

                // Controls are enumerated in the order InitializeComponent added them,
                // radioButton1 through radioButton8, and that order fixes which table each button
                // gets.
                foreach (var control in this.FlowLayoutGroupBoxTables.Controls)
                {
                    if (control is RadioButton rb)
                    {
                        radioButtonTabIndex++;
                        rb.Visible = true;
                        rb.AutoSize = true;
                        // For example, a table named Orders produces a button named
                        // RadioButtonOrders with the text Orders.
                        rb.Name = "RadioButton" + tablesUserConfigurable[radioButtonTabIndex].TableName;
                        rb.TabIndex = 0;
                        rb.TabStop = false;
                        rb.Text = tablesUserConfigurable[radioButtonTabIndex].TableName;
                        // RadioButtonTables_CheckedChanged reads this Tag back and casts it to
                        // Table.
                        rb.Tag = tablesUserConfigurable[radioButtonTabIndex].Table;
                        // The check state is set before the handler is attached, so the initial
                        // selection does not reload the grid; PersistencyFormLoad binds the
                        // starting table instead.
                        rb.Checked = (tablesUserConfigurable[radioButtonTabIndex].Table == Persistency.TagSelectedTable);
                        rb.CheckedChanged += this.RadioButtonTables_CheckedChanged;

                        // Stops as soon as every configurable table has a button, so the index
                        // never goes past the end of the list.
                        if (radioButtonTabIndex == tablesUserConfigurable.Count - 1)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Because EditMode is EditOnEnter, the current cell is usually in edit mode. Without this
        /// call, the last typed value could be lost on a table switch or a save.
        /// </summary>
        private void EndEdit()
        {
            // Grid EndEdit is called only while a cell is in edit mode.
            if (this.DataGridViewPV.IsCurrentCellInEditMode)
            {
                this.DataGridViewPV.EndEdit();
            }
        }

        /// <summary>
        /// Rebuilds the grid for the current TagSelectedTable. Setting DataSource generates columns
        /// named after the bound properties, and every lookup below by Enums.Column name relies on
        /// that.
        /// </summary>
        private void SetDataSource()
        {
            // A new BindingSource is made on each call, so no sort or position carries over from
            // the previous table's binding.
            var bindingSource = new BindingSource { DataSource = Persistency.Instance[Persistency.TagSelectedTable] };

            this.DataGridViewPV.DataSource = bindingSource;

            // These bound properties are internal to each persisted column and are not shown.
            // Columns.Remove by name throws if a column is absent, so the bound item type must
            // expose all five.
            this.DataGridViewPV.Columns.Remove(Enums.Column.ColumnName.ToString());
            this.DataGridViewPV.Columns.Remove(Enums.Column.TableName.ToString());
            this.DataGridViewPV.Columns.Remove(Enums.Column.Flags.ToString());
            this.DataGridViewPV.Columns.Remove(Enums.Column.Id.ToString());
            this.DataGridViewPV.Columns.Remove(Enums.Column.IsEnumValue.ToString());

            // The on-screen order comes from the DisplayIndex enum: Position 0, Visible 1,
            // ColumnText 2, DefaultColumnText 3, ColumnWidth 4.
            this.DataGridViewPV.Columns[Enums.Column.Position.ToString()].DisplayIndex = (int)PersistencyForm.DisplayIndex.Position;
            this.DataGridViewPV.Columns[Enums.Column.Visible.ToString()].DisplayIndex = (int)PersistencyForm.DisplayIndex.Visible;
            this.DataGridViewPV.Columns[Enums.Column.ColumnText.ToString()].DisplayIndex = (int)PersistencyForm.DisplayIndex.ColumnText;
            this.DataGridViewPV.Columns[Enums.Column.DefaultColumnText.ToString()].DisplayIndex = (int)PersistencyForm.DisplayIndex.DefaultColumnText;
            this.DataGridViewPV.Columns[Enums.Column.ColumnWidth.ToString()].DisplayIndex = (int)PersistencyForm.DisplayIndex.ColumnWidth;

            // The default header text is shown only for reference, so the whole column is
            // read-only and greyed.
            this.DataGridViewPV.Columns[Enums.Column.DefaultColumnText.ToString()].ReadOnly = true;
            this.DataGridViewPV.Columns[Enums.Column.DefaultColumnText.ToString()].DefaultCellStyle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.DataGridViewPV.Columns[Enums.Column.DefaultColumnText.ToString()].DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;

            // Automatic lets a header click sort the rows. DataBindingComplete reapplies that sort
            // after each rebind.
            this.DataGridViewPV.Columns[Enums.Column.Position.ToString()].SortMode = DataGridViewColumnSortMode.Automatic;
            this.DataGridViewPV.Columns[Enums.Column.Visible.ToString()].SortMode = DataGridViewColumnSortMode.Automatic;
            this.DataGridViewPV.Columns[Enums.Column.ColumnText.ToString()].SortMode = DataGridViewColumnSortMode.Automatic;
            this.DataGridViewPV.Columns[Enums.Column.DefaultColumnText.ToString()].SortMode = DataGridViewColumnSortMode.Automatic;
            this.DataGridViewPV.Columns[Enums.Column.ColumnWidth.ToString()].SortMode = DataGridViewColumnSortMode.Automatic;


            // Also run here so the per-cell locks and colours apply to the columns as they stand
            // once the removals and reordering are done.
            this.SetReadState();
        }

        /// <summary>
        /// AllowUserToAddRows is false, so the BindingSource count equals the number of grid rows
        /// and no new-row placeholder is visited.
        /// </summary>
        private void SetReadState()
        {
            for (var rowIndex = 0; rowIndex < ((BindingSource)this.DataGridViewPV.DataSource).Count; rowIndex++)
            {
                this.SetReadState(this.DataGridViewPV.Rows[rowIndex]);
            }
        }

        /// <summary>
        /// The row's bound item must be a Persistency.PersistColumn. Otherwise rowBoundItem is null
        /// and reading Flags throws.
        /// </summary>
        private void SetReadState(DataGridViewRow dataGridViewRow)
        {
            var rowBoundItem = dataGridViewRow.DataBoundItem as Persistency.PersistColumn;
            foreach (DataGridViewCell cell in dataGridViewRow.Cells)
            {
                // Cells are matched by column Name, not by index, so the DisplayIndex reordering
                // in SetDataSource does not affect which rule applies.
                if (cell.OwningColumn.Name == Enums.Column.Visible.ToString())
                {
                    // Whether visibility may be toggled depends on the row's Flags. A locked cell
                    // is greyed, and an editable one is repainted white, because rows are reused
                    // across rebinds and sorts.
                    cell.ReadOnly = !Persistency.Modifiable(rowBoundItem.Flags);

                    if (cell.ReadOnly)
                    {
                        cell.Style.BackColor = System.Drawing.Color.WhiteSmoke;
                        cell.Style.SelectionForeColor = cell.Style.ForeColor;
                    }
                    else
                    {
                        cell.Style.BackColor = System.Drawing.Color.White;
                        cell.Style.SelectionForeColor = cell.Style.ForeColor;
                    }
                }
                else if (cell.OwningColumn.Name == Enums.Column.ColumnText.ToString())
                {
                    // The header text can be changed only when the Flags allow it. Editable cells
                    // keep the default style.
                    cell.ReadOnly = !Persistency.Editable(rowBoundItem.Flags);

                    if (cell.ReadOnly)
                    {
                        cell.Style.BackColor = System.Drawing.Color.WhiteSmoke;
                        cell.Style.SelectionForeColor = System.Drawing.Color.Black;
                    }
                }
                else if (cell.OwningColumn.Name == Enums.Column.Position.ToString())
                {
                    // Only the cell at row 0, column index 0 is locked. After
                    // DataGridViewPV_DataBindingComplete sorts by column 0 ascending, that is the
                    // first row, so its position cannot be edited.
                    if (cell.RowIndex == 0 && cell.ColumnIndex == 0)
                    {
                        cell.ReadOnly = true;
                        cell.Style.BackColor = System.Drawing.Color.WhiteSmoke;
                        cell.Style.SelectionForeColor = System.Drawing.Color.Black;
                    }
                    else
                    {
                        cell.ReadOnly = false;
                    }
                }
                else
                {
                    // Every other column, including ColumnWidth, is read-only in this grid.
                    cell.ReadOnly = true;
                    cell.Style.BackColor = System.Drawing.Color.WhiteSmoke;
                    cell.Style.SelectionForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// Reads the per-cell ReadOnly that SetReadState assigned, so it reflects the row's Flags
        /// and not just the column.
        /// </summary>
        private bool GetReadState(Int32 columnIndex, Int32 rowIndex)
        {
            return this.DataGridViewPV[columnIndex, rowIndex].ReadOnly;
        }

        private bool IsReadOnly(Int32 columnIndex, Int32 rowIndex)
        {
            return GetReadState(columnIndex, rowIndex);
        }

        private bool IsReadWrite(Int32 columnIndex, Int32 rowIndex)
        {
            return !this.IsReadOnly(columnIndex, rowIndex);
        }

        /// <summary>
        /// ValueType comes from the bound property's type, so these checks select cells by data
        /// type and not by column name.
        /// </summary>
        private bool IsBooleanType(Int32 columnIndex, Int32 rowIndex)
        {
            return this.DataGridViewPV[columnIndex, rowIndex].ValueType == typeof(Boolean);
        }

        private bool IsStringType(Int32 columnIndex, Int32 rowIndex)
        {
            return this.DataGridViewPV[columnIndex, rowIndex].ValueType == typeof(String);
        }

        private bool IsInt32Type(Int32 columnIndex, Int32 rowIndex)
        {
            return this.DataGridViewPV[columnIndex, rowIndex].ValueType == typeof(Int32);
        }

        /// <summary>
        /// The combined checks below let the cell event handlers ignore locked cells. For example,
        /// a checkbox click on a read-only Visible cell is not committed.
        /// </summary>
        private bool IsReadWriteBooleanType(Int32 columnIndex, Int32 rowIndex)
        {
            return this.IsReadWrite(columnIndex, rowIndex) && this.IsBooleanType(columnIndex, rowIndex);
        }

        private bool IsReadWriteStringType(Int32 columnIndex, Int32 rowIndex)
        {
            return this.IsReadWrite(columnIndex, rowIndex) && this.IsStringType(columnIndex, rowIndex);
        }

        private bool IsReadWriteInt32Type(Int32 columnIndex, Int32 rowIndex)
        {
            return this.IsReadWrite(columnIndex, rowIndex) && this.IsInt32Type(columnIndex, rowIndex);
        }

        private static bool IsValidColumnText(String columnText)
        {
            // A null string throws here, so callers must pass a non-null value. Whitespace-only
            // text counts as invalid.
            return !String.IsNullOrEmpty(columnText.Trim());
        }

        /// <summary>
        /// Int32.TryParse with its default style also accepts surrounding spaces and a sign, so " 7
        /// " and "+3" pass while "-3" fails the greater-than-zero test.
        /// </summary>
        private static bool IsValidColumnInt32(String columnText)
        {
            // Accepts only strictly positive integers, for example "5". "0" and "" are rejected.
            return Int32.TryParse(columnText, out var result) && result > 0;
        }

        private void ButtonsSetEnable(DataGridView dataGridView)
        {
            var selectedRowCount = dataGridView.SelectedRows.Count;
        }

        private void CmdSaveAndClose()
        {
            // EndEdit has already run in the click handler, so the last typed value is included in
            // the save.
            this.SaveChanges();
            // If the user chose Cancel in the failure warning, DialogResult is not set to OK and
            // the form stays open.
            if (this.DialogResult == DialogResult.OK)
                this.Exit();
        }

        /// <summary>
        /// Every close path ends here. The form is released through Dispose rather than Close.
        /// </summary>
        private void Exit()
        {
            this.Dispose();
        }

        private void SaveChanges()
        {
            // Writes all pending changes. The check below relies on Save leaving
            // ModifiedPersistency true when it has not succeeded.
            Persistency.Instance.Save();

            // After Save, ModifiedPersistency still being true is treated as a failed save.
            // Choosing Cancel in the warning keeps the dialog open with its edits. Choosing OK
            // closes it with DialogResult.OK anyway.
            if (Persistency.Instance.ModifiedPersistency)
            {
                if (MessageBox.Show("Save command failed.",
                                    "Warning",
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Exit();
        }

        private void CmdHelp()
        {
            try
            {
                ShowManual.Show();
            }
            catch (System.Exception ex)
            {
                // A failure to open the manual is logged and does not close or disturb the dialog.
                Logger.Error(ex, 263, "CmdHelp");
            }
        }

        /// <summary>
        /// Runs once, before the form is first shown. This is where the initially checked table is
        /// bound, because setting Checked in the constructor happens before the handler is
        /// attached.
        /// </summary>
        private void PersistencyFormLoad(Object sender, EventArgs e)
        {
            this.SetDataSource();
            // The main form's binding is switched to the same table, so it stays in step with the
            // table being edited here.
            ProjectBrowserForm.Instance.PersistencyBinding(Persistency.TagSelectedTable);
        }

        private void RadioButtonTables_CheckedChanged(Object sender, EventArgs e)
        {
            // A pending cell edit is committed before the table switches, so it lands in the
            // previously bound table's list. CheckedChanged also fires on the button being
            // unchecked; only the newly checked one rebinds.
            this.EndEdit();

            // The sender is always one of the radio buttons that
            // InitializeRadioButtonsOfComponentFlowLayoutGroupBoxTables wired up.
            if (((RadioButton)sender).Checked)
            {
                // The Table stored in Tag at setup becomes the shared selection read by
                // SetDataSource and the main form.
                Persistency.TagSelectedTable = (Table)((RadioButton)sender).Tag;
                this.SetDataSource();
                ProjectBrowserForm.Instance.PersistencyBinding(Persistency.TagSelectedTable);
            }
        }

        private void DataGridViewPV_DataError(Object sender, DataGridViewDataErrorEventArgs e)
        {
            // Grid data errors are only logged. ShowCellErrors and ShowRowErrors are off, so the
            // user sees no message.
            Logger.Error(String.Format("DataError: --> {0}", e.Exception.Message));
        }

        private void DataGridViewPV_Sorted(Object sender, EventArgs e)
        {

        }

        private void DataGridViewPV_DataBindingComplete(Object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Sorting a bound grid works through the BindingSource, so the list returned by
            // Persistency.Instance must support sorting.
            var dataGridView = sender as DataGridView;
            // With no sort yet, the grid defaults to column 0 ascending. Otherwise the current
            // column and direction are applied again, because rebinding the data source drops the
            // visible order.
            if (dataGridView.SortedColumn == null)
                dataGridView.Sort(dataGridView.Columns[0], ListSortDirection.Ascending);
            else
                dataGridView.Sort(dataGridView.Columns[dataGridView.SortedColumn.Index], dataGridView.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
            // Read-only state and colours are set per cell, and sorting moves rows, so they are
            // recomputed after every bind and sort.
            this.SetReadState();
        }

        /// <summary>
        /// The grid uses full-row selection, so SelectedRows holds the rows the user highlighted.
        /// </summary>
        private void DataGridViewPV_SelectionChanged(Object sender, EventArgs e)
        {
            var dataGridView = sender as DataGridView;

            this.RowCollectionSelected = dataGridView.SelectedRows;
            this.ButtonsSetEnable(dataGridView);
        }

        private void DataGridViewPV_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
        {
            var dataGridView = sender as DataGridView;

            // The edit is committed at once and the shared persistency is marked modified, so Save
            // has changes to write. Only a pending edit is committed: Mono's CommitEdit sets the
            // value again, which would raise this event without end.
            if (dataGridView.IsCurrentCellDirty)
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Set on every value change, including the clamped write in CellValidating.
            // ModifiedPersistency is the flag Save and SaveChanges rely on.
            Persistency.Instance.ModifiedPersistency = true;
            this.ButtonsSetEnable(dataGridView);
        }

        private void DataGridViewPV_CellContentClick(Object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header.
            if (e.RowIndex == -1) return;

            // A checkbox click changes only the editing value. Committing here raises
            // CellValueChanged immediately, without waiting for the user to leave the cell.
            if (this.IsReadWriteBooleanType(e.ColumnIndex, e.RowIndex))
            {
                (sender as DataGridView).CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void DataGridViewPV_CellParsing(Object sender, DataGridViewCellParsingEventArgs e)
        {
            var dataGridView = sender as DataGridView;

            // Blank or whitespace header text is replaced by the cell's current value, so the
            // column keeps its previous text instead of an empty one.
            if (this.IsReadWriteStringType(e.ColumnIndex, e.RowIndex) && !IsValidColumnText((String)e.Value))
            {
                try
                {
                    // While the cell is being edited, the current cell's FormattedValue is still
                    // the text from before the edit. For example, clearing "Name" to "   " stores
                    // "Name" again.
                    e.Value = dataGridView.CurrentCell.FormattedValue;
                    e.ParsingApplied = true;
                }
                catch (FormatException)
                {
                    // When the current value cannot be formatted, the grid falls back to its own
                    // conversion of the blank text.
                    e.ParsingApplied = false;
                }
            }
        }

        /// <summary>
        /// Also attached to CellLeave, so the cursor resets when the current cell changes by
        /// keyboard as well as by mouse.
        /// </summary>
        private void DataGridViewPV_CellMouseLeave(Object sender, DataGridViewCellEventArgs e)
        {
            (sender as DataGridView).Cursor = Cursors.Default;
        }

        private void DataGridViewPV_CellMouseEnter(Object sender, DataGridViewCellEventArgs e)
        {
            // Header cells (index -1) have no read-only state, so they keep the default cursor.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) return;
            var dataGridView = sender as DataGridView;

            // Uses the per-cell ReadOnly set by SetReadState, so only locked cells, such as the
            // first Position cell or the default-text cells, show the blocked cursor.
            if (dataGridView[e.ColumnIndex, e.RowIndex].ReadOnly)
            {
                // Read-only cells show the "no" cursor. CellMouseLeave and CellLeave reset it.
                dataGridView.Cursor = Cursors.No;
            }
        }

        private void DataGridViewPV_CellValidating(Object sender, DataGridViewCellValidatingEventArgs e)
        {
            var dataGridView = sender as DataGridView;

            // Only editable Int32 cells are checked. Read-only integer cells such as ColumnWidth
            // never reach this validation.
            if (this.IsReadWriteInt32Type(e.ColumnIndex, e.RowIndex))
            {
                // Position must parse as an Int32 greater than zero. For example, "0", "-3" or
                // "abc" cancel the edit. An in-range value larger than the row count is clamped:
                // with 9 rows, entering 12 stores 9.
                e.Cancel = !IsValidColumnInt32((String)e.FormattedValue);

                if (e.Cancel)
                {
                    // Setting e.Cancel keeps focus in the cell, and CancelEdit discards the typed
                    // text, so the cell shows its stored value again.
                    dataGridView.CancelEdit();
                }
                else if (Int32.Parse((String)e.FormattedValue) > dataGridView.RowCount)
                {
                    // RowCount is the largest accepted position. Writing Value raises
                    // CellValueChanged, so the clamped value is committed and marked modified like
                    // a typed one.
                    dataGridView.CurrentCell.Value = dataGridView.RowCount;
                }
            }
        }

        /// <summary>
        /// Ending the edit first commits the value still being typed, through CellValueChanged,
        /// before SaveChanges reads ModifiedPersistency.
        /// </summary>
        private void ToolStripButtonSaveAndClose_Click(Object sender, EventArgs e)
        {
            this.EndEdit();
            this.CmdSaveAndClose();
        }

        private void ToolStripButtonCancel_Click(Object sender, EventArgs e)
        {
            // No save happens on this path. Values already committed to the bound objects remain
            // in Persistency.Instance without being written.
            this.Exit();
        }

        private void ToolStripButtonHelp_Click(Object sender, EventArgs e)
        {
            this.CmdHelp();
        }

        /// <summary>
        /// Closing by any route disposes the form. Cancel (hidden) and Save both go through Exit as
        /// well.
        /// </summary>
        private void PersistencyFormFormClosing(Object sender, FormClosingEventArgs e)
        {
            this.Exit();
        }

        /// <summary>
        /// Designer components are released here. Child controls are disposed by base.Dispose.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the table radio buttons in a left-docked flow panel, the grid filling
        /// a panel, and a bottom tool strip with right-to-left layout. It also attaches every grid,
        /// toolbar and form event handler used above, so a renamed handler must be renamed here
        /// too.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PersistencyForm));
            this.FlowLayoutPanel = new FlowLayoutPanel();
            this.GroupBoxTables = new GroupBox();
            this.FlowLayoutGroupBoxTables = new FlowLayoutPanel();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.radioButton7 = new RadioButton();
            this.DataGridViewPV = new tallaTra.DataGridView.DataGridViewExtended();
            this.ToolStrip = new tallaTra.ToolStripEx.ToolStripEx();
            this.ToolStripButtonSaveAndClose = new ToolStripButton();
            this.ToolStripButtonCancel = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.ToolStripButtonHelp = new ToolStripButton();
            this.Panel = new Panel();
            this.radioButton8 = new RadioButton();
            this.FlowLayoutPanel.SuspendLayout();
            this.GroupBoxTables.SuspendLayout();
            this.FlowLayoutGroupBoxTables.SuspendLayout();
            ((ISupportInitialize)this.DataGridViewPV).BeginInit();
            this.ToolStrip.SuspendLayout();
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            this.FlowLayoutPanel.AutoSize = true;
            this.FlowLayoutPanel.BackColor = SystemColors.Control;
            this.FlowLayoutPanel.Controls.Add(this.GroupBoxTables);
            this.FlowLayoutPanel.Dock = DockStyle.Left;
            this.FlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            this.FlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.FlowLayoutPanel.Name = "FlowLayoutPanel";
            this.FlowLayoutPanel.Size = new System.Drawing.Size(103, 315);
            this.FlowLayoutPanel.TabIndex = 0;
            this.GroupBoxTables.AutoSize = true;
            this.GroupBoxTables.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.GroupBoxTables.BackColor = SystemColors.Control;
            this.GroupBoxTables.Controls.Add(this.FlowLayoutGroupBoxTables);
            this.GroupBoxTables.Location = new System.Drawing.Point(3, 3);
            this.GroupBoxTables.Name = "GroupBoxTables";
            this.GroupBoxTables.Size = new System.Drawing.Size(97, 180);
            this.GroupBoxTables.TabIndex = 6;
            this.GroupBoxTables.TabStop = false;
            this.GroupBoxTables.Text = "Tables";
            this.FlowLayoutGroupBoxTables.AutoSize = true;
            this.FlowLayoutGroupBoxTables.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton1);
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton2);
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton3);
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton4);
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton5);
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton6);
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton7);
            this.FlowLayoutGroupBoxTables.Controls.Add(this.radioButton8);
            this.FlowLayoutGroupBoxTables.Dock = DockStyle.Fill;
            this.FlowLayoutGroupBoxTables.FlowDirection = FlowDirection.TopDown;
            this.FlowLayoutGroupBoxTables.Location = new System.Drawing.Point(3, 16);
            this.FlowLayoutGroupBoxTables.Name = "FlowLayoutGroupBoxTables";
            this.FlowLayoutGroupBoxTables.Size = new System.Drawing.Size(91, 161);
            this.FlowLayoutGroupBoxTables.TabIndex = 0;
            this.radioButton1.BackColor = SystemColors.Control;
            this.radioButton1.Location = new System.Drawing.Point(3, 3);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(85, 17);
            this.radioButton1.TabIndex = 7;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "radioButton1";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.Visible = false;
            this.radioButton2.BackColor = SystemColors.Control;
            this.radioButton2.Location = new System.Drawing.Point(3, 26);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(85, 17);
            this.radioButton2.TabIndex = 8;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.Visible = false;
            this.radioButton3.BackColor = SystemColors.Control;
            this.radioButton3.Location = new System.Drawing.Point(3, 49);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(85, 17);
            this.radioButton3.TabIndex = 9;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "radioButton3";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.Visible = false;
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(3, 72);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(85, 17);
            this.radioButton4.TabIndex = 10;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "radioButton4";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(3, 95);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(85, 17);
            this.radioButton5.TabIndex = 11;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "radioButton5";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(3, 118);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(85, 17);
            this.radioButton6.TabIndex = 12;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "radioButton6";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton7.AutoSize = true;
            this.radioButton7.Location = new System.Drawing.Point(3, 141);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(85, 17);
            this.radioButton7.TabIndex = 13;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = "radioButton7";
            this.radioButton7.UseVisualStyleBackColor = true;
            this.DataGridViewPV.AllowUserToAddRows = false;
            this.DataGridViewPV.AllowUserToDeleteRows = false;
            this.DataGridViewPV.AllowUserToResizeRows = false;
            this.DataGridViewPV.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGridViewPV.BackgroundColor = SystemColors.Control;
            this.DataGridViewPV.BorderStyle = BorderStyle.None;
            this.DataGridViewPV.CausesValidation = false;
            this.DataGridViewPV.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridViewPV.Dock = DockStyle.Fill;
            this.DataGridViewPV.EditMode = DataGridViewEditMode.EditOnEnter;
            this.DataGridViewPV.Location = new System.Drawing.Point(0, 0);
            this.DataGridViewPV.Margin = new Padding(4);
            this.DataGridViewPV.Name = "DataGridViewPV";
            this.DataGridViewPV.RowHeadersVisible = false;
            this.DataGridViewPV.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGridViewPV.ShowCellErrors = false;
            this.DataGridViewPV.ShowEditingIcon = false;
            this.DataGridViewPV.ShowRowErrors = false;
            this.DataGridViewPV.Size = new System.Drawing.Size(698, 315);
            this.DataGridViewPV.StandardTab = true;
            this.DataGridViewPV.TabIndex = 3;
            this.DataGridViewPV.CellContentClick += this.DataGridViewPV_CellContentClick;
            this.DataGridViewPV.CellLeave += this.DataGridViewPV_CellMouseLeave;
            this.DataGridViewPV.CellMouseEnter += this.DataGridViewPV_CellMouseEnter;
            this.DataGridViewPV.CellMouseLeave += this.DataGridViewPV_CellMouseLeave;
            this.DataGridViewPV.CellParsing += this.DataGridViewPV_CellParsing;
            this.DataGridViewPV.CellValidating += this.DataGridViewPV_CellValidating;
            this.DataGridViewPV.CellValueChanged += this.DataGridViewPV_CellValueChanged;
            this.DataGridViewPV.DataBindingComplete += this.DataGridViewPV_DataBindingComplete;
            this.DataGridViewPV.DataError += this.DataGridViewPV_DataError;
            this.DataGridViewPV.SelectionChanged += this.DataGridViewPV_SelectionChanged;
            this.DataGridViewPV.Sorted += this.DataGridViewPV_Sorted;
            this.ToolStrip.Dock = DockStyle.Bottom;
            this.ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.ToolStrip.Items.AddRange(new ToolStripItem[] { this.ToolStripButtonSaveAndClose, this.ToolStripButtonCancel, this.toolStripSeparator1, this.ToolStripButtonHelp });
            this.ToolStrip.Location = new System.Drawing.Point(0, 315);
            this.ToolStrip.Margin = new Padding(8, 7, 8, 7);
            this.ToolStrip.MinimumSize = new System.Drawing.Size(0, 30);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Padding = new Padding(0, 0, 2, 0);
            this.ToolStrip.RenderMode = ToolStripRenderMode.Professional;
            this.ToolStrip.RightToLeft = RightToLeft.Yes;
            this.ToolStrip.Size = new System.Drawing.Size(801, 30);
            this.ToolStrip.Stretch = true;
            this.ToolStrip.TabIndex = 5;
            this.ToolStrip.Text = "ToolStrip";
            this.ToolStripButtonSaveAndClose.Image = (Image)Resources.checkmark_16;
            this.ToolStripButtonSaveAndClose.ImageScaling = ToolStripItemImageScaling.None;
            this.ToolStripButtonSaveAndClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonSaveAndClose.Name = "ToolStripButtonSaveAndClose";
            this.ToolStripButtonSaveAndClose.Size = new System.Drawing.Size(102, 27);
            this.ToolStripButtonSaveAndClose.Text = "Save && Close";
            this.ToolStripButtonSaveAndClose.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.ToolStripButtonSaveAndClose.ToolTipText = "Save and Close";
            this.ToolStripButtonSaveAndClose.Click += this.ToolStripButtonSaveAndClose_Click;
            this.ToolStripButtonCancel.Image = (Image)Resources.cancel_16;
            this.ToolStripButtonCancel.ImageScaling = ToolStripItemImageScaling.None;
            this.ToolStripButtonCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonCancel.Name = "ToolStripButtonCancel";
            this.ToolStripButtonCancel.Size = new System.Drawing.Size(63, 27);
            this.ToolStripButtonCancel.Text = "Cancel";
            this.ToolStripButtonCancel.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.ToolStripButtonCancel.Visible = false;
            this.ToolStripButtonCancel.Click += this.ToolStripButtonCancel_Click;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            this.ToolStripButtonHelp.Alignment = ToolStripItemAlignment.Right;
            this.ToolStripButtonHelp.Image = (Image)Resources.help_16;
            this.ToolStripButtonHelp.ImageScaling = ToolStripItemImageScaling.None;
            this.ToolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButtonHelp.Name = "ToolStripButtonHelp";
            this.ToolStripButtonHelp.Size = new System.Drawing.Size(58, 27);
            this.ToolStripButtonHelp.Text = "Help";
            this.ToolStripButtonHelp.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.ToolStripButtonHelp.Click += this.ToolStripButtonHelp_Click;
            this.Panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Panel.Controls.Add(this.DataGridViewPV);
            this.Panel.Dock = DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(103, 0);
            this.Panel.Margin = new Padding(4);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(698, 315);
            this.Panel.TabIndex = 6;
            this.radioButton8.AutoSize = true;
            this.radioButton8.Location = new System.Drawing.Point(4, 249);
            this.radioButton8.Margin = new Padding(4, 5, 4, 5);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(126, 24);
            this.radioButton8.TabIndex = 14;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = "radioButton8";
            this.radioButton8.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(801, 345);
            this.Controls.Add(this.Panel);
            this.Controls.Add(this.FlowLayoutPanel);
            this.Controls.Add(this.ToolStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PersistencyForm";
            this.Text = "Column Visibility and Position";
            this.FormClosing += this.PersistencyFormFormClosing;
            this.Load += this.PersistencyFormLoad;
            this.FlowLayoutPanel.ResumeLayout(false);
            this.FlowLayoutPanel.PerformLayout();
            this.GroupBoxTables.ResumeLayout(false);
            this.GroupBoxTables.PerformLayout();
            this.FlowLayoutGroupBoxTables.ResumeLayout(false);
            this.FlowLayoutGroupBoxTables.PerformLayout();
            ((ISupportInitialize)this.DataGridViewPV).EndInit();
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
