using System.Collections.Generic;

namespace GARVANEX.Authorization.Server {
    /// <summary>
    /// Интерфейс удаленной сервисной оболочки.
    /// </summary>
    public interface IRemoteAuthorizationService {

        /// <summary>
        /// Возвращает список прав пользователя для указанной подсистемы.
        /// </summary>
        /// <param name="hash">Хэш-строка, полученная в результате предыдущего запроса</param>
        /// <param name="subsystemName">Короткое имя подсистемы авторизации</param>
        AuthorizationData GetUserPermissions(byte[] hash, string subsystemName);

        /// <summary>
        /// Получить список строк назначений для данного контекста
        /// </summary>
        /// <param name="context"> контекст, для которого возвращаем список контекстных назначений</param>
        /// <returns> список строк с контекстными назначениями</returns>
        IList<string> GetAssignments(string context);

        /// <summary>
        /// Возвращает значение, показывающее, состоит ли пользователь в указанной роли.
        /// </summary>
        /// <param name="roleName">Имя роли</param>
        bool IsUserInRole(string roleName);

        /// <summary>
        /// Возвращает значение, показывающее, состоит ли пользователь в указанном задании.
        /// </summary>
        /// <param name="taskName">Имя задания</param>
        bool IsUserTask(string taskName);

        /// <summary>
        /// Возвращает значение, показывающее, обладает ли пользователь указанной операцией.
        /// </summary>
        /// <param name="operationName">Имя операции</param>
        bool IsUserOperation(string operationName);

        /// <summary>
        /// Возвращает значение, показывающее, принадлежит ли пользователь к роли, 
        /// соответствующей условию контекста.
        /// </summary>
        /// <param name="context">Описатель контекста</param>
        bool Authorize(string context);

        /// <summary>
        /// Возвращает значения, показывающие, принадлежит ли пользователь к серии
        /// ролей, соответствующих условию контекста.
        /// </summary>
        /// <param name="contexts">Контексты</param>
        bool[] Authorize(string[] contexts);
    }
}
