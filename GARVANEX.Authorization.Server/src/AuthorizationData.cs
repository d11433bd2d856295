using System;

namespace GARVANEX.Authorization.Server {
    /// <summary>
    /// Класс, инкапсулиющий возвращаемые от серверной части результаты - список
    /// прав и хеш.
    /// </summary>
    [Serializable]
    public sealed class AuthorizationData {

        /// <summary>
        /// Короткое имя подсистемы авторизации.
        /// </summary>
        public string Subsystem { set; get; }

        /// <summary>
        /// Сериализованные права
        /// </summary>
        public string Permissions { set; get; }

        /// <summary>
        /// Хеш прав (не рекомендуется использовать другие данные для целей проверки
        /// изменения в правах).
        /// </summary>
        public byte[] Hash { get; set; }
    }
}
