namespace ELSAVIO.Common.NamedPipes
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Text;

    /// <summary>
    /// Client side of a named pipe connection.
    /// </summary>
    public class NamedPipeClient : IDisposable
    {
        private bool disposed_ = false;


        /// <summary>
        /// Occurs when [message received].
        /// </summary>
        public event EventHandler<MessageBytesReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Gets the client stream.
        /// </summary>
        /// <value>
        /// The client stream.
        /// </value>
        public NamedPipeClientStream ClientStream { get; private set; }

        /// <summary>
        /// Gets or sets the client.
        /// </summary>
        /// <value>
        /// The client.
        /// </value>
        private NamedPipeShared.PipeClient Client_ { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedPipeClient" /> class.
        /// </summary>
        /// <param name="aPipeServerPart">a pipe server ussage part.</param>
        /// <param name="aClient">a client.</param>
        public NamedPipeClient(NamedPipeShared.PipeServer aPipeServerPart, NamedPipeShared.PipeClient aClient)
        {
            // store the parts
            this.Client_ = aClient;

            // Create the client stream
            this.ClientStream = new NamedPipeClientStream(NamedPipeShared.ServerName,
                    NamedPipeShared.PipeName(aPipeServerPart),
                    PipeDirection.InOut,
                    PipeOptions.Asynchronous);
        }

        /// <summary>
        /// Connects to the server and starts reading.
        /// </summary>
        /// <param name="timeout">The timeout in milliseconds.</param>
        public void Connect(int timeout = 1000)
        {
            // Throws TimeoutException if no server accepts within the timeout. ReadMode can only
            // be set once the pipe is connected, so this order is required.
            this.ClientStream.Connect(timeout);
            this.ClientStream.ReadMode = PipeTransmissionMode.Message;

            // Start an asynchronous read operation
            var state = new PipeClientState(this.ClientStream);
            // The first read uses the whole 4096-byte buffer. Later reads ask for at most 255
            // bytes, and longer messages are joined from several chunks.
            this.ClientStream.BeginRead(state.Buffer, 0, state.Buffer.Length,
                    ReadCallbackMessageBytes, state);
        }

        /// <summary>
        /// Sends the specified string.
        /// </summary>
        /// <param name="aString">a string.</param>
        public void Send(string aString)
        {
            // Fire and forget. Write errors surface from EndWrite in SendCallback, not from this
            // method.
            var bytes = Encoding.UTF8.GetBytes(aString);

            this.ClientStream.BeginWrite(bytes, 0, bytes.Length, SendCallback, this.ClientStream);
        }

        /// <summary>
        /// Sends the callback.
        /// </summary>
        /// <param name="anAsyncResult">an asynchronous result.</param>
        private void SendCallback(IAsyncResult anAsyncResult)
        {
            NamedPipeClientStream namedPipeClientStream = (NamedPipeClientStream)anAsyncResult.AsyncState;
            try
            {
                namedPipeClientStream.EndWrite(anAsyncResult);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Reads the callback message bytes.
        /// </summary>
        /// <param name="anAsyncResult">an asynchronous result.</param>
        private void ReadCallbackMessageBytes(IAsyncResult anAsyncResult)
        {
            // Chunks accumulate in MessageBytes until the pipe reports the message complete. For
            // example, after the first read, a 600-byte message arrives as 255, 255 and 90 bytes
            // and raises one event.
            var state = (PipeClientState)anAsyncResult.AsyncState;
            int bytesReceived;
            try
            {
                bytesReceived = state.ClientStream.EndRead(anAsyncResult);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (IOException)
            {
                return;
            }
            state.NewMessageBytes(bytesReceived);
            if (state.ClientStream.IsMessageComplete)
            {
                // Handlers run on the thread that completed the read, and the next read starts
                // only after they return. A slow handler therefore delays further input.
                this.OnMessageReceived(new MessageBytesReceivedEventArgs(state.MessageBytes));
                state.MessageBytesClear();
            }

            // The read loop ends once the server side disconnects. No further events are raised
            // after that.
            if (state.ClientStream.IsConnected)
            {
                state.ClientStream.BeginRead(state.Buffer, 0, 255,
                        ReadCallbackMessageBytes, state);
            }
        }

        /// <summary>
        /// Called when [message received].
        /// </summary>
        private void OnMessageReceived(MessageBytesReceivedEventArgs e)
        {
            // Copying the delegate first keeps a handler that unsubscribes between the null check
            // and the call from causing a null reference.
            var handle = this.MessageReceived;
            if (handle != null)
                handle(this, e);
        }

        /// <summary>
        /// Throws if this instance is disposed.
        /// </summary>
        private void DisposedException()
        {
            if (this.disposed_)
                throw new ObjectDisposedException(typeof(NamedPipeClient).Name);
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing. On the finalizer path the stream is not touched, because
            // it may already have been finalized.
            if (this.disposed_)
                return;

            if (disposing)
            {
                this.ClientStream.Dispose();
            }

            this.disposed_ = true;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void Close()
        {
            this.Dispose();
        }


        /// <summary>
        /// Finalizes an instance of the <see cref="NamedPipeClient" /> class.
        /// </summary>
        ~NamedPipeClient()
        {
            this.Dispose(false);
        }

        #endregion

        /// <summary>
        /// Read state of the client.
        /// </summary>
        internal class PipeClientState : NamedPipeState
        {
            /// <summary>
            /// Gets the client stream.
            /// </summary>
            /// <value>
            /// The client stream.
            /// </value>
            public NamedPipeClientStream ClientStream { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="PipeClientState" /> class.
            /// </summary>
            /// <param name="namedPipeClientStream">The named pipe client stream.</param>
            public PipeClientState(NamedPipeClientStream namedPipeClientStream)
                : this(namedPipeClientStream, new byte[PipeClientState.BufferSize])
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="PipeClientState" /> class.
            /// </summary>
            /// <param name="namedPipeClientStream">The named pipe client stream.</param>
            /// <param name="bytes">The bytes.</param>
            public PipeClientState(NamedPipeClientStream namedPipeClientStream, byte[] bytes)
                : base(bytes)
            {
                this.ClientStream = namedPipeClientStream;
            }
        }
    }
}
