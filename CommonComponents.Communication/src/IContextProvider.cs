namespace CommonComponents.Communication
{
    /// <summary>
    /// Определяет интерфейс сервиса подготовки и инициализацию контекста исполнения команд.
    /// Контекст - это среда, в которой выполняется команды. Контекст включает в себя набор
    /// сервисов, принадлежащих конкретному хосту, в котором инициализирован контекст. Например,
    /// контекст может включать в себя сервис обработки транспортных сообщений.
    /// </summary>
    internal interface IContextProvider
    {
        /// <summary>
        /// Проверяет, доступен ли заданный контекст.
        /// </summary>
        /// <param name="contextName">Локальное имя провайдера контекста.</param>
        /// <returns>Итоговое значение проверки.</returns>
        bool HasContext(string contextName);

        /// <summary>
        /// Выполняет инициализацию контекста исполнения.
        /// </summary>
        /// <param name="contextName">Локальное имя провайдера контекста.</param>
        /// <returns>Объект контекста исполнения.</returns>
        ContextDetails InitializeDefaultContext(string contextName);

        /// <summary>
        /// Выполняет инициализацию контекста исполнения.
        /// </summary>
        /// <param name="contextDescription">Описание контекста исполнения.</param>
        /// <returns>Объект контекста исполнения.</returns>
        ContextDetails InitializeContext(ContextDescription contextDescription);

        /// <summary>
        /// Производит переинициализации заданного контекста.
        /// </summary>
        /// <param name="contextDetails">Переинициализуремый контекст.</param>
        ///<returns>True - переинициализация выполнена успешно, иначе - false.</returns>
        bool TryToReinitializeContext(ContextDetails contextDetails);

        /// <summary>
        /// Возвращает описания контекстов,
        /// предоставляемых провайдером контекста.
        /// </summary>
        /// <param name="contextName">Локальное имя провайдера контекста.</param>
        /// <returns> Массив описаний хостов.</returns>
        ContextDescription[] GetAvailableContext(string contextName);
    }
}
