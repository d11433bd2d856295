using CommonComponents.Instrumentation;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Подсистемы журнала: DAL пишет как общая компонента.
    /// </summary>
    internal enum TraceLogKind : short
    {
        DALCategory = CommonComponentsLoggingEventsBase.SubsystemId
    }
}
