using System.Windows.Forms;

namespace tallaTra.AdvancedDataGridView
{
    /// <summary>
    /// Floating menu of the grid; it carries the cell it was opened on to the click handler.
    /// </summary>
    public class mpContextMenuStrip : ContextMenuStrip
    {
        public int rowIndex = -1;
        public int columnIndex = -1;
    }
}
