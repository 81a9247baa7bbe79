/*
 * A text-box column whose new cells are created from a DataGridViewWarningValueCell template. Its
 * sealed CellTemplate override only passes the value through to the base class.
 */
using System.Windows.Forms;

namespace tallaTra.DataGridView.Warning
{
    public class DataGridViewWarningValueColumn : DataGridViewTextBoxColumn
    {
        #region Constructors

        public DataGridViewWarningValueColumn() : base()
        {
            // The grid clones this template for each new row, so all of the column's cells draw
            // warning icons.
            this.CellTemplate = new DataGridViewWarningValueCell();
        }                                                             
        #endregion

        #region Properties

        public sealed override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }

            set
            {
                base.CellTemplate = value;
            }
        }
        #endregion
    }  
}
