using System;

namespace CommonComponents.Directory
{
    /// <summary>
    ///     Информация о сотруднике
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        /// <summary>
        ///     Идентификатор пользователя
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        ///     Единый идентификатор пользователя
        /// </summary>
        public string SsoUserId { get; set; }

        /// <summary>
        ///     SID пользователя
        /// </summary>
        public string ObjectSID { get; set; }

        /// <summary>
        ///     UPN сотрудника
        /// </summary>
        public string UserPrincipalName { get; set; }

        /// <summary>
        ///     Табельний номер
        /// </summary>
        public string TabNum { get; set; }

        /// <summary>
        ///     Код региона
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        ///     Фамилия сотрудника
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        ///     Имя сотрудника
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        ///     Отчество сотрудника
        /// </summary>
        public string Patronymic { get; set; }

        /// <summary>
        ///     Отображаемое имя
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        ///     Описание сотрудника
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     Логин сотрудника
        /// </summary>
        public string LogonName { get; set; }

        /// <summary>
        ///     Код подразделения
        /// </summary>
        public string DepartmentCode { get; set; }

        /// <summary>
        ///     Подразделение
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        ///     Эл. почта сотрудника
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        ///     Телефон сотрудника
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        ///     Адрес рабочего места
        /// </summary>
        public string StreetAddress { get; set; }

        /// <summary>
        ///     Уровень управления
        /// </summary>
        public Level Level { get; set; }

        /// <summary>
        ///     Код управления
        /// </summary>
        public string UFNS { get; set; }

        /// <summary>
        ///     Код инспекции
        /// </summary>
        public string IFNS { get; set; }

        /// <summary>
        ///     Код отдела в инспекции
        /// </summary>
        public string TaxDivisionCode { get; set; }

        /// <summary>
        ///     Код Соно
        /// </summary>
        public string SonoCode { get; set; }

        /// <summary>
        ///     Признак члена федеральной комиссии
        /// </summary>
        public bool IsFku { get; set; }

        /// <summary>
        ///     Признак члена комиссии апелляций
        /// </summary>
        public bool IsCa { get; set; }

        /// <summary>
        ///     Признак члена межведомственкой комиссии
        /// </summary>
        public bool IsMi { get; set; }

        /// <summary>
        ///     Признак члена сервисной комиссии
        /// </summary>
        public bool IsService { get; set; }

        /// <summary>
        ///     Признак подчиненного сотрудника
        /// </summary>
        public bool IsSubordinate { get; set; }
    }
}
