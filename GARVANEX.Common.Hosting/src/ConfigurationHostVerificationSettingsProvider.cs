/*
 * Reads host-verification settings from the current configuration profile and converts them to a
 * HostVerificationSettings object. A configuration error while reading and a missing section both
 * surface as FailedToGetHostVerificationSettingsException with a localised message.
 */
using CommonComponents.Instrumentation;
using System.Configuration;
using CommonComponents.Configuration;
using GARVANEX.Instrumentation.Service;
using CommonComponents.Hosting;
using GARVANEX.Common.Localization;
using System.Globalization;
namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Провайдер настроек проверки процесса загрузки хоста.
    /// Считывает настройки из конфигурационного файла.
    /// </summary>
    class ConfigurationHostVerificationSettingsProvider : IHostVerificationSettingsProvider
    {
        /// <summary>
        /// Получить настройки проверки хоста.
        /// </summary>
        /// <returns>Настройки проверки хоста.</returns>
        public HostVerificationSettings GetHostVerificationSettings()
        { 
            HostVerificationSettingsSection settingsSection = null;

            // Only ConfigurationErrorsException is wrapped, with the original kept as the inner
            // exception; any other exception passes through unchanged.
            try
            {
                IConfigurationService configurationService = serviceProvider.GetServiceOrThrowException<IConfigurationService>();
                IConfigurationProfile profile = configurationService.GetProfile();

                settingsSection = profile.GetSection<HostVerificationSettingsSection>();
             }
            catch (ConfigurationErrorsException exception)
            {
                string message = string.Format(
                    CultureInfo.CurrentCulture,
                    Messages.FailedToGetHostVerificationSettingsExceptionGenericErrorMessage,
                    exception.Message);

                throw new FailedToGetHostVerificationSettingsException(message, exception);
            }

            // A profile without the section yields null here, and the message names the expected
            // section type by its assembly-qualified name.
            if (settingsSection == null)
            {
                string message = string.Format(
                    CultureInfo.CurrentCulture,
                    Messages.FailedToGetHostVerificationSettingsExceptionFailedToGetSection,
                    typeof(HostVerificationSettingsSection).AssemblyQualifiedName);

                throw new FailedToGetHostVerificationSettingsException(message);
            }

            // The conversion to the settings object is left to the section itself.
            return settingsSection.ToHostVerificationSettings();
        }

        /// <summary>
        /// Taken once from the shared instance when the provider is created and used on every call.
        /// </summary>
        private IHostedServiceProvider serviceProvider = Utils.HostedServiceProvider.Instance;
    }
}
