using System;
using System.Configuration;
using System.Globalization;

using GARVANEX.Common;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.Contracts;
using GARVANEX.VersionVerification.Settings.ConfigurationModel;
using CommonComponents.Configuration;

namespace GARVANEX.VersionVerification
{
  /// <summary>
  /// Provides settings we use to verify application versioning.
  /// </summary>
  internal class VersionVerificationSettingsProvider : IVersionVerificationSettingsProvider
  {
    /// <summary>
    /// Reads and returns the packed settings package containing information we need to run versioning verification.
    /// </summary>
    /// <returns>Verification settings package.</returns>
    /// <exception cref="FailedToGetVerificationSettingsException">Is thrown if we failed to get the information needed to initialize our verification engine with.</exception>
    public VersionVerificationSettings GetVersionVerificationSettings()
    {
      VersionVerificationSettingsSection verificationSettingsSection = null;

      // Only configuration errors are wrapped in FailedToGetVerificationSettingsException.
      try
      {
        IConfigurationService configurationService = serviceProvider.GetServiceOrThrowException<IConfigurationService>();
        verificationSettingsSection =
          configurationService.GetProfile().GetSection<VersionVerificationSettingsSection>();
      }
      catch (ConfigurationErrorsException exception)
      {
        string message = string.Format(
          CultureInfo.CurrentCulture, Messages.FailedToGetVerificationSettingsExceptionGenericErrorMessage,
          exception.Message
        );

        throw new FailedToGetVerificationSettingsException(message, exception);
      }

      // GetSection returns null when the section is absent; this is reported with the section
      // type's assembly-qualified name.
      if (verificationSettingsSection == null)
      {
        throw new FailedToGetVerificationSettingsException(string.Format(
          CultureInfo.CurrentCulture, Messages.FailedToGetVerificationSettingsExceptionFailedToGetSection, 
          typeof(VersionVerificationSettingsSection).AssemblyQualifiedName
        ));
      }

      // The conversion copies only the profile name.
      return verificationSettingsSection.ToVersionVerificationSettings();
    }

    /// <summary>
    /// Service provider used throughout the class. Initialized to avoid "if IoC.IsInitialized" checks everywhere.
    /// </summary>
    [CLSCompliant(false)]
    private IHostedServiceProvider serviceProvider = HostedServiceProvider.Instance;
  }
}
