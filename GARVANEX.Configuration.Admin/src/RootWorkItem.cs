using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Library.Services;

using GARVANEX.Configuration.Admin;
using GARVANEX.Configuration.Admin.Services;

namespace GARVANEX.Configuration.Admin
{
    /// <summary>
    /// Класс описывает специфичную для 'Смарт-клиента' функциональность корневого класса подсистемы
    /// </summary>
    public class RootWorkItem : CommonComponents.Uc.Infrastructure.Interface.SubsystemWorkItem
    {
        #region RootWorkItem members

        /// <summary>
        /// Добавление специальных сервисов
        /// </summary>
        protected override void InitializeServices()
        {
            // Базовая реализация метода
            base.InitializeServices();

            // Добавляем сервисы подсистемы
            this.Services.AddNew<ActionCatalogService, IActionCatalogService>();
            // Registered under the interface, so consumers resolve IWindowLifecycleService, not
            // the class.
            this.Services.AddNew<WindowLifecycleService, IWindowLifecycleService>();
			// Registered under its concrete type only, so consumers must request
			// AllowedOperationsService itself, not an interface.
			this.Services.AddNew<AllowedOperationsService>();
            this.Services.AddNew<RunScenarioService>();
            
            // Добавляем ResourceManager подсистемы, чтобы ресурсы можно было использовать в общих элементах подсистем
            IUcResourceManagersService svc = this.Services.Get<IUcResourceManagersService>(true);
            // The key is matched as an exact literal, so code that looks this manager up by name
            // must use the same text, spelling included. Get with true throws if the
            // resource-manager service is absent rather than returning null.
            svc.Add("RecourceManager: GARVANEX.Configuration.Admin", Properties.Resources.ResourceManager);
        }

        #endregion
    }
}
