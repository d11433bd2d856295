namespace GARVANEX.EventNotifications.Instrumentation
{
    using CommonComponents.Instrumentation;

    /// <summary>
    /// Fluent form of <see cref="Logger.AddMethodNameToEntry(LogEntry)"/> for the files that import this namespace.
    /// </summary>
    internal static class LogEntryExtensions
    {
        internal static LogEntry AddMethodNameToEntry(this LogEntry logEntry)
        {
            return Logger.AddMethodNameToEntry(logEntry);
        }
    }

    /// <summary>
    /// Коды событий журнала библиотеки уведомлений.
    /// </summary>
    internal static class EventCodes
    {
        internal const short INFO_EventCode = 1;
    }
}

namespace GARVANEX.Common.Resources
{
    // Imported by the configuration model and its validators; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.Common.Exceptions.Data
{
    // Imported by UserNotificationsCache; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Shared.Packaging
{
    // Imported by UserNotificationsCache and NotificationMonitoringSettingsProvider; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Configuration.Contract
{
    // Imported by the two server-side files; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.EventNotifications.Communication
{
    // Imported by MonitoringModule; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.EventNotifications.Dto
{
    // Imported by the two server-side files; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.EventNotifications.Rules
{
    // Imported by the two server-side files; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.EventNotifications.Repositories
{
    // Imported by RecipientInProcess; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.EventNotifications.Formatting
{
    // Imported by RecipientInProcess; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.EventNotifications.Events
{
    // Imported by RecipientInProcess; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
