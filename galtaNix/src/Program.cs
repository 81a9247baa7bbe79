/*
 * Runs the FormLogfileReport window as the Windows Forms message loop and logs any exception that
 * escapes it.
 */
namespace galtaNix
{
    using System;
    using System.Windows.Forms;
    using ELSAVIO.Common.Logging;

    internal static class Program
    {
        [STAThread]
        private static void Main(){
            try{
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormLogfileReport());
            }catch (Exception ex){
                Logger.Error(ex);
                // Rethrowing keeps the original stack trace, so the process still fails after
                // logging.
                throw;
            }
        }
    }
}
