/*
 * Creates a named-pipe client for the IProjectBrowserToOperatingDeflectionShape interface, using
 * the endpoint that the IPCMClient base class exposes for the given pipe host.
 */
using CALDAZA.SOLROTOR.MeasurementsEditor;
using ELSAVIO.Common.IPCM.Interfaces;
using ServiceWire.NamedPipes;

namespace CALDAZA.SOLROTOR.Common.IPCM
{
    public class IPCMClientProjectBrowserToOperatingDeflectionShape : IPCMClient
    {
        public NpClient<IProjectBrowserToOperatingDeflectionShape> ClientNamedPipe { get; set; }

        public IPCMClientProjectBrowserToOperatingDeflectionShape(PipeHost aPipeHost) : base(aPipeHost)
        {
            // This runs after base(aPipeHost) has finished, so EndPointNamedPipe is read only once
            // the base constructor has run.
            ClientNamedPipe = new NpClient<IProjectBrowserToOperatingDeflectionShape>(base.EndPointNamedPipe);
        }
    }
}
