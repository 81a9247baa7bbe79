namespace ELSAVIO.Common.NamedPipes
{
    using System;

    /// <summary>
    /// Event data for a received message.
    /// </summary>
    public class MessageBytesReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the client data serialized.
        /// </summary>
        /// <value>
        /// The client data serialized.
        /// </value>
        public byte[] ClientDataSerialized { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBytesReceivedEventArgs" /> class.
        /// </summary>
        /// <param name="clientDataSerialized">The client data serialized.</param>
        public MessageBytesReceivedEventArgs(byte[] clientDataSerialized)
        {
            // Handlers can rely on a non-null array. An empty array is accepted.
            if (clientDataSerialized == null)
                throw new ArgumentNullException("clientDataSerialized");

            // The array is stored without copying. The pipe states build a new array for each
            // chunk and on reset, so this array is not reused afterwards.
            this.ClientDataSerialized = clientDataSerialized;
        }
    }
}
