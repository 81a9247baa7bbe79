using System;
using System.Drawing;
using System.Windows.Forms;

namespace tallaTra.DataGridView.ColorPicker
{
    /// <summary>
    /// Cell of a ColorPickerColumn: holds a Color, shows a swatch before the colour's name and is
    /// edited as the name (the colour converter turns "Red" or "255, 0, 0" back into a Color).
    /// </summary>
    public class ColorPickerCell : DataGridViewTextBoxCell
    {
        public override Type ValueType => typeof(Color);

        public override object DefaultNewRowValue => Color.Black;

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int swatchSize = Math.Max(cellBounds.Height - 6, 1);
            DataGridViewCellStyle style = new DataGridViewCellStyle(cellStyle);
            style.Padding = new Padding(cellStyle.Padding.Left + swatchSize + 4, cellStyle.Padding.Top, cellStyle.Padding.Right, cellStyle.Padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, style, advancedBorderStyle, paintParts);

            if (value is Color color)
            {
                Rectangle swatch = new Rectangle(cellBounds.X + 3, cellBounds.Y + 2, swatchSize, swatchSize);
                using (Brush brush = new SolidBrush(color))
                    graphics.FillRectangle(brush, swatch);
                graphics.DrawRectangle(Pens.Black, swatch);
            }
        }
    }
}
