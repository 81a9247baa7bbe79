/*
 * Check-box column that is centered by default and adds a callback for clicks on cell content to
 * the base column's callbacks.
 */
using System;

namespace tallaTra.AdvancedDataGridView
{
    public class AdvancedDataGridViewColumnCheck : AdvancedDataGridViewColumn
    {
        private Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> _cellContentClick;

        public AdvancedDataGridViewColumnCheck(string name, string headerText, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
            // Set after the base constructor, so every check column starts centered; the property
            // can still be set back to false.
            Centered = true;
        }

        public Func<AdvancedDataGridViewCellEventArgs, AdvancedDataGridView, bool> CellContentClick
        {
            get
            {
                return _cellContentClick;
            }
            set
            {
                _cellContentClick = value;
            }
        }

    }
}
