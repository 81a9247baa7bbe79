using System;
using System.Linq;

namespace CALDAZA.SOLROTOR.Common.IPCM.Data
{
    /// <summary>
    /// Carries the received ClientData and an optional feedback callback. Dispose releases nothing
    /// and only records that it ran.
    /// </summary>
    public class NewDataEventArgs : EventArgs, IDisposable
    {
        public ClientData ClientData { get; private set; }
        public Action<ClientData> ActionFeedBack { get; private set; }

        public NewDataEventArgs(ClientData clientData, Action<ClientData> actionFeedBack = null)
        {
            ClientData = clientData;
            ActionFeedBack = actionFeedBack;
        }

        public override string ToString()
        {
            // Formats as "path: table: firstId" with ", ..." when there is more than one id. An
            // empty ListOfIds makes First() throw InvalidOperationException.
            return string.Format("{0}: {1}: {2}{3}", ClientData.ProjectDatabasePath, ClientData.Table, ClientData.ListOfIds.First(), ClientData.ListOfIds.Count > 1 ? ", ..." : string.Empty);
        }

        #region IDisposable Support
        private bool _disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) { return; }

            // To detect redundant calls
            if (disposing)
            {
                // Managed objects
            }

            _disposed = true;
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Nothing is left for the finalizer to do once Dispose(true) has run.
            GC.SuppressFinalize(this);
        }

        public void Close()
        {
            Dispose();
        }

        ~NewDataEventArgs()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }
        #endregion
    }
}
