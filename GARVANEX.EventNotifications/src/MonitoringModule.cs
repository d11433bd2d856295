using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using CommonComponents.Authorization;
using CommonComponents.Communication;
using CommonComponents.Communication.Transport;
using CommonComponents.Configuration;
using CommonComponents.EventNotifications;
using CommonComponents.EventNotifications.Communication;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;
using GARVANEX.Common.Communication;
using GARVANEX.Common.Utils;
using GARVANEX.EventNotifications.ExchangePackages;
using GARVANEX.EventNotifications.Properties;
using GARVANEX.EventNotifications.TypeConverters;
using System.Text;

namespace GARVANEX.EventNotifications
{
	/// <summary>
	/// Модуль, отвечающий за доставку уведомлений получателю уведомлений и установку статуса доставки на сервере уведомлений.
	/// </summary>
	public class MonitoringModule :
		IServerModuleLauncher
	{
        #region Fields
        #region Interfaces
        /// <summary>
        /// Интерфейс, предоставляющий настройки мониторинга уведомлений.
        /// </summary>
		INotificationMonitoringSettingsProvider monitoringSettingsProvider = new NotificationMonitoringSettingsProvider();
        /// <summary>
        /// Интерфейс, отвечающий за валидацию настроек мониторинга сообщений.
        /// </summary>
        INotificationMonitoringSettingsValidator monitoringSettingsValidator = new NotificationMonitoringSettingsValidator();
        /// <summary>
        /// Интерфейс, предоставляющий идентификатор текущего пользователя.
        /// </summary>
		IAddressableUserIdProvider userIdProvider = new AddressableUserSecurityIdProvider();
        #endregion Interfaces
        #region Timers
        /// <summary>
        /// Таймер, запускающий процесс получения уведомлений.
        /// </summary>
		Timer notificationsRetrievalTimer;
        /// <summary>
        /// Таймер, запускающий процесс очистки кэша уведомлений.
        /// </summary>
		Timer cacheCleaningTimer;
        #endregion Timers
        #region Caches
        /// <summary>
        /// Кэш уведомлений.
        /// </summary>
		IUserNotificationsCacheManager notificationsCache;
        #endregion Caches
        #region Other fields
        /// <summary>
        /// Признак, указывающий на то, что модуль был остановлен.
        /// </summary>
		volatile bool disposed = false;
        /// <summary>
        /// Максимально допустимый размер пакета данных.
        /// </summary>
        private int _maxPackageSize = -1;
        /// <summary>
        /// Признак, указывающий о том, что модуль ожидает, пока пользователю будут выданы права на получение уведомлений.
        /// </summary>
		private bool _waitingForNotificationReceivingPermissions = false;
        /// <summary>
        /// Признак, отображающий наличие проблем по соединению с WCF сервисом.
        /// </summary>
		private bool _wcfServiseNotFound = false;
        #endregion Other fields
        #region Mutexes
        /// <summary>
        /// Мьютекс, контролирующий процесс очистки кэша уведомлений.
        /// </summary>
		object cleaningExclusiveLock = new object();
        /// <summary>
        /// Мьютекс, контролирующий процесс получения уведомлений.
        /// </summary>
        object retrievalExclusiveLock = new object();
        #endregion Mutexes
        #endregion Fields

        #region Methods

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="MonitoringModule"/>.
		/// </summary>
		/// <exception cref="InvalidOperationException">Мониторинг не был запущен.</exception>
		public MonitoringModule()
		{
			// Cache is bound to the current user's SID; any recoverable failure here becomes an
			// InvalidOperationException so the host sees a single start-up error type.
			try
			{
				Recipient currentUser = userIdProvider.GetCurrentUser();
				notificationsCache = new UserNotificationsCache(currentUser.SID);
			}
			catch (Exception ex)
			{
				// Irrecoverable exceptions are rethrown unchanged rather than wrapped.
				if (ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(ex))
				{
					throw;
				}

				throw new InvalidOperationException(
					String.Format(CultureInfo.CurrentCulture, Messages.MonitoringModuleFailedToStartGenericError, ex.Message), ex);
			}
		}

		/// <summary>
		/// Запускает мониторинг.
		/// </summary>
		/// <exception cref="InvalidOperationException">Мониторинг не был запущен.</exception>
		public void Start()
		{
			MakeSureRequiredServicesAreRegistered();
			// Subscription happens before the timers exist, so no notification added by polling
			// can be missed by the handler.
			notificationsCache.NewNotificationsHaveArrived += new EventHandler<NotificationsArrivedEventArgs>(notificationsCache_NotificationsAdded);

			NotificationMonitoringSettings settings = monitoringSettingsProvider.GetSettings();
            // Stored before validation; if validation throws, Start aborts before any timer uses
            // this value.
            _maxPackageSize = settings.MaxPackageSize;
			monitoringSettingsValidator.EnsureSettingsAreValid(settings);

			// The cache file must exist and match the current version before the first timer tick
			// writes to it.
			CreateUserCacheFile();

			// The due time equals the period, so the first poll and first purge happen one
			// interval after Start, not immediately.
			notificationsRetrievalTimer =
				new Timer(RetrieveNotifications, null, settings.NotificationProviderPollingInterval, settings.NotificationProviderPollingInterval);
			cacheCleaningTimer =
				new Timer(CacheCleaningTimerCallback, null, settings.NotificationsCacheCleanupInterval, settings.NotificationsCacheCleanupInterval);
		}

        /// <summary>
        /// Авторизует получателя уведомлений.
        /// </summary>
        /// <returns>Код успешного завершения операции.</returns>
		private bool Authorize()
		{
			// Authorization is repeated on every poll, so granting rights later resumes delivery
			// without restarting the module.
			AuthorizationInfo authorizationInfo = AuthorizationHelper.GetNotificationRecievingInfo(RecipientInfoProvider.Name);

			bool authorized = false;
			using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.AuthorizeRecipientContext)))
			{
				authorized = AuthorizationHelper.Authorize(authorizationInfo);
			}

			if (authorized)
			{
				string entryMessage = String.Format(CultureInfo.CurrentCulture, 
					"Получатель уведомлений {0} успешно авторизован.", RecipientInfoProvider.Name);

				Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)InstrumentationLevel.Information, Messages.LogEntryTitle, entryMessage)));
				
				// The normal-mode entry is logged only on the transition out of waiting mode.
				if (_waitingForNotificationReceivingPermissions)
				{
					entryMessage = String.Format(CultureInfo.CurrentCulture, Messages.NormalMode, RecipientInfoProvider.Name);
					Logger.Write(Logger.AddMethodNameToEntry(new LogEntry(NotificationLoggingEvents.NormalMode) { Message = entryMessage }));
				}

				_waitingForNotificationReceivingPermissions = false;
			}
			else
			{
				// The waiting-mode entry is logged once per transition, not on every failed poll.
				if (!_waitingForNotificationReceivingPermissions)
				{
					string entryMessage = String.Format(CultureInfo.CurrentCulture,
						"Пользователь {0} не имеет прав на получение уведомлений.", RecipientInfoProvider.Name) + Environment.NewLine +
						String.Format(Messages.AuthorizationWaitingMode, RecipientInfoProvider.Name);
					
					Logger.Write(Logger.AddMethodNameToEntry(new LogEntry(NotificationLoggingEvents.WaitingForRecipientAuthorization) { Message = entryMessage }));
					_waitingForNotificationReceivingPermissions = true;
				}
			}

			return authorized;
		}

        /// <summary>
        /// Создает файл кэша уведомлений.
        /// </summary>
		private void CreateUserCacheFile()
		{
			string cacheFileName = CurrentUserNotificationCachePathCreator.CreateUserNotificationCachePath();
			bool cacheExists = UserNotificationsCacheCreator.UserNotificationsCacheExists(cacheFileName);

			// Если файл кэша не существует либо его версия не соответствует текущей - создаем новый кэш
			if (!cacheExists ||
				(cacheExists && !notificationsCache.CacheHasActualVersion()))
			{
				using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.NotificationsCacheCreatingContext)))
				{
					// An outdated file is deleted before recreating so the new schema starts
					// empty.
					if(cacheExists)
						UserNotificationsCacheCreator.DeleteUserNotificationsCache(cacheFileName);

					UserNotificationsCacheCreator.CreateUserNotificationsCache(cacheFileName);
				}
			}
		}

        /// <summary>
        /// ВызывыаетсЯ при:
        /// 1) первой авторизации текущего пользователя - в этом случае создается файл кэша для нового пользователя;
        /// 2) после обновления продукта - создается новый файл кэша, т.к. в продукте появились новые поля и стартовая версия в кэше устарела.
        /// </summary>
		private void InitializeUserCache()
		{
		}

        /// <summary>
        /// Возвращает запрос уведомлений за последнюю неделю.
        /// </summary>
        /// <returns>Запрос уведомлений за последнюю неделю.</returns>
		private Query GetQuery()
		{
			// Запрашедаем события за последнюю неделю - пользователь сможет открыть любое событие за последнюю неделю
			return NotificationsQueryHelper.GetNotificationsForLastWeek();
		}

        /// <summary>
        /// Производит очистку залежавшихся уведомлений.
        /// </summary>
        /// <param name="obj">Объект.</param>
		private void CacheCleaningTimerCallback(object obj)
		{
			// Zero timeout: if a previous purge is still running, or Stop holds the lock, this
			// tick is skipped instead of queuing.
			if (!Monitor.TryEnter(cleaningExclusiveLock, 0))
			{
				return;
			}
			//проверяем на случай, если произошла остановка модуля
			if (disposed)
			{
				Monitor.Exit(cleaningExclusiveLock);
				return;
			}

			try
			{
				using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.NotificationsCachePurgeContext)))
				{
					notificationsCache.Purge();
				}
			}
			catch (Exception ex)
			{
				string message = String.Format(CultureInfo.CurrentCulture, Messages.CacheCleaningGenericError, ex.Message);
				// Despite the name, true means the exception is irrecoverable and is rethrown
				// after logging.
				bool wasHandled = ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(ex);
				
				LogEntry entry = Logger.AddMethodNameToEntry(new LogEntry(VersionVerificationEvents.CacheCleaningError) { Message = message });
				Logger.AddExceptionToEntry(entry, ex, !wasHandled);
				Logger.Write(entry);

				if (wasHandled)
				{
					throw;
				}
			}
			finally
			{
				Monitor.Exit(cleaningExclusiveLock);
			}
		}

        /// <summary>
        /// Происходит при добавлении нового уведомления в локальный кэш монитора.
        /// </summary>
        /// <param name="sender">Объект-отправитель.</param>
        /// <param name="e">Аргументы события.</param>
        private void notificationsCache_NotificationsAdded(object sender, NotificationsArrivedEventArgs e)
        {
            // Per-notification messages are built only when debug logging is enabled.
            if (!Logger.ShouldLog(InstrumentationLevel.Debug))
            {
                return;
            }

            foreach (CachedEventNotification notification in e.NewNotifications)
            {
                string message = String.Format(CultureInfo.CurrentCulture, "Вам пришло новое сообщение: {0}", notification.Message);
                Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)InstrumentationLevel.Information, Messages.LogEntryTitle, message)));
            }
        }

        /// <summary>
        /// Проверяет наличие необходимых сервисов в хосте.
        /// </summary>
		private static void MakeSureRequiredServicesAreRegistered()
		{
			ILoggerService loggerService;
			if (!Host.Services.TryGet(out loggerService))
			{
				throw new InvalidOperationException(
					String.Format(CultureInfo.CurrentCulture, Messages.InvalidOperationExceptionMonitoringModuleFailedToStartLoggingServiceIsMissing, typeof(ILoggerService).FullName));
			}

			IAuthorizationService authorizationService;
			if (!Host.Services.TryGet(out authorizationService))
			{
				throw new InvalidOperationException(
					String.Format(CultureInfo.CurrentCulture, Messages.InvalidOperationExceptionMonitoringModuleFailedToStartAuthorizationServiceIsMissing, typeof(IAuthorizationService).FullName));
			}
        }

        /// <summary>
        /// Останавливает мониторинг.
        /// </summary>
		public void Stop()
		{
			// Lock order is cleaning then retrieval; both callbacks use TryEnter with zero
			// timeout, so they cannot deadlock with Stop. Stop waits for running callbacks to
			// finish.
			lock (cleaningExclusiveLock)
			{
				lock (retrievalExclusiveLock)
				{
					disposed = true;

					if (notificationsRetrievalTimer != null)
					{
						notificationsRetrievalTimer.Dispose();
						notificationsRetrievalTimer = null;
					}

					if (cacheCleaningTimer != null)
					{
						cacheCleaningTimer.Dispose();
						cacheCleaningTimer = null;
					}
				}
			}
		}

        /// <summary>
        /// Производит получение уведомлений.
        /// </summary>
        /// <param name="state">Состояние.</param>
		[DebuggerStepThrough]
		private void RetrieveNotifications(object state)
		{
			// Zero timeout: overlapping polls are skipped when a previous one is still running.
			if (!Monitor.TryEnter(retrievalExclusiveLock, 0))
			{
				return;
			}
			//проверяем на случай, если произошла остановка модуля
			if (disposed)
			{
				Monitor.Exit(retrievalExclusiveLock);
				return;
			}

			try
			{
				if (Authorize())
				{
					using (CommunicationAgent<INotificationsProvider> communicationAgent = new CommunicationAgent<INotificationsProvider>(Resources.ServiceContextName))
					{
						// Pending delivery confirmations are sent before fetching new
						// notifications.
						UpdateNotificationsStatuses(communicationAgent.Proxy);
						List<DeliveryEventNotificationContract> notificationsContracts;
						using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.RetrieveNotificationsContext)))
						{
							notificationsContracts = new List<DeliveryEventNotificationContract>(communicationAgent.Proxy.GetEventNotifications());
							PersistNewNotificationsToCache(notificationsContracts);
						}

						// запись, что возобновили после потери соединения с WCF сервисом
						if (_wcfServiseNotFound)
						{
							LogWarningMessage(NotificationLoggingEvents.WCFNotificationsProviderCommunicationOK, 
                                String.Format(CultureInfo.CurrentCulture, Messages.WCFNotificationsProviderIsAvailable), String.Format("{0}.RetrieveNotifications(object state)", GetType().FullName));
							_wcfServiseNotFound = false;
						}
					}
				}
			}
			catch (TransportException transportEx)
			{
				// запись о проблемах с соединением
				if (!_wcfServiseNotFound)
				{
					_wcfServiseNotFound = true;

					LogWarningMessage(NotificationLoggingEvents.WCFNotificationsProviderCommunicationError, 
                        transportEx, String.Format("{0}.RetrieveNotifications(object state)", GetType().FullName), true);
				}
			}
			catch (Exception ex)
			{
				// Recoverable errors are logged and swallowed so the timer keeps polling.
				if (ExceptionSeverityEvaluator.IsIrrecoverableOrWrapsIrrecoverable(ex))
				{
					throw;
				}
				string message = String.Format(CultureInfo.CurrentCulture, Messages.MonitoringModuleGenericError, ex.Message);

                LogEntry entry = Logger.AddMethodNameToEntry(new LogEntry(VersionVerificationEvents.RetrieveNotificationsRunError) { Message = message });
				Logger.AddExceptionToEntry(entry, ex, true);
				Logger.Write(entry);
			}
			finally
			{
				Monitor.Exit(retrievalExclusiveLock);
			}
		}

        /// <summary>
        /// Помещает новые уведомления в кэш.
        /// </summary>
        /// <param name="notifications">Список новых уведомлений.</param>
		private void PersistNewNotificationsToCache(List<DeliveryEventNotificationContract> notifications)
		{
			// An empty result skips the log scope and the cache write.
			if (notifications.Count == 0)
			{
				return;
			}
			using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.PersistNewNotificationsToCacheContext)))
			{
				if (notifications.Count > 0)
				{
					notificationsCache.AddNotifications(DataContractsConverter.CachedEventNotificationsFromContract(notifications));
				}
			}
		}

        /// <summary>
        /// Обновляет статус уведомления.
        /// </summary>
        /// <param name="notificationsProvider">Провайдер уведомлений.</param>
        private void UpdateNotificationsStatuses(INotificationsProvider notificationsProvider)
        {
            List<CachedEventNotification> notificationsToUpdateAtServer = GetNotificationsToUpdateAtServer();

            if (notificationsToUpdateAtServer.Count > 0)
            {
                // Осуществляем упаковку передаваемых настроек в пакеты
                List<KeyValuePair<Guid, int>> notificationsInfos = notificationsToUpdateAtServer.ConvertAll(
                    notification => new KeyValuePair<Guid, int>(notification.Id, (int)notification.UserProcessingStatus));
                // Statuses are split into packages of at most _maxPackageSize items, sent one
                // after another.
                IEnumerable<Package<KeyValuePair<Guid, int>>> packages = Packer.CreatePackages(notificationsInfos, _maxPackageSize);
                using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.SetDeliveryStatusContext)))
                {
                    //Передаем пакеты последовательно
                    foreach (Package<KeyValuePair<Guid, int>> package in packages)
                    {
                        // Relies on Items being a List; otherwise list is null.
                        var list = package.Items as List<KeyValuePair<Guid, int>>;
                        notificationsProvider.UpdateNotificationStatuses(list);
                    }

                    LogSuccessfullyConfirmingDelivery(notificationsToUpdateAtServer);
                    // Local flags are reset only after all packages were sent; if one send throws,
                    // nothing is reset and all are resent on the next poll.
                    notificationsCache.ResetMustBeUpdatedNotificationStatusIfNeed(notificationsToUpdateAtServer, NotificationDeliveryConfirmationStatus.Delivered);
                }
        }
        }

        /// <summary>
        /// Возвращает список контрактов уведомлений, статус пользовательской обработки которых должен быть 
        /// <c>Delivered</c> для установки на сервере.
        /// </summary>
        /// <returns>Список контрактов уведомлений.</returns>
        private List<CachedEventNotification> GetNotificationsToUpdateAtServer()
        {
            using (Logger.BeginScope(InstrumentationHelper.CreateBeginEntry(InstrumentationHelper.GetUnconfirmedNotificationsContext)))
            {
                return new List<CachedEventNotification>(
                    notificationsCache.GetNotificationsToUpdateAtServer());
            }
        }

        /// <summary>
        /// Заполняет журнал записью с предупреждением.
        /// </summary>
        /// <param name="logEntryTemplate">Шаблон записи журнала.</param>
        /// <param name="exception">Описание возникшего исключения.</param>
        /// <param name="methodName">Имя метода.</param>
        /// <param name="handled">Признак обработки исключения.</param>
        private static void LogWarningMessage(LogEntryTemplate logEntryTemplate, TransportException exception, string methodName, bool handled)
        {
            string message = String.Format(CultureInfo.CurrentCulture, Messages.MonitoringModuleGenericError, exception.Message);
            LogEntry entry = new LogEntry(logEntryTemplate) { Message = message, MethodName = methodName ?? String.Empty };
            Logger.AddExceptionToEntry(entry, exception, handled);
            Logger.Write(entry);
        }

        /// <summary>
        /// Заполняет журнал записью с сообщением.
        /// </summary>
        /// <param name="logEntryTemplate">Шаблон записи журнала.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="methodName">Имя метода.</param>
        private static void LogWarningMessage(LogEntryTemplate logEntryTemplate, String message, string methodName)
        {
            Logger.Write(new LogEntry(logEntryTemplate) { Message = message, MethodName = methodName ?? String.Empty });
        }

        /// <summary>
        /// Логирует информацию об успешной отправке подтверждения статуса получения.
        /// </summary>
        /// <param name="notificationsWithUnconfirmedDelivery">Информация об уведомлениях, для которых удалось передать подтверждение статуса получения.</param>
        private static void LogSuccessfullyConfirmingDelivery(List<CachedEventNotification> notificationsWithUnconfirmedDelivery)
        {
            if (notificationsWithUnconfirmedDelivery == null || notificationsWithUnconfirmedDelivery.Count == 0)
            {
                return;
            }
            StringBuilder stringBuilder = new StringBuilder("Успешно установлен статус подтверждения доставки на сервере уведомлений для следующих уведомлений:");
            foreach (CachedEventNotification notificationState in notificationsWithUnconfirmedDelivery)
            {
                // The header text is followed directly by the first id, since Append, not
                // AppendLine, is used for it.
                stringBuilder.AppendLine(notificationState.Id.ToString());
            }

            Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)InstrumentationLevel.Information,
                Messages.LogEntryTitle, stringBuilder.ToString())));
        }

        /// <summary>
        /// Логирует информацию об успешном обновлении на сервере данных уведомлений.
        /// </summary>
        /// <param name="notificationsUserStatusesInfo">Информация об уведомлениях, для которых удалось обновить статус пользователя.</param>
        private static void LogSuccessfullySynchronization(Dictionary<Guid, NotificationUserProcessingStatus> notificationsUserStatusesInfo)
        {
            if (notificationsUserStatusesInfo == null || notificationsUserStatusesInfo.Count == 0)
            {
                return;
            }
            StringBuilder stringBuilder = new StringBuilder("Статус пользовательской обработки на сервере уведомлений успешно обновлен для следующих уведомлений:");
            foreach (Guid notificationid in notificationsUserStatusesInfo.Keys)
            {
                stringBuilder.AppendLine(notificationid.ToString());
            }

            Logger.Write(Logger.AddMethodNameToEntry(new LogEntry((short)InstrumentationLevel.Information,
                Messages.LogEntryTitle, stringBuilder.ToString())));
        }
        #endregion Methods

        #region Implementation of IServerModuleLauncher
        /// <summary>
        /// Добавляет сервисы.
        /// </summary>
        /// <param name="host">Хост.</param>
        public void AddServices(IApplicationHost host)
		{
			// The cache created in the constructor is published to the host as an observer
			// service.
			host.Services.Add<INotificationsCacheContributingObserver>(notificationsCache);
		}

        /// <summary>
        /// Выполняет действия по загрузке модуля (вызывается вне зависимости от минимального/полного пользовательского профиля).
        /// </summary>
        /// <param name="host">Хост.</param>
        public void Load(IApplicationHost host)
		{
		}
		#endregion Implementation of IServerModuleLauncher

	}
}
