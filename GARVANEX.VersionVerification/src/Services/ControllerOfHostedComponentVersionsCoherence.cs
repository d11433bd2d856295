using System;
using System.Globalization;

using CommonComponents.Hosting;
using CommonComponents.Instrumentation;
using CommonComponents.VersionVerification;

using GARVANEX.VersionVerification.Contracts;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningRequirements;
using GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo;

using GARVANEX.Common;
using GARVANEX.Common.Exceptions;
using GARVANEX.Common.Utils;

namespace GARVANEX.VersionVerification.Services
{
    /// <summary>
    /// Se configura como servicio de verificación de la versión para los hosts. Indica a los hosts si pueden iniciar su ejecución en base
    /// a la versión de sus componentes (si cada componente en el host está en una versión compatible con la del resto de componentes de una configuración)
    /// </summary>
    public class ControllerOfHostedComponentVersionsCoherence : IHostVerificationService, ISubsystemComponentVersionsChecker
    {
        /// <summary>
        /// Fixed name recorded as MethodName on every error entry written by
        /// AreComponentVersionsUpToDate, so renaming that method leaves the logs pointing at the
        /// old name unless this string changes too.
        /// </summary>
        private const string MethodNameForLogginig = "GARVANEX.VersionVerification.Services.ControllerOfHostedComponentVersionsCoherence.AreComponentVersionsUpToDate()";

        private ILoggerService loggerService;

        private IHostedServiceProvider serviceProvider = HostedServiceProvider.Instance;

        public ControllerOfHostedComponentVersionsCoherence()
        {
            // Resolved once here and used by every log call; the constructor throws if no logger
            // is registered, so the class cannot be built without one.
            loggerService = serviceProvider.GetServiceOrThrowException<ILoggerService>();
        }

        /// <summary>
        /// Determina si se puede ejecutar o no el host configurado para que utilice este servicio en particular
        /// </summary>
        /// <returns>Indicador booleano que informa si se puede iniciar la ejecución del host o no</returns>
        public bool CanRunHost()
        {
            // Hosts receive exactly the verification result; a false return means the host must
            // not keep running.
            return AreComponentVersionsUpToDate();
        }

        private void LogWorkHasStartedMessage()
        {
            string messageStartingWork =
                string.Format(CultureInfo.CurrentCulture, Messages.StartedCheckingVersionsOfComponents, HostFriendlyNameProvider.NameOfCurrentHost);

            // Only the start entry sets HostName; the result and error entries carry the host name
            // only inside their message text.
            this.loggerService.Write(new LogEntry(1,
                                                  Messages.TitleVersionVerificationService, messageStartingWork) {
                        Level = InstrumentationLevel.Information, HostName = HostFriendlyNameProvider.NameOfCurrentHost
                    });
        }

        private void LogVersionVerificationResult(bool areComponentsUpToDate)
        {
            string message = null;

            if(areComponentsUpToDate == true) {
                message = string.Format(
                    CultureInfo.CurrentCulture, Messages.FinishedCheckingVersionsTheHostCanContinueWorking,
                    HostFriendlyNameProvider.NameOfCurrentHost);

                this.loggerService.Write(new LogEntry(1,
                                                      Messages.TitleVersionVerificationService, message) {
                            Level = InstrumentationLevel.Information
                        });
            } else {
                message = string.Format(CultureInfo.CurrentCulture, Messages.FinishedCheckingVersionsTheHostMustShutItselfDown,
                                         HostFriendlyNameProvider.NameOfCurrentHost);
                // The failed outcome uses a predefined event entry, so its level and id come from
                // that event rather than being set here.
                this.loggerService.Write(new LogEntry(VersionVerificationEvents.HostCheckingVersionsFailed) {
                            Message = message
                        });
            }
        }

        /// <summary>
        /// Método de ayuda que delega en el proveedor de requisitos por componente para obtener esta información.
        /// </summary>
        /// <remarks>
        /// El proveedor que se utilice determina de dónde se obtiene los requisitos de cada versión de componente.
        /// </remarks>
        /// <returns>Estructura que contiene los requisitos de versiones para cada componente de cada subsistema</returns>
        private RequirementsAwareSubsystemsInfo GetVersioningRequirementsOfSubsystems()
        {
            IVersioningRequirementsProvider versioningRequirementsProvider = serviceProvider.GetServiceOrThrowException<IVersioningRequirementsProvider>();
            RequirementsAwareSubsystemsInfo subsystemsInfo = versioningRequirementsProvider.GetSubsystemsVersioningRequirements();

            return subsystemsInfo;
        }

