/*
 * Date and time column with no members of its own; it passes its arguments to the base constructor
 * and differs from the base column only by its type.
 */
using System.Windows.Forms;

namespace tallaTra.AdvancedDataGridView
{
    /// <summary>
    /// date mask: http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.defaultcellstyle(v=vs.110).aspx
    /// </summary>
    public class AdvancedDataGridViewColumnDateTime : AdvancedDataGridViewColumn
    {
        public AdvancedDataGridViewColumnDateTime(string name, string headerText, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
        }
    }
}
