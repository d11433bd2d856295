using System.Security.Principal;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// Провайдер уникальной идентификации пользователя для адресации.
    /// </summary>
    internal interface IAddressableUserIdProvider
    {
        /// <summary>
        /// Возвращает идентификатор пользователя выполняющего действия в данный момент в контексте текущего потока.
        /// </summary>
        Recipient GetCurrentUser();
    }
}
