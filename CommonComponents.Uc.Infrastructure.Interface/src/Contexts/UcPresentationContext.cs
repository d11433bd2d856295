using System;
using System.Linq;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Контекст, создаваемый клиентом и пробрасываемый ниже. Также используется контейнером.
    /// Является фасадом для доступа доступа к основным контекстам плоского приложения.
    /// </summary>
    [Serializable]
    public sealed class UcPresentationContext : PresentationContext
    {
        private ITypedDataContextItem<string> ucTitleItem;
        private ITypedDataContextItem<string> applicationMenuButtonImageNameItem;

        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="id">Уникальный идентификатор</param>
        /// <param name="featureContext">Контекст Subsystem Shell</param>
        public UcPresentationContext(Guid id, UcFeatureContext featureContext)
            : base(id, null, featureContext)
        {
        }

        /// <summary>
        /// Method creates validatable items and invokes then initialization.
        /// It is better for derived class to override this method than the constructor.
        /// This method calls from constructor. All fields are not initialized yet, be careful.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // UcTitle starts with this default title rather than null.
            this.ucTitleItem = new ValidatableDataContextItem<string>("UcTitle", "ЕКП");
            this.applicationMenuButtonImageNameItem = new ValidatableDataContextItem<string>("ApplicationMenuButtonImageName");

            this.InternalContext.Add(this.applicationMenuButtonImageNameItem);
            this.InternalContext.Add(this.ucTitleItem);
        }

        /// <summary>
        /// Контекст, создаваемый клиентом и пробрасываемый ниже. Также используется контейнером.
        /// Является фасадом для доступа доступа к основным контекстам плоского приложения.
        /// </summary>
        public UcFeatureContext UcFeatureContext { get { return (UcFeatureContext)this.FeatureContext; } }
        /// <summary>
        /// Gets and sets UcTitle
        /// </summary>
        public string UcTitle
        {
            get { return this.ucTitleItem.ContextItemValue; }
            set { this.ucTitleItem.ContextItemValue = value; }
        }
        /// <summary>
        /// Gets or sets ApplicationMenuButtonImageName
        /// </summary>
        public string ApplicationMenuButtonImageName
        {
            get { return this.applicationMenuButtonImageNameItem.ContextItemValue; }
            set { this.applicationMenuButtonImageNameItem.ContextItemValue = value; }
        }
    }

}
