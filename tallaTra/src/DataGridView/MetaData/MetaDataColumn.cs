/*
 * Defines a grid column that builds its cells from a MetaDataCell and rejects templates of other
 * cell types.
 */
using System.Windows.Forms;

namespace tallaTra.DataGridView.MetaData
{
    public class MetaDataColumn : DataGridViewColumn
    {
        public MetaDataColumn() : base(new MetaDataCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // A null template is accepted, and so is any cell whose runtime type is
                // MetaDataCell or one of its base types.
                if (value != null && !value.GetType().IsAssignableFrom(typeof(MetaDataCell)))
                {
                    throw new System.InvalidCastException("Must be a MetaDataCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
