/*
 * Base for pipe hosts: creates a ServiceWire named-pipe host under the name IPCM takes from the
 * PipeHost value.
 */
using ServiceWire.NamedPipes;

namespace CALDAZA.SOLROTOR.Common.IPCM
{
    public abstract class IPCMHost : IPCM
    {
        public NpHost HostNamedPipe { get; set; }

        public IPCMHost(PipeHost aPipeHost) : base(aPipeHost)
        {
            HostNamedPipe = new NpHost(PipeHostName);
        }
    }

}
