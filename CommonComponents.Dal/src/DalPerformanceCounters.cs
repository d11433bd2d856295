/*
 * Obtains the two DAL counters, for processed commands and for errors, from the host's counters
 * service. Before that, it creates their performance-counter category on the machine if the
 * category is absent. Counter names, help texts and types come from the PerformanceCounter
 * attributes on two empty marker classes. IsCreated tells callers whether ReCreate has already
 * assigned the counters.
 */
using CommonComponents.Instrumentation;
using System.Diagnostics;
using CommonComponents.Configuration;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Счетчики DAL: обработанные команды и ошибки, из сервиса счетчиков хоста.
    /// </summary>
    internal static class DalPerformanceCounters
    {
        public static bool IsCreated
        {
            // Becomes true once ReCreate has assigned ProcessedCounter.
            get { return ProcessedCounter != null; }
        }

        public static IPerformanceCounter ProcessedCounter { get; private set; }

        public static IPerformanceCounter ErrorsCounter { get; private set; }

        /// <summary>
        /// Creates the counters' category where the machine lacks it (under Mono a custom category lives only in the
        /// process that created it), then takes both counters from the host's counters service.
        /// </summary>
        public static void ReCreate()
        {
            PerformanceCounterAttribute processed = Attribute<DalEngineProcessedPerformanceCounter>();
            PerformanceCounterAttribute errors = Attribute<DalEngineErrorsPerformanceCounter>();
            // Both marker attributes name the same category, so the processed attribute's category
            // name, help and type describe it, and both counters are registered in one Create
            // call. An existing category is left as it is, even if it lacks one of the counters.
            if (!PerformanceCounterCategory.Exists(processed.CategoryName))
            {
                PerformanceCounterCategory.Create(processed.CategoryName, processed.CategoryHelp, processed.CategoryType, new CounterCreationDataCollection
                {
                    new CounterCreationData(processed.CounterName, processed.CounterHelp, processed.CounterType),
                    new CounterCreationData(errors.CounterName, errors.CounterHelp, errors.CounterType)
                });
            }
            ProcessedCounter = PerformanceCounters.Get<DalEngineProcessedPerformanceCounter>();
            ErrorsCounter = PerformanceCounters.Get<DalEngineErrorsPerformanceCounter>();
        }

        /// <summary>
        /// Returns null when T carries no PerformanceCounter attribute, and ReCreate reads from the
        /// result without a check, so each marker class must have one.
        /// </summary>
        private static PerformanceCounterAttribute Attribute<T>()
        {
            return (PerformanceCounterAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(PerformanceCounterAttribute));
        }
    }

    #region Performance Counters

    /// <summary>
    /// An empty marker type whose attribute alone matters; Attribute&lt;T&gt; and
    /// PerformanceCounters.Get both read it.
    /// </summary>
    [PerformanceCounter(InstrumentationLevel.Normal, "CommonComponents.Dal", "",
                        PerformanceCounterCategoryType.SingleInstance,
                        "Processed", "",
                        PerformanceCounterType.NumberOfItems64)]
    class DalEngineProcessedPerformanceCounter
    {

    }

    [PerformanceCounter(InstrumentationLevel.Normal, "CommonComponents.Dal", "",
                        PerformanceCounterCategoryType.SingleInstance,
                        "DalEngineErrors", "",
                        PerformanceCounterType.NumberOfItems32)]
    class DalEngineErrorsPerformanceCounter
    {

    }

    #endregion
}
