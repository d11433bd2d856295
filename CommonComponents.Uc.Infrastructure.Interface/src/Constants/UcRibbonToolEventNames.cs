namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Имена событий. Тип события - UcRibbonToolEvent
    /// </summary>
    public class UcRibbonToolEventNames
    {
        /// <summary>
        /// Every event name is this prefix plus a suffix, so each name is unique only through its
        /// suffix.
        /// </summary>
        private const string fixedPart = @"UcRibbonToolEvent: CommonComponents.UnifiedClient.";
        /// <summary>
        /// Событие, срабатывает при клике мышью на элементе окна
        /// </summary>
        public const string ToolClick = fixedPart + "ToolClick";

        /// <summary>
        /// Событие, срабатывает при двойном клике мышью на элементе окна
        /// </summary>
        public const string ToolDoubleClick = fixedPart + "ToolDoubleClick";

        /// <summary>
        /// Событие, срабатывает при изменении значения элемента окна. Только для редактируемых элементов
        /// </summary>
        public const string ToolValueChanged = fixedPart + "ToolValueChanged";

		/// <summary>
		/// Событие. Генерируется до разворачивания ленточного инструмента <see cref="T:Infragistics.Win.Ultra.UltraPopupControlContainer"/>.
		/// </summary>
        public const string BeforeToolDropdown = fixedPart + "BeforeToolDropdown";
        
		/// <summary>
		/// Событие. Возникает до выхода из режима редактирования инструмента.
		/// </summary>
        public const string BeforeToolExitEditMode = fixedPart + "BeforeToolExitEditMode";

		/// <summary>
		/// Событие. Возникает до того как инструмент перейдет в режим редактирования.
		/// </summary>
        public const string BeforeToolEnterEditMode = fixedPart + "BeforeToolEnterEditMode";

		/// <summary>
		/// Событие. Возникает после того как инструмент вышел из режима редактирования и все изменения внесенные в инструмент отобразились в ленте.
		/// </summary>
        public const string AfterToolExitEditMode = fixedPart + "AfterToolExitEditMode";

		/// <summary>
		/// Событие. Возникает после того как инструмент перешел в режим редактирования и все изменения внесенные в инструмент отобразились в ленте.
		/// </summary>
        public const string AfterToolEnterEditMode = fixedPart + "AfterToolEnterEditMode";

		/// <summary>
		/// Событие. Возникает сразу после разворачивания ленточного инструмента <see cref="T:Infragistics.Win.Ultra.UltraPopupControlContainer"/>.
		/// </summary>
        public const string AfterToolDropdown = fixedPart + "AfterToolDropdown";

    }
}
