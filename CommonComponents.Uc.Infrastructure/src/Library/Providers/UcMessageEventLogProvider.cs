/*
 * Records a UC message in the UC event log instead of showing it on screen, and is picked only for
 * messages flagged for saving. Show builds one Information entry from the caption, text and
 * category. For a question it adds the offered buttons and the user's choice, and for an error or
 * warning it changes the entry type. It then looks up the window by the message's SmartPartId to
 * get its title and subsystem, and registers the entry under that subsystem.
 */
using System;
using System.Diagnostics;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Providers
{
    /// <summary>
    /// Провайдер сообщений UC, сохраняющий сообщения в лог UC.
    /// </summary>
    public sealed class UcMessageEventLogProvider : IUcMessageProvider
    {
        private IUcEventLogInternalService logService;
        private IWindowsTreeService windowTreeService;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="logService">Внутренний сервис событий UC.</param>
        /// <param name="windowTreeService">Сервис дерева окон.</param>
        [InjectionConstructor]
        public UcMessageEventLogProvider(
            IUcEventLogInternalService logService, 
            IWindowsTreeService windowTreeService)
        {
            this.logService = logService; 
            this.windowTreeService = windowTreeService;
        }

        #region IUcMessageProvider Members

        /// <summary>
        /// Приоритет провайдера сообщений.
        /// </summary>
        int IUcMessageProvider.Priority
        {
            get { return 1; }
        }

        /// <summary>
        /// Выполняет проверку может ли провайдер поддержать показ сообщения с заданными свойствами.
        /// </summary>
        /// <param name="context">Контекст сообщения.</param>
        /// <returns>true если провайдер умеет показывать сообщение.</returns>
        bool IUcMessageProvider.CheckSupportMessage(MessageInfoContext context)
        {
            // Support depends only on the message's own flag, so this provider handles just the
            // messages marked for saving to the UC log.
            return context.SaveToUcEventLog;
        }

        /// <summary>
        /// Выполняет показ сообщения в лог UC.
        /// </summary>
        /// <param name="message">Контекст сообщения.</param>
        void IUcMessageProvider.Show(MessageInfoContext message)
        {
            if (message == null)
              throw new ArgumentNullException("message");
              // Each of the three labelled lines ends in a newline, so text appended below for
              // questions starts on its own line.
              string EntryFormat = "Заголовок: {0}" + Environment.NewLine + "Сообщение: {1}" + Environment.NewLine + "Категория: {2}" + Environment.NewLine;
              // ShowMessage is false because the entry is only recorded; Information is the
              // default type, replaced below for errors and warnings.
              UcEventLogEntry entry = new UcEventLogEntry{ ShowMessage = false, Description = string.Format(EntryFormat, message.Caption, message.Message, message.Category), ApplicationFunction = "Автоматическое сохранение сообщения.", EntryType = EventLogEntryType.Information};

              if (message.Category == MessageCategory.Question){
                // Questions keep the Information type and additionally record which buttons were
                // offered and what the user chose.
                entry.Description += string.Format("Предложенные кнопки: {0}" + Environment.NewLine + "Выбор пользователя: {1}", message.Buttons, message.DialogResult);
              }
              else if (message.Category == MessageCategory.Error){
                entry.EntryType = EventLogEntryType.Error;
              }
              else if (message.Category == MessageCategory.Warning){
                entry.EntryType = EventLogEntryType.Warning;
              }


              IWindowInfo windowInfo = null;
              // Guid.Empty remains the subsystem id when no window matches the SmartPartId; the
              // entry is still registered then, just without a window name.
              Guid subsystemId = Guid.Empty; 
              if (windowTreeService.TryGetWindow(message.SmartPartId, out windowInfo))
              {
                entry.WindowName = windowInfo.WindowTitle;
                // The cast requires the window service to return the concrete WindowInfo type,
                // which carries the subsystem id.
                subsystemId = ((Services.WindowInfo)windowInfo).SubsystemId;
              }

              logService.RegisterEntry(subsystemId, entry);
        }
        #endregion
    }
}
