/*
 * Opens an arbitrary file as an exe configuration and returns its notificationsServerMetadata
 * section, ready to be passed to ProfileValidator.Validate.
 */
namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    using System.Configuration;

    using GARVANEX.Common.Utils;
    using GARVANEX.EventNotifications.ConfigurationModel;

    
    public static class MetadataLoader
    {
        public static NotificationsServerMetadataSection Load(string filePath)
        {
            // A null or empty path is rejected before any file access.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(filePath, "filePath");

            System.Configuration.Configuration configuration;
            NotificationsServerMetadataSection section;

            section = null;
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();

            map.ExeConfigFilename = filePath;
            // ConfigurationUserLevel.None reads only the mapped file, with no roaming or local
            // user overrides.
            configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            // GetSection yields null when the file lacks the section, and that null is returned as
            // is.
            section = (NotificationsServerMetadataSection)
                configuration.GetSection(NotificationsServerMetadataSection.SectionName);

            return section;
        }
    }
}
