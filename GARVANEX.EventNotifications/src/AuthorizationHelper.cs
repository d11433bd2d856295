namespace GARVANEX.EventNotifications
{
    using System;
    using System.Globalization;

    using CommonComponents.Authorization;
    using CommonComponents.GenericHost;

    /// <summary>
    /// Класс, инкапсулирующий код авторизации посредством <see cref="IAuthorizationService"/>
    /// </summary>
    internal static class AuthorizationHelper
    {
        /// <summary>
        /// Возвращает информацию об авторизации для получения уведомлений указанным получателем
        /// или группой получателей.
        /// </summary>
        /// <param name="recipientName">Имя получателя или группы получателей уведомлений</param>
        /// <returns>Информация об авторизации <see cref="AuthorizationInfo"/></returns>
        internal static AuthorizationInfo GetNotificationRecievingInfo(string recipientName)
        {
            // The rule string is passed to the authorization service as-is; only the failure
            // message holds the recipient name.
            return new AuthorizationInfo(
                "o:GARVANEX.BPM_NotificationsGetting",
                string.Format(
                    CultureInfo.CurrentCulture,
                    Messages.RecipientAuthorizationFailed,
                    recipientName));
        }

        /// <summary>
        /// Возвращает информацию об авторизации для отправки уведомлений
        /// </summary>
        /// <param name="recipientName">Имя получателя или группы получателей уведомлений</param>
        /// <returns>Информация об авторизации <see cref="AuthorizationInfo"/></returns>
        internal static AuthorizationInfo GetNotificationDispatchInfo(string recipientName)
        {
            // The parameter is named recipientName, but its value goes only into the dispatcher
            // authorization failure message.
            return new AuthorizationInfo(
                "o:GARVANEX.BPM_NotificationsDispatch",
                string.Format(
                    CultureInfo.CurrentCulture,
                    Messages.DispatcherAuthorizationFailed,
                    recipientName));
        }

        /// <summary>
        /// Checks only the rule; the failure message inside authorizationInfo is not used here.
        /// </summary>
        internal static bool Authorize(AuthorizationInfo authorizationInfo)
        {
            if (authorizationInfo == null)
            {
                throw new ArgumentNullException("authorizationInfo");
            }

            return AuthorizationService.Authorize(authorizationInfo.AuthorizationRule);
        }
        private static IAuthorizationService AuthorizationService
        {
            get
            {
                // Looks up the service from the host on every access, so the host must have
                // IAuthorizationService registered before Authorize is first called.
                return Host.Services.Get<IAuthorizationService>();
            }
        }
    }
}
