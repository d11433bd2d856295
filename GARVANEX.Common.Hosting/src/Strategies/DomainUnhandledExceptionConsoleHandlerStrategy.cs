/*
 * Writes every unhandled exception of the current AppDomain to the console, with the handler
 * attached as a pre-handler of the host initialization step that the attribute names.
 */
using System;
using CommonComponents.Shared;

namespace GARVANEX.Common.Hosting.Strategies
{
    /// <summary>
    /// Стратегия, выводящая необработанные исключения домена на консоль.
    /// </summary>
    public class DomainUnhandledExceptionConsoleHandlerStrategy
    {
        [PreHandler("ApplicationHost.Initialize")]
        public void SetHandler(IStrategyContext context)
        {
            // Each call adds another subscription, so a second call would print every exception
            // twice.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object; WriteLine prints its ToString, which for an
            // Exception includes the type, message and stack trace.
            Console.WriteLine(e.ExceptionObject);
        }
    }
}
