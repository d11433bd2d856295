using System;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// инструмент ленты, который раскрывает принудительно список вложеных инструментов
    /// </summary>
    public class UcRibbonPopupToolContext : UcRibbonToolContext
    {
        /// <summary>
        /// создает контекст инструмента ленты
        /// </summary>
        /// <param name="owner">Подразделение, которое хранит контекст инструмента и, которое подставляется при срабатывании событий</param>
        /// <param name="visualizationItemName">Имя для отображения на элементе ленты. Указанное имя будет искаться в файле ресуров текущего окна</param>
        public UcRibbonPopupToolContext(PresentationContext owner, String visualizationItemName)
            : base(owner, visualizationItemName, null)
        {
        }

        /// <summary>
        /// создает инструмент ленты
        /// </summary>
        /// <param name="owner">Подразделение, которое хранит контекст инструмента и, которое подставляется при срабатывании событий</param>
        /// <param name="visualizationItemName">Имя для отображения на элементе ленты. Указанное имя будет искаться в файле ресуров текущего окна</param>
        /// <param name="commandName">Уникальное имя команды. Может быть не указано</param>
        public UcRibbonPopupToolContext(PresentationContext owner, String visualizationItemName, String commandName)
            : base(owner, visualizationItemName, commandName)
        {
        }
        /// <summary>
        /// Read-only item, so the list cannot be replaced; callers change its contents through
        /// ToolList.
        /// </summary>
        ITypedDataContextItem<List<UcRibbonToolInstanceSettings>> toolListItem; // это свойство относится к ToolList


        /// <summary>
        /// расширение конструктора.
        /// </summary>
        protected override void Initialize()
        {
            // Base items are added first; then the items for this class are created and added.
            base.Initialize();

            toolListItem = new ValidatableDataContextItem<List<UcRibbonToolInstanceSettings>>("ToolList", new List<UcRibbonToolInstanceSettings>()).TypedReadOnly;
            // Created without an explicit default, so the style starts at whatever the item
            // supplies when no value is given.
            dropDownArrowStyleItem = new ValidatableDataContextItem<UcRibbonDropDownArrowStyle>("DropDownArrowStyle");
            InternalContext.Add(this.dropDownArrowStyleItem);
            InternalContext.Add(toolListItem);
        }


        private ITypedDataContextItem<UcRibbonDropDownArrowStyle> dropDownArrowStyleItem;


        /// <summary>
        /// Устанавливает расположение значка DropDown
        /// </summary>
        public UcRibbonDropDownArrowStyle DropDownArrowStyle
        {
            get
            {
                return dropDownArrowStyleItem.ContextItemValue;
            }
            set
            {
                dropDownArrowStyleItem.ContextItemValue = value;
            }
        }

        /// <summary>
        /// Список вложенных инструментов
        /// </summary>
        public List<UcRibbonToolInstanceSettings> ToolList
        {
            // Returns the live list held by the item; adding to it does not go through the item
            // setter.
            get { return toolListItem.ContextItemValue; }
        }

    }


    /// <summary>
	/// инструмент ленты кнопка
    /// Этот класс фактически не содержит свойств, он только переопределяет конструкторы класса ToolContext
	/// </summary>
	public class UcRibbonButtonToolContext : UcRibbonToolContext
	{

        /// <summary>
        /// создает инструмент ленты
        /// </summary>
        /// <param name="owner">Подразделение, которое хранит контекст инструмента и, которое подставляется при срабатывании событий</param>
        /// <param name="visualizationItemName">Имя для отображения на элементе ленты. Указанное имя будет искаться в файле ресуров текущего окна</param>
        /// <param name="commandName">Уникальное имя команды. Может быть не указано</param>
        public UcRibbonButtonToolContext(PresentationContext owner, String visualizationItemName, String commandName)
            : base(owner, visualizationItemName, commandName)
		{
		}

 
	}
}
