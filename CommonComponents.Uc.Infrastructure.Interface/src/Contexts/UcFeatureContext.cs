using System;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Контекст конфигурации средства.
    /// </summary>
    public sealed class UcFeatureContext : FeatureContextBase
    {
        /// <summary>
        /// The items are created in Initialize, not in field initializers. The properties are
        /// usable only after base initialization has called it.
        /// </summary>
        private ITypedDataContextItem<ApplicationWindowTitleInfo> applicationWindowTitleInfo = null;
        private ITypedDataContextItem<string> logNameFragmentItem = null;
        private ITypedDataContextItem<int> maxLogSizeItem = null;
        private ITypedDataContextItem<int> maxLogDaysItem = null;

        /// <summary>
        /// Создает новый экземпляр контекста конфигурации приложения.
        /// </summary>
        /// <param name="id">Идентификатор контекста.</param>
        public UcFeatureContext(Guid id) : base(id) { }

        /// <summary>
        /// Инициализирует контекст.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // The title info has no default and is null until set.
            this.applicationWindowTitleInfo = new ValidatableDataContextItem<ApplicationWindowTitleInfo>("ApplicationWindowTitleInfo");
            // The defaults are the file name fragment, a size limit of 6 MiB and a log age of 30
            // days.
            this.logNameFragmentItem = new ValidatableDataContextItem<string>("LogNameFragment", "UnifiedClient");
            // The values are not range-checked here; zero or negative sizes and days are stored as
            // given.
            this.maxLogSizeItem = new ValidatableDataContextItem<int>("MaxLogSize", 6);
            this.maxLogDaysItem = new ValidatableDataContextItem<int>("MaxLogDays", 30);

            // These item names are the keys for looking the settings up in InternalContext.
            this.InternalContext.Add(this.maxLogDaysItem);
            this.InternalContext.Add(this.maxLogSizeItem);
            this.InternalContext.Add(this.logNameFragmentItem);
            this.InternalContext.Add(this.applicationWindowTitleInfo);
        }

        /// <summary>
        /// Предельный возраст файлов журнала, в днях.
        /// </summary>
        /// <value>Предельный возраст файлов журнала, в днях.</value>
        public int MaxLogDays
        {
            get { return this.maxLogDaysItem.ContextItemValue; }
            set { this.maxLogDaysItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Предельный размер файлов журнала, в мебиибайтах.
        /// </summary>
        /// <value>Предельный размер файлов журнала, в мебиибайтах.</value>
        public int MaxLogSize
        {
            get { return this.maxLogSizeItem.ContextItemValue; }
            set { this.maxLogSizeItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Фрагмент имени файла журнала.
        /// </summary>
        /// <value>Фрагмент имени файла журнала.</value>
        public string LogNameFragment
        {
            get { return this.logNameFragmentItem.ContextItemValue; }
            set { this.logNameFragmentItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Информация о формировании заголовка основного окна приложения.
        /// </summary>
        /// <value>Информация о формировании заголовка основного окна приложения.</value>
        public ApplicationWindowTitleInfo WindowTitleInfo
        {
            get { return this.applicationWindowTitleInfo.ContextItemValue; }
            set { this.applicationWindowTitleInfo.ContextItemValue = value; }
        }
    }
}
