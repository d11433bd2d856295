using System;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Элемент контекста, который используется для хранения информации и предоставляющий 
    /// информицию об изменении значения
    /// </summary>
    public sealed class ValidatableDataContextItem<TItem> : TypedDataContextItem<TItem>, IVersionContainer
    {
        /// <summary>
        /// Counts accepted writes. The constructor's initial assignment already counts as one, so
        /// an item without a validator starts at version 1.
        /// </summary>
        private ulong version = 0;
        private Action<ValidationData<TItem>> validationHandler;
        private Action<IDataContextItem> changedHandler;

        /// <summary>
        /// Создаст новый экземпляр <see cref="ValidatableDataContextItem{TItem}"/>
        /// </summary>
        public ValidatableDataContextItem(string name)
            : this(name, default(TItem), null, null)
        {
        }

        /// <summary>
        /// Создаст новый экземпляр <see cref="ValidatableDataContextItem{TItem}"/> с указанными данными
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="value">Значение</param>
        public ValidatableDataContextItem(string name, TItem value)
            : this(name, value, null, null)
        {
        }

        /// <summary>
        /// Создаст новый экземпляр <see cref="ValidatableDataContextItem{TItem}"/> с указанными данными
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="value">Значение</param>
        /// <param name="changedHandler">Обработчик, вызываемый при изменении значения</param>
        public ValidatableDataContextItem(string name, TItem value, Action<IDataContextItem> changedHandler)
            : this(name, value, null, changedHandler)
        {
        }

        /// <summary>
        /// Создаст новый экземпляр <see cref="ValidatableDataContextItem{TItem}"/> с указанными данными
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="value">Значение</param>
        /// <param name="validationHandler">Обработчик, используемый при установке значения</param>
        public ValidatableDataContextItem(string name, TItem value, Action<ValidationData<TItem>> validationHandler)
            : this(name, value, validationHandler, null)
        {
        }

        /// <summary>
        /// Создаст новый экземпляр <see cref="ValidatableDataContextItem{TItem}"/> с указанными данными
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="validationHandler">Обработчик, используемый при установке значения</param>
        public ValidatableDataContextItem(string name, Action<ValidationData<TItem>> validationHandler)
            : this(name, default(TItem), validationHandler, null)
        {
        }

        /// <summary>
        /// Создаст новый экземпляр <see cref="ValidatableDataContextItem{TItem}"/> с указанными данными
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="changedHandler">Обработчик, вызываемый при изменении значения</param>
        public ValidatableDataContextItem(string name, Action<IDataContextItem> changedHandler)
            : this(name, default(TItem), null, changedHandler)
        {
        }

        /// <summary>
        /// Создаст новый экземпляр <see cref="ValidatableDataContextItem{TItem}"/> с указанными данными
        /// </summary>
        /// <param name="name">Имя элемента</param>
        /// <param name="value">Значение</param>
        /// <param name="changedHandler">Обработчик, вызываемый при изменении значения</param>
        /// <param name="validationHandler">Обработчик, используемый при установке значения</param>
        public ValidatableDataContextItem(string name, TItem value, Action<ValidationData<TItem>> validationHandler, Action<IDataContextItem> changedHandler)
            : base(name)
        {
            this.validationHandler = validationHandler;
            this.changedHandler = changedHandler;
            // Goes through the overridden setter, so the validation handler and changed handler
            // already run during construction.
            this.ContextItemValue = value;
        }

        /// <summary>
        /// Версия
        /// </summary>
        public ulong Version
        {
            get { return version; }
        }

        public override TItem ContextItemValue
        {
            // The read takes the same lock as the write, so a reader never sees a value while
            // validation or the changed handler is still running.
            get { lock (this) { return base.ContextItemValue; } }
            set
            {
                // A read-only item throws here, before the lock is taken and before any handler
                // runs.
                GuardReadOnly();
                lock (this)
                {
                    // With a validator, both the stored value and the version come from the
                    // handler. The handler can replace the value, keep the version or set any
                    // version; nothing is incremented automatically.
                    if (validationHandler != null)
                    {
                        ValidationData<TItem> validationData = new ValidationData<TItem> {currentItem = this, newValue = value, version = this.version};
                        validationHandler(validationData);
                        // An exception set by the handler is thrown before anything is stored, so
                        // the old value and version stay.
                        if(validationData.throwException != null)
                        {
                            throw validationData.throwException;
                        }
                        base.ContextItemValue = validationData.newValue;
                        this.version = validationData.version;
                    }
                    else
                    {
                        base.ContextItemValue = value;
                        // Without a validator, each write increments the version by one, even when
                        // the value is unchanged.
                        version++;
                    }

                    // The handler runs inside the lock, so code that reads this item from another
                    // thread blocks until the handler returns.
                    if (changedHandler != null)
                    {
                        changedHandler(this);
                    }

                    // The version wraps to 0 when it reaches ulong.MaxValue. That maximum is
                    // therefore never visible after a write completes.
                    if(version == ulong.MaxValue)
                    {
                        version = 0;
                    }
                }
            }
        }
    }
}
