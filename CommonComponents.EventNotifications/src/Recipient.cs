using System.Security.Principal;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Получатель уведомления.
    /// </summary>
    public class Recipient
    {
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="identity">идентификатор получаетя.</param>
        public Recipient(WindowsIdentity identity)
        {
            // Throws if identity is null. User can also be null for some identities, which would
            // fail on reading Value.
            Name = identity.Name;
            // The SID is stored as its string form, which is the key used for SID-based
            // addressing.
            SID = UserSid.Of(identity);
        }
        
        /// <summary>
        /// Имя.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// SID.
        /// </summary>
        public string SID { get; private set; }
    }
}
