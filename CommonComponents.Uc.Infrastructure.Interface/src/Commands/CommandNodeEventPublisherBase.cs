using System;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
    /// <summary>
    /// Изменение состояния команды
    /// </summary>
    public abstract class CommandNodeEventPublisherBase
    {
        /// <summary>
        /// Ключ, по которому команда вызывает обработчик
        /// </summary>
        private string key;
        /// <summary>
        /// Доступность команты
        /// </summary>
        public abstract bool Enabled { get; set; }

        /// <summary>
        /// Вызывает событие
        /// </summary>
        /// <param name="sender">Звенья цепочки команд</param>
        /// <param name="eventArgs">Параметры событий</param>
        public abstract void FireEvent(object sender, CommandNodeEventArgs eventArgs);

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="key">Ключ, по которому команда вызывает обработчик</param>
        protected CommandNodeEventPublisherBase(string key)
        {
            // Only null is rejected; an empty key is accepted.
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            this.key = key;
        }
        /// <summary>
        /// Ключ, по которому команда вызывает обработчик
        /// </summary>
        public string Key
        {
            get
            { return this.key; }
        }
    }
}
