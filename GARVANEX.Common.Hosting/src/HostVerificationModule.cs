using System;
using System.Diagnostics;
using System.Threading;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using CommonComponents.Hosting;
using CommonComponents.Instrumentation;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Модуль, выполняющий проверку версий компонентов хоста.
    /// </summary>
    public class HostVerificationModule : IServerModuleLauncher
    {
        /// <summary>
        /// Логгер для ведения записей информации по работе.
        /// </summary>
        private ILoggerService loggerService;
        /// <summary>
        /// Объект предоставления информации о сервисах.
        /// </summary>
        private IHostedServiceProvider serviceProvider = GARVANEX.Common.Utils.HostedServiceProvider.Instance;
        /// <summary>
        /// Объект настроек проверки версий компонентов.
        /// </summary>
        private HostVerificationSettings hostVerificationSettings;
        /// <summary>
        /// Провайдер настроек модуля проверки версий компонентов.
        /// </summary>
        private IHostVerificationSettingsProvider verificationSettingsProvider = new ConfigurationHostVerificationSettingsProvider();
        /// <summary>
        /// Таймер.Через определенные интервалы посылает объекту делегата уведомление о том, что настало время проверки версий компонентов.
        /// </summary>
        private Timer hostVerificationTimer;
        /// <summary>
        /// Минимально разрешимый интервал между проверками.
        /// </summary>
        private readonly TimeSpan MinimumHostVerificationTimeInterval = new TimeSpan(0, 0, 10);
        /// <summary>
        /// Работает ли таймер.
        /// </summary>
        private volatile bool timerIsWorking;

        /// <summary>
        /// Используется для исключения одновременного выполнения нескольких проверок.
        /// </summary>
        private object threadsSynchronizer = new object();
        
        /// <summary>
        /// Инициализирует новый объект типа <see cref="HostVerificationModule"/>.
        /// </summary>
        public HostVerificationModule()
        {
            // Если сервис ILoggerService отсутствует, это фатальная ошибка
            loggerService = serviceProvider.GetServiceOrThrowException<ILoggerService>();
        }
        
        /// <summary>
        /// Запускает выполнение проверки версий компонентов.
        /// </summary>
        public void Start()
        {
            try
            {
                // The flag makes a repeated Start call do nothing while the timer is already
                // running.
                if (!timerIsWorking)
                {
                    hostVerificationSettings = GetHostVerificationSettingsNotForgettingToLogErrors();

                    // This must run before the interval is read, because it replaces settings that
                    // are too small.
                    CorrectVerificationSettingsIfNeeded();

                    // Converting to int milliseconds limits the interval to about 24.8 days; for
                    // example, 10 s becomes 10000.
                    int timerInterval = (int)hostVerificationSettings.VerificationTimeInterval.TotalMilliseconds;
                    hostVerificationTimer = new Timer(VerificationTimerFired, null, timerInterval, timerInterval);
                    timerIsWorking = true;
                }
            }
            catch (HostVerificationException ex)
            {
                // Only HostVerificationException is caught here. Irrecoverable errors are rethrown
                // by the settings reader and leave Start.
                LogEntry logEntry = Logger.AddMethodNameToEntry(new LogEntry(VersionVerificationEvents.TimerStartupError)
                {
                    // В сообщении уже достаточно информации об ошибке
                    Message = ex.Message
                });
                logEntry.ExceptionInfo = loggerService.Format(ex, null, true);
                loggerService.Write(logEntry);
                // If the module cannot start, the whole host is shut down rather than left running
                // without version checks.
                TellTheHostItMustTerminate("Возникла ошибка при запуске модуля проведения регулярных проверок версий компонентов.");
            }
        }

        /// <summary>
        /// Останавливает выполнение проверки версий компонентов.
        /// </summary>
        public void Stop()
        {
            StopVerificationTimerAndDisposeOfIt();
        }

        /// <summary>
        /// Останавливает таймер проверок и утилизует его.
        /// </summary>
        private void StopVerificationTimerAndDisposeOfIt()
        {
            // The null check makes repeated calls, including the one from the finalizer, do
            // nothing.
            if (hostVerificationTimer != null)
            {
                hostVerificationTimer.Dispose();
                hostVerificationTimer = null;
                timerIsWorking = false;
            }
        }

        /// <summary>
        /// Получает настройки модуля проверок, не забывая залогировать все ошибки.
        /// </summary>
        /// <returns>Объект типа <see cref="HostVerificationSettings"/>, содержащий настройки модуля проверок.</returns>
        private HostVerificationSettings GetHostVerificationSettingsNotForgettingToLogErrors()
        {
            try
            {
                return verificationSettingsProvider.GetHostVerificationSettings();
            }
            catch (Exception ex)
            {
                // Irrecoverable errors pass through unchanged; all others are wrapped so that
                // Start can log them and shut the host down.
                if (GARVANEX.Common.Utils.ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(ex))
                {
                    throw;
                }
                else
                {
                    string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.GotAnErrorRetrievingVerificationSettings, GARVANEX.Common.Utils.HostFriendlyNameProvider.NameOfCurrentHost, ex.ToString());
                    throw new HostVerificationException(message, ex);
                }
            }
        }

        /// <summary>
        /// Эта штука, если нужно, правит настройки модуля.
        /// </summary>
        private void CorrectVerificationSettingsIfNeeded()
        {
            // An interval below 10 s, including zero, is replaced by exactly 10 s, whatever the
            // message name says.
            if ((hostVerificationSettings.VerificationTimeInterval == TimeSpan.Zero) || (hostVerificationSettings.VerificationTimeInterval < MinimumHostVerificationTimeInterval))
            {
                LogEntry logEntry = Logger.AddMethodNameToEntry(new LogEntry((short)1, "Проверка версий компонентов приложения.", Messages.HostVerificationIntervalTooSmallDefaultedToFiveMinutes)
                {
                    Level = InstrumentationLevel.Normal,
                    // A first-level entry needs an event id: the next free one of the version verification block.
                    EventId = CommonComponentsLoggingEventsBase.VersionVerificationIds.Shift(10),
                    Severity = TraceEventType.Warning
                });
                loggerService.Write(logEntry);
                hostVerificationSettings = new HostVerificationSettings(MinimumHostVerificationTimeInterval);
            }
        }

        /// <summary>
        /// Вызывается по истечении интервала таймера.
        /// </summary>
        /// <param name="state">Всякий объект, который вызывающая сторона хочет получить в качестве аргумента.</param>
        private void VerificationTimerFired(object state)
        {
            // A callback already queued when the timer was disposed can still run; this check
            // makes it do nothing.
            if (timerIsWorking)
            {
                /* Алгоритм работает так: блокируем доступ к ресурсу на протяжении всего времени работы.
                 * Если доступ к сервису отсутствует, вызываем TearDown(); иначе проверяем, нельзя ли продолжать работу.
                 * Если нельзя -- вызываем TearDown(), иначе ничего не делаем до истечения интервала таймера. */
                IHostVerificationService hostVerificationService;
                // Checks are serialized, so a slow check is never overlapped by the next timer
                // tick.
                lock (threadsSynchronizer)
                {
                    hostVerificationService = null;
                    if (!serviceProvider.TryGettingService<IHostVerificationService>(out hostVerificationService))
                    {
                        string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.HostVerificationExceptionRequiredServiceMissing,
                            GARVANEX.Common.Utils.HostFriendlyNameProvider.NameOfCurrentHost,
                            typeof(IHostVerificationService).FullName,
                            Messages.VerificationServiceDescription);
                        LogEntry logEntry = Logger.AddMethodNameToEntry(new LogEntry(VersionVerificationEvents.ServiceNotFoundError)
                        {
                            Message = message
                        });
                        loggerService.Write(logEntry);
                        TearDown("Произошла ошибка при выполнении проверки версий компонентов приложения");
                    }
                    else if (!CheckIfItIsOkToContinueRunningTheHost(hostVerificationService))
                    {
                        TearDown("Обнаружено несоответствие версий компонентов приложения");
                    }
                }
            }
        }

        /// <summary>
        /// Останавливает таймер и запускает процедуру завершения хоста.
        /// </summary>
        /// <param name="reason">Причина, по которой хост должен завершиться.</param>
        private void TearDown(string reason)
        {
            // The timer is stopped first so that no further ticks request another shutdown.
            StopVerificationTimerAndDisposeOfIt();
            TellTheHostItMustTerminate(reason);
        }

        /// <summary>
        /// Проверяет, может ли продолжать выполняться хост.
        /// </summary>
        /// <param name="hostVerificationService">Сервис проверок.</param>
        /// <returns><b>true</b>, если хост может продолжать работу.</returns>
        private bool CheckIfItIsOkToContinueRunningTheHost(IHostVerificationService hostVerificationService)
        {
            try
            {
                return hostVerificationService.CanRunHost();
            }
            catch (Exception ex)
            {
                // The name "handled" is inverted: true means irrecoverable, and then the exception
                // is rethrown.
                bool handled = GARVANEX.Common.Utils.ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(ex);
                LogFatalErrorMessageForDeterminingHostFitnessForStartup(ex, !handled);
                if (handled)
                {
                    throw;
                }
                else
                {
                    // A recoverable failure counts as a mismatch and leads to a shutdown.
                    return false;
                }
            }
        }

        /// <summary>
        /// Очищает ресурсы и служит деструктором экземпляра <see cref="HostVerificationModule"/>.
        /// </summary>
        ~HostVerificationModule()
        {
            StopVerificationTimerAndDisposeOfIt();
        }

        /// <summary>
        /// Обращается к менеджеру хоста, чтобы он попросил хост корректно завершить свою работу, чтобы можно было запустить его с другой версией компонента.
        /// </summary>
        /// <param name="reason">Причина, по которой хост должен завершиться.</param>
        private void TellTheHostItMustTerminate(string reason)
        {
            IHostsManagementService hostsManagementService = null;
            // In a child host the shutdown is requested from the parent engine, so the whole
            // physical host stops.
            if (Host.HostEngineService.ParentHostEngine != null)
            {
                hostsManagementService = Host.HostEngineService.ParentHostEngine.HostPublishedServices.GetService<IHostsManagementService>();
            }
            else
            {
                hostsManagementService = Host.HostEngineService.HostPublishedServices.GetService<IHostsManagementService>();
            }
            // If the service is not registered, this throws NullReferenceException.
            hostsManagementService.ShutDown("Механизм контроля версий компонентов системы", reason);
        }

        #region IServerModuleLauncher Members

        /// <summary>
        /// Добавляет сервисы хоста.
        /// </summary>
        /// <param name="host">Хост, в котором регистрируется модуль.</param>
        public void AddServices(CommonComponents.GenericHost.IApplicationHost host)
        {
        }

        /// <summary>
        /// Загружает модуль.
        /// </summary>
        /// <param name="host">Хост, в котором регистрируется модуль.</param>
        public void Load(CommonComponents.GenericHost.IApplicationHost host)
        {
        }

        #endregion

        #region Логгирование

        /// <summary>
        /// Записывает в журнал сообщение об ошибке проверки хоста.
        /// </summary>
        /// <param name="exception">Исключение, возникшее при проверке.</param>
        /// <param name="handled">Указывает, обработано ли исключение.</param>
        private void LogFatalErrorMessageForDeterminingHostFitnessForStartup(Exception exception, bool handled)
        {
            string messageText = string.Format(System.Globalization.CultureInfo.CurrentCulture, Messages.GotAnErrorVerifyingHost, GARVANEX.Common.Utils.HostFriendlyNameProvider.NameOfCurrentHost, exception.ToString());
            LogEntry logEntry = Logger.AddMethodNameToEntry(new LogEntry(VersionVerificationEvents.TimerStartupError)
            {
                Message = messageText
            });
            logEntry.ExceptionInfo = loggerService.Format(exception, null, handled);
            loggerService.Write(logEntry);
        }

        #endregion
    }
}
