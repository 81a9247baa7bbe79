using System;

namespace ELSAVIO.Mainframe
{
    static class Program
    {
        /// <summary>
        /// The viewer's entry point: the out-of-process COM server runs the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ExeCOMServer.Instance.Start();
        }
    }
}
