/*
 * Checks that each component of the configured subsystems has a version that meets the requirement
 * set for the same subsystem name and component type, and writes a log entry for each component it
 * checks. VerifyCoherenceOfSubsystemComponentsVersions walks the subsystems and their components,
 * looks up the requirement, resolves the actual version and asks the requirement to validate it.
 * Each of these three steps goes through a helper that logs a known set of exceptions and turns
 * them into a null or false result. The per-component results are combined with a logical AND, so
 * one missing requirement, unresolved version or rejected version makes the whole call return
 * false. All logging goes through the logger resolved in the constructor.
 */
using System;
using System.Globalization;
using CommonComponents.Hosting.Utility;
using CommonComponents.Instrumentation;
using GARVANEX.Common;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.Contracts;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements;

namespace GARVANEX.VersionVerification.Services
{
    /// <summary>
    /// Concrete implementation of the IVersioningRequirementsConformityValidator contract.
    /// </summary>
    public class HostVersioningRequirementsConformityValidator : IVersioningRequirementsConformityValidator
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="HostVersioningRequirementsConformityValidator"/> class.
        /// </summary>
        public HostVersioningRequirementsConformityValidator()
        {
            // Field initializers run before the constructor body, so _serviceProvider already
            // holds the instance here; the logger is resolved once and reused by every logging
            // helper.
            _loggerService = _serviceProvider.GetServiceOrThrowException<ILoggerService>();
        }
        #endregion //Constructors

        #region IMembers
        /// <summary>
        /// Verifies the coherence of the subsystems' components versions.
        /// </summary>
        /// <param name="currentlyConfiguredSubsystems">The current subsystems' components versions.</param>
        /// <param name="requirementsForVersionsOfSubsystemComponents">The versions requirements for the subsystems' components.</param>
        /// <returns>
        /// True if the components are compatible otherwise - false.
        /// </returns>
        /// <exception cref="ArgumentException">Exceptions of this type may be thrown by ArgumentsChecker class..</exception>
        public bool VerifyCoherenceOfSubsystemComponentsVersions(
            VersioningAwareSubsystemsInfo currentlyConfiguredSubsystems,
            RequirementsAwareSubsystemsInfo requirementsForVersionsOfSubsystemComponents)
        {
            // A null argument fails here with an exception rather than producing a false result.
            ArgumentsChecker.ThrowIfIsNull(currentlyConfiguredSubsystems, "currentlyConfiguredSubsystems");
            ArgumentsChecker.ThrowIfIsNull(requirementsForVersionsOfSubsystemComponents, "requirementsForVersionsOfSubsystemComponents");
            // With no subsystems configured there is nothing to check, and the result is success
            // rather than failure.
            if (!currentlyConfiguredSubsystems.GotSubsystemsDefined())
            {
                return true;
            }
            // Starts true and can only move to false, since it is never set back to true; one
            // failing component decides the final result.
            var verifiedSuccesfuly = true;

            foreach (var subsystemInfo in currentlyConfiguredSubsystems.Subsystems)
            {
                // A subsystem whose component list is null is skipped and cannot make the result
                // false.
                if (subsystemInfo.ComponentsInfo != null)
                {
                    foreach (VersioningAwareSubsystemComponentInfo componentInfo in subsystemInfo.ComponentsInfo)
                    {
                        // Null here means no usable requirement exists for this subsystem name and
                        // component type.
                        var requirementsForComponent =
                            RetrieveComponentFromCollection(subsystemInfo.Name,
                                componentInfo.SubsystemComponentType,
                                requirementsForVersionsOfSubsystemComponents);

                        // Defaults to false, so a component with no requirement, or whose version
                        // cannot be resolved, counts as failed rather than skipped.
                        var verifiedSingleComponentSuccesfully = false;
                        Version componentVersion = null;
                        if (requirementsForComponent != null)
                        {
                            //If requirements for this component do not exist
                            //don't check veficiation or version resolution.
                            componentVersion = ResolveComponentVersionLoggingErrors(subsystemInfo.Name,
                                componentInfo);
                            if (componentVersion != null)
                            {
                                //If component version could not be resolved don't continue.
                                verifiedSingleComponentSuccesfully =
                                    VerifyVersionLoggingErrors(requirementsForComponent, componentVersion,
                                        componentInfo.SubsystemComponentType, subsystemInfo.Name);
                            }
                        }
                        // This AND does not short-circuit, so later components are still resolved,
                        // verified and logged after a failure. For example, results true, false,
                        // true give true & false = false, then false & true = false.
                        verifiedSuccesfuly &= verifiedSingleComponentSuccesfully;
                        // Called for every component, whether it passed or failed; the null
                        // requirement or null version passed here lets the logger choose the
                        // message that explains the failure.
                        LogComponentVerificationResult(requirementsForComponent, subsystemInfo.Name,
                            componentInfo.SubsystemComponentType, verifiedSingleComponentSuccesfully,
                            componentVersion);
                    }
                }
            }
            return verifiedSuccesfuly;
        }
        #endregion //IMembers

