/*
 * An integer grid column that adds no behaviour and hands every constructor argument to the base
 * column.
 */
namespace tallaTra.AdvancedDataGridView
{
    public class AdvancedDataGridViewColumnInteger : AdvancedDataGridViewColumn
    {
        public AdvancedDataGridViewColumnInteger(string name, string headerText, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
        }

    }
}
