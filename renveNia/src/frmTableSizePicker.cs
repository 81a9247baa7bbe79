using System.Windows.Forms;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common;

namespace renveNia
{
    public partial class frmTableSizePicker : System.Windows.Forms.Form
    {
    }
}