        #region Helpers

        /// <summary>
        /// Returns the requirement's verdict, or false after logging when validation throws one of
        /// the four caught exception types; any other exception type propagates out of the public
        /// method.
        /// </summary>
        private bool VerifyVersionLoggingErrors(
            RequirementsAwareSubsystemComponentInfo requirementsForComponent,
            Version componentVersion,
            TypeOfSubsystemComponent componentType,
            string sybsystemName)
        {
            var verifiedSuccessfully = false;
            const string methodName = "GARVANEX.VersionVerification.Services.HostVersioningRequirementsConformityValidator.VerifyVersionLoggingErrors";
            try
            {
                verifiedSuccessfully = requirementsForComponent.SubsystemComponentVersionRequirement.IsVersionValid(componentVersion);
            }
            catch (ArgumentException exception)
            {
                LogComponentVersionVerificationError(componentVersion, componentType, sybsystemName, exception, methodName);
            }
            catch (InvalidOperationException exception)
            {
                LogComponentVersionVerificationError(componentVersion, componentType, sybsystemName, exception, methodName);
            }
            catch (VersionControllerConfigurationException exception)
            {
                LogComponentVersionVerificationError(componentVersion, componentType, sybsystemName, exception, methodName);
            }
            catch (SubsystemComponentVersionVerificationException exception)
            {
                LogComponentVersionVerificationError(componentVersion, componentType, sybsystemName, exception, methodName);
            }
            return verifiedSuccessfully;
        }

        /// <summary>
        /// The version is never null here because validation only runs after a version was
        /// resolved. Unlike the retrieval error log, no formatted exception details are attached,
        /// only the exception message inside the text.
        /// </summary>
        private void LogComponentVersionVerificationError(Version componentVersion,
            TypeOfSubsystemComponent componentType, string sybsystemName, Exception exception, string methodName)
        {
            var highLevelError = String.Format(CultureInfo.CurrentCulture,
                Messages.FailedToVerifyComponentVersion,
                componentVersion.ToString(),
                componentType.ToString(),
                sybsystemName,
                exception.Message);
            _loggerService.Write(
                    new LogEntry(
                        VersionVerificationEvents.VerifyComponentVersionError)
                    {
                        Message = highLevelError,
                        MethodName = methodName
                    }.AddMethodNameToEntry());
        }

        /// <summary>
        /// Returns null after logging when resolution throws either caught exception type; the
        /// caller then treats the component as failed and skips validation.
        /// </summary>
        private Version ResolveComponentVersionLoggingErrors(string subsystemName,
            VersioningAwareSubsystemComponentInfo componentInfo)
        {
            var version = (Version)null;
            const string methodName = "GARVANEX.VersionVerification.Services.HostVersioningRequirementsConformityValidator.ResolveComponentVersionLoggingErrors";
            try
            {
                version = componentInfo.SubsystemComponentVersion.ResolveVersion();
            }
            catch (FailedToResolveComponentVersionException exception)
            {
                LogComponentVersionRetrievalError(subsystemName, componentInfo.SubsystemComponentType, exception, methodName);
            }
            catch (VersionProviderConfigurationException exception)
            {
                LogComponentVersionRetrievalError(subsystemName, componentInfo.SubsystemComponentType, exception, methodName);
            }
            return version;
        }

