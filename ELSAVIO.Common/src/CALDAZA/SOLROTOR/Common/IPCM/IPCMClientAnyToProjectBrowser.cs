/*
 * Creates a ServiceWire named-pipe client for the IAnyToProjectBrowser contract on the endpoint
 * the base class builds from the pipe host name.
 */
using ServiceWire.NamedPipes;

namespace CALDAZA.SOLROTOR.Common.IPCM
{
    public class IPCMClientAnyToProjectBrowser : IPCMClient
    {
        public NpClient<IAnyToProjectBrowser> ClientNamedPipe { get; set; }

        public IPCMClientAnyToProjectBrowser(PipeHost aPipeHost) : base(aPipeHost)
        {
            ClientNamedPipe = new NpClient<IAnyToProjectBrowser>(EndPointNamedPipe);
        }
    }
}
