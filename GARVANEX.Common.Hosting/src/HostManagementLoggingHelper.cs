using System;
using System.Collections.Generic;
using System.Text;
using CommonComponents.Instrumentation;
using System.Threading;
using System.Diagnostics;

namespace GARVANEX.Common.Hosting
{
    /// <summary>
    /// Помошник логирования
    /// </summary>
    internal static class HostManagementLoggingHelper
    {
        /// <summary>
        /// Логгирование для перезагрузки всех логических хостов
        /// </summary>
        private static HostManagementLoggingContext _reloadAllLogicalHostsLogging;

        /// <summary>
        /// Логгирование для выключения хоста
        /// </summary>
        private static HostManagementLoggingContext _shutDownLogging;

        /// <summary>
        /// Запись события в лог
        /// </summary>
        /// <param name="context">Контекст события</param>
        internal static void LogEvent(HostManagementLoggingContext context)
        {
            // Every context built by the factory methods carries a template and a message; the
            // base contexts held in the static fields have a null Message.
            LogEntry logEntry = Logger.AddMethodNameToEntry(new LogEntry(context.EventTemplate) { Message = context.Message });
            Logger.Write(logEntry);
        }

        /// <summary>
        /// Завершение операции перезагрузки
        /// </summary>
        private static readonly LogEntryTemplate ReloadAllLogicalHostsCompleted = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(6), TraceEventType.Information, InstrumentationLevel.Normal, "Перезагрузка успешно завершена.", string.Empty);

