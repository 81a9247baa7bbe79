// Stand-in for the COM server "MpDllHoster.Application", a program that hosts 32-bit COM
// libraries out of process. Here the hosted library is created in this process, by its ProgId,
// so there is no host process: pid is -1, which the callers read as "no host to end".
using System.Runtime.InteropServices;

namespace MpDllHoster
{
    [ComVisible(true)]
    [Guid("3DBB1207-4F90-4802-93B2-90CFED2C2570")]
    [ProgId("MpDllHoster.Application")]
    public class Application
    {
        public int pid => -1;

        public object Create(string progId) => Microsoft.VisualBasic.Interaction.CreateObject(progId);
    }
}
