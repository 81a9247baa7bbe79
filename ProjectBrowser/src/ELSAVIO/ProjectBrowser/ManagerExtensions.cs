using ELSAVIO.Common.Enums;
using mpNetDispatch;
using zalteNia;

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// SendEvent with only the parameters an event uses; the others are passed empty.
    /// </summary>
    public static class ManagerExtensions
    {
        /// <summary>
        /// Passes the two parameters in the first two of the ten by-ref slots and null in the other
        /// eight, then copies the first two back afterwards.
        /// </summary>
        public static bool SendEvent(this INetManager manager, string progId, ManagerEvent managerEvent, ref CEventParameter varEvent1, ref CEventParameter varEvent2)
        {
            object e1 = varEvent1, e2 = varEvent2, e3 = null, e4 = null, e5 = null, e6 = null, e7 = null, e8 = null, e9 = null, e10 = null;
            bool result = manager.SendEvent(progId, managerEvent, ref e1, ref e2, ref e3, ref e4, ref e5, ref e6, ref e7, ref e8, ref e9, ref e10);
            // A slot that comes back holding anything other than a CEventParameter is returned to
            // the caller as null.
            varEvent1 = e1 as CEventParameter;
            varEvent2 = e2 as CEventParameter;
            return result;
        }
    }
}
