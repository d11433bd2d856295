using System.Configuration;
using CommonComponents.Dal.Configuration;

namespace CommonComponents.Dal.ItemConfiguration
{
    /// <summary>
    /// Хранилище конфигурации Dal объектов: модули из загруженной секции, поиск по модулю, схеме и объекту.
    /// </summary>
    internal sealed class DalConfigurationStorage
    {
        private readonly DalModuleCollection modules = new DalModuleCollection(DalConfigurationLoader.DalConfiguration.Modules);

        public DalItemConfiguration GetConfiguration(ReadOnlyDalObjectName dalObject)
        {
            if (!modules.Contains(dalObject.ModuleName))
                throw new ConfigurationErrorsException("Dal module is not declared. Object name: " + dalObject.GetFullObjectName());
            return modules[dalObject.ModuleName].GetConfiguration(dalObject);
        }
    }
}
