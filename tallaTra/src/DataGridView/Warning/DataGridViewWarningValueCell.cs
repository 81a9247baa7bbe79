/*
 * Shows an integer with a coloured warning icon on the right of a grid cell. The cell reads its
 * value as a WarningValue. GetFormattedValue turns the number into text using the cell style's
 * format string. Paint draws the cell in two passes with the icon between them, so the text never
 * runs under the icon. GetWarningImage maps the light colour to one of the images in a shared
 * static table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELSAVIO.Common.Logging;

namespace tallaTra.DataGridView.Warning
{
    //////////////////////////////////////////////////////////////////////////
    // START CLASS DataGridViewWarningValueCell                             //
    //////////////////////////////////////////////////////////////////////////
    public class DataGridViewWarningValueCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// A transparent 1x1 bitmap sits at index 0 of the table, so a colour with no light still
        /// draws an image without showing anything.
        /// </summary>
        static readonly Image emptyImage = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

        /// <summary>
        /// GetWarningImage indexes this table by the enum value plus one. Paint uses the width of
        /// entry 1 as the icon width for every colour.
        /// </summary>
        static readonly Image[] ballImages = new Image[] { emptyImage,
                                                           Resource.lightOff_16x16,
                                                           Resource.lightRedOn_Size16x16,
                                                           Resource.lightyellowon_size16x16,
                                                           Resource.lightGreenOn_Size16x16
                                                         };

        #region Constructor

        public DataGridViewWarningValueCell() : base()
        {
            // The ValueType setter is sealed, so subclasses can't override it; this constructor
            // setting is the one that applies.
            this.ValueType = typeof(int);
        }
        #endregion Constructor

        #region Properties

        public sealed override Type ValueType
        {
            get
            {
                return base.ValueType;
            }

            set
            {
                base.ValueType = value;
            }
        }
        #endregion Properties




        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Any value that is not a WarningValue, including null, is formatted as an empty
            // string rather than throwing.
            WarningValue warningValue = value as WarningValue;
            object formattedValue = warningValue != null ? warningValue.Value.ToString(cellStyle.Format) : String.Empty;

            return base.GetFormattedValue(formattedValue, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            try { 
                WarningValue warningValue = value as WarningValue;

                // The first pass paints every requested part except the text: background, borders
                // and selection.
                base.Paint(graphics,
                           clipBounds,
                           cellBounds,
                           rowIndex,
                           cellState,
                           value,
                           formattedValue,
                           errorText,
                           cellStyle,
                           advancedBorderStyle,
                           paintParts & ~DataGridViewPaintParts.ContentForeground);

                Image image = GetWarningImage(warningValue != null ? warningValue.LightColor : WarningLightColor.Invisible);

                // Leaves a 2-pixel gap at the right edge. For example, a 100-pixel cell with a
                // 16-pixel icon gives an offset of 82, and the icon is centred vertically.
                int imageLeftOffset = cellBounds.Width - ballImages[1].Width - 2;

                // In a cell too narrow for the icon plus the gap, the icon is not drawn.
                if (imageLeftOffset > 0)
                {
                    graphics.DrawImage(image,
                        new Rectangle(
                            new Point(cellBounds.X + imageLeftOffset, cellBounds.Y + (cellBounds.Height - image.Height) / 2),
                            image.Size));
                }

                // Narrows the text area by the icon width plus 5 pixels, so a 100-pixel cell with
                // a 16-pixel icon leaves 79 pixels for the text.
                cellBounds.Width = cellBounds.Width - (ballImages[1].Width + 5);
                base.Paint(graphics,
                           clipBounds,
                           cellBounds,
                           rowIndex,
                           cellState,
                           value,
                           formattedValue,
                           errorText,
                           cellStyle,
                           advancedBorderStyle,
                           DataGridViewPaintParts.ContentForeground);
            }
            catch (Exception e)
            {
                // A failure is logged and not rethrown, so the grid keeps painting its other cells
                // and this cell may be left partly drawn.
                Logger.Error(e);
            }
        }


        private static Image GetWarningImage(WarningLightColor color)
        {
            try
            {
                // An enum value that falls outside the table makes the indexer throw. It is then
                // rethrown with the colour in the message, which makes the bad value visible in
                // the logs.
                return ballImages[(int)color + 1];
            }
            catch (Exception e)
            {
                throw new Exception("color=" + color.ToString(), e);
            }
        }


    }
    //////////////////////////////////////////////////////////////////////////
    // END   CLASS DataGridViewWarningValueCell                             //
    //////////////////////////////////////////////////////////////////////////
}
