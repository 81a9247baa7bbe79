/*
 * Carries one cell's row, column, value and optional cell, mouse and current-value context to a
 * column callback, and records whether the handler changed it. The constructor subscribes
 * OnPropertyChanged to its own PropertyChanged event. Because of that, setting ControlKey or Value
 * sets Modified to true. Setting ErrorDescription or Modified directly raises no notification and
 * leaves the flag as it is.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace tallaTra.AdvancedDataGridView
{
    public class AdvancedDataGridViewCellEventArgs : INotifyPropertyChanged
    {
        private object _value;
        private object _currentValue;
        private MouseEventArgs _mouseArgs;
        private DataGridViewCell _cell;
        private bool _modified;
        public event PropertyChangedEventHandler PropertyChanged;
        private int _row = -1;
        private int _col = -1;
        private string _errorDescription = string.Empty;
        /// <summary>
        /// Returned by ControlKey until a handler assigns a different key.
        /// </summary>
        private Keys _controlKey = Keys.Return;//base value meaningful as none;

        public AdvancedDataGridViewCellEventArgs(int row, int col, object value, DataGridViewCell cell = null, MouseEventArgs mouseArgs = null, object currentValue = null)
        {
            _col = col;
            _row = row;
            _value = value;
            _cell = cell;
            _mouseArgs = mouseArgs;
            _currentValue = currentValue;
            // After this subscription PropertyChanged is not null, so NotifyPropertyChanged always
            // reaches OnPropertyChanged unless outside code detaches it.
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
            // Raises no notification, so a caller can reset the flag to false, e.g. before running
            // another handler, and then check whether that handler set it.
            set
            {
                this._modified = value;
            }
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this._modified = true;
        }

        /// <summary>
        /// Called only by the ControlKey and Value setters, after the field is stored, so any
        /// listener sees the new value.
        /// </summary>
        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public int Row
        {
            get { return _row; }
        }

        public int Col
        {
            get { return _col; }
        }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Read-only and null unless passed to the constructor; Value starts from the value
        /// argument and can be replaced by a handler.
        /// </summary>
        public object CurrentValue
        {
            get { return _currentValue; }
        }

        public string ErrorDescription
        {
            get { return _errorDescription; }
            set
            {
                _errorDescription = value;
            }
        }

        public DataGridViewCell Cell
        {
            get { return _cell; }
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
