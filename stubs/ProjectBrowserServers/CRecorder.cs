// Stand-in for the recorder component of the workspace COM server (class id 89E1C0DB-..., coclass
// interface LibWorkspace.CRecorder), which the project browser creates to write recorder overview
// files (.sov). The component itself is an outside program and is not rebuilt: it writes no
// overview and says so by returning false.
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    [ComVisible(true)]
    [Guid("89E1C0DB-8829-4A08-A86E-3BEEEC79F233")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CRecorderClass : CRecorder
    {
        public string Name { get; set; } = "Recorder";

        public bool GenerateRecorderOverview(string RecorderFile, int Type)
        {
            return false;
        }
    }
}
