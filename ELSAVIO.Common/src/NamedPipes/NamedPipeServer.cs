namespace ELSAVIO.Common.NamedPipes
{
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Server side of a named pipe connection.
    /// </summary>
    public class NamedPipeServer : IDisposable
    {
        private bool disposed_ = false;
        private CancellationTokenSource cancellationTokenSource_;


        /// <summary>
        /// Occurs when [message received].
        /// </summary>
        public event EventHandler<MessageBytesReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Gets the server stream.
        /// </summary>
        /// <value>
        /// The server stream.
        /// </value>
        public NamedPipeServerStream ServerStream { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedPipeServer"/> class.
        /// </summary>
        /// <param name="aPipeServerPart">The pipe server part.</param>
        public NamedPipeServer(NamedPipeShared.PipeServer aPipeServerPart)
        {
            // Message mode keeps each client write a separate message. MaxAllowedServerInstances
            // lets several servers share this pipe name. The in and out buffers are 2048 bytes
            // each.
            this.ServerStream = new NamedPipeServerStream(NamedPipeShared.PipeName(aPipeServerPart),
                    PipeDirection.InOut,
                    NamedPipeServerStream.MaxAllowedServerInstances,
                    PipeTransmissionMode.Message,
                    PipeOptions.Asynchronous,
                    2048,
                    2048);

            // Its token only travels into the read state. The source is disposed together with the
            // server.
            this.cancellationTokenSource_ = new CancellationTokenSource();
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // Does nothing while a client is connected. Otherwise it starts an asynchronous wait
            // for the next client.
            if (this.ServerStream.IsConnected)
                return;

            this.Start(this.cancellationTokenSource_.Token);
        }

        /// <summary>
        /// Starts the specified token.
        /// </summary>
        /// <param name="token">The token.</param>
        public void Start(CancellationToken token)
        {
            var state = new PipeServerState(this.ServerStream, token);
            this.ServerStream.BeginWaitForConnection(ConnectionCallback, state);
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Sends the specified serialized client data.
        /// </summary>
        /// <param name="theSerializedClientData">The serialized client data.</param>
        public void Send(byte[] theSerializedClientData)
        {
            // The bytes go out as one message. Write errors surface from EndWrite in SendCallback,
            // not from this method.
            this.ServerStream.BeginWrite(theSerializedClientData, 0, theSerializedClientData.Length,
                    SendCallback, this.ServerStream);
        }

        /// <summary>
        /// Connections the callback.
        /// </summary>
        /// <param name="anAsyncResult">an asynchronous result.</param>
        private void ConnectionCallback(IAsyncResult anAsyncResult)
        {
            // Once a client connects, reading starts in chunks of at most 255 bytes, although the
            // buffer holds 4096.
            var state = (PipeServerState)anAsyncResult.AsyncState;
            try
            {
                state.ServerStream.EndWaitForConnection(anAsyncResult);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (IOException)
            {
                return;
            }

            state.ServerStream.BeginRead(state.Buffer, 0, 255,
                    ReadMessageBytesCallback, state);
        }

        /// <summary>
        /// Sends the callback.
        /// </summary>
        /// <param name="anAsyncResult">an asynchronous result.</param>
        private void SendCallback(IAsyncResult anAsyncResult)
        {
            NamedPipeServerStream namedPipeServerStream = (NamedPipeServerStream)anAsyncResult.AsyncState;
            try
            {
                namedPipeServerStream.EndWrite(anAsyncResult);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Reads the message bytes callback.
        /// </summary>
        /// <param name="anAsyncResult">an asynchronous result.</param>
        private void ReadMessageBytesCallback(IAsyncResult anAsyncResult)
        {
            // If the client has gone, the read is not restarted and the loop ends.
            if (this.ServerStream.IsConnected)
            {
                var state = (PipeServerState)anAsyncResult.AsyncState;
                if (state.ServerStream.IsConnected)
                {
                    // A return of zero bytes leaves both the text and the byte buffers unchanged.
                    var bytesReceived = state.ServerStream.EndRead(anAsyncResult);
                    if (bytesReceived > 0)
                    {
                        // read the bytes and organize them into a string
                        var text = Encoding.UTF8.GetString(state.Buffer, 0, bytesReceived);
                        // The decoded text is only checked for length below. Handlers receive the
                        // raw MessageBytes.
                        state.Message.Append(text);
                        state.NewMessageBytes(bytesReceived);
                    }

                    // A complete non-empty message raises the event. A complete empty message
                    // disconnects the client. After that IsConnected is false, and Start must be
                    // called again to accept another client.
                    if (state.ServerStream.IsConnected && state.ServerStream.IsMessageComplete)
                    {
                        // if a message has been buffered, raise the message received event
                        if (state.Message != null &&
                            state.Message.Length > 0)
                        {
                            this.OnMessageReceived(new MessageBytesReceivedEventArgs(state.MessageBytes));
                            state.MessageBytesClear();
                            state.Message.Clear();
                        }
                        else
                        {
                            try
                            {
                                // Errors here are ignored because the pipe may already be broken.
                                this.ServerStream.Disconnect();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                // Re-arms the read for the next chunk or the next message.
                if (state.ServerStream.IsConnected)
                {
                    // get ready for more client input
                    state.ServerStream.BeginRead(state.Buffer, 0, 255,
                            ReadMessageBytesCallback, state);
                }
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
                throw new ObjectDisposedException(typeof(NamedPipeServer).Name);
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing. The token source is released first, then the stream.
            if (this.disposed_)
                return;

            if (disposing)
            {
                this.cancellationTokenSource_.Dispose();
                this.ServerStream.Dispose();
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
        /// Finalizes an instance of the <see cref="NamedPipeServer" /> class.
        /// </summary>
        ~NamedPipeServer()
        {
            this.Dispose(false);
        }

        #endregion

        /// <summary>
        /// Read state of the server.
        /// </summary>
        internal class PipeServerState : NamedPipeState
        {
            /// <summary>
            /// Gets the server stream.
            /// </summary>
            /// <value>
            /// The server stream.
            /// </value>
            public NamedPipeServerStream ServerStream { get; private set; }

            /// <summary>
            /// Gets the external cancellation token.
            /// </summary>
            /// <value>
            /// The external cancellation token.
            /// </value>
            public CancellationToken ExternalCancellationToken { get; private set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="PipeServerState" /> class.
            /// </summary>
            /// <param name="pipeServer">The pipe server.</param>
            /// <param name="token">The token.</param>
            public PipeServerState(NamedPipeServerStream pipeServer, CancellationToken token)
                : this(pipeServer, new byte[PipeServerState.BufferSize], token)
            {
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="PipeServerState" /> class.
            /// </summary>
            /// <param name="serverStream">The server stream.</param>
            /// <param name="buffer">The buffer.</param>
            /// <param name="token">The token.</param>
            public PipeServerState(NamedPipeServerStream serverStream, byte[] buffer, CancellationToken token)
                : base(buffer)
            {
                this.ServerStream = serverStream;
                this.ExternalCancellationToken = token;
            }
        }
    }
}
