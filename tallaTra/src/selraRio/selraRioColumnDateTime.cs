using System.Windows.Forms;

namespace tallaTra.selraRio
{
    /// <summary>
    /// date mask: http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.defaultcellstyle(v=vs.110).aspx
    /// </summary>
    public class selraRioColumnDateTime : selraRioColumn
    {
        /// <summary>
        /// Date column; the display format is set through the column's default cell style.
        /// </summary>
        public selraRioColumnDateTime(string name, string headerText, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
        }
    }
}
