namespace tallaTra.DataGridView
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// moved this class and invented to a class in this library dll so all business and other manager/presentation classes can use it
    /// define the cellvaluechangedeventargs based on our recent pattern to allow the original utility to be used without confusion
    /// when going back and for through.
    /// </summary>
    public class DataGridViewExtendedCellEventArgs : INotifyPropertyChanged
    {
        private object _currentValue;

        // Enable grid events to override mouse event values
        private MouseEventArgs _mouseArgs;
        private DataGridViewCell _cell;
        private bool _modified;

        public DataGridViewExtendedCellEventArgs(int row, int col, object value, DataGridViewCell cell = null, MouseEventArgs mouseArgs = null, object currentValue = null)
        {
            this._col = col;
            this._row = row;
            this._value = value;
            this._cell = cell;
            this._mouseArgs = mouseArgs;
            this._currentValue = currentValue;
            // The args listen to their own event, so any PropertyChanged raised marks them
            // Modified.
            this.PropertyChanged += this.OnPropertyChanged;
        }

        /// <summary>
        /// ControlKey defaults to Return. Any assignment, even of the same key, marks Modified.
        /// </summary>
        private Keys _controlKey = Keys.Return;
        public Keys ControlKey
        {
            get
            {
                return this._controlKey;
            }

            set
            {
                this._controlKey = value;
                this.NotifyPropertyChanged("ControlKey");
            }
        }

        public bool Modified
        {
            get
            {
                return this._modified;
            }

            // Setting Modified raises no change, so a subscriber can reset it to false after
            // setting ControlKey or Value.
            set
            {
                this._modified = value;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this._modified = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private int _row = -1;

        public int Row
        {
            get
            {
                return this._row;
            }
        }

        private int _col = -1;

        public int Col
        {
            get
            {
                return this._col;
            }
        }

        private object _value;
        public object Value
        {
            get
            {
                return this._value;
            }

            set
            {
                // Any assignment, even of an equal value, raises PropertyChanged and so sets
                // Modified.
                this._value = value;
                this.NotifyPropertyChanged("Value");
            }
        }

        /// <summary>
        /// CurrentValue is set only through the constructor; DataGridViewExtended passes none, so
        /// it is null there.
        /// </summary>
        public object CurrentValue
        {
            get
            {
                return this._currentValue;
            }
        }

        // Enable grid events to intercept and return custom error messages.
        private string _errorDescription = string.Empty;
        /// <summary>
        /// Setting ErrorDescription raises no change, so setting an error alone leaves Modified
        /// false.
        /// </summary>
        public string ErrorDescription
        {
            get
            {
                return this._errorDescription;
            }

            set
            {
                this._errorDescription = value;
            }
        }

        public DataGridViewCell Cell
        {
            get
            {
                return this._cell;
            }
        }

        public MouseEventArgs MouseEventArgs
        {
            get
            {
                return this._mouseArgs;
            }
        }
    }
}
