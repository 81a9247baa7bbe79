/*
 * Describes one grid column: its name, header, editing and display settings, and callbacks for
 * cell events. Every callback receives event arguments plus the AdvancedDataGridView and returns a
 * bool, and the object that invokes it decides what that bool means. The definition can be bound
 * to a real DataGridViewColumn through Column. Once bound, MinimumWidth and Width read the live
 * column, and their setters and the HeaderText setter write to it as well. Assigning Column copies
 * nothing, so values set before binding reach the grid column only if their setters run again.
 */
using System;
using System.Windows.Forms;

namespace tallaTra.AdvancedDataGridView
{
    public class AdvancedDataGridViewColumn
    {

        private object _defaultValue;
        private bool _centered;
        private DataGridViewAutoSizeColumnMode _autoSizeMode;
        private DataGridViewColumnSortMode _sortMode;
        private bool _allowMouseWheel;
        /// <summary>
        /// Each callback field stays null until assigned through its property.
        /// </summary>
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellFormating;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellValidating;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellMouseEnter;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellMouseLeave;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellInitializing;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellDoubleClick;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellMouseUp;
        private Func<AdvancedDataGridViewMouseDownEventArgs, AdvancedDataGridView, bool> _cellMouseDown;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellControlKeyDown;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellControlKeyUp;
        /// <summary>
        /// Null until Column is assigned; it decides whether MinimumWidth and Width report the
        /// stored or the live value.
        /// </summary>
        private DataGridViewColumn _dataGridViewColumn;
        private string _name = string.Empty;
        private string _headerText = string.Empty;
        private string _mask = string.Empty;
        /// <summary>
        /// The constructor overwrites this initializer, and its readOnly parameter defaults to
        /// false.
        /// </summary>
        private bool _readOnly = true;
        private bool _visible = true;

        //integers to track column indices that can be used in validating event
        //for dynamic rows
        private int _index = -1;

        /// <summary>
        /// can be used for display reasons to set the width of the column on the screen
        /// </summary>
        private int _minimumWidth = 50;

        /// <summary>
        /// carries the json width parameter
        /// </summary>
        private float _width = -1;
        
        /// <summary>
        /// indicates if the column can be selected for the fill down method
        /// </summary>
        private bool _allowFillDown = true;
        
        /// <summary>
        /// if copy paste is allowed
        /// </summary>
        private bool _allowCopyPaste = true;

        /// <summary>
        /// Name has no setter, so the name given here is fixed; AdvancedDataGridViewColumns uses it
        /// as the dictionary key.
        /// </summary>
        public AdvancedDataGridViewColumn(string name, string headerText, bool readOnly = false, bool visible = true)
        {
            _name = name;
            _headerText = headerText;
            _readOnly = readOnly;
            _visible = visible;
            // Sets _width back to -1, the value Width returns while no grid column is bound and no
            // width was set.
            _width = -1;
        }

        public bool AllowFillDown 
        {
            get { return _allowFillDown; }
            set { _allowFillDown = value; }
        }

        public bool AllowCopyPaste
        {
            get { return _allowCopyPaste; }
            set { _allowCopyPaste = value; }
        }

        public bool AllowMouseWheel
        {
            get
            {
                return _allowMouseWheel;
            }
            set
            {
                _allowMouseWheel = value;
            }
        }

