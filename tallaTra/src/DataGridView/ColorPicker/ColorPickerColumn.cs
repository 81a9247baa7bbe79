/*
 * Defines a DataGridView column whose default cell template is a ColorPickerCell.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace tallaTra.DataGridView.ColorPicker
{
    [ComVisible(false)]
    public class ColorPickerColumn : DataGridViewColumn
    {
        public ColorPickerColumn()
            : base(new ColorPickerCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }

            set
            {
                // A non-null template is rejected unless ColorPickerCell can be assigned to its
                // type; null is passed on to the base setter.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(ColorPickerCell)))
                    throw new InvalidCastException("Must be a ColorPicker");

                base.CellTemplate = value;
            }
        }
    }
}
