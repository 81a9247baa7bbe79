/*
 * A tab control that turns on optimized double buffering as soon as it is constructed.
 */
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.Common.DerivedClasses
{
    public class TabControlOptimizedDoubleBuffer : TabControl
    {
        public TabControlOptimizedDoubleBuffer()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
