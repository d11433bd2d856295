/*
 * Reads the DAL and databases sections through the configuration source service registered with
 * the host and keeps them in static properties for the rest of the process. When a section is
 * absent, an empty one takes its place, so after ReLoad neither property is null.
 */
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Configuration;

namespace CommonComponents.Dal.Configuration
{
    /// <summary>
    /// Загружает секции DAL из конфигурации хоста.
    /// </summary>
    public static class DalConfigurationLoader
    {
        /// <summary>
        /// Volatile and written only after both sections are stored, so a thread that reads
        /// IsLoaded as true also sees the sections that ReLoad assigned. Nothing ever sets it back
        /// to false.
        /// </summary>
        private static volatile bool isLoaded;

        public static bool IsLoaded
        {
            get { return isLoaded; }
        }

        public static DalConfigurationSection DalConfiguration { get; private set; }

        public static DatabasesConfigurationSection DatabasesConfiguration { get; private set; }

        /// <summary>
        /// Перечитывает секции; секции, которой нет, соответствует пустая.
        /// </summary>
        public static void ReLoad()
        {
            IConfigurationSourceService source = Host.Services.Resolve<IConfigurationSourceService>();
            DalConfigurationSection dal;
            DatabasesConfigurationSection databases;
            DalConfiguration = source.TryGetFirstSection(out dal) ? dal : new DalConfigurationSection();
            DatabasesConfiguration = source.TryGetFirstSection(out databases) ? databases : new DatabasesConfigurationSection();
            isLoaded = true;
        }
    }
}