        /// <summary>
        /// Пользователь отложил перезагрузку
        /// </summary>
        private static readonly LogEntryTemplate ReloadAllLogicalHostsDeliedByUser = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(7), TraceEventType.Information, InstrumentationLevel.Normal, "Пользователь отложил перезагрузку.", string.Empty);

        /// <summary>
        /// Пользователь согласился на перезагрузку
        /// </summary>
        private static readonly LogEntryTemplate ReloadAllLogicalHostsIsConfirmed = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(8), TraceEventType.Information, InstrumentationLevel.Normal, "Пользователь согласился на перезагрузку.", string.Empty);

        /// <summary>
        /// Пользователь был уведомлен о необходимости
        /// перезагрузки
        /// </summary>
        private static readonly LogEntryTemplate UserWasNoticedAboutReload = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(9), TraceEventType.Information, InstrumentationLevel.Normal, "Пользователь был уведомлен о необходимости перезагрузки.", string.Empty);
      
        /// <summary>
        /// Объект для синхронизации
        /// </summary>
        private static object _reloadAllLogicalHostsLogging_lock = new object();

        /// <summary>
        /// Логгирование для перезагрузки всех логических хостов
        /// </summary>
        internal static HostManagementLoggingContext ReloadAllLogicalHostsLogging
        {
            // Double-checked lazy creation, as in HostsManagementOperationsOrder.
            get 
            {
                if (_reloadAllLogicalHostsLogging == null)
                {
                    lock (_reloadAllLogicalHostsLogging_lock)
                    {
                        if (_reloadAllLogicalHostsLogging == null)
                        {
                            // The order is fixed: initiated, completed, delayed, confirmed,
                            // noticed. The Create* methods read them by index 0 to 4.
                            LogEntryTemplate[] loggerTemplates = { HostingLoggingEvents.ReloadAllLogicalHosts, ReloadAllLogicalHostsCompleted, ReloadAllLogicalHostsDeliedByUser, ReloadAllLogicalHostsIsConfirmed, UserWasNoticedAboutReload };
                            _reloadAllLogicalHostsLogging = new HostManagementLoggingContext("Перезагрузка всех логических хостов", loggerTemplates);
                        }
                    }                    
                }

                return _reloadAllLogicalHostsLogging;
            }
        }
        
        /// <summary>
        /// Пользователь отложил выключение
        /// </summary>
        private static readonly LogEntryTemplate ShutDownDeliedByUser = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(10), TraceEventType.Warning, InstrumentationLevel.Normal, "Выключение отложено пользователем.", string.Empty);

        /// <summary>
        /// Пользователь согласился на выключение
        /// </summary>
        private static readonly LogEntryTemplate ShutDownIsConfirmed = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(11), TraceEventType.Information, InstrumentationLevel.Normal, "Пользователь согласился на выключение.", string.Empty);

        /// <summary>
        /// Пользователь был уведомлен о необходимости
        /// выключения
        /// </summary>
        private static readonly LogEntryTemplate UserWasNoticedAboutShutDown = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(12), TraceEventType.Information, InstrumentationLevel.Normal, "Пользователь был уведомлен о необходимости выключения.", string.Empty);

        /// <summary>
        /// Ожидание выключения приложения было скорректировано
        /// </summary>
        internal static readonly LogEntryTemplate ShudDownWaitingPeriodCorrected = new LogEntryTemplate((short)1, CommonComponentsLoggingEventsBase.HostingIds.Shift(13), TraceEventType.Warning, InstrumentationLevel.Normal, "Событие коррекции периода выключения приложения", string.Empty);

        /// <summary>
        /// Объект для синхронизации
        /// </summary>
        private static object _shutDownLogging_lock = new object();

        /// <summary>
        /// Логгирование для выключения хоста
        /// </summary>
        internal static HostManagementLoggingContext ShutDownLogging
        {
            get 
            {
                if (_shutDownLogging == null)
                {
                    lock (_shutDownLogging_lock)
                    {
                        if (_shutDownLogging == null)
                        {
                            // Position 1 ("completed") holds a bare template because no completion
                            // text exists for shutdown.
                            LogEntryTemplate[] loggerTemplates = { HostingLoggingEvents.ShutDownInitiated, new LogEntryTemplate((short)1, 00000), ShutDownDeliedByUser, ShutDownIsConfirmed, UserWasNoticedAboutShutDown };
                            _shutDownLogging = new HostManagementLoggingContext("Выключение физического хоста", loggerTemplates);
                        }
                    }                    
                }

                return _shutDownLogging;
            }
        }

        /// <summary>
        /// Контекст логгирования события для инициации, успешного завершения операции и откладывания выполнения
        /// </summary>
        internal class HostManagementLoggingContext
        {
            /// <summary>
            /// Список всех шаблонов событий
            /// </summary>
            private List<LogEntryTemplate> AllEventTemplates = new List<LogEntryTemplate>();

            /// <summary>
            /// Конструктор контекста
            /// </summary>
            /// <param name="operation"> операция - перезагрузка или выключение</param>
            /// <param name="eventTemplateArray">Массив шаблонов сообщений для данной операции</param>
            internal HostManagementLoggingContext(string operation, LogEntryTemplate[] eventTemplateArray)
            {
                // At least five templates are required, because the Create* methods index up to
                // [4]; the message text says 4.
                if (eventTemplateArray == null )
                {
                    throw new ArgumentNullException("Должен быть задан массив идентификаторов eventIDArry");
                }
                if (eventTemplateArray.Length < 5)
                {
                    throw new ArgumentException("Массив идентификаторов eventIDArry должен содержать 4 элемента.");
                }

                foreach (LogEntryTemplate LoggerTemplate in eventTemplateArray)
                {
                    AllEventTemplates.Add(LoggerTemplate);
                }

                Operation = operation;
                // Only this constructor sets TraceEventType; derived contexts leave the enum
                // default, and the template is what controls severity.
                TraceEventType = TraceEventType.Information;
            }
            
            /// <summary>
            /// Конструктор контекста
            /// </summary>
            /// <param name="operation">операция - перезагрузка или выключение</param>
            /// <param name="initiator">инициатор</param>
            /// <param name="reason">причина</param>
            /// <param name="eventTemplate">Шаблон сообщения</param>
            private HostManagementLoggingContext(string operation, string initiator, string reason, LogEntryTemplate eventTemplate)
            {
                // AllEventTemplates is left empty here, so calling a Create* method on a derived
                // context throws ArgumentOutOfRangeException.
                Operation = operation;
                InitiatorFriendlyName = initiator;
                Reason = reason;
                EventTemplate = eventTemplate;
            }

            /// <summary>
            /// Тип события
            /// </summary>
            internal TraceEventType TraceEventType { get; private set; }

            /// <summary>
            /// Шаблон логгирования
            /// </summary>
            internal LogEntryTemplate EventTemplate { get; private set; }
            
            /// <summary>
            /// Операция
            /// </summary>
            internal string Operation { get; private set; }

            /// <summary>
            /// Инициатор операции
            /// </summary>
            internal string InitiatorFriendlyName { get; private set; }

            /// <summary>
            /// Причина операции
            /// </summary>
            internal string Reason { get; private set; }

            /// <summary>
            /// Сообщение
            /// </summary>
            internal string Message { get; private set; }

            /// <summary>
            /// Контекст для инициации операции
            /// </summary>
            /// <param name="initiator">Инициатор операции</param>
            /// <param name="reason">Причина операции</param>
            /// <exception cref="System.ArgumentNullException">Отсутствует причина или инициатор</exception>
            /// <returns>Контекст для инициации операции</returns>
            internal HostManagementLoggingContext CreateOperationInitializedContext(string initiator, string reason)
            {
                if ( string.IsNullOrEmpty(initiator))
                {
                    throw new System.ArgumentNullException("Должен быть указан инициатор операции: initiator");
                }
                if (string.IsNullOrEmpty(reason))
                {
                    throw new System.ArgumentNullException("Должна быть указана причина: reason");
                }
                
                // Index 0 is the initiated template.
                LogEntryTemplate logEntryTemplate = AllEventTemplates[0];

                HostManagementLoggingContext context = new HostManagementLoggingContext(Operation, initiator, reason, logEntryTemplate);
                context.Message = context.CreateInitiatedMessage();
                
                return context;
            }

            /// <summary>
            /// Контекст для успешного завершения операции
            /// </summary>
            /// <param name="initiator">Инициатор операции</param>
            /// <param name="reason">Причина операции</param>
            /// <exception cref="System.ArgumentNullException">Отсутствует причина или инициатор</exception>
            /// <returns>Контекст для успешного завершения операции</returns>
            internal HostManagementLoggingContext CreateOperationCompletedContext(string initiator, string reason)
            {
                if (string.IsNullOrEmpty(initiator))
                {
                    throw new System.ArgumentNullException("Должен быть указан инициатор операции: initiator");
                }
                if (string.IsNullOrEmpty(reason))
                {
                    throw new System.ArgumentNullException("Должна быть указана причина: reason");
                }

                // Index 1 is the completed template.
                LogEntryTemplate logEntryTemplate = AllEventTemplates[1];

                HostManagementLoggingContext context = new HostManagementLoggingContext(Operation, initiator, reason, logEntryTemplate);
                context.Message = context.CreateOperationCompletedMessage();

                return context;
            }

            /// <summary>
            /// Контекст для откладывания операции
            /// </summary>
            /// <param name="initiator">Инициатор операции</param>
            /// <param name="reason">Причина операции</param>
            /// <param name="delayPeriod">Период на который происходит откладывание</param >
            /// <exception cref="System.ArgumentNullException">Отсутствует причина, интервал или инициатор</exception>
            /// <returns>Контекст для откладывания операции</returns>
            internal HostManagementLoggingContext CreateUserDelayedOperationContext(string initiator, string reason, string delayPeriod)
            {
                if (string.IsNullOrEmpty(initiator))
                {
                    throw new System.ArgumentNullException("Должен быть указан инициатор операции: initiator");
                }
                if (string.IsNullOrEmpty(reason))
                {
                    throw new System.ArgumentNullException("Должна быть указана причина: reason");
                }
                if (string.IsNullOrEmpty(delayPeriod))
                {
                    throw new System.ArgumentNullException("Должен быть указан интервал, на который отложено выполнение: delayPeriod");
                }

                // Index 2 is the delayed template.
                LogEntryTemplate logEntryTemplate = AllEventTemplates[2];

                HostManagementLoggingContext context = new HostManagementLoggingContext(Operation, initiator, reason, logEntryTemplate);
                context.Message = context.CreateUserDelayMessage(delayPeriod);

                return context;
            }

            /// <summary>
            /// Контекст для согласия на выполнения операции
            /// </summary>
            /// <param name="initiator">Инициатор операции</param>
            /// <param name="reason">Причина операции</param>
            /// <exception cref="System.ArgumentNullException">Отсутствует причина или инициатор</exception>
            /// <returns>Контекст для согласия на выполнение операции</returns>
            internal HostManagementLoggingContext CreateOperationBeginContext(string initiator, string reason)
            {
                if (string.IsNullOrEmpty(initiator))
                {
                    throw new System.ArgumentNullException("Должен быть указан инициатор операции: initiator");
                }
                if (string.IsNullOrEmpty(reason))
                {
                    throw new System.ArgumentNullException("Должна быть указана причина: reason");
                }

                // Index 3 is the confirmed template.
                LogEntryTemplate logEntryTemplate = AllEventTemplates[3];

                HostManagementLoggingContext context = new HostManagementLoggingContext(Operation, initiator, reason, logEntryTemplate);
                context.Message = context.CreateOperationBeginMessage();

                return context;
            }

            /// <summary>
            /// Контекст для уведомления о необходимости выполнения операции
            /// </summary>
            /// <param name="initiator">Инициатор операции</param>
            /// <param name="reason">Причина операции</param>
            /// <exception cref="System.ArgumentNullException">Отсутствует причина или инициатор</exception>
            /// <returns>Контекст для уведомления о необходимости выполнения операции</returns>
            internal HostManagementLoggingContext CreateUserWasNoticedContext(string initiator, string reason)
            {
                if (string.IsNullOrEmpty(initiator))
                {
                    throw new System.ArgumentNullException("Должен быть указан инициатор операции: initiator");
                }
                if (string.IsNullOrEmpty(reason))
                {
                    throw new System.ArgumentNullException("Должна быть указана причина: reason");
                }

                // Index 4 is the noticed template.
                LogEntryTemplate logEntryTemplate = AllEventTemplates[4];

                HostManagementLoggingContext context = new HostManagementLoggingContext(Operation, initiator, reason, logEntryTemplate);
                context.Message = context.CreateUserWasNoticedMessage();

                return context;
            }

            #region CreateMessage

            /// <summary>
            /// Создание сообщения о иициализации операции
            /// </summary>
            /// <returns>Cообщения о иициализации операции</returns> 
            private string CreateInitiatedMessage()
            {
                StringBuilder initiatedMessage = new StringBuilder();
                initiatedMessage.AppendFormat("Инициирована операция: {0}", Operation);
                initiatedMessage.Append(Environment.NewLine);
                initiatedMessage.Append(CreateReasonAndInitiatorMessage());

                return initiatedMessage.ToString();
            }

            /// <summary>
            /// Получить стэк вызова методов
            /// </summary>
            /// <returns>Пустая строка</returns> 
            private string GetCallStack()
            {
                string stackTraceString = "";
                return stackTraceString;
            }

            /// <summary>
            /// Создание сообщения о причине и инициаторе операции
            /// </summary>
            /// <returns>Cообщения о причине и инициаторе операции</returns> 
            private string CreateReasonAndInitiatorMessage()
            {
                StringBuilder initiatedMessage = new StringBuilder();
                // Placeholders cover an empty initiator or reason, although the public factories
                // already reject both.
                initiatedMessage.AppendFormat("Инициатор операции: {0}", string.IsNullOrEmpty(InitiatorFriendlyName) ? "инициатор не указан" : InitiatorFriendlyName);
                initiatedMessage.Append(Environment.NewLine);
                initiatedMessage.AppendFormat("Причина операции: {0}", string.IsNullOrEmpty(Reason) ? "причина не указана" : Reason);
                initiatedMessage.Append(Environment.NewLine);
                return initiatedMessage.ToString();
            }

            /// <summary>
            /// Создание сообщения о успешном завершении операции
            /// </summary>
            /// <returns>Cообщения о успешном завершении операции</returns> 
            private string CreateOperationCompletedMessage()
            {
                StringBuilder initiatedMessage = new StringBuilder();
                initiatedMessage.AppendFormat(@"Операция ""{0}"" успешно завершена.{1}", Operation, Environment.NewLine);
                initiatedMessage.Append(CreateReasonAndInitiatorMessage());

                return initiatedMessage.ToString();
            }

            /// <summary>
            /// Создание сообщения об откладывании операции
            /// </summary>
            /// <param name="delay">Временной промежуток, на который отложено выполнение</param>
            /// <exception cref="System.ArgumentNullException">Отсутствует временной промежуток</exception>
            /// <returns>сообщение об откладывании операции</returns> 
            private string CreateUserDelayMessage(string delay)
            {
                if (string.IsNullOrEmpty(delay))
                {
                    throw new System.ArgumentNullException("Должен быть указан временной промежуток, на который отложена операция: delay");
                }

                StringBuilder initiatedMessage = new StringBuilder();
                // The name comes from the calling thread's principal, not from the initiator;
                // delay is inserted as given and read as minutes.
                initiatedMessage.AppendFormat("Операция \"{0}\" отложена пользователем {1} на {2} минут.", Operation, Thread.CurrentPrincipal.Identity.Name, delay);

                return initiatedMessage.ToString();
            }

            /// <summary>
            /// Создание сообщения о согласии пользователя на проведения операции
            /// </summary>
            /// <returns>Cообщения о согласии пользователя на проведения операции</returns> 
            private string CreateOperationBeginMessage()
            {
                StringBuilder initiatedMessage = new StringBuilder();
                initiatedMessage.AppendFormat("Запущено выполнение операции \"{0}\"", Operation);

                return initiatedMessage.ToString();
            }

            /// <summary>
            /// Создание сообщения о уведомлении пользователя о необходимости проведения операции
            /// </summary>
            /// <returns>Сообщение о уведомлении пользователя о необходимости проведения операции</returns> 
            private string CreateUserWasNoticedMessage()
            {
                StringBuilder initiatedMessage = new StringBuilder();
                initiatedMessage.AppendFormat("Было отображено сообщение о необходимости выполнения операции \"{0}\"", Operation);

                return initiatedMessage.ToString();
            }

            #endregion       
        }
    }
}
