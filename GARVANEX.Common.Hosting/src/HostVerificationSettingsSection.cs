using System;
using System.Configuration;
using CommonComponents.Hosting;
using GARVANEX.Common.Utils;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Секция настроек verificationSectionName в app.config.
    /// </summary>
    public class HostVerificationSettingsSection: ConfigurationSection
    {
        // Имя атрибута интервала верификации версий хостов.
        private const string VersionVerificationIntervalAttributeName = @"versionVerificationTimeInterval";

        /// <summary>
        /// Интервал периодической верификации версий декларированных загружаемых хостов.
        /// </summary>
        /// <value>
        /// Интервал задается в конфигурации в значениях: mm.ss т.е. 1.15 = 1 минута и 15 секунд и т.п.
        /// Cтроковое значение для TimeSpan-свойств интерпретируется английскоязыковой моделью хоста вне
        /// зависимости от региональных настроек, поэтому разделитель дробной части - точка.
        /// </value>
        [ConfigurationProperty(VersionVerificationIntervalAttributeName, IsRequired = false)]
        public TimeSpan VerificationInterval
        {
            // The attribute is optional, so when it is missing this returns the property's default
            // value from the configuration system.
            get { return (TimeSpan)base[VersionVerificationIntervalAttributeName]; }
        }

        /// <summary>
        /// Преобразование в стандартный класс настроек верификации.
        /// </summary>
        /// <returns>Стандартные настроки верификации.</returns>
        public HostVerificationSettings ToHostVerificationSettings()
        {
            // This goes through the explicit operator below, so a null section is caught by the
            // same argument check.
            return (HostVerificationSettings) this;
        }

        /// <summary>
        /// Конвертирует секцию настроек в настройки верификации хостов.
        /// </summary>
        /// <param name="verificationSettingsSection">Секция настроек верификации.</param>
        /// <returns>Настройки верификации хостов.</returns>
        public static explicit operator HostVerificationSettings(HostVerificationSettingsSection verificationSettingsSection)
        {
            // A null section throws here and never reaches the settings constructor.
            ArgumentsChecker.ThrowIfIsNull(verificationSettingsSection, "verificationSettingsSection");
            // Only the interval is carried over. For example, "1.15" in the config means 1 minute
            // 15 seconds.
            return new HostVerificationSettings(verificationSettingsSection.VerificationInterval);
        }
    }
}
