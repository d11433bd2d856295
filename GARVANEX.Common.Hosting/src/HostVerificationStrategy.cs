/*
 * Handles the ApplicationHost.Verify event, which RaiseVerificationEventStrategy raises during
 * activation, and stops startup with a HostVerificationException when the host cannot run. It
 * first resolves the logger. It then asks the IHostVerificationService from the hosted service
 * provider whether the host can run. A missing verification service, a false answer and a
 * non-fatal error from the service all end in HostVerificationException. A fatal error is logged
 * and rethrown unchanged.
 */
using System;
using System.Globalization;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Hosting;
using CommonComponents.Instrumentation;
using CommonComponents.Instrumentation.Contract;
using CommonComponents.Instrumentation.Library;
using CommonComponents.Shared;
using GARVANEX.Common.Utils;
using HostFriendlyNameProvider = GARVANEX.Common.Utils.HostFriendlyNameProvider;

namespace GARVANEX.Common.Hosting
{
    public class HostVerificationStrategy : StrategyBase
    {
        /// <summary>
        /// Set by EnsureThereIsALoggerInServiceCollection. The error-logging path reads it, so it
        /// must be resolved before CheckIfHostIsOk runs.
        /// </summary>
        private ILoggerService loggerService;

        private void EnsureThereIsALoggerInServiceCollection()
        {
            loggerService = serviceProvider.GetServiceOrThrowException<ILoggerService>();
        }

        [PreHandler("ApplicationHost.Verify")]
        public void EnsureTheHostIsFine(IStrategyContext context)
        {
            EnsureThereIsALoggerInServiceCollection();
            if (!CheckIfHostIsOk())
            {
                var message = string.Format(CultureInfo.CurrentCulture, Messages.HostVerificationFailed,
                                            HostFriendlyNameProvider.NameOfCurrentHost);
                throw new HostVerificationException(message);
            }
        }

        private bool CheckIfHostIsOk()
        {
            IHostVerificationService hostVerificationService;
            // This check sits outside the try, so a missing service is reported as its own
            // exception and is never passed through the fatal-error evaluation below.
            if(!serviceProvider.TryGettingService(out hostVerificationService))
            {
                var message = string.Format(CultureInfo.CurrentCulture, Messages.HostVerificationExceptionRequiredServiceMissing,
                                            HostFriendlyNameProvider.NameOfCurrentHost, 
                                            typeof (IHostVerificationService).FullName, Messages.VerificationServiceDescription);
                throw new HostVerificationException(message);
            }
            try
            {
                return hostVerificationService.CanRunHost();
            }
            catch(Exception exception)
            {
                // Non-fatal errors are logged as handled and become a false result, which the
                // caller turns into HostVerificationFailed. Fatal ones are logged as unhandled and
                // rethrown with their original stack.
                var errorIsFatal = ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(exception);
                LogFatalErrorMessageForDeterminingHostFitnessForStartup(exception, handled : !errorIsFatal);
                if(errorIsFatal)
                {
                    throw;
                }
                return false;
            }
        }

        private void LogFatalErrorMessageForDeterminingHostFitnessForStartup(Exception exception, bool handled)
        {
            var message = string.Format(CultureInfo.CurrentCulture, Messages.GotAnErrorVerifyingHost,
                                        HostFriendlyNameProvider.NameOfCurrentHost,
                                        exception.ToString());
            var logEntry = new LogEntry(VersionVerificationEvents.HostNotReadyForStartup)
                             {
                                 Message = message
                             };
            logEntry.ExceptionInfo = loggerService.Format(exception, null, handled);
            loggerService.Write(logEntry);
        }

        /// <summary>
        /// Taken from HostedServiceProvider.Instance once, when the strategy object is constructed,
        /// not on each event.
        /// </summary>
        private IHostedServiceProvider serviceProvider = HostedServiceProvider.Instance;
    }
}
