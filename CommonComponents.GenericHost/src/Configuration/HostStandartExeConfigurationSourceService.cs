using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    /// <summary>
    /// Provides a services with configuration data loaded from exe-native file configuration.
    /// </summary>
    public sealed class HostStandartExeConfigurationSourceService : HostConfigurationSourceServiceBase
    {
        #region HostConfigurationSourceServiceBase Members
        /// <summary>
        /// Provides a native <see cref="System.Configuration.Configuration"/> object with configuration data.
        /// </summary>
        /// <returns>An instance of type <see cref="System.Configuration.Configuration"/>, may be a null.</returns>
        public override System.Configuration.Configuration GetConfiguration()
        {
            // ConfigurationUserLevel.None opens the configuration file of the running executable,
            // not a per-user file.
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        }
        #endregion
    }
}
