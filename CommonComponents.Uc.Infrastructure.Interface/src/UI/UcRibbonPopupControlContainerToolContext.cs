using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// Контекст, позволяющий задать контейнер для использования с ленточным представлением
    /// </summary>
    public class UcRibbonPopupControlContainerToolContext: UcRibbonToolContext
    {
        #region private fields
        private ITypedDataContextItem<string> controlNameItem;
        private ITypedDataContextItem<Control> controlItem;
        private ITypedDataContextItem<UcRibbonDropDownArrowStyle> dropDownArrowStyleItem;
        #endregion

        /// <summary>
        /// Создаст новый экземпляр <see cref="UcRibbonPopupControlContainerToolContext"/>
        /// </summary>
        /// <param name="owner">Контекст владельца</param>
        /// <param name="visualizationItemName">Имя части визуализации</param>
        public UcRibbonPopupControlContainerToolContext(PresentationContext owner, string visualizationItemName) : base(owner, visualizationItemName, null) {}

        /// <summary>
        /// Создаст новый экземпляр <see cref="UcRibbonPopupControlContainerToolContext"/>
        /// </summary>
        /// <param name="owner">Контекст владельца</param>
        /// <param name="visualizationItemName">Имя части визуализации</param>
        /// <param name="commandName">Имя команды</param>
        public UcRibbonPopupControlContainerToolContext(PresentationContext owner, string visualizationItemName, string commandName) : base(owner, visualizationItemName, commandName) {}

        /// <summary>
        /// Инициализация
        /// </summary>
        protected override void Initialize()
        {
            // The base initialization runs first, so InternalContext exists before the items are
            // added.
            base.Initialize();

            // The items are created with default values: a null name, a null control and the
            // default arrow style.
            controlNameItem = new ValidatableDataContextItem<string>("ControlName");
            controlItem = new ValidatableDataContextItem<Control>("Control");
            dropDownArrowStyleItem = new ValidatableDataContextItem<UcRibbonDropDownArrowStyle>("DropDownArrowStyle");

            // These names are the keys in InternalContext. Renaming them changes how the
            // properties are looked up by name.
            this.InternalContext.Add(dropDownArrowStyleItem);
            this.InternalContext.Add(controlItem);
            this.InternalContext.Add(controlNameItem);
        }

        /// <summary>
        /// Стиль стрелки раскрытия рибонного представления
        /// </summary>
        public UcRibbonDropDownArrowStyle DropDownArrowStyle
        {
            // The property reads and writes the context item, so validation and version counting
            // of ValidatableDataContextItem apply.
            get { return dropDownArrowStyleItem.ContextItemValue; }
            set { dropDownArrowStyleItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Контейнер
        /// </summary>
        public Control Control
        {
            get { return this.controlItem.ContextItemValue; }
            set { this.controlItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Имя контейнера
        /// </summary>
        public string ControlName
        {
            get { return this.controlNameItem.ContextItemValue; }
            set { this.controlNameItem.ContextItemValue = value; }
        }
    }
}
