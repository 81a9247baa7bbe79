namespace ELSAVIO.Common.NamedPipes
{
    using System;
    using System.Text;

    /// <summary>
    /// Buffers of a named pipe read operation.
    /// </summary>
    internal abstract class NamedPipeState
    {
        /// <summary>
        /// The buffer size
        /// </summary>
        protected const int BufferSize = 4096;

        /// <summary>
        /// Gets the buffer.
        /// </summary>
        /// <value>
        /// The buffer.
        /// </value>
        public byte[] Buffer { get; private set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public StringBuilder Message { get; private set; }

        /// <summary>
        /// Gets the message bytes.
        /// </summary>
        /// <value>
        /// The message bytes.
        /// </value>
        public byte[] MessageBytes { get; private set; }

        /// <summary>
        /// News the message bytes.
        /// </summary>
        /// <param name="bytesReceived">The bytes received.</param>
        public void NewMessageBytes(int bytesReceived)
        {
            // A zero-byte read leaves MessageBytes as it is.
            if (bytesReceived == 0)
                return;

            // Grows by copying into a new array, taking only the first bytesReceived bytes of
            // Buffer. For example, chunks of 255 and then 90 bytes give arrays of 255 and then 345
            // bytes.
            var buffer = new byte[this.MessageBytes.Length + bytesReceived];
            System.Buffer.BlockCopy(this.MessageBytes, 0, buffer, 0, this.MessageBytes.Length);
            System.Buffer.BlockCopy(this.Buffer, 0, buffer, this.MessageBytes.Length, bytesReceived);
            this.MessageBytes = buffer;
        }

        /// <summary>
        /// News the message.
        /// </summary>
        /// <param name="bytesReceived">The bytes received.</param>
        public void NewMessage(int bytesReceived)
        {
            if (bytesReceived == 0)
                return;

            this.Message.Append(Encoding.UTF8.GetString(this.Buffer, 0, bytesReceived));
        }

        /// <summary>
        /// Messages the bytes clear.
        /// </summary>
        public void MessageBytesClear()
        {
            // A fresh empty array replaces the old one, so an array already handed to event
            // handlers stays intact.
            this.MessageBytes = new byte[0];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedPipeState" /> class.
        /// </summary>
        public NamedPipeState()
            : this(new byte[NamedPipeState.BufferSize])
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedPipeState" /> class.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        public NamedPipeState(byte[] bytes)
        {
            // Buffer is the read target and is reused for every read. MessageBytes starts empty
            // rather than null, so NewMessageBytes can read its Length.
            this.Buffer = bytes;
            this.Message = new StringBuilder();
            this.MessageBytes = new byte[0];
        }
    }
}
