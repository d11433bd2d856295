/*
 * Base class for template-driven Enterprise Library log formatters. The public Format asks the
 * subclass for a fresh StringBuilder that holds the template, then passes it with the entry to the
 * subclass's Format overload, which replaces the tokens. Because each entry gets its own builder,
 * substitutions made for one entry never carry over to the next. The token constants cover the
 * standard EntLib entry fields, the fields that the logging provider passes as extended
 * properties, and layout tokens for new lines and tabs.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace GARVANEX.Instrumentation.Service.Formatters
{
    /// <summary>
    /// Базовый класс форматтеров по шаблону: каждая запись форматируется в новой копии шаблона.
    /// </summary>
    public abstract class BaseLogFormatter : ILogFormatter
    {
        #region Токены полей записи EntLib
        protected const string timeStampToken = "{timestamp}";
        protected const string titleToken = "{title}";
        protected const string messageToken = "{message}";
        protected const string eventIdToken = "{eventid}";
        protected const string priorityToken = "{priority}";
        protected const string severityToken = "{severity}";
        protected const string errorMessagesToken = "{errorMessages}";
        protected const string machineToken = "{machine}";
        protected const string appDomainNameToken = "{appDomain}";
        protected const string processIdToken = "{processId}";
        protected const string processNameToken = "{processName}";
        protected const string threadNameToken = "{threadName}";
        protected const string win32ThreadIdToken = "{win32ThreadId}";
        protected const string activityidToken = "{activity}";
        protected const string categoryToken = "{category}";
        #endregion

        #region Токены полей CommonComponents.Instrumentation.LogEntry (расширенные свойства)
        /// <summary>
        /// These values reach the EntLib entry as extended properties under matching keys, not as
        /// its own fields.
        /// </summary>
        protected const string ContextToken = "{context}";
        protected const string SubsystemIdToken = "{subsystemID}";
        protected const string LevelToken = "{level}";
        protected const string OrderedIdToken = "{orderedID}";
        protected const string BeginIdToken = "{beginID}";
        protected const string ElapsedFromIdToken = "{elapsedFromID}";
        protected const string TimeStampStringToken = "{timeStampString}";
        protected const string MethodNameToken = "{methodName}";
        protected const string LineToken = "{line}";
        protected const string ElapsedTimeToken = "{elapsedTime}";
        protected const string HostNameToken = "{hostName}";
        protected const string ComponentNameToken = "{componentName}";
        #endregion

        protected const string dictionaryToken = "{dictionary}";
        protected const string exceptionInfoToken = "{exceptionInfo}";
        /// <summary>
        /// The new-line and tab tokens are layout markers, not entry fields.
        /// </summary>
        protected const string NewLineToken = "{newline}";
        protected const string TabToken = "{tab}";

        /// <summary>
        /// Шаблон форматирования.
        /// </summary>
        protected string _template;

        /// <summary>
        /// Форматирует запись журнала по шаблону.
        /// </summary>
        public string Format(LogEntry log)
        {
            // CreateTemplateBuilder runs on every call, so a subclass must return a new builder
            // each time and not a shared one.
            return Format(CreateTemplateBuilder(), log);
        }

        /// <summary>
        /// Receives a builder used only for this call and returns the finished text.
        /// </summary>
        protected abstract string Format(StringBuilder templateBuilder, LogEntry log);

        protected abstract StringBuilder CreateTemplateBuilder();

        /// <summary>
        /// Категории записи через запятую.
        /// </summary>
        public static string FormatCategoriesCollection(ICollection<string> categories)
        {
            // For example, the categories General and Audit give "General, Audit", and an empty
            // collection gives an empty string.
            return string.Join(", ", categories);
        }
    }
}
