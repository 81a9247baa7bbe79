using System;
using System.Windows.Forms;
using CALDAZA.SOLROTOR.Common.IPCM.Data;

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// Base of the forms the project browser embeds for a selection (measurements editor, mode
    /// properties viewer): assigning NewData hands the selection to the form through
    /// NewDataProcessing; UnloadProject tells it that the project is gone.
    /// </summary>
    public class ProjectForm : Form
    {
        private NewDataEventArgs newData;

        public event EventHandler<NewDataEventArgs> NewDataProcessing;
        public event EventHandler UnloadProjectProcessing;

        public NewDataEventArgs NewData
        {
            get { return newData; }
            set
            {
                newData = value;
                NewDataProcessing?.Invoke(this, value);
            }
        }

        public void UnloadProject()
        {
            UnloadProjectProcessing?.Invoke(this, EventArgs.Empty);
        }
    }
}
