namespace GARVANEX.EventNotifications
{
    /// <summary>
    /// Коды (SubsystemId) записей журнала кэша уведомлений.
    /// </summary>
    internal enum LogEventTypeAssignedId : short
    {
        SimpleInformation = 1,
    }
}
