/*
 * Drop-down column that holds the list of string choices and callbacks for the combo-box editor.
 * Items is null unless a list is given to the constructor. It has no setter, but the BindingList
 * can be changed in place, and it raises ListChanged to its listeners. OnSelectedIndexChanged and
 * CellSelectedIndexChanged are separate fields, so assigning one does not set the other.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace tallaTra.AdvancedDataGridView
{
    public class AdvancedDataGridViewColumnDropDown : AdvancedDataGridViewColumn
    {
        /// <summary>
        /// The caller's list is kept by reference, not copied, so later changes by the caller show
        /// through Items.
        /// </summary>
        private BindingList<string> _items;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _onSelectedIndexChanged;
        /// <summary>
        /// Unlike the other callbacks, it returns nothing and receives two integers and the
        /// DataGridViewComboBoxEditingControl instead of event arguments and the grid.
        /// </summary>
        private Action<int, int, DataGridViewComboBoxEditingControl> _onInitializeEditing;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellDropDownClosed;
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellSelectedIndexChanged;

        public AdvancedDataGridViewColumnDropDown(string name, string headerText, BindingList<string> items = null, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
            // No null check, so a column built without items exposes a null Items list.
            _items = items;
        }

        public BindingList<string> Items
        {
            get
            {
                return _items;
            }
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> OnSelectedIndexChanged
        {
            get
            {
                return _onSelectedIndexChanged;
            }
            set
            {
                _onSelectedIndexChanged = value;
            }
        }

        /// <summary>
        /// Null until assigned; invoking it then needs a null check by the caller.
        /// </summary>
        public Action<int, int, DataGridViewComboBoxEditingControl> OnInitializeEditing
        {
            get
            {
                return _onInitializeEditing;
            }
            set
            {
                _onInitializeEditing = value;
            }
        }

        /// <summary>
        /// called when the combo box is closed
        /// </summary>
        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellDropDownClosed
        {
            get
            {
                return _cellDropDownClosed;
            }
            set
            {
                _cellDropDownClosed = value;
            }
        }

        /// <summary>
        /// called when an item is selected from the list
        /// </summary>
        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellSelectedIndexChanged
        {
            get
            {
                return _cellSelectedIndexChanged;
            }
            set
            {
                _cellSelectedIndexChanged = value;
            }
        }

    }
}
