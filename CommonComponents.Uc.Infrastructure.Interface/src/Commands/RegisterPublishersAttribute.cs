using System;
using System.Collections.Generic;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
    /// <summary>
    /// Attribute для класса, отвечающего за обработку команд. Предназначен для указания списка команд,
    /// для которых будет привязан обработчик с заданным именем.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    public sealed class RegisterPublishersAttribute : Attribute
    {
        /// <summary>
        /// AllowMultiple permits several attributes on one class, each binding its own command list
        /// and publisher type.
        /// </summary>
        private string handlerName;
        private List<string> commands;
        private CommandNodeHandlerPublisherType publisherType;

        /// <summary>
        /// Создание нового экземпляра атрибута
        /// </summary>
        /// <param name="commands">Имена команд</param>
        /// <param name="publisherType">Тип обработчиков, привязываемых к событиям навигационных узлов</param>
        public RegisterPublishersAttribute(string[] commands, CommandNodeHandlerPublisherType publisherType)
        {
            this.publisherType = publisherType;
            // A null array gives an empty list. The list is a copy of the array, but it is handed
            // out mutable through Commands.
            this.commands = new List<string>(commands ?? new string[0]);
        }

        /// <summary>
        /// Создание нового экземпляра атрибута для обработчиков-команд CAB
        /// </summary>
        /// <param name="commands">Имена команд</param>
        public RegisterPublishersAttribute(params string[] commands)
            : this(commands, CommandNodeHandlerPublisherType.CabCommand)
        {
        }

        /// <summary>
        /// Отображаемое имя обработчика.
        /// </summary>
        public string HandlerName
        {
            // This property is optional; it stays null unless set as a named attribute argument.
            get { return handlerName; }
            set { handlerName = value; }
        }

        /// <summary>
        /// Команды, дпя которых будет привязан обработчик.
        /// </summary>
        public List<string> Commands
        {
            get { return commands; }
        }

        /// <summary>
        /// Тип обработчиков.
        /// </summary>
        public CommandNodeHandlerPublisherType PublisherType
        {
            get { return publisherType; }
        }
    }
}
