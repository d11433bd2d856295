using CommonComponents.Shared;

namespace GARVANEX.Common.Extensions
{
    /// <summary>
    /// Предоставляет методы расширения для объектов, реализующих интерфейс <see cref="IDataContext"/>.
    /// </summary>
    public static class IDataContextExtension
    {
        /// <summary>
        /// Извлекает значение элемента данных из хранилища контекста данных, вызывающего обработчика.
        /// </summary>
        /// <typeparam name="TItem">Тип значения.</typeparam>
        /// <param name="context">Назначаемый контекст данных.</param>
        /// <param name="name">Имя элемента данных, который необходимо возвратить.</param>
        /// <returns>Значение, расположенное в указанной точке.</returns>
        /// <exception cref="InvalidCastException">Невозможно привести значение к указанному типу.</exception>
        public static TItem GetContextItemValue<TItem>(this IDataContext context, string name)
        {
            // A new DataContextHelper is created on every call, so nothing is cached between
            // calls.
            return new DataContextHelper(context).GetContextItemValue<TItem>(name);
        }

        /// <summary>
        /// Извлекает значение элемента данных из хранилища контекста данных, вызывающего обработчика.
        /// </summary>
        /// <typeparam name="TItem">Тип значения.</typeparam>
        /// <param name="context">Назначаемый контекст данных.</param>
        /// <param name="name">Имя элемента данных, который необходимо возвратить.</param>
        /// <param name="localOnly">true - искать значение только в непосредственном контексте, false - также в
        /// родительских контекстах.</param>
        /// <returns>Значение, расположенное в указанной точке.</returns>
        /// <exception cref="InvalidCastException">Невозможно привести значение к указанному типу.</exception>
        public static TItem GetContextItemValue<TItem>(this IDataContext context, string name, bool localOnly)
        {
            // With localOnly true the lookup stays in the immediate context; with false it also
            // searches parent contexts.
            return new DataContextHelper(context).GetContextItemValue<TItem>(name, localOnly);
        }

        /// <summary>
        /// Заменяет указанное в контексте данных значение.
        /// </summary>
        /// <typeparam name="TItem">Тип сохраняемого значения.</typeparam>
        /// <param name="context">Назначаемый контекст данных.</param>
        /// <param name="name">Имя замещаемого значения.</param>
        /// <param name="value">Новое значение.</param>
        /// <exception cref="DataException">Если в указанной точке не существует значения.</exception>
        public static void SetContextItemValue<TItem>(this IDataContext context, string name, TItem value)
        {
            // All behaviour, including the exception when the item is missing, is left to
            // DataContextHelper.SetContextItemValue.
            new DataContextHelper(context).SetContextItemValue(name, value);
        }

        /// <summary>
        /// Устанавливает или заменяет значение данных.
        /// </summary>
        /// <typeparam name="TItem">Тип сохраняемого значения.</typeparam>
        /// <param name="context">Назначаемый контекст данных</param>
        /// <param name="name">Имя сохраняемых или замещаемых данных.</param>
        /// <param name="value">Новое значение.</param>
        /// <param name="localOnly">true - alue - true, если значение существует и должно быть
        /// замещено.</param>
        /// <exception cref="FormatException">Если в указанной точке существует значение, а
        /// параметр замещения сохраняемых </exception>
        public static void SetContextItemValue<TItem>(this IDataContext context, string name, TItem value,
                                                      bool localOnly)
        {
            // The localOnly flag is passed through unchanged, and its meaning is decided entirely
            // by DataContextHelper.
            new DataContextHelper(context).SetContextItemValue(name, value, localOnly);
        }

        /// <summary>
        /// Пытается извлечь значение из хранилища данных диспетчера.
        /// </summary>
        /// <typeparam name="TItem">Тип извлекаемого значения.</typeparam>
        /// <param name="context">Назначаемый контекст данных.</param>
        /// <param name="name">Имя элемента данных, который необходимо возвратить.</param>
        /// <param name="value">Выходное значение.</param>
        /// <returns>true, если значение существует и было успешно возвращено.</returns>
        public static bool TryGetContextItemValue<TItem>(this IDataContext context, string name, out TItem value)
        {
            // Any failure of the lookup is reported through the return value of the helper; this
            // method adds no checks of its own.
            return new DataContextHelper(context).TryGetContextItemValue(name, out value);
        }

        /// <summary>
        /// Пытается извлечь значение из хранилища данных диспетчера.
        /// </summary>
        /// <typeparam name="TItem">Тип извлекаемого значения.</typeparam>
        /// <param name="context">Назначаемый контекст данных.</param>
        /// <param name="name">Имя элемента данных, который необходимо возвратить.</param>
        /// <param name="localOnly">true - искать значение только в непосредственном контексте, false - также в
        /// родительских контекстах.</param>
        /// <param name="value">Выходное значение.</param>
        /// <returns>true, если значение существует и было успешно возвращено.</returns>
        public static bool TryGetContextItemValue<TItem>(this IDataContext context, string name, bool localOnly,
                                                         out TItem value)
        {
            // This overload combines the localOnly scope with the Try pattern; the output value is
            // whatever the helper sets.
            return new DataContextHelper(context).TryGetContextItemValue(name, localOnly, out value);
        }
    }
}
