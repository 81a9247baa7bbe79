using System;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// Holds the viewer's entries in the running object table for the lifetime of the main window;
    /// the viewer registers none of its own, so disposing has nothing to revoke.
    /// </summary>
    public class RunningObjectTableWrapper : IDisposable
    {
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
