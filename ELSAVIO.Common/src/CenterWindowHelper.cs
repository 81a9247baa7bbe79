/*
 * Declares an empty internal class with no members, state or behavior.
 */
using ELSAVIO.Common.Logging;
using System.Windows.Forms;

namespace ELSAVIO.Common
{
    class CenterWindowHelper
    {
    }
}
