using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

namespace GARVANEX.Configuration.Admin
{
    /// <summary>
    /// Фабрика провайдеров для предоставления доступа к подсистеме
    /// </summary>
    public sealed class SubsystemProviderFactory : SubsystemProviderFactoryBase
    {
        #region SubsystemProviderFactory members

        /// <summary>
        /// Конструктор фабрики
        /// </summary>
        /// <param name="instanceInfo">Доступный контекст подсистемы</param>
        public SubsystemProviderFactory(SubsystemInstanceInfoContext instanceInfo) : base(instanceInfo) { }

        /// <summary>
        /// Создание экземпляра провайдера для подсистемы 
        /// </summary>
        /// <returns>Экземпляр созданного провайдера</returns>
        public override ISubsystemInstanceProvider CreateProvider()
        {
            // Возвращаем провайдер смарт-клиента
            return new SubsystemInstanceProvider(this.InstanceInfo);
        }

        #endregion
    }
}
