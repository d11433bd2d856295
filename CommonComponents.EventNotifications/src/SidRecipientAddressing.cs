/*
 * Fixes addressing to Windows account SIDs and accepts only direct-by-type delivery.
 */
namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Addressable to Windows NT account security identificators.
    /// </summary>
    public class SidRecipientAddressing: RecipientAddressingMode
    {
        public sealed override bool IsCompatibleWith(NotificationDeliveryMethod notificationDeliveryMethod)
        {
            // The enum aliases DirectDelivery and Immediate share this value, so they also pass.
            return notificationDeliveryMethod == NotificationDeliveryMethod.DirectDeliveryByType;
        }

        public SidRecipientAddressing() : base(RecipientAddressing.WindowsIdentitySecurityId)
        { 
        }
    }
}