        /// <summary>
        /// Browsable(false) hides the property from designer property grids.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DataGridViewColumn Column
        {
            get
            {
                return _dataGridViewColumn;
            }
            // Only stores the reference; stored MinimumWidth, Width and HeaderText are not pushed
            // to the new column.
            set
            {
                _dataGridViewColumn = value;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellInitializing
        {
            get
            {
                return _cellInitializing;
            }
            set
            {
                _cellInitializing = value;
            }
        }

       
        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellValidating
        {
            get
            {
                return _cellValidating;
            }
            set
            {
                _cellValidating = value;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellMouseEnter
        {
            get
            {
                return _cellMouseEnter;
            }
            set
            {
                _cellMouseEnter = value;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellMouseLeave
        {
            get
            {
                return _cellMouseLeave;
            }
            set
            {
                _cellMouseLeave = value;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellFormating
        {
            get
            {
                return _cellFormating;
            }
            set
            {
                _cellFormating = value;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellDoubleClick
        {
            get
            {
                return _cellDoubleClick;
            }
            set
            {
                _cellDoubleClick = value;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellMouseUp
        {
            get
            {
                return _cellMouseUp;
            }
            set
            {
                _cellMouseUp = value;
            }
        }

        /// <summary>
        /// Unlike the other callbacks, it gets AdvancedDataGridViewMouseDownEventArgs, which
        /// carries the selected rows and columns instead of a single cell.
        /// </summary>
        public Func<AdvancedDataGridViewMouseDownEventArgs, AdvancedDataGridView, bool> CellMouseDown
        {
            get
            {
                return _cellMouseDown;
            }
            set
            {
                _cellMouseDown = value;
            }
        }
        /// <summary>
        /// Keys that can be monitored ( returns an AdvancedDataGridViewCellEventArgs)
        /// </summary>
        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellControlKeyDown
        {
            get
            {
                return _cellControlKeyDown;
            }
            set
            {
                _cellControlKeyDown = value;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellControlKeyUp
        {
            get
            {
                return _cellControlKeyUp;
            }
            set
            {
                _cellControlKeyUp = value;
            }
        }

        /// <summary>
        /// Read and written freely, so it holds whatever index was last assigned; nothing here
        /// keeps it in step with the position in AdvancedDataGridViewColumns.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        public string Name
        {
            get { return _name; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
            }
        }

        /// <summary>
        /// Has no setter, so read-only status is decided only by the constructor.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
        }

        public int MinimumWidth
        {
            get {
                // The -1 is always replaced, since both branches assign value.
                int value = -1;

                // A bound column wins, so after binding the stored _minimumWidth is ignored by the
                // getter even if it differs.
                if (_dataGridViewColumn != null)
                {
                    value = _dataGridViewColumn.MinimumWidth;
                }
                else
                {
                    value = _minimumWidth;
                }

                return value;
            }
            set
            {
                // Stored first, so the value survives if the column is unbound later and is
                // returned while unbound.
                _minimumWidth = value;
                if (_dataGridViewColumn != null)
                {
                    _dataGridViewColumn.MinimumWidth = _minimumWidth;
                }
            }
        }

        public float Width
        {
            get
            {
                // The -1 is always replaced by one of the two branches.
                float value = -1;

                if (_dataGridViewColumn != null)
                {
                    // A bound column reports its integer pixel width, so a fractional stored width
                    // is not returned once bound.
                    value = _dataGridViewColumn.Width;
                }
                else
                {
                    value = _width;
                }

                return value;
            }
            set
            {
                _width = value;
                if (_dataGridViewColumn != null)
                {
                    // The cast truncates, e.g. setting 120.7 stores 120.7 in _width but gives the
                    // grid column 120, and the getter then returns 120.
                    _dataGridViewColumn.Width = (int)_width;
                }
            }
        }

        /// <summary>
        /// Stored only; it has no effect on a bound column here.
        /// </summary>
        public bool Centered
        {
            get { return _centered; }
            set { _centered = value; }
        }

        public DataGridViewAutoSizeColumnMode AutoSizeMode
        {
            get { return _autoSizeMode; }
            set { _autoSizeMode = value; }
        }

        public DataGridViewColumnSortMode SortMode
        {
            get { return _sortMode; }
            set { _sortMode = value; }
        }

        /// <summary>
        /// Unlike Width, the getter returns the stored text, not the bound column's header, so a
        /// header changed on the column directly is not seen here.
        /// </summary>
        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                _headerText = value;
                if (_dataGridViewColumn != null)
                {
                    _dataGridViewColumn.HeaderText = _headerText;
                }
            }
        }

        /// <summary>
        /// Only stored here, with no link to a bound column.
        /// </summary>
        public string Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }

        /// <summary>
        /// Starts as null and is only stored here.
        /// </summary>
        public object DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
    }
}
