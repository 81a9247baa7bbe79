using System;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Blocks or restores user input to a window
    /// </summary>
    public class CNetInputLocker
    {
        /// <summary>
        /// Sets the block-state of the window corresponding to input windows handler
        /// </summary>
        public static void Block(IntPtr WindowHandler, bool BlockIt)
        {
            // Zero or stale handles are ignored silently, so blocking a closed window does
            // nothing.
            if ((WindowHandler != IntPtr.Zero) && NativeMethods.IsWindow(WindowHandler))
            {
                // Blocking disables the window; passing false enables it again.
                NativeMethods.EnableWindow(WindowHandler, !BlockIt);
            }
        }
    }
}
