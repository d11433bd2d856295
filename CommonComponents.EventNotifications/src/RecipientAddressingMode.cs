namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// The base class for all recipient addressing modes.
    /// </summary>
    public abstract class RecipientAddressingMode
    {
        /// <summary>
        /// Each addressing mode states which delivery methods it can be used with.
        /// </summary>
        public abstract bool IsCompatibleWith(NotificationDeliveryMethod notificationDeliveryMethod);
        protected internal RecipientAddressingMode(RecipientAddressing recipientAddressing)
        {
            // The addressing kind is fixed at construction and cannot change afterwards.
            AddressingMode = recipientAddressing;
        }

        public RecipientAddressing AddressingMode { get; private set; }
    }
}
