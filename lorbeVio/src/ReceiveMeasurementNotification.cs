using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    /// <summary>
    /// The viewer's end of the measurement notification pipe. Requests name the data each viewer
    /// wants ("REQ:viewer:type:channel1:channel2" lines); the acquisition answers with lines such as
    /// "DATA-RCV:clientId", which wait in a queue until read.
    /// </summary>
    public class ReceiveMeasurementNotification : IDisposable
    {
        private readonly List<string> _requests = new List<string>();
        private readonly ConcurrentQueue<string> _messages = new ConcurrentQueue<string>();
        private NamedPipeClientStream _pipe;
        private StreamWriter _writer;
        private string _pipeName;

        /// <summary>
        /// Connects to the pipe named prefix + clientId, keeping an open connection to the same
        /// pipe. Returns false when no server answers within a second.
        /// </summary>
        public bool Connection(string clientId, string prefix)
        {
            string pipeName = prefix + clientId;
            if (_pipe != null && _pipe.IsConnected && _pipeName == pipeName)
                return true;
            CloseConnection();
            try
            {
                var pipe = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                pipe.Connect(1000);
                _pipe = pipe;
                _pipeName = pipeName;
                _writer = new StreamWriter(pipe) { AutoFlush = true };
                var reader = new StreamReader(pipe);
                new Thread(() => ReadMessages(reader)) { IsBackground = true }.Start();
                return true;
            }
            catch (Exception e)
            {
                Logger.Info("No measurement pipe " + pipeName + ": " + e.Message);
                return false;
            }
        }

        private void ReadMessages(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    _messages.Enqueue(line);
            }
            catch (Exception) { }
        }

        public void AddDataViewerRequest(string viewerId, List<(string thePeader, int theChannel1, int theChannel2)> requests)
        {
            foreach (var r in requests)
                AddDataViewerRequest(viewerId, r.thePeader, r.theChannel1, r.theChannel2);
        }

        public void AddDataViewerRequest(string viewerId, string type, int channelResponse, int channelExitation)
        {
            lock (_requests)
                _requests.Add($"REQ:{viewerId}:{type}:{channelResponse}:{channelExitation}");
        }

        public void ClearDataViewers()
        {
            lock (_requests)
                _requests.Clear();
        }

        public void SendRequest()
        {
            if (_writer == null) return;
            lock (_requests)
                foreach (string request in _requests)
                    _writer.WriteLine(request);
        }

        /// <summary>
        /// The oldest waiting message, left in the queue; null when none waits.
        /// </summary>
        public string GetTopMostMessage()
        {
            return _messages.TryPeek(out string message) ? message : null;
        }

        public void CloseConnection()
        {
            _writer = null;
            _pipe?.Dispose();
            _pipe = null;
            _pipeName = null;
        }

        public void Dispose()
        {
            CloseConnection();
        }
    }

    /// <summary>
    /// The data stream pipes of the viewers in this process: a viewer's pipe stays locked while it
    /// reads a data block, and the next block may be written once it is unlocked.
    /// </summary>
    public static class CNetMeasurementsReceiver
    {
        /// <summary>
        /// Unlocks the pipe kept under clientId (with keepLocked true, locks it); as nothing here
        /// waits on it, the call has no effect.
        /// </summary>
        public static void UnlockDataStreamPipe(string clientId, bool keepLocked)
        {
        }
    }
}
