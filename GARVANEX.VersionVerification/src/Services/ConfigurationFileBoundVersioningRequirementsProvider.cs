/*
 * Loads the subsystems' versioning requirements from a named configuration profile and turns them
 * into a RequirementsAwareSubsystemsInfo. GetSubsystemsVersioningRequirements first reads the
 * verification settings to learn the profile name, then asks the hosted configuration service for
 * that profile's VersioningRequirementsSection. Three known failure kinds are rewrapped as
 * VersioningInfoExtractionException, and so is a missing section.
 */
using System;
using System.Configuration;
using System.Globalization;
using CommonComponents.Configuration;
using GARVANEX.Common;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification;
using GARVANEX.VersionVerification.Contracts;
using GARVANEX.VersionVerification.Exceptions;
using Messages = GARVANEX.VersionVerification.Messages;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements.ConfigurationModel;

namespace GARVANEX.VersionVerification.Services
{   
    /// <summary>
    /// This class implements IVersioningRequirementsProvider using .net config as
    /// container for versioning requirements.
    /// </summary>
    public class ConfigurationFileBoundVersioningRequirementsProvider : IVersioningRequirementsProvider
    {
        /// <summary>
        /// Gets subsystems versioning requirements
        /// </summary>
        /// <returns>Object populated with subsystems versioning requirements</returns>
        public RequirementsAwareSubsystemsInfo GetSubsystemsVersioningRequirements()
        {
            VersioningRequirementsSection requirements = null;
            // The assembly-qualified name is used only in error messages, so a failing config
            // names the exact section type it expected.
            var configSectionForVersioningRequirementsType = typeof(VersioningRequirementsSection).AssemblyQualifiedName;

            // A new settings provider is created on each call, so the profile name is read fresh
            // every time rather than cached.
            IVersionVerificationSettingsProvider verificationSettingsProvider = new VersionVerificationSettingsProvider();
            try
            {
                VersionVerificationSettings settings = verificationSettingsProvider.GetVersionVerificationSettings();
                // The service is looked up inside the try, but only the three caught exception
                // types are translated; anything else this lookup or GetProfile throws reaches the
                // caller unchanged.
                var configurationService = serviceProvider.GetServiceOrThrowException<IConfigurationService>();
                requirements
                    = configurationService.GetProfile(settings.VersioningProfileName)
                        .GetSection<VersioningRequirementsSection>();
            }
            catch (VersioningProfileNameRetrievalException exception)
            {
                // Both settings failures get the same generic wrapper, which keeps the original
                // exception as the inner one.
                throw GenerateGenericError(exception);
            }
            catch (FailedToGetVerificationSettingsException exception)
            {
                throw GenerateGenericError(exception);
            }
            catch (ConfigurationErrorsException exception)
            {
                // Configuration errors get their own message, carrying both the section type name
                // and the parser's message.
                string message
                    = string.Format(
                        CultureInfo.CurrentCulture,
                        Messages.RequirementsExtractionExceptionConfigSectionErrors,
                        configSectionForVersioningRequirementsType, exception.Message);
                throw new VersioningInfoExtractionException(message, exception);
            }

            // A null section means the profile loaded but has no section of this type; this is
            // reported as an extraction failure rather than returned as null.
            if (requirements == null)
            {
                throw new VersioningInfoExtractionException(
                    string.Format(
                    CultureInfo.CurrentCulture,
                    Messages.SubsystemsInfoExtractionExceptionFailedToGetInfo,
                    configSectionForVersioningRequirementsType));
            }

            return requirements.ToRequirementsAwareSubsystemsInfo();
        }

        private static VersioningInfoExtractionException GenerateGenericError(Exception exceptionToWrap)
        {
            string message
                                = string.Format(
                                    CultureInfo.CurrentCulture,
                                    Messages.FailedToGetSubsystemsVersioningRequirements,
                                    exceptionToWrap.Message);

            return
                new VersioningInfoExtractionException(
                    message,
                    exceptionToWrap);
        }

        /// <summary>
        /// Shared process-wide provider, read once when the instance is created; every call
        /// resolves IConfigurationService through it.
        /// </summary>
        private IHostedServiceProvider serviceProvider = HostedServiceProvider.Instance;
    }
}
