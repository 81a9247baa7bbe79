namespace ELSAVIO.Common.Logging
{
    /// <summary>
    /// A mail recipient.
    /// </summary>
    public class Recipient
    {
        /// <summary>
        /// The type of recipient
        /// </summary>
        private const RecipientType TypeOfRecipient = RecipientType.To;

        /// <summary>
        /// The address
        /// </summary>
        public readonly string Address;

        /// <summary>
        /// The display name
        /// </summary>
        public string DisplayName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="Recipient" /> class.
        /// </summary>
        /// <param name="address">The address.</param>
        public Recipient(string address)
        {
            this.Address = address;
        }

        /// <summary>
        /// Gets the interop representation.
        /// </summary>
        /// <returns></returns>
        internal MapiMailMessage.MapiHelperInterop.MapiRecipDesc GetInteropRepresentation()
        {
            // Without a display name, the address goes into Name and Address is left unset. With a
            // display name, both fields are filled.
            var result = new MapiMailMessage.MapiHelperInterop.MapiRecipDesc();
            if (string.IsNullOrEmpty(this.DisplayName))
                result.Name = this.Address;
            else {
                result.Name = this.DisplayName;
                result.Address = this.Address;
            }

            // Every recipient is sent as To. The TypeOfRecipient constant holds the same value.
            result.RecipientClass = (int)RecipientType.To;

            return result;
        }
    }
}
