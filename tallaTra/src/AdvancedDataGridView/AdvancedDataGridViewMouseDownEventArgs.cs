/*
 * Carries the mouse-down context to the CellMouseDown column callback: copies of the selected row
 * and column indexes, the current cell position and optional mouse arguments. It uses the same
 * modification tracking as AdvancedDataGridViewCellEventArgs. The constructor subscribes
 * OnPropertyChanged to PropertyChanged, so setting ControlKey sets Modified to true.
 * ErrorDescription and Modified raise no notification.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace tallaTra.AdvancedDataGridView
{

    public class AdvancedDataGridViewMouseDownEventArgs: INotifyPropertyChanged
    {
        private MouseEventArgs _mouseArgs;
        private bool _modified;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// These initializers are replaced by the constructor's copies.
        /// </summary>
        private List<int> _selectedRows = new List<int>();
        private List<int> _selectedColumns = new List<int>();
        private int _currentRow = -1;
        private int _currentColumn = -1;
        private string _errorDescription = string.Empty;
        private Keys _controlKey = Keys.Return;//base value meaningful as none;


        public AdvancedDataGridViewMouseDownEventArgs(List<int> selectedRows, List<int> selectedColumns, int currentRow,
            int currentColumn, MouseEventArgs mouseArgs = null)
        {
            // Copies the lists, so later changes by the caller do not reach this object; a null
            // list makes the List constructor throw ArgumentNullException.
            _selectedRows = new List<int>(selectedRows);
            _selectedColumns = new List<int>(selectedColumns);
            _currentRow = currentRow;
            _currentColumn = currentColumn;

            _mouseArgs = mouseArgs;

            // From here PropertyChanged is not null, so NotifyPropertyChanged always reaches
            // OnPropertyChanged.
            PropertyChanged += OnPropertyChanged;
        }

        public Keys ControlKey
        {
            get { return _controlKey; }
            set
            {
                _controlKey = value;
                NotifyPropertyChanged("ControlKey");
            }
        }

        public bool Modified
        {
            get
            {
                return this._modified;
            }

            // Raises no notification, so a caller can clear the flag before running a handler and
            // read it afterwards.
            set
            {
                this._modified = value;
            }
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this._modified = true;
        }

        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Returns the internal copy, so a handler can change its contents, and doing so does not
        /// set Modified.
        /// </summary>
        public List<int> SelectedRows
        {
            get
            {
                return _selectedRows;
            }
        }


        public List<int> SelectedColumns
        {
            get
            {
                return _selectedColumns;
            }
        }

        /// <summary>
        /// Holds the value passed in; it has no setter, so a handler cannot move the current cell
        /// through these arguments.
        /// </summary>
        public int CurrentRow
        {
            get
            {
                return _currentRow;
            }
        }

        public int CurrentColumn
        {
            get
            {
                return _currentColumn;
            }
        }

        public string ErrorDescription
        {
            get { return _errorDescription; }
            set
            {
                _errorDescription = value;
            }
        }

        public MouseEventArgs MouseEventArgs
        {
            get
            {
                return _mouseArgs;
            }
        }
    }

}
