/*
 * Draws a grid of 20-pixel cells with 4-pixel gaps above a 20-pixel footer, highlights the
 * top-left block of cells up to the one under the mouse, and reports the chosen size. Resize lays
 * out the cell rectangles in _cCells. Mouse moves set the highlight flags and footer text, then
 * repaint. Paint renders everything into an off-screen bitmap and copies it over. A mouse-up on a
 * cell raises the selection handler and one on the footer raises the cancel handler; both of
 * these, and leaving the control, end in CloseTablePicker, which closes the command-bar window and
 * the parent form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace renveNia
{
    public class TableSizePickerViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// CloseTablePicker sends this to the command-bar window to ask it to close.
        /// </summary>
        private const int WM_CLOSE = 0x0010;

        /// <summary>
        /// CloseTablePicker closes this form after a pick, a cancel or the mouse leaving; when it
        /// is null, no form is closed.
        /// </summary>
        private System.Windows.Forms.Form _WndParent;
        /// <summary>
        /// While this is true, Paint draws the grid only if the fitted row and column counts equal
        /// MaxRows and MaxColumns.
        /// </summary>
        private bool _IsAcquisitionRunning;

        private System.ComponentModel.IContainer components = null;

        public delegate void TableSizePickerSelectionHandler(object sender, TableSizePickerEventArgs e);
        public delegate void TableSizePickerCancelHandler(object sender, TableSizePickerEventArgs e);

        /// <summary>
        /// These event fields hold the handlers. The TableSizePickerSelection and
        /// TableSizePickerCancel properties read and replace them whole, so assigning a property
        /// drops any handler added earlier with +=.
        /// </summary>
        public event TableSizePickerSelectionHandler _TableSizePickerSelection;
        public event TableSizePickerCancelHandler _TableSizePickerCancel;

        /// <summary>
        /// Holds each cell's pixel rectangle in control coordinates and whether the cell lies
        /// inside the current highlighted block.
        /// </summary>
        struct stCell
        {
            public Rectangle cPosition;
            public bool bHighlighted;
        }

        /// <summary>
        /// Indexed [row, column] from 0. Resize rebuilds it, and it stays null until the first
        /// resize that fits at least one cell.
        /// </summary>
        private stCell[,] _cCells;

        /// <summary>
        /// Raw window handle of the command bar; zero skips the WM_CLOSE message.
        /// </summary>
        private int _hWndCommandBar;

        /// <summary>
        /// Footer text for the current hover, such as "3x4 Chart"; an empty value shows the default
        /// prompt.
        /// </summary>
        private string _strSelection = string.Empty;

        /// <summary>
        /// Grid limits. The setters keep them positive, and SetBoundsCore sizes the control from
        /// them.
        /// </summary>
        private int _iMaxRows = 8;
        private int _iMaxColumns = 8;

        private int _Width = -1;
        private int _Height = -1;

        public TableSizePickerViewer()
        {
            InitializeComponent();

            // Make the solid pen line to be drawn.
            SetStyle(ControlStyles.ResizeRedraw, true);
            // ResizeRedraw repaints the whole control on resize. UserPaint with
            // AllPaintingInWmPaint routes all drawing through the Paint handler, and
            // OptimizedDoubleBuffer buffers it on screen.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Form WndParent
        {
            get
            {
                return _WndParent;
            }
            set
            {
                _WndParent = value;
            }
        }

        public int hWndCommandBar
        {
            get
            {
                return _hWndCommandBar;
            }
            set
            {
                _hWndCommandBar = value;
            }
        }

        private void TableSizePicker_Disposed(object sender, System.EventArgs e)
        {
        }

        public TableSizePickerSelectionHandler TableSizePickerSelection
        {
            get { return _TableSizePickerSelection; }
            set { _TableSizePickerSelection = value; }
        }
        public TableSizePickerCancelHandler TableSizePickerCancel
        {
            get { return _TableSizePickerCancel; }
            set { _TableSizePickerCancel = value; }
        }

        /// <summary>
        /// Replaces the bitmap passed by reference with a new one of the given size, fills it and
        /// returns a Graphics that draws on it; the caller owns and must dispose both. Any bitmap
        /// passed in is disposed first. For a zero or negative size nothing is created and null is
        /// returned, leaving cBitmap as it was.
        /// </summary>
        private System.Drawing.Graphics GetBitmapRenderer(int iWidth, int iHeight, System.Drawing.Color cBackColor, ref Bitmap cBitmap)
        {
            System.Drawing.Graphics cRenderer = null;
            System.Drawing.SolidBrush cBrush = null;

            if (0 < iWidth && 0 < iHeight)
            {
                if (null != cBitmap)
                {
                    cBitmap.Dispose();
                    cBitmap = null;
                }

                cBitmap = new Bitmap(iWidth, iHeight);
                if (null != cBitmap)
                {
                    cRenderer = System.Drawing.Graphics.FromImage(cBitmap);
                    if (null != cRenderer)
                    {
                        cRenderer.Clear(cBackColor);

                        // The white fill covers the whole bitmap, so the back-colour clear above
                        // does not show in the result.
                        cBrush = new SolidBrush(Color.White);
                        if (null != cBrush)
                        {
                            System.Drawing.Rectangle pBounds = new Rectangle(0, 0, iWidth, iHeight);
                            cRenderer.FillRectangle(cBrush, pBounds);
                        }
                    }
                }
            }

            if (null != cBrush)
            {
                cBrush.Dispose();
                cBrush = null;
            }

            return cRenderer;
        }

        /// <summary>
        /// Counts the whole rows that fit: one leading gap and the footer are removed, then each
        /// row takes a cell plus a gap. For height 216: (216 - 4 - 20) / 24 = 8. Integer division
        /// drops a partial row, and a result of zero means no grid.
        /// </summary>
        private int GetRowCount(int iHeight)
        {
            int iRows = 0;

            if (0 < iHeight)
            {
                iRows = (iHeight - GetCellSpacing() - GetTextAreaHeight()) / (GetCellSpacing() + GetCellSize());
            }

            return iRows;
        }

        /// <summary>
        /// Applies the same fit across the width, with no footer: for width 196, (196 - 4) / 24 =
        /// 8.
        /// </summary>
        private int GetColumnCount(int iWidth)
        {
            int iColumns = 0;

            if (0 < iWidth)
            {
                iColumns = (iWidth - GetCellSpacing()) / (GetCellSpacing() + GetCellSize());
            }

            return iColumns;
        }

        /// <summary>
        /// Cell edge, footer height and gap are fixed pixel values. GetRowCount, GetColumnCount,
        /// CalcWidth, CalcHeight and the cell loops in Resize and Paint all rely on these three
        /// values.
        /// </summary>
        private static int GetCellSize()
        {
            return 20;
        }

        private static int GetTextAreaHeight()
        {
            return 20;
        }

        private static int GetCellSpacing()
        {
            return 4;
        }

        /// <summary>
        /// Returns the hovered size, or "Insert Chart" when nothing is hovered.
        /// </summary>
        private string GetSelectingInfo()
        {
            if (string.IsNullOrEmpty(_strSelection)) return "Insert Chart";
            return _strSelection;
        }

        /// <summary>
        /// Rebuilds _cCells for however many cells fit the new size, all unhighlighted, so any
        /// hover is lost. Cell (i, j) sits at x = 4 + 24j, y = 4 + 24i, 20 by 20; for example, row
        /// 1, column 2 starts at (52, 28). If no cell fits, the previous array is kept.
        /// </summary>
        private void TableSizePicker_Resize(object sender, System.EventArgs e)
        {
            int iRows = 0;
            int iColumns = 0;

            int iTextHeight = GetTextAreaHeight();
            int iCellSpacing = GetCellSpacing();

            _Width = this.Width;
            _Height = this.Height;

            if (0 < _Width && 0 < _Height)
            {
                iRows = GetRowCount(_Height);
                iColumns = GetColumnCount(_Width);

                if (0 < iRows && 0 < iColumns)
                {
                    _cCells = new stCell[iRows, iColumns];

                    System.Drawing.Rectangle pCell = new Rectangle(GetCellSpacing(), GetCellSpacing(), GetCellSize(), GetCellSize());
                    for (int i = 0; i < iRows; i++)
                    {
                        for (int j = 0; j < iColumns; j++)
                        {
                            _cCells[i, j].bHighlighted = false;
                            _cCells[i, j].cPosition = pCell;

                            // Steps right by one cell plus one gap.
                            pCell.Offset(iCellSpacing + GetCellSize(), 0);
                        }

                        // Returns to the left margin and moves down one row.
                        pCell.X = iCellSpacing;
                        pCell.Y += iCellSpacing + GetCellSize();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the point lies in the footer strip, the bottom 20 pixels across the
        /// full width. A point with x or y of zero or less never counts, and a control no taller
        /// than the footer has no cancel area. With height 216 the strip covers y from 196 to 215.
        /// </summary>
        private bool IsOverCancelArea(int iCurrentX, int iCurrentY)
        {
            bool isOver = false;

            int width = this.Width;
            int height = this.Height;

            if (0 < iCurrentX && 0 < iCurrentY)
            {
                System.Drawing.Rectangle pCancel;

                int top = height - GetTextAreaHeight();
                if (0 < top)
                {
                    pCancel = new Rectangle(0, top, width, GetTextAreaHeight());
                    if (pCancel.Contains(iCurrentX, iCurrentY)) isOver = true;
                }
            }

            return isOver;
        }

        /// <summary>
        /// Finds the cell rectangle that contains the point and returns its 1-based row and column
        /// through the ref arguments. Points in gaps, margins or the footer return false and leave
        /// the arguments unchanged. Example: (30, 5) is inside row 0, column 1, giving row 1,
        /// column 2. Row and column counts come from the current size, so Resize must have laid out
        /// _cCells for that size.
        /// </summary>
        private bool GetSelectedCell(int iCurrentX, int iCurrentY, ref int iSelectedRow, ref int iSelectedColumn)
        {
            bool blnHasValue = false;

            int width = this.Width;
            int height = this.Height;
            int iRows = 0;
            int iColumns = 0;

            if (0 < iCurrentX && 0 < iCurrentY)
            {
                iRows = GetRowCount(height);
                iColumns = GetColumnCount(width);

                if (0 < iRows && 0 < iColumns)
                {
                    for (int i = 0; i < iRows; i++)
                    {
                        for (int j = 0; j < iColumns; j++)
                        {
                            if (_cCells[i, j].cPosition.Contains(iCurrentX, iCurrentY))
                            {
                                iSelectedRow = i + 1;
                                iSelectedColumn = j + 1;

                                blnHasValue = true;
                                break;
                            }
                        }
                    }
                }
            }

            return blnHasValue;
        }

        /// <summary>
        /// Recomputes the hover on every move. Highlights are cleared; then, unless the pointer is
        /// over the footer, the block up to the hovered cell is filled and the footer text is set.
        /// Over the footer, the cleared state is repainted and the text returns to the prompt. Off
        /// any cell, the method returns without repainting.
        /// </summary>
        private void TableSizePicker_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int width = this.Width;
            int height = this.Height;

            int iTextHeight = GetTextAreaHeight();
            int iCellSpacing = GetCellSpacing();

            if (0 < width && 0 < height)
            {
                int iSelectedRow = -1;
                int iSelectedColumn = -1;

                int iRows = GetRowCount(height);
                int iColumns = GetColumnCount(width);

                ClearSelection();

                int iCurrentX = e.X;
                int iCurrentY = e.Y;

                if (!IsOverCancelArea(iCurrentX, iCurrentY))
                {
                    if (!GetSelectedCell(iCurrentX, iCurrentY, ref iSelectedRow, ref iSelectedColumn) || iSelectedRow <= 0 || iSelectedColumn <= 0)
                    {
                        return;
                    }

                    FillSelectedCells(iSelectedRow, iSelectedColumn);

                    // Rows come first in the text, so the second row and third column give "2x3
                    // Chart".
                    _strSelection = string.Format("{0:d}x{1:d} Chart", iSelectedRow, iSelectedColumn);
                }

                // Invalidate followed by Update paints at once rather than waiting for the message
                // queue.
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// Leaving the control clears the highlight, repaints and closes the picker, so moving the
        /// pointer out dismisses it without raising the cancel handler.
        /// </summary>
        private void TableSizePicker_MouseLeave(object sender, System.EventArgs e)
        {
            ClearSelection();
            this.Invalidate();
            this.Update();

            // This is for getting current position (relative to the screen)
            Point p = Cursor.Position;
            int CurrentPox_X = p.X;
            int CurrentPox_Y = p.Y;

            CloseTablePicker();
        }

        /// <summary>
        /// Resets every cell's flag and the footer text. It does nothing, and also keeps the text,
        /// when the control has no size or no cells have been laid out yet.
        /// </summary>
        private void ClearSelection()
        {
            int width = this.Width;
            int height = this.Height;
            int iRows = 0;
            int iColumns = 0;

            if (width <= 0 || height <= 0) return;
            if (_cCells == null) return;

            iRows = GetRowCount(height);
            iColumns = GetColumnCount(width);

            for (int i = 0; i < iRows; i++)
            {
                for (int j = 0; j < iColumns; j++)
                {
                    _cCells[i, j].bHighlighted = false;
                }
            }

            _strSelection = string.Empty;
        }

        /// <summary>
        /// Clears the grid, then highlights the top-left block of iSelectedRow by iSelectedColumn
        /// cells; for 2 and 3 that is rows 0-1 by columns 0-2, six cells. The arguments are 1-based
        /// counts as returned by GetSelectedCell, so they must not exceed the laid-out grid.
        /// </summary>
        private void FillSelectedCells(int iSelectedRow, int iSelectedColumn)
        {
            if (iSelectedRow <= 0 || iSelectedColumn <= 0) return;
            if (_cCells == null) return;

            ClearSelection();

            for (int i = 0; i < iSelectedRow; i++)
            {
                for (int j = 0; j < iSelectedColumn; j++)
                {
                    _cCells[i, j].bHighlighted = true;
                }
            }
        }

        /// <summary>
        /// Values of zero or less are ignored. An accepted value clears the hover and repaints, but
        /// the control's size changes only at its next SetBoundsCore call.
        /// </summary>
        public int MaxRows
        {
            get { return _iMaxRows; }

            set
            {
                if (UpdateSizeControl(value, _iMaxColumns))
                {
                    _iMaxRows = value;

                    ClearSelection();
                    this.Invalidate();
                    this.Update();
                }
            }
        }

        public int MaxColumns
        {
            get { return _iMaxColumns; }

            set
            {
                if (UpdateSizeControl(_iMaxRows, value))
                {
                    _iMaxColumns = value;

                    ClearSelection();
                    this.Invalidate();
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Only checks that both counts are positive and changes nothing.
        /// </summary>
        private bool UpdateSizeControl(int iRows, int iColumns)
        {
            bool success = false;

            if (0 < iRows && 0 < iColumns)
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Ignores the requested width and height and forces the size that fits MaxColumns by
        /// MaxRows, so layout cannot stretch the grid. Position and the specified flags pass
        /// through unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, CalcWidth(_iMaxColumns, Width), CalcHeight(_iMaxRows, Height), specified);
        }

        /// <summary>
        /// Computes the width of iColumns cells with a gap before each cell and one after the last:
        /// 8 columns give 8 * 24 + 4 = 196. For zero or negative columns it returns the given Width
        /// unchanged.
        /// </summary>
        public static int CalcWidth(int iColumns, int Width)
        {
            int iWidth = Width;

            int iSpacing = GetCellSpacing();
            int iSize = GetCellSize();

            if (0 < iColumns && 0 < iSpacing && 0 < iSize)
            {
                iWidth = (iColumns * (iSize + iSpacing)) + iSpacing;
            }

            return iWidth;
        }

        /// <summary>
        /// Works like CalcWidth and adds the footer: 8 rows give 8 * 24 + 4 + 20 = 216.
        /// </summary>
        public static int CalcHeight(int iRows, int Height)
        {
            int iHeight = Height;

            int iSpacing = GetCellSpacing();
            int iSize = GetCellSize();
            int iText = GetTextAreaHeight();

            if (0 < iRows && 0 < iSpacing && 0 < iText && 0 < iSize)
            {
                iHeight = (iRows * (iSize + iSpacing)) + iSpacing + iText;
            }

            return iHeight;
        }

        /// <summary>
        /// Raises the selection with 1-based counts and not canceled, then closes the picker
        /// whether or not a handler is attached.
        /// </summary>
        private void OnTableSizePickerSelection(int iRowSelection, int iColumnSelection)
        {
            if (_TableSizePickerSelection != null) {
                _TableSizePickerSelection(this, new TableSizePickerEventArgs(iRowSelection, iColumnSelection, false));
            }
            CloseTablePicker();
        }

        /// <summary>
        /// Passes -1 for both counts with the canceled flag set, then closes the picker.
        /// </summary>
        private void OnTableSizePickerCancel()
        {
            if (_TableSizePickerCancel != null)
                _TableSizePickerCancel(this, new TableSizePickerEventArgs(-1, -1, true));
            CloseTablePicker();
        }

        /// <summary>
        /// Picks cancel or selection by where the button is released: the footer cancels, a cell
        /// selects, and a release in a gap or margin does nothing and leaves the picker open. A
        /// coordinate of zero passes this check but is still rejected by IsOverCancelArea and
        /// GetSelectedCell.
        /// </summary>
        private void TableSizePicker_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int width = this.Width;
            int height = this.Height;

            {
                int iCurrentX = e.X;
                int iCurrentY = e.Y;

                if (0 <= iCurrentX && 0 <= iCurrentY && 0 < width && 0 < height)
                {
                    if (IsOverCancelArea(iCurrentX, iCurrentY))
                    {
                        OnTableSizePickerCancel();
                    }
                    else
                    {
                        int iSelectedRow = -1;
                        int iSelectedColumn = -1;

                        if (GetSelectedCell(iCurrentX, iCurrentY, ref iSelectedRow, ref iSelectedColumn))
                        {
                            if (0 < iSelectedRow && 0 < iSelectedColumn)
                            {
                                OnTableSizePickerSelection(iSelectedRow, iSelectedColumn);
                            }
                        }
                    }
                }
            }
        }

        private void TableSizePicker_Click(object sender, System.EventArgs e)
        {
        }

        private void TableSizePickerViewer_Load(object sender, System.EventArgs e)
        {
            this.DoubleBuffered = true;
        }

        private void TableSizePickerViewer_MouseEnter(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Closes in two steps: WM_CLOSE goes to the command-bar window when a handle was set, then
        /// the parent form is closed if one was given.
        /// </summary>
        private void CloseTablePicker()
        {
            IntPtr HWND = new System.IntPtr(_hWndCommandBar);
            if (_hWndCommandBar != 0)
            {
                NativeMethods.SendMessage(HWND, WM_CLOSE, 0, 0);
            }

            if (_WndParent != null) _WndParent.Close();
        }


        /// <summary>
        /// Draws into a fresh bitmap sized to the clip rectangle and copies it to the control at
        /// (0, 0), so row and column counts come from the clip size rather than the control size.
        /// The bitmap reaches the screen only at the innermost step; if the cells are not laid out,
        /// the grid is held back during acquisition, or the footer does not fit, nothing is painted
        /// in this pass. Every pen, brush, format, Graphics and the bitmap is disposed at the end,
        /// whichever branch ran.
        /// </summary>
        private void TableSizePickerViewer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Graphics graphics = null;
            System.Drawing.Pen cBlackPen = null;
            System.Drawing.Pen cOrangePen = null;
            System.Drawing.Bitmap bitmap = null;
            System.Drawing.StringFormat cStringFormat = null;
            System.Drawing.SolidBrush cTextBrush = null;
            System.Drawing.SolidBrush cActiveCell = null;
            System.Drawing.SolidBrush cActiveCellOuter = null;
            int iRows = 0;
            int iColumns = 0;
            int width = e.ClipRectangle.Width;
            int height = e.ClipRectangle.Height;

            if (0 < width && 0 < height)
            {
                Size cClientSize = new Size(width, height);

                graphics = GetBitmapRenderer(width, height, this.BackColor, ref bitmap);
                if (null != graphics && null != bitmap)
                {
                    cBlackPen = new Pen(System.Drawing.Color.Black);
                    {
                        cOrangePen = new Pen(System.Drawing.Color.Orange);
                        {
                            // Places the outline one pixel inside the right and bottom bitmap
                            // edges, because a pen drawn at the full width or height would fall
                            // outside.
                            Rectangle cBounds = new Rectangle(e.ClipRectangle.X,
                                e.ClipRectangle.Y,
                                width - 1,
                                height - 1);

                            graphics.DrawRectangle(cBlackPen, cBounds);

                            int iTextHeight = GetTextAreaHeight();
                            int iCellSpacing = GetCellSpacing();

                            iRows = GetRowCount(height);
                            iColumns = GetColumnCount(width);

                            if (0 < iRows && 0 < iColumns)
                            {
                                // While acquisition runs, the grid is drawn only when exactly
                                // MaxRows by MaxColumns cells fit.
                                if (!_IsAcquisitionRunning || (iRows == _iMaxRows && iColumns == _iMaxColumns))
                                {
                                    Rectangle pCell = new Rectangle(GetCellSpacing(), GetCellSpacing(), GetCellSize(), GetCellSize());

                                    if (_cCells != null)
                                    {
                                        cActiveCellOuter = new SolidBrush(Color.DarkBlue);
                                        if (null != cActiveCellOuter)
                                        {
                                            cActiveCell = new SolidBrush(SystemColors.MenuHighlight);   // this is much more vivid blue
                                            if (null != cActiveCell)
                                            {
                                                for (int i = 0; i < iRows; i++)
                                                {
                                                    for (int j = 0; j < iColumns; j++)
                                                    {
                                                        graphics.DrawRectangle(cBlackPen, pCell);

                                                        if (_cCells[i, j].bHighlighted)
                                                        {
                                                            // Starts the fill one pixel in from the top-left
                                                            // outline and stops before the right and bottom
                                                            // outline pixels, so the cell border stays visible.
                                                            Rectangle pBounds = Rectangle.FromLTRB(
                                                                pCell.Left + 1,
                                                                pCell.Top + 1,
                                                                pCell.Right,
                                                                pCell.Bottom);

                                                            graphics.FillRectangle(cActiveCell, pBounds);
                                                        }

                                                        pCell.Offset(iCellSpacing + GetCellSize(), 0);
                                                    }

                                                    pCell.X = iCellSpacing;
                                                    pCell.Y += iCellSpacing + GetCellSize();
                                                }

                                                // The footer strip is the bottom 20 pixels, topped
                                                // by a separator line, with the hover text centred
                                                // in it.
                                                int top = height - GetTextAreaHeight();

                                                if (0 < top)
                                                {
                                                    Rectangle pFooter = new Rectangle(0,
                                                        top,
                                                        width,
                                                        GetTextAreaHeight());

                                                    // Draw a line above the footer area.
                                                    graphics.DrawLine(cBlackPen, 0, pFooter.Top, pFooter.Width, pFooter.Top);

                                                    cStringFormat = new StringFormat();
                                                    if (null != cStringFormat)
                                                    {
                                                        cStringFormat.LineAlignment = StringAlignment.Center;
                                                        cStringFormat.Alignment = StringAlignment.Center;

                                                        cTextBrush = new SolidBrush(SystemColors.WindowText);
                                                        if (null != cTextBrush)
                                                        {
                                                            graphics.DrawString(GetSelectingInfo(), this.Font, cTextBrush, pFooter, cStringFormat);
                                                            // Copies the finished bitmap in one call, so the
                                                            // whole frame appears on screen at once.
                                                            e.Graphics.DrawImage(bitmap, 0, 0);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (null != cActiveCellOuter)
            {
                cActiveCellOuter.Dispose();
                cActiveCellOuter = null;
            }

            if (null != cActiveCell)
            {
                cActiveCell.Dispose();
                cActiveCell = null;
            }

            if (null != cTextBrush)
            {
                cTextBrush.Dispose();
                cTextBrush = null;
            }

            if (null != cStringFormat)
            {
                cStringFormat.Dispose();
                cStringFormat = null;
            }

            if (null != cOrangePen)
            {
                cOrangePen.Dispose();
                cOrangePen = null;
            }

            if (null != cBlackPen)
            {
                cBlackPen.Dispose();
                cBlackPen = null;
            }

            if (null != graphics)
            {
                graphics.Dispose();
                graphics = null;
            }

            if (null != bitmap)
            {
                bitmap.Dispose();
                bitmap = null;
            }
        }

        /// <summary>
        /// Only stored here; Paint reads it.
        /// </summary>
        public bool IsAcquisitionRunning
        {
            get
            {
                return _IsAcquisitionRunning;
            }
            set
            {
                _IsAcquisitionRunning = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TableSizePickerViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TableSizePickerViewer";
            this.Load += new System.EventHandler(this.TableSizePickerViewer_Load);
            this.Click += new System.EventHandler(this.TableSizePicker_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TableSizePickerViewer_Paint);
            this.MouseEnter += new System.EventHandler(this.TableSizePickerViewer_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.TableSizePicker_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TableSizePicker_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TableSizePicker_MouseUp);
            this.Resize += new System.EventHandler(this.TableSizePicker_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
