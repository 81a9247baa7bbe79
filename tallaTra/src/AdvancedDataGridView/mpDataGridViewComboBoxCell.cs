using System;
using System.Windows.Forms;

namespace tallaTra.AdvancedDataGridView
{
    /// <summary>
    /// Drop-down cell that hands its editing control, with the row and column index, to the
    /// column's OnInitializeEditing when editing starts.
    /// </summary>
    public class mpDataGridViewComboBoxCell : DataGridViewComboBoxCell
    {
        public Action<int, int, DataGridViewComboBoxEditingControl> OnInitializeEditing { get; set; }

        public override object Clone()
        {
            var cell = (mpDataGridViewComboBoxCell)base.Clone();
            cell.OnInitializeEditing = OnInitializeEditing;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            OnInitializeEditing?.Invoke(rowIndex, ColumnIndex, DataGridView.EditingControl as DataGridViewComboBoxEditingControl);
        }
    }
}
