using System;
namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Класс описывает операцию управления хостом.
    /// </summary>
    internal class HostsManagementOperation
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="operationType">Вид операции управления хостом.</param>
        /// <param name="initiatorFriendlyName">Описание сущности (процесса хоста, оворшего управляющую операцию),
        /// инициировавшей операцию</param>
        /// <param name="reason">Причина управляющей операции.</param>
        internal HostsManagementOperation(HostsManagementOperationTypes operationType, string initiatorFriendlyName
            , string reason)
        {
            #region Проверка входных параметров.
            // An empty name is rejected the same way as null, so every operation carries a
            // readable initiator.
            if (string.IsNullOrEmpty(initiatorFriendlyName))
            {
                throw new ArgumentNullException("Должен быть указан инициатор операции остановки хоста initiatorFriendlyName");
            }
            // The reason follows the same rule: null and empty are both rejected.
            if (string.IsNullOrEmpty(reason))
            {
                throw new ArgumentNullException("Должна быть указана причина остановки хоста reason");
            }
            // Only these two operation kinds are accepted; any other enum value throws before any
            // field is set.
            if ((operationType != HostsManagementOperationTypes.ReloadAllLogicalHosts) && (operationType != HostsManagementOperationTypes.ShutDown))
            {
                throw new ArgumentException("Вид операции может принимать значения ReloadAllLogicalHosts или ShutDown");
            }
            #endregion

            Type = operationType;
            Reason = reason;
            InitiatorFriendlyName = initiatorFriendlyName;
            // The registration time is taken once, in local time, when the operation is built, not
            // when it is carried out.
            RegisrtrationDateTime = DateTime.Now;
        }

        /// <summary>
        /// Вид операции управления хостом.
        /// </summary>
        internal HostsManagementOperationTypes Type { get; private set; }

        /// <summary>
        /// Причина управляющей операции.
        /// </summary>
        internal string Reason { get; private set; }

        /// <summary>
        /// Описание сущности (процесса хоста, оворшего управляющую операцию), инициировавшей операцию
        /// </summary>
        internal string InitiatorFriendlyName { get; private set; }

        /// <summary>
        /// Дата и время публикации операции.
        /// </summary>
        internal DateTime RegisrtrationDateTime { get; private set; }
    }
}
