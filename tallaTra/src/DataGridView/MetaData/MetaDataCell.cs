/*
 * Defines a grid text cell whose editing uses a MetaDataEditingControl and which may show a
 * drop-down button. When editing starts, the cell copies its string value, or an empty string when
 * the value is null, into that control. When painting, it draws the normal text cell and then a
 * combo button on the right edge. The button appears only if the row's bound object has a
 * non-empty AllowedValues list. Both overrides catch any exception and log it instead of throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace tallaTra.DataGridView.MetaData
{
    public class MetaDataCell : DataGridViewTextBoxCell
    {
        public MetaDataCell() : base()
        {
        }

        /// <summary>
        /// Negative row indices are skipped, so the editing control keeps whatever the base call
        /// gave it; otherwise the cell's string value replaces it.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            try
            {
                // The base call runs first, so the value set below overrides the formatted value
                // it applies.
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
                // if its a new row, let it go...
                if (this.RowIndex < 0)
                    return;
                // get the editor control...
                MetaDataEditingControl oControl = this.DataGridView.EditingControl as MetaDataEditingControl;
                // setting the control value..
                if (this.Value == null)
                    oControl.Value = (string)DefaultNewRowValue;
                else
                    oControl.Value = (string)this.Value;
            }
            catch (Exception oE)
            {
                ELSAVIO.Common.Logging.Logger.Error(oE, 55, "InitializeEditingControl"); ;
            }
        }

        /// <summary>
        /// The grid creates a MetaDataEditingControl because of this type, and the cast in
        /// InitializeEditingControl depends on that.
        /// </summary>
        public override Type EditType => typeof(MetaDataEditingControl);

        public override Type ValueType => typeof(string);

        /// <summary>
        /// InitializeEditingControl also falls back to this empty string when the cell value is
        /// null.
        /// </summary>
        public override object DefaultNewRowValue => string.Empty;

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            try
			{
                base.Paint(g, clipBounds, cellBounds, rowIndex,
                    cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);

                if (this.DataGridView.Rows.Count < rowIndex)
                    return;

                // Negative indices and rows with no bound object get only the default painting.
                if (this.DataGridView.Rows.Count < rowIndex || rowIndex < 0 ||
                    this.DataGridView.Rows[rowIndex].DataBoundItem == null)
                    return;

                // The bound item's type is not fixed, so it is held as dynamic and its
                // AllowedValues property is found by reflection.
                dynamic oDbi = this.DataGridView.Rows[rowIndex].DataBoundItem;

				//  GLOG 7831:  Only show drop-down button if AllowedValues are available
                if (oDbi == null)
                    return;

                // A null result means the property is missing, so no button is drawn.
                System.Reflection.PropertyInfo oPi = lorbeVio.CNetBusinessObjectBase.IsObjectPropertyExists(oDbi, "AllowedValues");
                if (oPi == null)
                    return;

                System.Collections.Generic.List<string> oAV = lorbeVio.CNetBusinessObjectBase.GetObjectPropertyValue<System.Collections.Generic.List<string>>(oPi, oDbi);
                if (oAV != null && oAV.Count > 0)
                {
                    // For a cell with X=100, Width=80 and Height=22, the button is at X=162, is 17
                    // wide and 21 high, and sits 1 pixel inside the right edge.
                    Rectangle comboBoxRect =
                          new Rectangle(cellBounds.X + cellBounds.Width - 18, cellBounds.Y,
                          17, cellBounds.Height - 1);

                    if (ComboBoxRenderer.IsSupported)
                    {
                        // draw the normal-state combo-button...
                        ComboBoxRenderer.DrawDropDownButton(g, comboBoxRect, System.Windows.Forms.VisualStyles.ComboBoxState.Normal);
                    }
                    else
                    {
                        // draw the classic-state combo-button directly...
                        ControlPaint.DrawComboButton(g, comboBoxRect, ButtonState.Normal);
                    }
                }
            }
            catch (Exception oE)
            {
                // The error is logged and not rethrown, so the default painting done above stays
                // visible.
                ELSAVIO.Common.Logging.Logger.Error(oE, 142, "Paint"); ;
            }
        }
    }
}