        /// <summary>
        /// Método auxiliar que obtiene víaservicios la información de versiones y la estructura de los diferentes subsistemas que componen
        /// el host actual.
        /// </summary>
        /// <returns>Estructura que contiene la información de versiones de cada componente de cada subsistema</returns>
        private VersioningAwareSubsystemsInfo GetVersioningAwareSubsystemsInfo()
        {
            IVersioningInfoProvider versionInfoProvider = serviceProvider.GetServiceOrThrowException<IVersioningInfoProvider>();
            VersioningAwareSubsystemsInfo subsystems = versionInfoProvider.GetSubsystemsVersioningInfo();

            return subsystems;
        }

        private bool HandleFatalVerificationErrorAssumingErrorHasAUserFriendlyMessage(Exception exception, bool handled, string methodName)
        {
            // Both the short exception message and the full ToString output go into the message,
            // for errors whose own message is meant to be shown to a reader.
            string message = string.Format(CultureInfo.CurrentCulture, Messages.VersionVerificationErrorMessagePrefix,
                                           exception.Message, exception.ToString());
            LogEntry entry = new LogEntry(VersionVerificationEvents.VersionVerificationError) { Message = message, MethodName = methodName };
            entry.ExceptionInfo = loggerService.Format(exception, null, handled);
            loggerService.Write(entry);

            // Always false so callers can return this directly as the verification result.
            return false;
        }

        private bool HandleFatalVerificationErrorAssumingErrorHasANonUserFriendlyMessage(Exception exception, bool handled, string methodName)
        {
            // Only the exception message goes into the text here; the full detail still travels in
            // ExceptionInfo.
            string message = string.Format(CultureInfo.CurrentCulture, Messages.VersionVerificationErrorMessagePrefixForNotExpectedErrors,
                                           exception.Message);
            LogEntry entry = new LogEntry(VersionVerificationEvents.VersionVerificationError) { Message = message, MethodName = methodName };
            entry.ExceptionInfo = loggerService.Format(exception, null, handled);
            loggerService.Write(entry);

            return false;
        }

        public bool AreComponentVersionsUpToDate()
        {
            bool areUpToDate = false;

            // Checked before the try block because every path inside it, including the finally,
            // writes to the logger.
            if(serviceProvider.IsServiceAvailable<ILoggerService>() == false) {
                throw new InvalidOperationException(Messages.InvalidOperationExceptionCannotResolveLoggerService);
            }

            try {
                // Logged before any provider is resolved, so a start entry exists even when
                // resolution fails.
                LogWorkHasStartedMessage();

                // Providers are resolved per call, so registrations made after construction are
                // still picked up; a missing one throws CannotResolveServiceException, which is
                // caught below.
                VersioningAwareSubsystemsInfo subsystemsWithComponentsVersionInfo = GetVersioningAwareSubsystemsInfo();

                RequirementsAwareSubsystemsInfo subsystemsWithComponentsVersionRequirements =
                    GetVersioningRequirementsOfSubsystems();

                IVersioningRequirementsConformityValidator versioningRequirementsConformityValidator =
                    serviceProvider.GetServiceOrThrowException<IVersioningRequirementsConformityValidator>();

                areUpToDate =
                        versioningRequirementsConformityValidator.VerifyCoherenceOfSubsystemComponentsVersions(subsystemsWithComponentsVersionInfo,
                                                                                                               subsystemsWithComponentsVersionRequirements);

                // The finally still runs after this return and logs the result.
                return areUpToDate;
            } catch(InvalidCastException exception) {
                return HandleFatalVerificationErrorAssumingErrorHasAUserFriendlyMessage(exception, true, MethodNameForLogginig);
            } catch(VersioningInfoExtractionException exception) {
                return HandleFatalVerificationErrorAssumingErrorHasAUserFriendlyMessage(exception, true, MethodNameForLogginig);
            } catch(CannotResolveServiceException exception) {
                return HandleFatalVerificationErrorAssumingErrorHasAUserFriendlyMessage(exception, true, MethodNameForLogginig);
            } catch(Exception exception) {
                // Decided once because the same answer sets the handled flag in the log and
                // chooses between rethrowing and returning false.
                bool isIrrecoverableOrWrapsIrrecoverable = ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(exception);

                HandleFatalVerificationErrorAssumingErrorHasANonUserFriendlyMessage(exception, !isIrrecoverableOrWrapsIrrecoverable,
                                                                                    MethodNameForLogginig);

                if(isIrrecoverableOrWrapsIrrecoverable == true) {
                    // Irrecoverable errors propagate to the host after being logged, and the
                    // finally still logs the shut-down result.
                    throw;
                } else {
                    return false;
                }
            } finally {
                // Runs on every exit path; areUpToDate stays false on any exception, so each
                // failure also logs that the host must shut itself down.
                LogVersionVerificationResult(areUpToDate);
            }
        }
    }
}
