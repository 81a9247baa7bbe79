/*
 * The column uses a DataGridViewMaskedTextCell as its template. When editing begins, the grid
 * creates the control named by EditType. The cell's InitializeEditingControl then copies its Mask
 * and formatted value into that control. Each text change in the control marks the current cell
 * dirty, so the grid knows to commit the edit.
 */
using System;
using System.Windows.Forms;

namespace tallaTra.AdvancedDataGridView
{
    /// <summary>
    /// Text column whose cells are edited through a MaskedTextBox with the column's Mask.
    /// </summary>
    public class DataGridViewMaskedTextColumn : DataGridViewColumn
    {
        public DataGridViewMaskedTextColumn()
            : base(new DataGridViewMaskedTextCell())
        {
        }

        public string Mask { get; set; } = string.Empty;
    }

    public class DataGridViewMaskedTextCell : DataGridViewTextBoxCell
    {
        public string Mask { get; set; } = string.Empty;

        public override Type EditType => typeof(DataGridViewMaskedTextEditingControl);

        /// <summary>
        /// The grid builds new cells by cloning the template. Without copying Mask here, every
        /// clone's Mask would fall back to its empty initial value.
        /// </summary>
        public override object Clone()
        {
            var cell = (DataGridViewMaskedTextCell)base.Clone();
            cell.Mask = Mask;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The cast holds because the grid created its editing control from EditType.
            var editor = (DataGridViewMaskedTextEditingControl)DataGridView.EditingControl;
            // A null Mask on the cell still gives the editor a string.
            editor.Mask = Mask ?? string.Empty;
            // Text is set after Mask, so the initial value is fitted to the mask just applied.
            editor.Text = Convert.ToString(initialFormattedValue);
        }
    }

    internal class DataGridViewMaskedTextEditingControl : MaskedTextBox, IDataGridViewEditingControl
    {
        public System.Windows.Forms.DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor => Cursors.IBeam;

        public bool RepositionEditingControlOnValueChange => false;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Only the key code is compared, so Shift+Left is treated like Left. Caret and Delete
            // keys always stay with the editor so the user can move inside the mask. Other keys go
            // to the editor only when the grid does not claim them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Without select-all, the caret is placed after the last character.
            if (selectAll) SelectAll();
            else SelectionStart = TextLength;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            EditingControlValueChanged = true;
            // NotifyCurrentCellDirty tells the grid the cell holds an uncommitted edit. The null
            // check skips text changes made before a grid is attached.
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
            base.OnTextChanged(e);
        }
    }
}
