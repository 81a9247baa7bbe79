// Stand-in for mpQuickReport.ExternalAccess, the entry of the quick report program (an outside
// report generator) that the project browser's "Quick report" commands call. The report program
// is not rebuilt: the calls only note that no report program is installed.
using System.Diagnostics;
using zalteNia;

namespace mpQuickReport
{
    public class ExternalAccess
    {
        public void CreateReportForProject(INetManager manager) => NotInstalled("project");

        public void CreateReportForCurrentWorkspace(INetManager manager) => NotInstalled("workspace");

        public void CreateReportForSetup(string workspaceId, INetManager manager) => NotInstalled("setup of workspace " + workspaceId);

        private static void NotInstalled(string scope) => Trace.TraceWarning("Quick report for the {0}: no quick report program is installed.", scope);
    }
}
