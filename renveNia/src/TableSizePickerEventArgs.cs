/*
 * Carries a table-size pick to selection and cancel handlers as read-only values: 1-based row and
 * column counts for a pick, or -1 for both with IsCanceled true for a cancel.
 */
using System;

namespace renveNia
{
    public class TableSizePickerEventArgs : EventArgs
    {
        private bool _bCanceled;
        private int _iRowSelection = -1;
        private int _iColumnSelection = -1;

        public TableSizePickerEventArgs(int iRowSelection, int iColumnSelection, bool bCanceled)
        {
            _iRowSelection = iRowSelection;
            _iColumnSelection = iColumnSelection;
            _bCanceled = bCanceled;
        }

        public int RowSelection
        {
            get { return _iRowSelection; }
        }

        public int ColumnSelection
        {
            get { return _iColumnSelection; }
        }

        public bool IsCanceled
        {
            get { return _bCanceled; }
        }
    }
}
