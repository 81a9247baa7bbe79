namespace ELSAVIO.Common.Logging
{
    using System;

    /// <summary>
    /// Event data for a mail error.
    /// </summary>
    public class MapiErrorEventArgs : EventArgs
    {
        /// <summary>
        /// The subject
        /// </summary>
        private string subject;

        /// <summary>
        /// The body
        /// </summary>
        private string body;

        /// <summary>
        /// Initializes a new instance of the <see cref="MapiErrorEventArgs" /> class.
        /// </summary>
        /// <param name="subject">The subject.</param>
        /// <param name="body">The body.</param>
        public MapiErrorEventArgs(string subject, string body)
        {
            // Both values are stored as passed, and null is accepted.
            this.subject = subject;
            this.body = body;
        }


        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        /// <value>
        /// The body.
        /// </value>
        public string Body
        {
            // The properties are writable. A handler that changes them changes what later handlers
            // of the same event see.
            get { return this.body; }
            set { this.body = value; }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        public string Subject
        {
            get { return this.subject; }
            set { this.subject = value; }
        }
    }
}
