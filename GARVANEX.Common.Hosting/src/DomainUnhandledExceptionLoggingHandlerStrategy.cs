using System;
using System.Diagnostics;
using CommonComponents.GenericHost;
using CommonComponents.Shared;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    ///   Стратегия обработки необработанных исключений в точке входа приложения.
    /// </summary>
    public class DomainUnhandledExceptionLoggingHandlerStrategy
    {
        // Имя журнала событий по умолчанию.
        private const string DefaultLogName = "Application";

        /// <summary>
        ///   Подписка на событие.
        /// </summary>
        /// <param name = "context">Контекст.</param>
        [PreHandler("ApplicationHost.Initialize")]
        public void SetHandler(IStrategyContext context)
        {
            // The handler is attached before ApplicationHost.Initialize runs, so errors thrown
            // during initialization are logged as well.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        /// <summary>
        ///   Записывает информацию об исключении в журнал событий.
        /// </summary>
        /// <param name = "sender">Объект.</param>
        /// <param name = "e">Параметры события.</param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be a non-Exception object; such objects are not logged.
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                try
                {
                    // The event source is named after the host, so each host writes its entries
                    // under its own source in the Application log.
                    if (!EventLog.SourceExists(Host.Current.CurrentStatusInfo.HostName))
                    {
                        // Creating a source needs administrative rights; when that fails, the
                        // empty catch below swallows the error.
                        EventLog.CreateEventSource(Host.Current.CurrentStatusInfo.HostName, DefaultLogName);
                    }
                    // The entry holds the full ToString text, so the stack trace and inner
                    // exceptions are kept.
                    EventLog.WriteEntry(Host.Current.CurrentStatusInfo.HostName, exception.ToString(),
                                        EventLogEntryType.Error);
                }
                catch
                {
                    // Недоступность журнала, отсутствие прав не должно нарушить функционала системы.
                }
            }
        }
    }
}
