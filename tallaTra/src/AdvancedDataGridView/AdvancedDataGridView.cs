/*
 * A WinForms DataGridView subclass that edits a DataTable through a list of
 * AdvancedDataGridViewColumn definitions, each carrying optional Func callbacks that receive an
 * AdvancedDataGridViewCellEventArgs and the grid and return a bool. Setting Columns builds one
 * grid column per definition through ConfigureDataGridView and InitColumnHeaders; setting
 * DataSource keeps the DataTable in _rows and binds it, and handlers use a grid row index directly
 * as a DataTable row index. Mouse, keyboard, clipboard, fill-down and editing-control events find
 * the definition by column index in _columns and call its callbacks. Validation results are stored
 * as DataRow column errors and shown as hover tooltips. Shared flags such as _Lock,
 * _loadingDataSource, _mouseWheelActivated and _needToInvokeResetText make handlers stand aside
 * while another step runs.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace tallaTra.AdvancedDataGridView
{
    /// <summary>
    /// Hides the base Columns and DataSource with new members, so inside this class Columns means
    /// the definition collection and base.Columns means the WinForms columns. InitColumnHeaders
    /// adds one grid column per definition in the same order, which keeps index i of both
    /// collections pointing at the same column.
    /// </summary>
    public class AdvancedDataGridView : System.Windows.Forms.DataGridView
    {
        /// <summary>
        /// Window message that turns repainting off (wParam 0) or back on (wParam 1); sent only by
        /// SuspendDrawing and ResumeDrawing.
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;

        /// <summary>
        /// Nesting depth of SuspendDrawing calls; zero means redrawing is on.
        /// </summary>
        private int suspendCounter;
        /// <summary>
        /// While true, the DataSource setter ignores assignments, CellBox returns null, and
        /// CellContentClick, DoCellValueChanged and EditingControlShowing return at once. The
        /// double-click handler and the DataSource setter set it, callers can set it through Lock,
        /// and the DataSource setter clears it in its finally block.
        /// </summary>
        private bool _Lock;
        /// <summary>
        /// Column definitions; index i matches grid column i. Null until Columns is set, and most
        /// handlers return early while it is null.
        /// </summary>
        private AdvancedDataGridViewColumns _columns = null;
        /// <summary>
        /// The DataTable last given to DataSource; DataSource returns it, and grid row indexes are
        /// used directly as indexes into its Rows.
        /// </summary>
        private DataTable _rows = null;
        /// <summary>
        /// Row indexes saved by CellMouseDown for a column with CellControlKeyDown, so that
        /// AdvancedDataGridView_MouseClick can select them again around the context menu and then
        /// clear them.
        /// </summary>
        private List<int> _currentSelectedRows = null;
        /// <summary>
        /// Column those saved rows belong to; -1 means no saved selection.
        /// </summary>
        private int _currentSelectedCol = -1;

        /// <summary>
        /// Grid-wide callbacks set through the OnCellValueChanged, OnCellRightClick and
        /// OnCellMouseDown properties; null means no callback.
        /// </summary>
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _onCellValueChanged;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _onCellRightClick;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _onCellMouseDown;

        /// <summary>
        /// When false, a right click calls _onCellRightClick instead of opening a floating menu.
        /// </summary>
        private bool _showFloatingMenu = true;
        /// <summary>
        /// Set only through isInitialized and reset by Clear. While true the Columns setter is
        /// ignored; while false CellMouseEnter does nothing.
        /// </summary>
        private bool _isInitialized = false;
        /// <summary>
        /// True only while the DataSource setter is binding, so CellContentClick and
        /// DoCellValueChanged ignore events raised by the rebind.
        /// </summary>
        private bool _loadingDataSource = false;
        /// <summary>
        /// Menu for ordinary columns; the advanced menu below adds FillOptions and is used for
        /// columns with CellControlKeyDown.
        /// </summary>
        private mpContextMenuStrip _floatingMenuStandard = null;
        private mpContextMenuStrip _floatingMenuAdvanced;
        /// <summary>
        /// Set when an integer or float editor is shown; the next CurrentCellDirtyStateChanged
        /// clears it, swallows that notification and arms _needCellDirtyStateChanged.
        /// </summary>
        private bool _needToInvokeResetText = false;
        /// <summary>
        /// Armed by the swallowed dirty notification; when the cell turns clean again
        /// DoCellValueChanged runs once and this is cleared.
        /// </summary>
        private bool _needCellDirtyStateChanged = false;

        /// <summary>
        /// Gives the screen rectangle of a combo editing control, which is hit-tested against the
        /// grid to learn which column the editor sits over.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool GetWindowRect(IntPtr hwnd, out RECT lpRect);

        /// <summary>
        /// Created on the first hover over a cell with an error; Active doubles as the "currently
        /// shown" flag between CellMouseEnter and CellMouseLeave.
        /// </summary>
        private ToolTip _errorTooltip;
        /// <summary>
        /// When false, CellMouseEnter returns before showing errors or calling any column hover
        /// callback.
        /// </summary>
        private bool _useExternalErrorToolTip = true;
        /// <summary>
        /// Cell recorded by combo_MouseWheel at the start of a wheel session; -1 for both indexes
        /// means no session, and DoComboDropDownClosed resets them.
        /// </summary>
        private int _mouseWheelColumnIndex = -1;
        private int _mouseWheelRowIndex = -1;
        /// <summary>
        /// True from the first wheel turn over a closed combo until a key release, mouse leave or
        /// drop-down close reports the value.
        /// </summary>
        private bool _mouseWheelActivated = false;
        /// <summary>
        /// Name of a DataTable column whose value is drawn in each row header; empty means it is
        /// not used.
        /// </summary>
        private string _useRowHeaderDataBinding = string.Empty;
        /// <summary>
        /// Row header labels by row index; a label here overrides the bound column value.
        /// </summary>
        private List<string> _useRowHeaders = new List<string>();
        /// <summary>
        /// Re-entry guard for AdvancedDataGridView_CellValueChanged.
        /// </summary>
        private bool _cellvalueChanged = false;

        /// <summary>
        /// Wires every grid event handler, then builds the two floating menus. Both menus send
        /// clicks to _floatingMenu_ItemClicked, which tells items apart by Name.
        /// </summary>
        public AdvancedDataGridView()
            : base()
        {
            InitializeComponent();

            // ConfigureDataGridView later turns ShowCellErrors back on when Columns is set; errors
            // are also shown through the hover tooltip.
            ShowCellToolTips = false;
            ShowCellErrors = false;

            // The DataError handler is empty, so conversion and parse errors from bound cells are
            // absorbed instead of shown in the default DataGridView error dialog.
            DataError += new DataGridViewDataErrorEventHandler(AdvancedDataGridView_DataError);
            RowPostPaint += new DataGridViewRowPostPaintEventHandler(AdvancedDataGridView_RowPostPaint);
            MouseDoubleClick += new MouseEventHandler(AdvancedDataGridView_MouseDoubleClick);
            MouseClick += new MouseEventHandler(AdvancedDataGridView_MouseClick);
            KeyDown += new KeyEventHandler(AdvancedDataGridView_KeyDown);
            CellMouseUp += new DataGridViewCellMouseEventHandler(AdvancedDataGridView_CellMouseUp);
            CellMouseDown += new DataGridViewCellMouseEventHandler(AdvancedDataGridView_CellMouseDown);
            CellContentClick += new DataGridViewCellEventHandler(AdvancedDataGridView_CellContentClick);
            CellValueChanged += new DataGridViewCellEventHandler(AdvancedDataGridView_CellValueChanged);
            CurrentCellDirtyStateChanged += new EventHandler(AdvancedDataGridView_CurrentCellDirtyStateChanged);
            EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(AdvancedDataGridView_EditingControlShowing);
            // When shown, the grid scrolls back to the top row; it is disabled meanwhile so the
            // scroll does not start editing or move focus.
            VisibleChanged += (sender, e) =>
            {
                // Hiding the grid needs no work; only becoming visible resets the scroll position.
                if (!Visible)
                {
                    return;
                }

                Enabled = false;
                if (RowCount > 0)
                {
                    FirstDisplayedScrollingRowIndex = 0;
                }
                Enabled = true;
            };
            // Wheel over the grid steps drop-down values; wheel over an open combo editor is
            // handled by combo_MouseWheel instead.
            MouseWheel += AdvancedDataGridView_MouseWheel;

            _floatingMenuStandard = new mpContextMenuStrip();
            _floatingMenuAdvanced = new mpContextMenuStrip();

            // The Name, not the Text with its & accelerator, is what _floatingMenu_ItemClicked
            // matches.
            ToolStripMenuItem miCopy = new ToolStripMenuItem() { Text = "&Copy", Name = "Copy" };
            _floatingMenuStandard.Items.Add(miCopy);

            // A second Copy item is created because a ToolStripItem can belong to only one strip;
            // adding it to the advanced menu moves it out of the standard one.
            miCopy = new ToolStripMenuItem() { Text = "&Copy", Name = "Copy" };
            _floatingMenuStandard.Items.Add(miCopy);
            _floatingMenuAdvanced.Items.Add(miCopy);

            _floatingMenuStandard.Items.Add(new ToolStripSeparator());
            _floatingMenuAdvanced.Items.Add(new ToolStripSeparator());

            // Each menu gets its own Paste instance for the same single-owner reason as Copy.
            ToolStripMenuItem miPaste = new ToolStripMenuItem() { Text = "&Paste", Name = "Paste" };
            _floatingMenuStandard.Items.Add(miPaste);

            miPaste = new ToolStripMenuItem() { Text = "&Paste", Name = "Paste" };
            _floatingMenuAdvanced.Items.Add(miPaste);

            // The clicked menu is the sender, and it carries the rowIndex and columnIndex stored
            // by AdvancedDataGridView_MouseClick before Show.
            _floatingMenuStandard.ItemClicked += new ToolStripItemClickedEventHandler(_floatingMenu_ItemClicked);
            _floatingMenuAdvanced.ItemClicked += new ToolStripItemClickedEventHandler(_floatingMenu_ItemClicked);

            // FillOptions exists only in the advanced menu, which is shown only for columns that
            // have CellControlKeyDown.
            _floatingMenuAdvanced.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem miFill = new ToolStripMenuItem() { Text = "&FillOptions", Name = "FillOptions" };
            _floatingMenuAdvanced.Items.Add(miFill);

            // A fresh style object replaces DefaultCellStyle; it keeps the control's current Font
            // and uses mpColors.mpCyan as the selection background.
            DefaultCellStyle = new DataGridViewCellStyle() { SelectionBackColor = mpColors.mpCyan, Font = Font };
            // Enter and leave drive both the error tooltip and the columns' hover callbacks.
            CellMouseEnter += new DataGridViewCellEventHandler(AdvancedDataGridView_CellMouseEnter);
            CellMouseLeave += new DataGridViewCellEventHandler(AdvancedDataGridView_CellMouseLeave);
        }

        /// <summary>
        /// Steps the value of a non-editing drop-down cell under the mouse one item up (wheel up)
        /// or down, stopping at the first and last item. Empty cells, read-only cells and values
        /// not found in the list are left as they are.
        /// </summary>
        private void AdvancedDataGridView_MouseWheel(object sender, MouseEventArgs e)
        {
            // Without a current cell there is no edit state to test, so the wheel is ignored.
            if (CurrentCell == null)
            {
                return;
            }

            // While a cell is editing, the combo editor gets the wheel and combo_MouseWheel
            // handles it.
            if (CurrentCell.IsInEditMode)
            {
                return;
            }

            int rowIndex = -1;
            int columnIndex = -1;
            HitTestInfo hitTestInfo;

            // The cell under the mouse is preferred over the current cell. Cursor.Position is in
            // screen coordinates, so it is turned into client coordinates before the hit test.
            var e1 = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            hitTestInfo = this.HitTest(e1.X, e1.Y);
            if (hitTestInfo != null)
            {
                rowIndex = hitTestInfo.RowIndex;
                columnIndex = hitTestInfo.ColumnIndex;
            }
            else
            {
                rowIndex = CurrentCell.RowIndex;
                columnIndex = CurrentCell.ColumnIndex;
            }

            // A point over a header, or outside all cells, gives -1 for an index and stops here.
            if (rowIndex == -1 || columnIndex == -1)
            {
                return;
            }

            AdvancedDataGridViewColumn column = null;
            // Bounds are checked against the definition list, not against the grid columns.
            if (columnIndex >= 0 && columnIndex < _columns.Count)
            {
                column = _columns[columnIndex];
            }

            if (column == null)
            {
                return;
            }

            // Only drop-down definitions react to the grid wheel; other column types ignore it.
            if (column is AdvancedDataGridViewColumnDropDown ddcol)
            {
                if (!ddcol.AllowMouseWheel)
                {
                    return;
                }

                // Cells with no value are skipped, because there is no position in the list to
                // step from.
                if (Rows[rowIndex].Cells[columnIndex].Value == null)
                {
                    return;
                }

                if (IsReadonlyCell(rowIndex, columnIndex))
                {
                    return;
                }

                // The cell value is compared as text with the definition's Items, so a value that
                // differs from every item only by type or format is not found and the wheel does
                // nothing.
                string value = Rows[rowIndex].Cells[columnIndex].Value.ToString();

                int itemIndex = ddcol.Items.IndexOf(value);
                if (itemIndex == -1)
                {
                    return;
                }

                // A positive Delta moves to the previous item. Example: Items A, B, C with value
                // B: wheel up gives A, a second wheel up stays on A; wheel down from C stays on C.
                if (e.Delta > 0)
                {
                    itemIndex = itemIndex - 1;
                    if (itemIndex < 0)
                    {
                        itemIndex = 0;
                    }

                    if (value != ddcol.Items[itemIndex])
                    {
                        value = ddcol.Items[itemIndex];
                    }
                }
                else
                {
                    itemIndex++;
                    if (itemIndex >= ddcol.Items.Count)
                    {
                        itemIndex = ddcol.Items.Count - 1;
                    }

                    if (value != ddcol.Items[itemIndex])
                    {
                        value = ddcol.Items[itemIndex];
                    }
                }

                // The cell is written only when the value really changed, so a turn past the first
                // or last item raises no CellValueChanged.
                if (Rows[rowIndex].Cells[columnIndex].Value.ToString() != value)
                {
                    Rows[rowIndex].Cells[columnIndex].Value = value;
                }
            }
        }

        /// <summary>
        /// Hides any error tooltip, then raises the column's CellMouseLeave for unselected cells.
        /// </summary>
        private void AdvancedDataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // The tooltip is hidden on every cell leave, and Active is cleared so the next
            // CellMouseEnter may show it again.
            if (_errorTooltip != null && _errorTooltip.Active)
            {
                _errorTooltip.Hide(this);
                _errorTooltip.Active = false;
            }

            // Header cells raise no column hover callback.
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
            {
                return;
            }

            if (Rows[e.RowIndex].Cells[e.ColumnIndex] == null)
            {
                return;
            }

            // Selected cells are skipped here just as in CellMouseEnter, so enter and leave
            // callbacks stay paired for unselected cells.
            if (Rows[e.RowIndex].Cells[e.ColumnIndex].Selected)
            {
                return;
            }

            AdvancedDataGridViewColumn column = null;
            if (e.ColumnIndex >= 0 && e.ColumnIndex < _columns.Count)
            {
                column = _columns[e.ColumnIndex];
            }

            // The arguments carry row, column, current value and the cell itself; the callback's
            // bool result is ignored.
            Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = column?.CellMouseLeave;
            if (cellEvent != null)
            {
                AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(e.RowIndex, e.ColumnIndex, Rows[e.RowIndex].Cells[e.ColumnIndex].Value, Rows[e.RowIndex].Cells[e.ColumnIndex]);
                cellEvent(ev, this);
            }
        }

        /// <summary>
        /// Shows the row's error text as a tooltip while hovering an invalid cell. The column's
        /// CellMouseEnter handler is raised only for cells without an error that are not selected.
        /// </summary>
        private void AdvancedDataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Until a caller sets isInitialized, hover does nothing: no tooltip and no callbacks.
            if (!_isInitialized)
            {
                return;
            }

            if (!Visible)
            {
                return;
            }

            var errorText = string.Empty;

            if (!_useExternalErrorToolTip)
            {
                return;
            }

            // The error text is the DataRow column error that UpdateErrorStatus stored after
            // validation; header positions give an empty string.
            errorText = GetCellErrorText(e.ColumnIndex, e.RowIndex);

            if (!string.IsNullOrEmpty(errorText))
            {
                // Created inactive so that the Active check below lets the first error through.
                if (_errorTooltip == null)
                {
                    _errorTooltip = new ToolTip
                    {
                        Active = false
                    };
                }

                if (_errorTooltip == null)
                {
                    return;
                }

                // An active tooltip is left as it is so it does not flicker while the mouse moves
                // within the grid.
                if (_errorTooltip.Active)
                {
                    return;
                }

                // The tooltip is attached to the whole grid control, so it shows for the grid
                // rather than for one cell, and the text is replaced on each new activation.
                _errorTooltip.Active = true;
                _errorTooltip.SetToolTip(this, errorText);
            }

            // A cell with an error never calls the column's CellMouseEnter; only the tooltip is
            // shown.
            if (!string.IsNullOrEmpty(errorText))
            {
                return;
            }

            if (e.ColumnIndex == -1 || e.RowIndex == -1)
            {
                return;
            }

            if (Rows[e.RowIndex].Cells[e.ColumnIndex] == null)
            {
                return;
            }

            if (Rows[e.RowIndex].Cells[e.ColumnIndex].Selected)
            {
                return;
            }

            // The definition is looked up by the grid column index, with a range check against the
            // definition list.
            AdvancedDataGridViewColumn column = null;
            if (e.ColumnIndex >= 0 && e.ColumnIndex < _columns.Count)
            {
                column = _columns[e.ColumnIndex];
            }

            Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = column?.CellMouseEnter;
            if (cellEvent != null)
            {
                AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(e.RowIndex, e.ColumnIndex, Rows[e.RowIndex].Cells[e.ColumnIndex].Value, Rows[e.RowIndex].Cells[e.ColumnIndex]);
                cellEvent(ev, this);
            }
        }

        /// <summary>
        /// Looks up the DataRow error stored for a cell. Out-of-range indexes give an empty string;
        /// errors are logged and also give an empty string.
        /// </summary>
        private string GetCellErrorText(int columnIndex, int rowIndex)
        {
            string errorText = string.Empty;
            try
            {
                if (columnIndex < 0 || rowIndex < 0)
                {
                    return errorText;
                }

                // Columns here is the definition list, so the name checked below is the
                // definition's Name, which InitColumnHeaders also used as the grid column's
                // DataPropertyName.
                if (Columns.Count <= columnIndex)
                {
                    return errorText;
                }

                string columnName = Columns[columnIndex].Name;
                if (string.IsNullOrEmpty(columnName))
                {
                    return errorText;
                }

                // The grid row index is used directly as the DataTable row index.
                if (_rows == null || _rows.Rows.Count <= rowIndex)
                {
                    return errorText;
                }

                DataRow row = _rows.Rows[rowIndex];
                // GetColumnIndex throws when the table has no column of that name; the catch below
                // logs it and the method returns an empty string.
                int colIndex = GetColumnIndex(row, columnName);
                errorText = row.GetColumnError(colIndex);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return errorText;
        }

        /// <summary>
        /// Finalizer: drops references and disposes the error tooltip.
        /// </summary>
        ~AdvancedDataGridView()
        {
            // Only managed references are dropped and the tooltip disposed; the base control's own
            // resources are not touched here.
            if (_rows != null)
            {
                _rows = null;
            }
            _columns = null;

            _onCellValueChanged = null;
            _onCellRightClick = null;
            _onCellMouseDown = null;
            if (_errorTooltip != null)
            {
                _errorTooltip.Dispose();
            }
            _errorTooltip = null;
        }

        /// <summary>
        /// Handles mouse down. A right click on a column with CellMouseDown ends editing before and
        /// after calling it, and passes the selected rows and columns, falling back to the clicked
        /// cell. Shift-clicks are left to the base selection logic.
        /// </summary>
        private void AdvancedDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // ModifierKeys equal to Shift alone means a range selection is being extended, so none
            // of the custom handling runs.
            if (ModifierKeys == Keys.Shift)
            {
                return;
            }

            Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = null;
            Func<AdvancedDataGridViewMouseDownEventArgs, AdvancedDataGridView, bool> theCellEvent = null;

            int currentRowIndex = 0;
            int currentColIndex = 0;
            // The selection is read before this click can change it, without adding the current
            // cell, so an empty list means nothing was selected.
            List<int> rows = GetSelectedRows(false);
            List<int> columns = GetSelectedColumns(false);

            // Everything in this block works from the current cell's position, replaced by the
            // clicked cell when the hit test finds one.
            if (CurrentCell != null)
            {
                currentRowIndex = CurrentCell.RowIndex;
                currentColIndex = CurrentCell.ColumnIndex;

                // Cursor.Position is in screen coordinates and is turned into client coordinates
                // for HitTest.
                var e1 = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                var hitTestInfo = this.HitTest(e1.X, e1.Y);
                if (hitTestInfo != null)
                {
                    currentRowIndex = hitTestInfo.RowIndex;
                    currentColIndex = hitTestInfo.ColumnIndex;

                    // Moves the current cell to the clicked cell only when nothing is selected, so
                    // an existing multi-cell selection is kept.
                    if (currentColIndex >= 0
                        && currentRowIndex >= 0
                        && rows.Count == 0
                        && columns.Count == 0)
                    {
                        CurrentCell = this[currentColIndex, currentRowIndex];
                        if (CurrentCell != null)
                        {
                            this.CurrentCell = CurrentCell;
                        }
                    }
                }

                // The definition comes from the clicked column, with a range check against the
                // definition list.
                AdvancedDataGridViewColumn column = null;
                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    column = _columns[currentColIndex];
                }

                if (column != null)
                {
                    theCellEvent = column.CellMouseDown;
                }

                // Example: a right click on row 3, column 2 with nothing selected gives the
                // handler rows [3] and columns [2].
                if (theCellEvent != null
                    && currentRowIndex != -1
                    && currentColIndex != -1
                    && e.Button == MouseButtons.Right
                    && ModifierKeys != Keys.Shift)
                {
                    // Read again because the CurrentCell assignment above can change which cells
                    // are selected.
                    rows = GetSelectedRows(false);
                    columns = GetSelectedColumns(false);

                    if (rows.Count() <= 0)
                    {
                        rows.Add(currentRowIndex);
                    }

                    if (columns.Count() <= 0)
                    {
                        columns.Add(currentColIndex);
                    }

                    // EndEdit before the call lets the handler see the committed value; EndEdit
                    // after it commits any edit left open once the handler returns.
                    EndEdit();
                    var ev = new AdvancedDataGridViewMouseDownEventArgs(rows, columns, currentRowIndex, currentColIndex, e);
                    theCellEvent(ev, this);
                    EndEdit();
                    // Returning here means the grid-wide _onCellMouseDown is not called for a
                    // column that has its own CellMouseDown.
                    return;
                }

                // A column with CellControlKeyDown gets the advanced menu in
                // AdvancedDataGridView_MouseClick, which needs the selection saved below.
                if (column != null)
                {
                    cellEvent = column.CellControlKeyDown;
                }

                if (cellEvent != null
                    && currentRowIndex != -1
                    && currentColIndex != -1)
                {
                    // The selection is saved here because showing the context menu clears it;
                    // AdvancedDataGridView_MouseClick restores it from these fields.
                    _currentSelectedRows = GetSelectedRows(true);
                    _currentSelectedCol = currentColIndex;
                }
            }

            // The grid-wide mouse-down callback runs for any button and uses its own hit test,
            // independent of the block above.
            if (_onCellMouseDown != null)
            {
                int currentCellRow = CurrentCell.RowIndex;
                int currentCellCol = CurrentCell.ColumnIndex;
                var e1 = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                var hitTestInfo = this.HitTest(e1.X, e1.Y);
                if (hitTestInfo != null)
                {
                    currentRowIndex = hitTestInfo.RowIndex;
                    currentColIndex = hitTestInfo.ColumnIndex;
                }
                else
                {
                    return;
                }

                // Header clicks are not reported to the grid-wide callback.
                if (currentColIndex == -1)
                {
                    return;
                }

                if (currentRowIndex == -1)
                {
                    return;
                }

                if (e.Button == MouseButtons.Right && ModifierKeys != Keys.Shift)
                {
                    bool proceedWithCurrentCellChanged = false;
                    if (cellEvent != null)
                    {
                        if (_currentSelectedRows != null)
                        {
                            if (_currentSelectedRows.Count > 0)
                            {
                                proceedWithCurrentCellChanged = true;
                            }
                        }
                    }

                    // The current cell moves to the clicked cell on a right click unless a saved
                    // selection must be restored.
                    if (!proceedWithCurrentCellChanged)
                    {
                        CurrentCell = this[currentColIndex, currentRowIndex];
                    }
                }

                // These arguments carry the mouse event e and no cell object, unlike the column
                // callbacks.
                AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex, Rows[currentRowIndex].Cells[currentColIndex].Value, null, e);
                _onCellMouseDown(ev, this);
            }
        }

        /// <summary>
        /// A right button release raises the column's CellMouseUp for body cells; on a header of a
        /// column with CellMouseDown, nothing happens.
        /// </summary>
        private void AdvancedDataGridView_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only a right-button release without Shift alone is handled; every other release is
            // left to the base class.
            if (e.Button == MouseButtons.Right && ModifierKeys != Keys.Shift)
            {
                AdvancedDataGridViewColumn column = null;
                Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = null;
                Func<AdvancedDataGridViewMouseDownEventArgs, AdvancedDataGridView, bool> theCellEvent = null;

                // Without a current cell both indexes start at -1.
                var currentRowIndex = CurrentCell?.RowIndex ?? -1;
                var currentColIndex = CurrentCell?.ColumnIndex ?? -1;

                // Row -1 with a real column means the release was over a column header.
                if (e.ColumnIndex != -1 && e.RowIndex == -1)
                {
                    currentColIndex = e.ColumnIndex;

                    column = _columns[currentColIndex];

                    if (column != null)
                    {
                        theCellEvent = column.CellMouseDown;
                    }

                    if (theCellEvent != null)
                    {
                        return;
                    }
                }

                // For body cells the definition is chosen from the current cell's column, while
                // the arguments below take the row and column from e.
                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    column = _columns[currentColIndex];
                }

                if (column != null)
                {
                    cellEvent = column.CellMouseUp;
                }

                if (cellEvent != null)
                {
                    // Releases over row or column headers do not reach CellMouseUp.
                    if (e.ColumnIndex == -1)
                    {
                        return;
                    }

                    if (e.RowIndex == -1)
                    {
                        return;
                    }

                    AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(e.RowIndex, e.ColumnIndex, Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    cellEvent(ev, this);
                }
            }
        }

        /// <summary>
        /// Copy and Paste go straight to the clipboard commands. Fill options are sent to
        /// CellControlKeyDown as Keys.U, for the cell recorded on the menu, with that column's
        /// selected rows re-selected.
        /// </summary>
        private void _floatingMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Items are matched by Name; any other item name, such as a separator, is ignored.
            switch (e.ClickedItem.Name)
            {
                case "Copy":
                    // fromFloatingMenu lets doProcessCmdKey run the clipboard command without the
                    // Control key being held.
                    doProcessCmdKey(Keys.C, true);
                    return;

                case "Paste":
                    doProcessCmdKey(Keys.V, true);
                    return;

                case "FillOptions":
                    break;

                default:
                    return;
            }

            Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = null;
            AdvancedDataGridViewColumn column = null;
            if (CurrentCell != null)
            {
                // The target cell is the one recorded on the menu when it was shown, not the
                // current cell; the cast assumes the sender is one of the two menus built in the
                // constructor.
                var currentRowIndex = ((mpContextMenuStrip)sender).rowIndex;
                var currentColIndex = ((mpContextMenuStrip)sender).columnIndex;

                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    column = _columns[currentColIndex];
                }

                if (column != null)
                {
                    cellEvent = column.CellControlKeyDown;
                }

                if (cellEvent != null)
                {
                    if (currentRowIndex == -1)
                    {
                        return;
                    }

                    if (currentColIndex == -1)
                    {
                        return;
                    }

                    // The loop leaves currentRowIndex at the last selected row. Example: selected
                    // rows [2, 5, 7] are re-selected in this column and Keys.U is sent for row 7.
                    List<int> rows = GetSelectedRows(true);
                    if (rows.Count() > 0)
                    {
                        for (int i = 0; i < rows.Count(); i++)
                        {
                            currentRowIndex = rows[i];
                            Rows[currentRowIndex].Cells[currentColIndex].Selected = true;
                        }
                    }

                    // Keys.U matches none of the C, V or D commands, so doProcessCmdKey only hands
                    // it to the column's CellControlKeyDown.
                    doProcessCmdKey(Keys.U, true, currentRowIndex, currentColIndex);
                }
            }
        }

        /// <summary>
        /// Wires handlers to the editing control each time it is shown. WinForms reuses editing
        /// controls, so every handler is removed before it is added to avoid stacking duplicates.
        /// </summary>
        private void AdvancedDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // While Lock is held, for example during double-click handling, editors opened by
                // BeginEdit get no extra handlers.
                if (_Lock)
                {
                    return;
                }

                if (_columns == null)
                {
                    return;
                }

                if (CurrentCell == null)
                {
                    return;
                }

                var currentRowIndex = CurrentCell.RowIndex;
                var currentColIndex = CurrentCell.ColumnIndex;

                if (currentRowIndex == -1)
                {
                    return;
                }

                if (currentColIndex == -1)
                {
                    return;
                }

                if (Rows[currentRowIndex].Cells[currentColIndex] == null)
                {
                    return;
                }

                Logger.Info("AdvancedDataGridView_EditingControlShowing - begin");

                // Only integer, float and drop-down definitions get handlers; other columns use
                // the plain editor.
                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    var col = _columns[currentColIndex];
                    if (col is AdvancedDataGridViewColumnInteger)
                    {
                        // Arms the swallowing of the first dirty notification in
                        // AdvancedDataGridView_CurrentCellDirtyStateChanged.
                        _needToInvokeResetText = true;
                        // Removing a freshly created delegate works because delegates for the same
                        // method and target compare equal, so at most one copy of each handler
                        // stays attached.
                        e.Control.KeyPress -= new KeyPressEventHandler(KeyPressHandler);
                        e.Control.KeyPress += new KeyPressEventHandler(KeyPressHandler);
                        e.Control.Leave -= new EventHandler(LeaveHandler);
                        e.Control.Leave += new EventHandler(LeaveHandler);
                        e.Control.TextChanged -= TextChangedHandler;
                        e.Control.TextChanged += TextChangedHandler;
                    }
                    else if (col is AdvancedDataGridViewColumnFloat)
                    {
                        _needToInvokeResetText = true;
                        e.Control.KeyPress -= new KeyPressEventHandler(KeyPressHandler);
                        e.Control.KeyPress += new KeyPressEventHandler(KeyPressHandler);
                        e.Control.Leave -= new EventHandler(LeaveHandler);
                        e.Control.Leave += new EventHandler(LeaveHandler);
                        e.Control.TextChanged -= TextChangedHandler;
                        e.Control.TextChanged += TextChangedHandler;
                    }
                    else if (col is AdvancedDataGridViewColumnDropDown ddcol)
                    {
                        // Drop-down definitions get a DataGridViewComboBoxColumn in
                        // InitColumnHeaders, so their editing control is a ComboBox.
                        var cbox = e.Control as ComboBox;

                        // Wheel tracking is reset for every new combo edit so a session from a
                        // previous cell is not reported against this one.
                        _mouseWheelActivated = false;
                        _mouseWheelColumnIndex = -1;
                        _mouseWheelRowIndex = -1;
                        // Key-up, mouse-leave and wheel handlers, which end a wheel session, are
                        // attached only for columns that allow the wheel.
                        if (ddcol.AllowMouseWheel)
                        {
                            cbox.MouseLeave -= new EventHandler(Combo_MouseLeave);
                            cbox.MouseLeave += new EventHandler(Combo_MouseLeave);
                            cbox.KeyUp -= new KeyEventHandler(Combo_KeyUp);
                            cbox.KeyUp += new KeyEventHandler(Combo_KeyUp);
                            cbox.MouseWheel -= new MouseEventHandler(combo_MouseWheel);
                            cbox.MouseWheel += new MouseEventHandler(combo_MouseWheel);
                        }
                        // Selection and close handlers are attached for every drop-down column.
                        cbox.SelectedIndexChanged -= new EventHandler(combo_SelectedIndexChanged);
                        cbox.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
                        cbox.DropDownClosed -= new EventHandler(combo_DropDownClosed);
                        cbox.DropDownClosed += new EventHandler(combo_DropDownClosed);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Logger.Info("AdvancedDataGridView_EditingControlShowing - end");
            }
        }

        private void Combo_KeyUp(object sender, KeyEventArgs e)
        {
            // A key release ends the wheel session; the flag is cleared first so
            // DoComboDropDownClosed reports the recorded cell once.
            if (_mouseWheelActivated)
            {
                _mouseWheelActivated = false;
                DoComboDropDownClosed(sender, e);
            }
        }

        private void Combo_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the combo with the mouse ends the wheel session in the same way as a key
            // release.
            if (_mouseWheelActivated)
            {
                _mouseWheelActivated = false;
                DoComboDropDownClosed(sender, e);
            }
        }

        /// <summary>
        /// Normalises numeric text when the editor loses focus: a leading zero is dropped, the
        /// integer part is cut to DigitsBeforeDecimal, an empty float becomes "0", and an
        /// unparsable integer is emptied.
        /// </summary>
        private void LeaveHandler(object sender, EventArgs e)
        {
            string validatedValue = string.Empty;

            if (_columns == null)
            {
                return;
            }

            if (CurrentCell == null)
            {
                return;
            }

            var currentRowIndex = CurrentCell.RowIndex;
            var currentColIndex = CurrentCell.ColumnIndex;

            if (currentRowIndex == -1)
            {
                return;
            }

            if (currentColIndex == -1)
            {
                return;
            }

            if (Rows[currentRowIndex].Cells[currentColIndex] == null)
            {
                return;
            }

            // The cast assumes a text box editor, which holds because this handler is attached
            // only for integer and float columns.
            var tb = (DataGridViewTextBoxEditingControl)sender;

            Logger.Info("LeaveHandler - begin");
            if (currentColIndex >= 0 && currentColIndex < _columns.Count)
            {
                // Applies to both integer and float columns. Example: "007" becomes "07", because
                // only one leading zero is removed.
                tb.Text = CutFirstZero(tb.Text);

                // -1 means no limit on digits before the separator.
                int digitBeforeDecimal = -1;
                var col = _columns[currentColIndex] as AdvancedDataGridViewColumnFloat;
                if (col != null)
                {
                    digitBeforeDecimal = col.DigitsBeforeDecimal;
                    if (digitBeforeDecimal != -1)
                    {
                        string text = tb.Text;
                        // Example: in a culture with ',' as separator, "12345,6" with a limit of 3
                        // becomes "123,6".
                        if (CutDigitsBeforeDecimal(ref text, digitBeforeDecimal))
                        {
                            tb.Text = text;
                        }
                    }
                }

                if (_columns[currentColIndex] is AdvancedDataGridViewColumnFloat)
                {
                    if (!string.IsNullOrEmpty(tb.Text))
                    {
                        float parsedValue;
                        if (float.TryParse(tb.Text, out parsedValue) && parsedValue == 0)
                        {
                            Text = "0";
                        }

                        // IsValid also sets the grid's BackColor, red for text that does not parse
                        // and the window colour otherwise.
                        IsValid(_columns[currentColIndex], tb.Text, out validatedValue);
                        Text = validatedValue;
                    }

                    // Example: clearing a float cell and leaving it puts "0" in the editor.
                    if (tb.Text == "")
                    {
                        tb.Text = "0";
                    }
                }

                // Integer text that int.TryParse rejects, including numbers outside the int range
                // such as "99999999999", is replaced by the empty string from IsValid.
                if (!string.IsNullOrEmpty(tb.Text)
                    && _columns[currentColIndex] is AdvancedDataGridViewColumnInteger)
                {
                    if (!IsValid(_columns[currentColIndex], tb.Text, out validatedValue))
                    {
                        tb.Text = validatedValue;
                    }
                    else
                    {
                        // Parsed as double only to test for zero. Example: "-0" becomes "0".
                        if (double.Parse(tb.Text) == 0)
                        {
                            tb.Text = "0";
                        }
                    }
                }

                Logger.Info("LeaveHandler - end");
            }
        }

        /// <summary>
        /// Drops a single leading zero unless a decimal separator follows: "05" becomes "5", "0.5"
        /// stays. A lone "-" becomes "-0".
        /// </summary>
        private string CutFirstZero(string value)
        {
            string textValue = value;
            if (string.IsNullOrEmpty(textValue))
            {
                return textValue;
            }

            // Example: "-" becomes "-0"; its first character is not '0', so nothing is removed
            // below.
            if (textValue == "-")
            {
                textValue += "0";
            }

            if (textValue.Length <= 1)
            {
                return textValue;
            }

            // Only the first character of the culture's decimal separator is used.
            var ds = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            // Example: with ',' as separator, "0,5" stays as it is while "05" becomes "5".
            if (textValue[0] == '0' && textValue[1] != ds)
            {
                textValue = textValue.Substring(1);
            }
            return textValue;
        }

        /// <summary>
        /// Truncates the integer part to the given number of characters and keeps the fraction.
        /// Returns true if the text was changed. Example: "12345.6" with 3 gives "123.6". Only the
        /// current culture's separator is recognised.
        /// </summary>
        private static bool CutDigitsBeforeDecimal(ref string value, int digitsBeforeDecimal)
        {
            bool hasToChange = false;
            bool accountToBefore = true;
            int totalBefore = 0;
            int decimalPosition = -1;

            var ds = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            // Counts every character before the first separator, including a sign. Example:
            // "-1234" with a limit of 3 counts 5 and becomes "-12".
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] == ds)
                {
                    decimalPosition = i;
                    break;
                }

                if (accountToBefore)
                {
                    totalBefore++;
                }
            }

            if (totalBefore > digitsBeforeDecimal)
            {
                // With no separator the text is simply cut to the limit.
                if (decimalPosition == -1)
                {
                    value = value.Substring(0, digitsBeforeDecimal);
                }
                else
                {
                    // Splits at the separator, shortens the integer part and puts the separator
                    // back in front of the second part before joining.
                    string[] strSplitted = value.Split(ds);
                    strSplitted[0] = strSplitted[0].Substring(0, digitsBeforeDecimal);
                    strSplitted[1] = string.Concat(ds, strSplitted[1]);
                    value = "";
                    foreach (string strSplitItem in strSplitted)
                    {
                        value += strSplitItem;
                    }
                }

                hasToChange = true;
            }
            return hasToChange;
        }

        /// <summary>
        /// Runs on every text change of an integer or float editor, including pastes.
        /// </summary>
        protected void TextChangedHandler(object sender, EventArgs e)
        {
            if (_columns == null)
            {
                return;
            }

            if (CurrentCell == null)
            {
                return;
            }

            var currentRowIndex = CurrentCell.RowIndex;
            var currentColIndex = CurrentCell.ColumnIndex;

            if (currentRowIndex == -1)
            {
                return;
            }

            if (currentColIndex == -1)
            {
                return;
            }

            if (Rows[currentRowIndex].Cells[currentColIndex] == null)
            {
                return;
            }

            var tb = (DataGridViewTextBoxEditingControl)sender;

            Logger.Info("TextChangedHandler - begin");
            if (currentColIndex >= 0 && currentColIndex < _columns.Count)
            {
                AdvancedDataGridViewColumn column = _columns[currentColIndex];
                if (column is AdvancedDataGridViewColumnInteger || column is AdvancedDataGridViewColumnFloat)
                {
                    // Strips disallowed characters from pasted or typed text and moves the caret
                    // back by the number of removed characters, clamped at 0. Example: caret at 5
                    // with 2 characters removed lands at 3.
                    string oldValue = tb.Text;
                    int oldPosition = tb.SelectionStart;
                    // The editor text is replaced by the result of
                    // InputValidator.RemoveInvalidCharsForFloatValues.
                    tb.Text = InputValidator.RemoveInvalidCharsForFloatValues(oldValue, true);

                    oldPosition = oldPosition - (oldValue.Length - tb.Text.Length);
                    if (oldPosition < 0)
                    {
                        oldPosition = 0;
                    }
                    tb.SelectionStart = oldPosition;
                }
            }
            Logger.Info("TextChangedHandler - end");
        }

        /// <summary>
        /// Rejects a key by setting e.Handled, which stops the text box from inserting it;
        /// returning without that lets the key through.
        /// </summary>
        protected void KeyPressHandler(object sender, KeyPressEventArgs e)
        {
            string value = string.Empty;

            if (_columns == null)
            {
                return;
            }

            if (CurrentCell == null)
            {
                return;
            }

            var ds = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            // Both ',' and '.' are mapped to the current culture's decimal separator, so either
            // key works on any keyboard layout.
            if(e.KeyChar == ',' || e.KeyChar == '.')
            {
                // Example: in a culture with ',' as separator, pressing '.' inserts ','.
                e.KeyChar = ds;
            }

            var currentRowIndex = CurrentCell.RowIndex;
            var currentColIndex = CurrentCell.ColumnIndex;

            if (currentRowIndex == -1)
            {
                return;
            }

            if (currentColIndex == -1)
            {
                return;
            }

            if (Rows[currentRowIndex].Cells[currentColIndex] == null)
            {
                return;
            }

            var tb = (DataGridViewTextBoxEditingControl)sender;

            Logger.Info("KeyPressHandler - begin");
            if (currentColIndex >= 0 && currentColIndex < _columns.Count)
            {
                char theCharacter = e.KeyChar;
                string strIsValid = string.Empty;

                // Control characters such as Backspace pass without checks.
                if (!Char.IsControl(theCharacter))
                {
                    if (_columns[currentColIndex] is AdvancedDataGridViewColumnInteger)
                    {
                        // Spaces are rejected outright in integer columns.
                        if (char.IsWhiteSpace(theCharacter))
                        {
                            e.Handled = true;
                            return;
                        }

                        // The text as it would look after the key replaces the selection is
                        // validated, so a key that would make the number unparsable is rejected
                        // before it appears.
                        value = tb.Text.Substring(0, tb.SelectionStart) + theCharacter + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                        // Example: "12" with the caret at the end and 'a' typed gives "12a", which
                        // does not parse, so 'a' is not inserted; '-' typed into an empty editor
                        // gives "-", which IsValid tests as "-0" and accepts.
                        if (!IsValid(_columns[currentColIndex], value, out strIsValid))
                        {
                            e.Handled = true;
                        }
                    }

                    AdvancedDataGridViewColumnFloat floatCol = _columns[currentColIndex] as AdvancedDataGridViewColumnFloat;
                    if (floatCol != null)
                    {
                        // Example: "1.2" with '.' typed at the end gives "1.2.", which does not
                        // parse, so the key is rejected.
                        value = tb.Text.Substring(0, tb.SelectionStart) + theCharacter + tb.Text.Substring(tb.SelectionStart + tb.SelectionLength);
                        if (!IsValid(_columns[currentColIndex], value, out strIsValid))
                        {
                            e.Handled = true;
                            return;
                        }

                        // -1 for either limit means that side is unlimited.
                        int digitsAfterDecimal = floatCol.DigitsAfterDecimal;
                        int digitsBeforeDecimal = floatCol.DigitsBeforeDecimal;
                        var text = tb.Text;
                        int selectionStart = tb.SelectionStart;
                        // The digit limits are checked only with no selection; typing over a
                        // selection is judged by the parse check alone.
                        if (tb.SelectionLength == 0)
                        {
                            if (digitsBeforeDecimal != -1
                                && CountDigitsBeforeDecimal(selectionStart, theCharacter, digitsBeforeDecimal, text) > digitsBeforeDecimal)
                            {
                                e.Handled = true;
                                return;
                            }

                            if (digitsAfterDecimal != -1
                                && CountDigitsAfterDecimal(selectionStart, theCharacter, digitsAfterDecimal, text) > digitsAfterDecimal)
                            {
                                e.Handled = true;
                                return;
                            }
                        }
                    }

                    // A final check on the text as it is before this key; if the existing text
                    // does not parse, every printable key is rejected.
                    if (!IsValid(_columns[currentColIndex], tb.Text, out strIsValid))
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            Logger.Info("KeyPressHandler - end");
        }

        /// <summary>
        /// Counts the digits after the decimal separator, adding one if a digit is typed to the
        /// right of the separator. Example: "1.23" with the caret at 4 and a digit typed gives 3.
        /// </summary>
        private static int CountDigitsAfterDecimal(int carPosition, char theCharacter, int digitsAfterDecimal, string value)
        {
            // Counts the characters that follow a separator.
            bool accountToAfter = false;
            int totalAfter = 0;
            int decimalPosition = -1;

            var ds = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] == ds)
                {
                    decimalPosition = i;
                    accountToAfter = true;
                }
                else
                {
                    if (accountToAfter)
                    {
                        totalAfter++;
                    }
                }
            }

            // A digit typed left of the separator does not add to the count. Example: "1.23" with
            // the caret at 1 and a digit typed gives 2.
            if (decimalPosition != -1
                && char.IsNumber(theCharacter)
                && decimalPosition != -1
                && carPosition > decimalPosition)
            {
                totalAfter++;
            }
            return totalAfter;
        }

        /// <summary>
        /// Counts the digits in front of the decimal separator after the key is inserted. Example:
        /// "123.4" with a digit typed at position 1 gives 4. This is the text length before the
        /// separator, so a minus sign counts as a digit.
        /// </summary>
        private static int CountDigitsBeforeDecimal(int carPosition, char theCharacter, int digitsBeforeDecimal, string value)
        {
            int decimalPosition = -1;

            var ds = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] == ds)
                {
                    decimalPosition = i;
                    break;
                }
            }

            // With no separator the whole text counts as the integer part.
            if (decimalPosition == -1)
            {
                decimalPosition = value.Length;
            }

            // Example: "123" with a limit of 3, caret at 3 and '4' typed gives 4, which is above
            // the limit, so KeyPressHandler rejects the key.
            if (char.IsNumber(theCharacter)
                && carPosition <= decimalPosition)
            {
                return decimalPosition + 1;
            }
            return decimalPosition;
        }

        /// <summary>
        /// Checks whether text parses as int or float for the column type; empty text counts as
        /// valid. A lone "-" is tested as "-0" and a lone separator as "0" plus the separator. On
        /// success for float columns, validatedValue is the parsed value formatted back; an invalid
        /// value gives empty text. Float results also change the grid's BackColor.
        /// </summary>
        private bool IsValid(AdvancedDataGridViewColumn column, string value, out string validatedValue)
        {
            bool validColValue = true;
            string textValue = value;
            validatedValue = textValue;
            if (string.IsNullOrEmpty(validatedValue))
            {
                return validColValue;
            }

            // Example: "-" is tested as "-0", so a minus sign may be typed first.
            if (textValue == "-")
            {
                textValue += "0";
            }

            try
            {
                if (column is AdvancedDataGridViewColumnInteger)
                {
                    int controlValue = 0;
                    // Example: "1.5" and "1,000" both fail for integer columns, because
                    // int.TryParse here accepts only an optional sign and digits.
                    validColValue = int.TryParse(textValue, out controlValue);
                    if (!validColValue)
                    {
                        validatedValue = "";
                    }
                }
                else if (column is AdvancedDataGridViewColumnFloat)
                {
                    float value1 = 0;

                    // Both ',' and '.' get a leading zero whatever the culture, so a separator may
                    // be typed first.
                    if (textValue == "," || textValue == ".")
                    {
                        textValue = "0" + textValue;
                    }

                    // Example: in a culture with '.' as separator, "00.50" parses and
                    // validatedValue becomes "0.5".
                    validColValue = float.TryParse(textValue, out value1);

                    if (!validColValue)
                    {
                        validatedValue = "";
                        validColValue = false;
                        // BackColor is the grid's own background, so this changes for every float
                        // check, including the per-key checks from KeyPressHandler.
                        BackColor = Color.Red;
                    }
                    else
                    {
                        if (validColValue)
                        {
                            validatedValue = value1.ToString();
                            BackColor = SystemColors.Window;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                validatedValue = "";
                validColValue = false;
            }
            return validColValue;
        }

        /// <summary>
        /// Commits a check box click to the cell at once and raises the column's CellContentClick
        /// with the value converted to the table's type.
        /// </summary>
        private void AdvancedDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // No click handling while a table is being bound or while Lock is held.
            if (_loadingDataSource)
            {
                return;
            }

            if (_Lock)
            {
                return;
            }

            if (_columns == null)
            {
                return;
            }

            if (e.RowIndex == -1)
            {
                return;
            }

            if (e.ColumnIndex == -1)
            {
                return;
            }

            if (Rows[e.RowIndex].Cells[e.ColumnIndex] == null)
            {
                return;
            }

            // Only check box cells are handled; other content clicks fall through to the base
            // behaviour.
            var chk = Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
            if (chk != null)
            {
                // End of the current edit:
                Rows[e.RowIndex].Cells[e.ColumnIndex].Value = chk.EditedFormattedValue;

                // Notify the check box column that its content has been clicked
                AdvancedDataGridViewColumnCheck col = null;
                if (e.ColumnIndex >= 0 && e.ColumnIndex < _columns.Count)
                {
                    col = _columns[e.ColumnIndex] as AdvancedDataGridViewColumnCheck;
                }

                if (col != null)
                {
                    Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = col.CellContentClick;
                    if (cellEvent != null)
                    {
                        // Because the DataGridView is bound to a DataTable the value will be a string
                        // We need to convert that back to bool to be stored in the underlying DataTable
                        Type colType = _rows.Columns[col.Name].DataType;
                        // Example: a clicked check box with edited value true is converted to the
                        // table's column type, such as bool, before being passed on.
                        object value = Convert.ChangeType(Rows[e.RowIndex].Cells[e.ColumnIndex].Value, colType);
                        AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(e.RowIndex, e.ColumnIndex, value)
                        {
                            ControlKey = Keys.None
                        };
                        // The callback's bool result is ignored.
                        cellEvent(ev, this);
                    }
                }
            }
        }

        private void combo_MouseWheel(object sender, MouseEventArgs e)
        {
            if (CurrentCell != null)
            {
                var cb = (ComboBox)sender;
                // Only a closed combo starts a wheel session; with the list open the wheel scrolls
                // the list as usual.
                if (CurrentCell.IsInEditMode && !cb.DroppedDown)
                {
                    var currentValue = cb.Text;
                    var itemsIndex = cb.Items.IndexOf(currentValue);

                    // Text that is not one of the combo's items does not start a session.
                    if (itemsIndex == -1)
                    {
                        return;
                    }

                    // The first wheel turn over a closed combo records the cell; the value is
                    // reported when the key is released or the mouse leaves the combo.
                    if (!_mouseWheelActivated)
                    {
                        _mouseWheelActivated = true;
                        _mouseWheelColumnIndex = CurrentCell.ColumnIndex;
                        _mouseWheelRowIndex = CurrentCell.RowIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the drop-down column's CellSelectedIndexChanged with the item converted to the
        /// table's column type. Changes caused by the wheel are skipped and reported later, when
        /// the drop-down closes. Errors are swallowed.
        /// </summary>
        private void DoComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // During a wheel session every step would fire here; the final value is reported
                // once by DoComboDropDownClosed instead.
                if (_mouseWheelActivated)
                {
                    return;
                }

                var cb = sender as DataGridViewComboBoxEditingControl;
                if (cb == null)
                {
                    return;
                }

                RECT rect;
                // The column is found by hit-testing the combo's top-left screen corner against
                // the grid, while the row comes from the editing control's EditingControlRowIndex.
                GetWindowRect(cb.Handle, out rect);

                Point topMenuLocation = new Point(rect.Left, rect.Top);
                Point localLocation = this.PointToClient(new Point(topMenuLocation.X, topMenuLocation.Y));
                HitTestInfo hittesst = this.HitTest(localLocation.X, localLocation.Y);
                if (hittesst == null)
                {
                    return;
                }

                int currentRowIndex = ((DataGridViewComboBoxEditingControl)sender).EditingControlRowIndex;
                int currentColIndex = hittesst.ColumnIndex;

                if (currentRowIndex == -1)
                {
                    return;
                }

                if (currentColIndex == -1)
                {
                    return;
                }

                object value = cb.SelectedItem;
                AdvancedDataGridViewColumn column = null;
                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    column = _columns[currentColIndex];
                }

                if (column != null)
                {
                    AdvancedDataGridViewColumnDropDown dropDownColumn = _columns[currentColIndex] as AdvancedDataGridViewColumnDropDown;
                    // Selection changes while the cell is not in edit mode are not reported.
                    if (dropDownColumn != null && CurrentCell.IsInEditMode)
                    {
                        Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = dropDownColumn.CellSelectedIndexChanged;
                        if (cellEvent != null)
                        {
                            // The selected item is converted to the DataTable column's type; a
                            // failing conversion is swallowed by the catch below.
                            Type colType = _rows.Columns[column.Name].DataType;
                            object valueCell = Convert.ChangeType(value, colType);
                            AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex, valueCell)
                            {
                                ControlKey = Keys.None
                            };
                            cellEvent(ev, this);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
        }

        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            DoComboBoxSelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Reports a combo change. Without a wheel session the target cell is found by hit-testing
        /// the combo's screen position and its selected item is written to the cell. With a wheel
        /// session the recorded cell and its current value are used. The wheel indexes are always
        /// reset at the end, even after an error.
        /// </summary>
        private void DoComboDropDownClosed(object sender, EventArgs e)
        {
            try
            {
                int currentRowIndex = -1;
                int currentColIndex = -1;
                string value = string.Empty;

                // Both indexes at -1 means no wheel session, so the cell is found from the combo's
                // position.
                if (_mouseWheelRowIndex == -1 && _mouseWheelColumnIndex == -1)
                {
                    var cb = sender as System.Windows.Forms.ComboBox;
                    if (cb == null)
                    {
                        return;
                    }

                    RECT rect;
                    GetWindowRect(cb.Handle, out rect);

                    Point topMenuLocation = new Point(rect.Left, rect.Top);
                    Point localLocation = this.PointToClient(new Point(topMenuLocation.X, topMenuLocation.Y));
                    HitTestInfo hittesst = this.HitTest(localLocation.X, localLocation.Y);
                    if (hittesst == null)
                    {
                        return;
                    }

                    currentRowIndex = ((DataGridViewComboBoxEditingControl)sender).EditingControlRowIndex;
                    currentColIndex = hittesst.ColumnIndex;

                    if (currentRowIndex == -1)
                    {
                        return;
                    }

                    if (currentColIndex == -1)
                    {
                        return;
                    }

                    value = Convert.ToString(cb.SelectedItem);
                    if (CurrentCell.IsInEditMode)
                    {
                        // The selected item is written to the cell only while it is editing, so
                        // the value passed on and the cell agree.
                        Rows[currentRowIndex].Cells[currentColIndex].Value = value;
                    }
                }
                else
                {
                    currentRowIndex = _mouseWheelRowIndex;
                    currentColIndex = _mouseWheelColumnIndex;
                    // In a wheel session the value is read from the cell at the recorded position.
                    value = Rows[currentRowIndex].Cells[currentColIndex].Value.ToString();
                }

                AdvancedDataGridViewColumn column = null;
                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    column = _columns[currentColIndex];
                }

                if (column != null)
                {
                    AdvancedDataGridViewColumnDropDown dropDownColumn = _columns[currentColIndex] as AdvancedDataGridViewColumnDropDown;
                    if (dropDownColumn != null)
                    {
                        Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent1 = dropDownColumn.CellDropDownClosed;
                        Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent2 = dropDownColumn.CellMouseLeave;

                        if (cellEvent1 != null || cellEvent2 != null)
                        {
                            // The arguments carry the value, the cell, no mouse event and the
                            // cell's current Value as the previous value.
                            AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex, value, Rows[currentRowIndex].Cells[currentColIndex], null, Rows[currentRowIndex].Cells[currentColIndex].Value)
                            {
                                ControlKey = Keys.None
                            };

                            if (cellEvent1 != null)
                            {
                                cellEvent1(ev, this);
                            }

                            // CellMouseLeave is raised here in addition, but only for columns that
                            // allow the wheel.
                            if (dropDownColumn.AllowMouseWheel)
                            {
                                if (cellEvent2 != null)
                                {
                                    cellEvent2(ev, this);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // The recorded cell is cleared after every call, even after a swallowed error, so the
            // next close falls back to the hit test; the activated flag is cleared by the callers.
            _mouseWheelRowIndex = -1;
            _mouseWheelColumnIndex = -1;
        }

        private void combo_DropDownClosed(object sender, EventArgs e)
        {
            DoComboDropDownClosed(sender, e);
        }

        /// <summary>
        /// Clears the editor text when the reset flag is armed, then passes the key to
        /// AdvancedDataGridViewColumnTypes.IntegerKeyPress; errors are logged.
        /// </summary>
        private void NumericCheckHandler(object sender, KeyPressEventArgs e)
        {
            try
            {
                var tb = (DataGridViewTextBoxEditingControl)sender;
                if (_needToInvokeResetText)
                {
                    tb.ResetText();
                }

                AdvancedDataGridViewColumnTypes.IntegerKeyPress(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void AdvancedDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            try
            {
                // While the wheel scrolls a drop-down, dirty notifications are ignored; the value
                // is reported once by DoComboDropDownClosed when the wheel session ends.
                if (_mouseWheelActivated)
                {
                    return;
                }

                var cell = CurrentCell;
                if (cell == null)
                {
                    Logger.Error("[AdvancedDataGridView_CurrentCellDirtyStateChanged] - CurrentCell is empty");
                    return;
                }

                // DataSource returns _rows, so this is the table that was bound.
                var dt = (DataTable)DataSource;
                if (dt == null)
                {
                    Logger.Error("[AdvancedDataGridView_CurrentCellDirtyStateChanged] - DataSource is empty");
                    return;
                }

                // The grid row index must also be a valid DataTable row index.
                if (cell.RowIndex < 0 || dt.Rows.Count <= cell.RowIndex)
                {
                    Logger.Error($"[AdvancedDataGridView_CurrentCellDirtyStateChanged] - RowIndex is invalid (index: {cell.RowIndex})");
                    return;
                }
                var dr = dt.Rows[cell.RowIndex];

                if (dt == null)
                {
                    Logger.Error($"[AdvancedDataGridView_CurrentCellDirtyStateChanged] - DataRow is empty (index: {cell.RowIndex})");
                    return;
                }

                string columnName = Columns[cell.ColumnIndex].Name;

                var colType = _rows.Columns[columnName].DataType;

                // The first dirty notification after an integer or float editor is shown is
                // swallowed, and a deferred value-changed call is armed instead; it fires when the
                // cell turns clean again (see the branch below). The flag is set in
                // AdvancedDataGridView_EditingControlShowing.
                if (_needToInvokeResetText)
                {
                    _needCellDirtyStateChanged = true;
                    _needToInvokeResetText = false;
                    return;
                }

                // A clean cell after the armed flag means the edit was committed, so the
                // value-changed logic runs once here in place of the swallowed notification.
                if (!IsCurrentCellDirty)
                {
                    if (_needCellDirtyStateChanged)
                    {
                        _needCellDirtyStateChanged = false;
                        var eA = new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex);
                        DoCellValueChanged(eA);
                    }
                    return;
                }

                var theCell = Rows[cell.RowIndex].Cells[cell.ColumnIndex];
                // Check box and combo cells write their edited value straight into the DataRow so
                // the table reflects a click at once rather than only when the cell loses focus.
                // Combo cells are committed as well; check boxes are not.
                if (theCell is DataGridViewCheckBoxCell)
                {
                    // Check box cells copy the edited value into the DataRow only while in edit
                    // mode.
                    if (IsCurrentCellInEditMode)
                    {
                        dr[columnName] = cell.EditedFormattedValue;
                    }
                }
                else if (theCell is DataGridViewComboBoxCell)
                {
                    if (IsCurrentCellInEditMode)
                    {
                        dr[columnName] = cell.EditedFormattedValue;
                    }
                    // CommitEdit pushes the editor value into the cell, which raises
                    // CellValueChanged and so runs DoCellValueChanged.
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
                else
                {
                    // Committing turns the cell clean again, so the next keystroke raises another
                    // dirty notification and the value is committed on every change rather than
                    // only on leaving the cell.
                    CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Logger.Info("AdvancedDataGridView_CurrentCellDirtyStateChanged - end");
            }
        }

        private void AdvancedDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Guard against re-entry: DoCellValueChanged writes to the DataRow, which can raise
            // CellValueChanged again while the first call is still running.
            if (!_cellvalueChanged)
            {
                _cellvalueChanged = true;
                DoCellValueChanged(e);
                _cellvalueChanged = false;
            }
        }

        /// <summary>
        /// Default for a DataTable column type: the underlying type's zero for Nullable&lt;T&gt;,
        /// an empty string for string, otherwise a new instance of the type. A null type reaches
        /// the last line.
        /// </summary>
        private static object DefaultValue(Type maybeNullable)
        {
            // Example: int? gives 0 and bool? gives false.
            Type nonNullableType = Nullable.GetUnderlyingType(maybeNullable);
            if (nonNullableType != null)
            {
                return Activator.CreateInstance(nonNullableType);
            }

            if (maybeNullable != null && maybeNullable == typeof(string))
            {
                return string.Empty;
            }

            // Example: DateTime gives DateTime.MinValue. A type without a parameterless
            // constructor, or a null type, makes Activator throw, and the callers' catch blocks
            // log it.
            return Activator.CreateInstance(maybeNullable);
        }

        /// <summary>
        /// Runs the value-changed pipeline: guards, refill of null values, combo commit,
        /// validation, then at most one callback. currentValue is passed to validation as the
        /// previous value and is null when omitted.
        /// </summary>
        private void DoCellValueChanged(DataGridViewCellEventArgs e, object currentValue = null)
        {
            try
            {
                if (_loadingDataSource)
                {
                    return;
                }

                if (_Lock)
                {
                    return;
                }

                if (_columns == null)
                {
                    return;
                }

                if (e.RowIndex == -1)
                {
                    return;
                }

                if (e.ColumnIndex == -1)
                {
                    return;
                }

                // All guards return silently, so events during binding, under Lock or on headers
                // do nothing.
                if (Rows[e.RowIndex].Cells[e.ColumnIndex] == null)
                {
                    return;
                }

                Logger.Trace("AdvancedDataGridView_CellValueChanged - begin");

                var rows = Rows[e.RowIndex];
                AdvancedDataGridViewColumnDropDown column = null;
                AdvancedDataGridViewCellEventArgs ev = null;
                Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = null;

                bool validColValue = true;
                string columnName = Columns[e.ColumnIndex].Name;

                if (_rows != null)
                {
                    // The DataTable row at the grid row index.
                    var dr = _rows.Rows[e.RowIndex];
                    if (dr != null)
                    {
                        // A cell cleared to DBNull is refilled with the column's default value, or
                        // the type default from DefaultValue(), before validation, so handlers
                        // never see a null here.
                        if (dr.IsNull(columnName))
                        {
                            var colType = _rows.Columns[columnName].DataType;
                            if (Columns[e.ColumnIndex].DefaultValue != null)
                            {
                                // Columns here is the definition list. Example: a definition
                                // default of "0" on an int column stores 0.
                                dr[columnName] = Convert.ChangeType(Columns[e.ColumnIndex].DefaultValue, colType);
                            }
                            else
                            {
                                dr[columnName] = DefaultValue(colType);
                            }
                        }

                        // Drop-down columns use mpDataGridViewComboBoxCell as their cell template
                        // (see InitColumnHeaders).
                        var combo = Rows[e.RowIndex].Cells[e.ColumnIndex] as mpDataGridViewComboBoxCell;
                        if (combo != null)
                        {
                            if (combo.IsInEditMode)
                            {
                                // EndEdit first so the cell Value holds the new selection before
                                // it is converted and written to the DataRow.
                                EndEdit();
                                var colType = _rows.Columns[columnName].DataType;
                                dr[columnName] = Convert.ChangeType(Rows[e.RowIndex].Cells[e.ColumnIndex].Value, colType);

                                // AcceptChanges followed by SetModified leaves the row in the
                                // Modified state with the combo value as its current value and no
                                // separate pending version.
                                dr.AcceptChanges();
                                dr.SetModified();
                            }
                        }

                        // Validation both decides whether handlers run and stores the error text
                        // on the DataRow; an invalid value stops the change from being reported.
                        validColValue = ValidateValue(e.RowIndex, e.ColumnIndex, currentValue);
                    }
                }

                // A value rejected by CellValidating calls no callback.
                if (!validColValue)
                {
                    return;
                }

                DataGridViewComboBoxCell currentComboCell = Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;
                if (currentComboCell != null)
                {
                    if (currentComboCell.Value != null)
                    {
                        if (e.ColumnIndex >= 0 && e.ColumnIndex < _columns.Count)
                        {
                            // Drop-down cells are expected to belong to drop-down definitions; the
                            // cast throws otherwise and the catch logs it.
                            column = (AdvancedDataGridViewColumnDropDown)_columns[e.ColumnIndex];
                        }

                        if (column != null)
                        {
                            if (column != null)
                            {
                                ev = new AdvancedDataGridViewCellEventArgs(e.RowIndex, e.ColumnIndex, currentComboCell.Value);
                                // A drop-down's own OnSelectedIndexChanged takes priority over the
                                // grid-wide OnCellValueChanged; only one of them is invoked.
                                if (column.OnSelectedIndexChanged != null)
                                {
                                    cellEvent = column.OnSelectedIndexChanged;
                                }
                                else if (_onCellValueChanged != null)
                                {
                                    cellEvent = _onCellValueChanged;
                                }
                            }
                        }
                        // The grid is repainted after a drop-down change even when no callback is
                        // set.
                        Invalidate();
                    }
                }
                else
                {
                    // Non-combo cells report only to the grid-wide callback.
                    if (_onCellValueChanged != null)
                    {
                        ev = new AdvancedDataGridViewCellEventArgs(e.RowIndex, e.ColumnIndex, Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                        cellEvent = _onCellValueChanged;
                    }
                }

                // The callback's bool result is ignored here.
                if (cellEvent != null && ev != null)
                {
                    cellEvent(ev, this);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Logger.Trace("AdvancedDataGridView_CellValueChanged - end");
            }
        }

        /// <summary>
        /// Read by RowPostPaint; a name that is not a column of the bound table makes the DataRow
        /// lookup there throw.
        /// </summary>
        public string UseRowHeaderDataBinding
        {
            get
            { return _useRowHeaderDataBinding; }
            set
            { _useRowHeaderDataBinding = value; }
        }

        /// <summary>
        /// Labels by row index; missing or empty entries fall back to the bound value or the row
        /// number.
        /// </summary>
        public List<string> UseRowHeaders
        {
            get
            { return _useRowHeaders; }
            set
            { _useRowHeaders = value; }
        }

        /// <summary>
        /// Runs the column's CellValidating for the cell's value, then stores or clears the row's
        /// column error. Check box values are converted to the table's type first. A null cell
        /// value is neither validated nor has its error changed.
        /// </summary>
        private bool ValidateValue(int rowIndex, int columnIndex, object currentValue)
        {
            bool validColValue = true;
            if (_columns == null || _rows == null)
            {
                return validColValue;
            }

            if (rowIndex == -1)
            {
                return validColValue;
            }

            if (columnIndex == -1)
            {
                return validColValue;
            }

            if (Rows[rowIndex].Cells[columnIndex] == null)
            {
                return validColValue;
            }

            // The DataTable row at the grid row index.
            var row = _rows.Rows[rowIndex];
            if (row == null)
            {
                return validColValue;
            }

            // The value comes from the grid cell, not from the DataRow.
            object columnValue = Rows[rowIndex].Cells[columnIndex].Value;
            string columnName = Columns[columnIndex].Name;

            var check = Rows[rowIndex].Cells[columnIndex] as DataGridViewCheckBoxCell;
            if (check != null)
            {
                // Example: a check box's formatted value true is converted to the table's type,
                // such as bool, so the validator sees the stored type rather than the display
                // form.
                var colType = _rows.Columns[columnName].DataType;
                if (check.IsInEditMode)
                {
                    columnValue = Convert.ChangeType(Rows[rowIndex].Cells[columnIndex].EditedFormattedValue, colType);
                }
                else
                {
                    columnValue = Convert.ChangeType(Rows[rowIndex].Cells[columnIndex].FormattedValue, colType);
                }
            }

            if (columnValue != null)
            {
                AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(rowIndex, columnIndex, columnValue, Rows[rowIndex].Cells[columnIndex], null, currentValue);
                // Columns here is the definition list. Without CellValidating the value counts as
                // valid and any existing error on this column is cleared.
                if (Columns[columnIndex].CellValidating != null)
                {
                    validColValue = Columns[columnIndex].CellValidating.Invoke(ev, this);
                }

                UpdateErrorStatus(row, columnName, ev, validColValue);
            }

            return validColValue;
        }

        /// <summary>
        /// Only callers set this; while true, assignments to Columns are ignored until Clear resets
        /// it.
        /// </summary>
        public bool isInitialized
        {
            get { return _isInitialized; }
            set { _isInitialized = value; }
        }

        /// <summary>
        /// Sets the control's name and a default size inside a layout suspension.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // AdvancedDataGridView
            // 
            this.Name = "AdvancedDataGridView";
            this.Size = new System.Drawing.Size(382, 293);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Calls nest: only the first Suspend stops redrawing and only the matching last Resume
        /// restarts it and repaints. Every Suspend needs exactly one Resume.
        /// </summary>
        public void SuspendDrawing()
        {
            // Example: Suspend, Suspend, Resume leaves the counter at 1 with drawing still off;
            // the second Resume brings it to 0, turns drawing back on and refreshes.
            if (suspendCounter == 0)
            {
                NativeMethods.SendMessage(Handle, WM_SETREDRAW, 0, 0);
            }

            suspendCounter++;
        }

        public void ResumeDrawing()
        {
            // Reading Handle inside these methods creates the window handle if the control does
            // not have one yet.
            suspendCounter--;

            if (suspendCounter == 0)
            {
                NativeMethods.SendMessage(Handle, WM_SETREDRAW, 1, 0);
                Refresh();
            }
        }

        /// <summary>
        /// Having any handler stops DataGridView from showing its default error dialog; the empty
        /// body means data errors are silently dropped.
        /// </summary>
        private void AdvancedDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Shows the copy/paste menu on a right click. Columns with their own CellMouseDown or
        /// CellMouseUp suppress it, and columns with CellControlKeyDown get the menu with fill
        /// options.
        /// </summary>
        private void AdvancedDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right clicks are handled; left-click selection is left to the base class.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (_showFloatingMenu)
            {
                var menuShow = true;
                var advancedMode = false;
                var floatingMenu = _floatingMenuStandard;

                var rowIndex = -1;
                var columnIndex = -1;

                // Cursor.Position is in screen coordinates and is converted for HitTest.
                var e1 = this.PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
                var hitTestInfo = this.HitTest(e1.X, e1.Y);
                if (hitTestInfo != null)
                {
                    rowIndex = hitTestInfo.RowIndex;
                    columnIndex = hitTestInfo.ColumnIndex;

                    var currentColIndex = columnIndex;
                    AdvancedDataGridViewColumn column = null;
                    if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                    {
                        column = _columns[currentColIndex];
                    }

                    // Columns with their own CellMouseDown or CellMouseUp callbacks show no menu;
                    // CellControlKeyDown switches to the advanced menu.
                    if (column != null)
                    {
                        if (column.CellMouseDown != null)
                        {
                            menuShow = false;
                        }

                        if (column.CellMouseUp != null)
                        {
                            menuShow = false;
                        }

                        if (column.CellControlKeyDown != null)
                        {
                            advancedMode = true;
                        }
                    }
                }

                if (menuShow)
                {
                    if (advancedMode)
                    {
                        floatingMenu = _floatingMenuAdvanced;
                        // A header click drops any saved selection so the whole-column selection
                        // below runs.
                        if (rowIndex == -1 && columnIndex != -1)
                        {
                            _currentSelectedRows = null;
                        }

                        // A right click on an advanced column's header selects the whole column
                        // and makes its first cell current.
                        if (_currentSelectedRows == null && rowIndex == -1 && columnIndex != -1)
                        {
                            rowIndex = 0;
                            CurrentCell = this[columnIndex, rowIndex];

                            // The loop runs over the DataTable row count, so every grid row with a
                            // matching table row gets its cell in this column selected.
                            for (int i = 0; i < _rows.Rows.Count; i++)
                            {
                                Rows[i].Cells[columnIndex].Selected = true;
                            }
                        }
                    }

                    // Example: saved rows [1, 3] for column 4 select cells (1, 4) and (3, 4),
                    // leaving rowIndex at 3 for the menu.
                    if (_currentSelectedRows != null && _currentSelectedRows.Count() > 0 && _currentSelectedCol != -1)
                    {
                        for (int i = 0; i < _currentSelectedRows.Count(); i++)
                        {
                            rowIndex = _currentSelectedRows[i];
                            Rows[rowIndex].Cells[_currentSelectedCol].Selected = true;
                        }
                    }

                    // The menu records the target cell so _floatingMenu_ItemClicked can act on it
                    // after the click.
                    floatingMenu.rowIndex = rowIndex;
                    floatingMenu.columnIndex = columnIndex;
                    floatingMenu.Show(this, PointToClient(Cursor.Position));

                    // The saved selection is applied again after showing the menu and then
                    // discarded, so it is used for one menu only.
                    if (_currentSelectedRows != null && _currentSelectedRows.Count() > 0)
                    {
                        if (_currentSelectedCol != -1)
                        {
                            for (int i = 0; i < _currentSelectedRows.Count(); i++)
                            {
                                rowIndex = _currentSelectedRows[i];
                                Rows[rowIndex].Cells[_currentSelectedCol].Selected = true;
                            }
                        }

                        _currentSelectedCol = -1;
                        _currentSelectedRows = null;
                    }
                }
            }
            else
            {
                if (_onCellRightClick != null)
                {
                    // With the menu disabled, the current cell, not the clicked cell, is reported
                    // to the grid-wide callback.
                    int currentRowIndex = CurrentCell.RowIndex;
                    int currentColIndex = CurrentCell.ColumnIndex;
                    AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex, Rows[currentRowIndex].Cells[currentColIndex].Value, null, e);
                    _onCellRightClick(ev, this);
                }
            }
        }

        /// <summary>
        /// Double-click lets the column's CellDoubleClick supply a new value (ev.Value), writes it
        /// through the editor as text, commits it and validates it. Lock is held meanwhile so the
        /// value-changed handlers stay quiet.
        /// </summary>
        private void AdvancedDataGridView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicks while whole rows are selected are ignored.
            if (SelectedRows.Count > 0)
            {
                return;
            }

            var currentRowIndex = CurrentCell?.RowIndex ?? -1;
            var currentColIndex = CurrentCell?.ColumnIndex ?? -1;

            if (currentRowIndex == -1)
            {
                return;
            }

            if (currentColIndex == -1)
            {
                return;
            }

            if (Rows[currentRowIndex].Cells[currentColIndex] == null)
            {
                return;
            }

            try
            {
                Logger.Info("AdvancedDataGridView_MouseDoubleClick - begin");
                // Lock keeps EditingControlShowing, CellContentClick, DoCellValueChanged, CellBox
                // and the DataSource setter inactive while the value is replaced.
                _Lock = true;
                var row = Rows[currentRowIndex];
                var cell = Rows[currentRowIndex].Cells[currentColIndex];
                // EditedFormattedValue includes text still pending in an editor.
                object value = cell.EditedFormattedValue;

                AdvancedDataGridViewColumn column = null;
                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    column = _columns[currentColIndex];
                }

                AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex, value, cell);

                if (column != null)
                {
                    if (column != null && column.CellDoubleClick != null)
                    {
                        // The cell is put in edit mode before the callback runs.
                        BeginEdit(false);

                        column.CellDoubleClick(ev, this);

                        // The callback may replace ev.Value. Example: setting it to 5 writes "5";
                        // a null value is written as an empty string by Convert.ToString.
                        value = ev.Value;
                        if (value != null)
                        {
                            value = Convert.ToString(value);
                        }

                        var valueCell = this[currentColIndex, currentRowIndex];

                        if (!cell.IsInEditMode)
                        {
                            BeginEdit(false);
                        }

                        if (cell.IsInEditMode)
                        {
                            cell.Value = Convert.ToString(value);
                            // Both the cell and the editor text are set, so EndEdit commits the
                            // new text rather than the old editor contents.
                            EditingControl.Text = Convert.ToString(value);
                        }

                        EndEdit();
                        // UpdateCellValue makes the grid repaint the cell with its new value.
                        UpdateCellValue(currentColIndex, currentRowIndex);
                        // Validation stores or clears the row error; its result is not used here.
                        ValidateValue(currentRowIndex, currentColIndex, value);
                    }
                }
                Logger.Info("AdvancedDataGridView_MouseDoubleClick - end");
                // Lock is cleared on both the normal and the error path; the early returns above
                // come before it is set.
                _Lock = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                _Lock = false;
            }
        }

        /// <summary>
        /// Called by DoCellValueChanged for non-combo cells, and for drop-down cells whose
        /// definition has no OnSelectedIndexChanged.
        /// </summary>
        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> OnCellValueChanged
        {
            get { return _onCellValueChanged; }
            set { _onCellValueChanged = value; }
        }

        /// <summary>
        /// Called for every mouse down on a body cell, except after a right click on a column with
        /// its own CellMouseDown.
        /// </summary>
        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> OnCellMouseDown
        {
            get { return _onCellMouseDown; }
            set { _onCellMouseDown = value; }
        }

        /// <summary>
        /// Called only when ShowFloatingMenu is false.
        /// </summary>
        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> OnCellRightClick
        {
            get { return _onCellRightClick; }
            set { _onCellRightClick = value; }
        }

        /// <summary>
        /// Assigning DataSource clears this in its finally block unless the assignment was ignored
        /// because Lock was already set.
        /// </summary>
        public bool Lock
        {
            get { return _Lock; }
            set { _Lock = value; }
        }

        /// <summary>
        /// True when any DataRow carries an error set by validation.
        /// </summary>
        public bool isInvalidValues()
        {
            if (_rows == null)
            {
                return false;
            }

            // DataTable.HasErrors is true while any row has a row or column error, such as those
            // set by UpdateErrorStatus.
            if (_rows.HasErrors)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the column's ordinal in the DataTable, which need not equal the grid column
        /// index; throws when the name is missing.
        /// </summary>
        private int GetColumnIndex(DataRow source, string columnName)
        {
            DataColumn column = source.Table.Columns[columnName];
            if (column != null)
            {
                return column.Ordinal;
            }

            throw new Exception(string.Format("The column '{0}' was not found in this table", columnName));
        }

        /// <summary>
        /// Sets the row's column error to the handler's description, or "Invalid value!" by
        /// default; a valid value clears it with an empty string.
        /// </summary>
        private void UpdateErrorStatus(DataRow row, string columnName, AdvancedDataGridViewCellEventArgs cellEventArgs, bool validColValue)
        {
            try
            {
                if (string.IsNullOrEmpty(columnName))
                {
                    return;
                }

                // Throws for a name the table does not have; the catch below logs it and the error
                // is left unchanged.
                int colIndex = GetColumnIndex(row, columnName);
                if (!validColValue)
                {
                    string description = "Invalid value!";
                    if (!string.IsNullOrEmpty(cellEventArgs.ErrorDescription))
                    {
                        description = cellEventArgs.ErrorDescription;
                    }

                    row.SetColumnError(colIndex, description);
                }
                else
                {
                    // An empty string clears the column error, so once no errors remain
                    // DataTable.HasErrors turns false.
                    row.SetColumnError(colIndex, "");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Replaces the base DataSource: the getter returns the stored DataTable, not the base
        /// binding, and the setter accepts only a DataTable (any other type throws on the cast and
        /// is logged). A null table changes nothing. While Lock is set the assignment is ignored.
        /// </summary>
        public new object DataSource
        {
            get { return _rows; }
            set
            {
                if (_Lock)
                {
                    return;
                }

                // With no grid columns yet, the lock is raised for the duration of the load so
                // that CellBox, DoCellValueChanged and the editing handlers ignore events fired by
                // the rebind. The finally block always clears it, even when it was set by the
                // caller beforehand.
                if (base.Columns.Count <= 0)
                {
                    _Lock = true;
                }

                try
                {
                    _loadingDataSource = true;
                    // Any type other than DataTable throws here and the catch logs it.
                    DataTable dt = (DataTable)value;
                    if (dt != null)
                    {
                        // _rows is set before binding so handlers fired during the rebind already
                        // see the new table.
                        _rows = dt;
                        // The base binding is dropped and rows cleared before the new table is
                        // attached, so no row of the old table stays bound to a column of the new
                        // one.
                        base.DataSource = null;

                        Rows.Clear();

                        SuspendLayout();
                        // Auto-sizing and headers are switched off while binding and restored
                        // afterwards, so the grid does not measure every cell during the load;
                        // FastAutoSizeColumns then sets the widths once.
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
                        ColumnHeadersVisible = false;

                        // The grid columns bind to table columns of the same name through the
                        // DataPropertyName set in InitColumnHeaders.
                        base.DataSource = value;

                        ColumnHeadersVisible = true;
                        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                        // Reads the new table back through the DataSource getter.
                        FastAutoSizeColumns();

                        ResumeLayout();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                finally
                {
                    // Both flags are reset here whatever happened above; any earlier early return
                    // leaves Lock untouched.
                    _loadingDataSource = false;
                    _Lock = false;
                }
            }
        }

        /// <summary>
        /// Sizes each visible bound column: a column with width -1 is measured from its longest
        /// value or its name, whichever is longer. The result is never smaller than the header
        /// cell's width.
        /// </summary>
        public void FastAutoSizeColumns()
        {
            try
            {
                // The DataSource getter returns the stored DataTable.
                DataTable dt = (DataTable)DataSource;
                if (dt == null)
                {
                    return;
                }

                if (Columns == null)
                {
                    return;
                }

                using (var graphics = CreateGraphics())
                {
                    for (var i = 0; i < dt.Columns.Count; i++)
                    {
                        var col = dt.Columns[i];
                        // Columns here is the definition list, so only table columns with a
                        // definition of the same name that is visible are sized.
                        if(Columns.Contains(col.ColumnName) && IsColVisible(col.ColumnName))
                        {
                            float width = Columns[col.ColumnName].Width;
                            // The width read here is the definition's Width; -1 asks for
                            // measurement.
                            if (width == -1)
                            {
                                // The longest value is chosen by character count, not by rendered
                                // width. Example: "iiii" wins over "WWW".
                                var values = dt.AsEnumerable().Where(r => r.Field<object>(i) != null).Select(r => r.Field<object>(i).ToString()).ToArray();
                                values = values.OrderBy(x => x.Length).ToArray();
                                var maxString = "";
                                if (values.Count() > 0)
                                {
                                    maxString = values.Last();
                                }
                                if (maxString.Length < col.ColumnName.Length)
                                {
                                    maxString = col.ColumnName;
                                }

                                width = graphics.MeasureString(maxString, Font).Width;
                            }

                            var currentIndex = Columns.IndexOf(col.ColumnName);

                            if (currentIndex != -1)
                            {
                                // Example: a measured width of 57.8 with a header cell 80 wide
                                // gives 80; 120.4 gives 120.
                                if (width > base.Columns[currentIndex].HeaderCell.Size.Width)
                                {
                                    base.Columns[currentIndex].Width = (int)width;
                                }
                                else
                                {
                                    base.Columns[currentIndex].Width = base.Columns[currentIndex].HeaderCell.Size.Width;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the cell only if the grid is unlocked, configured and both indexes are in range;
        /// otherwise null.
        /// </summary>
        public DataGridViewCell CellBox(int rowIndex, int colIndex)
        {
            // Returns null while Lock is held, even for valid indexes.
            if (_Lock)
            {
                return null;
            }

            if (_columns == null)
            {
                return null;
            }

            if (rowIndex < 0 || colIndex < 0)
            {
                return null;
            }

            if (rowIndex >= Rows.Count)
            {
                return null;
            }

            if (colIndex >= Rows[rowIndex].Cells.Count)
            {
                return null;
            }

            return Rows[rowIndex].Cells[colIndex];
        }

        /// <summary>
        /// Hides the base Columns. The setter is ignored once isInitialized is set; otherwise it
        /// rebuilds the grid columns from the definitions.
        /// </summary>
        public AdvancedDataGridViewColumns Columns
        {
            get
            {
                // Returns the definitions; the WinForms columns are reached through base.Columns.
                return _columns;
            }
            set
            {
                if (_isInitialized)
                {
                    return;
                }

                _columns = (AdvancedDataGridViewColumns)value;
                // Rebuilds the grid settings and every grid column from the new definitions.
                ConfigureDataGridView();
            }
        }

        /// <summary>
        /// Unbinds, removes all rows and grid columns and resets isInitialized so Columns can be
        /// set again; _columns and _rows keep their references.
        /// </summary>
        public void Clear()
        {
            try
            {
                base.DataSource = null;

                Rows.Clear();
                base.Columns.Clear();

                _isInitialized = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void ConfigureDataGridView()
        {
            DoubleBuffered = true;
            // Editing starts on a keystroke or F2, not on a single click.
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            AllowUserToAddRows = false; // With data already in the datagrid, no need for it
            AllowUserToDeleteRows = false; // Allow optionally
            AllowUserToResizeRows = false; // With data already in the datagrid, no need for it
            AllowUserToResizeColumns = true;
            BorderStyle = BorderStyle.None; // New style for the 2010 version
            ShowCellErrors = true;
            ShowRowErrors = true;
            ShowEditingIcon = true;
            // Without auto-generation only the columns built from definitions appear after
            // binding.
            AutoGenerateColumns = false;
            AutoSize = false;
            
            InitColumnHeaders();
        }

        /// <summary>
        /// Builds one grid column for each definition, choosing the cell type by column class.
        /// Unknown subclasses fall back to masked text. Each definition's Index is set to its
        /// position in the grid.
        /// </summary>
        private void InitColumnHeaders()
        {
            try
            {
                if (_columns == null)
                {
                    return;
                }

                // Existing grid columns are removed first so rebuilding does not duplicate them.
                base.Columns.Clear();
                DataGridViewColumn col = null;
                DataGridViewCell cell = null;

                foreach (AdvancedDataGridViewColumn myCol in Columns)
                {
                    col = null;
                    cell = null;

                    if (myCol is AdvancedDataGridViewColumnDropDown)
                    {
                        AdvancedDataGridViewColumnDropDown myDropDownCol = (AdvancedDataGridViewColumnDropDown)myCol;
                        col = new DataGridViewComboBoxColumn();

                        col.DefaultCellStyle.BackColor = Color.White;

                        cell = new mpDataGridViewComboBoxCell();

                        var cellCombo = (mpDataGridViewComboBoxCell)cell;
                        // The drop-down button is drawn only on the current cell.
                        cellCombo.DisplayStyleForCurrentCellOnly = true;
                        cellCombo.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                        // Values are strings, which is what the wheel and combo handlers compare
                        // and write.
                        cellCombo.ValueType = typeof(string);

                        // The item list is copied when the column is built;
                        // UpdateComboboxColumnList changes the grid column later but not the
                        // definition's Items.
                        cellCombo.Items.Clear();

                        if (cellCombo.Items != null)
                        {
                            foreach (string s in myDropDownCol.Items)
                            {
                                cellCombo.Items.Add(s);
                            }
                        }

                        // The definition's OnInitializeEditing is handed to the cell.
                        if (myDropDownCol.OnInitializeEditing != null)
                        {
                            cellCombo.OnInitializeEditing = myDropDownCol.OnInitializeEditing;
                        }
                    }
                    else if (myCol is AdvancedDataGridViewColumnCheck)
                    {
                        col = new DataGridViewCheckBoxColumn();
                        cell = new DataGridViewCheckBoxCell();
                    }
                    else if (myCol is AdvancedDataGridViewColumnFloat)
                    {
                        col = new DataGridViewColumn();
                        col.ValueType = typeof(float);
                        cell = new DataGridViewTextBoxCell();
                        cell.ValueType = col.ValueType;
                    }
                    else if (myCol is AdvancedDataGridViewColumnInteger)
                    {
                        col = new DataGridViewColumn();
                        col.ValueType = typeof(int);
                        cell = new DataGridViewTextBoxCell();
                        cell.ValueType = col.ValueType;
                    }
                    else if (myCol is AdvancedDataGridViewColumnDateTime)
                    {
                        col = new DataGridViewColumn();
                        col.ValueType = typeof(DateTime);
                        cell = new DataGridViewTextBoxCell();
                        cell.ValueType = col.ValueType;
                    }
                    else if (myCol != null)
                    {
                        col = new DataGridViewMaskedTextColumn();
                        col.ValueType = typeof(string);
                        cell = new DataGridViewMaskedTextCell();
                        cell.ValueType = col.ValueType;

                        // A mask is applied to both the cell template and the column only when the
                        // definition has one.
                        if (!string.IsNullOrEmpty(myCol.Mask))
                        {
                            ((DataGridViewMaskedTextCell)cell).Mask = myCol.Mask;
                            ((DataGridViewMaskedTextColumn)col).Mask = myCol.Mask;
                        }
                    }

                    // The default value is converted to the cell's value type; a failed conversion
                    // aborts the remaining columns through the catch.
                    if (myCol.DefaultValue != null)
                    {
                        if (cell.ValueType != null)
                        {
                            cell.Value = Convert.ChangeType(myCol.DefaultValue, cell.ValueType);
                        }
                    }

                    // The template is copied for each new row, so default value, value type and
                    // mask apply to every row.
                    col.CellTemplate = cell;
                    col.Name = myCol.Name;
                    col.HeaderText = myCol.HeaderText;
                    // The definition's Name is also the DataTable column name the grid column
                    // binds to.
                    col.DataPropertyName = myCol.Name;

                    col.ReadOnly = myCol.ReadOnly;
                    col.Visible = myCol.Visible;
                    col.AutoSizeMode = myCol.AutoSizeMode;
                    col.SortMode = myCol.SortMode;

                    // -1 keeps the WinForms default minimum width.
                    if (myCol.MinimumWidth != -1)
                    {
                        col.MinimumWidth = myCol.MinimumWidth;
                    }

                    // The definition keeps a reference to the grid column built for it.
                    myCol.Column = col;
                    if (myCol.Centered)
                    {
                        col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }
                    else
                    {
                        col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    }

                    // Header height is sized to fit header text.
                    ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

                    // A read-only column also changes the grid's ForeColor, so the last column
                    // added decides the grid-wide text colour.
                    if (col.ReadOnly)
                    {
                        ForeColor = SystemColors.GrayText;
                        col.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                        // Once any read-only column has been added, header visual styles stay off
                        // for the whole grid.
                        EnableHeadersVisualStyles = false;
                    }
                    else
                    {
                        ForeColor = SystemColors.ControlText;
                        col.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                    }

                    base.Columns.Add(col);
                    // Index is the position in base.Columns, which equals the definition's
                    // position because each definition adds exactly one column.
                    myCol.Index = base.Columns.Count - 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static bool IsControlDown()
        {
            // ModifierKeys reads the keyboard state at the moment of the call.
            return (ModifierKeys & Keys.Control) == Keys.Control;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the same reset as the Delete key.
            DeleteCellsIfNotInEditMode();
        }

        private void AdvancedDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Delete resets selected cells through DeleteCellsIfNotInEditMode.
                DeleteCellsIfNotInEditMode();
            }
        }

        /// <summary>
        /// Resets selected cells of an unedited grid to the column default, or to the type default
        /// if none. The current cell must not be null.
        /// </summary>
        private void DeleteCellsIfNotInEditMode()
        {
            try
            {
                if (_columns == null)
                {
                    return;
                }

                // A null current cell throws here and the catch logs it.
                if (!CurrentCell.IsInEditMode)
                {
                    foreach (DataGridViewCell c in SelectedCells)
                    {
                        if (c.RowIndex == -1)
                        {
                            continue;
                        }

                        if (c.ColumnIndex == -1)
                        {
                            continue;
                        }

                        if (Rows[c.RowIndex].Cells[c.ColumnIndex] == null)
                        {
                            continue;
                        }

                        // The definition's Name selects the DataTable column.
                        string columnName = Columns[c.ColumnIndex].Name;
                        var dr = _rows.Rows[c.RowIndex];
                        if (dr != null)
                        {
                            var colType = _rows.Columns[columnName].DataType;
                            if (Columns[c.ColumnIndex].DefaultValue != null)
                            {
                                // The reset is written to the DataRow, not to the grid cell, and
                                // read-only columns are not skipped here. Example: a default of
                                // "1" on an int column stores 1.
                                dr[columnName] = Convert.ChangeType(Columns[c.ColumnIndex].DefaultValue, colType);
                            }
                            else
                            {
                                dr[columnName] = DefaultValue(colType);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool retVal = false;
            bool canContinue = true;

            // 0x0100 is the key-down window message. The exact Control+Shift combination is not
            // forwarded to the base class.
            if (msg.Msg == 0x0100 && keyData == (Keys.Control | Keys.ShiftKey | Keys.LButton))
            {
                canContinue = false;
            }

            // Only key-down messages run the custom commands.
            if (canContinue && msg.Msg == 0x0100)
            {
                // With Control held the key is reported as handled even if no command matched.
                if (IsControlDown())
                {
                    retVal = true;
                }
                // Masking with KeyCode drops modifier bits, so Ctrl+C arrives as Keys.C. The
                // result decides whether the base class still sees the key.
                canContinue = doProcessCmdKey((keyData & Keys.KeyCode), false);

                // 46 is the Delete virtual key code; the key is reported as handled here.
                if (((int)keyData & 65535) == 46)
                {
                    retVal = true;
                }
            }

            if (canContinue)
            {
                // The base result replaces retVal whenever processing continues. Example: Ctrl+C
                // with no CellControlKeyDown copies, doProcessCmdKey returns true, and the base
                // result is returned.
                retVal = base.ProcessCmdKey(ref msg, keyData);
            }
            return retVal;
        }

        /// <summary>
        /// Sends the key to the current column's CellControlKeyUp. Returns false when that column
        /// has a handler, true otherwise; an exception, for example from a null current cell, is
        /// logged and true is returned.
        /// </summary>
        private bool doProcessCmdKeyUp(Keys key)
        {
            bool result = true;

            try
            {
                Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = null;
                AdvancedDataGridViewColumn column = null;

                var currentRowIndex = CurrentCell.RowIndex;
                var currentColIndex = CurrentCell.ColumnIndex;

                if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                {
                    column = _columns[currentColIndex];
                }

                if (column != null)
                {
                    cellEvent = column.CellControlKeyUp;
                }

                if (cellEvent != null)
                {
                    result = false;

                    if (currentRowIndex == -1)
                    {
                        return result;
                    }

                    if (currentColIndex == -1)
                    {
                        return result;
                    }

                    AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex, Rows[currentRowIndex].Cells[currentColIndex].Value, null)
                    {
                        ControlKey = key
                    };
                    cellEvent(ev, this);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Runs the clipboard and fill commands for Ctrl+key or a menu click, then hands the key to
        /// the column's CellControlKeyDown handler. The -2 defaults mean "use the current cell"; -1
        /// is already taken as the header index. The return value tells ProcessCmdKey whether the
        /// base class should still handle the key.
        /// </summary>
        private bool doProcessCmdKey(Keys key, bool fromFloatingMenu, int mouseRowIndex = -2, int mouseColumnIndex = -2)
        {
            bool result = true;

            try
            {
                // Without Control and without a menu click, only the Delete block below can act on
                // the key.
                if (IsControlDown() || fromFloatingMenu)
                {
                    switch (key)
                    {
                        case Keys.C:
                            CopyToClipboard();
                            break;

                        case Keys.V:
                            PasteClipboard();
                            break;

                        // Ctrl+D copies the top selected value down the selection (see FillDown).
                        case Keys.D:
                            FillDown();
                            break;
                    }

                    // After the command the key is also offered to the column's
                    // CellControlKeyDown, including C, V, D and any other key pressed with
                    // Control.
                    Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> cellEvent = null;
                    AdvancedDataGridViewColumn column = null;
                    if (CurrentCell != null)
                    {
                        var currentRowIndex = CurrentCell.RowIndex;
                        // -2 means the caller gave no cell, so the current cell's indexes are
                        // kept.
                        if (mouseRowIndex != -2)
                        {
                            currentRowIndex = mouseRowIndex;
                        }

                        var currentColIndex = CurrentCell.ColumnIndex;
                        if (mouseColumnIndex != -2)
                        {
                            currentColIndex = mouseColumnIndex;
                        }

                        if (currentColIndex >= 0 && currentColIndex < _columns.Count)
                        {
                            column = _columns[currentColIndex];
                        }

                        if (column != null)
                        {
                            cellEvent = column.CellControlKeyDown;
                        }

                        if (cellEvent != null)
                        {
                            if (currentRowIndex == -1)
                            {
                                return result;
                            }

                            if (currentColIndex == -1)
                            {
                                return result;
                            }

                            AdvancedDataGridViewCellEventArgs ev = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex, Rows[currentRowIndex].Cells[currentColIndex].Value, null)
                            {
                                ControlKey = key
                            };

                            // The selected rows of the target column are re-selected before the
                            // handler runs, so it sees the whole block the user chose. DoEvents
                            // lets the selection repaint first.
                            List<int> rows = GetSelectedRows(true);
                            if (rows.Count() > 0)
                            {
                                for (int i = 0; i < rows.Count(); i++)
                                {
                                    currentRowIndex = rows[i];
                                    Rows[currentRowIndex].Cells[currentColIndex].Selected = true;
                                }
                            }
                            Application.DoEvents();
                            // A handler returning true has consumed the key, so the base
                            // processing is skipped.
                            result = !cellEvent(ev, this);
                        }
                    }
                }

                // Delete resets selected cells to the column default unless a text, integer or
                // float cell is being edited, in which case the key is passed on so the editor
                // deletes characters instead. Drop-down columns are never reset here.
                if (key == Keys.Delete)
                {
                    // By default Delete is consumed here and never reaches the base class.
                    result = false;

                    // Every selected row is paired with every selected column. Example: rows [2,
                    // 3] and column [1] touch cells (2, 1) and (3, 1).
                    List<int> rows = GetSelectedRows(true);
                    List<int> columns = GetSelectedColumns(true);

                    foreach (int r in rows)
                    {
                        foreach (int c in columns)
                        {
                            int rIndex = r;
                            int cIndex = c;

                            if (rIndex >= 0 && cIndex >= 0 && cIndex < _columns.Count)
                            {
                                AdvancedDataGridViewColumn col = _columns[cIndex];
                                if (col != null && !col.ReadOnly)
                                {
                                    if (col is AdvancedDataGridViewColumnDropDown)
                                    {
                                        // Drop-down columns are never reset by Delete.
                                        result = false;
                                    }
                                    else
                                    {
                                        // Exact type comparison, so only plain, integer and float
                                        // definitions can hand Delete to an open editor; check box
                                        // and date columns are always reset.
                                        if (col.GetType() == typeof(AdvancedDataGridViewColumn) ||
                                            col.GetType() == typeof(AdvancedDataGridViewColumnInteger) ||
                                            col.GetType() == typeof(AdvancedDataGridViewColumnFloat))
                                        {
                                            if (CurrentCell != null)
                                            {
                                                if (IsCurrentCellInEditMode)
                                                {
                                                    result = true;
                                                }
                                            }
                                        }

                                        if (!result)
                                        {
                                            if (col.DefaultValue != null)
                                            {
                                                // The default is written to the grid cell, unlike
                                                // DeleteCellsIfNotInEditMode, which writes to the
                                                // DataRow; definitions without a default leave the
                                                // cell unchanged.
                                                Rows[rIndex].Cells[cIndex].Value = col.DefaultValue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Distinct row indexes of the selected cells, sorted ascending, optionally with the
        /// current cell's row. If the header index -1 is among them the whole list is emptied, so a
        /// header selection counts as nothing. Example: cells in rows 4, 2, 4 give [2, 4].
        /// </summary>
        private List<int> GetSelectedRows(bool addCurrentRow = true)
        {
            List<int> rows = new List<int>();

            try
            {
                foreach (DataGridViewCell c in SelectedCells)
                {
                    if (!rows.Contains(c.RowIndex))
                    {
                        rows.Add(c.RowIndex);
                    }
                }

                // Callers pass false to get only the selected cells.
                if (addCurrentRow)
                {
                    var c = CurrentCell;
                    if (c != null)
                    {
                        if (!rows.Contains(c.RowIndex))
                        {
                            rows.Add(c.RowIndex);
                        }
                    }
                }

                if (rows.Count > 0)
                {
                    // Sorting puts any -1 header index first, so one check is enough.
                    rows.Sort();
                    if (rows[0] == -1)
                    {
                        rows.Clear();
                        return rows;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return rows;
        }

        /// <summary>
        /// Same rule as GetSelectedRows, applied to column indexes.
        /// </summary>
        private List<int> GetSelectedColumns(bool addCurrentColumn = true)
        {
            List<int> columns = new List<int>();

            try
            {
                foreach (DataGridViewCell c in SelectedCells)
                {
                    if (!columns.Contains(c.ColumnIndex))
                    {
                        columns.Add(c.ColumnIndex);
                    }
                }

                if (addCurrentColumn)
                {
                    var c = CurrentCell;
                    if (c != null)
                    {
                        if (!columns.Contains(c.ColumnIndex))
                        {
                            columns.Add(c.ColumnIndex);
                        }
                    }
                }

                if (columns.Count > 0)
                {
                    columns.Sort();
                    if (columns[0] == -1)
                    {
                        columns.Clear();
                        return columns;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return columns;
        }

        /// <summary>
        /// A single selected cell copies its raw text, or the editor text while editing, instead of
        /// the base tab-separated form. Empty editor text leaves the object without text.
        /// </summary>
        public override DataObject GetClipboardContent()
        {
            // Several selected cells use the base tab-separated format.
            if (SelectedCells.Count == 1)
            {
                DataObject dataObject = new DataObject();
                if (CurrentCell.IsInEditMode)
                {
                    if (EditingControl != null)
                    {
                        string clipboardContent = EditingControl.Text;

                        if (!string.IsNullOrEmpty(clipboardContent))
                        {
                            dataObject.SetText(clipboardContent);
                        }
                    }
                    else
                    {
                        dataObject.SetText(CurrentCell.Value.ToString());
                    }
                }
                else
                {
                    dataObject.SetText(CurrentCell.Value.ToString());
                }
                return dataObject;
            }
            else
            {
                return base.GetClipboardContent();
            }
        }

        /// <summary>
        /// The row header shows, in rising priority, the row number (1-based), the bound column
        /// value and the UseRowHeaders entry. The header is widened to the text plus 40 pixels but
        /// never narrowed.
        /// </summary>
        private void AdvancedDataGridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (RowHeadersVisible == false)
            {
                return;
            }

            System.Windows.Forms.DataGridView dgv = (System.Windows.Forms.DataGridView)sender;
            string rowLabel = string.Empty;

            // The bound value comes from the DataTable row at the same index.
            if (!string.IsNullOrEmpty(_useRowHeaderDataBinding))
            {
                var dt = (DataTable)DataSource;
                if (e.RowIndex >= 0 && e.RowIndex < dt.Rows.Count)
                {
                    var tmpLabel = dt.Rows[e.RowIndex][_useRowHeaderDataBinding];
                    if (tmpLabel != null)
                    {
                        rowLabel = Convert.ToString(tmpLabel);
                    }
                }
            }

            if (e.RowIndex >= 0 && e.RowIndex < _useRowHeaders.Count)
            {
                var tmpRowLabel = _useRowHeaders[e.RowIndex];
                if (!string.IsNullOrEmpty(tmpRowLabel))
                {
                    rowLabel = tmpRowLabel;
                }
            }

            if (string.IsNullOrEmpty(rowLabel))
            {
                rowLabel = (e.RowIndex + 1).ToString();
            }

            StringFormat stringFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            // Example: a label measuring 30 pixels makes the header at least 70 pixels wide.
            Size textSize = TextRenderer.MeasureText(rowLabel, Font);

            if (dgv.RowHeadersWidth < (textSize.Width + 40))
            {
                dgv.RowHeadersWidth = textSize.Width + 40;
            }

            // The label is centred in the full header width and row height.
            var rectangle = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, dgv.RowHeadersWidth, e.RowBounds.Height);
            e.Graphics.DrawString(rowLabel, Font, SystemBrushes.ControlText, rectangle, stringFormat);
        }

        private void CopyToClipboard()
        {
            try
            {
                // Uses the GetClipboardContent override, so a single cell copies its plain text.
                DataObject o = GetClipboardContent();
                if (o != null)
                {
                    Clipboard.SetDataObject(o);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private static bool IsNumeric(Type type)
        {
            // Primitive numeric types only; decimal is not primitive in .NET, so decimal cells
            // skip the numeric cleanup in PasteClipboard.
            return type.IsPrimitive
                && type != typeof(char)
                && type != typeof(bool)
                && type != typeof(IntPtr)
                && type != typeof(UIntPtr);
        }

        /// <summary>
        /// Pastes tab-separated clipboard text starting at the current cell, one clipboard line per
        /// grid row. Extra lines and columns past the grid edge are dropped. Example: two lines of
        /// three values at cell (5, 2) fill rows 5 and 6, columns 2 to 4.
        /// </summary>
        private void PasteClipboard()
        {
            if (_columns == null)
            {
                return;
            }

            try
            {
                // An empty clipboard gives an empty string and no lines.
                string cString = Clipboard.GetText();
                char[] RowSplitter = { '\n' };
                // Empty lines are removed by the split, so a trailing newline from a spreadsheet
                // copy adds no blank row.
                string[] rowsInClipboard = cString.Split(RowSplitter, StringSplitOptions.RemoveEmptyEntries);

                // A null current cell throws; the catch logs it and the finally block still
                // refreshes.
                int currentRowIndex = CurrentCell.RowIndex;
                int currentColIndex = CurrentCell.ColumnIndex;

                int iRowCount = rowsInClipboard.Count();
                // At most as many clipboard lines as the grid has rows are read.
                if (iRowCount > RowCount)
                {
                    iRowCount = RowCount;
                }

                // The edit is ended first so that a pasted value is not overwritten by text still
                // in the editor.
                EndEdit();
                var currentCell = this.CurrentCell;
                // The DataSource getter returns the bound DataTable, which is written directly.
                DataTable dt = (DataTable)this.DataSource;

                for (int i = 0; i < iRowCount; i++)
                {
                    string sRow = rowsInClipboard[i];
                    if (currentRowIndex >= RowCount)
                    {
                        break;
                    }
                    else if (sRow.Length <= 0)
                    {
                        break;
                    }

                    var theRow = dt.Rows[currentRowIndex];

                    // "\r" is removed so CRLF lines split cleanly. Example: "a\tb\r" gives the
                    // fields "a" and "b".
                    string[] cRow = sRow.Replace("\r", string.Empty).Trim().Split('\t');
                    for (int y = 0; y < cRow.GetLength(0); y++)
                    {
                        // Prevents the cursor from wrapping, which would cause the data to wrap as well.
                        if (currentColIndex + y >= ColumnCount)
                        {
                            break;
                        }

                        AdvancedDataGridViewColumn col = null;
                        if (currentColIndex + y >= 0 && currentColIndex + y < _columns.Count)
                        {
                            col = _columns[currentColIndex + y];
                        }

                        // Read-only, hidden or copy-protected columns are skipped, but their
                        // position still counts, so the columns after them stay aligned.
                        if (col != null && !col.ReadOnly && col.Visible && col.AllowCopyPaste)
                        {
                            // The grid cell's own ReadOnly flag is checked as well as the
                            // definition's.
                            if (!base[currentColIndex + y, currentRowIndex].ReadOnly)
                            {
                                var cell = Rows[currentRowIndex].Cells[currentColIndex + y];
                                Type cellType = null;

                                if (cell != null)
                                {
                                    cellType = cell.ValueType;
                                }

                                string cValue = cRow[y].ToString();

                                // For numeric cells, spaces are removed (thousands grouping) and
                                // the value is re-rendered through double in the current culture;
                                // text that does not parse is passed through unchanged.
                                if (cellType != null && IsNumeric(cellType))
                                {
                                    // Example: in a culture with ',' as separator, "1 234,5"
                                    // becomes "1234,5", parses to 1234.5 and is written as
                                    // "1234,5".
                                    cValue = cValue.Replace(" ", "");
                                    double controlValue = 0;

                                    if (double.TryParse(cValue, out controlValue))
                                    {
                                        cValue = controlValue.ToString();
                                    }
                                }

                                object value = cValue;
                                string columnName = Columns[currentColIndex + y].Name;
                                object currentValue = theRow[columnName];
                                bool validColValue = true;

                                // The validator gets the pasted text and the DataRow's previous
                                // value.
                                var cellEvent = new AdvancedDataGridViewCellEventArgs(currentRowIndex, currentColIndex + y, value, Rows[currentRowIndex].Cells[currentColIndex + y], null, currentValue);
                                if (Columns[currentColIndex + y].CellValidating != null)
                                {
                                    validColValue = Columns[currentColIndex + y].CellValidating.Invoke(cellEvent, this);
                                }

                                // Rejected values leave both the cell and its row error unchanged.
                                if (validColValue)
                                {
                                    object validValue = value;

                                    if (cell.IsInEditMode)
                                    {
                                        cell.Value = validValue;
                                    }

                                    theRow[columnName] = validValue;
                                    int colIndex = GetColumnIndex(theRow, columnName);
                                    // An accepted value clears any earlier error on this column.
                                    theRow.SetColumnError(colIndex, "");
                                }
                            }
                        }
                    }
                    currentRowIndex = currentRowIndex + 1;
                }
                // The selection is cleared after pasting.
                ClearSelection();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Refresh();
            }
        }

        /// <summary>
        /// Copies the top selected cell's value into every other selected row of each selected
        /// column. With only one row selected, the fill runs from that row to the last row.
        /// Example: row 3 of 10 selected fills rows 4 to 9.
        /// </summary>
        private void FillDown()
        {
            // FreeFlickerDrawingUpdate is disposed when the block ends, even on early return or
            // error.
            using (new FreeFlickerDrawingUpdate(this))
            {
                try
                {
                    var currentCell = this.CurrentCell;
                    // EndEdit commits pending editor text before the selection is read.
                    EndEdit();

                    List<int> rows = new List<int>();
                    List<int> columns = new List<int>();

                    foreach (DataGridViewCell c in SelectedCells)
                    {
                        if (!rows.Contains(c.RowIndex))
                        {
                            rows.Add(c.RowIndex);
                        }
                    }

                    if (currentCell != null)
                    {
                        if (!rows.Contains(currentCell.RowIndex))
                        {
                            rows.Add(currentCell.RowIndex);
                        }
                    }

                    rows.Sort();

                    foreach (DataGridViewCell c in SelectedCells)
                    {
                        if (!columns.Contains(c.ColumnIndex))
                        {
                            columns.Add(c.ColumnIndex);
                        }
                    }

                    if (currentCell != null)
                    {
                        if (!columns.Contains(currentCell.ColumnIndex))
                        {
                            columns.Add(currentCell.ColumnIndex);
                        }
                    }

                    columns.Sort();

                    // A header selection (index -1 sorts first) cancels the fill. With no
                    // selection and no current cell the lists are empty and the indexing throws,
                    // which is caught and logged.
                    if (rows[0] == -1 || columns[0] == -1)
                    {
                        return;
                    }

                    object sourceValue = null;

                    if (rows.Count() == 1)
                    {
                        int cur = rows[0];
                        // Example: row 8 of 10 adds only row 9; the last row adds nothing, so
                        // there is nothing to fill.
                        int total = RowCount - cur - 1;

                        for (int i = 0; i < total; i++)
                        {
                            cur = cur + 1;
                            rows.Add(cur);
                        }
                    }

                    DataTable dt = (DataTable)DataSource;

                    for (int y = 0; y < columns.Count(); y++)
                    {
                        int colIndex = columns[y];

                        // Columns whose definition does not allow fill-down are skipped.
                        if (Columns[colIndex].AllowFillDown)
                        {
                            for (int x = 0; x < rows.Count(); x++)
                            {
                                int rowIndex = rows[x];
                                // The DataTable row at the grid row index is written directly.
                                DataRow dr = dt.Rows[rowIndex];

                                // The first row in sorted order is the source; its edited value is
                                // used, so text still in the editor counts.
                                if (x == 0)
                                {
                                    sourceValue = Rows[rowIndex].Cells[colIndex].EditedFormattedValue;
                                }
                                else
                                {
                                    string columnName = Columns[colIndex].Name;
                                    object currentValue = null;

                                    // The previous value is passed to the validator only for the
                                    // current cell's column; other columns get null.
                                    if (currentCell.ColumnIndex == colIndex)
                                    {
                                        // Example: with the current cell in column 2, rows filled
                                        // in column 2 pass their old value and rows in column 4
                                        // pass null.
                                        currentValue = dr[columnName];
                                    }

                                    if (!this[colIndex, rowIndex].ReadOnly)
                                    {
                                        var cell = Rows[rowIndex].Cells[colIndex];
                                        bool validColValue = true;
                                        var cellEvent = new AdvancedDataGridViewCellEventArgs(rowIndex, colIndex, sourceValue, Rows[rowIndex].Cells[colIndex], null, currentValue);

                                        if (Columns[colIndex].CellValidating != null)
                                        {
                                            validColValue = Columns[colIndex].CellValidating.Invoke(cellEvent, this);
                                        }

                                        // Only values accepted by CellValidating are written, and
                                        // the row error is cleared for them. Rejected cells keep
                                        // both their value and their error.
                                        if (validColValue)
                                        {
                                            object value = sourceValue;
                                            if (cell.IsInEditMode)
                                            {
                                                cell.Value = value;
                                            }
                                            dr[columnName] = value;

                                            int colIndex2 = GetColumnIndex(dr, columnName);
                                            dr.SetColumnError(colIndex2, "");

                                            // CellFormating is called after the write with the
                                            // same arguments the validator saw.
                                            if (Columns[colIndex].CellFormating != null)
                                            {
                                                Columns[colIndex].CellFormating.Invoke(cellEvent, this);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                finally
                {
                    Refresh();
                }
            }
        }

        public bool IsColVisible(string id)
        {
            bool retVal = false;
            try
            {
                // A failing lookup is logged and gives false.
                retVal = Columns[id].Visible;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return retVal;
        }

        public bool SetColVisible(string id, bool visible)
        {
            bool retVal = false;
            try
            {
                var myCol = Columns[id];
                var col = base.Columns[id];

                // The grid column is changed first and its Visible is copied to the definition;
                // true only when both lookups succeed.
                col.Visible = visible;
                myCol.Visible = col.Visible;
                retVal = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return retVal;
        }

        public bool ShowFloatingMenu
        {
            // When false, right clicks go to OnCellRightClick instead of a menu.
            get
            {
                return _showFloatingMenu;
            }
            set
            {
                _showFloatingMenu = value;
            }
        }

        public bool UseExternalErrorToolTip
        {
            // When false, hovering shows no error tooltip and calls no column hover callback.
            get
            {
                return _useExternalErrorToolTip;
            }
            set
            {
                _useExternalErrorToolTip = value;
            }
        }

        /// <summary>
        /// Returns false for an empty name or an empty or null list, when no column matches, or
        /// when the match is not a combo column.
        /// </summary>
        public bool UpdateComboboxColumnList(string columnName, List<string> items, bool eraseList = true)
        {
            bool result = false;

            if (string.IsNullOrEmpty(columnName))
            {
                return result;
            }

            if (items == null)
            {
                return result;
            }

            if (items.Count <= 0)
            {
                return result;
            }

            try
            {
                // Names are matched case-insensitively and only the first match is changed.
                string comboName = columnName.ToLower();
                foreach (DataGridViewColumn c in base.Columns)
                {
                    if (c.Name.ToLower() == comboName)
                    {
                        DataGridViewComboBoxColumn combo = (DataGridViewComboBoxColumn)c;
                        if (eraseList)
                        {
                            combo.Items.Clear();
                        }
                        // Duplicates are skipped. Example: adding A and B to the list B, C with
                        // eraseList false gives B, C, A.
                        foreach (string item in items)
                        {
                            if (!combo.Items.Contains(item))
                            {
                                combo.Items.Add(item);
                            }
                        }
                        result = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Read-only here means a read-only cell that also has the grey text on light background
        /// style; a read-only flag alone does not count. Header indexes count as read-only.
        /// </summary>
        private bool IsReadonlyCell(int rowIndex, int columnIndex)
        {
            bool result = false;
            if (rowIndex == -1)
            {
                return true;
            }

            if (columnIndex == -1)
            {
                return true;
            }

            var cell = Rows[rowIndex].Cells[columnIndex];
            if (cell == null)
            {
                return true;
            }

            // Only the cell's own style is tested, not inherited styles. Example: a cell read-only
            // only through its column, with no grey style set on it, is not treated as read-only.
            if(cell.Style.ForeColor == SystemColors.GrayText
                && cell.Style.BackColor == SystemColors.ControlLight
                && cell.ReadOnly)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Laid out like the Win32 RECT, with fields in declaration order, and filled in screen
        /// coordinates by GetWindowRect.
        /// </summary>
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
