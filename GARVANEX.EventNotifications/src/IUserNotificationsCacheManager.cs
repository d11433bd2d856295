using CommonComponents.EventNotifications;

namespace GARVANEX.EventNotifications
{
    /// <summary>
    /// Кэш уведомлений пользователя, каким его видит монитор: наблюдаемый и изменяемый.
    /// </summary>
    interface IUserNotificationsCacheManager : INotificationsCacheContributingObserver, IUserNotificationsCacheEditor
    {
    }
}
