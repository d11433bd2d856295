namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Класс с информацией об элементе контекста для формирования заголовка окна.
    /// </summary>
    public sealed class ApplicationWindowTitleFragment
    {
        /// <summary>
        /// Идентификатор элемента контекста.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Имя контекста.
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// Имя элемента контекста.
        /// </summary>
        public string Item { get; set; }

        /// <summary>
        /// Формат части строки заголовка окна.
        /// </summary>
        public string Format { get; set; }
    }
}
