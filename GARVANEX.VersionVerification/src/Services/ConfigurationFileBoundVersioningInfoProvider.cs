using System;
using System.Configuration;
using System.Globalization;

using GARVANEX.Common;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.Contracts;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo.ConfigurationModel;
using CommonComponents.Configuration;

namespace GARVANEX.VersionVerification.Services
{
  ///<summary>
  /// An implementation of <see cref="IVersioningInfoProvider"/> bound to reading the provided information from 
  /// a configuration file.
  ///</summary>
  public class ConfigurationFileBoundVersioningInfoProvider : IVersioningInfoProvider
  {
    ///<summary>
    /// Extracts the versioning information on subsystems and returns corresponding 
    /// <see cref="VersioningAwareSubsystemsInfo"/> class instance.
    ///</summary>
    ///<exception cref="VersioningInfoExtractionException">
    /// Is thrown if the information was not extracted or is corrupt.
    ///</exception>
    ///<returns>A class, providing the requested information. See <see cref="VersioningAwareSubsystemsInfo"/>.</returns>
    public VersioningAwareSubsystemsInfo GetSubsystemsVersioningInfo()
    {
      SubsystemsVersioningInfoSection subsystemsConfigurationSection = null;
      // The section type's assembly-qualified name is used only in error messages that identify
      // the section.
      string nameOfSectionToLookUp = typeof(SubsystemsVersioningInfoSection).AssemblyQualifiedName;

      // Only configuration errors are wrapped; a missing service from GetServiceOrThrowException
      // passes through unchanged.
      try
      {
        IConfigurationService configurationService = serviceProvider.GetServiceOrThrowException<IConfigurationService>();
        subsystemsConfigurationSection =
          configurationService.GetProfile().GetSection<SubsystemsVersioningInfoSection>();
      }
      catch (ConfigurationErrorsException exception)
      {
        string message = string.Format(
          CultureInfo.CurrentCulture, Messages.SubsystemsInfoExtractionExceptionConfigSectionErrors, 
          nameOfSectionToLookUp, exception.Message
        );

        throw new VersioningInfoExtractionException(message, exception);
      }

      // A missing section comes back as null rather than as an exception, so it is turned into the
      // same exception type callers already handle.
      if (subsystemsConfigurationSection == null)
      {
        throw new VersioningInfoExtractionException(
          string.Format(
            CultureInfo.CurrentCulture, Messages.SubsystemsInfoExtractionExceptionFailedToGetInfo, 
            nameOfSectionToLookUp
          )
        );
      }

      // Converting the section into the object model can throw if the configured subsystems are
      // inconsistent.
      return subsystemsConfigurationSection.ToVersioningAwareSubsystemsInfo();
    }

    /// <summary>
    /// Service provider used throughout the class. Initialized to avoid "if IoC.IsInitialized" checks everywhere.
    /// </summary>
    [CLSCompliant(false)]
    private IHostedServiceProvider serviceProvider = HostedServiceProvider.Instance;
  }
}
