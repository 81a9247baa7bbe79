/*
 * Implements the grid's cell-editing contract for meta items on top of MetaDataHelperControl. When
 * an edit starts, PrepareEditingControlForEdit reads the row's bound item by reflection and shows
 * a combo box, date picker or text box to match it. The formatted value passes straight through
 * the base Value as a string. A value change marks the control changed and flags the grid's
 * current cell dirty, so the grid must already be set through EditingControlDataGridView.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using zalteNia;
using lorbeVio;

#endregion Using

namespace tallaTra.DataGridView.MetaData
{
    /// <summary>
    /// Custom cell editing control for MetaItems
    /// </summary>
    public class MetaDataEditingControl : MetaDataHelperControl, IDataGridViewEditingControl
    {
        #region Private Members

        /// <summary>
        /// Set by the grid through EditingControlDataGridView; both PrepareEditingControlForEdit
        /// and OnValueChanged dereference it.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView;
        
        private bool valueChanged;

        private int rowIndex;

        #endregion Private Members

        #region Constructors

        public MetaDataEditingControl()
        {
        }

        #endregion Constructors

        #region IDataGridViewEditingControl Members

        public object EditingControlFormattedValue
        {
            get
            {
                return this.Value;
            }
            set
            {
                // The cast throws InvalidCastException for any non-string value; null passes
                // through.
                this.Value = (string)value;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /// <summary>
        /// Sets the properties of the cell style for the edtting control.
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Dock = DockStyle.Fill;
            this.Font = dataGridViewCellStyle.Font;
        }

        public int EditingControlRowIndex
        {
            get
            {
                return this.rowIndex;
            }
            set
            {
                this.rowIndex = value;
            }
        }

        /// <summary>
        /// Navigation keys always stay with this control, so arrows and paging act inside the
        /// editor instead of moving the grid's current cell. Modifiers are masked off first, so
        /// Shift+Left still counts as Left. Any other key goes to the control only when the grid
        /// does not want it.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            Keys keyCode = key & Keys.KeyCode;
            switch (keyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // A row index above the row count ends the method without changing the visible
            // control.
            if(this.dataGridView.Rows.Count < this.rowIndex )
            {
                return;
            }
            
            // Declared dynamic so that the later oItem.Type lookup is resolved at run time against
            // whatever type is bound.
            dynamic oItem = this.dataGridView.Rows[rowIndex].DataBoundItem;
            if (oItem == null)
            {
                //No item for this row
                this.SetControlVisibility(ControlType.Textbox);
                return;
            }
            //Determine which type of control this should be
            PropertyInfo oType = CNetBusinessObjectBase.IsObjectPropertyExists(oItem, "AllowedValues");
            PropertyInfo oType2 = CNetBusinessObjectBase.IsObjectPropertyExists(oItem, "Type");
            PropertyInfo oType3 = CNetBusinessObjectBase.IsObjectPropertyExists(oItem, "Format");
            // If any one of the three properties is missing, there is not enough information to
            // choose, so a plain text box is used.
            if(oType == null || oType2 == null || oType3 == null)
            {
                //we don't have the properties we need to figure this out
                this.SetControlVisibility(ControlType.Textbox);
                return;
            }

            List<string> var = CNetBusinessObjectBase.GetObjectPropertyValue<List<string>>(oType, oItem);
            string strType = CNetBusinessObjectBase.GetObjectPropertyValue<string>(oType2, oItem);
            string strFormat = CNetBusinessObjectBase.GetObjectPropertyValue<string>(oType3, oItem);

            // A non-empty allowed-values list wins over the type: an item with Type "Date" and
            // allowed values ["A","B"] gets a combo box.
            if (var != null && var.Count > 0)
            {
                this.SetControlVisibility(ControlType.Combobox);
                this.SetDataSourceForComboBox(var);
            }
            else if (oItem.Type == "Date")
            {
                // Reached only when Type equals "Date" exactly, with case-sensitive matching; the
                // item's Format string sets how the picker displays dates.
                this.SetControlVisibility(ControlType.DatePicker);
                this.SetDateTimeFormat(strFormat);
            }
            else
            {
                this.SetControlVisibility(ControlType.Textbox);
            }
        }

        public bool RepositionEditingControlOnValueChange
        {
            // False tells the grid it need not move or resize this control after each value
            // change.
            get { return false; }
        }

        public System.Windows.Forms.DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return this.valueChanged;
            }

            set
            {
                this.valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return this.Cursor; }
        }

        #endregion IDataGridViewEditingControl Members

        #region Event Override Handlers

        protected override void OnValueChanged(EventArgs eventargs)
        {
            // The flag is set before notifying the grid, so the grid treats the cell as dirty and
            // commits the new value when editing ends.
            this.valueChanged = true;
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);

            base.OnValueChanged(eventargs);
        }

        #endregion Event Override Handlers
    }
}
