/*
 * Base classes for the named-pipe links: IPCM turns a PipeHost value into its string name, and
 * IPCMClient wraps that name in a ServiceWire endpoint that derived clients connect through.
 */
using ServiceWire.NamedPipes;

namespace CALDAZA.SOLROTOR.Common.IPCM
{
    public abstract class IPCMClient : IPCM
    {
        protected NpEndPoint EndPointNamedPipe { get; set; }

        public IPCMClient(PipeHost aPipeHost) : base(aPipeHost)
        {
            EndPointNamedPipe = new NpEndPoint(PipeHostName);
        }
    }

    public abstract class IPCM
    {
        protected string PipeHostName { get; set; }

        public IPCM(PipeHost aPipeHost)
        {
            PipeHostName = aPipeHost.ToString();
        }

        IPCM() { }
    }
}
