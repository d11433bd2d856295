using System;
using CommonComponents.Templates.Query;

namespace CommonComponents.Navigator
{
    /// <summary>Интерфейс серверного навигатора.</summary>
    public interface IServerNavigatorService : INavigatorService
    {
        /// <summary>
        /// Загружает шаблоны навигатора.
        /// </summary>
        NavigatorResult OpenNavigatorTemplate(Uri navigatorTemplateAddress);

        /// <summary>
        /// Загружает шаблоны навигатора.
        /// </summary>
        NavigatorResult OpenNavigatorTemplate(Uri navigatorTemplateAddress, NavigatorParameters parameters);

        /// <summary>Выполняет запрос, на вход шаблон запроса, результат выполнения - данные запроса.</summary>
        /// <returns>Результат выполнения.</returns>
        QueryResult ExecuteQueryTemplate(Uri queryTemplateAddress);

        /// <summary>
        /// Выполняет запрос, на вход шаблон запроса, результат выполнения - данные запроса.
        /// </summary>
        /// <returns>Результат выполнения.</returns>
        QueryResult ExecuteQueryTemplate(Uri queryTemplateAddress, NavigatorParameters parameters);
    }
}