        /// <summary>
        /// Turns a missing subsystem or missing component into null instead of an exception. The as
        /// cast also gives null when the found component is not a
        /// RequirementsAwareSubsystemComponentInfo, and the caller handles that the same way.
        /// </summary>
        private static RequirementsAwareSubsystemComponentInfo RetrieveComponentFromCollection(string subsystemName,
            TypeOfSubsystemComponent componentType,
            RequirementsAwareSubsystemsInfo requirementsForVersionsOfSubsystemComponents)
        {
            try
            {
                return requirementsForVersionsOfSubsystemComponents.GetComponent(subsystemName,
                    componentType) as RequirementsAwareSubsystemComponentInfo;
            }
            catch (SubsystemNotFoundException)
            {
                return null;
            }
            catch (ComponentNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Besides the templated message, stores the exception as formatted by the logger in
        /// ExceptionInfo, so the details of the resolution failure stay with the entry.
        /// </summary>
        private void LogComponentVersionRetrievalError(string subsystemName, TypeOfSubsystemComponent componentType, Exception exception, string methodName)
        {
            var highLevelError = String.Format(CultureInfo.CurrentCulture,
               Messages.FailedToRetrieveComponentVersionTemplate,
               componentType.ToString(),
               subsystemName,
               exception.Message);
            var entry =
                new LogEntry(VersionVerificationEvents.RetrieveComponentVersionError)
                {
                    Message = highLevelError,
                    MethodName = methodName
                };
            entry.ExceptionInfo = _loggerService.Format(exception, null, true);
            _loggerService.Write(entry);
        }

        /// <summary>
        /// Failures are written as ComponentVerificationError entries with only a message;
        /// successes are written as category and title entries at Medium level.
        /// </summary>
        private void LogComponentVerificationResult(
            RequirementsAwareSubsystemComponentInfo requirementsForComponent,
            string subsystemName,
            TypeOfSubsystemComponent componentType,
            bool verifiedSuccessfully,
            Version componentVersion)
        {
            // Used only by the success entry below.
            const short category = 1;
            if (!verifiedSuccessfully)
            {
                string errorMessageOfTheComponent;
                // A null requirement means the lookup found nothing, so the message says no
                // requirement exists instead of naming a version.
                if (requirementsForComponent == null)
                {
                    errorMessageOfTheComponent = String.Format(CultureInfo.CurrentCulture,
                    Messages.NoRequirementsForComponent,
                    componentType.ToString(),
                    subsystemName);
                }
                else
                {
                    // Here a requirement existed, so the failure came either from an unresolved
                    // version, shown as VersionUndefined, or from the version failing the check
                    // against ValidateVersionAgainst.
                    errorMessageOfTheComponent = String.Format(CultureInfo.CurrentCulture,
                        Messages.ComponentWithInvalidVersionDetected,
                        componentType.ToString(),
                        subsystemName,
                        componentVersion == null
                            ? Messages.VersionUndefined
                            : componentVersion.ToString(),
                        requirementsForComponent.SubsystemComponentVersionRequirement.ValidateVersionAgainst);
                }
                _loggerService.Write(
                    new LogEntry(
                        VersionVerificationEvents.ComponentVerificationError)
                    {
                        Message = errorMessageOfTheComponent
                    });
            }
            else
            {
                string messageOfTheComponent = String.Format(CultureInfo.CurrentCulture,
                    Messages.ComponentVersionSuccessfullyValidated,
                    componentType.ToString(),
                    componentVersion == null
                    ? Messages.VersionUndefined
                    : componentVersion.ToString(),
                    subsystemName);
                // Success entries use the category and title constructor and Medium level, unlike
                // failure entries, which carry only an event and a message.
                var entry = new LogEntry(category, Messages.TitleVersionVerificationService, messageOfTheComponent);
                entry.Level = InstrumentationLevel.Medium;
                _loggerService.Write(entry);
            }
        }
        #endregion //Helpers

        #region Fields & Properties
        private readonly ILoggerService _loggerService;
        /// <summary>
        /// The constructor reads this field to resolve _loggerService, which works because the
        /// initializer has already run.
        /// </summary>
        private readonly IHostedServiceProvider _serviceProvider = HostedServiceProvider.Instance;
        #endregion //Fields & Properties
    }
}
