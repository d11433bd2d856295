using System.Collections.Generic;

namespace CommonComponents.Directory
{
    /// <summary>
    /// Предоставляет информацию о сотруднике (ах) (с кэшированием)
    /// </summary>
    public interface IUserInfoService
    {

        /// <summary>Получить идентификтор зарегистрировавшегося в текущий момент пользователя</summary>
        /// <returns>Пользователь</returns>
        string GetCurrentUserId();

        /// <summary>Получить информацию о зарегистрировавшемся в текущий момент сотруднике</summary>
        /// <returns>Сотрудник</returns>
        UserInfo GetCurrentUserInfo();

        /// <summary>
        /// Получить информацию о компьютере
        /// </summary>
        /// <returns>Компьютер</returns>
        [System.Obsolete("В связи с отказом от Active Directory данный метод более не доступен", false)]
        ComputerInfo GetCurrentComputerInfo();

        /// <summary>
        /// Получить информацию о сотруднике с указанным SID
        /// </summary>
        /// <param name="sid">Уникальный код</param>
        /// <returns>Сотрудник</returns>
        UserInfo GetUserInfoBySID(string sid);

        /// <summary>
        /// Получить информацию о сотруднике по его идентификатору
        /// </summary>
        /// <param name="userId">Идентификатор пользователя</param>
        /// <returns>Сотрудник</returns>
        UserInfo GetUserInfoByUserId(string userId);

        /// <summary>Получить информацию о сотруднике</summary>
        /// <param name="userName">Логин сотрудника</param>
        /// <returns>Сотрудник</returns>
        UserInfo GetUserInfoByPrincipalName(string userName);

        /// <summary>
        /// Получить информацию о сотрудниках
        /// </summary>
        /// <param name="userIds">Список идентификаторов пользователей</param>
        /// <returns>Список сотрудников</returns>
        IList<UserInfo> GetUserInfoList(IList<string> userIds);

        /// <summary>
        /// Получить информацию о сотрудниках
        /// </summary>
        /// <param name="userNames">Список логинов сотрудников</param>
        /// <returns>Список сотрудников</returns>
        IList<UserInfo> GetUserInfoListByPrincipalNames(IList<string> userNames);

        /// <summary>
        /// Определить SID по полным полям DN
        /// </summary>
        /// <param name="namesOrSids">Список полных имен</param>
        /// <returns>Список SID</returns>
        [System.Obsolete("В связи с отказом от Active Directory данный метод будет недоступен", false)]
        IList<string> ResolveToSID(IEnumerable<string> namesOrSids);

        /// <summary>
        /// Определить UserInfo по полным полям DN
        /// </summary>
        /// <param name="namesOrSids">Список полных имен</param>
        /// <returns>Список UserInfo</returns>
        [System.Obsolete("В связи с отказом от Active Directory данный метод будет недоступен", false)]
        IList<UserInfo> ResolveToUserInfo(IEnumerable<string> namesOrSids);
    }
}
